using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Table;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SollaRo.Licensing
{
    #region "Licensing Entity"
    public class LicenceEntity : TableEntity
    {
        public LicenceEntity()
        { }

        public string Url { get; set; }
        public bool IsValid { get; set; }
    }

    public class AppUsageTracking : TableEntity
    {
        public AppUsageTracking()
        { }

        /// <summary>
        /// Stores the user who used the app
        /// </summary>
        public string User { get; set; }
        /// <summary>
        /// The Application name
        /// </summary>
        public string Application { get; set; }
        /// <summary>
        /// The app version
        /// </summary>
        public string AppVersion { get; set; }
        /// <summary>
        /// The Sharepoint Online URL
        /// </summary>
        public string SharePointUrl { get; set; }
        /// <summary>
        /// The tenant name in the url
        /// </summary>
        public string TenantDomain { get; set; }
        /// <summary>
        /// The IP address of the user
        /// </summary>
        public string IpAddress { get; set; }
        /// <summary>
        /// The method invoked in the program
        /// </summary>
        public string Method { get; set; }
        /// <summary>
        /// The method invoked within PracticeXPM
        /// </summary>
        public string DataSource { get; set; } //Stores only this for this particular app as required
        /// <summary>
        /// Where the data was stored
        /// </summary>
        public string ClientType { get; set; }
        /// <summary>
        /// If the user has the latest XPM key
        /// </summary>
        public string XPMKey { get; set; }
    }

    /// <summary>
    /// Stores the user name, the client, the date used and which apps they have used
    /// </summary>
    public class AppUserHistory
    {
        public string Client { get; set; }
        public string User { get; set; }
        public string AppUsed { get; set; }
        public string AppVersion { get; set; }
        public DateTimeOffset AccessDate { get; set; }
        public string AccessDateString { get; set; }
        public string Method { get; set; }
    }

    public class AppUsage
    {
        /// <summary>
        /// Stores the app name
        /// </summary>
        public string AppName { get; set; }
        /// <summary>
        /// Stores the number of unique xpm users
        /// </summary>
        public int UniqueUsersCount { get; set; }

        private List<AppUserHistory> _userRecords;
        /// <summary>
        /// stores a list of developer user entities
        /// </summary>
        public List<AppUserHistory> UserRecords
        {
            get
            {
                if (_userRecords == null)
                    _userRecords = new List<AppUserHistory>();
                return _userRecords;
            }
            set { _userRecords = value; }
        }
    }
    #endregion

    #region "Modern Practice Seat Usage Entity"
    public class ModernPracticeSeatUseageEntity : TableEntity
    {
        public ModernPracticeSeatUseageEntity()
        { }
    }
    #endregion

    #region "Entity"
    public class ScanDoctorUseageEntity : TableEntity
    {
        public ScanDoctorUseageEntity()
        { }

        /// <summary>
        /// The name of the input file (if added)
        /// </summary>
        public string InputFileName { get; set; }
        /// <summary>
        /// Store the name of the output file (if added)
        /// </summary>
        public string OutputFileName { get; set; }
        /// <summary>
        /// Stores the url to the input file(if added)
        /// </summary>
        public string InputUrl { get; set; }
        /// <summary>
        /// Stores the url to the output file - generally an archive folder
        /// </summary>
        public string OutputUrl { get; set; }
        /// <summary>
        /// Stores the physical path to the archive location
        /// </summary>
        public string OutputDirectory { get; set; }
        /// <summary>
        /// Stores a custom message in case of errors etc
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// The size of the batch file that we are scanning
        /// </summary>
        public string FileSize { get; set; }
        /// <summary>
        /// Total process time for the entire batch
        /// </summary>
        public string ProcessTime { get; set; }
        /// <summary>
        /// Number of seconds processed per kb - this gives a relative idea of the efficiency
        /// </summary>
        public string ProcessTimePerKb { get; set; }
        /// <summary>
        /// Number of pages processed in the pdf file
        /// </summary>
        public string PagesProcessed { get; set; }
        /// <summary>
        /// The time to nearest minute when we are logging the transaction
        /// </summary>
        public string SavedDate { get; set; }
    }
    #endregion

    public class LicenseUtil
    {
        private const string SFWARE_CONN = "DefaultEndpointsProtocol=https;AccountName=<LICENSING_ACCOUNT_NAME>;AccountKey=<LICENSING_ACCOUNT_KEY>";
        private const string SFWAREUSAGE_CONN = "DefaultEndpointsProtocol=https;AccountName=<USAGE_ACCOUNT_NAME>;AccountKey=<USAGE_ACCOUNT_KEY>";

        public Boolean CheckLicense(string url, string package)
        {
            try
            {

                Uri checkuri = new Uri(url.ToLower());
                string checkhost = checkuri.Host.ToLower();

                CloudStorageAccount account = CloudStorageAccount.Parse(SFWARE_CONN);
                if (account != null)
                {
                    CloudTableClient client = account.CreateCloudTableClient();

                    //Get Licensing record
                    CloudTable table = client.GetTableReference(package);
                    // A licence exists when a row with PartitionKey = package and RowKey = host is
                    // present; its IsValid value is not read.
                    TableOperation op = TableOperation.Retrieve<LicenceEntity>(package.ToLower(), checkhost);
                    TableResult check = table.Execute(op);
                    if (check.Result != null)
                    {
                        return true;
                    }
                    return false;

                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Log the use of the app and the client domain against our table start forguring out how many seats we use.
        /// </summary>
        public void LogSeat(string user, string app)
        {
            try
            {
                string xuser = user.ToLower();
                string xapp = app.ToLower();

                CloudStorageAccount account = CloudStorageAccount.Parse(SFWARE_CONN);
                if (account != null)
                {
                    CloudTableClient client = account.CreateCloudTableClient();
                    //Get Licensing record - table name app name
                    CloudTable table = client.GetTableReference("modernpracticeactiveseats");

                    // The seat entity has no own properties, so a seat is just the pair app and
                    // user, both lowercased.
                    ModernPracticeSeatUseageEntity seat = new ModernPracticeSeatUseageEntity
                    {
                        PartitionKey = xapp,
                        RowKey = xuser
                    };
                    // InsertOrReplace makes repeat logins idempotent: each app and user pair
                    // occupies one row however often it is logged.
                    TableOperation op = TableOperation.InsertOrReplace(seat);

                    TableResult update = table.Execute(op);
                }

            }
            catch (Exception)
            {
            }
        }

        #region XPM Methods
        public List<string> GetAppLicencesByApp(string appName)
        {

            List<string> licensedHosts = new List<string>();

            CloudStorageAccount account = CloudStorageAccount.Parse(SFWARE_CONN);
            if (account != null)
            {
                CloudTableClient client = account.CreateCloudTableClient();
                CloudTable table = client.GetTableReference(appName);
                TableQuery<LicenceEntity> query = new TableQuery<LicenceEntity>();

                // Each row key in an app's licence table is a licensed site host; the list is
                // returned sorted alphabetically.
                foreach (LicenceEntity entity in table.ExecuteQuery(query))
                {
                    licensedHosts.Add(entity.RowKey);
                }
            }
            return licensedHosts.OrderBy(x => x).ToList();
        }

        public List<string> GetAppUniqueUsers(string appName, string clientName)
        {
            List<string> users = new List<string>();

            CloudStorageAccount account = CloudStorageAccount.Parse(SFWAREUSAGE_CONN);            
            if (account != null)
            {
                CloudTableClient client = account.CreateCloudTableClient();
                CloudTable table = client.GetTableReference("AppUsageTracking");

                // The app name is matched against RowKey, not PartitionKey, so the whole table is
                // scanned with a filter rather than a single partition read.
                string appFilter = TableQuery.GenerateFilterCondition("RowKey", "eq", appName);
                TableQuery<AppUsageTracking> query;

                // "All clients" is a sentinel from the caller meaning no tenant filter; any other
                // value must equal TenantDomain exactly, including case.
                if (clientName != "All clients")
                {
                    string domainKeyFilter = TableQuery.GenerateFilterCondition("TenantDomain", "eq", clientName);
                    string combinedFilter = TableQuery.CombineFilters(appFilter, TableOperators.And, domainKeyFilter);
                    query = new TableQuery<AppUsageTracking>().Where(combinedFilter);
                }
                else
                {
                    query = new TableQuery<AppUsageTracking>().Where(appFilter);
                }                

                TableContinuationToken token = null;
                var results = new List<AppUsageTracking>();
                // The table service returns results in pages; the loop keeps requesting until no
                // continuation token comes back, so all matching rows are read into memory before
                // processing.
                do
                {
                    var seg = table.ExecuteQuerySegmented(query, token);
                    results.AddRange(seg.Results);
                    token = seg.ContinuationToken;
                } while (token != null);

                foreach (AppUsageTracking entity in results)
                {
                    // Users are matched exactly as stored, so the same person logged with
                    // different letter case counts twice here, unlike the per-month report which
                    // lowercases User before use.
                    if (!users.Contains(entity.User))
                    {
                        users.Add(entity.User);
                    }
                }                
            }
            
            return users.OrderBy(x => x).ToList();
        }

        public AppUsage GetAppUniqueUsersPerMonth(string appName, string clientName)
        {
            AppUsage app = new AppUsage { AppName = appName };
            
            CloudStorageAccount account = CloudStorageAccount.Parse(SFWAREUSAGE_CONN);
            if (account != null)
            {
                CloudTableClient client = account.CreateCloudTableClient();
                CloudTable table = client.GetTableReference("AppUsageTracking");

                string appFilter = "";

                TableQuery<AppUsageTracking> query;

                // "All apps" and "All clients" are sentinels; each combination builds a different
                // filter, and both together query the whole table with no filter.
                if (appName != "All apps")
                {
                    appFilter = TableQuery.GenerateFilterCondition("RowKey", "eq", appName);

                    if (clientName != "All clients")
                    {
                        string domainKeyFilter = TableQuery.GenerateFilterCondition("TenantDomain", "eq", clientName);
                        string combinedFilter = TableQuery.CombineFilters(appFilter, TableOperators.And, domainKeyFilter);
                        query = new TableQuery<AppUsageTracking>().Where(combinedFilter);
                    }
                    else
                    {
                        query = new TableQuery<AppUsageTracking>().Where(appFilter);
                    }

                }
                else
                {
                    if (clientName != "All clients")
                    {
                        string domainKeyFilter = TableQuery.GenerateFilterCondition("TenantDomain", "eq", clientName);
                        query = new TableQuery<AppUsageTracking>().Where(domainKeyFilter);
                    }
                    else
                    {
                        query = new TableQuery<AppUsageTracking>();
                    }
                }

                TableContinuationToken token = null;
                var results = new List<AppUsageTracking>();
                do
                {
                    var seg = table.ExecuteQuerySegmented(query, token);
                    results.AddRange(seg.Results);
                    token = seg.ContinuationToken;
                } while (token != null);

                foreach (AppUsageTracking entity in results)
                {
                    AppUserHistory user = new AppUserHistory();
                    //get user and date
                    user.User = entity.User.ToLower();
                    // AccessDate is the row's Timestamp, which the table service sets on each
                    // write, not a value the logger chose.
                    user.AccessDate = entity.Timestamp;
                    // The date string uses the DateTime part of the offset as stored, formatted
                    // day first, for example "07/03/2024".
                    user.AccessDateString = user.AccessDate.DateTime.ToString("dd/MM/yyyy");
                    user.Client = entity.TenantDomain.ToLower();
                    user.AppUsed = entity.Application;
                    user.AppVersion = entity.AppVersion;
                    user.Method = entity.Method;

                    // AppUserHistory does not override Equals, so Contains compares references;
                    // each record here is a new object, so this check never removes a duplicate
                    // and every table row yields one entry.
                    if (!app.UserRecords.Contains(user))
                    {
                        app.UserRecords.Add(user);
                    }

                }
                // Sorting by AccessDate gives the history oldest first.
                app.UserRecords = app.UserRecords.OrderBy(x => x.AccessDate).ToList();
            }
            return app;
        }
        #endregion
    }
}
