/*
 * Holds the state of the main window: layout sizes, names of settings keys, open/closed flags for
 * settings sections, background workers, the SharePoint connection objects and the lists of
 * pending, processed and failed files. Most collections are created lazily on first read, so
 * callers never see null, but MetadataColumns and ColumnsToUpdate stay null until assigned. The
 * SharePoint helper is rebuilt from the static client context whenever it is missing or no longer
 * authenticated, so that context must exist before the first read. Several using aliases redirect
 * common names: Application is Word's, FileSystemWatcher is the project's NetFileSystemWatcher,
 * and Window is the WPF one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Microsoft.SharePoint.Client;
using Microsoft.SharePoint.Client.Utilities;
using SollaRo.CommonServicesReference;
using SollaRo.CommonServicesReference.CommonClasses;
using SollaRo.SharePoint.Api;
using SollaRo.ScannedDocumentManager.Classes;
using SollaRo.ScannedDocumentManager.Controls;
using SollaRo.ScannedDocumentManager.Properties;
using SharePointCrudLibrary;
using Application = Microsoft.Office.Interop.Word.Application;
using Data = System.Data;
using File = System.IO.File;
using FileSystemWatcher = SollaRo.ScannedDocumentManager.Classes.NetFileSystemWatcher;
using Window = System.Windows.Window;
using Forms = System.Windows.Forms;
using Rectangle = System.Drawing.Rectangle;
using Excel = Microsoft.Office.Interop.Excel;

namespace SollaRo.ScannedDocumentManager
{
    /// <summary>
    /// Interaction logic for MainWindowF.xaml
    /// </summary>
    public partial class MainWindowF : Window
    {
        /// <summary>
        /// Held as a long so it can be compared directly with file lengths, which .NET reports as
        /// long values.
        /// </summary>
        private const long MAX_LOGFILESIZE = 10000000;
        /// <summary>
        /// Three width values: the one named SHORT is 310, the widest, and the one named LONG is
        /// 260, the narrowest.
        /// </summary>
        private const int WORD_WIDTH = 280;
        private const int WORD_WIDTHSHORT = 310;
        private const int WORD_WIDTHLONG = 260;
        /// <summary>
        /// Paired compact and full sizes per section. For example, client refresh uses 90 or 140
        /// and client matching 140 or 200.
        /// </summary>
        private const int CLIENTREFRESH_ROWHEIGHTSMALL = 90;
        private const int CLIENTREFRESH_ROWHEIGHTNORMAL = 140;
        private const int CLIENTMATCH_ROWHEIGHTSMALL = 140;
        private const int CLIENTMATCH_ROWHEIGHT = 200;
        private const int CLIENTMATCHSETTINGS_ROWHEIGHT = 270;
        private const int FILERENAMECUSTOM_ROWHEIGHT = 160;
        private const int FILERENAMESTANDARD_ROWHEIGHT = 160;
        private const int FILERENAMEAPPEND_ROWHEIGHT = 160;
        private const int PROGRESSCOLUMN_WIDTH = 80;
        private const int GRIDHEIGHT = 414;
        private const int METADATA_ROWHEIGHT = 108;

        /// <summary>
        /// Key and list names used to look up shared settings; they must match the stored names
        /// exactly.
        /// </summary>
        private const string SETTINGSLIST = "SollaRo Common App Settings";
        private const string MPP_FOLDERCONFIG = "ModernPractice_FolderConfig";
        private const string OP_ALLOWAMPERSANDS = "OP_AllowAmpersands";
        private const string SKIN = "Skin";

        /// <summary>
        /// Setting names for which client, group, partner and manager values are written into
        /// metadata fields.
        /// </summary>
        private const string POPULATECLIENTCODEMETA = "PopulateClientCodeMetadataField";
        private const string POPULATECLIENTMETA = "PopulateClientMetadataField";
        private const string POPULATEGROUPMETA = "PopulateGroupMetadataField";
        private const string POPULATEPARTNERMETA = "PopulatePartnerMetadataField";
        private const string POPULATEMANAGERMETA = "PopulateManagerMetadataField";
        private const string USECUSTOMCLIENTMETA = "UseCustomClientMetadataField";
        private const string USECUSTOMGROUPMETA = "UseCustomGroupMetadataField";
        private const string REFRESHLISTFREQUENCY = "RefreshListFrequency";

        private const string DONOTSHOWMETADATA = "DoNotShowMetadataColumns";

        private bool _doNotFireDateChangeEvent;
        private string _fileProcessLogName;
        private System.Drawing.Icon _formIcon;

        private bool customSaveTargetIsActive;
        private DispatcherTimer customTargetActiveTimer;
        private SharePointCrud _sharePointCrud;
        private ManualPreviewFrame _manualPreviewFrame;
        private List<ManualPreviewWindowF> _manualPreviewWindows;
        private int _totalDocsCount;

        /// <summary>
        /// Built in field initializers, so the images exist before the constructor body runs. These
        /// two paths start with "../", while the date-format icons below start with "/", so they
        /// resolve against different bases.
        /// </summary>
        private readonly BitmapImage
            _rightArrow = new BitmapImage(new Uri(@"../Images/RightArrow_Grey.png", UriKind.Relative));

        private readonly BitmapImage
            _downArrow = new BitmapImage(new Uri(@"../Images/arrow_down.png", UriKind.Relative));

        private readonly BitmapImage
            _badDateFormat = new BitmapImage(new Uri(@"/Images/Cancel_16.png", UriKind.Relative));

        private readonly BitmapImage
            _goodDateFormat = new BitmapImage(new Uri(@"/Images/list_items.png", UriKind.Relative));


        /// <summary>
        /// The DocumentsFolder and ClientsFolder properties have their own backing stores, separate
        /// from _documentsFolder and _clientsFolder. Assigning one never changes the other.
        /// </summary>
        private Folder DocumentsFolder { get; set; }
        private Folder ClientsFolder { get; set; }
        private Folder _documentsFolder;
        private Folder _clientsFolder;
        private Folder _dropOffLibFolder;


        private string _uploadMessage;
        private bool _successfulCheckIn;
        private int _docsProcessed;
        private string _newlyUploadedFileName;
        private string _folderName;

        private bool _settingsOpen;
        private bool _settingsProcessingOpen;
        private bool _settingsFileRenameOpen;
        private bool _settingsClientMatchOpen;
        private bool _settingsSharePointOpen;

        private bool _connOpen;
        private bool _dragDropOpen;
        private bool _viewSavedOpen;
        private bool _errorsListOpen;

        public string InstallLocation { get; set; }

        private string HelpUrl { get; set; }

        /// <summary>
        /// One worker per task, so connecting, processing, client sync, client search and theming
        /// each have their own busy state and completion handler.
        /// </summary>
        private BackgroundWorker _setThemeWorker;
        private BackgroundWorker _searchClientsWorker;
        private BackgroundWorker _backgroundWorkerConnectToSharePoint;
        private BackgroundWorker _backgroundWorkerProcessDocuments;
        private BackgroundWorker _backgroundWorkerSyncClientsLists;

        private string IpAddress { get; set; }
        /// <summary>
        /// Returns a cached helper but replaces it whenever it is null or reports not
        /// authenticated, so one read may construct and authenticate again. It is built from the
        /// static _clientContext, which must be set before this getter runs.
        /// </summary>
        public SharePointCrud SharePointCrud
        {
            get
            {
                if (_sharePointCrud == null || !_sharePointCrud.IsAuthenticated)
                {
                    _sharePointCrud = new SharePointCrud(_clientContext);
                    _sharePointCrud.AuthenticateWithContext();
                }

                return _sharePointCrud;
            }
        }

        private SollaRo.SharePoint.Api.SharePointAuth.MsOnlineClaimsHelper _claimsHelper;
        /// <summary>
        /// Static, so one context is shared by every MainWindowF instance in the process.
        /// </summary>
        private static ClientContext _clientContext;

        private DateTime _loginTime;

        /// <summary>
        /// Ordinal, case-sensitive match: only the exact text "True" gives true. "true", "TRUE", an
        /// empty value or null all give false.
        /// </summary>
        private bool AllowAmpersands
        {
            get
            {
                if (AppSettingsF.AllowAmpersands == "True")
                {
                    return true;
                }

                return false;
            }
        }

        private bool ConnectedToSharePoint { get; set; }

        private List<Client> ClientsList { get; set; }
        private List<CustomFieldDefinition> CustomFieldsList { get; set; }
        private ObservableCollection<Client> ClientsListSearched { get; set; }

        private ObservableCollection<Client> _clientsListExcluded;

        /// <summary>
        /// Lazily created. Assigning null is allowed, and the next read then creates a fresh empty
        /// collection, so earlier exclusions are lost.
        /// </summary>
        private ObservableCollection<Client> ClientsListExcluded
        {
            get { return _clientsListExcluded ?? (_clientsListExcluded = new ObservableCollection<Client>()); }
            set { _clientsListExcluded = value; }
        }


        /// <summary>
        /// Readonly with no initializer, so it can only be assigned in a constructor and is the
        /// same dialog for the window's lifetime.
        /// </summary>
        private readonly Forms.FolderBrowserDialog _folderBrowserDialog;

        private FancyToggle _toggleProcessingMode;

        private FancyToggle _toggleApplyMetadata;

        /// <summary>
        /// This type is the project's NetFileSystemWatcher through the alias above, not
        /// System.IO.FileSystemWatcher.
        /// </summary>
        private FileSystemWatcher _fileSystemWatcher;

        /// <summary>
        /// Never returns null: a null backing list, including one set through the setter, is
        /// replaced by an empty list on the next read. FailedFilesList below follows the same rule.
        /// </summary>
        public List<LogItem> ProcessedFilesList
        {
            get
            {
                if (_processedFilesList == null)
                {
                    _processedFilesList = new List<LogItem>();
                }

                return _processedFilesList;
            }
            set { _processedFilesList = value; }
        }

        public List<LogItem> FailedFilesList
        {
            get
            {
                if (_failedFilesList == null)
                {
                    _failedFilesList = new List<LogItem>();
                }

                return _failedFilesList;
            }
            set { _failedFilesList = value; }
        }

        private List<LogItem> _processedFilesList;
        private List<LogItem> _failedFilesList;

        private CustomSaveDestination _customSaveToTargetsControl;
        private WordFindReplace _appendWordsToFileNameControl;
        private readonly WordFindReplace _wordEquivalentsControl;

        ObservableCollection<CheckableItem<string>> _customFieldsToMatch;

        /// <summary>
        /// Lazily created like ClientFieldsToMatch. Both are ObservableCollections, so adds and
        /// removes raise change notifications to anything bound to them.
        /// </summary>
        private ObservableCollection<CheckableItem<string>> CustomFieldsToMatch
        {
            get { return _customFieldsToMatch ?? (_customFieldsToMatch = new ObservableCollection<CheckableItem<string>>()); }
            set { _customFieldsToMatch = value; }
        }

        ObservableCollection<CheckableItem<string>> _clientFieldsToMatch;

        private ObservableCollection<CheckableItem<string>> ClientFieldsToMatch
        {
            get { return _clientFieldsToMatch ?? (_clientFieldsToMatch = new ObservableCollection<CheckableItem<string>>()); }
            set { _clientFieldsToMatch = value; }
        }

        private List<FileInfo> _filesToProcess;
        /// <summary>
        /// Not lazily created, so it is null until assigned and readers must check for that.
        /// </summary>
        public List<Field> MetadataColumns { get; set; }

        /// <summary>
        /// Reading this creates and stores an empty list when none exists, so a read has the side
        /// effect of setting the backing field.
        /// </summary>
        public List<FileInfo> FilesToProcess
        {
            get { return _filesToProcess ?? (_filesToProcess = new List<FileInfo>()); }
            set { _filesToProcess = value; }
        }

        /// <summary>
        /// No initializer, so it is null until assigned.
        /// </summary>
        private Dictionary<string, string> ColumnsToUpdate;
        private bool syncSuccessful;

        private bool _processingModeIsOpen;
        private bool _customSaveToIsOpen;
        private bool _sollaroCommonAppSettingsIsOpen;
        private bool _sharepointMetadataIsOpen;
        private bool isTargetVisible;
        private bool _turnOffMetadataEvents;

        private bool _fileRulesStandardIsOpen;
        private bool _fileRulesCustomIsOpen;
        private bool _fileRulesAppendIsOpen;
        private bool _fileRulesDateFormatIsOpen;
        /// <summary>
        /// Points at the shared SettingsF.Default instance, so changes made here are seen by every
        /// other user of that default.
        /// </summary>
        private readonly SettingsF AppSettingsF = SettingsF.Default;

        private bool _clientMatchingAdvancedIsOpen;
        private bool _clientMatchingWordEquivalencyIsOpen;
        private bool _clientMatchingClientOptionsIsOpen;
        private bool _clientMatchingExclusionsOptionsIsOpen;
        private bool _clientMatchingClientListRefreshIsOpen;
        private bool _clientMatchingClientCacheIsOpen;

        private BackgroundWorker _docIsOpenWorker;
        private List<string> _unreadyDocuments;

        private string _fileGotSavedToUrl;

        private WtfTip _wtfTipLive;
        private Dialog _dialogLive;

        /// <summary>
        /// Win32 call that marks the process as DPI aware, so Windows stops bitmap-scaling its
        /// windows. It returns false on failure.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SetProcessDPIAware();

        /// <summary>
        /// Field-like event that stays null while nothing is subscribed, so raising it needs a null
        /// check.
        /// </summary>
        public event Action<string> DateFormatUpdated;

        /// <summary>
        /// Builds the layout, then the controls and workers the fields expect; the element handlers
        /// are joined where InitializeComponent builds each element.
        /// </summary>
        public MainWindowF()
        {
            InitializeComponent();
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            IpAddress = GetIpAddress()?.ToString() ?? "No IP Address";

            _folderBrowserDialog = new Forms.FolderBrowserDialog();
            _appendWordsToFileNameControl = new WordFindReplace("", "", false, WORD_WIDTHSHORT, WORD_WIDTHLONG, 0);
            _appendWordsToFileNameControl.AddAnotherWordFindReplaceHandlerEvent += AppendWordsToFileNameControl_AddAnotherWordFindReplaceHandlerEvent;
            _appendWordsToFileNameControl.WordFindReplaceChangedHandlerEvent += AppendWordsToFileNameControl_WordFindReplaceChangedHandlerEvent;
            _appendWordsToFileNameControl.MoveItemRankingHandlerEvent += WordFindReplace_MoveItemRankingHandlerEvent;

            // Both toggles start off; LoadProcessingSettings turns them to the saved state.
            _toggleProcessingMode = new FancyToggle("Automatic", "Manual", (SolidColorBrush)FindResource("PrimaryColorX"), Brushes.Gray, true);
            _toggleProcessingMode.FancyToggleChangedHandlerEvent += OnOffProcessingMode_FancyToggleChangedHandlerEvent;
            PanelPdfProcessingMode.Children.Add(_toggleProcessingMode);
            _toggleApplyMetadata = new FancyToggle("On", "Off", (SolidColorBrush)FindResource("PrimaryColorX"), Brushes.Gray, true);
            _toggleApplyMetadata.FancyToggleChangedHandlerEvent += OnOffApplyMetadata_FancyToggleChangedHandlerEvent;
            PanelSharePointMetadataApply.Children.Add(_toggleApplyMetadata);
            FileRenameRuleBuilder1.CustomRuleChangedHandlerEvent += FileRenameRuleBuilder1_CustomRuleChangedHandlerEvent;

            // Each tick blinks the active-target image and checks the target's expiry.
            customTargetActiveTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            customTargetActiveTimer.Tick += CustomTargetActiveTimer_Tick;

            _backgroundWorkerConnectToSharePoint = new BackgroundWorker();
            _backgroundWorkerConnectToSharePoint.DoWork += _backgroundWorkerConnectToSharePoint_DoWork;
            _backgroundWorkerConnectToSharePoint.RunWorkerCompleted += _backgroundWorkerConnectToSharePoint_RunWorkerCompleted;
            _backgroundWorkerProcessDocuments = new BackgroundWorker();
            _backgroundWorkerProcessDocuments.DoWork += _backgroundWorkerProcessDocuments_DoWork;
            // A scan that fails to process stops the batch; its error is shown, not dropped.
            _backgroundWorkerProcessDocuments.RunWorkerCompleted += (s, e) => { if (e.Error != null) ShowErrorMessage(true, e.Error.Message); };
            _searchClientsWorker = new BackgroundWorker();
            _searchClientsWorker.DoWork += _searchClientsWorker_DoWork;
            _searchClientsWorker.RunWorkerCompleted += _searchClientsWorker_RunWorkerCompleted;

            Loaded += MainWindowF_Loaded;
        }

        /// <summary>
        /// Title, version and skin (the saved one, else by publisher as ClearAppSettings does), the
        /// closed panels and the saved settings; then connects, or opens the connection panel when
        /// the connection settings are not valid.
        /// </summary>
        private void MainWindowF_Loaded(object sender, RoutedEventArgs e)
        {
            Title = IsOldWindowsVersion() ? "Scans for Windows 7" : "Scans";
            LabelVersion.Content = System.Windows.Application.Current.Properties["Version"].ToString();

            string publisher = LocalUtilsF.GetPublisher(System.Windows.Application.Current.Properties["AppName"].ToString());
            SetSkin(!string.IsNullOrEmpty(AppSettingsF.Skin) ? AppSettingsF.Skin : publisher == "TelroVo" ? "CCH" : "OnePractice");

            ShowConnectedToSharePointAndProcessing(false);
            CloseAllPanels();
            LoadDefaultSettings();
            LoadConnectionSettings();
            LoadProcessingSettings();
            LoadFileRenameRuleSettings();

            if (ConnectionSettingsValid())
            {
                ButtonConnectToSharePoint_Click(this, null);
            }
            else
            {
                OpenConnection(true);
            }
        }

        /// <summary>
        /// Connect, Refresh and Force refresh: signs in, reads the suite's settings list into the
        /// settings, then the clients, the metadata fields and the common app settings. The result
        /// is true only when all of that ran.
        /// </summary>
        private void _backgroundWorkerConnectToSharePoint_DoWork(object sender, DoWorkEventArgs e)
        {
            FreezeUi(true);
            // Windows 10 and later sign in by the MFA path, older versions with the saved credentials.
            if ((IsOldWindowsVersion() ? LoginToSharePoint() : LoginToSharePointMFA()) == null) return;

            // The list holds SettingTitle/SettingValue items shared by the suite's apps; a missing
            // item, or a missing list, keeps the value already set.
            string CommonAppSetting(string title, string value)
            {
                try
                {
                    return Utilities2015.GetSettingsListItem(_clientContext, SETTINGSLIST, title)?["SettingValue"]?.ToString() ?? value;
                }
                catch (Exception)
                {
                    return value;
                }
            }

            AppSettingsF.MppFolderConfig = CommonAppSetting(MPP_FOLDERCONFIG, AppSettingsF.MppFolderConfig);
            AppSettingsF.AllowAmpersands = CommonAppSetting(OP_ALLOWAMPERSANDS, AppSettingsF.AllowAmpersands);
            AppSettingsF.PopulateClientCodeMetadataField = CommonAppSetting(POPULATECLIENTCODEMETA, AppSettingsF.PopulateClientCodeMetadataField);
            AppSettingsF.PopulateClientMetadataField = CommonAppSetting(POPULATECLIENTMETA, AppSettingsF.PopulateClientMetadataField);
            AppSettingsF.PopulateGroupMetadataField = CommonAppSetting(POPULATEGROUPMETA, AppSettingsF.PopulateGroupMetadataField);
            AppSettingsF.PopulatePartnerMetadataField = CommonAppSetting(POPULATEPARTNERMETA, AppSettingsF.PopulatePartnerMetadataField);
            AppSettingsF.PopulateManagerMetadataField = CommonAppSetting(POPULATEMANAGERMETA, AppSettingsF.PopulateManagerMetadataField);
            AppSettingsF.UseCustomClientMetadataField = CommonAppSetting(USECUSTOMCLIENTMETA, AppSettingsF.UseCustomClientMetadataField);
            AppSettingsF.UseCustomGroupMetadataField = CommonAppSetting(USECUSTOMGROUPMETA, AppSettingsF.UseCustomGroupMetadataField);
            AppSettingsF.ClientListRefreshFrequency = CommonAppSetting(REFRESHLISTFREQUENCY, AppSettingsF.ClientListRefreshFrequency);
            AppSettingsF.DoNotShowMetadataColumns = CommonAppSetting(DONOTSHOWMETADATA, AppSettingsF.DoNotShowMetadataColumns);
            AppSettingsF.Save();
            SetSkin(CommonAppSetting(SKIN, AppSettingsF.Skin));

            LoadSharePointCommonAppSettings();
            LoadSharePointSettings();
            LoadClients(false);
            LoadMetadata();
            e.Result = true;
        }

        /// <summary>
        /// Connected: shows it, loads the match settings, metadata controls and history lists,
        /// watches the scans folder and processes the scans already waiting. Otherwise the
        /// connection panel opens with the error.
        /// </summary>
        private void _backgroundWorkerConnectToSharePoint_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            FreezeUi(false);
            ShowMessage("", false);
            if (e.Error != null || !(e.Result is bool))
            {
                ShowConnectedToSharePointAndProcessing(false);
                ShowErrorMessage(true, "Could not connect to SharePoint, please check the connection settings.");
                OpenConnection(true);
                return;
            }

            ShowConnectedToSharePointAndProcessing(true);
            LoadClientMatchSettings();
            LoadMetadataControls();

            // The log and history lists live in the scans folder, known for sure only once connected.
            _fileProcessLogName = GetFileProcessLogFileName();
            LoadSuccessFiles(AppSettingsF.SortProcessHistoryBy);
            LoadFailedFiles();

            CreateFolderWatcher();
            RunDocumentProcessing();
        }
    }
}
