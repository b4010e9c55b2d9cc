namespace SollaRo.CommonServicesReference.ClientSvc {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ClientClient : System.ServiceModel.ClientBase<SollaRo.CommonServicesReference.ClientSvc.IClient>, SollaRo.CommonServicesReference.ClientSvc.IClient {
        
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
        
        public SollaRo.CommonServicesReference.ClientSvc.Client[] GetAllClients(string accountKey, bool detailed, bool allowAmpersands) {
            return base.Channel.GetAllClients(accountKey, detailed, allowAmpersands);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.Client[]> GetAllClientsAsync(string accountKey, bool detailed, bool allowAmpersands) {
            return base.Channel.GetAllClientsAsync(accountKey, detailed, allowAmpersands);
        }
        
        public SollaRo.CommonServicesReference.ClientSvc.Client[] GetAllClientsUnmodified(string accountKey, bool detailed) {
            return base.Channel.GetAllClientsUnmodified(accountKey, detailed);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.Client[]> GetAllClientsUnmodifiedAsync(string accountKey, bool detailed) {
            return base.Channel.GetAllClientsUnmodifiedAsync(accountKey, detailed);
        }
        
        public SollaRo.CommonServicesReference.ClientSvc.Client[] GetAllClientsPaged(string accountKey, string clientName, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllClientsPaged(accountKey, clientName, startPosition, recordCount);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.Client[]> GetAllClientsPagedAsync(string accountKey, string clientName, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllClientsPagedAsync(accountKey, clientName, startPosition, recordCount);
        }
        
        public SollaRo.CommonServicesReference.ClientSvc.SimpleClient[] GetAllClientsForExport(string accountKey) {
            return base.Channel.GetAllClientsForExport(accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.SimpleClient[]> GetAllClientsForExportAsync(string accountKey) {
            return base.Channel.GetAllClientsForExportAsync(accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvc.SimpleClient[] GetAllClientsForExportPaged(string accountKey, string clientName, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllClientsForExportPaged(accountKey, clientName, startPosition, recordCount);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.SimpleClient[]> GetAllClientsForExportPagedAsync(string accountKey, string clientName, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllClientsForExportPagedAsync(accountKey, clientName, startPosition, recordCount);
        }
        
        public SollaRo.CommonServicesReference.ClientSvc.Client[] SearchClients(string accountKey, string query, bool detailed) {
            return base.Channel.SearchClients(accountKey, query, detailed);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.Client[]> SearchClientsAsync(string accountKey, string query, bool detailed) {
            return base.Channel.SearchClientsAsync(accountKey, query, detailed);
        }
        
        public SollaRo.CommonServicesReference.ClientSvc.Client GetClient(string clientID, string accountKey, bool detailed, bool allowAmpersands) {
            return base.Channel.GetClient(clientID, accountKey, detailed, allowAmpersands);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.Client> GetClientAsync(string clientID, string accountKey, bool detailed, bool allowAmpersands) {
            return base.Channel.GetClientAsync(clientID, accountKey, detailed, allowAmpersands);
        }
        
        public SollaRo.CommonServicesReference.ClientSvc.Client GetClientUnmodified(string clientID, string accountKey, bool detailed) {
            return base.Channel.GetClientUnmodified(clientID, accountKey, detailed);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.Client> GetClientUnmodifiedAsync(string clientID, string accountKey, bool detailed) {
            return base.Channel.GetClientUnmodifiedAsync(clientID, accountKey, detailed);
        }
        
        public SollaRo.CommonServicesReference.ClientSvc.Client AddClient(SollaRo.CommonServicesReference.ClientSvc.Client client, string accountKey) {
            return base.Channel.AddClient(client, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.Client> AddClientAsync(SollaRo.CommonServicesReference.ClientSvc.Client client, string accountKey) {
            return base.Channel.AddClientAsync(client, accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvc.Client UpdateClient(SollaRo.CommonServicesReference.ClientSvc.Client client, string accountKey) {
            return base.Channel.UpdateClient(client, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.Client> UpdateClientAsync(SollaRo.CommonServicesReference.ClientSvc.Client client, string accountKey) {
            return base.Channel.UpdateClientAsync(client, accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvc.Contact[] GetAllContactsByClient(string clientID, string accountKey) {
            return base.Channel.GetAllContactsByClient(clientID, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.Contact[]> GetAllContactsByClientAsync(string clientID, string accountKey) {
            return base.Channel.GetAllContactsByClientAsync(clientID, accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvc.Contact GetClientContact(string contactID, string accountKey) {
            return base.Channel.GetClientContact(contactID, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.Contact> GetClientContactAsync(string contactID, string accountKey) {
            return base.Channel.GetClientContactAsync(contactID, accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvc.Contact AddClientContact(string clientID, SollaRo.CommonServicesReference.ClientSvc.Contact contact, string accountKey) {
            return base.Channel.AddClientContact(clientID, contact, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.Contact> AddClientContactAsync(string clientID, SollaRo.CommonServicesReference.ClientSvc.Contact contact, string accountKey) {
            return base.Channel.AddClientContactAsync(clientID, contact, accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvc.Contact UpdateClientContact(SollaRo.CommonServicesReference.ClientSvc.Contact contact, string accountKey) {
            return base.Channel.UpdateClientContact(contact, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.Contact> UpdateClientContactAsync(SollaRo.CommonServicesReference.ClientSvc.Contact contact, string accountKey) {
            return base.Channel.UpdateClientContactAsync(contact, accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvc.Document[] GetAllDocuments(string clientID, string accountKey) {
            return base.Channel.GetAllDocuments(clientID, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.Document[]> GetAllDocumentsAsync(string clientID, string accountKey) {
            return base.Channel.GetAllDocumentsAsync(clientID, accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvc.Group[] GetAllClientGroups(string accountKey) {
            return base.Channel.GetAllClientGroups(accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.Group[]> GetAllClientGroupsAsync(string accountKey) {
            return base.Channel.GetAllClientGroupsAsync(accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvc.Client[] GetClientsByGroup(string groupID, string accountKey) {
            return base.Channel.GetClientsByGroup(groupID, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.Client[]> GetClientsByGroupAsync(string groupID, string accountKey) {
            return base.Channel.GetClientsByGroupAsync(groupID, accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvc.Group AddClientToGroup(string groupID, string clientID, string accountKey) {
            return base.Channel.AddClientToGroup(groupID, clientID, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.Group> AddClientToGroupAsync(string groupID, string clientID, string accountKey) {
            return base.Channel.AddClientToGroupAsync(groupID, clientID, accountKey);
        }
        
        public SollaRo.CommonServicesReference.ClientSvc.Group AddClientGroup(SollaRo.CommonServicesReference.ClientSvc.Group group, string accountKey) {
            return base.Channel.AddClientGroup(group, accountKey);
        }
        
        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.ClientSvc.Group> AddClientGroupAsync(SollaRo.CommonServicesReference.ClientSvc.Group group, string accountKey) {
            return base.Channel.AddClientGroupAsync(group, accountKey);
        }
    }
}
