namespace SollaRo.CommonServicesReference.CustomFldSvcNz {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomFieldDefinition", Namespace="http://schemas.datacontract.org/2004/07/SollaRo.MppService2015.WFMDataTypes")]
    [System.SerializableAttribute()]
    public class CustomFieldDefinition : WFMBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LinkUrlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OptionsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] OptionsValuesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseClientField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseContactField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseJobField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseLeadField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseSupplierField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ValueElementField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LinkUrl {
            get {
                return this.LinkUrlField;
            }
            set {
                if ((object.ReferenceEquals(this.LinkUrlField, value) != true)) {
                    this.LinkUrlField = value;
                    this.RaisePropertyChanged("LinkUrl");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Options {
            get {
                return this.OptionsField;
            }
            set {
                if ((object.ReferenceEquals(this.OptionsField, value) != true)) {
                    this.OptionsField = value;
                    this.RaisePropertyChanged("Options");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] OptionsValues {
            get {
                return this.OptionsValuesField;
            }
            set {
                if ((object.ReferenceEquals(this.OptionsValuesField, value) != true)) {
                    this.OptionsValuesField = value;
                    this.RaisePropertyChanged("OptionsValues");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                if ((object.ReferenceEquals(this.TypeField, value) != true)) {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// UseClient is a yes/no response indicating if this field should be used against ACCOUNT object types
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseClient {
            get {
                return this.UseClientField;
            }
            set {
                if ((this.UseClientField.Equals(value) != true)) {
                    this.UseClientField = value;
                    this.RaisePropertyChanged("UseClient");
                }
            }
        }
        
        /// <summary>
        /// UseContact is a yes/no response indicating if this field should be used against CONTACT object types
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseContact {
            get {
                return this.UseContactField;
            }
            set {
                if ((this.UseContactField.Equals(value) != true)) {
                    this.UseContactField = value;
                    this.RaisePropertyChanged("UseContact");
                }
            }
        }
        
        /// <summary>
        /// UseJob is a yes/no response indicating if this field should be used against JOB object types
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseJob {
            get {
                return this.UseJobField;
            }
            set {
                if ((this.UseJobField.Equals(value) != true)) {
                    this.UseJobField = value;
                    this.RaisePropertyChanged("UseJob");
                }
            }
        }
        
        /// <summary>
        /// UseLead is a yes/no response indicating if this field should be used against LEAD object types
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseLead {
            get {
                return this.UseLeadField;
            }
            set {
                if ((this.UseLeadField.Equals(value) != true)) {
                    this.UseLeadField = value;
                    this.RaisePropertyChanged("UseLead");
                }
            }
        }
        
        /// <summary>
        /// UseSupplier is a yes/no response indicating if this field should be used against SUPPLIER object types
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseSupplier {
            get {
                return this.UseSupplierField;
            }
            set {
                if ((this.UseSupplierField.Equals(value) != true)) {
                    this.UseSupplierField = value;
                    this.RaisePropertyChanged("UseSupplier");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ValueElement {
            get {
                return this.ValueElementField;
            }
            set {
                if ((object.ReferenceEquals(this.ValueElementField, value) != true)) {
                    this.ValueElementField = value;
                    this.RaisePropertyChanged("ValueElement");
                }
            }
        }
    }
    
    /// <summary>
    /// WFMResponse Data Structure
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WFMResponse", Namespace="http://schemas.datacontract.org/2004/07/SollaRo.MppService2015.WFMDataTypes")]
    [System.SerializableAttribute()]
    public class WFMResponse : WFMBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorDescription1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Status1Field;

        [System.Runtime.Serialization.DataMemberAttribute(Name="ErrorDescription")]
        public string ErrorDescription1 {
            get {
                return this.ErrorDescription1Field;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorDescription1Field, value) != true)) {
                    this.ErrorDescription1Field = value;
                    this.RaisePropertyChanged("ErrorDescription1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="Status")]
        public string Status1 {
            get {
                return this.Status1Field;
            }
            set {
                if ((object.ReferenceEquals(this.Status1Field, value) != true)) {
                    this.Status1Field = value;
                    this.RaisePropertyChanged("Status1");
                }
            }
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CustomFieldDefinitionClient : System.ServiceModel.ClientBase<SollaRo.CommonServicesReference.CustomFldSvcNz.ICustomFieldDefinition>, SollaRo.CommonServicesReference.CustomFldSvcNz.ICustomFieldDefinition {
        
        public CustomFieldDefinitionClient() {
        }
        
        public CustomFieldDefinitionClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CustomFieldDefinitionClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CustomFieldDefinitionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CustomFieldDefinitionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void ClearCacheOfType() {
            base.Channel.ClearCacheOfType();
        }
        
        public System.Threading.Tasks.Task ClearCacheOfTypeAsync() {
            return base.Channel.ClearCacheOfTypeAsync();
        }
        
        public CustomFieldDefinition[] GetAllCustomFieldDefinitions(string accountKey) {
            return base.Channel.GetAllCustomFieldDefinitions(accountKey);
        }
        
        public System.Threading.Tasks.Task<CustomFieldDefinition[]> GetAllCustomFieldDefinitionsAsync(string accountKey) {
            return base.Channel.GetAllCustomFieldDefinitionsAsync(accountKey);
        }
        
        public CustomFieldDefinition[] GetAllCustomFieldDefinitionsPaged(string accountKey, string customFieldDefinitionID, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllCustomFieldDefinitionsPaged(accountKey, customFieldDefinitionID, startPosition, recordCount);
        }
        
        public System.Threading.Tasks.Task<CustomFieldDefinition[]> GetAllCustomFieldDefinitionsPagedAsync(string accountKey, string customFieldDefinitionID, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllCustomFieldDefinitionsPagedAsync(accountKey, customFieldDefinitionID, startPosition, recordCount);
        }
        
        public CustomField[] GetClientCustomFields(string clientID, string accountKey) {
            return base.Channel.GetClientCustomFields(clientID, accountKey);
        }
        
        public System.Threading.Tasks.Task<CustomField[]> GetClientCustomFieldsAsync(string clientID, string accountKey) {
            return base.Channel.GetClientCustomFieldsAsync(clientID, accountKey);
        }
        
        public CustomField[] GetContactCustomFields(string contactID, string accountKey) {
            return base.Channel.GetContactCustomFields(contactID, accountKey);
        }
        
        public System.Threading.Tasks.Task<CustomField[]> GetContactCustomFieldsAsync(string contactID, string accountKey) {
            return base.Channel.GetContactCustomFieldsAsync(contactID, accountKey);
        }
        
        public CustomField[] GetSupplierCustomFields(string supplierID, string accountKey) {
            return base.Channel.GetSupplierCustomFields(supplierID, accountKey);
        }
        
        public System.Threading.Tasks.Task<CustomField[]> GetSupplierCustomFieldsAsync(string supplierID, string accountKey) {
            return base.Channel.GetSupplierCustomFieldsAsync(supplierID, accountKey);
        }
        
        public CustomField[] GetSupplierContactCustomFields(string supplierContactID, string accountKey) {
            return base.Channel.GetSupplierContactCustomFields(supplierContactID, accountKey);
        }
        
        public System.Threading.Tasks.Task<CustomField[]> GetSupplierContactCustomFieldsAsync(string supplierContactID, string accountKey) {
            return base.Channel.GetSupplierContactCustomFieldsAsync(supplierContactID, accountKey);
        }
        
        public CustomField[] GetJobCustomFields(string jobID, string accountKey) {
            return base.Channel.GetJobCustomFields(jobID, accountKey);
        }
        
        public System.Threading.Tasks.Task<CustomField[]> GetJobCustomFieldsAsync(string jobID, string accountKey) {
            return base.Channel.GetJobCustomFieldsAsync(jobID, accountKey);
        }
        
        public CustomField[] GetJobTaskCustomFields(string jobTaskID, string accountKey) {
            return base.Channel.GetJobTaskCustomFields(jobTaskID, accountKey);
        }
        
        public System.Threading.Tasks.Task<CustomField[]> GetJobTaskCustomFieldsAsync(string jobTaskID, string accountKey) {
            return base.Channel.GetJobTaskCustomFieldsAsync(jobTaskID, accountKey);
        }
        
        public CustomField[] GetJobCostCustomFields(string jobCostID, string accountKey) {
            return base.Channel.GetJobCostCustomFields(jobCostID, accountKey);
        }
        
        public System.Threading.Tasks.Task<CustomField[]> GetJobCostCustomFieldsAsync(string jobCostID, string accountKey) {
            return base.Channel.GetJobCostCustomFieldsAsync(jobCostID, accountKey);
        }
        
        public CustomField[] GetTimeCustomFields(string timeID, string accountKey) {
            return base.Channel.GetTimeCustomFields(timeID, accountKey);
        }
        
        public System.Threading.Tasks.Task<CustomField[]> GetTimeCustomFieldsAsync(string timeID, string accountKey) {
            return base.Channel.GetTimeCustomFieldsAsync(timeID, accountKey);
        }
        
        public CustomField[] GetLeadCustomFields(string leadID, string accountKey) {
            return base.Channel.GetLeadCustomFields(leadID, accountKey);
        }
        
        public System.Threading.Tasks.Task<CustomField[]> GetLeadCustomFieldsAsync(string leadID, string accountKey) {
            return base.Channel.GetLeadCustomFieldsAsync(leadID, accountKey);
        }
        
        public WFMResponse UpdateClientCustomFields(string clientID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateClientCustomFields(clientID, customFields, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> UpdateClientCustomFieldsAsync(string clientID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateClientCustomFieldsAsync(clientID, customFields, accountKey);
        }
        
        public WFMResponse UpdateContactCustomFields(string contactID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateContactCustomFields(contactID, customFields, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> UpdateContactCustomFieldsAsync(string contactID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateContactCustomFieldsAsync(contactID, customFields, accountKey);
        }
        
        public WFMResponse UpdateSupplierCustomFields(string supplierID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateSupplierCustomFields(supplierID, customFields, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> UpdateSupplierCustomFieldsAsync(string supplierID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateSupplierCustomFieldsAsync(supplierID, customFields, accountKey);
        }
        
        public WFMResponse UpdateSupplierContactCustomFields(string supplierContactID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateSupplierContactCustomFields(supplierContactID, customFields, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> UpdateSupplierContactCustomFieldsAsync(string supplierContactID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateSupplierContactCustomFieldsAsync(supplierContactID, customFields, accountKey);
        }
        
        public WFMResponse UpdateJobCustomFields(string jobID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateJobCustomFields(jobID, customFields, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> UpdateJobCustomFieldsAsync(string jobID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateJobCustomFieldsAsync(jobID, customFields, accountKey);
        }
        
        public WFMResponse UpdateJobTaskCustomFields(string jobTaskID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateJobTaskCustomFields(jobTaskID, customFields, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> UpdateJobTaskCustomFieldsAsync(string jobTaskID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateJobTaskCustomFieldsAsync(jobTaskID, customFields, accountKey);
        }
        
        public WFMResponse UpdateJobCostCustomFields(string jobCostID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateJobCostCustomFields(jobCostID, customFields, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> UpdateJobCostCustomFieldsAsync(string jobCostID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateJobCostCustomFieldsAsync(jobCostID, customFields, accountKey);
        }
        
        public WFMResponse UpdateTimeCustomFields(string timeID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateTimeCustomFields(timeID, customFields, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> UpdateTimeCustomFieldsAsync(string timeID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateTimeCustomFieldsAsync(timeID, customFields, accountKey);
        }
        
        public WFMResponse UpdateLeadCustomFields(string leadID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateLeadCustomFields(leadID, customFields, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> UpdateLeadCustomFieldsAsync(string leadID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateLeadCustomFieldsAsync(leadID, customFields, accountKey);
        }
    }
}
