// Application settings of the program: every setting the code reads, with the defaults the code
// expects (empty strings where the code fills in first-run values itself).
namespace SollaRo.ScannedDocumentManager.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public sealed partial class SettingsF : global::System.Configuration.ApplicationSettingsBase {
        
        private static SettingsF defaultInstance = ((SettingsF)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new SettingsF())));
        
        public static SettingsF Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AllowAmpersands {
            get {
                return ((string)(this["AllowAmpersands"]));
            }
            set {
                this["AllowAmpersands"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AppendClientNameToFileName {
            get {
                return ((string)(this["AppendClientNameToFileName"]));
            }
            set {
                this["AppendClientNameToFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AppendDateTimeStampToFileName {
            get {
                return ((string)(this["AppendDateTimeStampToFileName"]));
            }
            set {
                this["AppendDateTimeStampToFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AppendOrPrependWordsToFileName {
            get {
                return ((string)(this["AppendOrPrependWordsToFileName"]));
            }
            set {
                this["AppendOrPrependWordsToFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ApplyGlobalMetadata {
            get {
                return ((bool)(this["ApplyGlobalMetadata"]));
            }
            set {
                this["ApplyGlobalMetadata"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ClientListLastRefresh {
            get {
                return ((string)(this["ClientListLastRefresh"]));
            }
            set {
                this["ClientListLastRefresh"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ClientListMinSearchChars {
            get {
                return ((string)(this["ClientListMinSearchChars"]));
            }
            set {
                this["ClientListMinSearchChars"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ClientListRefreshFrequency {
            get {
                return ((string)(this["ClientListRefreshFrequency"]));
            }
            set {
                this["ClientListRefreshFrequency"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ClientMatchFields {
            get {
                return ((string)(this["ClientMatchFields"]));
            }
            set {
                this["ClientMatchFields"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ClientsExcludedFromProcess {
            get {
                return ((string)(this["ClientsExcludedFromProcess"]));
            }
            set {
                this["ClientsExcludedFromProcess"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ClientsList {
            get {
                return ((string)(this["ClientsList"]));
            }
            set {
                this["ClientsList"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CustomFieldsList {
            get {
                return ((string)(this["CustomFieldsList"]));
            }
            set {
                this["CustomFieldsList"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CustomFileRenameRule {
            get {
                return ((string)(this["CustomFileRenameRule"]));
            }
            set {
                this["CustomFileRenameRule"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CustomMatchFields {
            get {
                return ((string)(this["CustomMatchFields"]));
            }
            set {
                this["CustomMatchFields"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CustomSaveDestinationFolderSelected {
            get {
                return ((string)(this["CustomSaveDestinationFolderSelected"]));
            }
            set {
                this["CustomSaveDestinationFolderSelected"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CustomSaveToFolders {
            get {
                return ((string)(this["CustomSaveToFolders"]));
            }
            set {
                this["CustomSaveToFolders"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DoNotShowMetadataColumns {
            get {
                return ((string)(this["DoNotShowMetadataColumns"]));
            }
            set {
                this["DoNotShowMetadataColumns"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("yyyy~mm~dd")]
        public string FileRenameDateFormat {
            get {
                return ((string)(this["FileRenameDateFormat"]));
            }
            set {
                this["FileRenameDateFormat"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FileRenameOptions {
            get {
                return ((string)(this["FileRenameOptions"]));
            }
            set {
                this["FileRenameOptions"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FirstRun {
            get {
                return ((string)(this["FirstRun"]));
            }
            set {
                this["FirstRun"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FuzzySearch {
            get {
                return ((bool)(this["FuzzySearch"]));
            }
            set {
                this["FuzzySearch"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GlobalMetadata {
            get {
                return ((string)(this["GlobalMetadata"]));
            }
            set {
                this["GlobalMetadata"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MFAUser {
            get {
                return ((string)(this["MFAUser"]));
            }
            set {
                this["MFAUser"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ManualProcessDocCount {
            get {
                return ((string)(this["ManualProcessDocCount"]));
            }
            set {
                this["ManualProcessDocCount"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MppFolderConfig {
            get {
                return ((string)(this["MppFolderConfig"]));
            }
            set {
                this["MppFolderConfig"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NeverOverwriteExistingFile {
            get {
                return ((string)(this["NeverOverwriteExistingFile"]));
            }
            set {
                this["NeverOverwriteExistingFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PopulateClientCodeMetadataField {
            get {
                return ((string)(this["PopulateClientCodeMetadataField"]));
            }
            set {
                this["PopulateClientCodeMetadataField"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PopulateClientMetadataField {
            get {
                return ((string)(this["PopulateClientMetadataField"]));
            }
            set {
                this["PopulateClientMetadataField"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PopulateGroupMetadataField {
            get {
                return ((string)(this["PopulateGroupMetadataField"]));
            }
            set {
                this["PopulateGroupMetadataField"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PopulateManagerMetadataField {
            get {
                return ((string)(this["PopulateManagerMetadataField"]));
            }
            set {
                this["PopulateManagerMetadataField"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PopulatePartnerMetadataField {
            get {
                return ((string)(this["PopulatePartnerMetadataField"]));
            }
            set {
                this["PopulatePartnerMetadataField"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProcessingRunMode {
            get {
                return ((string)(this["ProcessingRunMode"]));
            }
            set {
                this["ProcessingRunMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RemoveOriginalFileName {
            get {
                return ((string)(this["RemoveOriginalFileName"]));
            }
            set {
                this["RemoveOriginalFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReplaceOriginalFileNameWith {
            get {
                return ((string)(this["ReplaceOriginalFileNameWith"]));
            }
            set {
                this["ReplaceOriginalFileNameWith"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RequiresCatchAllFolder {
            get {
                return ((bool)(this["RequiresCatchAllFolder"]));
            }
            set {
                this["RequiresCatchAllFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ScanFolder {
            get {
                return ((string)(this["ScanFolder"]));
            }
            set {
                this["ScanFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SearchHeaderWordsCount {
            get {
                return ((int)(this["SearchHeaderWordsCount"]));
            }
            set {
                this["SearchHeaderWordsCount"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SharePointAddress {
            get {
                return ((string)(this["SharePointAddress"]));
            }
            set {
                this["SharePointAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SharePointConfigurationIsValid {
            get {
                return ((string)(this["SharePointConfigurationIsValid"]));
            }
            set {
                this["SharePointConfigurationIsValid"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SharePointPassword {
            get {
                return ((string)(this["SharePointPassword"]));
            }
            set {
                this["SharePointPassword"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SharePointUser {
            get {
                return ((string)(this["SharePointUser"]));
            }
            set {
                this["SharePointUser"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Skin {
            get {
                return ((string)(this["Skin"]));
            }
            set {
                this["Skin"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Date (Newest - Oldest)")]
        public string SortProcessHistoryBy {
            get {
                return ((string)(this["SortProcessHistoryBy"]));
            }
            set {
                this["SortProcessHistoryBy"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UseCustomClientMetadataField {
            get {
                return ((string)(this["UseCustomClientMetadataField"]));
            }
            set {
                this["UseCustomClientMetadataField"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UseCustomGroupMetadataField {
            get {
                return ((string)(this["UseCustomGroupMetadataField"]));
            }
            set {
                this["UseCustomGroupMetadataField"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UseCustomRenameRule {
            get {
                return ((string)(this["UseCustomRenameRule"]));
            }
            set {
                this["UseCustomRenameRule"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WordEquivalents {
            get {
                return ((string)(this["WordEquivalents"]));
            }
            set {
                this["WordEquivalents"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WordEquivalentsNew {
            get {
                return ((string)(this["WordEquivalentsNew"]));
            }
            set {
                this["WordEquivalentsNew"] = value;
            }
        }
    }
}
