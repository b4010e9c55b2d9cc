namespace SollaRo.CommonServicesReference.JobSvcNz {
    using SollaRo.CommonServicesReference.JobSvcNz;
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

        public SollaRo.CommonServicesReference.JobSvcNz.Job[] GetCurrentJobs(string accountKey, bool detailed) {
            return base.Channel.GetCurrentJobs(accountKey, detailed);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Job[]> GetCurrentJobsAsync(string accountKey, bool detailed) {
            return base.Channel.GetCurrentJobsAsync(accountKey, detailed);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.Job[] GetCurrentJobsPaged(string accountKey, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetCurrentJobsPaged(accountKey, startPosition, recordCount);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Job[]> GetCurrentJobsPagedAsync(string accountKey, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetCurrentJobsPagedAsync(accountKey, startPosition, recordCount);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.Job GetJob(string jobId, string accountKey) {
            return base.Channel.GetJob(jobId, accountKey);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Job> GetJobAsync(string jobId, string accountKey) {
            return base.Channel.GetJobAsync(jobId, accountKey);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.WFMResponse UpdateJobState(SollaRo.CommonServicesReference.JobSvcNz.Job job, string accountKey) {
            return base.Channel.UpdateJobState(job, accountKey);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.WFMResponse> UpdateJobStateAsync(SollaRo.CommonServicesReference.JobSvcNz.Job job, string accountKey) {
            return base.Channel.UpdateJobStateAsync(job, accountKey);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.Job[] GetAllJobs(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed) {
            return base.Channel.GetAllJobs(accountKey, dateFrom, dateTo, detailed);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Job[]> GetAllJobsAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, bool detailed) {
            return base.Channel.GetAllJobsAsync(accountKey, dateFrom, dateTo, detailed);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.Job[] GetAllJobsPaged(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllJobsPaged(accountKey, dateFrom, dateTo, startPosition, recordCount);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Job[]> GetAllJobsPagedAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetAllJobsPagedAsync(accountKey, dateFrom, dateTo, startPosition, recordCount);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.Job AddJob(SollaRo.CommonServicesReference.JobSvcNz.Job job, string accountKey) {
            return base.Channel.AddJob(job, accountKey);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Job> AddJobAsync(SollaRo.CommonServicesReference.JobSvcNz.Job job, string accountKey) {
            return base.Channel.AddJobAsync(job, accountKey);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.Job UpdateJob(SollaRo.CommonServicesReference.JobSvcNz.Job job, string accountKey) {
            return base.Channel.UpdateJob(job, accountKey);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Job> UpdateJobAsync(SollaRo.CommonServicesReference.JobSvcNz.Job job, string accountKey) {
            return base.Channel.UpdateJobAsync(job, accountKey);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.Job[] GetStaffJobs(string staffID, string accountKey) {
            return base.Channel.GetStaffJobs(staffID, accountKey);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Job[]> GetStaffJobsAsync(string staffID, string accountKey) {
            return base.Channel.GetStaffJobsAsync(staffID, accountKey);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.Job[] GetStaffJobsPaged(string accountKey, string staffID, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetStaffJobsPaged(accountKey, staffID, startPosition, recordCount);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Job[]> GetStaffJobsPagedAsync(string accountKey, string staffID, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetStaffJobsPagedAsync(accountKey, staffID, startPosition, recordCount);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.Job AssignStaff(SollaRo.CommonServicesReference.JobSvcNz.Job job, string staffID, string accountKey, string task) {
            return base.Channel.AssignStaff(job, staffID, accountKey, task);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Job> AssignStaffAsync(SollaRo.CommonServicesReference.JobSvcNz.Job job, string staffID, string accountKey, string task) {
            return base.Channel.AssignStaffAsync(job, staffID, accountKey, task);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.Job RemoveStaff(SollaRo.CommonServicesReference.JobSvcNz.Job job, string staffID, string accountKey, string task) {
            return base.Channel.RemoveStaff(job, staffID, accountKey, task);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Job> RemoveStaffAsync(SollaRo.CommonServicesReference.JobSvcNz.Job job, string staffID, string accountKey, string task) {
            return base.Channel.RemoveStaffAsync(job, staffID, accountKey, task);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.Client GetClient(string clientID, string accountKey, string apiClass) {
            return base.Channel.GetClient(clientID, accountKey, apiClass);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Client> GetClientAsync(string clientID, string accountKey, string apiClass) {
            return base.Channel.GetClientAsync(clientID, accountKey, apiClass);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.Job[] GetClientJobs(string clientID, string accountKey) {
            return base.Channel.GetClientJobs(clientID, accountKey);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Job[]> GetClientJobsAsync(string clientID, string accountKey) {
            return base.Channel.GetClientJobsAsync(clientID, accountKey);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.Job[] GetClientJobsPaged(string accountKey, string clientID, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetClientJobsPaged(accountKey, clientID, startPosition, recordCount);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Job[]> GetClientJobsPagedAsync(string accountKey, string clientID, System.Nullable<int> startPosition, int recordCount) {
            return base.Channel.GetClientJobsPagedAsync(accountKey, clientID, startPosition, recordCount);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.Job[] GetAllJobsAndTasks(string accountKey, string due, string start, bool complete) {
            return base.Channel.GetAllJobsAndTasks(accountKey, due, start, complete);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Job[]> GetAllJobsAndTasksAsync(string accountKey, string due, string start, bool complete) {
            return base.Channel.GetAllJobsAndTasksAsync(accountKey, due, start, complete);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.Task[] GetAllTasks(string accountKey) {
            return base.Channel.GetAllTasks(accountKey);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Task[]> GetAllTasksAsync(string accountKey) {
            return base.Channel.GetAllTasksAsync(accountKey);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.WFMResponse AddTask(string jobID, SollaRo.CommonServicesReference.JobSvcNz.Task task, string accountKey) {
            return base.Channel.AddTask(jobID, task, accountKey);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.WFMResponse> AddTaskAsync(string jobID, SollaRo.CommonServicesReference.JobSvcNz.Task task, string accountKey) {
            return base.Channel.AddTaskAsync(jobID, task, accountKey);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.WFMResponse UpdateTask(SollaRo.CommonServicesReference.JobSvcNz.Task task, string accountKey) {
            return base.Channel.UpdateTask(task, accountKey);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.WFMResponse> UpdateTaskAsync(SollaRo.CommonServicesReference.JobSvcNz.Task task, string accountKey) {
            return base.Channel.UpdateTaskAsync(task, accountKey);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.WFMResponse CompleteTask(SollaRo.CommonServicesReference.JobSvcNz.Task task, string accountKey) {
            return base.Channel.CompleteTask(task, accountKey);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.WFMResponse> CompleteTaskAsync(SollaRo.CommonServicesReference.JobSvcNz.Task task, string accountKey) {
            return base.Channel.CompleteTaskAsync(task, accountKey);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.WFMResponse AddNote(string jobID, SollaRo.CommonServicesReference.JobSvcNz.Note note, string accountKey) {
            return base.Channel.AddNote(jobID, note, accountKey);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.WFMResponse> AddNoteAsync(string jobID, SollaRo.CommonServicesReference.JobSvcNz.Note note, string accountKey) {
            return base.Channel.AddNoteAsync(jobID, note, accountKey);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.Document[] GetDocuments(string jobID, string accountKey) {
            return base.Channel.GetDocuments(jobID, accountKey);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Document[]> GetDocumentsAsync(string jobID, string accountKey) {
            return base.Channel.GetDocumentsAsync(jobID, accountKey);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.WFMResponse AddDocument(string jobID, SollaRo.CommonServicesReference.JobSvcNz.Document document, string accountKey) {
            return base.Channel.AddDocument(jobID, document, accountKey);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.WFMResponse> AddDocumentAsync(string jobID, SollaRo.CommonServicesReference.JobSvcNz.Document document, string accountKey) {
            return base.Channel.AddDocumentAsync(jobID, document, accountKey);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.Cost[] GetCosts(string jobID, string accountKey) {
            return base.Channel.GetCosts(jobID, accountKey);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Cost[]> GetCostsAsync(string jobID, string accountKey) {
            return base.Channel.GetCostsAsync(jobID, accountKey);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.WFMResponse AddCost(string jobID, SollaRo.CommonServicesReference.JobSvcNz.Cost cost, string accountKey) {
            return base.Channel.AddCost(jobID, cost, accountKey);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.WFMResponse> AddCostAsync(string jobID, SollaRo.CommonServicesReference.JobSvcNz.Cost cost, string accountKey) {
            return base.Channel.AddCostAsync(jobID, cost, accountKey);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.WFMResponse UpdateCost(SollaRo.CommonServicesReference.JobSvcNz.Cost cost, string accountKey) {
            return base.Channel.UpdateCost(cost, accountKey);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.WFMResponse> UpdateCostAsync(SollaRo.CommonServicesReference.JobSvcNz.Cost cost, string accountKey) {
            return base.Channel.UpdateCostAsync(cost, accountKey);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.Job ApplyTemplate(SollaRo.CommonServicesReference.JobSvcNz.Job job, string templateID, string accountKey, string taskMode) {
            return base.Channel.ApplyTemplate(job, templateID, accountKey, taskMode);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.Job> ApplyTemplateAsync(SollaRo.CommonServicesReference.JobSvcNz.Job job, string templateID, string accountKey, string taskMode) {
            return base.Channel.ApplyTemplateAsync(job, templateID, accountKey, taskMode);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.WFMResponse CreateQuote(string jobID, string accountKey) {
            return base.Channel.CreateQuote(jobID, accountKey);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.WFMResponse> CreateQuoteAsync(string jobID, string accountKey) {
            return base.Channel.CreateQuoteAsync(jobID, accountKey);
        }

        public SollaRo.CommonServicesReference.JobSvcNz.WFMResponse CreateEstimate(string jobID, string accountKey) {
            return base.Channel.CreateEstimate(jobID, accountKey);
        }

        public System.Threading.Tasks.Task<SollaRo.CommonServicesReference.JobSvcNz.WFMResponse> CreateEstimateAsync(string jobID, string accountKey) {
            return base.Channel.CreateEstimateAsync(jobID, accountKey);
        }
    }
    
}
