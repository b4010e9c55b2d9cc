#pragma warning disable 1591

namespace SollaRo.CommonServicesReference.JobSvc {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class JobClient : System.ServiceModel.ClientBase<IJob>, IJob {
        
        public JobClient() {
        }
        
        public JobClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public JobClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public JobClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public JobClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void ClearCacheOfType() {
            base.Channel.ClearCacheOfType();
        }
        
        public System.Threading.Tasks.Task ClearCacheOfTypeAsync() {
            return base.Channel.ClearCacheOfTypeAsync();
        }
        
        public Job[] GetCurrentJobs(string accountKey, bool detailed) {
            return base.Channel.GetCurrentJobs(accountKey, detailed);
        }
        
        public System.Threading.Tasks.Task<Job[]> GetCurrentJobsAsync(string accountKey, bool detailed) {
            return base.Channel.GetCurrentJobsAsync(accountKey, detailed);
        }
        
        public Job[] GetCurrentJobsPaged(string accountKey, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetCurrentJobsPaged(accountKey, startPosition, recordCount);
        }
        
        public System.Threading.Tasks.Task<Job[]> GetCurrentJobsPagedAsync(string accountKey, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetCurrentJobsPagedAsync(accountKey, startPosition, recordCount);
        }
        
        public Job GetJob(string jobId, string accountKey) {
            return base.Channel.GetJob(jobId, accountKey);
        }
        
        public System.Threading.Tasks.Task<Job> GetJobAsync(string jobId, string accountKey) {
            return base.Channel.GetJobAsync(jobId, accountKey);
        }
        
        public WFMResponse UpdateJobState(Job job, string accountKey) {
            return base.Channel.UpdateJobState(job, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> UpdateJobStateAsync(Job job, string accountKey) {
            return base.Channel.UpdateJobStateAsync(job, accountKey);
        }
        
        public Job[] GetAllJobs(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed) {
            return base.Channel.GetAllJobs(accountKey, dateFrom, dateTo, detailed);
        }
        
        public System.Threading.Tasks.Task<Job[]> GetAllJobsAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed) {
            return base.Channel.GetAllJobsAsync(accountKey, dateFrom, dateTo, detailed);
        }
        
        public Job[] GetAllJobsPaged(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllJobsPaged(accountKey, dateFrom, dateTo, startPosition, recordCount);
        }
        
        public System.Threading.Tasks.Task<Job[]> GetAllJobsPagedAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllJobsPagedAsync(accountKey, dateFrom, dateTo, startPosition, recordCount);
        }
        
        public Job AddJob(Job job, string accountKey) {
            return base.Channel.AddJob(job, accountKey);
        }
        
        public System.Threading.Tasks.Task<Job> AddJobAsync(Job job, string accountKey) {
            return base.Channel.AddJobAsync(job, accountKey);
        }
        
        public Job UpdateJob(Job job, string accountKey) {
            return base.Channel.UpdateJob(job, accountKey);
        }
        
        public System.Threading.Tasks.Task<Job> UpdateJobAsync(Job job, string accountKey) {
            return base.Channel.UpdateJobAsync(job, accountKey);
        }
        
        public Job[] GetStaffJobs(string staffID, string accountKey) {
            return base.Channel.GetStaffJobs(staffID, accountKey);
        }
        
        public System.Threading.Tasks.Task<Job[]> GetStaffJobsAsync(string staffID, string accountKey) {
            return base.Channel.GetStaffJobsAsync(staffID, accountKey);
        }
        
        public Job[] GetStaffJobsPaged(string accountKey, string staffID, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetStaffJobsPaged(accountKey, staffID, startPosition, recordCount);
        }
        
        public System.Threading.Tasks.Task<Job[]> GetStaffJobsPagedAsync(string accountKey, string staffID, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetStaffJobsPagedAsync(accountKey, staffID, startPosition, recordCount);
        }
        
        public Job AssignStaff(Job job, string staffID, string accountKey, string task) {
            return base.Channel.AssignStaff(job, staffID, accountKey, task);
        }
        
        public System.Threading.Tasks.Task<Job> AssignStaffAsync(Job job, string staffID, string accountKey, string task) {
            return base.Channel.AssignStaffAsync(job, staffID, accountKey, task);
        }
        
        public Job RemoveStaff(Job job, string staffID, string accountKey, string task) {
            return base.Channel.RemoveStaff(job, staffID, accountKey, task);
        }
        
        public System.Threading.Tasks.Task<Job> RemoveStaffAsync(Job job, string staffID, string accountKey, string task) {
            return base.Channel.RemoveStaffAsync(job, staffID, accountKey, task);
        }
        
        public Client GetClient(string clientID, string accountKey, string apiClass) {
            return base.Channel.GetClient(clientID, accountKey, apiClass);
        }
        
        public System.Threading.Tasks.Task<Client> GetClientAsync(string clientID, string accountKey, string apiClass) {
            return base.Channel.GetClientAsync(clientID, accountKey, apiClass);
        }
        
