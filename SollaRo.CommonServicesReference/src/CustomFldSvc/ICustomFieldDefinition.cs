namespace SollaRo.CommonServicesReference.CustomFldSvc {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CustomFldSvc.ICustomFieldDefinition")]
    public interface ICustomFieldDefinition {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/ClearCacheOfType", ReplyAction="http://tempuri.org/ICustomFieldDefinition/ClearCacheOfTypeResponse")]
        void ClearCacheOfType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/ClearCacheOfType", ReplyAction="http://tempuri.org/ICustomFieldDefinition/ClearCacheOfTypeResponse")]
        System.Threading.Tasks.Task ClearCacheOfTypeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetAllCustomFieldDefinitions", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetAllCustomFieldDefinitionsResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.CustomFieldDefinition[] GetAllCustomFieldDefinitions(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetAllCustomFieldDefinitions", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetAllCustomFieldDefinitionsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.CustomFieldDefinition[]> GetAllCustomFieldDefinitionsAsync(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetAllCustomFieldDefinitionsPaged", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetAllCustomFieldDefinitionsPagedResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.CustomFieldDefinition[] GetAllCustomFieldDefinitionsPaged(string accountKey, string customFieldDefinitionID, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetAllCustomFieldDefinitionsPaged", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetAllCustomFieldDefinitionsPagedResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.CustomFieldDefinition[]> GetAllCustomFieldDefinitionsPagedAsync(string accountKey, string customFieldDefinitionID, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetClientCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetClientCustomFieldsResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] GetClientCustomFields(string clientID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetClientCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetClientCustomFieldsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.CustomField[]> GetClientCustomFieldsAsync(string clientID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetContactCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetContactCustomFieldsResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] GetContactCustomFields(string contactID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetContactCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetContactCustomFieldsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.CustomField[]> GetContactCustomFieldsAsync(string contactID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetSupplierCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetSupplierCustomFieldsResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] GetSupplierCustomFields(string supplierID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetSupplierCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetSupplierCustomFieldsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.CustomField[]> GetSupplierCustomFieldsAsync(string supplierID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetSupplierContactCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetSupplierContactCustomFieldsResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] GetSupplierContactCustomFields(string supplierContactID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetSupplierContactCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetSupplierContactCustomFieldsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.CustomField[]> GetSupplierContactCustomFieldsAsync(string supplierContactID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetJobCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetJobCustomFieldsResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] GetJobCustomFields(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetJobCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetJobCustomFieldsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.CustomField[]> GetJobCustomFieldsAsync(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetJobTaskCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetJobTaskCustomFieldsResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] GetJobTaskCustomFields(string jobTaskID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetJobTaskCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetJobTaskCustomFieldsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.CustomField[]> GetJobTaskCustomFieldsAsync(string jobTaskID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetJobCostCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetJobCostCustomFieldsResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] GetJobCostCustomFields(string jobCostID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetJobCostCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetJobCostCustomFieldsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.CustomField[]> GetJobCostCustomFieldsAsync(string jobCostID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetTimeCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetTimeCustomFieldsResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] GetTimeCustomFields(string timeID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetTimeCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetTimeCustomFieldsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.CustomField[]> GetTimeCustomFieldsAsync(string timeID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetLeadCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetLeadCustomFieldsResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] GetLeadCustomFields(string leadID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/GetLeadCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/GetLeadCustomFieldsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.CustomField[]> GetLeadCustomFieldsAsync(string leadID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/UpdateClientCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/UpdateClientCustomFieldsResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.WFMResponse UpdateClientCustomFields(string clientID, SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] customFields, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/UpdateClientCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/UpdateClientCustomFieldsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.WFMResponse> UpdateClientCustomFieldsAsync(string clientID, SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] customFields, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/UpdateContactCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/UpdateContactCustomFieldsResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.WFMResponse UpdateContactCustomFields(string contactID, SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] customFields, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/UpdateContactCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/UpdateContactCustomFieldsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.WFMResponse> UpdateContactCustomFieldsAsync(string contactID, SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] customFields, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/UpdateSupplierCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/UpdateSupplierCustomFieldsResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.WFMResponse UpdateSupplierCustomFields(string supplierID, SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] customFields, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/UpdateSupplierCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/UpdateSupplierCustomFieldsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.WFMResponse> UpdateSupplierCustomFieldsAsync(string supplierID, SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] customFields, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/UpdateSupplierContactCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/UpdateSupplierContactCustomFieldsResponse" +
            "")]
        SollaRo.CommonServicesReference.CustomFldSvc.WFMResponse UpdateSupplierContactCustomFields(string supplierContactID, SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] customFields, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/UpdateSupplierContactCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/UpdateSupplierContactCustomFieldsResponse" +
            "")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.WFMResponse> UpdateSupplierContactCustomFieldsAsync(string supplierContactID, SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] customFields, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/UpdateJobCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/UpdateJobCustomFieldsResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.WFMResponse UpdateJobCustomFields(string jobID, SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] customFields, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/UpdateJobCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/UpdateJobCustomFieldsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.WFMResponse> UpdateJobCustomFieldsAsync(string jobID, SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] customFields, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/UpdateJobTaskCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/UpdateJobTaskCustomFieldsResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.WFMResponse UpdateJobTaskCustomFields(string jobTaskID, SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] customFields, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/UpdateJobTaskCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/UpdateJobTaskCustomFieldsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.WFMResponse> UpdateJobTaskCustomFieldsAsync(string jobTaskID, SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] customFields, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/UpdateJobCostCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/UpdateJobCostCustomFieldsResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.WFMResponse UpdateJobCostCustomFields(string jobCostID, SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] customFields, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/UpdateJobCostCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/UpdateJobCostCustomFieldsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.WFMResponse> UpdateJobCostCustomFieldsAsync(string jobCostID, SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] customFields, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/UpdateTimeCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/UpdateTimeCustomFieldsResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.WFMResponse UpdateTimeCustomFields(string timeID, SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] customFields, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/UpdateTimeCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/UpdateTimeCustomFieldsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.WFMResponse> UpdateTimeCustomFieldsAsync(string timeID, SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] customFields, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/UpdateLeadCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/UpdateLeadCustomFieldsResponse")]
        SollaRo.CommonServicesReference.CustomFldSvc.WFMResponse UpdateLeadCustomFields(string leadID, SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] customFields, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomFieldDefinition/UpdateLeadCustomFields", ReplyAction="http://tempuri.org/ICustomFieldDefinition/UpdateLeadCustomFieldsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.CustomFldSvc.WFMResponse> UpdateLeadCustomFieldsAsync(string leadID, SollaRo.CommonServicesReference.CustomFldSvc.CustomField[] customFields, string accountKey);
    }
}
