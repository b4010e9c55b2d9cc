/*
 * Wraps a WCF channel to a remote custom-field service so callers can list the custom field
 * definitions for an account, read the custom-field values on a single record of several kinds,
 * and write a set of values back. Every public method hands its arguments unchanged to
 * ClientBase's Channel and returns whatever the service replies, with no local validation, caching
 * or retry. The constructors only decide where the binding and address come from. The channel is
 * built from that choice when first used and is then shared by every later call on the same
 * instance.
 */
namespace SollaRo.CommonServicesReference.CustomFldSvc {
    
    
    /// <summary>
    /// One instance owns one channel, so a communication failure that faults it makes later calls
    /// on that instance fail too. A faulted client has to be aborted and replaced rather than
    /// reused, and disposing it calls Close, which throws when the channel is faulted.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CustomFieldDefinitionClient : System.ServiceModel.ClientBase<SollaRo.CommonServicesReference.CustomFldSvc.ICustomFieldDefinition>, SollaRo.CommonServicesReference.CustomFldSvc.ICustomFieldDefinition {
        
        /// <summary>
        /// Takes binding and address from the application configuration's endpoint for the
        /// ICustomFieldDefinition contract, and fails with an exception if the configuration holds
        /// none or several such endpoints.
        /// </summary>
        public CustomFieldDefinitionClient() {
        }
        
        /// <summary>
        /// Picks the endpoint element by its name attribute, which must match the configuration
        /// exactly.
        /// </summary>
        public CustomFieldDefinitionClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Keeps the binding of the named endpoint but sends calls to remoteAddress instead of the
        /// configured address, so the string must be a valid absolute URI.
        /// </summary>
        public CustomFieldDefinitionClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Same as the string form, but the prebuilt EndpointAddress can also carry an identity and
        /// headers.
        /// </summary>
        public CustomFieldDefinitionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Reads no configuration at all; the binding and the address supplied in code fully define
        /// the endpoint.
        /// </summary>
        public CustomFieldDefinitionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Takes no arguments and returns nothing, so a failure shows only as an exception thrown
        /// from this call.
        /// </summary>
        public void ClearCacheOfType() {
            base.Channel.ClearCacheOfType();
        }
        
        /// <summary>
        /// The returned Task carries any fault or communication error, so it must be awaited or
        /// observed or the failure goes unnoticed.
        /// </summary>
        public System.Threading.Tasks.Task ClearCacheOfTypeAsync() {
            return base.Channel.ClearCacheOfTypeAsync();
        }
        
        /// <summary>
        /// Returns every definition for the account in a single reply, so that reply is bounded by
        /// the binding's maximum received message size; the paged form lets a caller ask for fewer
        /// records per call.
        /// </summary>
        public CustomFieldDefinition[] GetAllCustomFieldDefinitions(string accountKey) {
            return base.Channel.GetAllCustomFieldDefinitions(accountKey);
        }
        
        public System.Threading.Tasks.Task<CustomFieldDefinition[]> GetAllCustomFieldDefinitionsAsync(string accountKey) {
            return base.Channel.GetAllCustomFieldDefinitionsAsync(accountKey);
        }
        
        /// <summary>
        /// startPosition is nullable and recordCount is not, so a caller may leave out the start
        /// but must always give a count. Both values, together with customFieldDefinitionID, reach
        /// the service unchanged, and no default or range check is applied here.
        /// </summary>
        public CustomFieldDefinition[] GetAllCustomFieldDefinitionsPaged(string accountKey, string customFieldDefinitionID, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllCustomFieldDefinitionsPaged(accountKey, customFieldDefinitionID, startPosition, recordCount);
        }
        
        public System.Threading.Tasks.Task<CustomFieldDefinition[]> GetAllCustomFieldDefinitionsPagedAsync(string accountKey, string customFieldDefinitionID, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllCustomFieldDefinitionsPagedAsync(accountKey, customFieldDefinitionID, startPosition, recordCount);
        }
        
        /// <summary>
        /// Argument order is the record ID, then the account key. Both are strings, so swapping
        /// them compiles and is only caught by the service. Every per-record read below keeps this
        /// order.
        /// </summary>
        public CustomField[] GetClientCustomFields(string clientID, string accountKey) {
            return base.Channel.GetClientCustomFields(clientID, accountKey);
        }
        
        /// <summary>
        /// Awaiting the Task yields the same array the synchronous form returns.
        /// </summary>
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
        
        /// <summary>
        /// Job, job task and job cost values are read by separate calls, each taking the ID of its
        /// own record kind.
        /// </summary>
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
        
        /// <summary>
        /// Takes a time entry ID.
        /// </summary>
        public CustomField[] GetTimeCustomFields(string timeID, string accountKey) {
            return base.Channel.GetTimeCustomFields(timeID, accountKey);
        }
        
        public System.Threading.Tasks.Task<CustomField[]> GetTimeCustomFieldsAsync(string timeID, string accountKey) {
            return base.Channel.GetTimeCustomFieldsAsync(timeID, accountKey);
        }
        
        /// <summary>
        /// Last of the per-record reads; like the others it passes both strings through without
        /// checking for null or empty values.
        /// </summary>
        public CustomField[] GetLeadCustomFields(string leadID, string accountKey) {
            return base.Channel.GetLeadCustomFields(leadID, accountKey);
        }
        
        public System.Threading.Tasks.Task<CustomField[]> GetLeadCustomFieldsAsync(string leadID, string accountKey) {
            return base.Channel.GetLeadCustomFieldsAsync(leadID, accountKey);
        }
        
        /// <summary>
        /// Update calls take the record ID, the values array, then the account key. The returned
        /// WFMResponse is not inspected here, so any outcome it reports reaches the caller only
        /// through that object, while transport errors and service faults throw.
        /// </summary>
        public WFMResponse UpdateClientCustomFields(string clientID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateClientCustomFields(clientID, customFields, accountKey);
        }
        
        /// <summary>
        /// Awaiting yields the same WFMResponse as the synchronous form. A null or empty
        /// customFields array is sent without a local check.
        /// </summary>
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
        
        /// <summary>
        /// Job-level values are updated separately from task- and cost-level values, and each call
        /// changes only the one record whose ID it is given.
        /// </summary>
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
        
        /// <summary>
        /// Takes a time entry ID, in the same order as the other updates.
        /// </summary>
        public WFMResponse UpdateTimeCustomFields(string timeID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateTimeCustomFields(timeID, customFields, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> UpdateTimeCustomFieldsAsync(string timeID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateTimeCustomFieldsAsync(timeID, customFields, accountKey);
        }
        
        /// <summary>
        /// Last update call, and like the others it returns the service's response object without
        /// examining it.
        /// </summary>
        public WFMResponse UpdateLeadCustomFields(string leadID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateLeadCustomFields(leadID, customFields, accountKey);
        }
        
        /// <summary>
        /// As with every Task form here, faults surface only when the Task is awaited or its result
        /// is read.
        /// </summary>
        public System.Threading.Tasks.Task<WFMResponse> UpdateLeadCustomFieldsAsync(string leadID, CustomField[] customFields, string accountKey) {
            return base.Channel.UpdateLeadCustomFieldsAsync(leadID, customFields, accountKey);
        }
    }
}
