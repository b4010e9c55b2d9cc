// The application settings of SollaRo.SharePoint.Api. StorageConnectionString (the Azure storage of
// the usage log) ships empty, so Utilities2015 skips usage logging.
using System.Configuration;

namespace SollaRo.SharePoint.Api.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string StorageConnectionString => (string)this["StorageConnectionString"];
    }
}
