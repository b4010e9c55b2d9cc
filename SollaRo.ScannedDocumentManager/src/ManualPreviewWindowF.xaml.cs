/*
 * Drives the review of one scanned file, or of a batch of files through its peer windows, from
 * text extraction to upload. On Loaded it builds the metadata inputs and starts a background
 * worker that extracts the text and runs a series of client matchers. The results fill the summary
 * and save panels and set _clientMatch, which the autocomplete box, the possible-matches combo and
 * the subfolder tree can all change later. Saving reads _clientMatch: null sends the file to the
 * drop-off location, anything else to the client's folder or to _selectedSubFolder. Check-in and
 * CompleteUploadProcess then report back to the host through events. Work runs on BackgroundWorker
 * and Task.Run threads, so UI writes go through the Dispatcher-marshalling helpers, and the
 * preview is closed before any delete or upload so that the file is not locked.
 */
using SollaRo.CommonServicesReference.CommonClasses;
using SollaRo.ScannedDocumentManager.Classes;
using SollaRo.ScannedDocumentManager.Classes.Helper;
using SollaRo.ScannedDocumentManager.Controls;
using SollaRo.ScannedDocumentManager.Properties;
using SollaRo.SharePoint.Api;
using SollaRo.SharePoint.Api.SharePointAuth;
using Microsoft.SharePoint.Client;
using Microsoft.SharePoint.Client.Utilities;
using Microsoft.VisualBasic.FileIO;
using SharePointCrudLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Brushes = System.Windows.Media.Brushes;
using Control = System.Windows.Controls.Control;
using File = System.IO.File;
using Folder = Microsoft.SharePoint.Client.Folder;
using Image = System.Drawing.Image;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;
using Utils = SollaRo.SharePoint.Api.Utilities;
using Utils2013 = SollaRo.SharePoint.Api.Utilities2013;
using Utils2015 = SollaRo.SharePoint.Api.Utilities2015;

namespace SollaRo.ScannedDocumentManager
{
    public partial class ManualPreviewWindowF : UserControl, IDisposable
    {
        /// <summary>
        /// These events can be raised off the UI thread: upload-started comes from worker DoWork
        /// methods and from the Task.Run upload, and upload-completed comes from
        /// CompleteUploadProcess inside Task.Run. Handlers that touch UI must marshal for
        /// themselves.
        /// </summary>
        public event EventHandler<ManualModeDocUploadedStartedEventArgs> ManualModeDocUploadStartedEvent;
        public event EventHandler<ManualModeDocUploadedSuccessEventArgs> ManualModeDocUploadCompletedEvent;
        /// <summary>
        /// Process-later raises Started from the worker thread and Completed from
        /// RunWorkerCompleted, which runs back on the thread that started the worker, the UI thread
        /// for a button click.
        /// </summary>
        public event EventHandler<ManualModeDocDoNotProcessEventArgs> ManualModeDocDoNotProcessCompletedEvent;
        public event EventHandler<ManualModeDocDoNotProcessEventArgs> ManualModeDocDoNotProcessStartedEvent;
        /// <summary>
        /// Raised once per deleted file, with this window as sender even in batch mode, where it
        /// carries each peer window's TheDocument.
        /// </summary>
        public event EventHandler<ManualModeDocDoNotProcessEventArgs> ManualModeDocDeleteDocumentEvent;

        /// <summary>
        /// Peer windows of a batch, assigned together with MultiSelectedItems by SetMultiSelected.
        /// Batch save and delete are chosen by MultiSelectedItems being non-empty, but they iterate
        /// this list, so the two must be set and cleared together.
        /// </summary>
        public List<ManualPreviewWindowF> MultiSelectedWindows { get; set; }
        // In a batch save, the tab whose metadata every selected scan gets
        internal ManualPreviewWindowF MetadataFrom;
        public Folder DocumentsFolder { get; set; }
        /// <summary>
        /// Parent folder used for client folders when MppFolderConfig is not "alphanumeric"; when
        /// the host leaves it null, the upload looks up Documents/Clients itself.
        /// </summary>
        public Folder ClientsFolder { get; set; }
        public List<FileInfo> MultiSelectedItems { get; set; }

        /// <summary>
        /// OnRenderSizeChanged reads ParentWindow.WindowState, so the host is expected to assign
        /// this before the control is first rendered.
        /// </summary>
        public Window ParentWindow { get; set; }
        /// <summary>
        /// Supplies Clients and ClientsListExcluded to the matchers, the autocomplete box and
        /// UpdateMatchTable.
        /// </summary>
        public ManualPreviewFrame MyHostFrame { get; set; }

        public string IpAddress { get; set; }

        public bool IAmLoaded = false;

        /// <summary>
        /// Host-set flag passed to matching, renaming, FormatForSharePoint and folder creation; it
        /// is separate from AllowAmpersandsBool, which reads the settings string.
        /// </summary>
        public bool AllowAmpersands { get; set; }

        /// <summary>
        /// Each Field becomes one MetadataControl in LoadMetadataControls; null is replaced by an
        /// empty list, so no inputs are shown.
        /// </summary>
        public List<Field> MetadataColumns { get; set; }

        /// <summary>
        /// Created on first use, and created again with a fresh AuthenticateWithContext whenever
        /// IsAuthenticated is false. ClientContext must therefore be set before the first access,
        /// and any access can trigger a network round trip on whatever thread makes it.
        /// </summary>
        public SharePointCrud SharePointCrud
        {
            get
            {
                if (_sharePointCrud == null || !_sharePointCrud.IsAuthenticated)
                {
                    _sharePointCrud = new SharePointCrud(ClientContext);
                    _sharePointCrud.AuthenticateWithContext();
                }
                return _sharePointCrud;
            }
        }

        /// <summary>
        /// Used directly for folder lookups, SaveBinaryDirect uploads and check-in, as well as to
        /// build SharePointCrud.
        /// </summary>
        public ClientContext ClientContext { get; set; }

        private MsOnlineClaimsHelper _claimsHelper;
        /// <summary>
        /// Many flags here are strings and are compared with the exact text "True" or "False", so a
        /// value such as "true" counts as off.
        /// </summary>
        private readonly SettingsF AppSettingsF = SettingsF.Default;
        private bool _isNonOcrReadable;
        /// <summary>
        /// Field and value that produced the client match. They appear in the summary as "field -
        /// value", in the check-in message and in the completion event, and stay "None" until a
        /// matcher sets them.
        /// </summary>
        private String _fileMatchedOnField = "None";
        private String _fileMatchedOnValue = "None";

        private BackgroundWorker _processWorker;
        /// <summary>
        /// Set by the catches in UploadDocumentToSharePoint and UploadDropOffLibraryDocument; when it
        /// is non-null, CompleteUploadProcess reports failure with this text.
        /// </summary>
        private string _passTheErrorMessage;
        /// <summary>
        /// Internal column name to value. SaveThisDocument fills it from the metadata inputs,
        /// UploadDocumentToSharePoint adds client fields, and the whole set is written after the
        /// upload.
        /// </summary>
        private Dictionary<string, string> ColumnsToUpdate;
        private SharePointCrud _sharePointCrud;
        private BackgroundWorker _bigMatchWorker;

        /// <summary>
        /// Trimmed extracted text. It is null when extraction threw and empty when nothing was
        /// read; both stop the matching, and the value is also passed to the renaming rules.
        /// </summary>
        private string _theScanText;
        /// <summary>
        /// Current target client, shared by the UI thread and the workers. It is set by matching,
        /// the autocomplete box, the combo and SetSelectedClient, and cleared by Save to DropOff;
        /// null routes the upload to the drop-off location.
        /// </summary>
        private Client _clientMatch;
        /// <summary>
        /// Last subfolder tree loaded, kept so that BorderSubfolders_MouseLeftButtonUp can rebind
        /// it to clear the selection.
        /// </summary>
        private Client _clientWithFolders;
        /// <summary>
        /// Tree node chosen as the upload folder; null means the client's root folder. Every client
        /// change and every show or hide of the tree resets it.
        /// </summary>
        private ClientSubFolder _selectedSubFolder;

        #region Constructor

        /// <summary>
        /// Sets Language from CurrentCulture because WPF formats bindings as en-US otherwise.
        /// CreateEvents is called exactly once here, since handlers are attached with +=, and
        /// ShowSubFoldersButton hides the toggle because no client is selected yet.
        /// </summary>
        public ManualPreviewWindowF()
        {
            InitializeComponent();
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            CreateEvents();
            ShowSubFoldersButton();
        }

        /// <summary>
        /// IsPreload true makes the Loaded handler skip all processing, so a preloaded control only
        /// starts work when ProcessDocument is called on it.
        /// </summary>
        public ManualPreviewWindowF(bool isPreload)
        {
            InitializeComponent();
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            IsPreload = isPreload;

            if (ParentWindow != null)
            {
                ParentWindow.Closing += ParentWindow_Closing;
                ParentWindow.SizeChanged += Parent_SizeChanged;

            }

            CreateEvents();
            ShowSubFoldersButton();
        }

        /// <summary>
        /// WPF raises Loaded again each time the tab is reselected; the setup and ProcessDocument
        /// run only the first time, so the user's choices stay. TheDocument, TheDocumentPath,
        /// TheDocumentName and MyHostFrame must already be set by the host.
        /// </summary>
        private async void ManualPreviewWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The possible-matches row is 32 px only when FuzzySearch is on; at 0 the combo takes
            // no space but is still filled by matching.
            RowFuzzy.Height = AppSettingsF.FuzzySearch ? new GridLength(32) : new GridLength(0);
            if (!IsPreload)
            {
                Loaded -= ManualPreviewWindow_Loaded;
                await CloseAllGrids();
                GridShowProcessing.Visibility = Visibility.Visible;
                LoadMetadataControls();
                TheFileExtension = Path.GetExtension(TheDocumentName);
                AutoBoxClients.ClientsBeforeFilter = MyHostFrame.Clients;
                // Convert.ToInt16 throws on a setting that is not a number in the Int16 range.
                AutoBoxClients.MinimumSearchLength = Convert.ToInt16(AppSettingsF.ClientListMinSearchChars);
                ProcessDocument();
            }
        }
        #endregion

        #region Events

        private void Parent_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void ParentWindow_Closing(object sender, CancelEventArgs e)
        {
            // must close any open files otherwise documents won't be saved
            ClosePreviewFile();
        }

