/*
 * Watches the scan folder and, once a new scan has finished being written, either queues it in the
 * manual preview frame or handles it automatically. The automatic path extracts the scan's text,
 * matches it to a client and uploads it to SharePoint: to the client's folder, to the active
 * custom save-to target, or to the drop-off library. The local file is then moved to completed or
 * error. The upload methods share the signed-in _clientContext, rebuilt once _loginTime is more
 * than 4 hours old. They also share _fileGotSavedToUrl and _newlyUploadedFileName, which
 * ProcessPdfDocument reads only after an upload has returned true. _docsProcessed is bumped once
 * per scan that reaches an outcome, in either mode.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using SollaRo.CommonServicesReference.CommonClasses;
using SollaRo.ScannedDocumentManager.Classes;
using SollaRo.ScannedDocumentManager.Classes.Helper;
using SollaRo.SharePoint.Api;
using Microsoft.SharePoint.Client;
using File = System.IO.File;

namespace SollaRo.ScannedDocumentManager
{
    /// <summary>
    /// Interaction logic for MainWindowF.xaml
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public partial class MainWindowF : Window
    {
        /// <summary>
        /// The scan file types the watcher handles, the same ones GetFilesForUpload picks up.
        /// </summary>
        private readonly string[] extensions = { ".pdf", ".docx", ".docm", ".xlsx", ".xlsm", ".csv" };

        /// <summary>
        /// Creates and starts the scan folder watcher.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void CreateFolderWatcher()
        {
            // Only the first call builds the watcher and attaches its handlers. Later calls just
            // point the existing watcher at the current ScanFolder setting, so no handler is ever
            // subscribed twice.
            if (_fileSystemWatcher == null)
            {
                var timeout = TimeSpan.FromSeconds(2);
                _fileSystemWatcher = new NetFileSystemWatcher(timeout) { Path = AppSettingsF.ScanFolder };
                // Of the watcher's events, only Created, Renamed, Error and ConnectionStateChanged
                // are subscribed below.
                _fileSystemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess;
                // Every file name passes here; the extension list in WatcherCreated does the
                // actual filtering.
                _fileSystemWatcher.Filter = "*.*";
                _fileSystemWatcher.Created += WatcherCreated;
                _fileSystemWatcher.Renamed += WatcherRenamed;
                _fileSystemWatcher.Error += _fileSystemWatcher_Error;
                _fileSystemWatcher.EnableRaisingEvents = true;
                _fileSystemWatcher.ConnectionStateChanged += HandleConnectStateChanged;
            }
            else _fileSystemWatcher.Path = AppSettingsF.ScanFolder;
        }

        /// <summary>
        /// A connection change is only written to debug output; nothing here reconnects or pauses
        /// processing.
        /// </summary>
        private void HandleConnectStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            Debug.WriteLine(string.Format("Connect state changed: {0}", e.ConnectionState));
        }

        /// <summary>
        /// Watcher errors go only to debug output and are not shown to the user.
        /// </summary>
        private void _fileSystemWatcher_Error(object sender, ErrorEventArgs e)
        {
            Debug.WriteLine("Error: " + e.GetException().Message);
        }

        /// <summary>
        /// Watchers the renamed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WatcherRenamed(object sender, RenamedEventArgs e)
        {
            // A file renamed to a scan name (e.g. saved under a temporary name first) is handled
            // as a new scan.
            WatcherCreated(sender, e);
        }

        /// <summary>
        /// Watchers the created.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WatcherCreated(object sender, FileSystemEventArgs e)
        {
            try
            {

                // The ?? keeps ToLower from running on null, and lowercasing lets "SCAN.PDF" match
                // ".pdf".
                var extension = (Path.GetExtension(e.FullPath) ?? string.Empty).ToLower();

                // Equals is an exact match against the lowercase list, so any other extension,
                // such as ".tif", is ignored without a message.
                if (extensions.Any(extension.Equals))
                {
                    // Names starting with "~$", such as the lock files Office writes beside an
                    // open document, are dropped before any waiting starts.
                    if (e.Name.StartsWith("~$")) return;
                    // FileInfo caches the length, so the loops below call Refresh before each new
                    // look at the size.
                    var file = new FileInfo(e.FullPath);
                    // Starting at 0 means the inner loop runs at least once whenever the file
                    // already has bytes.
                    var lastFileSize = 0L;

                    // The outer loop waits until IsFileReady can open the file exclusively with a
                    // non-zero length. The inner loop keeps polling every 700 ms while the
                    // reported size is still growing, so a scanner that is still writing is not
                    // read part-way through. A locked or empty file is looked at again every
                    // 700 ms, and one deleted or moved away meanwhile is no longer waited for.
                    while (!IsFileReady(e.FullPath))
                    {
                        // For a scan seen at 40 KB, then 90 KB, then 90 KB, the loop stores 40,
                        // sleeps, sees 90, stores 90, sleeps, sees 90 again and stops. If the file
                        // is gone, reading Length in this condition throws, and the outer catch
                        // shows that message.
                        while (lastFileSize < file.Length)
                        {
                            // Errors from the sleep or the refresh are swallowed, so a brief
                            // failure does not end the wait.
                            try
                            {
                                lastFileSize = file.Length;
                                Thread.Sleep(700);
                                file.Refresh();
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // IsFileReady adds its own 500 ms pause when the open fails, so each round
                        // for a locked file takes about 1.2 seconds.
                        Thread.Sleep(700);
                        file.Refresh();
                        // Exists reflects the Refresh just done, so a scan removed while it was
                        // waited for ends the handler quietly.
                        if (!file.Exists) return;
                    }
                    // Clears any error left on screen by an earlier scan before this one is
                    // handled.
                    ShowErrorMessage(false, "");
                    // The run mode is compared as an exact, case-sensitive string; any value other
                    // than "Manual" takes the automatic path.
                    if (AppSettingsF.ProcessingRunMode == "Manual")
                    {
                        // The single file is wrapped in a list because ProcessManualDisplay takes
                        // a batch.
                        var list = new List<FileInfo>();
                        list.Add(file);
                        ProcessManualDisplay(list);
                    }
                    else
                    {
                        // ProcessPdfDocument rethrows what it does not handle, and the catch below
                        // turns that into a shown message.
                        ProcessPdfDocument(file);
                    }
                }

            }
            catch (Exception ex)
            {
                // The error is shown to the user instead of being dropped.
                ShowErrorMessage(true, ex.Message);
            }
        }
        /// <summary>
        /// Reports true only when the file can be opened with no sharing and has at least one byte.
        /// Any failure to open it, whether locked, missing or denied, waits 500 ms on the calling
        /// thread and reports false.
        /// </summary>
        public static bool IsFileReady(String fileName)
        {
            try
            {
                // FileShare.None fails while any other handle, such as the scanner's, still has
                // the file open, which is how a finished write is told apart from one in progress.
                using (FileStream inputStream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    // A file that exists but is still empty counts as not ready, so one created
                    // but not yet written is waited for.
                    if (inputStream.Length > 0)
                    {
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception)
            {
                // The pause runs on the caller's thread and slows the caller's retry loop.
                System.Threading.Thread.Sleep(500);
                return false;
            }
        }

        /// <summary>
        /// Clears the cached client list first and then starts the background connect worker, with
        /// a status message shown meanwhile.
        /// </summary>
        private void RefreshConnection()
        {
            ShowMessage("Refreshing connection and clients list...", true);
            AppSettingsF.ClientsList = null;
            _backgroundWorkerConnectToSharePoint.RunWorkerAsync();

        }
        /// <summary>
        /// On success the login time is reset, which restarts the 4-hour window the upload methods
        /// check, and _sharePointCrud is cleared along with the old context. On a null result,
        /// _loginTime and the label keep their old values and null is returned.
        /// </summary>
        private ClientContext LoginToSharePoint()
        {
            _clientContext = Utilities.LoginToSharePoint(false, AppSettingsF.SharePointAddress, AppSettingsF.SharePointUser, AppSettingsF.SharePointPassword);
            if (_clientContext != null)
            {
                _loginTime = DateTime.Now;
                _sharePointCrud = null;
                SetLabelText(LabelLoggedInAs, AppSettingsF.SharePointUser);
            }
            return _clientContext;
        }

        /// <summary>
        /// The same sign-in with the saved credentials; the signed-in user is kept for the activity
        /// log.
        /// </summary>
        private ClientContext LoginToSharePointMFA()
        {
            // MFAUser is set to the saved SharePointUser and persisted before signing in, because
            // the activity log written after a client upload reads MFAUser.
            AppSettingsF.MFAUser = AppSettingsF.SharePointUser;
            AppSettingsF.Save();
            return LoginToSharePoint();
        }

        /// <summary>
        /// Processes the PDF document.
        /// </summary>
        /// <param name="doc">The document.</param>
        private void ProcessPdfDocument(FileInfo doc)
        {
            // Runs the whole automatic pipeline for one scan. It extracts the text, matches a
            // client by name first and then more broadly, uploads to one destination and moves the
            // local file to completed or error. Any exception is rethrown after the finally clears
            // the status text.
            try
            {
                // The name-only match below uses this snapshot of the excluded clients; the
                // broader match takes its own fresh copy.
                var clientsExcludedLocal = ClientsListExcluded.ToList();
                var ret = false;
                string matchedOnField;
                var matchedOnValue = "None";
                var matchedOnProperty = "None";

                // The finally block at the end clears this status message whatever the outcome.
                ShowMessage("Processing " + doc.Name, true);

                // The extracted text is trimmed before the checks below, so text that is only
                // whitespace, or none from a file that cannot be read, counts as empty.
                var pdfText = (LocalUtilsF.ExtractText(doc.FullName) ?? "").Trim();

                // Text beginning "ERROR:" is treated as a failed extraction, and the whole text
                // becomes the reason passed to MoveFileToError.
                if (pdfText.StartsWith("ERROR:"))
                {
                    MoveFileToError(doc, pdfText);
                    return;
                }

                // Empty text, or the exact "Non OCR readable" marker, also goes to
                // MoveFileToError, with that text as the reason.
                if (string.IsNullOrEmpty(pdfText) || pdfText == "Non OCR readable")
                {
                    MoveFileToError(doc, pdfText);
                    return;
                }


                Client matchClient;
                string matchRule;
                // The name-only match runs first. A non-empty matchRule means a rule decided the
                // match, and that rule is recorded instead of the client name.
                matchClient = LocalUtilsF.FindClientMatchByNameOnly(pdfText, ClientsList, clientsExcludedLocal, AllowAmpersands, out matchRule);

                if (matchClient != null)
                {
                    matchedOnField = "Client Name";
                    // For a client matched by a rule, matchedOnValue holds the rule; for a plain
                    // name match, it holds the client's name.
                    if (matchRule != "")
                    {
                        matchedOnValue = matchRule;
                    }
                    else
                    {
                        matchedOnValue = matchClient.Name;
                    }
                }
                else
                {
                    // The broader match writes both out fields even when it finds no client. Those
                    // values are what the drop-off or custom upload below records.
                    matchClient = LocalUtilsF.FindClientMatch(out matchedOnField, out matchedOnValue, pdfText, ClientsList, ClientsListExcluded.ToList(), AllowAmpersands);
                }

                // A matched scan goes to the client folder only while no custom save target is
                // active. With one active, the matched client, if any, is handed to the custom
                // upload for metadata.
                if (matchClient != null && !customSaveTargetIsActive)
                {
                    // One Replace pass halves each run of spaces: "A  B" becomes "A B", but "A
                    // B" becomes "A  B".
                    matchClient.Name = matchClient.Name.Replace("  ", " ");
                    // UploadClientDocument also returns false without uploading when the path is
                    // already in ProcessedFilesList. Here that sends the scan to MoveFileToError
                    // as "Unknown Error".
                    ret = UploadClientDocument(matchedOnField, matchedOnValue, doc, matchClient, pdfText);

                    if (ret)
                    {
                        if (ret)
                        {
                       
                            // _fileGotSavedToUrl was set by the upload just made and may carry a
                            // timestamp suffix. Its last segment becomes the name recorded with
                            // the completed file.
                            string uploadLocation = _fileGotSavedToUrl;
                            _newlyUploadedFileName = Path.GetFileName(uploadLocation);
                            MoveFileToCompleted(matchedOnField, matchedOnValue, doc, uploadLocation, _newlyUploadedFileName);
                            _docsProcessed++;
                        }
                       
                    }
                    else
                    {
                        MoveFileToError(doc, "Unknown Error");
                    }
                    // Returning here keeps a matched scan from also going to the drop-off library
                    // below.
                    return;
                }

                //Drop off library, or the active custom save-to target, which takes every scan. Its
                //setting holds the full URL; the upload wants the folder's server-relative URL.
                ret = customSaveTargetIsActive
                    ? UploadDocumentToCustomTargetFolder(doc, pdfText, Uri.UnescapeDataString(new Uri(AppSettingsF.CustomSaveDestinationFolderSelected).AbsolutePath), matchClient)
                    : UploadDropOffLibraryDocument(doc, pdfText);
                // The same completion steps as the client branch, using the URL set by whichever
                // upload ran.
                if (ret)
                {
                    var uploadLocation = _fileGotSavedToUrl;
                    _newlyUploadedFileName = Path.GetFileName(uploadLocation);
                    MoveFileToCompleted(matchedOnField, matchedOnValue, doc, uploadLocation, _newlyUploadedFileName);
                    _docsProcessed++;
                }
                else
                {
                    MoveFileToError(doc, "Unknown Error");
                }
            }
            catch (Exception)
            {
                // The rethrow keeps the original stack, and WatcherCreated shows the message.
                throw;
            }
            finally
            {
                    // Runs on success, on an early return and on an exception, so the "Processing"
                    // text never stays on screen.
                    ShowMessage("");

            }
        }

        /// <summary>
        /// A scan the user chose not to process counts toward _docsProcessed, but its local file is
        /// not moved.
        /// </summary>
        private async void _manualPreviewFrame_FrameManualModeDocDoNotProcessStartedEvent(object sender, ManualModeDocDoNotProcessEventArgs e)
        {
            ShowMessage("");
            _docsProcessed++;

        }

        /// <summary>
        /// Off the UI thread, the method re-invokes itself through the dispatcher.
        /// Dispatcher.Invoke is synchronous, so the calling thread waits until the preview windows
        /// have been created.
        /// </summary>
        private void ProcessManualDisplay(List<FileInfo> filesToProcess)
        {
            if (!(ListViewSuccessDocuments.Dispatcher.CheckAccess()))
            {
                var callback = new SetManualDisplayCallback(ProcessManualDisplay);
                Dispatcher.Invoke(callback, new object[] { filesToProcess });
                return;
            }
           
            // The frame is created once and reused while open, so its event handlers are attached
            // only here. A frame created by ShowManualWindowFrame has only the Closed handler, and
            // this block is then skipped for it.
            if (_manualPreviewFrame == null)
            {
                _manualPreviewFrame = new ManualPreviewFrame { Owner = this };
                _manualPreviewFrame.Closed += _manualPreviewFrame_Closed;
                _manualPreviewFrame.FrameManualModeDocDoNotProcessStartedEvent += _manualPreviewFrame_FrameManualModeDocDoNotProcessStartedEvent;
                _manualPreviewFrame.FrameManualModeDocUploadStartedEvent += _manualPreviewFrame_FrameManualModeDocUploadStartedEvent;
                _manualPreviewFrame.FrameManualModeDocUploadCompletedEvent += _manualPreviewFrame_FrameManualModeDocUploadCompletedEvent;
                // Clients, context and the excluded list are handed over only when the frame is
                // created. An open frame keeps the values it got then.
                _manualPreviewFrame.Clients = ClientsList;
                _manualPreviewFrame.ClientContext = _clientContext;
                _manualPreviewFrame.ClientsListExcluded = ClientsListExcluded.ToList();
            }
            // A refresh clears the field while the frame is open: its tabs' windows stay the list.
            if (_manualPreviewWindows == null) _manualPreviewWindows = _manualPreviewFrame.Windows;

            foreach (var doc in filesToProcess)
            {
                var isAlreadyProcessing = false;
                var mypath = doc.FullName;
                // A path already in ProcessedFilesList gets no new preview window.
                var existingRecord = ProcessedFilesList.FirstOrDefault(x => x.Path == mypath);
                if (_manualPreviewWindows != null && _manualPreviewWindows.Count > 0)
                {
                    foreach (var manualPreviewWindow in _manualPreviewWindows)
                    {
                        // Open windows are compared by file name only, not by full path.
                        if (manualPreviewWindow.TheDocument.Name == doc.Name)
                        {
                            isAlreadyProcessing = true;
                            break;
                        }

                    }
                }

                // A scan already open is skipped; the rest of the list is still queued.
                if (isAlreadyProcessing) continue;

                // A scan already processed, or deleted before the dispatcher ran this, is skipped
                // without a message.
                if (existingRecord == null && File.Exists(mypath))
                {
                    
                    var manualPreviewWindow = new ManualPreviewWindowF(true)
                    {
                        MyHostFrame = _manualPreviewFrame,
                        TheDocument = doc,
                        TheDocumentName = doc.Name,
                        TheDocumentPath = doc.FullName,
                        MetadataColumns = MetadataColumns,                         
                        ClientsFolder = ClientsFolder,
                        DocumentsFolder = DocumentsFolder,
                        IpAddress = IpAddress,
                        ClientContext = _clientContext,
                        Margin = new Thickness(2),
                        AllowAmpersands = AllowAmpersands,
                        ParentWindow = _manualPreviewFrame,
                    };

                    // The list can still be null when the frame was just created and had no
                    // windows.
                    if (_manualPreviewWindows == null)
                        _manualPreviewWindows = new List<ManualPreviewWindowF>();
                    _manualPreviewWindows.Add(manualPreviewWindow);
                }

            }
            // The frame is not null here, because the block above creates it when missing. It is
            // shown before the updated list is handed over and LoadWindowsBackground is called.
            _manualPreviewFrame?.Show();
            _manualPreviewFrame.Windows = _manualPreviewWindows;
            _manualPreviewFrame.LoadWindowsBackground();
        }

        private void _manualPreviewFrame_FrameManualModeDocUploadStartedEvent(object sender, ManualModeDocUploadedStartedEventArgs e)
        {

        }

        /// <summary>
        /// Every reported outcome counts once toward _docsProcessed. A "~CANCELLED~" match field
        /// and a success both move the local file to completed, and failures of that move are
        /// swallowed. A failed upload moves the file to error with the frame's message.
        /// </summary>
        private void _manualPreviewFrame_FrameManualModeDocUploadCompletedEvent(object sender, ManualModeDocUploadedSuccessEventArgs e)
        {
            ShowMessage("");

            _uploadMessage = e.UploadMessage;
            // The cancel marker arrives in MatchField and is passed on to MoveFileToCompleted like
            // a real match field.
            if (e.MatchField == "~CANCELLED~")
            {
                try
                {
                    MoveFileToCompleted(e.MatchField, e.MatchValue, e.Doc, e.UploadLocation, e.NewFileName);
                    _docsProcessed++;
                }
                catch
                {
                    _docsProcessed++;
                }
            }
            else if(e.Success)
            {
                try
                {
                    MoveFileToCompleted(e.MatchField, e.MatchValue, e.Doc, e.UploadLocation, e.NewFileName);
                    _docsProcessed++;
                }
                catch
                {
                    _docsProcessed++;
                }
            }
            else
            {
                // MoveFileToError is not wrapped here, so if it throws, _docsProcessed is not
                // incremented and the exception returns to whatever raised the event.
                MoveFileToError(e.Doc, e.ErrorMessage);
                _docsProcessed++;
            }
        }



        /// <summary>
        /// Dropping both references makes the next manual scan build a new frame and a new window
        /// list.
        /// </summary>
        private void _manualPreviewFrame_Closed(object sender, EventArgs e)
        {
            _manualPreviewWindows = null;
            _manualPreviewFrame = null;
        }

        /// <summary>
        /// Shows the manual window frame.
        /// </summary>
        private async Task ShowManualWindowFrame()
        {
            // Off the UI thread, the method queues itself on the dispatcher. Awaiting the
            // operation finishes once the queued call has run there.
            if (!(TextBoxCurrentRuleShow.Dispatcher.CheckAccess()))
            {
                var callback = new ShowManualWindowFrameCallback(ShowManualWindowFrame);
                await Dispatcher.BeginInvoke(callback);
                return;
            }

            if (_manualPreviewFrame == null)
            {
                _manualPreviewFrame = new ManualPreviewFrame { Owner = this };
                _manualPreviewFrame.Closed += _manualPreviewFrame_Closed;
            }
            // The list is null if the frame was closed since the last scan, in which case the
            // frame is shown with no windows handed over.
            _manualPreviewFrame.Windows = _manualPreviewWindows;
            _manualPreviewFrame?.Show();
        }

        /// <summary>
        /// Uploads the client document.
        /// </summary>
        /// <param name="matchedOnField">The matched on field.</param>
        /// <param name="matchedOnValue">The matched on value.</param>
        /// <param name="doc">The document.</param>
        /// <param name="clientMatch">The client match.</param>
        /// <param name="pdfText"></param>
        private bool UploadClientDocument(string matchedOnField, string matchedOnValue, FileInfo doc, Client clientMatch, string pdfText)
        {

            //check if this file is already being processed!
            var mypath = doc.FullName;
            // The local file's extension is reused for every timestamped name built below.
            string extension = Path.GetExtension(mypath);
            // A path already recorded in ProcessedFilesList is refused with false before any name
            // is built or anything is uploaded.
            var existingRecord = ProcessedFilesList.FirstOrDefault(x => x.Path == mypath);
            if (existingRecord != null)
                return false;
            // The target name comes from the renaming rules, fed with the scan text and client
            // name. It is stored before the upload so the catch can build a timestamped name from
            // it.
            var newFileName = GetNewFileNameWithRules(doc.Name, pdfText, clientMatch.Name, AllowAmpersands);
            _newlyUploadedFileName = newFileName;
            var ret = false;
            // Declared outside the try so the catch can tell whether the client folder was reached
            // before the failure.
            Folder folder = null;
          
            try
            {
                string loggedFilePath = "";
                // The context is rebuilt when none exists or more than 4 hours have passed since
                // _loginTime. Older Windows versions use the non-MFA login.
                var hoursTimeSinceLogin = (DateTime.Now - _loginTime).TotalHours;
                // A context 4.5 hours old triggers a new sign-in before this upload, and so does a
                // _loginTime that was never set, since its age is then enormous.
                if (_clientContext == null || hoursTimeSinceLogin > 4)
                {
                    // The choice only affects whether MFAUser is updated first; both paths end in
                    // LoginToSharePoint.
                    if (IsOldWindowsVersion())
                    {
                        _clientContext = LoginToSharePoint();
                    }
                    else
                    {
                        _clientContext = LoginToSharePointMFA();
                    }

                }


                FolderCollection webFolders = _clientContext.Web.Folders;
                _clientContext.Load(webFolders);
                // Documents, and Clients beneath it, are resolved from the web's folders. Clients
                // is the target unless the alphanumeric layout is configured.
                Folder documentsRoot = Utilities.GetSharePointFolder(_clientContext, webFolders, "Documents");

                Folder clientsRoot = Utilities.GetSharePointFolder(_clientContext, documentsRoot.Folders, "Clients");


                Folder targetFolder;
                // The setting is compared case-insensitively. Client "acme" goes under "A", while
                // "3M Ltd" starts with a digit and goes under "0-9". An empty client name throws
                // on [0], and the catch leaves the result false.
                if (AppSettingsF.MppFolderConfig.ToLower() == "alphanumeric")
                {
                    string filepathAlphaNumericFolderTarget = _clientContext.Web.ServerRelativeUrl + "/Documents/Clients";
                    string alphaNumericFolderName = clientMatch.Name[0].ToString(CultureInfo.InvariantCulture).ToUpper();
                    if (Utilities2013.IsNumeric(alphaNumericFolderName))
                    {
                        alphaNumericFolderName = "0-9";
                    }
                    // The letter folder is looked up by URL first. Only when that finds nothing is
                    // GetSharePointFolderByFolderName asked for it.
                    targetFolder = Utilities2013.GetSharePointFolderByServerRelativeUrl(_clientContext, filepathAlphaNumericFolderTarget + "/" + alphaNumericFolderName);
                    if (targetFolder == null)
                    {
                        targetFolder = Utilities2013.GetSharePointFolderByFolderName(_clientContext, "Documents", alphaNumericFolderName, filepathAlphaNumericFolderTarget, true, AllowAmpersands);
                    }

                }
                else
                {
                    targetFolder = clientsRoot;
                }

                // With no target folder nothing is uploaded, the method returns false and no
                // activity is logged.
                if (targetFolder != null)
                {
                    // The client's folder is resolved under the target by name. Only when one
                    // comes back is the scan uploaded.
                    folder = Utilities.CreateSharePointFolder(_clientContext, targetFolder, clientMatch.Name, AllowAmpersands);
                    if (folder != null)
                    {
                        var filePath = folder.ServerRelativeUrl + "/" + newFileName;
                        loggedFilePath = filePath;


                        //if file exists with same name and user selected to never overwrite existing files
                        //then we need to modify the new file name by adding a timestamp
                        if (SharePointCrud.FileExists(filePath) && AppSettingsF.UseCustomRenameRule == "False" && AppSettingsF.NeverOverwriteExistingFile == "True")
                        {
                            var fname = Path.GetFileNameWithoutExtension(_newlyUploadedFileName);
                            newFileName = fname + "_" + LocalUtilsF.GetTimeStamp() + extension;
                        }

                        // FileShare.ReadWrite lets the scan be read even while another handle has
                        // it open for writing.
                        using (var fileStream = new FileStream(doc.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {

                            _fileGotSavedToUrl = folder.ServerRelativeUrl + "/" + newFileName;

                            _clientContext.RequestTimeout = 999999999;
                            // With overwrite set to true, a same-name file the timestamp rule did
                            // not catch is replaced here. The other two uploads pass false and
                            // rely on the "already exists" error instead.
                            Microsoft.SharePoint.Client.File.SaveBinaryDirect(_clientContext, _fileGotSavedToUrl, fileStream, true);
                           
                        }
                        // The result turns true as soon as the bytes are saved. The check-in
                        // outcome is kept separately in _successfulCheckIn and never changes the
                        // result.
                        ret = true;
                        _successfulCheckIn = CheckFileIn(_clientContext, folder, newFileName, matchedOnField, matchedOnValue);
                    }


                    // The column set is rebuilt for each upload, so nothing carries over from the
                    // previous scan.
                    ColumnsToUpdate = new Dictionary<string, string>();
                    if (AppSettingsF.ApplyGlobalMetadata)
                    {
                        if (!string.IsNullOrEmpty(AppSettingsF.GlobalMetadata))
                        {
                            // GlobalMetadata is "Field~Value" entries joined by "|".
                            // "Dept~Tax|Year~2024" gives Dept=Tax and Year=2024. Each entry is
                            // split at its first "~". An entry without "~" or a repeated field
                            // name throws; the catch below keeps the true result of the upload.
                            var metadataEntries = AppSettingsF.GlobalMetadata.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

                            foreach (var metadata in metadataEntries)
                            {
                                var fieldValue = metadata.Substring(metadata.IndexOf("~", StringComparison.Ordinal) + 1);
                                ColumnsToUpdate.Add(metadata.Substring(0, metadata.IndexOf("~")), fieldValue);   // Globalsettings
                            }
                        }
                    }

                    // Any one of the five flags triggers a single lookup of the client by ID. A
                    // non-numeric ID makes Convert.ToInt32 throw, and the catch keeps the upload
                    // result.
                    if (AppSettingsF.PopulateClientCodeMetadataField == "True" || AppSettingsF.PopulateClientMetadataField == "True" ||
                        AppSettingsF.PopulateGroupMetadataField == "True" || AppSettingsF.PopulateManagerMetadataField == "True" ||
                        AppSettingsF.PopulatePartnerMetadataField == "True")
                    {
                        var clientItem = Utilities2015.GetOnePracticeClient(_clientContext, Convert.ToInt32(clientMatch.ID));

                        if (AppSettingsF.PopulateClientCodeMetadataField == "True")
                        {
                            ColumnsToUpdate.Add("ClientCode", clientItem.ID);
                        }

                        if (AppSettingsF.PopulateClientMetadataField == "True")
                        {
                            // A non-empty custom column name replaces the default "Client" column.
                            if (AppSettingsF.UseCustomClientMetadataField != string.Empty)
                            {
                                ColumnsToUpdate.Add(AppSettingsF.UseCustomClientMetadataField, clientItem.Name);
                            }
                            else
                            {
                                ColumnsToUpdate.Add("Client", clientItem.Name);
                            }
                        }
                        if (AppSettingsF.PopulateGroupMetadataField == "True")
                        {

                            // Groups "Tax" and "Audit" build "Tax,Audit," and TrimEnd gives
                            // "Tax,Audit". A client with no groups gets an empty value, which is
                            // still added.
                            string groups = "";
                            foreach (var g in clientItem.Groups)
                            {
                                groups = groups + g.Name + ",";

                            }

                            if (AppSettingsF.UseCustomGroupMetadataField != string.Empty)
                            {
                                ColumnsToUpdate.Add(AppSettingsF.UseCustomGroupMetadataField, groups.TrimEnd(','));
                            }
                            else
                            {
                                ColumnsToUpdate.Add("ClientGroup", groups.TrimEnd(','));
                            }
                        }
                        if (AppSettingsF.PopulateManagerMetadataField == "True")
                        {
                            // Manager and Partner are added only when they have a value, unlike
                            // the group column.
                            if (!string.IsNullOrEmpty(clientItem.Manager))
                            {
                                ColumnsToUpdate.Add("Manager", clientItem.Manager);
                            }

                        }
                        if (AppSettingsF.PopulatePartnerMetadataField == "True")
                        {
                            if (!string.IsNullOrEmpty(clientItem.Partner))
                            {
                                ColumnsToUpdate.Add("Partner", clientItem.Partner);
                            }
                        }
                    }
                    // When there is anything to write, the file at the saved URL is checked out,
                    // updated and checked back in as a major version.
                    if (ColumnsToUpdate.Count > 0)
                    {
                        var file = SharePointCrud.GetFile(_fileGotSavedToUrl);
                        SharePointCrud.CheckOutFile(file.ServerRelativeUrl);
                        SharePointCrud.UpdateFileColumns(file.ServerRelativeUrl, ColumnsToUpdate);
                        SharePointCrud.CheckInFile(file.ServerRelativeUrl, "Metadata updated by Scans", CheckinType.MajorCheckIn);
                    }

                    // The log records loggedFilePath, which is the name before any timestamp suffix.
                    Utilities2015.LogAppActivity("Scans", Application.Current.Properties["Version"].ToString(), AppSettingsF.MFAUser, AppSettingsF.SharePointAddress, IpAddress, "Auto process: scan " + _newlyUploadedFileName + " for client " + clientMatch.Name + " to url " + loggedFilePath, "SharePoint", AppSettingsF.Skin, "");
                }


            }
            catch (Exception ex)
            {

                try
                {
                    // A name clash reported by the server is retried once with a timestamped name
                    // and overwrite off. Any other error keeps the result: true once the file is on
                    // the server, even if the metadata, check-in or log step after it failed.
                    if (ex.Message.Contains("The file already exists"))
                    {
                        // The timestamped name is built from the rule-built name, so "Report.pdf"
                        // becomes "Report_" plus the stamp plus ".pdf".
                        var fname = Path.GetFileNameWithoutExtension(_newlyUploadedFileName);
                        string timestampedFileName = fname + "_" + LocalUtilsF.GetTimeStamp() + extension;

                        // A null folder means the failure came before the client folder was
                        // reached, so there is no retry and the result stays false.
                        if (folder != null) //connected
                        {
                            using (var fileStream = new FileStream(doc.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                _fileGotSavedToUrl = folder.ServerRelativeUrl + "/" + timestampedFileName;
                                _clientContext.RequestTimeout = 999999999;
                                // Overwrite is off for the retry, so a second clash throws into
                                // the inner catch.
                                Microsoft.SharePoint.Client.File.SaveBinaryDirect(_clientContext, _fileGotSavedToUrl, fileStream, false);
                                
                            }
                            ret = true;
                            _successfulCheckIn = CheckFileIn(_clientContext, folder, timestampedFileName, matchedOnField, matchedOnValue);
                        }
                    }
                }
                catch (Exception)
                {
                    // ret stays true once a file is on the server.
                }
            }


            // The result is true when a file reached the server by either the first save or the
            // retry.
            return ret;
        }

        /// <summary>
        /// Uploads to the folder at the given server-relative URL and records "Custom save target
        /// selected" as both match field and value. It follows the client upload's sign-in, clash
        /// and metadata rules.
        /// </summary>
        private bool UploadDocumentToCustomTargetFolder(FileInfo doc, string pdfText, string targetUrl, Client clientMatch)
        {
            Folder folder = null;
            var mypath = doc.FullName;
            string extension = Path.GetExtension(mypath);
            var existingRecord = ProcessedFilesList.FirstOrDefault(x => x.Path == mypath);
            if (existingRecord != null)
                return false;
            // The renaming rules get an empty client name here, so any client part in the name is
            // left out.
            var newFileName = GetNewFileNameWithRules(doc.Name, pdfText, string.Empty, AllowAmpersands);
            _newlyUploadedFileName = newFileName;
            var ret = false;
            try
            {
                var hoursTimeSinceLogin = (DateTime.Now - _loginTime).TotalHours;
                if (_clientContext == null || hoursTimeSinceLogin > 4)
                {
                    if (IsOldWindowsVersion())
                    {
                        _clientContext = LoginToSharePoint();
                    }
                    else
                    {
                        _clientContext = LoginToSharePointMFA();
                    }
                }


                var webFolders = _clientContext.Web.Folders;
                _clientContext.Load(webFolders);
                
                // The target is looked up directly by server-relative URL. A missing folder gives
                // false with nothing uploaded.
                folder = Utilities2013.GetSharePointFolderByServerRelativeUrl(_clientContext, targetUrl);

                if (folder != null)
                {
                    var filePath = folder.ServerRelativeUrl + "/" + newFileName;

                    // The same never-overwrite rule as the client upload, with the stamp appended
                    // before the local file's extension.
                    if (SharePointCrud.FileExists(filePath) && AppSettingsF.UseCustomRenameRule == "False" && AppSettingsF.NeverOverwriteExistingFile == "True")
                    {
                        var fname = Path.GetFileNameWithoutExtension(_newlyUploadedFileName);
                        newFileName = fname + "_" + LocalUtilsF.GetTimeStamp() + extension;
                    }

                    using (var fileStream = new FileStream(doc.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        _fileGotSavedToUrl = folder.ServerRelativeUrl + "/" + newFileName;

                        _clientContext.RequestTimeout = 999999999;
                        // Overwrite is off, so a same-name file the rule above did not rename
                        // makes the save throw. The catch then retries with a timestamped name.
                        Microsoft.SharePoint.Client.File.SaveBinaryDirect(_clientContext, _fileGotSavedToUrl, fileStream, false);

                    }
                    ret = true;
                    _successfulCheckIn = CheckFileIn(_clientContext, folder, newFileName, "Custom save target selected", "Custom save target selected");




                    ColumnsToUpdate = new Dictionary<string, string>();
                    if (AppSettingsF.ApplyGlobalMetadata)
                    {
                        if (!string.IsNullOrEmpty(AppSettingsF.GlobalMetadata))
                        {
                            var metadataEntries = AppSettingsF.GlobalMetadata.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

                            foreach (var metadata in metadataEntries)
                            {
                                var fieldValue = metadata.Substring(metadata.IndexOf("~", StringComparison.Ordinal) + 1);
                                ColumnsToUpdate.Add(metadata.Substring(0, metadata.IndexOf("~")), fieldValue);   // Globalsettings
                            }
                        }
                    }

                    // A scan that matched no client gets no client columns.
                    if (clientMatch != null && (AppSettingsF.PopulateClientMetadataField == "True" || AppSettingsF.PopulateGroupMetadataField == "True" ||
                        AppSettingsF.PopulateManagerMetadataField == "True" || AppSettingsF.PopulatePartnerMetadataField == "True"))
                    {
                        // Unlike the client-folder upload, this method never writes the ClientCode
                        // column.
                        var clientItem = Utilities2015.GetOnePracticeClient(_clientContext, Convert.ToInt32(clientMatch.ID));

                       

                        if (AppSettingsF.PopulateClientMetadataField == "True")
                        {
                            if (AppSettingsF.UseCustomClientMetadataField != string.Empty)
                            {
                                ColumnsToUpdate.Add(AppSettingsF.UseCustomClientMetadataField, clientItem.Name);
                            }
                            else
                            {
                                ColumnsToUpdate.Add("Client", clientItem.Name);
                            }
                        }
                        if (AppSettingsF.PopulateGroupMetadataField == "True")
                        {

                            string groups = "";
                            foreach (var g in clientItem.Groups)
                            {
                                groups = groups + g.Name + ",";

                            }

                            if (AppSettingsF.UseCustomGroupMetadataField != string.Empty)
                            {
                                ColumnsToUpdate.Add(AppSettingsF.UseCustomGroupMetadataField, groups.TrimEnd(','));
                            }
                            else
                            {
                                ColumnsToUpdate.Add("ClientGroup", groups.TrimEnd(','));
                            }
                        }
                        if (AppSettingsF.PopulateManagerMetadataField == "True")
                        {
                            if (!string.IsNullOrEmpty(clientItem.Manager))
                            {
                                ColumnsToUpdate.Add("Manager", clientItem.Manager);
                            }

                        }
                        if (AppSettingsF.PopulatePartnerMetadataField == "True")
                        {
                            if (!string.IsNullOrEmpty(clientItem.Partner))
                            {
                                ColumnsToUpdate.Add("Partner", clientItem.Partner);
                            }
                        }
                    }
                    // The metadata is written to the file at the URL just saved, with the same
                    // check-out, update and major check-in as the client upload.
                    if (ColumnsToUpdate.Count > 0)
                    {
                        var file = SharePointCrud.GetFile(_fileGotSavedToUrl);
                        SharePointCrud.CheckOutFile(file.ServerRelativeUrl);
                        SharePointCrud.UpdateFileColumns(file.ServerRelativeUrl, ColumnsToUpdate);
                        SharePointCrud.CheckInFile(file.ServerRelativeUrl, "Metadata updated by Scans", CheckinType.MajorCheckIn);
                    }
                }

            }
            catch (Exception ex)
            {
                try
                {
                    // Only the server's "already exists" message leads to a retry. Any other error
                    // leaves the result as it stood when the error was raised.
                    if (ex.Message.Contains("The file already exists"))
                    {
                        var fname = Path.GetFileNameWithoutExtension(_newlyUploadedFileName);
                        string timestampedFileName = fname + "_" + LocalUtilsF.GetTimeStamp() + extension;

                        if (folder != null) //connected
                        {
                            using (var fileStream = new FileStream(doc.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                _fileGotSavedToUrl = folder.ServerRelativeUrl + "/" + timestampedFileName;
                                _clientContext.RequestTimeout = 999999999;
                                Microsoft.SharePoint.Client.File.SaveBinaryDirect(_clientContext, _fileGotSavedToUrl, fileStream, false);

                            }
                            ret = true;
                            _successfulCheckIn = CheckFileIn(_clientContext, folder, timestampedFileName, "Custom save target selected", "Custom save target selected");
                        }
                    }
                }
                catch (Exception)
                {
                    // ret stays true once a file is on the server.
                }
            }


            // True once the first save or the retry has put the file on the server.
            return ret;
        }





        /// <summary>
        /// Uploads to the drop-off library under the name from RenameFileWithOptions. A retry
        /// passes a ready timestamped name in newFileNameAfterError, which is then used unchanged.
        /// </summary>
        private bool UploadDropOffLibraryDocument(FileInfo doc, string pdfText, string newFileNameAfterError ="")
        {
            string changedFileName = "";
            if (newFileNameAfterError == "")
            {
                changedFileName = LocalUtilsF.RenameFileWithOptions(doc.Name, pdfText, string.Empty, AllowAmpersands);
            }
            else
            {
                changedFileName= newFileNameAfterError;
            }
            // The extension comes from the changed name here, not from the local path as in the
            // other two uploads.
            string extension = Path.GetExtension(changedFileName);
            _newlyUploadedFileName = changedFileName;
            var ret = false;
            try
            {
                var hoursTimeSinceLogin = (DateTime.Now - _loginTime).TotalHours;
                if (_clientContext == null || hoursTimeSinceLogin > 4)
                {
                    if (IsOldWindowsVersion())
                    {
                        _clientContext = LoginToSharePoint();
                    }
                    else
                    {
                        _clientContext = LoginToSharePointMFA();
                    }
                }

                // DropOffLibrary is tried first and Documents/ScansDropOff second. If neither is
                // found, reading ServerRelativeUrl below throws and the method returns false.
                _dropOffLibFolder = SharePointCrud.GetFolder(_clientContext.Web.ServerRelativeUrl + "/DropOffLibrary");
                if (_dropOffLibFolder == null)
                {
                    _dropOffLibFolder = SharePointCrud.GetFolder(_clientContext.Web.ServerRelativeUrl + "/Documents/ScansDropOff");
                }
                using (var fileStream = new FileStream(doc.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    _fileGotSavedToUrl = _dropOffLibFolder.ServerRelativeUrl + "/" + changedFileName;

                    // Overwrite is off, so a same-name file throws the "already exists" error
                    // handled below.
                    Microsoft.SharePoint.Client.File.SaveBinaryDirect(_clientContext, _fileGotSavedToUrl, fileStream, false);

                }
                ret = true;
                // Drop-off uploads record "None" for both match field and value when checked in.
                _successfulCheckIn = CheckFileIn(_clientContext, _dropOffLibFolder, changedFileName, "None", "None");
            }
            catch (Exception ex)
            {
               
                if (ex.Message.Contains("The file already exists"))
                {
                    var fname = Path.GetFileNameWithoutExtension(_newlyUploadedFileName);
                    // The method calls itself with a freshly stamped name and repeats the sign-in
                    // age check. "Scan.pdf" becomes "Scan_" plus the stamp plus ".pdf", and this
                    // repeats for as long as the server keeps reporting a clash.
                    ret = UploadDropOffLibraryDocument(doc, pdfText, fname + "_" + LocalUtilsF.GetTimeStamp() + extension);

                }
                else
                {
                    // Any other failure gives false, which ProcessPdfDocument turns into a move to
                    // error as "Unknown Error".
                    ret = false;
                }
                
            }


            // The result from the first attempt or from the nested retry.
            return ret;
        }
    }
}
