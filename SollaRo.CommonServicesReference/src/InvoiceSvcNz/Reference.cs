namespace SollaRo.CommonServicesReference.InvoiceSvcNz {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Payment", Namespace="http://schemas.datacontract.org/2004/07/SollaRo.MppService2015.WFMDataTypes")]
    public class Payment : WFMBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double AmountField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DateField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReferenceField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Amount {
            get {
                return this.AmountField;
            }
            set {
                if ((this.AmountField.Equals(value) != true)) {
                    this.AmountField = value;
                    this.RaisePropertyChanged("Amount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Date {
            get {
                return this.DateField;
            }
            set {
                if ((this.DateField.Equals(value) != true)) {
                    this.DateField = value;
                    this.RaisePropertyChanged("Date");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Reference {
            get {
                return this.ReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.ReferenceField, value) != true)) {
                    this.ReferenceField = value;
                    this.RaisePropertyChanged("Reference");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class InvoiceClient : System.ServiceModel.ClientBase<IInvoice>, IInvoice {
        
        public InvoiceClient() {
        }
        
        public InvoiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public InvoiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public InvoiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public InvoiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void ClearCacheOfType() {
            base.Channel.ClearCacheOfType();
        }
        
        public System.Threading.Tasks.Task ClearCacheOfTypeAsync() {
            return base.Channel.ClearCacheOfTypeAsync();
        }
        
        public Invoice[] GetCurrentInvoices(string accountKey, bool detailed) {
            return base.Channel.GetCurrentInvoices(accountKey, detailed);
        }
        
        public System.Threading.Tasks.Task<Invoice[]> GetCurrentInvoicesAsync(string accountKey, bool detailed) {
            return base.Channel.GetCurrentInvoicesAsync(accountKey, detailed);
        }
        
        public Invoice[] GetCurrentInvoicesPaged(string accountKey, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetCurrentInvoicesPaged(accountKey, startPosition, recordCount);
        }
        
        public System.Threading.Tasks.Task<Invoice[]> GetCurrentInvoicesPagedAsync(string accountKey, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetCurrentInvoicesPagedAsync(accountKey, startPosition, recordCount);
        }
        
        public Invoice GetInvoice(string invoiceID, string accountKey) {
            return base.Channel.GetInvoice(invoiceID, accountKey);
        }
        
        public System.Threading.Tasks.Task<Invoice> GetInvoiceAsync(string invoiceID, string accountKey) {
            return base.Channel.GetInvoiceAsync(invoiceID, accountKey);
        }
        
        public Invoice[] GetDraftInvoices(string accountKey, bool detailed) {
            return base.Channel.GetDraftInvoices(accountKey, detailed);
        }
        
        public System.Threading.Tasks.Task<Invoice[]> GetDraftInvoicesAsync(string accountKey, bool detailed) {
            return base.Channel.GetDraftInvoicesAsync(accountKey, detailed);
        }
        
        public Invoice[] GetJobInvoices(string jobID, string accountKey) {
            return base.Channel.GetJobInvoices(jobID, accountKey);
        }
        
        public System.Threading.Tasks.Task<Invoice[]> GetJobInvoicesAsync(string jobID, string accountKey) {
            return base.Channel.GetJobInvoicesAsync(jobID, accountKey);
        }
        
        public Invoice[] GetAllInvoices(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed) {
            return base.Channel.GetAllInvoices(accountKey, dateFrom, dateTo, detailed);
        }
        
        public System.Threading.Tasks.Task<Invoice[]> GetAllInvoicesAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed) {
            return base.Channel.GetAllInvoicesAsync(accountKey, dateFrom, dateTo, detailed);
        }
        
        public Invoice[] GetAllInvoicesPaged(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllInvoicesPaged(accountKey, dateFrom, dateTo, startPosition, recordCount);
        }
        
        public System.Threading.Tasks.Task<Invoice[]> GetAllInvoicesPagedAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllInvoicesPagedAsync(accountKey, dateFrom, dateTo, startPosition, recordCount);
        }
        
        public Payment[] GetPayments(string invoiceID, string accountKey) {
            return base.Channel.GetPayments(invoiceID, accountKey);
        }
        
        public System.Threading.Tasks.Task<Payment[]> GetPaymentsAsync(string invoiceID, string accountKey) {
            return base.Channel.GetPaymentsAsync(invoiceID, accountKey);
        }
    }
}
