namespace SollaRo.CommonServicesReference.TimeSvc
{
    using System.Diagnostics;
    using System;
    using System.ServiceModel;
    using CommonClasses;
    using System.Threading.Tasks;

    /// <summary>
    /// Provides a typed proxy for the Timesheet service which can be used for performing operations with the timesheet service WCF
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class TimesheetClient : System.ServiceModel.ClientBase<ITimesheet>, ITimesheet
    {
        public TimesheetClient()
        {
        }

        public TimesheetClient(string endpointConfigurationName) : base(endpointConfigurationName)
        {
        }

        public TimesheetClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public TimesheetClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public TimesheetClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public void ClearCacheOfType()
        {
            base.Channel.ClearCacheOfType();
        }
        
        public System.Threading.Tasks.Task ClearCacheOfTypeAsync()
        {
            return base.Channel.ClearCacheOfTypeAsync();
        }
        
        public Timesheet[] GetJobTimeSheets(string jobID, string accountKey)
        {
            return base.Channel.GetJobTimeSheets(jobID, accountKey);
        }
        
        public System.Threading.Tasks.Task<Timesheet[]> GetJobTimeSheetsAsync(string jobID, string accountKey)
        {
            return base.Channel.GetJobTimeSheetsAsync(jobID, accountKey);
        }

        public Timesheet[] GetAllTimeSheets(string accountKey, System.DateTime dateFrom, System.DateTime dateTo)
        {
            return base.Channel.GetAllTimeSheets(accountKey, dateFrom, dateTo);
        }
        
        public System.Threading.Tasks.Task<Timesheet[]> GetAllTimeSheetsAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo)
        {
            return base.Channel.GetAllTimeSheetsAsync(accountKey, dateFrom, dateTo);
        }


        public Timesheet[] GetAllTimeSheetsPaged(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount)
        {
            return base.Channel.GetAllTimeSheetsPaged(accountKey, dateFrom, dateTo, startPosition, recordCount);
        }

        public System.Threading.Tasks.Task<Timesheet[]> GetAllTimeSheetsPagedAsync(string accountKey, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> startPosition, int recordCount)
        {
            return base.Channel.GetAllTimeSheetsPagedAsync(accountKey, dateFrom, dateTo, startPosition, recordCount);
        }
        
        public Timesheet[] GetStaffTimeSheets(string staffID, System.DateTime dateFrom, System.DateTime dateTo, string accountKey)
        {
            return base.Channel.GetStaffTimeSheets(staffID, dateFrom, dateTo, accountKey);
        }
        
        public System.Threading.Tasks.Task<Timesheet[]> GetStaffTimeSheetsAsync(string staffID, System.DateTime dateFrom, System.DateTime dateTo, string accountKey)
        {
            return base.Channel.GetStaffTimeSheetsAsync(staffID, dateFrom, dateTo, accountKey);
        }
        
        public Timesheet GetTimeSheet(string timeID, string accountKey)
        {
            return base.Channel.GetTimeSheet(timeID, accountKey);
        }

        public System.Threading.Tasks.Task<Timesheet> GetTimeSheetAsync(string timeID, string accountKey)
        {
            return base.Channel.GetTimeSheetAsync(timeID, accountKey);
        }
        
        public Timesheet AddJobTimeSheet(Timesheet timeSheet, string accountKey)
        {
            return base.Channel.AddJobTimeSheet(timeSheet, accountKey);
        }
        
        public System.Threading.Tasks.Task<Timesheet> AddJobTimeSheetAsync(Timesheet timeSheet, string accountKey)
        {
            return base.Channel.AddJobTimeSheetAsync(timeSheet, accountKey);
        }
        
        public Timesheet UpdateJobTimeSheet(Timesheet timeSheet, string accountKey)
        {
            return base.Channel.UpdateJobTimeSheet(timeSheet, accountKey);
        }
        
        public System.Threading.Tasks.Task<Timesheet> UpdateJobTimeSheetAsync(Timesheet timeSheet, string accountKey)
        {
            return base.Channel.UpdateJobTimeSheetAsync(timeSheet, accountKey);
        }
    }
}
