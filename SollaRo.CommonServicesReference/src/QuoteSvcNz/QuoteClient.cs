namespace SollaRo.CommonServicesReference.QuoteSvcNz {
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    /// <summary>
    /// The main interface class for functions relating to quotes
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class QuoteClient : System.ServiceModel.ClientBase<IQuote>, IQuote {
        
        public QuoteClient() {
        }
        
        public QuoteClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public QuoteClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public QuoteClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public QuoteClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void ClearCacheOfType() {
            base.Channel.ClearCacheOfType();
        }
        
        public System.Threading.Tasks.Task ClearCacheOfTypeAsync() {
            return base.Channel.ClearCacheOfTypeAsync();
        }
        
        public Quote[] GetCurrentQuotes(string accountKey, bool detailed) {
            return base.Channel.GetCurrentQuotes(accountKey, detailed);
        }
        
        public System.Threading.Tasks.Task<Quote[]> GetCurrentQuotesAsync(string accountKey, bool detailed) {
            return base.Channel.GetCurrentQuotesAsync(accountKey, detailed);
        }
        
        public Quote[] GetCurrentQuotesPaged(string accountKey, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetCurrentQuotesPaged(accountKey, startPosition, recordCount);
        }
        
        public System.Threading.Tasks.Task<Quote[]> GetCurrentQuotesPagedAsync(string accountKey, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetCurrentQuotesPagedAsync(accountKey, startPosition, recordCount);
        }
        
        /// <summary>
        /// Retrieves a particular quote
        /// </summary>
        public Quote GetQuote(string quoteID, string accountKey) {
            return base.Channel.GetQuote(quoteID, accountKey);
        }
        
        /// <summary>
        /// Retrieves a particular quote
        /// </summary>
        public System.Threading.Tasks.Task<Quote> GetQuoteAsync(string quoteID, string accountKey) {
            return base.Channel.GetQuoteAsync(quoteID, accountKey);
        }
        
        /// <summary>
        /// Retrieves all quotes marked as Draft
        /// </summary>
        public Quote[] GetDraftQuotes(string accountKey, bool detailed) {
            return base.Channel.GetDraftQuotes(accountKey, detailed);
        }
        
        /// <summary>
        /// Retrieves all quotes marked as Draft
        /// </summary>
        public System.Threading.Tasks.Task<Quote[]> GetDraftQuotesAsync(string accountKey, bool detailed) {
            return base.Channel.GetDraftQuotesAsync(accountKey, detailed);
        }
        
        public Quote[] GetAllQuotes(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed) {
            return base.Channel.GetAllQuotes(accountKey, dateFrom, dateTo, detailed);
        }
        
        public System.Threading.Tasks.Task<Quote[]> GetAllQuotesAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed) {
            return base.Channel.GetAllQuotesAsync(accountKey, dateFrom, dateTo, detailed);
        }
        
        public Quote[] GetAllQuotesPaged(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllQuotesPaged(accountKey, dateFrom, dateTo, startPosition, recordCount);
        }
        
        public System.Threading.Tasks.Task<Quote[]> GetAllQuotesPagedAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllQuotesPagedAsync(accountKey, dateFrom, dateTo, startPosition, recordCount);
        }
    }
}