        /// <summary>
        /// Wires every control event in one place; a second call would attach each handler twice.
        /// </summary>
        private void CreateEvents()
        {
            Loaded += ManualPreviewWindow_Loaded;
            ButtonDelete.Click += ButtonDelete_Click;
            ButtonSaveToClient.Click += ButtonSaveToClient_Click;
            ButtonEditDocumentDetails.Click += ButtonEditDocumentDetails_Click;
            ButtonSaveToDropOff.Click += ButtonSaveToDropOff_Click;
            ButtonProcessLater.Click += ButtonProcessLater_Click;
            ButtonAddMetadata.Click += ButtonAddMetadata_Click;
            ButtonDocumentSummary.Click += ButtonDocumentSummary_Click;
            ButtonPreviewDocument.Click += ButtonPreviewDocument_Click;
            ButtonShowSubfolders.Click += ButtonShowSubfolders_Click;
            AutoBoxClients.ClientSelectedHandlerEvent += AutoBoxClients_ClientSelectedHandlerEvent;
            TextSampleFileName.TextChanged += TextSampleFileName_TextChanged;
            TextSampleFileName.PreviewMouseDoubleClick += TextSampleFileName_PreviewMouseDoubleClick;
            TreeViewSubfolders.SelectedItemChanged += TreeViewSubfolders_SelectedItemChanged;
            BorderSubfolders.MouseLeftButtonUp += BorderSubfolders_MouseLeftButtonUp;
            ButtonOpenTargetLocation.Click += ButtonOpenTargetLocation_Click;
            DocoBrowserPreview.LoadFinishedHandlerEvent += DocoBrowserPreview_LoadFinishedHandlerEvent;
            ComboBoxPossibleMatches.SelectionChanged += ComboBoxPossibleMatchesOnSelectionChanged;
        }

        /// <summary>
        /// Only the maximized state changes anything: both previewers are pinned to the parent's
        /// actual height minus 180, so a 1080 px window gives 900 px. In other states the heights
        /// are left to SetPreviewerHeight.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            Console.WriteLine("{0}x{1}", sizeInfo.NewSize.Width, sizeInfo.NewSize.Height);

