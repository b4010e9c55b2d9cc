namespace SollaRo.CommonServicesReference.ClientSvcNz {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ClientSvcNz.IClient")]
    public interface IClient {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBaseInterface/GetTotal", ReplyAction="http://tempuri.org/IBaseInterface/GetTotalResponse")]
        int GetTotal(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBaseInterface/GetTotal", ReplyAction="http://tempuri.org/IBaseInterface/GetTotalResponse")]
        System.Threading.Tasks.Task<int> GetTotalAsync(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBaseInterface/GetSearchTotal", ReplyAction="http://tempuri.org/IBaseInterface/GetSearchTotalResponse")]
        int GetSearchTotal(string accountKey, string searchFilter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBaseInterface/GetSearchTotal", ReplyAction="http://tempuri.org/IBaseInterface/GetSearchTotalResponse")]
        System.Threading.Tasks.Task<int> GetSearchTotalAsync(string accountKey, string searchFilter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/ClearCacheOfType", ReplyAction="http://tempuri.org/IClient/ClearCacheOfTypeResponse")]
        void ClearCacheOfType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/ClearCacheOfType", ReplyAction="http://tempuri.org/IClient/ClearCacheOfTypeResponse")]
        System.Threading.Tasks.Task ClearCacheOfTypeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetAllClients", ReplyAction="http://tempuri.org/IClient/GetAllClientsResponse")]
        Client[] GetAllClients(string accountKey, bool detailed, bool allowAmpersands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetAllClients", ReplyAction="http://tempuri.org/IClient/GetAllClientsResponse")]
        System.Threading.Tasks.Task<Client[]> GetAllClientsAsync(string accountKey, bool detailed, bool allowAmpersands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetAllClientsUnmodified", ReplyAction="http://tempuri.org/IClient/GetAllClientsUnmodifiedResponse")]
        Client[] GetAllClientsUnmodified(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetAllClientsUnmodified", ReplyAction="http://tempuri.org/IClient/GetAllClientsUnmodifiedResponse")]
        System.Threading.Tasks.Task<Client[]> GetAllClientsUnmodifiedAsync(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetAllClientsPaged", ReplyAction="http://tempuri.org/IClient/GetAllClientsPagedResponse")]
        Client[] GetAllClientsPaged(string accountKey, string clientName, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetAllClientsPaged", ReplyAction="http://tempuri.org/IClient/GetAllClientsPagedResponse")]
        System.Threading.Tasks.Task<Client[]> GetAllClientsPagedAsync(string accountKey, string clientName, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetAllClientsForExport", ReplyAction="http://tempuri.org/IClient/GetAllClientsForExportResponse")]
        SimpleClient[] GetAllClientsForExport(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetAllClientsForExport", ReplyAction="http://tempuri.org/IClient/GetAllClientsForExportResponse")]
        System.Threading.Tasks.Task<SimpleClient[]> GetAllClientsForExportAsync(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetAllClientsForExportPaged", ReplyAction="http://tempuri.org/IClient/GetAllClientsForExportPagedResponse")]
        SimpleClient[] GetAllClientsForExportPaged(string accountKey, string clientName, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetAllClientsForExportPaged", ReplyAction="http://tempuri.org/IClient/GetAllClientsForExportPagedResponse")]
        System.Threading.Tasks.Task<SimpleClient[]> GetAllClientsForExportPagedAsync(string accountKey, string clientName, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/SearchClients", ReplyAction="http://tempuri.org/IClient/SearchClientsResponse")]
        Client[] SearchClients(string accountKey, string query, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/SearchClients", ReplyAction="http://tempuri.org/IClient/SearchClientsResponse")]
        System.Threading.Tasks.Task<Client[]> SearchClientsAsync(string accountKey, string query, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetClient", ReplyAction="http://tempuri.org/IClient/GetClientResponse")]
        Client GetClient(string clientID, string accountKey, bool detailed, bool allowAmpersands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetClient", ReplyAction="http://tempuri.org/IClient/GetClientResponse")]
        System.Threading.Tasks.Task<Client> GetClientAsync(string clientID, string accountKey, bool detailed, bool allowAmpersands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetClientUnmodified", ReplyAction="http://tempuri.org/IClient/GetClientUnmodifiedResponse")]
        Client GetClientUnmodified(string clientID, string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetClientUnmodified", ReplyAction="http://tempuri.org/IClient/GetClientUnmodifiedResponse")]
        System.Threading.Tasks.Task<Client> GetClientUnmodifiedAsync(string clientID, string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/AddClient", ReplyAction="http://tempuri.org/IClient/AddClientResponse")]
        Client AddClient(Client client, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/AddClient", ReplyAction="http://tempuri.org/IClient/AddClientResponse")]
        System.Threading.Tasks.Task<Client> AddClientAsync(Client client, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/UpdateClient", ReplyAction="http://tempuri.org/IClient/UpdateClientResponse")]
        Client UpdateClient(Client client, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/UpdateClient", ReplyAction="http://tempuri.org/IClient/UpdateClientResponse")]
        System.Threading.Tasks.Task<Client> UpdateClientAsync(Client client, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetAllContactsByClient", ReplyAction="http://tempuri.org/IClient/GetAllContactsByClientResponse")]
        Contact[] GetAllContactsByClient(string clientID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetAllContactsByClient", ReplyAction="http://tempuri.org/IClient/GetAllContactsByClientResponse")]
        System.Threading.Tasks.Task<Contact[]> GetAllContactsByClientAsync(string clientID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetClientContact", ReplyAction="http://tempuri.org/IClient/GetClientContactResponse")]
        Contact GetClientContact(string contactID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetClientContact", ReplyAction="http://tempuri.org/IClient/GetClientContactResponse")]
        System.Threading.Tasks.Task<Contact> GetClientContactAsync(string contactID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/AddClientContact", ReplyAction="http://tempuri.org/IClient/AddClientContactResponse")]
        Contact AddClientContact(string clientID, Contact contact, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/AddClientContact", ReplyAction="http://tempuri.org/IClient/AddClientContactResponse")]
        System.Threading.Tasks.Task<Contact> AddClientContactAsync(string clientID, Contact contact, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/UpdateClientContact", ReplyAction="http://tempuri.org/IClient/UpdateClientContactResponse")]
        Contact UpdateClientContact(Contact contact, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/UpdateClientContact", ReplyAction="http://tempuri.org/IClient/UpdateClientContactResponse")]
        System.Threading.Tasks.Task<Contact> UpdateClientContactAsync(Contact contact, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetAllDocuments", ReplyAction="http://tempuri.org/IClient/GetAllDocumentsResponse")]
        Document[] GetAllDocuments(string clientID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetAllDocuments", ReplyAction="http://tempuri.org/IClient/GetAllDocumentsResponse")]
        System.Threading.Tasks.Task<Document[]> GetAllDocumentsAsync(string clientID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetAllClientGroups", ReplyAction="http://tempuri.org/IClient/GetAllClientGroupsResponse")]
        Group[] GetAllClientGroups(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetAllClientGroups", ReplyAction="http://tempuri.org/IClient/GetAllClientGroupsResponse")]
        System.Threading.Tasks.Task<Group[]> GetAllClientGroupsAsync(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetClientsByGroup", ReplyAction="http://tempuri.org/IClient/GetClientsByGroupResponse")]
        Client[] GetClientsByGroup(string groupID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/GetClientsByGroup", ReplyAction="http://tempuri.org/IClient/GetClientsByGroupResponse")]
        System.Threading.Tasks.Task<Client[]> GetClientsByGroupAsync(string groupID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/AddClientToGroup", ReplyAction="http://tempuri.org/IClient/AddClientToGroupResponse")]
        Group AddClientToGroup(string groupID, string clientID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/AddClientToGroup", ReplyAction="http://tempuri.org/IClient/AddClientToGroupResponse")]
        System.Threading.Tasks.Task<Group> AddClientToGroupAsync(string groupID, string clientID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/AddClientGroup", ReplyAction="http://tempuri.org/IClient/AddClientGroupResponse")]
        Group AddClientGroup(Group group, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClient/AddClientGroup", ReplyAction="http://tempuri.org/IClient/AddClientGroupResponse")]
        System.Threading.Tasks.Task<Group> AddClientGroupAsync(Group group, string accountKey);
    }
}
