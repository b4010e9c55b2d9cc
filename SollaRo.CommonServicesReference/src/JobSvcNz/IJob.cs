namespace SollaRo.CommonServicesReference.JobSvcNz {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="JobSvcNz.IJob")]
    public interface IJob {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/ClearCacheOfType", ReplyAction="http://tempuri.org/IJob/ClearCacheOfTypeResponse")]
        void ClearCacheOfType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/ClearCacheOfType", ReplyAction="http://tempuri.org/IJob/ClearCacheOfTypeResponse")]
        System.Threading.Tasks.Task ClearCacheOfTypeAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetCurrentJobs", ReplyAction="http://tempuri.org/IJob/GetCurrentJobsResponse")]
        Job[] GetCurrentJobs(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetCurrentJobs", ReplyAction="http://tempuri.org/IJob/GetCurrentJobsResponse")]
        System.Threading.Tasks.Task<Job[]> GetCurrentJobsAsync(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetCurrentJobsPaged", ReplyAction="http://tempuri.org/IJob/GetCurrentJobsPagedResponse")]
        Job[] GetCurrentJobsPaged(string accountKey, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetCurrentJobsPaged", ReplyAction="http://tempuri.org/IJob/GetCurrentJobsPagedResponse")]
        System.Threading.Tasks.Task<Job[]> GetCurrentJobsPagedAsync(string accountKey, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetJob", ReplyAction="http://tempuri.org/IJob/GetJobResponse")]
        Job GetJob(string jobId, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetJob", ReplyAction="http://tempuri.org/IJob/GetJobResponse")]
        System.Threading.Tasks.Task<Job> GetJobAsync(string jobId, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/UpdateJobState", ReplyAction="http://tempuri.org/IJob/UpdateJobStateResponse")]
        WFMResponse UpdateJobState(Job job, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/UpdateJobState", ReplyAction="http://tempuri.org/IJob/UpdateJobStateResponse")]
        System.Threading.Tasks.Task<WFMResponse> UpdateJobStateAsync(Job job, string accountKey);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetAllJobs", ReplyAction="http://tempuri.org/IJob/GetAllJobsResponse")]
        Job[] GetAllJobs(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetAllJobs", ReplyAction="http://tempuri.org/IJob/GetAllJobsResponse")]
        System.Threading.Tasks.Task<Job[]> GetAllJobsAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetAllJobsPaged", ReplyAction="http://tempuri.org/IJob/GetAllJobsPagedResponse")]
        Job[] GetAllJobsPaged(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetAllJobsPaged", ReplyAction="http://tempuri.org/IJob/GetAllJobsPagedResponse")]
        System.Threading.Tasks.Task<Job[]> GetAllJobsPagedAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddJob", ReplyAction="http://tempuri.org/IJob/AddJobResponse")]
        Job AddJob(Job job, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddJob", ReplyAction="http://tempuri.org/IJob/AddJobResponse")]
        System.Threading.Tasks.Task<Job> AddJobAsync(Job job, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/UpdateJob", ReplyAction="http://tempuri.org/IJob/UpdateJobResponse")]
        Job UpdateJob(Job job, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/UpdateJob", ReplyAction="http://tempuri.org/IJob/UpdateJobResponse")]
        System.Threading.Tasks.Task<Job> UpdateJobAsync(Job job, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetStaffJobs", ReplyAction="http://tempuri.org/IJob/GetStaffJobsResponse")]
        Job[] GetStaffJobs(string staffID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetStaffJobs", ReplyAction="http://tempuri.org/IJob/GetStaffJobsResponse")]
        System.Threading.Tasks.Task<Job[]> GetStaffJobsAsync(string staffID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetStaffJobsPaged", ReplyAction="http://tempuri.org/IJob/GetStaffJobsPagedResponse")]
        Job[] GetStaffJobsPaged(string accountKey, string staffID, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetStaffJobsPaged", ReplyAction="http://tempuri.org/IJob/GetStaffJobsPagedResponse")]
        System.Threading.Tasks.Task<Job[]> GetStaffJobsPagedAsync(string accountKey, string staffID, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AssignStaff", ReplyAction="http://tempuri.org/IJob/AssignStaffResponse")]
        Job AssignStaff(Job job, string staffID, string accountKey, string task);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AssignStaff", ReplyAction="http://tempuri.org/IJob/AssignStaffResponse")]
        System.Threading.Tasks.Task<Job> AssignStaffAsync(Job job, string staffID, string accountKey, string task);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/RemoveStaff", ReplyAction="http://tempuri.org/IJob/RemoveStaffResponse")]
        Job RemoveStaff(Job job, string staffID, string accountKey, string task);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/RemoveStaff", ReplyAction="http://tempuri.org/IJob/RemoveStaffResponse")]
        System.Threading.Tasks.Task<Job> RemoveStaffAsync(Job job, string staffID, string accountKey, string task);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetClient", ReplyAction="http://tempuri.org/IJob/GetClientResponse")]
        Client GetClient(string clientID, string accountKey, string apiClass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetClient", ReplyAction="http://tempuri.org/IJob/GetClientResponse")]
        System.Threading.Tasks.Task<Client> GetClientAsync(string clientID, string accountKey, string apiClass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetClientJobs", ReplyAction="http://tempuri.org/IJob/GetClientJobsResponse")]
        Job[] GetClientJobs(string clientID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetClientJobs", ReplyAction="http://tempuri.org/IJob/GetClientJobsResponse")]
        System.Threading.Tasks.Task<Job[]> GetClientJobsAsync(string clientID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetClientJobsPaged", ReplyAction="http://tempuri.org/IJob/GetClientJobsPagedResponse")]
        Job[] GetClientJobsPaged(string accountKey, string clientID, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetClientJobsPaged", ReplyAction="http://tempuri.org/IJob/GetClientJobsPagedResponse")]
        System.Threading.Tasks.Task<Job[]> GetClientJobsPagedAsync(string accountKey, string clientID, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetAllJobsAndTasks", ReplyAction="http://tempuri.org/IJob/GetAllJobsAndTasksResponse")]
        Job[] GetAllJobsAndTasks(string accountKey, string due, string start, bool complete);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetAllJobsAndTasks", ReplyAction="http://tempuri.org/IJob/GetAllJobsAndTasksResponse")]
        System.Threading.Tasks.Task<Job[]> GetAllJobsAndTasksAsync(string accountKey, string due, string start, bool complete);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetAllTasks", ReplyAction="http://tempuri.org/IJob/GetAllTasksResponse")]
        Task[] GetAllTasks(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetAllTasks", ReplyAction="http://tempuri.org/IJob/GetAllTasksResponse")]
        System.Threading.Tasks.Task<Task[]> GetAllTasksAsync(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddTask", ReplyAction="http://tempuri.org/IJob/AddTaskResponse")]
        WFMResponse AddTask(string jobID, Task task, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddTask", ReplyAction="http://tempuri.org/IJob/AddTaskResponse")]
        System.Threading.Tasks.Task<WFMResponse> AddTaskAsync(string jobID, Task task, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/UpdateTask", ReplyAction="http://tempuri.org/IJob/UpdateTaskResponse")]
        WFMResponse UpdateTask(Task task, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/UpdateTask", ReplyAction="http://tempuri.org/IJob/UpdateTaskResponse")]
        System.Threading.Tasks.Task<WFMResponse> UpdateTaskAsync(Task task, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/CompleteTask", ReplyAction="http://tempuri.org/IJob/CompleteTaskResponse")]
        WFMResponse CompleteTask(Task task, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/CompleteTask", ReplyAction="http://tempuri.org/IJob/CompleteTaskResponse")]
        System.Threading.Tasks.Task<WFMResponse> CompleteTaskAsync(Task task, string accountKey);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddNote", ReplyAction="http://tempuri.org/IJob/AddNoteResponse")]
        WFMResponse AddNote(string jobID, Note note, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddNote", ReplyAction="http://tempuri.org/IJob/AddNoteResponse")]
        System.Threading.Tasks.Task<WFMResponse> AddNoteAsync(string jobID, Note note, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetDocuments", ReplyAction="http://tempuri.org/IJob/GetDocumentsResponse")]
        Document[] GetDocuments(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetDocuments", ReplyAction="http://tempuri.org/IJob/GetDocumentsResponse")]
        System.Threading.Tasks.Task<Document[]> GetDocumentsAsync(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddDocument", ReplyAction="http://tempuri.org/IJob/AddDocumentResponse")]
        WFMResponse AddDocument(string jobID, Document document, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddDocument", ReplyAction="http://tempuri.org/IJob/AddDocumentResponse")]
        System.Threading.Tasks.Task<WFMResponse> AddDocumentAsync(string jobID, Document document, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetCosts", ReplyAction="http://tempuri.org/IJob/GetCostsResponse")]
        Cost[] GetCosts(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetCosts", ReplyAction="http://tempuri.org/IJob/GetCostsResponse")]
        System.Threading.Tasks.Task<Cost[]> GetCostsAsync(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddCost", ReplyAction="http://tempuri.org/IJob/AddCostResponse")]
        WFMResponse AddCost(string jobID, Cost cost, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddCost", ReplyAction="http://tempuri.org/IJob/AddCostResponse")]
        System.Threading.Tasks.Task<WFMResponse> AddCostAsync(string jobID, Cost cost, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/UpdateCost", ReplyAction="http://tempuri.org/IJob/UpdateCostResponse")]
        WFMResponse UpdateCost(Cost cost, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/UpdateCost", ReplyAction="http://tempuri.org/IJob/UpdateCostResponse")]
        System.Threading.Tasks.Task<WFMResponse> UpdateCostAsync(Cost cost, string accountKey);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/ApplyTemplate", ReplyAction="http://tempuri.org/IJob/ApplyTemplateResponse")]
        Job ApplyTemplate(Job job, string templateID, string accountKey, string taskMode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/ApplyTemplate", ReplyAction="http://tempuri.org/IJob/ApplyTemplateResponse")]
        System.Threading.Tasks.Task<Job> ApplyTemplateAsync(Job job, string templateID, string accountKey, string taskMode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/CreateQuote", ReplyAction="http://tempuri.org/IJob/CreateQuoteResponse")]
        WFMResponse CreateQuote(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/CreateQuote", ReplyAction="http://tempuri.org/IJob/CreateQuoteResponse")]
        System.Threading.Tasks.Task<WFMResponse> CreateQuoteAsync(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/CreateEstimate", ReplyAction="http://tempuri.org/IJob/CreateEstimateResponse")]
        WFMResponse CreateEstimate(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/CreateEstimate", ReplyAction="http://tempuri.org/IJob/CreateEstimateResponse")]
        System.Threading.Tasks.Task<WFMResponse> CreateEstimateAsync(string jobID, string accountKey);
    }
}