            var height = 0.0;
            if (ParentWindow.WindowState == WindowState.Maximized)
            {
                height = ParentWindow.ActualHeight - 180;
                WebBrowserPreview.MinHeight = height;
                WebBrowserPreview.MaxHeight = height;
                WebBrowserPreview.Height = height;
                DocoBrowserPreview.MinHeight = height;
                DocoBrowserPreview.MaxHeight = height;
                DocoBrowserPreview.Height = height;
            }
            else
            {
                height = sizeInfo.NewSize.Height;
            }
        }

        /// <summary>
        /// Setting Min, Max and Height to the same value stops the previewers from stretching or
        /// shrinking with the grid row.
        /// </summary>
        public void SetPreviewerHeight(double height)
        {
            WebBrowserPreview.MinHeight = height;
            WebBrowserPreview.MaxHeight = height;
            WebBrowserPreview.Height = height;
            DocoBrowserPreview.MinHeight = height;
            DocoBrowserPreview.MaxHeight = height;
            DocoBrowserPreview.Height = height;
        }

        /// <summary>
        /// The button's Content text is the toggle state. Hiding restores the client-root path
        /// through SetWillSaveToText, and showing disables the button until
        /// _getSubFoldersWorker_RunWorkerCompleted enables it again, so only one load runs at a
        /// time.
        /// </summary>
        private void ButtonShowSubfolders_Click(object sender, RoutedEventArgs e)
        {
            if (ButtonShowSubfolders.Content.ToString() == "Hide Subfolders")
            {
                ButtonShowSubfolders.IsEnabled = true;
                ShowSubfolders(false);
                SetWillSaveToText(_clientMatch);
            }
            else
            {
                ButtonShowSubfolders.IsEnabled = false;
                ShowSubfolders(true);
            }
        }


        private BackgroundWorker _getSubFoldersWorker;
        /// <summary>
        /// Returns at once while a load is still running, so repeated clicks start no second
        /// worker. A new worker is made each time, with the spinner shown and the tree hidden until
        /// it completes.
        /// </summary>
        private void RetrieveSubfolders()
        {
            if (_getSubFoldersWorker != null && _getSubFoldersWorker.IsBusy) return;

            ImageLoadingSubfolders.Visibility = Visibility.Visible;
            TreeViewSubfolders.Visibility = Visibility.Collapsed;
            // Reading SharePointCrud here can authenticate on the UI thread before the worker
            // starts.
            SharePointCrud.SharePointUrl = ClientContext.Url;
            _getSubFoldersWorker = new BackgroundWorker();
            _getSubFoldersWorker.DoWork += _getSubFoldersWorker_DoWork;
            _getSubFoldersWorker.RunWorkerCompleted += _getSubFoldersWorker_RunWorkerCompleted;
            _getSubFoldersWorker.RunWorkerAsync();
        }

        private delegate void SetSubFoldersTreeDataCallback(Client clientWithFolders);
        /// <summary>
        /// Posts itself to the UI thread with BeginInvoke, so the worker does not wait.
        /// HasSubFolders decides whether the tree or the "No subfolders found" label is shown.
        /// </summary>
        private void SetSubFoldersTreeData(Client clientWithFolders)
        {
            if (!TreeViewSubfolders.Dispatcher.CheckAccess())
            {
                SetSubFoldersTreeDataCallback callback = SetSubFoldersTreeData;
                Dispatcher.BeginInvoke(callback, new object[] { clientWithFolders });
            }
            else
            {
                _clientWithFolders = clientWithFolders;
                if (_clientWithFolders.HasSubFolders)
                {
                    TreeViewSubfolders.ItemsSource = _clientWithFolders.SubFolders;
                    TreeViewSubfolders.Visibility = Visibility.Visible;
                    LabelNoSubfolders.Visibility = Visibility.Collapsed;
                }
                else
                {
                    LabelNoSubfolders.Visibility = Visibility.Visible;
                    TreeViewSubfolders.Visibility = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Runs on the worker thread and tries up to three lookups, stopping at the first that
        /// returns any subfolders. Nothing is done when no client is selected.
        /// </summary>
        private void _getSubFoldersWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (_clientMatch != null)
            {
                var clientId = Convert.ToInt32(_clientMatch.ID);
                var onePracticeClient = Utils2015.GetOnePracticeClient(SharePointCrud.Context, clientId);
                // The layout the upload uses: anything but "alphanumeric" is the standard one.
                var folderConfig = AppSettingsF.MppFolderConfig.ToLower() == "alphanumeric" ? "AlphaNumeric" : "Standard";
                // Trim and TrimEnd(',') strip surrounding spaces and all trailing commas, so
                // "Example Ltd,," becomes "Example Ltd" before the folder URL is built with
                // that layout.
                var clientFolderUrl = Utils2015.GetClientFolderFullRelativeUrl(SharePointCrud, onePracticeClient.Name.Trim().TrimEnd(','), folderConfig);

                var clientName = onePracticeClient.Name.Trim().TrimEnd(',');
                var contactEmail = onePracticeClient.PrimaryContactEmail;

                // First lookup: a search rooted at the client's own folder URL.
                var clientWithFolders = Utils2015.GetClientsFolderTreeBySearch(SharePointCrud, clientFolderUrl, _clientMatch.ID, clientName, contactEmail, folderConfig);
                if (clientWithFolders != null && clientWithFolders.SubFolders.Count > 0)
                {
                    SetSubFoldersTreeData(clientWithFolders);
                }
                else
                {
                    // Second lookup: search from the parent folder, the URL cut at its last "/",
                    // then keep only entries whose Url contains the client folder URL. For
                    // ".../Clients/E/Example Ltd" the search covers ".../Clients/E" and drops
                    // other clients' folders.
                    clientWithFolders = Utils2015.GetClientsFolderTreeBySearch(SharePointCrud, clientFolderUrl.Substring(0, clientFolderUrl.LastIndexOf("/", StringComparison.Ordinal)), _clientMatch.ID, clientName, contactEmail, folderConfig);
                    if (clientWithFolders != null && clientWithFolders.SubFolders.Count > 0)
                    {
                        clientWithFolders.SubFolders = clientWithFolders.SubFolders
                            .Where(x => x.Url.IndexOf(clientFolderUrl) >= 0)
                            .ToList();
                        SetSubFoldersTreeData(clientWithFolders);
                        
                    }
                    else
                    {
                        // Last lookup: a list query with an empty contact and a fixed
                        // "AlphaNumeric" layout, whatever MppFolderConfig says.
                        clientWithFolders = Utils2015.GetClientsFolderTreeByListQuery(SharePointCrud, clientFolderUrl, _clientMatch.ID, clientName,  "", "AlphaNumeric");
                        if (clientWithFolders != null && clientWithFolders.SubFolders.Count > 0)
                        {
                            SetSubFoldersTreeData(clientWithFolders);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork: hides the spinner, leaves the tree or label that
        /// DoWork chose and enables the toggle again, which the Show branch of the click handler
        /// had disabled.
        /// </summary>
        private void _getSubFoldersWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ImageLoadingSubfolders.Visibility = Visibility.Collapsed;
            // SetSubFoldersTreeData has shown the tree or the label; a failed or empty lookup never
            // reached it, so the label is shown, with the error if there was one.
            if (_clientWithFolders == null) LabelNoSubfolders.Visibility = Visibility.Visible;
            if (e.Error != null) MessageBox.Show(e.Error.Message);
            ButtonShowSubfolders.IsEnabled = true;
        }

        /// <summary>
        /// Set when a tree node is selected, which happens before the mouse-up reaches the border.
        /// BorderSubfolders_MouseLeftButtonUp uses it to tell a click on a node from a click on
        /// empty space.
        /// </summary>
        private bool _treeNodeClicked;
        /// <summary>
        /// A selected node becomes the upload folder, and its URL's path part, decoded with
        /// UrlKeyValueDecode, is shown as the destination. Rebinding ItemsSource raises this with
        /// null, which clears the selection.
        /// </summary>
        private void TreeViewSubfolders_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            _treeNodeClicked = true;
            var item = e.NewValue as ClientSubFolder;
            if (item != null)
            {
                _selectedSubFolder = item;
                var uri = new Uri(_selectedSubFolder.Url);
                LabelWillSaveToForReal.Text = HttpUtility.UrlKeyValueDecode(uri.LocalPath);
                LabelWillSaveToForReal.ToolTip = HttpUtility.UrlKeyValueDecode(uri.LocalPath);
            }
            else
            {
                _selectedSubFolder = null;
            }
        }

        /// <summary>
        /// A click on empty space in the border, not on a node, clears the subfolder choice. The
        /// tree is rebound because TreeView has no settable SelectedItem, and the destination goes
        /// back to the client root. The flag is reset after every click.
        /// </summary>
        private void BorderSubfolders_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_clientWithFolders == null) return;

            if (!_treeNodeClicked)
            {
                _selectedSubFolder = null;
                TreeViewSubfolders.ItemsSource = null;
                TreeViewSubfolders.ItemsSource = _clientWithFolders.SubFolders;
                SetWillSaveToText(_clientMatch);
            }

            _treeNodeClicked = false;
        }

        /// <summary>
        /// Rebuilds the inputs from scratch on each load. The Yes/No label reflects
        /// ApplyGlobalMetadata, and each control gets the Field's type, schema, internal name,
        /// title and default, named "MetaControl_" plus the internal name.
        /// </summary>
        private void LoadMetadataControls()
        {
            WrapPanelMetadataControls.Children.Clear();
            if (MetadataColumns == null) MetadataColumns = new List<Field>();

            if (AppSettingsF.ApplyGlobalMetadata)
            {
                LabelGlobalMetadataActive.Content = "Yes";
            }
            else
            {
                LabelGlobalMetadataActive.Content = "No";
            }
            foreach (var scanField in MetadataColumns)
            {
                var metadataControl = new MetadataControl(scanField.TypeAsString, scanField.SchemaXml, scanField.InternalName,
                    scanField.Title, scanField.DefaultValue)
                {
                    Name = "MetaControl_" + scanField.InternalName,
                    Visibility = Visibility.Visible
                };
                if (AppSettingsF.ApplyGlobalMetadata)
                {
                    SetGlobalMetadata(metadataControl, scanField.InternalName);
                }
                WrapPanelMetadataControls.Children.Add(metadataControl);
            }
        }

        /// <summary>
        /// GlobalMetadata is a "|"-separated list of name~value entries, and the first entry that
        /// contains the internal name anywhere wins. With "Dept~Tax|Code~A1", "Code" gets "A1". A
        /// shorter name such as "Dept" would also match an earlier "DeptCode~X" entry, and an entry
        /// with no "~" hands over the whole entry as the value.
        /// </summary>
        private void SetGlobalMetadata(MetadataControl ctrl, string internalName)
        {
            if (!string.IsNullOrEmpty(AppSettingsF.GlobalMetadata))
            {
                var globalMetadataArr = AppSettingsF.GlobalMetadata.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                var matchingItem = globalMetadataArr.FirstOrDefault(x => x.Contains(internalName));
                if (matchingItem != null)
                {
                    var val = matchingItem.Substring(matchingItem.IndexOf("~", StringComparison.Ordinal) + 1);
                    ctrl.SetMyValue(val);
                }
            }
        }

        private BackgroundWorker _deleteFileWorker;
        /// <summary>
        /// The delete runs on a worker so that the recycle-bin move does not block the UI; the
        /// completed handler does nothing.
        /// </summary>
        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            // must close any open files otherwise deletion doesn't work
            ClosePreviewFile();

            _deleteFileWorker = new BackgroundWorker();
            _deleteFileWorker.DoWork += _deleteFileWorker_DoWork;
            _deleteFileWorker.RunWorkerCompleted += _deleteFileWorker_RunWorkerCompleted;
            _deleteFileWorker.RunWorkerAsync();
        }

        /// <summary>
        /// The branch is chosen by MultiSelectedItems, but the files come from
        /// MultiSelectedWindows. The window list is copied first so that the loop walks a snapshot
        /// even if a delete-event handler changes the shared list. Only the single-file branch also
        /// raises upload-started, with _newlyUploadedFileName, which is null unless an upload
        /// already ran.
        /// </summary>
        private void _deleteFileWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (MultiSelectedItems != null && MultiSelectedItems.Any())
            {
                var selectedWindows = new List<ManualPreviewWindowF>();
                selectedWindows.AddRange(MultiSelectedWindows);
                foreach (var selectedWindow in selectedWindows)
                {
                    DeleteThisDocument(selectedWindow.TheDocumentPath);
                    ManualModeDocDeleteDocumentEvent?.Invoke(this,
                                new ManualModeDocDoNotProcessEventArgs(selectedWindow.TheDocument));
                }
            }
            else
            {
                ManualModeDocUploadStartedEvent?.Invoke(this, new ManualModeDocUploadedStartedEventArgs(TheDocument, _newlyUploadedFileName));
                DeleteThisDocument(TheDocumentPath);
                ManualModeDocDeleteDocumentEvent?.Invoke(this, new ManualModeDocDoNotProcessEventArgs(TheDocument));
            }
        }

        private void _deleteFileWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on the worker thread; both UI calls marshal through the Dispatcher, and FreezeUi
        /// waits for the UI thread. A file that is already gone is skipped without error, but the
        /// activity is still logged.
        /// </summary>
        private void DeleteThisDocument(string path)
        {
            UpdateProcessingNonAsync("", false);
            FreezeUi(true);

            FileInfo myFile = new FileInfo(path);
            if (myFile.Exists)
            {
                // The VisualBasic FileSystem call moves the file to the Recycle Bin instead of
                // deleting it outright, and shows a dialog only if the move fails.
                FileSystem.DeleteFile(myFile.FullName,
                   UIOption.OnlyErrorDialogs,
                   RecycleOption.SendToRecycleBin);
            }
            Utils2015.LogAppActivity("Scans", Application.Current.Properties["Version"].ToString(), AppSettingsF.MFAUser, AppSettingsF.SharePointAddress, GetIpAddress()?.ToString(), "Manual process for scan: " + _newlyUploadedFileName + " - scan deleted (not processed). ", "SharePoint", AppSettingsF.Skin, "");
        }

        /// <summary>
        /// This control does nothing to the file itself; the host reacts to the Started event
        /// (raised on the worker thread) and the Completed event (raised on the UI thread).
        /// </summary>
        private void ButtonProcessLater_Click(object sender, RoutedEventArgs e)
        {
            ClosePreviewFile();
            // In batch mode every selected scan is put off, as the button's caption says.
            _laterDocs = MultiSelectedItems != null && MultiSelectedItems.Any() ? MultiSelectedItems.ToList() : new List<FileInfo> { TheDocument };
            _backgroundWorkerDoNotProcess = new BackgroundWorker();
            _backgroundWorkerDoNotProcess.DoWork += _backgroundWorkerDoNotProcess_DoWork;
            _backgroundWorkerDoNotProcess.RunWorkerCompleted += _backgroundWorkerDoNotProcess_RunWorkerCompleted;
            _backgroundWorkerDoNotProcess.RunWorkerAsync();
        }

        private BackgroundWorker _backgroundWorkerDoNotProcess;
        private List<FileInfo> _laterDocs;
        private void _backgroundWorkerDoNotProcess_DoWork(object sender, DoWorkEventArgs e)
        {
            // throw event and call to ManualScanProcess
            foreach (var doc in _laterDocs)
                ManualModeDocDoNotProcessStartedEvent?.Invoke(this, new ManualModeDocDoNotProcessEventArgs(doc));
        }

        private void _backgroundWorkerDoNotProcess_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // call to handle subsequent documents
            foreach (var doc in _laterDocs)
                ManualModeDocDoNotProcessCompletedEvent?.Invoke(this,
                    new ManualModeDocDoNotProcessEventArgs(doc));
        }

        private delegate void ShowSubFoldersButtonCallback();
        /// <summary>
        /// Marshals synchronously with Invoke. It always clears the subfolder choice, and it shows
        /// the toggle labelled "Show Subfolders" only while the autocomplete box has a client;
        /// otherwise the toggle is Hidden, so the layout keeps its space.
        /// </summary>
        private void ShowSubFoldersButton()
        {
            if (!LabelNoSubfolders.Dispatcher.CheckAccess())
            {
                ShowSubFoldersButtonCallback callback = ShowSubFoldersButton;
                Dispatcher.Invoke(callback, new object[] { });

            }
            else
            {
                _selectedSubFolder = null;
                var client = AutoBoxClients.SelectedClient;
                if (client != null)
                {
                    ButtonShowSubfolders.Visibility = Visibility.Visible;
                    if (ButtonShowSubfolders.Content.ToString() == "Hide Subfolders")
                    {
                        ButtonShowSubfolders.Content = "Show Subfolders";
                    }
                    else
                    {
                        ButtonShowSubfolders.Content = "Show Subfolders";
                    }
                }
                else
                {
                    ButtonShowSubfolders.Visibility = Visibility.Hidden;
                }
            }
        }

        private delegate void ShowSubfoldersCallback(bool show);
        /// <summary>
        /// Marshals synchronously. Either direction clears the subfolder choice and the
        /// no-subfolders label. Because the toggle reads its own Content, the text set here is the
        /// state the next click acts on.
        /// </summary>
        private void ShowSubfolders(bool show)
        {
            if (!LabelNoSubfolders.Dispatcher.CheckAccess())
            {
                ShowSubfoldersCallback callback = ShowSubfolders;
                Dispatcher.Invoke(callback, new object[] { show });

            }
            else
            {
                _selectedSubFolder = null;
                _clientWithFolders = null;
                LabelNoSubfolders.Visibility = Visibility.Collapsed;
                if (show)
                {
                    ButtonShowSubfolders.Content = "Hide Subfolders";
                    RetrieveSubfolders();
                }
                else
                {
                    ButtonShowSubfolders.Content = "Show Subfolders";
                    TreeViewSubfolders.ItemsSource = null;
                    TreeViewSubfolders.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Setting _clientMatch to null is what makes DoWork choose UploadDropOffLibraryDocument.
        /// The preview is closed first so the file can be read. In batch mode each peer window is
        /// saved this way.
        /// </summary>
        private async void ButtonSaveToDropOff_Click(object sender, RoutedEventArgs e)
        {
            if (MultiSelectedItems != null && MultiSelectedItems.Any())
            {
                foreach (ManualPreviewWindowF window in MultiSelectedWindows.ToList())
                {
                    window.ClosePreviewFile();
                    window._clientMatch = null;
                    await window.SaveThisDocument();
                }
                return;
            }
            ClosePreviewFile();
            _clientMatch = null;
            await SaveThisDocument();
        }

        /// <summary>
        /// In batch mode each peer window is offered this window's selected client, which
        /// SetSelectedClient applies only if that window has none, and then each window's
        /// ProcessSaveClick is awaited in turn.
        /// </summary>
        public async void ButtonSaveToClient_Click(object sender, RoutedEventArgs e)
        {
            if (MultiSelectedItems != null && MultiSelectedItems.Any())
            {
                foreach (ManualPreviewWindowF window in MultiSelectedWindows.ToList())
                {
                    window.SetSelectedClient(GetSelectedClient());
                    window.MetadataFrom = this;
                    await window.ProcessSaveClick();
                    window.MetadataFrom = null;
                }
            }
            else
            {
                await ProcessSaveClick();
            }
        }

        /// <summary>
        /// A window that already has its own client keeps it. Otherwise both the box and
        /// _clientMatch are set, because the upload route reads _clientMatch, not the box.
        /// </summary>
        private void SetSelectedClient(Client selectedClient)
        {
            if (AutoBoxClients.SelectedClient == null)
            {
                AutoBoxClients.SetSelectedClient(selectedClient);
                _clientMatch = selectedClient;
            }
        }

        /// <summary>
        /// The check reads the autocomplete selection through the Dispatcher, while
        /// SaveThisDocument routes on _clientMatch; the two are normally kept in step by
        /// AutoBoxClients_ClientSelectedHandlerEvent. With no client, a red prompt appears and the
        /// details panel opens instead of saving.
        /// </summary>
        public async Task ProcessSaveClick()
        {
            // must close any open files otherwise documents won't be saved
            ClosePreviewFile();
            await UpdateProcessingOnSave("", false);
            if (GetSelectedClient() != null)
            {
                await SaveThisDocument();
            }
            else
            {
                await UpdateProcessingOnSave("Please select a client target.", true);
                ShowSave(true);
            }
        }

        private void ButtonEditDocumentDetails_Click(object sender, RoutedEventArgs e)
        {
            ShowSave(true);
        }

        private void ButtonAddMetadata_Click(object sender, RoutedEventArgs e)
        {
            ShowMetadata(true);
        }

        /// <summary>
        /// Exceptions thrown while the panel is set up are shown in LabelProcessedMessage instead
        /// of escaping the click.
        /// </summary>
        private void ButtonPreviewDocument_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ShowPreview(true);
            }
            catch (Exception ex)
            {
                SetRealLabel(LabelProcessedMessage, ex.Message, Colors.Red, Colors.White);
            }

        }

        private void ButtonDocumentSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ShowSummary(true);
            }
            catch (Exception ex)
            {
                SetRealLabel(LabelProcessedMessage, ex.Message, Colors.Red, Colors.White);
            }
        }

        /// <summary>
        /// The host sets TheDocument; ProcessDocument copies its FullName and Name into
        /// TheDocumentPath and TheDocumentName. The host must set TheDocumentPath as well, because
        /// the existence check runs before that copy.
        /// </summary>
        public FileInfo TheDocument { get; set; }
        public FileInfo TheDocumentToSave { get; set; }
        public string TheDocumentPath { get; set; }
        public string TheDocumentName { get; set; }

        /// <summary>
        /// Mirrors the file-name box. Uploads use it whenever it differs from TheDocumentName,
        /// which is true as soon as the box shows a suggested name, since programmatic text changes
        /// raise TextChanged too.
        /// </summary>
        public string TheDocumentNameNew { get; set; }

        /// <summary>
        /// Extension taken from TheDocumentName when the control loads, with its leading dot; it is
        /// appended when a name has none.
        /// </summary>
        public string TheFileExtension { get; set; }

        public bool IsPreload { get; set; }

        /// <summary>
        /// True only when the setting is exactly "True"; any other text, including "true", gives
        /// false.
        /// </summary>
        public bool AllowAmpersandsBool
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

        #endregion

        #region Set-up
        /// <summary>
        /// One panel at a time: CloseAllGrids runs first. PDFs load in the WebBrowser, whose Source
        /// is set once and kept until ClosePreviewFile nulls it. Other types go to
        /// DocoBrowserPreview with the progress bar shown until its load-finished event.
        /// </summary>
        private async void ShowPreview(bool show)
        {
            await CloseAllGrids();
            if (show)
            {

                GridPreview.Visibility = Visibility.Visible;
                ButtonPreviewDocument.Style = (Style)FindResource("PreviewButtonSelectedStyle");
                var ext = Path.GetExtension(TheDocumentPath)?.ToLower();
                if (ext == ".pdf")
                {
                    WebBrowserPreview.Visibility = Visibility.Visible;
                    DocoBrowserPreview.Visibility = Visibility.Hidden;
                    if (WebBrowserPreview.Source == null)
                    {
                        WebBrowserPreview.Source = new Uri(TheDocumentPath);
                    }
                }
                else {
                    ShowGrid(GridShowProcessing, true);
                    WebBrowserPreview.Visibility = Visibility.Hidden;
                    DocoBrowserPreview.Visibility = Visibility.Visible;
                    DocoBrowserPreview.LoadDocument(TheDocumentPath);
                }
            }
            else
            {
                GridPreview.Visibility = Visibility.Collapsed;
                ButtonPreviewDocument.Style = (Style)FindResource("PreviewButtonStyle");
            }
        }

        /// <summary>
        /// Hides the progress bar that ShowPreview showed for a non-PDF load.
        /// </summary>
        private void DocoBrowserPreview_LoadFinishedHandlerEvent(object sender, object e)
        {
            ShowGrid(GridShowProcessing, false);
        }

        private async void ShowSummary(bool show)
        {
            await CloseAllGrids();
            if (show)
            {
                GridSummary.Visibility = Visibility.Visible;
                ButtonDocumentSummary.Style = (Style)FindResource("PreviewButtonSelectedStyle");
            }
            else
            {
                GridSummary.Visibility = Visibility.Collapsed;
                ButtonDocumentSummary.Style = (Style)FindResource("PreviewButtonStyle");
            }
        }

        /// <summary>
        /// Uses the Dispatcher-aware ShowGrid and SetButtonStyle because
        /// SetClientMatchAfterProcessing calls this from the processing worker, where code after
        /// the await can run on a pool thread.
        /// </summary>
        private async void ShowSave(bool show)
        {
            try
            {
                await CloseAllGrids();
                if (show)
                {
                    ShowGrid(GridSave, true);
                    SetButtonStyle(ButtonEditDocumentDetails, (Style)FindResource("PreviewButtonSelectedStyle"));
                }
                else
                {
                    ShowGrid(GridSave, false);
                    SetButtonStyle(ButtonEditDocumentDetails, (Style)FindResource("PreviewButtonStyle"));
                }
            }
            catch (Exception exc)
            {
                SetRealLabel(LabelProcessedMessage, exc.Message, Colors.Red, Colors.White);
            }
        }

        private async void ShowMetadata(bool show)
        {
            try
            {
                await CloseAllGrids();
                if (show)
                {
                    GridAddMetadata.Visibility = Visibility.Visible;
                    ButtonAddMetadata.Style = (Style)FindResource("PreviewButtonSelectedStyle");
                }
                else
                {
                    GridAddMetadata.Visibility = Visibility.Collapsed;
                    ButtonAddMetadata.Style = (Style)FindResource("PreviewButtonStyle");
                }
            }
            catch (Exception exc)
            {
                SetRealLabel(LabelProcessedMessage, exc.Message, Colors.Red, Colors.White);
            }
        }

        /// <summary>
        /// Same sequence as the autocomplete handler: clear the subfolder choice, collapse the
        /// tree, take the chosen client, refresh the summary and re-evaluate the toggle. A
        /// non-Client or null selection sets _clientMatch to null, which shows the drop-off
        /// destination with empty match text.
        /// </summary>
        private void ComboBoxPossibleMatchesOnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _selectedSubFolder = null;
            Client selectedClient = ComboBoxPossibleMatches.SelectedItem as Client;
            ButtonShowSubfolders.IsEnabled = true;
            ShowSubfolders(false);
            _clientMatch = selectedClient;
            SetClientMatchAfterProcessing();
            ShowSubFoldersButton();
            TreeViewSubfolders.ItemsSource = null;
            TreeViewSubfolders.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Turns the displayed destination into a URL and opens it with Process.Start, which on
        /// .NET Framework hands it to the default browser. Any text other than the drop-off
        /// destination ("Scans DropOff Folder" with the catch-all folder, else "DropOff Library")
        /// is treated as a server-relative path and joined to the scheme and host of
        /// SharePointAddress.
        /// </summary>
        public void ButtonOpenTargetLocation_Click(object sender, RoutedEventArgs e)
        {
            var url = "";
            var baseUrl = new Uri(AppSettingsF.SharePointAddress).GetLeftPart(UriPartial.Authority);
            if (AppSettingsF.RequiresCatchAllFolder)
            {
                if (LabelWillSaveToForReal.Text == "Scans DropOff Folder")
                {
                    url = AppSettingsF.SharePointAddress + "/Documents/ScansDropOff";
                }
                else
                {
                    url = baseUrl + LabelWillSaveToForReal.Text;
                }
            }
            else
            {
                if (LabelWillSaveToForReal.Text == "DropOff Library")
                {
                    url = AppSettingsF.SharePointAddress + "/DropOffLibrary";
                }
                else
                {
                    url = baseUrl + LabelWillSaveToForReal.Text;
                }
            }

            Process.Start(url);
        }

        /// <summary>
        /// Programmatic writes by SetTextBoxSampleFileName also land here, so TheDocumentNameNew
        /// always equals what the box shows.
        /// </summary>
        private void TextSampleFileName_TextChanged(object sender, TextChangedEventArgs e)
        {
            TheDocumentNameNew = TextSampleFileName.Text;
        }

        private void TextSampleFileName_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TextSampleFileName.SelectAll();
        }


        /// <summary>
        /// Runs when the user picks a client in the autocomplete box. The chosen client becomes
        /// _clientMatch, the summary and destination are rebuilt, and any loaded tree is discarded
        /// because it belonged to the previous client.
        /// </summary>
        private void AutoBoxClients_ClientSelectedHandlerEvent(object sender, object e)
        {
            _selectedSubFolder = null;
            Client selectedClient = AutoBoxClients.SelectedClient;
            ButtonShowSubfolders.IsEnabled = true;
            ShowSubfolders(false);
            _clientMatch = selectedClient;
            SetClientMatchAfterProcessing();
            ShowSubFoldersButton();
            TreeViewSubfolders.ItemsSource = null;
            TreeViewSubfolders.Visibility = Visibility.Hidden;
        }

        #endregion

        #region Processing
        /// <summary>
        /// TheDocument must be non-null here. The result arrives through the worker's DoWork, which
        /// updates the panels itself, and RunWorkerCompleted.
        /// </summary>
        public void ProcessDocument()
        {
            UpdateProcessingNonAsync("Processing " + TheDocument.Name, false);

            _processWorker = new BackgroundWorker();
            _processWorker.DoWork += _processWorker_DoWork;
            _processWorker.RunWorkerCompleted += _processWorker_RunWorkerCompleted;
            _processWorker.RunWorkerAsync();
            _processWorker.WorkerSupportsCancellation = true;
        }

        private delegate Task SetProgressLabelCallback(string text, bool isError);
        public delegate bool MyDelegate();

        /// <summary>
        /// Runs on a worker thread, so all UI writes go through the marshalling helpers. A missing
        /// file raises upload-started with "File does not exist" in the name slot, and nothing else
        /// is done.
        /// </summary>
        private void _processWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var documentExists = File.Exists(TheDocumentPath);
            if (!documentExists)
            {
                //file doesn't exist, maybe it was deleted
                ManualModeDocUploadStartedEvent?.Invoke(this, new ManualModeDocUploadedStartedEventArgs(TheDocument, "File does not exist"));
            }
            else
            {
                SetRealLabel(LabelProcessedMessage, "", Colors.Transparent, Colors.White);
                TheDocumentPath = TheDocument.FullName;
                TheDocumentName = TheDocument.Name;
                var ext = Path.GetExtension(TheDocumentPath).ToLower();

                SetTextBlock(LabelDocPreviewing, TheDocument.Name);
                // Integer division gives whole KB rounded down: 1536 bytes shows "1KB", and
                // anything under 1024 bytes shows "0KB".
                SetTextBlock(LabelSize, (TheDocument.Length / 1024).ToString() + "KB");

                try
                {
                    // A failed extraction is treated like an empty result.
                    _theScanText = LocalUtilsF.ExtractText(TheDocument.FullName).Trim();
                }
                catch (Exception ex)
                {
                    _theScanText = null;
                }

                // Empty text ends processing. Office and CSV files and PDFs get an error message
                // and open the save panel with the drop-off destination. Other extensions, such as
                // images, return without SetClientMatchAfterProcessing, so the progress bar stays
                // and no panel opens.
                if (string.IsNullOrEmpty(_theScanText))
                {
                    if (ext == ".docx" || ext == ".docm" || ext == ".xlsx" || ext == ".xlsm" || ext == ".csv")
                    {
                        _isNonOcrReadable = true;
                        // Might just be doc open
                        SetClientMatchAfterProcessing("Document is open or could be corrupt.", true);
                    }

                    if (ext == ".pdf")
                    {
                        _isNonOcrReadable = true;
                        SetClientMatchAfterProcessing("PDF is not OCR readable or is corrupt.", true);
                    }

                    return;
                }
                
                // "Client Name" stays as the match field when the header search is skipped or
                // finds nothing, because the later matchers report only the matched text.
                var matchedText = "";
                var fileMatchedOnField = "Client Name";
                var possibleClients = new List<Client>();
                // The header-word search runs only when SearchHeaderWordsCount is positive; it
                // returns the client and reports, through out parameters, the matched text, the
                // field and a list of candidates.
                if (AppSettingsF.SearchHeaderWordsCount > 0) {
                    _clientMatch = LocalUtilsF.FindClientMatchOnFirstWordsInDoc(Convert.ToInt32(AppSettingsF.SearchHeaderWordsCount), _theScanText, MyHostFrame.Clients, MyHostFrame.ClientsListExcluded, AllowAmpersands, out matchedText, out fileMatchedOnField, out possibleClients);
                }
                // Candidates fill the possible-matches combo even when a single client was also
                // chosen.
                if (possibleClients.Count > 0) {
                    SetComboBoxItemSource(ComboBoxPossibleMatches, possibleClients);
                }
                // Fallback order: FindClientMatchByNameOnlyNoOptions first, then
                // FindClientMatchByNameOnly, each only if the previous one found no client.
                if (_clientMatch == null)
                {
                    _clientMatch = LocalUtilsF.FindClientMatchByNameOnlyNoOptions(_theScanText, MyHostFrame.Clients, MyHostFrame.ClientsListExcluded, AllowAmpersands, out matchedText);
                    if (_clientMatch == null)
                    {
                        _clientMatch = LocalUtilsF.FindClientMatchByNameOnly(_theScanText, MyHostFrame.Clients, MyHostFrame.ClientsListExcluded, AllowAmpersands, out matchedText);
                    }
                }
                if (_clientMatch != null)
                {
                    _fileMatchedOnField = fileMatchedOnField;
                    _fileMatchedOnValue = matchedText;
                    SetClientMatchAfterProcessing();
                } else {
                    // The last matcher writes the match field and value straight into the fields.
                    // The "No match" text is shown only if it also returns null, because a
                    // non-null _clientMatch takes the other branch of
                    // SetClientMatchAfterProcessing.
                    _clientMatch = LocalUtilsF.FindClientMatch(out _fileMatchedOnField, out _fileMatchedOnValue, _theScanText, MyHostFrame.Clients, MyHostFrame.ClientsListExcluded, AllowAmpersands);
                    SetClientMatchAfterProcessing("No match");
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. With a client, the toggle is shown and any previous tree is
        /// hidden until the user asks for subfolders.
        /// </summary>
        private void _processWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_clientMatch != null)
            {
                ShowSubFoldersButton();
                TreeViewSubfolders.ItemsSource = null;
                TreeViewSubfolders.Visibility = Visibility.Hidden;
            }
        }

        public void Connect(int connectionId, object target)
        {
        }

        /// <summary>
        /// Called both from the processing worker and from UI handlers. One Replace pass turns each
        /// pair of spaces into one, so "A  B" becomes "A B" and three spaces become two. With no
        /// client, the labels show noMatch (red when error is set) and the destination is the
        /// drop-off folder or library. The save panel then opens, the progress bar hides and the
        /// status text clears.
        /// </summary>
        private async void SetClientMatchAfterProcessing(string noMatch = "", bool error = false)
        {
            if (_clientMatch != null)
            {
                _clientMatch.Name = _clientMatch.Name.Replace("  ", " ");
                UpdateMatchTable(_clientMatch, _fileMatchedOnField, _fileMatchedOnValue, _theScanText);
            }
            else
            {
                SetRealLabel(LabelProcessedMessage, noMatch, error ? Colors.Red : Colors.Transparent, Colors.White);
                SetTextBlock(LabelClientMatched, noMatch);
                SetTextBlock(LabelClientMatchedOn, noMatch);
                if (AppSettingsF.RequiresCatchAllFolder)
                {
                    SetTextBlock(LabelWillSaveTo, "Scans DropOff Folder");
                    SetTextBlock(LabelWillSaveToForReal, "Scans DropOff Folder");
                }
                else
                {
                    SetTextBlock(LabelWillSaveTo, "DropOff Library");
                    SetTextBlock(LabelWillSaveToForReal, "DropOff Library");
                }
                SetTextBlock(LabelWillBeNamed, TheDocumentName);
                SetTextBoxSampleFileName(TextSampleFileName, TheDocumentName);
            }
            ShowSave(true);
            ShowGrid(GridShowProcessing, false);
            await UpdateProcessing("", false);
        }


        /// <summary>
        /// The box selection is set only when the host list has a client whose Name is exactly
        /// equal, so a name changed by the double-space collapse is not selected there. The summary
        /// shows field and value joined by " - ", for example "Client Name - Example Ltd".
        /// </summary>
        private void UpdateMatchTable(Client clientMatch, String fileMatchedOnField, String fileMatchedOnValue, String pdfText)
        {
            int index = MyHostFrame.Clients.FindIndex(x => x.Name == clientMatch.Name);
            if (index >= 0)
            {
                AutoBoxClients.SetSelectedClient(clientMatch);
            }

            SetTextBlock(LabelClientMatched, clientMatch.Name);
            SetTextBlock(LabelClientMatchedOn, fileMatchedOnField + " - " + fileMatchedOnValue);
            SetWillSaveToText(clientMatch);
        }

        /// <summary>
        /// The letter folder comes from _clientMatch.Name and the client folder from the parameter;
        /// every caller passes _clientMatch. "alphanumeric" gives web path +
        /// /Documents/Clients/&lt;first letter upper-cased&gt;/&lt;name&gt;, with a leading digit
        /// mapped to "0-9", so "3D Co" goes under ".../Clients/0-9/3D Co". Other layouts give web
        /// path + /Documents/Clients/&lt;name&gt;, where the upload puts it. Web.ServerRelativeUrl
        /// must already be loaded in ClientContext, since no query runs here.
        /// </summary>
        private void SetWillSaveToText(Client clientMatch)
        {
            var url = "";

            if (AppSettingsF.MppFolderConfig.ToLower() == "alphanumeric")
            {
                var baseUrl = ClientContext.Web.ServerRelativeUrl + "/" + "Documents" + "/" + "Clients";
                var clientsSubFolder = _clientMatch.Name[0].ToString(CultureInfo.InvariantCulture).ToUpper();
                if (Utils2013.IsNumeric(clientsSubFolder))
                {
                    clientsSubFolder = "0-9";
                }

                url = baseUrl + "/" + clientsSubFolder + "/" + clientMatch.Name;
            }
            else
            {
                var baseUrl = ClientContext.Web.ServerRelativeUrl + "/" + "Documents" + "/" + "Clients";
                url = baseUrl + "/" + clientMatch.Name;
            }

            // The suggested name goes to the summary label and to the edit box; the box's
            // TextChanged then copies it into TheDocumentNameNew.
            var newDocName = LocalUtilsF.RenameFileWithOptions(TheDocumentName, _theScanText, clientMatch.Name, AllowAmpersands);
            SetTextBlock(LabelWillBeNamed, newDocName);
            SetTextBoxSampleFileName(TextSampleFileName, newDocName);

            SetTextBlock(LabelWillSaveTo, url);
            SetTextBlock(LabelWillSaveToForReal, url);
        }

        /// <summary>
        /// Called on the UI thread from the button handlers. It freezes the whole control, gives up
        /// early (and unfreezes) when the file has gone, releases a preview lock, gathers the
        /// metadata, then awaits the upload. Only non-empty metadata values are kept.
        /// </summary>
        private async Task SaveThisDocument()
        {
            UpdateProcessingNonAsync("", false);
            FreezeUi(true);
            var documentExists = File.Exists(TheDocumentPath);
            if (!documentExists)
            {
                // file no longer exists - it might have been deleted
                ManualModeDocUploadStartedEvent?.Invoke(this,
                            new ManualModeDocUploadedStartedEventArgs(TheDocument,
                                "File does not exist"));
                FreezeUi(false);
                return;
            }
            // The in-use test needs exclusive read-write access, so a preview still holding the
            // file counts as in use.
            var fileOpen = IsFileinUse(new FileInfo(TheDocumentPath));
            if (fileOpen)
            {
                // must close any open files otherwise saving to SharePoint fails
                ClosePreviewFile();
            }

            //save any manually added metadata
            ColumnsToUpdate = new Dictionary<string, string>();
            if ((MetadataFrom ?? this).WrapPanelMetadataControls.Children.Count > 0)
            {
                foreach (var metacontrol in (MetadataFrom ?? this).WrapPanelMetadataControls.Children)
                {
                    try
                    {
                        var ctrl = metacontrol as MetadataControl;
                        if (ctrl != null)
                        {
                            var val = ctrl.MyValue;
                            // Add throws on a second control with the same internal name; the
                            // catch skips that control and keeps the first value.
                            if (!string.IsNullOrEmpty(val)) ColumnsToUpdate.Add(ctrl.InternalName, ctrl.MyValue);
                        }
                    }
                    catch (Exception exception)
                    {
                        //skip it
                    }
                }
            }

            await DoWork();
        }

        private bool _success = false;

        /// <summary>
        /// The first task's result is stored in _success and read by the second task, which the
        /// awaits order one after the other. Both tasks run on pool threads, so the upload and
        /// completion events are raised there. An error stored by an earlier save is cleared first.
        /// </summary>
        public async Task DoWork()
        {
            _passTheErrorMessage = null;
            await Task.Run(() => _success = _clientMatch == null ? UploadDropOffLibraryDocument() : UploadDocumentToSharePoint());
            await Task.Run(() => CompleteUploadProcess(_success));
        }


        /// <summary>
        /// Name choice: the renaming rules give a suggestion, and TheFileExtension (lower-cased) is
        /// added if it has none. The box text is used instead when it differs from TheDocumentName.
        /// The result is formatted for SharePoint, and the extension is added again if formatting
        /// removed it. For "scan1.pdf" renamed to "Invoice" in the box, the upload name is
        /// "Invoice.pdf".
        /// </summary>
        private bool UploadDocumentToSharePoint()
        {
            bool success = false;

            try
            {
                var uploadLocation = "";
                var suggestedFileName = LocalUtilsF.RenameFileWithOptions(TheDocumentName, _theScanText, _clientMatch.Name, AllowAmpersands);
                var renamedExtension = Path.GetExtension(suggestedFileName);
                if (renamedExtension == "")
                {
                    suggestedFileName += TheFileExtension.ToLower();
                }

                // suggestedExtension comes from the suggested name, not the final one, and is
                // reused when a timestamp is inserted.
                var suggestedExtension = Path.GetExtension(suggestedFileName);
                suggestedExtension = suggestedExtension?.ToLower();
                if (TheDocumentNameNew != TheDocumentName)
                {
                    _newlyUploadedFileName = TheDocumentNameNew;
                }
                else
                {
                    _newlyUploadedFileName = suggestedFileName;
                }
                _newlyUploadedFileName = Utils.FormatForSharePoint(_newlyUploadedFileName, AllowAmpersands);
                var uploadExtension = Path.GetExtension(_newlyUploadedFileName);
                uploadExtension = uploadExtension?.ToLower();
                if (uploadExtension == "")
                {
                    _newlyUploadedFileName += TheFileExtension.ToLower();
                }

                // Raised with the final name before the existence check, so a later timestamp
                // rename is not reflected in this event.
                ManualModeDocUploadStartedEvent?.Invoke(this, new ManualModeDocUploadedStartedEventArgs(TheDocument, _newlyUploadedFileName));

                if (_selectedSubFolder != null)
                {
                    var newUrl = _selectedSubFolder.ActualUri.LocalPath + "/" + _newlyUploadedFileName;

                    //check if the file exists and rename
                    if (SharePointCrud.FileExists(newUrl))
                    {
                        if (AppSettingsF.UseCustomRenameRule == "False" && AppSettingsF.NeverOverwriteExistingFile == "True")
                        {
                            var fileName = Path.GetFileNameWithoutExtension(_newlyUploadedFileName);
                            _newlyUploadedFileName = fileName + "_" + LocalUtilsF.GetTimeStamp() + suggestedExtension;
                            newUrl = _selectedSubFolder.ActualUri.LocalPath + "/" + _newlyUploadedFileName;
                        }
                    }

                    // FileShare.ReadWrite lets the read succeed while another process still has
                    // the file open for writing.
                    var sourceStream = new FileStream(TheDocumentPath,
                        FileMode.Open,
                        FileAccess.Read,
                        FileShare.ReadWrite);

                    using (sourceStream)
                    {
                        _uploadLocation = newUrl;
                        // The timeout is in milliseconds, about 11.6 days.
                        ClientContext.RequestTimeout = 999999999;
                        // SaveBinaryDirect sends the stream in its own request; it is not batched
                        // with ExecuteQuery.
                        Microsoft.SharePoint.Client.File.SaveBinaryDirect(ClientContext, newUrl, sourceStream, true);
                    }
                    success = true;

                    // The log records the folder path, while _uploadLocation keeps the full file
                    // URL used later for the metadata update.
                    uploadLocation = _selectedSubFolder.ActualUri.LocalPath;
                    var folder = SharePointCrud.GetFolder(uploadLocation);
                    CheckFileIn(ClientContext, folder, _newlyUploadedFileName, _fileMatchedOnField, _fileMatchedOnValue);

                }
                else
                {
                    var folders = ClientContext.Web.Folders;
                    ClientContext.Load(folders);
                    Folder clientsFolder = null;

                    // Layout rule matching SetWillSaveToText: letter folder under
                    // Documents/Clients, with digits going to "0-9". A direct URL lookup is tried
                    // first, then the lookup by folder name.
                    if (AppSettingsF.MppFolderConfig.ToLower() == "alphanumeric")
                    {
                        var baseUrl = ClientContext.Web.ServerRelativeUrl + "/" + "Documents" + "/" + "Clients";
                        var clientsSubFolder = _clientMatch.Name[0].ToString(CultureInfo.InvariantCulture).ToUpper();
                        if (Utils2013.IsNumeric(clientsSubFolder))
                        {
                            clientsSubFolder = "0-9";
                        }

                        clientsFolder = Utils2013.GetSharePointFolderByServerRelativeUrl(ClientContext, baseUrl + "/" + clientsSubFolder);
                        if (clientsFolder == null)
                        {
                            clientsFolder = SollaRo.SharePoint.Api.Utilities2013.GetSharePointFolderByFolderName(ClientContext, "Documents", clientsSubFolder, baseUrl, true, AllowAmpersands);
                        }
                    }
                    else
                    {
                        // Documents/Clients, as the automatic upload finds it, when the host gave none.
                        clientsFolder = ClientsFolder ?? Utils.GetSharePointFolder(ClientContext, Utils.GetSharePointFolder(ClientContext, folders, "Documents").Folders, "Clients");
                    }
                    // When no clients folder or client folder is obtained, nothing is uploaded and
                    // success stays false.
                    if (clientsFolder != null)
                    {
                        var folder = Utils.CreateSharePointFolderWithResourcePath(ClientContext, clientsFolder, _clientMatch.Name, AllowAmpersands);
                        if (folder != null)
                        {
                            var url = folder.ServerRelativeUrl + "/" + _newlyUploadedFileName;
                            uploadLocation = url;

                            //check if the file exists and rename
                            if (SharePointCrud.FileExists(url))
                            {
                                if (AppSettingsF.UseCustomRenameRule == "False" && AppSettingsF.NeverOverwriteExistingFile == "True")
                                {
                                    var fileName = Path.GetFileNameWithoutExtension(_newlyUploadedFileName);
                                    _newlyUploadedFileName = fileName + "_" + LocalUtilsF.GetTimeStamp() + suggestedExtension;
                                }
                            }

                            var sourceStream = new FileStream(TheDocumentPath,
                                FileMode.Open,
                                FileAccess.Read,
                                FileShare.ReadWrite);

                            using (sourceStream)
                            {
                                url = folder.ServerRelativeUrl + "/" + _newlyUploadedFileName;
                                _uploadLocation = url;
                                ClientContext.RequestTimeout = 999999999;
                                Microsoft.SharePoint.Client.File.SaveBinaryDirect(ClientContext, url, sourceStream, true);
                            }
                            success = true;

                            // The check-in result is not used for success; its outcome reaches the
                            // host only through _uploadMessage.
                            CheckFileIn(ClientContext, folder, _newlyUploadedFileName, _fileMatchedOnField, _fileMatchedOnValue);
                        }
                    }
                }

                Utils2015.LogAppActivity("Scans", Application.Current.Properties["Version"].ToString(), AppSettingsF.MFAUser, AppSettingsF.SharePointAddress, GetIpAddress()?.ToString(), "Manual process for scan: " + _newlyUploadedFileName + " for client " + _clientMatch.Name + " to url " + uploadLocation + ". ", "SharePoint", AppSettingsF.Skin, "");

                // Client fields are fetched only when at least one populate setting is "True",
                // using the full client record loaded by ID. Add throws if the user already
                // entered a value for the same column, and the catch then reports that message.
                if ((_clientMatch != null) && ((AppSettingsF.PopulateClientCodeMetadataField == "True") || (AppSettingsF.PopulateClientMetadataField == "True") || (AppSettingsF.PopulateGroupMetadataField == "True") || (AppSettingsF.PopulateManagerMetadataField == "True") || AppSettingsF.PopulatePartnerMetadataField == "True"))
                {
                    var client = Utils2015.GetOnePracticeClient(ClientContext, Convert.ToInt32(_clientMatch.ID));

                    if (AppSettingsF.PopulateClientCodeMetadataField == "True")
                    {
                        ColumnsToUpdate.Add("ClientCode", client.ID);
                    }
                    if (AppSettingsF.PopulateClientMetadataField == "True")
                    {
                        // An empty custom name means the default "Client" column; only
                        // string.Empty counts as empty here.
                        if (AppSettingsF.UseCustomClientMetadataField != string.Empty)
                        {
                            ColumnsToUpdate.Add(AppSettingsF.UseCustomClientMetadataField, client.Name);
                        }
                        else
                        {
                            ColumnsToUpdate.Add("Client", client.Name);
                        }
                    }
                    if (AppSettingsF.PopulateGroupMetadataField == "True")
                    {
                        // Group names are joined with commas and the trailing one is removed, so
                        // groups A and B give "A,B". A custom column receives the value even when
                        // it is empty; the default "ClientGroup" column is skipped when it is.
                        var groups = "";
                        foreach (SollaRo.CommonServicesReference.CommonClasses.Group group in client.Groups)
                        {
                            groups += group.Name + ",";
                        }
                        if (AppSettingsF.UseCustomGroupMetadataField != string.Empty)
                        {
                            ColumnsToUpdate.Add(AppSettingsF.UseCustomGroupMetadataField, groups.TrimEnd(','));
                        }
                        else
                        {
                            if (groups.TrimEnd(',') != "")
                            {
                                ColumnsToUpdate.Add("ClientGroup", groups.TrimEnd(','));
                            }
                        }
                    }
                    if (AppSettingsF.PopulateManagerMetadataField == "True")
                    {
                        if (!String.IsNullOrEmpty(client.Manager))
                        {
                            ColumnsToUpdate.Add("Manager", client.Manager);
                        }
                    }

                    if (AppSettingsF.PopulatePartnerMetadataField == "True") {
                        if (!String.IsNullOrEmpty(client.Partner)) {
                            ColumnsToUpdate.Add("Partner", client.Partner);
                        }
                    }
                }
                // The file is checked out, updated and checked in as a major version. On failure
                // it is checked in first and the library's message thrown afterwards, so the file
                // is not left checked out.
                if (ColumnsToUpdate.Count > 0)
                {
                    var file = SharePointCrud.GetFile(_uploadLocation);
                    SharePointCrud.CheckOutFile(file.ServerRelativeUrl);
                    var result = SharePointCrud.UpdateFileColumns(file.ServerRelativeUrl, ColumnsToUpdate);
                    if (!result)
                    {
                        var errorMessage = SharePointCrud.Message;
                        SharePointCrud.CheckInFile(file.ServerRelativeUrl, "Metadata updated by Scans", CheckinType.MajorCheckIn);
                        throw new Exception(errorMessage);
                    }
                    SharePointCrud.CheckInFile(file.ServerRelativeUrl, "Metadata updated by Scans", CheckinType.MajorCheckIn);
                }
            }
            catch (Exception ex)
            {
                _passTheErrorMessage = ex.Message;
                UpdateProcessingNonAsync(ex.Message, true);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// The first call derives the name with no client, preferring the box text when it differs
        /// from TheDocumentName. A retry passes an already timestamped name and uses it as is. No
        /// extension is appended on this path.
        /// </summary>
        private bool UploadDropOffLibraryDocument(String newFileNameAfterError = "")
        {
            string suggestedFileName;
            string uploadLocation = "";

            if (newFileNameAfterError == "")
            {
                suggestedFileName = LocalUtilsF.RenameFileWithOptions(TheDocumentName, _theScanText, null, AllowAmpersands);
                _newlyUploadedFileName = TheDocumentNameNew != TheDocumentName ? TheDocumentNameNew : suggestedFileName;
            }
            else
            {
                suggestedFileName = newFileNameAfterError;
                _newlyUploadedFileName = suggestedFileName;
            }


            // The extension comes from the suggested name and is reused for the timestamped retry
            // name.
            var extension = Path.GetExtension(suggestedFileName);

            // Raised on every attempt, so a name collision produces a second started event with
            // the new name.
            ManualModeDocUploadStartedEvent?.Invoke(this, new ManualModeDocUploadedStartedEventArgs(TheDocument, _newlyUploadedFileName));

            bool success = false;
            try
            {
                Folder folder;
                // With the catch-all setting the target is Documents/ScansDropOff under the web,
                // after a fresh authentication; otherwise the DropOffLibrary folder, or
                // Documents/ScansDropOff on a site without one, as the automatic upload does.
                if (AppSettingsF.RequiresCatchAllFolder)
                {
                    SharePointCrud.AuthenticateWithContext();
                    folder = SharePointCrud.GetFolder(ClientContext.Web.ServerRelativeUrl + "/Documents/ScansDropOff");
                }
                else
                {
                    folder = SharePointCrud.GetFolder(ClientContext.Web.ServerRelativeUrl + "/DropOffLibrary") ?? SharePointCrud.GetFolder(ClientContext.Web.ServerRelativeUrl + "/Documents/ScansDropOff");
                }

                var sourceStream = new FileStream(TheDocumentPath,
                FileMode.Open,
                FileAccess.Read,
                FileShare.ReadWrite);

                using (sourceStream)
                {
                    var url = folder.ServerRelativeUrl + "/" + _newlyUploadedFileName;
                    uploadLocation = url;
                    // Overwrite false makes an existing name throw. _uploadLocation is not set on
                    // this path, so CompleteUploadProcess substitutes "DropOff Library".
                    Microsoft.SharePoint.Client.File.SaveBinaryDirect(ClientContext, url, sourceStream, false);
                }
                success = true;

                Utils2015.LogAppActivity("Scans", Application.Current.Properties["Version"].ToString(), AppSettingsF.MFAUser, AppSettingsF.SharePointAddress, GetIpAddress()?.ToString(), "Manual process to DropOff library for scan: " + _newlyUploadedFileName + " to url " + uploadLocation, "SharePoint", AppSettingsF.Skin, "");
                CheckFileIn(ClientContext, folder, _newlyUploadedFileName, "None", "None");

            }
            catch (Exception e)
            {
                // Collisions are recognised by the exception text containing "The file already
                // exists"; each one retries recursively with a new timestamped name, and any other
                // error returns false with its message kept for CompleteUploadProcess.
                if (e.Message.Contains("The file already exists"))
                {
                    var fileName = Path.GetFileNameWithoutExtension(_newlyUploadedFileName);
                    success = UploadDropOffLibraryDocument(fileName + "_" + LocalUtilsF.GetTimeStamp() + extension);
                }
                else
                {
                    _passTheErrorMessage = e.Message;
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// Finds the uploaded file, sets its Title to the file name, extension included (for
        /// example "Invoice.pdf"), and checks it in as a major version. The outcome is written to
        /// _uploadMessage for the completion event and also returned. Any failure before the
        /// check-in falls to the outer catch.
        /// </summary>
        private bool CheckFileIn(ClientContext context, Folder folder, string newFileName, string matchField, string matchValue)
        {
            try
            {
                var url = folder.ServerRelativeUrl + "/" + newFileName;
                var file = context.Web.GetFileByServerRelativeUrl(url);

                context.Load(file);
                try
                {
                    // The load is tried up to three times, waiting 2 seconds before the second try
                    // and 4 seconds before the third, for a file that is not yet visible. A third
                    // failure is swallowed, and the next ExecuteQuery then throws into the outer
                    // catch.
                    context.ExecuteQuery();
                }
                catch (Exception ex)
                {
                    //try again...
                    Thread.Sleep(2000);
                    file = context.Web.GetFileByServerRelativeUrl(folder.ServerRelativeUrl + "/" + newFileName);
                    context.Load(file);
                    try
                    {
                        context.ExecuteQuery();
                    }
                    catch
                    {
                        Thread.Sleep(2000);
                        file = context.Web.GetFileByServerRelativeUrl(folder.ServerRelativeUrl + "/" + newFileName);
                        context.Load(file);
                        Thread.Sleep(2000);
                        try
                        {
                            context.ExecuteQuery();
                        }
                        catch
                        {
                            
                        }
                        
                    }
                }
                var item = file.ListItemAllFields;

                context.Load(item);
                context.ExecuteQuery();
                var contentType = file.ListItemAllFields.ContentType;

                context.Load(contentType);
                context.ExecuteQuery();
                // The Title change is queued with Update and sent in the same ExecuteQuery as the
                // check-in below.
                file.ListItemAllFields["Title"] = newFileName;
                file.ListItemAllFields.Update();

                try
                {
                    file.CheckIn("Checked in by Scans", CheckinType.MajorCheckIn);
                    context.ExecuteQuery();
                }
                catch
                {
                    _uploadMessage = "Check-in of " + folder.ServerRelativeUrl + "/" + newFileName + " failed - please check in manually";
                    return false;
                }

                _uploadMessage = "Check-in successful - " + folder.ServerRelativeUrl + "/" + newFileName +
                                 " - Match Field: " + matchField + ", Match Value: " + matchValue;

                return true;
            }
            catch (Exception e)
            {
                _uploadMessage = "Check-in of " + folder.ServerRelativeUrl + "/" + newFileName + " failed - please check in manually,  Match Field: " + matchField + ", Match Value: " + matchValue;
                return false;
            }
        }


        private string _uploadMessage;
        private string _newlyUploadedFileName;

        private string _uploadLocation;
        /// <summary>
        /// Three outcomes. Success with no stored error raises a success event carrying the
        /// location ("DropOff Library" when unset), the name and the check-in message. A stored
        /// error raises a failure with that text. A false result with no stored error, such as a
        /// missing client folder, raises "An unhandled error occurred.". Only
        /// the failure branches unfreeze the UI.
        /// </summary>
        private void CompleteUploadProcess(bool success)
        {
            if (success && _passTheErrorMessage == null)
            {
                if (_uploadLocation == null) _uploadLocation = "DropOff Library";
                ManualModeDocUploadCompletedEvent?.Invoke(this,
                        new ManualModeDocUploadedSuccessEventArgs(_fileMatchedOnField, _fileMatchedOnValue, TheDocument,
                            _uploadLocation, _newlyUploadedFileName, true, _uploadMessage));
            }
            else
            {
                if (_uploadLocation == null) _uploadLocation = "DropOff Library";
                if (_passTheErrorMessage != null)
                {
                    ManualModeDocUploadCompletedEvent?.Invoke(this,
                        new ManualModeDocUploadedSuccessEventArgs(_fileMatchedOnField, _fileMatchedOnValue, TheDocument,
                            "", "", false, _uploadMessage)
                        { ErrorMessage = _passTheErrorMessage });
                }
                else
                {
                    var errorMessage = "An unhandled error occurred.";
                    if (!string.IsNullOrEmpty(_passTheErrorMessage)) errorMessage = _passTheErrorMessage;
                    ManualModeDocUploadCompletedEvent?.Invoke(this,
                    new ManualModeDocUploadedSuccessEventArgs(_fileMatchedOnField, _fileMatchedOnValue, TheDocument,
                        "", "", false, _uploadMessage)
                    { ErrorMessage = errorMessage });
                }
                FreezeUi(false);
            }
        }

        #endregion

        #region Can be done on separate thread

        /// <summary>
        /// Dispatcher.Invoke waits for the UI thread, so this can be called from workers and pool
        /// threads.
        /// </summary>
        private Client GetSelectedClient()
        {
            return AutoBoxClients.Dispatcher.Invoke(() =>
            {
                return AutoBoxClients.SelectedClient;
            });
        }



        /// <summary>
        /// Batch mode collapses the summary, preview and name rows, since one name cannot apply to
        /// several files, and puts the count in the button captions: three files give "Save 3 to
        /// client". Single mode restores the 44 px rows and the plain captions.
        /// </summary>
        public void SetMultiSelected(bool multi, List<FileInfo> multiSelectedItems, List<ManualPreviewWindowF> multiSelectedWindows)
        {
            if (multi)
            {
                MultiSelectedWindows = multiSelectedWindows;
                MultiSelectedItems = multiSelectedItems;
                RowDocumentSummary.Height = new GridLength(0);
                RowDocumentPreview.Height = new GridLength(0);
                RowWillBeNamed.Height = new GridLength(0);
                ButtonAddMetadata.Content = "Add metadata to " + multiSelectedItems.Count;
                ButtonDelete.Content = "Delete " + multiSelectedItems.Count;
                ButtonProcessLater.Content = "Process " + multiSelectedItems.Count + " later";
                ButtonPreviewDocument.IsEnabled = false;
                LabelDocPreviewing.Visibility = Visibility.Collapsed;
                LabelDocMulti.Visibility = Visibility.Visible;
                ButtonSaveToClient.Content = "Save " + multiSelectedItems.Count + " to client";
                ButtonSaveToDropOff.Content = "Save " + multiSelectedItems.Count + " to DropOff";
            }
            else
            {
                MultiSelectedWindows = null;
                MultiSelectedItems = null;
                RowWillBeNamed.Height = new GridLength(44);
                RowDocumentSummary.Height = new GridLength(44);
                RowDocumentPreview.Height = new GridLength(44);
                ButtonAddMetadata.Content = "Add metadata";
                ButtonDelete.Content = "Delete";
                ButtonProcessLater.Content = "Process later";
                ButtonPreviewDocument.IsEnabled = true;
                LabelDocPreviewing.Visibility = Visibility.Visible;
                LabelDocMulti.Visibility = Visibility.Collapsed;
                ButtonSaveToClient.Content = "Save to client";
                ButtonSaveToDropOff.Content = "Save to DropOff";
            }
        }

        /// <summary>
        /// Returns the first IPv4 address of this host that is neither loopback nor link-local
        /// (169.254.x.x), or null when there is none.
        /// </summary>
        public IPAddress GetIpAddress()
        {
            var addresses = Dns.GetHostAddresses("");
            foreach (var address in addresses)
            {
                if (address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(address) && !address.ToString().StartsWith("169.254.")) return address;
            }
            return null;
        }


        private delegate void FreezeUiCallback(bool freezeMe);
        /// <summary>
        /// Marshals synchronously with Invoke, so the whole control is disabled or enabled before
        /// the caller continues.
        /// </summary>
        private void FreezeUi(bool freezeMe)
        {
            if (!GridMain.Dispatcher.CheckAccess())
            {
                FreezeUiCallback callback = FreezeUi;
                Dispatcher.Invoke(callback, new object[] { freezeMe });
            }
            else
            {
                GridMain.IsEnabled = !freezeMe;
            }
        }

        private delegate void SetComboBoxIndexCallback(ComboBox cbo, int index);
        /// <summary>
        /// Like the other helpers, it calls itself again on the UI thread when used from another
        /// thread. Invoke waits for that call; the BeginInvoke helpers return before it runs.
        /// </summary>
        private void SetComboBoxIndex(ComboBox cbo, int index)
        {
            if (!cbo.Dispatcher.CheckAccess())
            {
                SetComboBoxIndexCallback callback = SetComboBoxIndex;
                Dispatcher.Invoke(callback, new object[] { cbo, index });
            }
            else
            {
                cbo.SelectedIndex = index;
            }
        }

        private delegate void SetComboBoxItemSourceCallback(ComboBox cbo, List<Client> list);
        private void SetComboBoxItemSource(ComboBox cbo, List<Client> list)
        {
            if (!cbo.Dispatcher.CheckAccess())
            {
                SetComboBoxItemSourceCallback callback = SetComboBoxItemSource;
                Dispatcher.Invoke(callback, new object[] { cbo, list });
            }
            else
            {
                cbo.ItemsSource = list;
            }
        }

        private delegate void SetRealLabelCallback(Label label, string message, Color background, Color foreground);
        /// <summary>
        /// The label becomes visible even for an empty message, and the colours come from new
        /// brushes on each call.
        /// </summary>
        private void SetRealLabel(Label label, string message, Color background, Color foreground)
        {
            if (!label.Dispatcher.CheckAccess())
            {
                SetRealLabelCallback callback = SetRealLabel;
                Dispatcher.Invoke(callback, new object[] { label, message, background, foreground });
            }
            else
            {
                label.Visibility = Visibility.Visible;
                label.Content = message;
                label.Background = new SolidColorBrush(background);
                label.Foreground = new SolidColorBrush(foreground);
            }
        }

        private delegate void SetTextBlockCallback(TextBlock label, string message);
        /// <summary>
        /// The same text goes into the tooltip so that a value cut off by trimming can still be
        /// read.
        /// </summary>
        private void SetTextBlock(TextBlock label, string message)
        {
            if (!label.Dispatcher.CheckAccess())
            {
                SetTextBlockCallback callback = SetTextBlock;
                Dispatcher.Invoke(callback, new object[] { label, message });
            }
            else
            {
                label.Text = message;
                label.ToolTip = message;
            }
        }

        private delegate void SetTextBoxSampleFileNameCallback(TextBox textbox, string filename);
        /// <summary>
        /// A name without an extension gets TheFileExtension as loaded, with its case unchanged, so
        /// "Invoice" becomes "Invoice.pdf"; the upload path lower-cases its extension instead.
        /// </summary>
        private void SetTextBoxSampleFileName(TextBox textbox, string filename)
        {
            if (!textbox.Dispatcher.CheckAccess())
            {

                SetTextBoxSampleFileNameCallback callback = SetTextBoxSampleFileName;
                Dispatcher.Invoke(callback, new object[] { textbox, filename });
            }
            else
            {
                var ext = Path.GetExtension(filename);
                if (ext == "")
                {
                    ext = TheFileExtension;
                    filename += ext;
                }
                textbox.Visibility = Visibility.Visible;
                textbox.Text = filename;
            }
        }

        private delegate void ShowGridCallback(Grid grid, bool show);
        /// <summary>
        /// Hiding uses Collapsed, so a hidden panel frees its layout space.
        /// </summary>
        private void ShowGrid(Grid grid, bool show)
        {
            if (!grid.Dispatcher.CheckAccess())
            {

                ShowGridCallback callback = ShowGrid;
                Dispatcher.Invoke(callback, new object[] { grid, show });
            }
            else
            {
                if (show)
                {
                    grid.Visibility = Visibility.Visible;
                }
                else
                {
                    grid.Visibility = Visibility.Collapsed;
                }
            }
        }

        private delegate void SetButtonStyleCallback(Button button, Style style);
        /// <summary>
        /// Posted with BeginInvoke, so a call from a worker returns before the style is applied.
        /// </summary>
        private void SetButtonStyle(Button button, Style style)
        {
            if (!button.Dispatcher.CheckAccess())
            {
                SetButtonStyleCallback callback = SetButtonStyle;
                Dispatcher.BeginInvoke(callback, new object[] { button, style });
            }
            else
            {
                button.Style = style;
            }
        }

        private delegate void SetProgressNonAsyncLabelCallback(string text, bool isError);
        /// <summary>
        /// Fire-and-forget from other threads, so the text may appear after later synchronous UI
        /// updates.
        /// </summary>
        private void UpdateProcessingNonAsync(string text, bool isError)
        {
            if (!LabelMessage.Dispatcher.CheckAccess())
            {
                SetProgressNonAsyncLabelCallback callback = UpdateProcessingNonAsync;
                Dispatcher.BeginInvoke(callback, new object[] { text, isError });
            }
            else
            {
                LabelMessage.Visibility = Visibility.Visible;
                LabelMessage.Text = text;
                LabelMessage.Background = isError ? new SolidColorBrush(Colors.Red) : new SolidColorBrush(Colors.Transparent);
            }
        }

        /// <summary>
        /// Awaiting the DispatcherOperation resumes once the posted callback has run on the UI
        /// thread.
        /// </summary>
        private async Task UpdateProcessing(string text, bool isError)
        {
            if (!LabelMessage.Dispatcher.CheckAccess())
            {
                SetProgressLabelCallback callback = UpdateProcessing;
                await Dispatcher.BeginInvoke(callback, new object[] { text, isError });
            }
            else
            {
                LabelMessage.Visibility = Visibility.Visible;
                LabelMessage.Text = text;
                LabelMessage.Background = isError ? new SolidColorBrush(Colors.Red) : new SolidColorBrush(Colors.Transparent);
            }
        }

        private delegate Task UpdateProcessingOnSaveCallback(string text, bool isError);
        /// <summary>
        /// Writes to the save panel's LabelProcessedMessage, not to the status line at the top.
        /// </summary>
        private async Task UpdateProcessingOnSave(string text, bool isError)
        {
            if (!LabelMessage.Dispatcher.CheckAccess())
            {
                UpdateProcessingOnSaveCallback callback = UpdateProcessingOnSave;
                await Dispatcher.BeginInvoke(callback, new object[] { text, isError });
            }
            else
            {
                LabelProcessedMessage.Visibility = Visibility.Visible;
                LabelProcessedMessage.Content = text;
                LabelProcessedMessage.Background = isError ? new SolidColorBrush(Colors.Red) : new SolidColorBrush(Colors.Transparent);
            }
        }

        private delegate Task CloseAllGridsCallback();
        /// <summary>
        /// Collapses all four panels and resets their buttons' styles; every Show method calls this
        /// first, so at most one panel is open.
        /// </summary>
        private async Task CloseAllGrids()
        {
            if (!LabelMessage.Dispatcher.CheckAccess())
            {
                CloseAllGridsCallback callback = CloseAllGrids;
                await Dispatcher.BeginInvoke(callback);
            }
            else
            {
                GridSummary.Visibility = Visibility.Collapsed;
                ButtonDocumentSummary.Style = (Style)FindResource("PreviewButtonStyle");
                GridPreview.Visibility = Visibility.Collapsed;
                ButtonPreviewDocument.Style = (Style)FindResource("PreviewButtonStyle");
                GridSave.Visibility = Visibility.Collapsed;
                ButtonEditDocumentDetails.Style = (Style)FindResource("PreviewButtonStyle");
                GridAddMetadata.Visibility = Visibility.Collapsed;
                ButtonAddMetadata.Style = (Style)FindResource("PreviewButtonStyle");
            }
        }

        private delegate void ShowProgressBarCallback(bool show);
        private void ShowProgressBar(bool show)
        {
            if (!LabelMessage.Dispatcher.CheckAccess())
            {
                ShowProgressBarCallback callback = ShowProgressBar;
                Dispatcher.BeginInvoke(callback, new object[] { show });
            }
            else
            {
                if (show)
                {
                }
            }
        }

        private delegate void ShowTreeviewCallback(bool show);
        /// <summary>
        /// Hiding also drops the tree's items, so showing it again needs fresh data.
        /// </summary>
        private void ShowTreeview(bool show)
        {
            if (!LabelMessage.Dispatcher.CheckAccess())
            {
                ShowTreeviewCallback callback = ShowTreeview;
                Dispatcher.BeginInvoke(callback, new object[] { show });
            }
            else
            {
                if (show)
                {
                    TreeViewSubfolders.Visibility = Visibility.Visible;
                }
                else
                {
                    TreeViewSubfolders.ItemsSource = null;
                    TreeViewSubfolders.Visibility = Visibility.Collapsed;
                }
            }
        }
        #endregion
        
        /// <summary>
        /// Any IOException counts as in use, including a missing file, since FileNotFoundException
        /// derives from IOException. Other exceptions, such as access denied, are not caught here.
        /// </summary>
        protected virtual bool IsFileinUse(FileInfo file)
        {
            FileStream stream = null;
            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            return false;
        }

        /// <summary>
        /// Nulling both browser sources releases their hold on the file so that it can be deleted
        /// or uploaded. It must run on the UI thread.
        /// </summary>
        public virtual void ClosePreviewFile() {
            WebBrowserPreview.Source = null;
            DocoBrowserPreview.DocWebBrowser.Source = null;
        }

        /// <summary>
        /// Pairs an iTextSharp rectangle with a piece of text.
        /// </summary>
        public class RectAndText
        {
            public iTextSharp.text.Rectangle Rect;
            public String Text;

            public RectAndText(iTextSharp.text.Rectangle rect, String text)
            {
                Rect = rect;
                Text = text;
            }
        }

        /// <summary>
        /// When called from Dispose(), disposes the process-later worker if one was created.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                _backgroundWorkerDoNotProcess?.Dispose();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
