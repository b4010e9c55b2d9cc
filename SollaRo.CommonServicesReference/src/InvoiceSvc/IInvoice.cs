namespace SollaRo.CommonServicesReference.InvoiceSvc {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="InvoiceSvc.IInvoice")]
    public interface IInvoice {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoice/ClearCacheOfType", ReplyAction="http://tempuri.org/IInvoice/ClearCacheOfTypeResponse")]
        void ClearCacheOfType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoice/ClearCacheOfType", ReplyAction="http://tempuri.org/IInvoice/ClearCacheOfTypeResponse")]
        System.Threading.Tasks.Task ClearCacheOfTypeAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoice/GetCurrentInvoices", ReplyAction="http://tempuri.org/IInvoice/GetCurrentInvoicesResponse")]
        SollaRo.CommonServicesReference.InvoiceSvc.Invoice[] GetCurrentInvoices(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoice/GetCurrentInvoices", ReplyAction="http://tempuri.org/IInvoice/GetCurrentInvoicesResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.InvoiceSvc.Invoice[]> GetCurrentInvoicesAsync(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoice/GetCurrentInvoicesPaged", ReplyAction="http://tempuri.org/IInvoice/GetCurrentInvoicesPagedResponse")]
        SollaRo.CommonServicesReference.InvoiceSvc.Invoice[] GetCurrentInvoicesPaged(string accountKey, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoice/GetCurrentInvoicesPaged", ReplyAction="http://tempuri.org/IInvoice/GetCurrentInvoicesPagedResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.InvoiceSvc.Invoice[]> GetCurrentInvoicesPagedAsync(string accountKey, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoice/GetInvoice", ReplyAction="http://tempuri.org/IInvoice/GetInvoiceResponse")]
        SollaRo.CommonServicesReference.InvoiceSvc.Invoice GetInvoice(string invoiceID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoice/GetInvoice", ReplyAction="http://tempuri.org/IInvoice/GetInvoiceResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.InvoiceSvc.Invoice> GetInvoiceAsync(string invoiceID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoice/GetDraftInvoices", ReplyAction="http://tempuri.org/IInvoice/GetDraftInvoicesResponse")]
        SollaRo.CommonServicesReference.InvoiceSvc.Invoice[] GetDraftInvoices(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoice/GetDraftInvoices", ReplyAction="http://tempuri.org/IInvoice/GetDraftInvoicesResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.InvoiceSvc.Invoice[]> GetDraftInvoicesAsync(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoice/GetJobInvoices", ReplyAction="http://tempuri.org/IInvoice/GetJobInvoicesResponse")]
        SollaRo.CommonServicesReference.InvoiceSvc.Invoice[] GetJobInvoices(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoice/GetJobInvoices", ReplyAction="http://tempuri.org/IInvoice/GetJobInvoicesResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.InvoiceSvc.Invoice[]> GetJobInvoicesAsync(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoice/GetAllInvoices", ReplyAction="http://tempuri.org/IInvoice/GetAllInvoicesResponse")]
        SollaRo.CommonServicesReference.InvoiceSvc.Invoice[] GetAllInvoices(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoice/GetAllInvoices", ReplyAction="http://tempuri.org/IInvoice/GetAllInvoicesResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.InvoiceSvc.Invoice[]> GetAllInvoicesAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoice/GetAllInvoicesPaged", ReplyAction="http://tempuri.org/IInvoice/GetAllInvoicesPagedResponse")]
        SollaRo.CommonServicesReference.InvoiceSvc.Invoice[] GetAllInvoicesPaged(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoice/GetAllInvoicesPaged", ReplyAction="http://tempuri.org/IInvoice/GetAllInvoicesPagedResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.InvoiceSvc.Invoice[]> GetAllInvoicesPagedAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoice/GetPayments", ReplyAction="http://tempuri.org/IInvoice/GetPaymentsResponse")]
        SollaRo.CommonServicesReference.InvoiceSvc.Payment[] GetPayments(string invoiceID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoice/GetPayments", ReplyAction="http://tempuri.org/IInvoice/GetPaymentsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.InvoiceSvc.Payment[]> GetPaymentsAsync(string invoiceID, string accountKey);
    }
}
