namespace SollaRo.CommonServicesReference.PurchaseOrderSvc {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="PurchaseOrderSvc.IPurchaseOrder")]
    public interface IPurchaseOrder {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/ClearCacheOfType", ReplyAction="http://tempuri.org/IPurchaseOrder/ClearCacheOfTypeResponse")]
        void ClearCacheOfType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/ClearCacheOfType", ReplyAction="http://tempuri.org/IPurchaseOrder/ClearCacheOfTypeResponse")]
        System.Threading.Tasks.Task ClearCacheOfTypeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetCurrentPurchaseOrders", ReplyAction="http://tempuri.org/IPurchaseOrder/GetCurrentPurchaseOrdersResponse")]
        PurchaseOrder[] GetCurrentPurchaseOrders(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetCurrentPurchaseOrders", ReplyAction="http://tempuri.org/IPurchaseOrder/GetCurrentPurchaseOrdersResponse")]
        System.Threading.Tasks.Task<PurchaseOrder[]> GetCurrentPurchaseOrdersAsync(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetCurrentPurchaseOrdersPaged", ReplyAction="http://tempuri.org/IPurchaseOrder/GetCurrentPurchaseOrdersPagedResponse")]
        PurchaseOrder[] GetCurrentPurchaseOrdersPaged(string accountKey, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetCurrentPurchaseOrdersPaged", ReplyAction="http://tempuri.org/IPurchaseOrder/GetCurrentPurchaseOrdersPagedResponse")]
        System.Threading.Tasks.Task<PurchaseOrder[]> GetCurrentPurchaseOrdersPagedAsync(string accountKey, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetPurchaseOrder", ReplyAction="http://tempuri.org/IPurchaseOrder/GetPurchaseOrderResponse")]
        PurchaseOrder GetPurchaseOrder(string purchaseOrderID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetPurchaseOrder", ReplyAction="http://tempuri.org/IPurchaseOrder/GetPurchaseOrderResponse")]
        System.Threading.Tasks.Task<PurchaseOrder> GetPurchaseOrderAsync(string purchaseOrderID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetDraftPurchaseOrders", ReplyAction="http://tempuri.org/IPurchaseOrder/GetDraftPurchaseOrdersResponse")]
        PurchaseOrder[] GetDraftPurchaseOrders(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetDraftPurchaseOrders", ReplyAction="http://tempuri.org/IPurchaseOrder/GetDraftPurchaseOrdersResponse")]
        System.Threading.Tasks.Task<PurchaseOrder[]> GetDraftPurchaseOrdersAsync(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetJobPurchaseOrders", ReplyAction="http://tempuri.org/IPurchaseOrder/GetJobPurchaseOrdersResponse")]
        PurchaseOrder[] GetJobPurchaseOrders(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetJobPurchaseOrders", ReplyAction="http://tempuri.org/IPurchaseOrder/GetJobPurchaseOrdersResponse")]
        System.Threading.Tasks.Task<PurchaseOrder[]> GetJobPurchaseOrdersAsync(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetAllPurchaseOrders", ReplyAction="http://tempuri.org/IPurchaseOrder/GetAllPurchaseOrdersResponse")]
        PurchaseOrder[] GetAllPurchaseOrders(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetAllPurchaseOrders", ReplyAction="http://tempuri.org/IPurchaseOrder/GetAllPurchaseOrdersResponse")]
        System.Threading.Tasks.Task<PurchaseOrder[]> GetAllPurchaseOrdersAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetAllPurchaseOrdersPaged", ReplyAction="http://tempuri.org/IPurchaseOrder/GetAllPurchaseOrdersPagedResponse")]
        PurchaseOrder[] GetAllPurchaseOrdersPaged(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetAllPurchaseOrdersPaged", ReplyAction="http://tempuri.org/IPurchaseOrder/GetAllPurchaseOrdersPagedResponse")]
        System.Threading.Tasks.Task<PurchaseOrder[]> GetAllPurchaseOrdersPagedAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/AddPurchaseOrder", ReplyAction="http://tempuri.org/IPurchaseOrder/AddPurchaseOrderResponse")]
        PurchaseOrder AddPurchaseOrder(PurchaseOrder purchaseOrder, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/AddPurchaseOrder", ReplyAction="http://tempuri.org/IPurchaseOrder/AddPurchaseOrderResponse")]
        System.Threading.Tasks.Task<PurchaseOrder> AddPurchaseOrderAsync(PurchaseOrder purchaseOrder, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/AddDraftPurchaseOrder", ReplyAction="http://tempuri.org/IPurchaseOrder/AddDraftPurchaseOrderResponse")]
        PurchaseOrder AddDraftPurchaseOrder(PurchaseOrder purchaseOrder, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/AddDraftPurchaseOrder", ReplyAction="http://tempuri.org/IPurchaseOrder/AddDraftPurchaseOrderResponse")]
        System.Threading.Tasks.Task<PurchaseOrder> AddDraftPurchaseOrderAsync(PurchaseOrder purchaseOrder, string accountKey);
    }
}

namespace SollaRo.CommonServicesReference.PurchaseOrderSvcNz {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(ConfigurationName="PurchaseOrderSvcNz.IPurchaseOrder")]
    public interface IPurchaseOrder {
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/ClearCacheOfType", ReplyAction="http://tempuri.org/IPurchaseOrder/ClearCacheOfTypeResponse")]
        void ClearCacheOfType();
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/ClearCacheOfType", ReplyAction="http://tempuri.org/IPurchaseOrder/ClearCacheOfTypeResponse")]
        System.Threading.Tasks.Task ClearCacheOfTypeAsync();
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetCurrentPurchaseOrders", ReplyAction="http://tempuri.org/IPurchaseOrder/GetCurrentPurchaseOrdersResponse")]
        PurchaseOrder[] GetCurrentPurchaseOrders(string accountKey, bool detailed);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetCurrentPurchaseOrders", ReplyAction="http://tempuri.org/IPurchaseOrder/GetCurrentPurchaseOrdersResponse")]
        System.Threading.Tasks.Task<PurchaseOrder[]> GetCurrentPurchaseOrdersAsync(string accountKey, bool detailed);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetCurrentPurchaseOrdersPaged", ReplyAction="http://tempuri.org/IPurchaseOrder/GetCurrentPurchaseOrdersPagedResponse")]
        PurchaseOrder[] GetCurrentPurchaseOrdersPaged(string accountKey, System.Nullable<int> startPosition, int recordCount);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetCurrentPurchaseOrdersPaged", ReplyAction="http://tempuri.org/IPurchaseOrder/GetCurrentPurchaseOrdersPagedResponse")]
        System.Threading.Tasks.Task<PurchaseOrder[]> GetCurrentPurchaseOrdersPagedAsync(string accountKey, System.Nullable<int> startPosition, int recordCount);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetPurchaseOrder", ReplyAction="http://tempuri.org/IPurchaseOrder/GetPurchaseOrderResponse")]
        PurchaseOrder GetPurchaseOrder(string purchaseOrderID, string accountKey);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetPurchaseOrder", ReplyAction="http://tempuri.org/IPurchaseOrder/GetPurchaseOrderResponse")]
        System.Threading.Tasks.Task<PurchaseOrder> GetPurchaseOrderAsync(string purchaseOrderID, string accountKey);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetDraftPurchaseOrders", ReplyAction="http://tempuri.org/IPurchaseOrder/GetDraftPurchaseOrdersResponse")]
        PurchaseOrder[] GetDraftPurchaseOrders(string accountKey, bool detailed);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetDraftPurchaseOrders", ReplyAction="http://tempuri.org/IPurchaseOrder/GetDraftPurchaseOrdersResponse")]
        System.Threading.Tasks.Task<PurchaseOrder[]> GetDraftPurchaseOrdersAsync(string accountKey, bool detailed);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetJobPurchaseOrders", ReplyAction="http://tempuri.org/IPurchaseOrder/GetJobPurchaseOrdersResponse")]
        PurchaseOrder[] GetJobPurchaseOrders(string jobID, string accountKey);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetJobPurchaseOrders", ReplyAction="http://tempuri.org/IPurchaseOrder/GetJobPurchaseOrdersResponse")]
        System.Threading.Tasks.Task<PurchaseOrder[]> GetJobPurchaseOrdersAsync(string jobID, string accountKey);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetAllPurchaseOrders", ReplyAction="http://tempuri.org/IPurchaseOrder/GetAllPurchaseOrdersResponse")]
        PurchaseOrder[] GetAllPurchaseOrders(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetAllPurchaseOrders", ReplyAction="http://tempuri.org/IPurchaseOrder/GetAllPurchaseOrdersResponse")]
        System.Threading.Tasks.Task<PurchaseOrder[]> GetAllPurchaseOrdersAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetAllPurchaseOrdersPaged", ReplyAction="http://tempuri.org/IPurchaseOrder/GetAllPurchaseOrdersPagedResponse")]
        PurchaseOrder[] GetAllPurchaseOrdersPaged(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/GetAllPurchaseOrdersPaged", ReplyAction="http://tempuri.org/IPurchaseOrder/GetAllPurchaseOrdersPagedResponse")]
        System.Threading.Tasks.Task<PurchaseOrder[]> GetAllPurchaseOrdersPagedAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/AddPurchaseOrder", ReplyAction="http://tempuri.org/IPurchaseOrder/AddPurchaseOrderResponse")]
        PurchaseOrder AddPurchaseOrder(PurchaseOrder purchaseOrder, string accountKey);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/AddPurchaseOrder", ReplyAction="http://tempuri.org/IPurchaseOrder/AddPurchaseOrderResponse")]
        System.Threading.Tasks.Task<PurchaseOrder> AddPurchaseOrderAsync(PurchaseOrder purchaseOrder, string accountKey);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/AddDraftPurchaseOrder", ReplyAction="http://tempuri.org/IPurchaseOrder/AddDraftPurchaseOrderResponse")]
        PurchaseOrder AddDraftPurchaseOrder(PurchaseOrder purchaseOrder, string accountKey);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPurchaseOrder/AddDraftPurchaseOrder", ReplyAction="http://tempuri.org/IPurchaseOrder/AddDraftPurchaseOrderResponse")]
        System.Threading.Tasks.Task<PurchaseOrder> AddDraftPurchaseOrderAsync(PurchaseOrder purchaseOrder, string accountKey);
    }
}

namespace SollaRo.CommonServicesReference.QuoteSvc {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="QuoteSvc.IQuote")]
    public interface IQuote {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/ClearCacheOfType", ReplyAction="http://tempuri.org/IQuote/ClearCacheOfTypeResponse")]
        void ClearCacheOfType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/ClearCacheOfType", ReplyAction="http://tempuri.org/IQuote/ClearCacheOfTypeResponse")]
        System.Threading.Tasks.Task ClearCacheOfTypeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetCurrentQuotes", ReplyAction="http://tempuri.org/IQuote/GetCurrentQuotesResponse")]
        Quote[] GetCurrentQuotes(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetCurrentQuotes", ReplyAction="http://tempuri.org/IQuote/GetCurrentQuotesResponse")]
        System.Threading.Tasks.Task<Quote[]> GetCurrentQuotesAsync(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetCurrentQuotesPaged", ReplyAction="http://tempuri.org/IQuote/GetCurrentQuotesPagedResponse")]
        Quote[] GetCurrentQuotesPaged(string accountKey, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetCurrentQuotesPaged", ReplyAction="http://tempuri.org/IQuote/GetCurrentQuotesPagedResponse")]
        System.Threading.Tasks.Task<Quote[]> GetCurrentQuotesPagedAsync(string accountKey, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetQuote", ReplyAction="http://tempuri.org/IQuote/GetQuoteResponse")]
        Quote GetQuote(string quoteID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetQuote", ReplyAction="http://tempuri.org/IQuote/GetQuoteResponse")]
        System.Threading.Tasks.Task<Quote> GetQuoteAsync(string quoteID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetDraftQuotes", ReplyAction="http://tempuri.org/IQuote/GetDraftQuotesResponse")]
        Quote[] GetDraftQuotes(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetDraftQuotes", ReplyAction="http://tempuri.org/IQuote/GetDraftQuotesResponse")]
        System.Threading.Tasks.Task<Quote[]> GetDraftQuotesAsync(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetAllQuotes", ReplyAction="http://tempuri.org/IQuote/GetAllQuotesResponse")]
        Quote[] GetAllQuotes(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetAllQuotes", ReplyAction="http://tempuri.org/IQuote/GetAllQuotesResponse")]
        System.Threading.Tasks.Task<Quote[]> GetAllQuotesAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetAllQuotesPaged", ReplyAction="http://tempuri.org/IQuote/GetAllQuotesPagedResponse")]
        Quote[] GetAllQuotesPaged(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetAllQuotesPaged", ReplyAction="http://tempuri.org/IQuote/GetAllQuotesPagedResponse")]
        System.Threading.Tasks.Task<Quote[]> GetAllQuotesPagedAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount);
    }
}

namespace SollaRo.CommonServicesReference.QuoteSvcNz {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="QuoteSvcNz.IQuote")]
    public interface IQuote {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/ClearCacheOfType", ReplyAction="http://tempuri.org/IQuote/ClearCacheOfTypeResponse")]
        void ClearCacheOfType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/ClearCacheOfType", ReplyAction="http://tempuri.org/IQuote/ClearCacheOfTypeResponse")]
        System.Threading.Tasks.Task ClearCacheOfTypeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetCurrentQuotes", ReplyAction="http://tempuri.org/IQuote/GetCurrentQuotesResponse")]
        Quote[] GetCurrentQuotes(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetCurrentQuotes", ReplyAction="http://tempuri.org/IQuote/GetCurrentQuotesResponse")]
        System.Threading.Tasks.Task<Quote[]> GetCurrentQuotesAsync(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetCurrentQuotesPaged", ReplyAction="http://tempuri.org/IQuote/GetCurrentQuotesPagedResponse")]
        Quote[] GetCurrentQuotesPaged(string accountKey, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetCurrentQuotesPaged", ReplyAction="http://tempuri.org/IQuote/GetCurrentQuotesPagedResponse")]
        System.Threading.Tasks.Task<Quote[]> GetCurrentQuotesPagedAsync(string accountKey, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetQuote", ReplyAction="http://tempuri.org/IQuote/GetQuoteResponse")]
        Quote GetQuote(string quoteID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetQuote", ReplyAction="http://tempuri.org/IQuote/GetQuoteResponse")]
        System.Threading.Tasks.Task<Quote> GetQuoteAsync(string quoteID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetDraftQuotes", ReplyAction="http://tempuri.org/IQuote/GetDraftQuotesResponse")]
        Quote[] GetDraftQuotes(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetDraftQuotes", ReplyAction="http://tempuri.org/IQuote/GetDraftQuotesResponse")]
        System.Threading.Tasks.Task<Quote[]> GetDraftQuotesAsync(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetAllQuotes", ReplyAction="http://tempuri.org/IQuote/GetAllQuotesResponse")]
        Quote[] GetAllQuotes(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetAllQuotes", ReplyAction="http://tempuri.org/IQuote/GetAllQuotesResponse")]
        System.Threading.Tasks.Task<Quote[]> GetAllQuotesAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetAllQuotesPaged", ReplyAction="http://tempuri.org/IQuote/GetAllQuotesPagedResponse")]
        Quote[] GetAllQuotesPaged(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IQuote/GetAllQuotesPaged", ReplyAction="http://tempuri.org/IQuote/GetAllQuotesPagedResponse")]
        System.Threading.Tasks.Task<Quote[]> GetAllQuotesPagedAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount);
    }
}
