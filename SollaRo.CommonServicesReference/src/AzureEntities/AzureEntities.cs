using Microsoft.WindowsAzure.Storage.Table;

namespace SollaRo.CommonServicesReference.AzureEntities
{
    /// <summary>
    /// An account of the AccountsNonXPM table: PartitionKey "SollaRoAccount", RowKey the SharePoint host
    /// </summary>
    public class AccountEntity : TableEntity
    {
        public string Client { get; set; }
    }

    /// <summary>
    /// A row of the ServiceHistoryNonXPM table
    /// </summary>
    public class ServiceAccessNonXPMEntity : TableEntity
    {
        public string SharePointUrl { get; set; }
        public string Application { get; set; }
        public string IpAddress { get; set; }
        public string Method { get; set; }
        public string Client { get; set; }
    }

    /// <summary>
    /// A row of the AppUsageTracking table
    /// </summary>
    public class AppUsageActivityEntity : TableEntity
    {
        public string TenantDomain { get; set; }
        public string SharePointUrl { get; set; }
        public string Application { get; set; }
        public string IpAddress { get; set; }
        public string Method { get; set; }
        public string User { get; set; }
        public string ClientType { get; set; }
        public string DataSource { get; set; }
        public string AppVersion { get; set; }
        public string XPMKey { get; set; }
    }
}
