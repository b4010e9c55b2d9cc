namespace SollaRo.CommonServicesReference.JobSvc {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="JobSvc.IJob")]
    public interface IJob {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/ClearCacheOfType", ReplyAction="http://tempuri.org/IJob/ClearCacheOfTypeResponse")]
        void ClearCacheOfType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/ClearCacheOfType", ReplyAction="http://tempuri.org/IJob/ClearCacheOfTypeResponse")]
        System.Threading.Tasks.Task ClearCacheOfTypeAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetCurrentJobs", ReplyAction="http://tempuri.org/IJob/GetCurrentJobsResponse")]
        SollaRo.CommonServicesReference.JobSvc.Job[] GetCurrentJobs(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetCurrentJobs", ReplyAction="http://tempuri.org/IJob/GetCurrentJobsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Job[]> GetCurrentJobsAsync(string accountKey, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetCurrentJobsPaged", ReplyAction="http://tempuri.org/IJob/GetCurrentJobsPagedResponse")]
        SollaRo.CommonServicesReference.JobSvc.Job[] GetCurrentJobsPaged(string accountKey, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetCurrentJobsPaged", ReplyAction="http://tempuri.org/IJob/GetCurrentJobsPagedResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Job[]> GetCurrentJobsPagedAsync(string accountKey, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetJob", ReplyAction="http://tempuri.org/IJob/GetJobResponse")]
        SollaRo.CommonServicesReference.JobSvc.Job GetJob(string jobId, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetJob", ReplyAction="http://tempuri.org/IJob/GetJobResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Job> GetJobAsync(string jobId, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/UpdateJobState", ReplyAction="http://tempuri.org/IJob/UpdateJobStateResponse")]
        SollaRo.CommonServicesReference.JobSvc.WFMResponse UpdateJobState(SollaRo.CommonServicesReference.JobSvc.Job job, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/UpdateJobState", ReplyAction="http://tempuri.org/IJob/UpdateJobStateResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.WFMResponse> UpdateJobStateAsync(SollaRo.CommonServicesReference.JobSvc.Job job, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetAllJobs", ReplyAction="http://tempuri.org/IJob/GetAllJobsResponse")]
        SollaRo.CommonServicesReference.JobSvc.Job[] GetAllJobs(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetAllJobs", ReplyAction="http://tempuri.org/IJob/GetAllJobsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Job[]> GetAllJobsAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetAllJobsPaged", ReplyAction="http://tempuri.org/IJob/GetAllJobsPagedResponse")]
        SollaRo.CommonServicesReference.JobSvc.Job[] GetAllJobsPaged(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetAllJobsPaged", ReplyAction="http://tempuri.org/IJob/GetAllJobsPagedResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Job[]> GetAllJobsPagedAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddJob", ReplyAction="http://tempuri.org/IJob/AddJobResponse")]
        SollaRo.CommonServicesReference.JobSvc.Job AddJob(SollaRo.CommonServicesReference.JobSvc.Job job, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddJob", ReplyAction="http://tempuri.org/IJob/AddJobResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Job> AddJobAsync(SollaRo.CommonServicesReference.JobSvc.Job job, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/UpdateJob", ReplyAction="http://tempuri.org/IJob/UpdateJobResponse")]
        SollaRo.CommonServicesReference.JobSvc.Job UpdateJob(SollaRo.CommonServicesReference.JobSvc.Job job, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/UpdateJob", ReplyAction="http://tempuri.org/IJob/UpdateJobResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Job> UpdateJobAsync(SollaRo.CommonServicesReference.JobSvc.Job job, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetStaffJobs", ReplyAction="http://tempuri.org/IJob/GetStaffJobsResponse")]
        SollaRo.CommonServicesReference.JobSvc.Job[] GetStaffJobs(string staffID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetStaffJobs", ReplyAction="http://tempuri.org/IJob/GetStaffJobsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Job[]> GetStaffJobsAsync(string staffID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetStaffJobsPaged", ReplyAction="http://tempuri.org/IJob/GetStaffJobsPagedResponse")]
        SollaRo.CommonServicesReference.JobSvc.Job[] GetStaffJobsPaged(string accountKey, string staffID, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetStaffJobsPaged", ReplyAction="http://tempuri.org/IJob/GetStaffJobsPagedResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Job[]> GetStaffJobsPagedAsync(string accountKey, string staffID, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AssignStaff", ReplyAction="http://tempuri.org/IJob/AssignStaffResponse")]
        SollaRo.CommonServicesReference.JobSvc.Job AssignStaff(SollaRo.CommonServicesReference.JobSvc.Job job, string staffID, string accountKey, string task);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AssignStaff", ReplyAction="http://tempuri.org/IJob/AssignStaffResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Job> AssignStaffAsync(SollaRo.CommonServicesReference.JobSvc.Job job, string staffID, string accountKey, string task);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/RemoveStaff", ReplyAction="http://tempuri.org/IJob/RemoveStaffResponse")]
        SollaRo.CommonServicesReference.JobSvc.Job RemoveStaff(SollaRo.CommonServicesReference.JobSvc.Job job, string staffID, string accountKey, string task);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/RemoveStaff", ReplyAction="http://tempuri.org/IJob/RemoveStaffResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Job> RemoveStaffAsync(SollaRo.CommonServicesReference.JobSvc.Job job, string staffID, string accountKey, string task);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetClient", ReplyAction="http://tempuri.org/IJob/GetClientResponse")]
        SollaRo.CommonServicesReference.JobSvc.Client GetClient(string clientID, string accountKey, string apiClass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetClient", ReplyAction="http://tempuri.org/IJob/GetClientResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Client> GetClientAsync(string clientID, string accountKey, string apiClass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetClientJobs", ReplyAction="http://tempuri.org/IJob/GetClientJobsResponse")]
        SollaRo.CommonServicesReference.JobSvc.Job[] GetClientJobs(string clientID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetClientJobs", ReplyAction="http://tempuri.org/IJob/GetClientJobsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Job[]> GetClientJobsAsync(string clientID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetClientJobsPaged", ReplyAction="http://tempuri.org/IJob/GetClientJobsPagedResponse")]
        SollaRo.CommonServicesReference.JobSvc.Job[] GetClientJobsPaged(string accountKey, string clientID, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetClientJobsPaged", ReplyAction="http://tempuri.org/IJob/GetClientJobsPagedResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Job[]> GetClientJobsPagedAsync(string accountKey, string clientID, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetAllJobsAndTasks", ReplyAction="http://tempuri.org/IJob/GetAllJobsAndTasksResponse")]
        SollaRo.CommonServicesReference.JobSvc.Job[] GetAllJobsAndTasks(string accountKey, string due, string start, bool complete);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetAllJobsAndTasks", ReplyAction="http://tempuri.org/IJob/GetAllJobsAndTasksResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Job[]> GetAllJobsAndTasksAsync(string accountKey, string due, string start, bool complete);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetAllTasks", ReplyAction="http://tempuri.org/IJob/GetAllTasksResponse")]
        SollaRo.CommonServicesReference.JobSvc.Task[] GetAllTasks(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetAllTasks", ReplyAction="http://tempuri.org/IJob/GetAllTasksResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Task[]> GetAllTasksAsync(string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddTask", ReplyAction="http://tempuri.org/IJob/AddTaskResponse")]
        SollaRo.CommonServicesReference.JobSvc.WFMResponse AddTask(string jobID, SollaRo.CommonServicesReference.JobSvc.Task task, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddTask", ReplyAction="http://tempuri.org/IJob/AddTaskResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.WFMResponse> AddTaskAsync(string jobID, SollaRo.CommonServicesReference.JobSvc.Task task, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/UpdateTask", ReplyAction="http://tempuri.org/IJob/UpdateTaskResponse")]
        SollaRo.CommonServicesReference.JobSvc.WFMResponse UpdateTask(SollaRo.CommonServicesReference.JobSvc.Task task, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/UpdateTask", ReplyAction="http://tempuri.org/IJob/UpdateTaskResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.WFMResponse> UpdateTaskAsync(SollaRo.CommonServicesReference.JobSvc.Task task, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/CompleteTask", ReplyAction="http://tempuri.org/IJob/CompleteTaskResponse")]
        SollaRo.CommonServicesReference.JobSvc.WFMResponse CompleteTask(SollaRo.CommonServicesReference.JobSvc.Task task, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/CompleteTask", ReplyAction="http://tempuri.org/IJob/CompleteTaskResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.WFMResponse> CompleteTaskAsync(SollaRo.CommonServicesReference.JobSvc.Task task, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddNote", ReplyAction="http://tempuri.org/IJob/AddNoteResponse")]
        SollaRo.CommonServicesReference.JobSvc.WFMResponse AddNote(string jobID, SollaRo.CommonServicesReference.JobSvc.Note note, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddNote", ReplyAction="http://tempuri.org/IJob/AddNoteResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.WFMResponse> AddNoteAsync(string jobID, SollaRo.CommonServicesReference.JobSvc.Note note, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetDocuments", ReplyAction="http://tempuri.org/IJob/GetDocumentsResponse")]
        SollaRo.CommonServicesReference.JobSvc.Document[] GetDocuments(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetDocuments", ReplyAction="http://tempuri.org/IJob/GetDocumentsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Document[]> GetDocumentsAsync(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddDocument", ReplyAction="http://tempuri.org/IJob/AddDocumentResponse")]
        SollaRo.CommonServicesReference.JobSvc.WFMResponse AddDocument(string jobID, SollaRo.CommonServicesReference.JobSvc.Document document, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddDocument", ReplyAction="http://tempuri.org/IJob/AddDocumentResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.WFMResponse> AddDocumentAsync(string jobID, SollaRo.CommonServicesReference.JobSvc.Document document, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetCosts", ReplyAction="http://tempuri.org/IJob/GetCostsResponse")]
        SollaRo.CommonServicesReference.JobSvc.Cost[] GetCosts(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/GetCosts", ReplyAction="http://tempuri.org/IJob/GetCostsResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Cost[]> GetCostsAsync(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddCost", ReplyAction="http://tempuri.org/IJob/AddCostResponse")]
        SollaRo.CommonServicesReference.JobSvc.WFMResponse AddCost(string jobID, SollaRo.CommonServicesReference.JobSvc.Cost cost, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/AddCost", ReplyAction="http://tempuri.org/IJob/AddCostResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.WFMResponse> AddCostAsync(string jobID, SollaRo.CommonServicesReference.JobSvc.Cost cost, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/UpdateCost", ReplyAction="http://tempuri.org/IJob/UpdateCostResponse")]
        SollaRo.CommonServicesReference.JobSvc.WFMResponse UpdateCost(SollaRo.CommonServicesReference.JobSvc.Cost cost, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/UpdateCost", ReplyAction="http://tempuri.org/IJob/UpdateCostResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.WFMResponse> UpdateCostAsync(SollaRo.CommonServicesReference.JobSvc.Cost cost, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/ApplyTemplate", ReplyAction="http://tempuri.org/IJob/ApplyTemplateResponse")]
        SollaRo.CommonServicesReference.JobSvc.Job ApplyTemplate(SollaRo.CommonServicesReference.JobSvc.Job job, string templateID, string accountKey, string taskMode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/ApplyTemplate", ReplyAction="http://tempuri.org/IJob/ApplyTemplateResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.Job> ApplyTemplateAsync(SollaRo.CommonServicesReference.JobSvc.Job job, string templateID, string accountKey, string taskMode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/CreateQuote", ReplyAction="http://tempuri.org/IJob/CreateQuoteResponse")]
        SollaRo.CommonServicesReference.JobSvc.WFMResponse CreateQuote(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/CreateQuote", ReplyAction="http://tempuri.org/IJob/CreateQuoteResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.WFMResponse> CreateQuoteAsync(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/CreateEstimate", ReplyAction="http://tempuri.org/IJob/CreateEstimateResponse")]
        SollaRo.CommonServicesReference.JobSvc.WFMResponse CreateEstimate(string jobID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJob/CreateEstimate", ReplyAction="http://tempuri.org/IJob/CreateEstimateResponse")]
        System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvc.WFMResponse> CreateEstimateAsync(string jobID, string accountKey);
    }
}
