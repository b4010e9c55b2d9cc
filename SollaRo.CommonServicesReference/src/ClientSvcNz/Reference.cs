#pragma warning disable 1591

namespace SollaRo.CommonServicesReference.ClientSvcNz {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ClientClient : System.ServiceModel.ClientBase<IClient>, IClient {
        
        public ClientClient() {
        }
        
        public ClientClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ClientClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ClientClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ClientClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public int GetTotal(string accountKey) {
            return base.Channel.GetTotal(accountKey);
        }
        
        public System.Threading.Tasks.Task<int> GetTotalAsync(string accountKey) {
            return base.Channel.GetTotalAsync(accountKey);
        }
        
        public int GetSearchTotal(string accountKey, string searchFilter) {
            return base.Channel.GetSearchTotal(accountKey, searchFilter);
        }
        
        public System.Threading.Tasks.Task<int> GetSearchTotalAsync(string accountKey, string searchFilter) {
            return base.Channel.GetSearchTotalAsync(accountKey, searchFilter);
        }
        
        public void ClearCacheOfType() {
            base.Channel.ClearCacheOfType();
        }
        
        public System.Threading.Tasks.Task ClearCacheOfTypeAsync() {
            return base.Channel.ClearCacheOfTypeAsync();
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.Client[] GetAllClients(string accountKey, bool detailed, bool allowAmpersands) {
            return base.Channel.GetAllClients(accountKey, detailed, allowAmpersands);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.Client[]> GetAllClientsAsync(string accountKey, bool detailed, bool allowAmpersands) {
            return base.Channel.GetAllClientsAsync(accountKey, detailed, allowAmpersands);
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.Client[] GetAllClientsUnmodified(string accountKey, bool detailed) {
            return base.Channel.GetAllClientsUnmodified(accountKey, detailed);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.Client[]> GetAllClientsUnmodifiedAsync(string accountKey, bool detailed) {
            return base.Channel.GetAllClientsUnmodifiedAsync(accountKey, detailed);
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.Client[] GetAllClientsPaged(string accountKey, string clientName, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllClientsPaged(accountKey, clientName, startPosition, recordCount);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.Client[]> GetAllClientsPagedAsync(string accountKey, string clientName, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllClientsPagedAsync(accountKey, clientName, startPosition, recordCount);
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.SimpleClient[] GetAllClientsForExport(string accountKey) {
            return base.Channel.GetAllClientsForExport(accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.SimpleClient[]> GetAllClientsForExportAsync(string accountKey) {
            return base.Channel.GetAllClientsForExportAsync(accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.SimpleClient[] GetAllClientsForExportPaged(string accountKey, string clientName, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllClientsForExportPaged(accountKey, clientName, startPosition, recordCount);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.SimpleClient[]> GetAllClientsForExportPagedAsync(string accountKey, string clientName, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllClientsForExportPagedAsync(accountKey, clientName, startPosition, recordCount);
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.Client[] SearchClients(string accountKey, string query, bool detailed) {
            return base.Channel.SearchClients(accountKey, query, detailed);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.Client[]> SearchClientsAsync(string accountKey, string query, bool detailed) {
            return base.Channel.SearchClientsAsync(accountKey, query, detailed);
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.Client GetClient(string clientID, string accountKey, bool detailed, bool allowAmpersands) {
            return base.Channel.GetClient(clientID, accountKey, detailed, allowAmpersands);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.Client> GetClientAsync(string clientID, string accountKey, bool detailed, bool allowAmpersands) {
            return base.Channel.GetClientAsync(clientID, accountKey, detailed, allowAmpersands);
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.Client GetClientUnmodified(string clientID, string accountKey, bool detailed) {
            return base.Channel.GetClientUnmodified(clientID, accountKey, detailed);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.Client> GetClientUnmodifiedAsync(string clientID, string accountKey, bool detailed) {
            return base.Channel.GetClientUnmodifiedAsync(clientID, accountKey, detailed);
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.Client AddClient(SollaRo.CommonServicesReference.ClientSvcNz.Client client, string accountKey) {
            return base.Channel.AddClient(client, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.Client> AddClientAsync(SollaRo.CommonServicesReference.ClientSvcNz.Client client, string accountKey) {
            return base.Channel.AddClientAsync(client, accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.Client UpdateClient(SollaRo.CommonServicesReference.ClientSvcNz.Client client, string accountKey) {
            return base.Channel.UpdateClient(client, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.Client> UpdateClientAsync(SollaRo.CommonServicesReference.ClientSvcNz.Client client, string accountKey) {
            return base.Channel.UpdateClientAsync(client, accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.Contact[] GetAllContactsByClient(string clientID, string accountKey) {
            return base.Channel.GetAllContactsByClient(clientID, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.Contact[]> GetAllContactsByClientAsync(string clientID, string accountKey) {
            return base.Channel.GetAllContactsByClientAsync(clientID, accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.Contact GetClientContact(string contactID, string accountKey) {
            return base.Channel.GetClientContact(contactID, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.Contact> GetClientContactAsync(string contactID, string accountKey) {
            return base.Channel.GetClientContactAsync(contactID, accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.Contact AddClientContact(string clientID, SollaRo.CommonServicesReference.ClientSvcNz.Contact contact, string accountKey) {
            return base.Channel.AddClientContact(clientID, contact, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.Contact> AddClientContactAsync(string clientID, SollaRo.CommonServicesReference.ClientSvcNz.Contact contact, string accountKey) {
            return base.Channel.AddClientContactAsync(clientID, contact, accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.Contact UpdateClientContact(SollaRo.CommonServicesReference.ClientSvcNz.Contact contact, string accountKey) {
            return base.Channel.UpdateClientContact(contact, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.Contact> UpdateClientContactAsync(SollaRo.CommonServicesReference.ClientSvcNz.Contact contact, string accountKey) {
            return base.Channel.UpdateClientContactAsync(contact, accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.Document[] GetAllDocuments(string clientID, string accountKey) {
            return base.Channel.GetAllDocuments(clientID, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.Document[]> GetAllDocumentsAsync(string clientID, string accountKey) {
            return base.Channel.GetAllDocumentsAsync(clientID, accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.Group[] GetAllClientGroups(string accountKey) {
            return base.Channel.GetAllClientGroups(accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.Group[]> GetAllClientGroupsAsync(string accountKey) {
            return base.Channel.GetAllClientGroupsAsync(accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.Client[] GetClientsByGroup(string groupID, string accountKey) {
            return base.Channel.GetClientsByGroup(groupID, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.Client[]> GetClientsByGroupAsync(string groupID, string accountKey) {
            return base.Channel.GetClientsByGroupAsync(groupID, accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.Group AddClientToGroup(string groupID, string clientID, string accountKey) {
            return base.Channel.AddClientToGroup(groupID, clientID, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.Group> AddClientToGroupAsync(string groupID, string clientID, string accountKey) {
            return base.Channel.AddClientToGroupAsync(groupID, clientID, accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvcNz.Group AddClientGroup(SollaRo.CommonServicesReference.ClientSvcNz.Group group, string accountKey) {
            return base.Channel.AddClientGroup(group, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvcNz.Group> AddClientGroupAsync(SollaRo.CommonServicesReference.ClientSvcNz.Group group, string accountKey) {
            return base.Channel.AddClientGroupAsync(group, accountKey);
        }
    }
}

namespace SollaRo.CommonServicesReference.ClientSvcNz {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ClientSvc.IClient")]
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

#pragma warning restore 1591
