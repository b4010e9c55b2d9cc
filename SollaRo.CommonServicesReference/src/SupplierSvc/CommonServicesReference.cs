namespace SollaRo.CommonServicesReference.SupplierSvc {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SupplierSvc.ISupplier")]
    public interface ISupplier {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBaseInterface/GetTotal", ReplyAction="http://tempuri.org/IBaseInterface/GetTotalResponse")]
        int GetTotal(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBaseInterface/GetTotal", ReplyAction="http://tempuri.org/IBaseInterface/GetTotalResponse")]
        System.Threading.Tasks.Task<int> GetTotalAsync(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBaseInterface/GetSearchTotal", ReplyAction="http://tempuri.org/IBaseInterface/GetSearchTotalResponse")]
        int GetSearchTotal(string accountKey, string searchFilter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBaseInterface/GetSearchTotal", ReplyAction="http://tempuri.org/IBaseInterface/GetSearchTotalResponse")]
        System.Threading.Tasks.Task<int> GetSearchTotalAsync(string accountKey, string searchFilter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/GetAllSuppliers", ReplyAction="http://tempuri.org/ISupplier/GetAllSuppliersResponse")]
        Supplier[] GetAllSuppliers(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/GetAllSuppliers", ReplyAction="http://tempuri.org/ISupplier/GetAllSuppliersResponse")]
        System.Threading.Tasks.Task<Supplier[]> GetAllSuppliersAsync(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/GetAllSuppliersPaged", ReplyAction="http://tempuri.org/ISupplier/GetAllSuppliersPagedResponse")]
        Supplier[] GetAllSuppliersPaged(string accountKey, string supplierName, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/GetAllSuppliersPaged", ReplyAction="http://tempuri.org/ISupplier/GetAllSuppliersPagedResponse")]
        System.Threading.Tasks.Task<Supplier[]> GetAllSuppliersPagedAsync(string accountKey, string supplierName, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/GetSupplier", ReplyAction="http://tempuri.org/ISupplier/GetSupplierResponse")]
        Supplier GetSupplier(string supplierID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/GetSupplier", ReplyAction="http://tempuri.org/ISupplier/GetSupplierResponse")]
        System.Threading.Tasks.Task<Supplier> GetSupplierAsync(string supplierID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/AddSupplier", ReplyAction="http://tempuri.org/ISupplier/AddSupplierResponse")]
        Supplier AddSupplier(Supplier supplier, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/AddSupplier", ReplyAction="http://tempuri.org/ISupplier/AddSupplierResponse")]
        System.Threading.Tasks.Task<Supplier> AddSupplierAsync(Supplier supplier, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/UpdateSupplier", ReplyAction="http://tempuri.org/ISupplier/UpdateSupplierResponse")]
        Supplier UpdateSupplier(Supplier supplier, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/UpdateSupplier", ReplyAction="http://tempuri.org/ISupplier/UpdateSupplierResponse")]
        System.Threading.Tasks.Task<Supplier> UpdateSupplierAsync(Supplier supplier, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/GetSupplierContact", ReplyAction="http://tempuri.org/ISupplier/GetSupplierContactResponse")]
        Contact GetSupplierContact(string contactID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/GetSupplierContact", ReplyAction="http://tempuri.org/ISupplier/GetSupplierContactResponse")]
        System.Threading.Tasks.Task<Contact> GetSupplierContactAsync(string contactID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/AddSupplierContact", ReplyAction="http://tempuri.org/ISupplier/AddSupplierContactResponse")]
        Contact AddSupplierContact(string supplierID, Contact contact, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/AddSupplierContact", ReplyAction="http://tempuri.org/ISupplier/AddSupplierContactResponse")]
        System.Threading.Tasks.Task<Contact> AddSupplierContactAsync(string supplierID, Contact contact, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/UpdateSupplierContact", ReplyAction="http://tempuri.org/ISupplier/UpdateSupplierContactResponse")]
        Contact UpdateSupplierContact(Contact contact, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/UpdateSupplierContact", ReplyAction="http://tempuri.org/ISupplier/UpdateSupplierContactResponse")]
        System.Threading.Tasks.Task<Contact> UpdateSupplierContactAsync(Contact contact, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/ClearCacheOfType", ReplyAction="http://tempuri.org/ISupplier/ClearCacheOfTypeResponse")]
        void ClearCacheOfType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/ClearCacheOfType", ReplyAction="http://tempuri.org/ISupplier/ClearCacheOfTypeResponse")]
        System.Threading.Tasks.Task ClearCacheOfTypeAsync();
    }
}

namespace SollaRo.CommonServicesReference.SupplierSvcNz {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SupplierSvcNz.ISupplier")]
    public interface ISupplier {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBaseInterface/GetTotal", ReplyAction="http://tempuri.org/IBaseInterface/GetTotalResponse")]
        int GetTotal(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBaseInterface/GetTotal", ReplyAction="http://tempuri.org/IBaseInterface/GetTotalResponse")]
        System.Threading.Tasks.Task<int> GetTotalAsync(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBaseInterface/GetSearchTotal", ReplyAction="http://tempuri.org/IBaseInterface/GetSearchTotalResponse")]
        int GetSearchTotal(string accountKey, string searchFilter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBaseInterface/GetSearchTotal", ReplyAction="http://tempuri.org/IBaseInterface/GetSearchTotalResponse")]
        System.Threading.Tasks.Task<int> GetSearchTotalAsync(string accountKey, string searchFilter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/GetAllSuppliers", ReplyAction="http://tempuri.org/ISupplier/GetAllSuppliersResponse")]
        Supplier[] GetAllSuppliers(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/GetAllSuppliers", ReplyAction="http://tempuri.org/ISupplier/GetAllSuppliersResponse")]
        System.Threading.Tasks.Task<Supplier[]> GetAllSuppliersAsync(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/GetAllSuppliersPaged", ReplyAction="http://tempuri.org/ISupplier/GetAllSuppliersPagedResponse")]
        Supplier[] GetAllSuppliersPaged(string accountKey, string supplierName, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/GetAllSuppliersPaged", ReplyAction="http://tempuri.org/ISupplier/GetAllSuppliersPagedResponse")]
        System.Threading.Tasks.Task<Supplier[]> GetAllSuppliersPagedAsync(string accountKey, string supplierName, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/GetSupplier", ReplyAction="http://tempuri.org/ISupplier/GetSupplierResponse")]
        Supplier GetSupplier(string supplierID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/GetSupplier", ReplyAction="http://tempuri.org/ISupplier/GetSupplierResponse")]
        System.Threading.Tasks.Task<Supplier> GetSupplierAsync(string supplierID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/AddSupplier", ReplyAction="http://tempuri.org/ISupplier/AddSupplierResponse")]
        Supplier AddSupplier(Supplier supplier, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/AddSupplier", ReplyAction="http://tempuri.org/ISupplier/AddSupplierResponse")]
        System.Threading.Tasks.Task<Supplier> AddSupplierAsync(Supplier supplier, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/UpdateSupplier", ReplyAction="http://tempuri.org/ISupplier/UpdateSupplierResponse")]
        Supplier UpdateSupplier(Supplier supplier, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/UpdateSupplier", ReplyAction="http://tempuri.org/ISupplier/UpdateSupplierResponse")]
        System.Threading.Tasks.Task<Supplier> UpdateSupplierAsync(Supplier supplier, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/GetSupplierContact", ReplyAction="http://tempuri.org/ISupplier/GetSupplierContactResponse")]
        Contact GetSupplierContact(string contactID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/GetSupplierContact", ReplyAction="http://tempuri.org/ISupplier/GetSupplierContactResponse")]
        System.Threading.Tasks.Task<Contact> GetSupplierContactAsync(string contactID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/AddSupplierContact", ReplyAction="http://tempuri.org/ISupplier/AddSupplierContactResponse")]
        Contact AddSupplierContact(string supplierID, Contact contact, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/AddSupplierContact", ReplyAction="http://tempuri.org/ISupplier/AddSupplierContactResponse")]
        System.Threading.Tasks.Task<Contact> AddSupplierContactAsync(string supplierID, Contact contact, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/UpdateSupplierContact", ReplyAction="http://tempuri.org/ISupplier/UpdateSupplierContactResponse")]
        Contact UpdateSupplierContact(Contact contact, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/UpdateSupplierContact", ReplyAction="http://tempuri.org/ISupplier/UpdateSupplierContactResponse")]
        System.Threading.Tasks.Task<Contact> UpdateSupplierContactAsync(Contact contact, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/ClearCacheOfType", ReplyAction="http://tempuri.org/ISupplier/ClearCacheOfTypeResponse")]
        void ClearCacheOfType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupplier/ClearCacheOfType", ReplyAction="http://tempuri.org/ISupplier/ClearCacheOfTypeResponse")]
        System.Threading.Tasks.Task ClearCacheOfTypeAsync();
    }
}

namespace SollaRo.CommonServicesReference.TaskSvc {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="TaskSvc.ITask")]
    public interface ITask {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITask/ClearCacheOfType", ReplyAction="http://tempuri.org/ITask/ClearCacheOfTypeResponse")]
        void ClearCacheOfType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITask/ClearCacheOfType", ReplyAction="http://tempuri.org/ITask/ClearCacheOfTypeResponse")]
        System.Threading.Tasks.Task ClearCacheOfTypeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITask/GetAllTasks", ReplyAction="http://tempuri.org/ITask/GetAllTasksResponse")]
        Task[] GetAllTasks(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITask/GetAllTasks", ReplyAction="http://tempuri.org/ITask/GetAllTasksResponse")]
        System.Threading.Tasks.Task<Task[]> GetAllTasksAsync(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITask/GetAllTasksPaged", ReplyAction="http://tempuri.org/ITask/GetAllTasksPagedResponse")]
        Task[] GetAllTasksPaged(string accountKey, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITask/GetAllTasksPaged", ReplyAction="http://tempuri.org/ITask/GetAllTasksPagedResponse")]
        System.Threading.Tasks.Task<Task[]> GetAllTasksPagedAsync(string accountKey, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITask/GetTask", ReplyAction="http://tempuri.org/ITask/GetTaskResponse")]
        Task GetTask(string taskID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITask/GetTask", ReplyAction="http://tempuri.org/ITask/GetTaskResponse")]
        System.Threading.Tasks.Task<Task> GetTaskAsync(string taskID, string accountKey);
    }
}