        public Job[] GetClientJobs(string clientID, string accountKey) {
            return base.Channel.GetClientJobs(clientID, accountKey);
        }
        
        public System.Threading.Tasks.Task<Job[]> GetClientJobsAsync(string clientID, string accountKey) {
            return base.Channel.GetClientJobsAsync(clientID, accountKey);
        }
        
        public Job[] GetClientJobsPaged(string accountKey, string clientID, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetClientJobsPaged(accountKey, clientID, startPosition, recordCount);
        }
        
        public System.Threading.Tasks.Task<Job[]> GetClientJobsPagedAsync(string accountKey, string clientID, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetClientJobsPagedAsync(accountKey, clientID, startPosition, recordCount);
        }
        
        public Job[] GetAllJobsAndTasks(string accountKey, string due, string start, bool complete) {
            return base.Channel.GetAllJobsAndTasks(accountKey, due, start, complete);
        }
        
        public System.Threading.Tasks.Task<Job[]> GetAllJobsAndTasksAsync(string accountKey, string due, string start, bool complete) {
            return base.Channel.GetAllJobsAndTasksAsync(accountKey, due, start, complete);
        }
        
        public Task[] GetAllTasks(string accountKey) {
            return base.Channel.GetAllTasks(accountKey);
        }
        
        public System.Threading.Tasks.Task<Task[]> GetAllTasksAsync(string accountKey) {
            return base.Channel.GetAllTasksAsync(accountKey);
        }
        
        public WFMResponse AddTask(string jobID, Task task, string accountKey) {
            return base.Channel.AddTask(jobID, task, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> AddTaskAsync(string jobID, Task task, string accountKey) {
            return base.Channel.AddTaskAsync(jobID, task, accountKey);
        }
        
        public WFMResponse UpdateTask(Task task, string accountKey) {
            return base.Channel.UpdateTask(task, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> UpdateTaskAsync(Task task, string accountKey) {
            return base.Channel.UpdateTaskAsync(task, accountKey);
        }
        
        public WFMResponse CompleteTask(Task task, string accountKey) {
            return base.Channel.CompleteTask(task, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> CompleteTaskAsync(Task task, string accountKey) {
            return base.Channel.CompleteTaskAsync(task, accountKey);
        }
        
        public WFMResponse AddNote(string jobID, Note note, string accountKey) {
            return base.Channel.AddNote(jobID, note, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> AddNoteAsync(string jobID, Note note, string accountKey) {
            return base.Channel.AddNoteAsync(jobID, note, accountKey);
        }
        
        public Document[] GetDocuments(string jobID, string accountKey) {
            return base.Channel.GetDocuments(jobID, accountKey);
        }
        
        public System.Threading.Tasks.Task<Document[]> GetDocumentsAsync(string jobID, string accountKey) {
            return base.Channel.GetDocumentsAsync(jobID, accountKey);
        }
        
        public WFMResponse AddDocument(string jobID, Document document, string accountKey) {
            return base.Channel.AddDocument(jobID, document, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> AddDocumentAsync(string jobID, Document document, string accountKey) {
            return base.Channel.AddDocumentAsync(jobID, document, accountKey);
        }
        
        public Cost[] GetCosts(string jobID, string accountKey) {
            return base.Channel.GetCosts(jobID, accountKey);
        }
        
        public System.Threading.Tasks.Task<Cost[]> GetCostsAsync(string jobID, string accountKey) {
            return base.Channel.GetCostsAsync(jobID, accountKey);
        }
        
        public WFMResponse AddCost(string jobID, Cost cost, string accountKey) {
            return base.Channel.AddCost(jobID, cost, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> AddCostAsync(string jobID, Cost cost, string accountKey) {
            return base.Channel.AddCostAsync(jobID, cost, accountKey);
        }
        
        public WFMResponse UpdateCost(Cost cost, string accountKey) {
            return base.Channel.UpdateCost(cost, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> UpdateCostAsync(Cost cost, string accountKey) {
            return base.Channel.UpdateCostAsync(cost, accountKey);
        }
        
        public Job ApplyTemplate(Job job, string templateID, string accountKey, string taskMode) {
            return base.Channel.ApplyTemplate(job, templateID, accountKey, taskMode);
        }
        
        public System.Threading.Tasks.Task<Job> ApplyTemplateAsync(Job job, string templateID, string accountKey, string taskMode) {
            return base.Channel.ApplyTemplateAsync(job, templateID, accountKey, taskMode);
        }
        
        public WFMResponse CreateQuote(string jobID, string accountKey) {
            return base.Channel.CreateQuote(jobID, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> CreateQuoteAsync(string jobID, string accountKey) {
            return base.Channel.CreateQuoteAsync(jobID, accountKey);
        }
        
        public WFMResponse CreateEstimate(string jobID, string accountKey) {
            return base.Channel.CreateEstimate(jobID, accountKey);
        }
        
        public System.Threading.Tasks.Task<WFMResponse> CreateEstimateAsync(string jobID, string accountKey) {
            return base.Channel.CreateEstimateAsync(jobID, accountKey);
        }
    }
}
#pragma warning restore 1591
