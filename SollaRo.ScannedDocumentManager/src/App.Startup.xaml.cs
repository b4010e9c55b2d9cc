/*
 * Sets up the WPF application object. The constructor attaches logging handlers for exceptions
 * from the UI dispatcher, from unobserved tasks and from WinForms message loops, and it configures
 * log4net. The Startup event then adds the app-domain handlers. OnStartup reads the assembly name
 * and version, ends a second copy through a named mutex, makes sure the browser emulation setting
 * exists, builds the tooltip dictionary, publishes it as an application resource and then shows
 * the main window. Each exception handler writes the message and stack trace through the one
 * static logger, and two of them also mark the exception as dealt with.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Linq;
using System.Reflection;

namespace SollaRo.ScannedDocumentManager
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Runs before OnStartup, so the handlers wired here and the log4net configuration are in
        /// place before any startup code can throw. The task scheduler and WinForms events are
        /// static, so these two subscriptions apply to the whole process, not only to this App
        /// instance.
        /// </summary>
        public App()
        {
            // Startup is raised from inside base.OnStartup, which the override below calls first.
            // The handler therefore has to be attached here in the constructor, before that call
            // happens.
            this.Startup += new System.Windows.StartupEventHandler(App_Startup);
            // Covers exceptions thrown on the WPF UI thread while the dispatcher runs queued work,
            // such as window event handlers and bindings.
            this.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
            // Raised when a faulted task whose exception was never read is finalized. The report
            // therefore comes from the finalizer thread some time after the failure, not at the
            // moment it happens.
            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
            // Raised only for exceptions on threads that run a WinForms message loop. Exceptions
            // on the WPF dispatcher go to the handler attached above instead.
            System.Windows.Forms.Application.ThreadException += WinFormApplication_ThreadException;

            // ensure logging is configured
            log4net.Config.XmlConfigurator.Configure();
        }

        /// <summary>
        /// Runs inside base.OnStartup, before the mutex check. A second copy that exits at that
        /// check has therefore still attached these handlers.
        /// </summary>
        private void App_Startup(object sender, System.Windows.StartupEventArgs e)
        {
            
            AppDomain.CurrentDomain.FirstChanceException += CurrentDomain_FirstChanceException;
            // UnhandledException is the last report for an exception on any thread, including
            // worker threads that neither the dispatcher handler nor the WinForms handler see.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        private void CurrentDomain_FirstChanceException(object sender, System.Runtime.ExceptionServices.FirstChanceExceptionEventArgs e)
        {
        }

        /// <summary>
        /// Logs the exception and then marks it observed. Without SetObserved, the runtime's
        /// unobserved-exception policy applies, and depending on configuration that policy can end
        /// the process.
        /// </summary>
        private void TaskScheduler_UnobservedTaskException(object sender, System.Threading.Tasks.UnobservedTaskExceptionEventArgs e)
        {
            // For this event the exception is an AggregateException that wraps the faults of the
            // task.
            Exception eException = e.Exception;
            // Every handler uses the same format: handler name, " caught : ", message, "|", stack
            // trace. A null stack trace adds nothing instead of failing, because string
            // concatenation treats null as empty.
            _log.Error("TaskScheduler_UnobservedTaskException caught : " + eException.Message + "|" + eException.StackTrace);
            e.SetObserved();
        }

        /// <summary>
        /// Keeps the application running after a UI-thread exception. The operation that failed is
        /// abandoned and the user sees nothing; only the log entry records it.
        /// </summary>
        void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            Exception eException = e.Exception;
            _log.Error("App_DispatcherUnhandledException caught : " + eException.Message + "|" + eException.StackTrace);
            // Setting Handled stops WPF from passing the exception on. Otherwise it would travel
            // up as an unhandled exception and end the application.
            e.Handled = true;
        }

        /// <summary>
        /// Only logs. While a handler is attached to this event, WinForms calls it instead of
        /// showing its own error dialog, and the message loop carries on.
        /// </summary>
        private void WinFormApplication_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Exception eException = e.Exception;
            _log.Error("WinFormApplication_ThreadException caught : " + eException.Message + "|" + eException.StackTrace);
        }

        /// <summary>
        /// Only logs. This event cannot stop the runtime from ending the process when the exception
        /// is terminating, so this line may be the last record of a crash.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            Exception eException = (Exception)e.ExceptionObject;
            _log.Error("CurrentDomain_UnhandledException caught : " + eException.Message + "|" + eException.StackTrace);
        }

        /// <summary>
        /// Logger for the App type, found by reflection on the declaring type of the running
        /// member. Because it is static, it exists before any instance constructor runs, and all
        /// five handlers share it.
        /// </summary>
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// AppName and Version are filled in by OnStartup. Until then they hold the empty string,
        /// so code that reads them earlier, such as in the constructor, gets "".
        /// </summary>
        public string AppName = "";
        public string Version = "";
        public DateTime OnlyProcessFilesFrom { get; set; }
        System.Threading.Mutex _myMutex;
        /// <summary>
        /// Maps an identifier string to a pair whose Key is the display title and whose Value is
        /// the body text. It stays null until OnStartup fills it, and a second copy that stops at
        /// the mutex check never fills it.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.KeyValuePair<string, string>> ToolTips;

        /// <summary>
        /// Returns early without creating any window when another copy already holds the mutex.
        /// Otherwise it ends by showing the main window, once the tooltip resource is in place.
        /// </summary>
        protected override void OnStartup(System.Windows.StartupEventArgs e)
        {
            // Raises the Startup event, so App_Startup has attached its app-domain handlers by the
            // time the code below runs.
            base.OnStartup(e);
            // The Mutex constructor's out parameter always overwrites this initial value.
            bool isNewInstance = false;

            // The assembly name is also the mutex name below. Two copies of the same assembly
            // therefore share one mutex, whatever folder each runs from.
            AppName = Assembly.GetExecutingAssembly().GetName().Name;
            int iMajor = Assembly.GetExecutingAssembly().GetName().Version.Major;
            int iMinor = Assembly.GetExecutingAssembly().GetName().Version.Minor;
            int iBuild = Assembly.GetExecutingAssembly().GetName().Version.Build;
            Version = String.Format("{0}.{1}.{2}", iMajor, iMinor, iBuild);

            // Copied into Application.Properties so other code can read these values by key
            // without a typed reference to App.
            System.Windows.Application.Current.Properties["AppName"] = AppName;
            System.Windows.Application.Current.Properties["Version"] = Version;

            // The mutex is named after the assembly name. isNewInstance is false when another
            // process already holds a mutex of that name: that instance already watches the scans
            // folder, so this one ends here. Keeping it in a field holds a reference for the life
            // of the App object.
            _myMutex = new System.Threading.Mutex(true, AppName, out isNewInstance);
            if (!isNewInstance)
            {
                // Shutdown only requests the exit. The return is what stops this second copy from
                // building tooltips and showing a window.
                Shutdown();
                return;
            }

            //Check Internet Explorer emulation value in registry is OK
            if (!Classes.Helper.WBEmulator.IsBrowserEmulationSet())
            {
                // Writes the setting only when the check reports it missing, so a value that is
                // already present is left as it is.
                Classes.Helper.WBEmulator.SetBrowserEmulationVersion();
            }
            

            //Tool Tips
            ToolTips = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.KeyValuePair<string, string>>();

            //Main Window

            StringBuilder sbScansFolderToolTip = new StringBuilder();
            // AppendLine adds the text plus Environment.NewLine, and AppendLine("") adds a bare
            // newline. These three calls give "first\r\n\r\nsecond\r\n": two paragraphs split by a
            // blank line, with a trailing newline.
            sbScansFolderToolTip.AppendLine("Local or network folder where your scanner saves its pdf output files to.");
            sbScansFolderToolTip.AppendLine("");
            sbScansFolderToolTip.AppendLine("OnePractice Scans will monitor this folder and any pdfs that arrive here from the scanner will be processed according to your settings.");

            // The pair's Key is the title shown to the user, and its Value is the body. The
            // dictionary key "ScansFolder" is a separate identifier that the lookup uses, and it
            // does not have to match the title.
            var kvScansFolderToolTip = new System.Collections.Generic.KeyValuePair<string, string>("Scans folder", sbScansFolderToolTip.ToString());
            // Dictionary.Add throws ArgumentException on a key that is already present. Each
            // identifier must appear once, or startup throws here before the main window is
            // created.
            ToolTips.Add("ScansFolder", kvScansFolderToolTip);

            StringBuilder sbProcessingModeToolTip = new StringBuilder();
            // Lines such as "Automatic:" act as headings only through their own line break; the
            // body is plain text with no markup.
            sbProcessingModeToolTip.AppendLine("Automatic:");
            sbProcessingModeToolTip.AppendLine("Scans will be processed and filed to your Document Center according to your configured matching and renaming rules.");
            sbProcessingModeToolTip.AppendLine("");
            sbProcessingModeToolTip.AppendLine("Manual:");
            sbProcessingModeToolTip.AppendLine("Manual: you will be able to manually select the target client and view and modify the details of the document before it is filed to SharePoint.");
            sbProcessingModeToolTip.AppendLine("");
            sbProcessingModeToolTip.AppendLine("Max manual docs at a time:");
            sbProcessingModeToolTip.AppendLine("How many documents you wish to load for manual processing at a time? Loading more documents at a time means the application will use more memory. Newer more powerful computers can handle more documents without slowing down the user experience.");

            var kvProcessingModeToolTip = new System.Collections.Generic.KeyValuePair<string, string>("Scans processing mode", sbProcessingModeToolTip.ToString());
            // Each entry follows the same three steps: build the body, pair it with a title, then
            // add it under its identifier.
            ToolTips.Add("ProcessingMode", kvProcessingModeToolTip);

            StringBuilder sbCustomSaveToTargetToolTip = new StringBuilder();
            // This body, like the others, holds help text only; the duration and target rules it
            // describes are not applied anywhere in this method.
            sbCustomSaveToTargetToolTip.AppendLine("Selecting a 'Custom save to target' will redirect all processed scans to this folder regardless of client or other matching values for a given time period.");
            sbCustomSaveToTargetToolTip.AppendLine("");
            sbCustomSaveToTargetToolTip.AppendLine("There can be only one 'Custom save to target' at any time and its URL must be within the same SharePoint tenancy as your OnePractice Document Center URL.");
            sbCustomSaveToTargetToolTip.AppendLine("");
            sbCustomSaveToTargetToolTip.AppendLine("A time value for its duration is required to ensure that the custom rule is not left on by mistake. Enter in hours. Once the time expires functionality will return to normal.");
            sbCustomSaveToTargetToolTip.AppendLine("");
            sbCustomSaveToTargetToolTip.AppendLine("Deselect or delete all if you wish processing to return to normal before the time entered expires.");

            var kvCustomSaveToTargetToolTip = new System.Collections.Generic.KeyValuePair<string, string>("Custom save to targets", sbCustomSaveToTargetToolTip.ToString());
            // The title here is plural while the identifier "CustomSaveTo" is not. Only the
            // identifier takes part in lookups.
            ToolTips.Add("CustomSaveTo", kvCustomSaveToTargetToolTip);

            StringBuilder sbDocCenterUrlToolTip = new StringBuilder();
            sbDocCenterUrlToolTip.AppendLine("The valid SharePoint URL of the OnePractice Document Center to which you will be saving your scans.");
            // The body is one sentence followed by an empty line, so its text ends in two
            // newlines.
            sbDocCenterUrlToolTip.AppendLine("");

            var kvDocCenterUrlToolTip = new System.Collections.Generic.KeyValuePair<string, string>("Document Center URL", sbDocCenterUrlToolTip.ToString());
            // The dictionary uses the default string comparer, so a lookup must give this
            // identifier exactly, with matching case.
            ToolTips.Add("DocCenterUrl", kvDocCenterUrlToolTip);
            
            StringBuilder sbSharepointUserToolTip = new StringBuilder();
            sbSharepointUserToolTip.AppendLine("The credentials used to log in to your Office 365 SharePoint tenancy.");
            sbSharepointUserToolTip.AppendLine("");

            var kvSharepointUserToolTip = new System.Collections.Generic.KeyValuePair<string, string>("Office 365 credentials", sbSharepointUserToolTip.ToString());
            // Consumers that read the pair's Key get "Office 365 credentials", which differs from
            // the identifier "SharePointUser".
            ToolTips.Add("SharePointUser", kvSharepointUserToolTip);

            StringBuilder sbFileRenamingRulesToolTip = new StringBuilder();
            sbFileRenamingRulesToolTip.AppendLine("This set of controls allows you to set the rules for renaming of your scans before they are filed to SharePoint.");
            sbFileRenamingRulesToolTip.AppendLine("The 'Current Rule' displayed at the top is what your rule is. It will change dynamically as you alter your rule settings");
            sbFileRenamingRulesToolTip.AppendLine("");
            sbFileRenamingRulesToolTip.AppendLine("Standard file renaming rules:");
            sbFileRenamingRulesToolTip.AppendLine("3 default options to rename your file.");
            sbFileRenamingRulesToolTip.AppendLine("");
            sbFileRenamingRulesToolTip.AppendLine("Custom file name builder:");
            sbFileRenamingRulesToolTip.AppendLine("Drag and drop visual tool to create your own custom rule. This will override any 'Standard file renaming rule'.");
            sbFileRenamingRulesToolTip.AppendLine("");
            sbFileRenamingRulesToolTip.AppendLine("'Append words to file name' rule:");
            sbFileRenamingRulesToolTip.AppendLine("These rules will search the file contents and if the word you entered is located, the rule will append your custom word to the file name.");
            
            var kvFileRenamingRulesToolTip = new System.Collections.Generic.KeyValuePair<string, string>("File renaming rules", sbFileRenamingRulesToolTip.ToString());
            // Last of the entries under the main window heading. The entries after it sit under
            // the settings window heading, but they all go into the same dictionary, and the
            // grouping changes nothing at runtime.
            ToolTips.Add("FileRenamingRules", kvFileRenamingRulesToolTip);
           
            //Settings Window
            StringBuilder sbClientMatchFields = new StringBuilder();
            sbClientMatchFields.AppendLine("Select which client fields you want the application to match on.");
            sbClientMatchFields.AppendLine("During processing OnePractice Scans will search and try match text in the scanned file with each of these fields in your clients list.");
            sbClientMatchFields.AppendLine("Once a match is found, this client will then be associated with the scanned file");

            var kvClientMatchFields = new System.Collections.Generic.KeyValuePair<string, string>("Client matching fields", sbClientMatchFields.ToString());
            // The settings-window entries start here; they are added in the same way and follow
            // the same rule of one unique identifier each.
            ToolTips.Add("ClientMatchFields", kvClientMatchFields);
          

            StringBuilder sbCustomMatchFields = new StringBuilder();
            sbCustomMatchFields.AppendLine("Select which custom client fields you want the application to match on.");
            sbCustomMatchFields.AppendLine("During processing OnePractice Scans will search try match text in the scanned file with each of these fields in your clients list.");
            sbCustomMatchFields.AppendLine("Once a match is found, this client will then be associated with the scanned file");

            var kvCustomMatchFields = new System.Collections.Generic.KeyValuePair<string, string>("Custom matching fields", sbCustomMatchFields.ToString());
            ToolTips.Add("CustomMatchFields", kvCustomMatchFields);
          

            StringBuilder sbClientNameWordMatchOptionsFields = new StringBuilder();
            sbClientNameWordMatchOptionsFields.AppendLine("Allow OnePractice Scans to loosely match on client name variations.");
            sbClientNameWordMatchOptionsFields.AppendLine("");
            sbClientNameWordMatchOptionsFields.AppendLine("e.g. if your client's name is 'Aardvark Pty Ltd' in your clients list and the scanned file contains client name 'Aaardvark Proprietary Limited' the software will not locate this client as names must be matched exactly.");
            sbClientNameWordMatchOptionsFields.AppendLine("");
            // Example text inside a tooltip body; it is shown to the user as written and matches
            // nothing at runtime.
            sbClientNameWordMatchOptionsFields.AppendLine("If you add a rule here indicating that 'Pty Ltd' can also mean 'Proprietary Limited' - the software will be able to match on both 'Aardvark Pty Ltd' and on 'Aaardvark Proprietary Limited'");
            sbClientNameWordMatchOptionsFields.AppendLine("");
            sbClientNameWordMatchOptionsFields.AppendLine("Once a match is found, this client will then be associated with the scanned file");

            var kvClientNameWordMatchOptionsFields = new System.Collections.Generic.KeyValuePair<string, string>("Client name word match options", sbClientNameWordMatchOptionsFields.ToString());
            // The identifier drops the "Fields" ending that the local variable names carry, so a
            // lookup must use "ClientNameWordMatchOptions".
            ToolTips.Add("ClientNameWordMatchOptions", kvClientNameWordMatchOptionsFields);
            
            StringBuilder sbClientExclusion = new StringBuilder();
            sbClientExclusion.AppendLine("Select which clients you want excluded when processing scans.");
            sbClientExclusion.AppendLine("e.g. if your own company is in your clients list you may want to exclude it to avoid matching.");

            var kvClientExclusion = new System.Collections.Generic.KeyValuePair<string, string>("Client exclusion from processing", sbClientExclusion.ToString());
            ToolTips.Add("ClientExclusion", kvClientExclusion);
            
            StringBuilder sbSharePointCommonSettingFolderConfig = new StringBuilder();
            sbSharePointCommonSettingFolderConfig.AppendLine("AlphaNumeric");
            // Help text only; the folder layout it describes is not chosen or read in this method.
            sbSharePointCommonSettingFolderConfig.AppendLine("Client folders in the OnePractice Document Center will be placed under alphabetically labelled parent folders (1-9, A, B, C...)");
            sbSharePointCommonSettingFolderConfig.AppendLine("This configuration is often used for clients with more than 2000 of their own clients and is mandatory for anyone with over 5000 clients.");
            sbSharePointCommonSettingFolderConfig.AppendLine("");
            sbSharePointCommonSettingFolderConfig.AppendLine("Standard");
            sbSharePointCommonSettingFolderConfig.AppendLine("Client folders in the OnePractice Document Center will be placed directly under the Clients folder root");
            sbSharePointCommonSettingFolderConfig.AppendLine("");
            sbSharePointCommonSettingFolderConfig.AppendLine("This setting is stored in the SollaRo Common App Settings table in your OnePractice Document Center");

            var kvSharePointCommonSettingFolderConfig = new System.Collections.Generic.KeyValuePair<string, string>("SharePoint client folders configuration", sbSharePointCommonSettingFolderConfig.ToString());
            // The identifier is taken from the variable name without its "sb" or "kv" prefix, as
            // with most entries here.
            ToolTips.Add("SharePointCommonSettingFolderConfig", kvSharePointCommonSettingFolderConfig);
            
            StringBuilder sbSharePointCommonSettingClientRefresh = new StringBuilder();
            sbSharePointCommonSettingClientRefresh.AppendLine("Indicates the frequency with which the Clients list will be refreshed.");
            sbSharePointCommonSettingClientRefresh.AppendLine("");
            sbSharePointCommonSettingClientRefresh.AppendLine("As OnePractice Scans caches your Clients list to maximise performance, it is necessary to periodically refresh to download any new clients that may have been added to the source and to update subfolder structures in SharePoint for existing clients.");
            sbSharePointCommonSettingClientRefresh.AppendLine("Note: this setting will affect the list refresh frequency of all OnePractice suite applications.");
            sbSharePointCommonSettingClientRefresh.AppendLine("");
            sbSharePointCommonSettingClientRefresh.AppendLine("You can manually refresh the Clients list from the Refresh Button in the app header bar.");

            var kvSharePointCommonSettingClientRefresh = new System.Collections.Generic.KeyValuePair<string, string>("Clients list refresh frequency", sbSharePointCommonSettingClientRefresh.ToString());
            // Each body is built once, at startup, so changing the text takes a rebuild; nothing
            // reloads it while the application runs.
            ToolTips.Add("SharePointCommonSettingClientRefresh", kvSharePointCommonSettingClientRefresh);
            
            StringBuilder sbFailedDocs = new StringBuilder();
            sbFailedDocs.AppendLine("Documents which were not saved to SharePoint");
            sbFailedDocs.AppendLine("");
            sbFailedDocs.AppendLine("This list shows all documents that were processed but failed to be saved to SharePoint. Detailed error messages should help indicate the problem. Documents can be reprocessed from this screen.");
            sbFailedDocs.AppendLine("");
            sbFailedDocs.AppendLine("Documents that fail processing are saved to the 'Upload Errors' folder in your Scans directory.");

            var kvFailedDocs = new System.Collections.Generic.KeyValuePair<string, string>("Failed documents", sbFailedDocs.ToString());
            // The "Upload Errors" folder named in this text is neither created nor checked here.
            ToolTips.Add("FailedDocs", kvFailedDocs);
            
            StringBuilder sbSharePointCommonSettingAllowAmpersands = new StringBuilder();
            sbSharePointCommonSettingAllowAmpersands.AppendLine("Indicates whether to allow ampersands '&' in client names.");
            sbSharePointCommonSettingAllowAmpersands.AppendLine("");
            sbSharePointCommonSettingAllowAmpersands.AppendLine("Historically SharePoint did not allow ampersands ('&') in URLS so ampersands in client names were replaced with 'and' to create folders. Now SharePoint allows '&'.");
            sbSharePointCommonSettingAllowAmpersands.AppendLine("");
            sbSharePointCommonSettingAllowAmpersands.AppendLine("If set to True this will allow client folders and client names to contain '&'");
            sbSharePointCommonSettingAllowAmpersands.AppendLine("");
            sbSharePointCommonSettingAllowAmpersands.AppendLine("If set to False this will replace '&' in client folders and client names with 'and'");
            sbSharePointCommonSettingAllowAmpersands.AppendLine("");
            sbSharePointCommonSettingAllowAmpersands.AppendLine("This setting is stored in the SollaRo Common App Settings table in your OnePractice Document Center");

            var kvSharePointCommonSettingAllowAmpersands = new System.Collections.Generic.KeyValuePair<string, string>("Allow ampersands in client names", sbSharePointCommonSettingAllowAmpersands.ToString());
            // Blank lines split the body into separate paragraphs in the same way as the first
            // entry.
            ToolTips.Add("SharePointCommonSettingAllowAmpersands", kvSharePointCommonSettingAllowAmpersands);
            

            StringBuilder sbSharePointMetadata = new StringBuilder();
            sbSharePointMetadata.AppendLine("Custom metadata to assist in categorizing your documents. This metadata will be applied as default to ALL saved documents. Switch to Manual processing mode to add metadata to individual documents.");
            sbSharePointMetadata.AppendLine("");
            sbSharePointMetadata.AppendLine("Metadata is extra data used to describe your document. When we talk about metadata in the context of scanned documents we are talking about adding extra fields/columns to SharePoint to store more data against a particular document when it is saved. These extra data columns are not included in a SharePoint by default so you will have to create them yourself.");
            sbSharePointMetadata.AppendLine("");
            sbSharePointMetadata.AppendLine("Note: Metadata is useful in describing documents and could be used for categorizing and grouping documents foregoing the need for a complicated folder structure in your Client folder in SharePoint.");
            sbSharePointMetadata.AppendLine("");
            // The longest body, written as a single AppendLine. Any wrapping of this line is left
            // to the control that displays the tooltip.
            sbSharePointMetadata.AppendLine("Examples of extra data columns you may want to save against a document could include Tax Year, Document Type (such as Correspondence, Admin, ASIC, Tax) and more. OnePractice Scans allows you to add information to these custom fields for your email before you save it into SharePoint. This way this additional data can be used to more accurately define your saved document, facilitate easier categorization or grouping, increase searchability and append other useful information.");

            var kvSharePointMetadata = new System.Collections.Generic.KeyValuePair<string, string>("SharePoint metadata", sbSharePointMetadata.ToString());
            ToolTips.Add("SharePointMetadata", kvSharePointMetadata);

            StringBuilder sbSharePointCommonSettingListsDataSource = new StringBuilder();
            sbSharePointCommonSettingListsDataSource.AppendLine("Indicates the source of your Clients, Jobs, Staff, Contacts and other lists.");

            var kvSharePointCommonSettingListsDataSource = new System.Collections.Generic.KeyValuePair<string, string>("Data lists source", sbSharePointCommonSettingListsDataSource.ToString());
            // Single-line body, so its text ends in exactly one newline.
            ToolTips.Add("SharePointCommonSettingListsDataSource", kvSharePointCommonSettingListsDataSource);
         

            StringBuilder sbSharePointCommonSettingPopulateClientMetadata = new StringBuilder();
            sbSharePointCommonSettingPopulateClientMetadata.AppendLine("Automatically fills in the client metadata field with a value from the client match");

            var kvSharePointCommonSettingPopulateClientMetadata = new System.Collections.Generic.KeyValuePair<string, string>("Populate client metadata field", sbSharePointCommonSettingPopulateClientMetadata.ToString());
            // The five "Populate ... metadata field" entries differ only in the field named and
            // their identifiers. Each needs its own identifier, or the Add call throws.
            ToolTips.Add("SharePointCommonSettingPopulateClientMetadata", kvSharePointCommonSettingPopulateClientMetadata);
          

            StringBuilder sbSharePointCommonSettingPopulatePartnerMetadata = new StringBuilder();
            sbSharePointCommonSettingPopulatePartnerMetadata.AppendLine("Automatically fills in the partner metadata field with a value from the client match");

            var kvSharePointCommonSettingPopulatePartnerMetadata = new System.Collections.Generic.KeyValuePair<string, string>("Populate partner metadata field", sbSharePointCommonSettingPopulatePartnerMetadata.ToString());
            ToolTips.Add("SharePointCommonSettingPopulatePartnerMetadata", kvSharePointCommonSettingPopulatePartnerMetadata);
          

            StringBuilder sbSharePointCommonSettingPopulateManagerMetadata = new StringBuilder();
            sbSharePointCommonSettingPopulateManagerMetadata.AppendLine("Automatically fills in the manager metadata field with a value from the client match");

            var kvSharePointCommonSettingPopulateManagerMetadata = new System.Collections.Generic.KeyValuePair<string, string>("Populate manager metadata field", sbSharePointCommonSettingPopulateManagerMetadata.ToString());
            ToolTips.Add("SharePointCommonSettingPopulateManagerMetadata", kvSharePointCommonSettingPopulateManagerMetadata);
          

            StringBuilder sbSharePointCommonSettingPopulateClientCodeMetadata = new StringBuilder();
            sbSharePointCommonSettingPopulateClientCodeMetadata.AppendLine("Automatically fills in the client code metadata field with a value from the client match");

            var kvSharePointCommonSettingPopulateClientCodeMetadata = new System.Collections.Generic.KeyValuePair<string, string>("Populate client code metadata field", sbSharePointCommonSettingPopulateClientCodeMetadata.ToString());
            // Follows the same single-sentence pattern as the other populate entries.
            ToolTips.Add("SharePointCommonSettingPopulateClientCodeMetadata", kvSharePointCommonSettingPopulateClientCodeMetadata);
          

            StringBuilder sbSharePointCommonSettingPopulateGroupMetadata = new StringBuilder();
            sbSharePointCommonSettingPopulateGroupMetadata.AppendLine("Automatically fills in the client group metadata field with a value from the client match");

            var kvSharePointCommonSettingPopulateGroupMetadata = new System.Collections.Generic.KeyValuePair<string, string>("Populate client group metadata field", sbSharePointCommonSettingPopulateGroupMetadata.ToString());
            ToolTips.Add("SharePointCommonSettingPopulateGroupMetadata", kvSharePointCommonSettingPopulateGroupMetadata);
          

            StringBuilder sbClientListCache = new StringBuilder();
            sbClientListCache.AppendLine("This is your cached clients list. OnePractice Scans will only reload your clients list on demand or by the Client List Refresh Frequency setting");

            var kvClientListCache = new System.Collections.Generic.KeyValuePair<string, string>("Cached clients list", sbClientListCache.ToString());
            // A one-sentence body, so this entry ends in exactly one newline, like the other
            // single-sentence bodies.
            ToolTips.Add("ClientListCache", kvClientListCache);
         

            StringBuilder sbClientSearchMinChars = new StringBuilder();
            sbClientSearchMinChars.AppendLine("As client lists can contain thousands of records, this setting reduces delay on the application by only loading clients who's names or client groups contain the entered search pattern. Increase or decrese this number according to the size of your clients list to improve your experience. ");

            var kvClientSearchMinChars = new System.Collections.Generic.KeyValuePair<string, string>("Minimum characters to initiate client list search", sbClientSearchMinChars.ToString());
            // Help text only; the minimum character count it describes is not read or enforced
            // here.
            ToolTips.Add("ClientSearchMinChars", kvClientSearchMinChars);
         

            StringBuilder sbHeaderWordSearchCount = new StringBuilder();
            sbHeaderWordSearchCount.AppendLine("As the application matches clients in your document alphabetically, it may be useful to first search the document header for the client match before searching the entire document. Use this setting to adjust the number of words to search. Set the value to zero to disable this feature. Fuzzy search will search the clients list word by word against every word in the header.");

            var kvHeaderWordSearchCount = new System.Collections.Generic.KeyValuePair<string, string>("Word count to search in scan header for a client match", sbHeaderWordSearchCount.ToString());
            // Last entry added. The resource is published right after it, so every entry is
            // present before any consumer reads the dictionary.
            ToolTips.Add("HeaderWordSearchCount", kvHeaderWordSearchCount);
          

            // The dictionary is published as an application resource under "ToolTips" at the end
            // of OnStartup. This happens only after every entry has been added. The main
            // window is created after it, so its lookups of this resource find the
            // complete set.
            System.Windows.Application.Current.Resources["ToolTips"] = ToolTips;

            // In WPF, the first Window created on the UI thread becomes Application.MainWindow by
            // default. Show returns at once, and the dispatcher loop then keeps the application
            // running.
            new MainWindowF().Show();
        }
    }
}
