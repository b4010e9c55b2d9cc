/*
 * A WCF client proxy for the contact service: each method passes its arguments unchanged to the
 * IContact channel that ClientBase provides and returns that channel's result. The constructors
 * only choose how the endpoint is found: by configuration name, by name with an overriding
 * address, or from an explicit binding and address. Nothing else is stored. Each operation has a
 * synchronous and a Task-returning form.
 */
namespace SollaRo.CommonServicesReference.ContactSvcNz {
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ContactClient : System.ServiceModel.ClientBase<ContactSvcNz.IContact>, ContactSvcNz.IContact {
        /// <summary>
        /// With no arguments, ClientBase looks up the endpoint for this contract in the application
        /// configuration.
        /// </summary>
        public ContactClient() {
        }
        
        public ContactClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// The address given here replaces the one in the named configuration entry.
        /// </summary>
        public ContactClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ContactClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ContactClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void ClearCacheOfType() {
            base.Channel.ClearCacheOfType();
        }
        
        /// <summary>
        /// The channel's task is returned unawaited, so the caller sees completion and any service
        /// fault through it.
        /// </summary>
        public System.Threading.Tasks.Task ClearCacheOfTypeAsync() {
            return base.Channel.ClearCacheOfTypeAsync();
        }
        
        public ContactSvcNz.Contact GetContact(string contactID, string accountKey) {
            return base.Channel.GetContact(contactID, accountKey);
        }
        
        public System.Threading.Tasks.Task<ContactSvcNz.Contact> GetContactAsync(string contactID, string accountKey) {
            return base.Channel.GetContactAsync(contactID, accountKey);
        }
        
        public ContactSvcNz.Contact[] GetAllContacts(string accountKey) {
            return base.Channel.GetAllContacts(accountKey);
        }
        
        public System.Threading.Tasks.Task<ContactSvcNz.Contact[]> GetAllContactsAsync(string accountKey) {
            return base.Channel.GetAllContactsAsync(accountKey);
        }
        
        /// <summary>
        /// startPosition may be null and is sent as given; recordCount is not checked before the
        /// call.
        /// </summary>
        public ContactSvcNz.Contact[] GetAllContactsPaged(string accountKey, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllContactsPaged(accountKey, startPosition, recordCount);
        }
        
        public System.Threading.Tasks.Task<ContactSvcNz.Contact[]> GetAllContactsPagedAsync(string accountKey, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllContactsPagedAsync(accountKey, startPosition, recordCount);
        }
    }
}
