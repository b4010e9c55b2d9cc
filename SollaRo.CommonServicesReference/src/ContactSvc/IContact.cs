namespace SollaRo.CommonServicesReference.ContactSvc {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ContactSvc.IContact")]
    public interface IContact {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContact/ClearCacheOfType", ReplyAction="http://tempuri.org/IContact/ClearCacheOfTypeResponse")]
        void ClearCacheOfType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContact/ClearCacheOfType", ReplyAction="http://tempuri.org/IContact/ClearCacheOfTypeResponse")]
        System.Threading.Tasks.Task ClearCacheOfTypeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContact/GetContact", ReplyAction="http://tempuri.org/IContact/GetContactResponse")]
        Contact GetContact(string contactID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContact/GetContact", ReplyAction="http://tempuri.org/IContact/GetContactResponse")]
        System.Threading.Tasks.Task<Contact> GetContactAsync(string contactID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContact/GetAllContacts", ReplyAction="http://tempuri.org/IContact/GetAllContactsResponse")]
        Contact[] GetAllContacts(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContact/GetAllContacts", ReplyAction="http://tempuri.org/IContact/GetAllContactsResponse")]
        System.Threading.Tasks.Task<Contact[]> GetAllContactsAsync(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContact/GetAllContactsPaged", ReplyAction="http://tempuri.org/IContact/GetAllContactsPagedResponse")]
        Contact[] GetAllContactsPaged(string accountKey, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContact/GetAllContactsPaged", ReplyAction="http://tempuri.org/IContact/GetAllContactsPagedResponse")]
        System.Threading.Tasks.Task<Contact[]> GetAllContactsPagedAsync(string accountKey, System.Nullable<int> startPosition, int recordCount);
    }
}
