/*
 * Moves scanned files between the scans folder and its SDMUploadCompleted and SDMUploadErrors
 * subfolders, writes one comma-separated line per outcome to a process log, and rebuilds the
 * success and failure history lists from that log. After an upload, CheckFileIn reads the uploaded
 * SharePoint file back, sets its Title and checks it in, and reports the outcome through
 * _uploadMessage. MoveFileToCompleted and MoveFileToError write the log line first, then move the
 * file, then reload their list. MoveFileToScans puts a failed file back for reprocessing. Several
 * methods that touch controls re-invoke themselves on the UI thread through callback delegates,
 * and the rest toggle panels, dialogs and tooltips or open folders and links in the shell.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.XPath;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Threading;
using Microsoft.SharePoint.Client;
using SollaRo.SharePoint.Api;
using SollaRo.CommonServicesReference;
using SollaRo.CommonServicesReference.CommonClasses;
using SollaRo.ScannedDocumentManager.Classes;
using SollaRo.ScannedDocumentManager.Controls;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using SollaRo.Licensing;
using System.Reflection;
using System.Windows.Threading;
using Window = System.Windows.Window;
using Color = System.Windows.Media.Color;
using ComboBox = System.Windows.Controls.ComboBox;
using Timer = System.Timers.Timer;
using File = System.IO.File;

namespace SollaRo.ScannedDocumentManager
{
    /// <summary>
    /// Interaction logic for MainWindowF.xaml
    /// </summary>
    public partial class MainWindowF
    {
        /// <summary>
        /// Passes every argument through unchanged; the renaming rules themselves are in
        /// LocalUtilsF.RenameFileWithOptions.
        /// </summary>
        private string GetNewFileNameWithRules(string fileName, string pdfText, string clientName, bool allowAmpersands)
        {
            return LocalUtilsF.RenameFileWithOptions(fileName, pdfText, clientName, allowAmpersands);
        }

        /// <summary>
        /// Puts a failed scan back in the root of the scans folder so it is picked up again; the
        /// retry button calls it with the FileInfo that LoadFailedFiles attached to the log item.
        /// </summary>
        public void MoveFileToScans(FileInfo doc)
        {
            // Used as a flag: 0 while the move is still pending, 1 once MoveTo has returned.
            var moved = 0;
            // Retries every five seconds until the move succeeds, blocking the calling thread for
            // as long as the file stays locked. A file that is gone, or whose name is already
            // taken in the scans folder, can never move: it is left as it is.
            while (moved == 0)
            {
                try
                {
                    //move the file back to ScansFolder
                    doc.MoveTo(AppSettingsF.ScanFolder + "/" + doc.Name);
                    moved = 1;
                }
                catch (Exception)
                {
                    // FileInfo caches Exists from its first query, so the state has to be
                    // refreshed; without this a file deleted after the failed move would still
                    // report as present, and the loop would go on waiting.
                    doc.Refresh();
                    if (!doc.Exists || File.Exists(AppSettingsF.ScanFolder + "/" + doc.Name)) break;
                    //wait and try again
                    Thread.Sleep(5000);
                }
            }

            // The failed list shows only files still in SDMUploadErrors, so after a successful
            // move the retried file drops out of the list on this reload.
            LoadFailedFiles();
        }

        /// <summary>
        /// Returns whether the log line was written, not whether the move succeeded.
        /// </summary>
        public bool MoveFileToError(FileInfo doc, string errorMessage)
        {
            // Logging happens before the move, while doc.FullName still holds the path in the
            // scans folder. LoadFailedFiles shows a file in the error folder only if a log line
            // carries its name, so this entry is what makes the file appear in the list.
            bool errorLogWritten = AddErrorLogEntry(doc, errorMessage);
            if (!Directory.Exists(AppSettingsF.ScanFolder + "/SDMUploadErrors"))
            {
                Directory.CreateDirectory(AppSettingsF.ScanFolder + "/SDMUploadErrors");
            }
            //if the file already exists in the error folder then remove it so that it can be re-written (in the event is is being uploaded, and fails again, it uses the existing file which is locked e-g- 0kb)
            if (File.Exists(AppSettingsF.ScanFolder + "/SDMUploadErrors/" + doc.Name))
            {
                // FileInfo.MoveTo does not overwrite an existing file, so a copy with the same
                // name left from an earlier failure is deleted first.
                File.Delete(AppSettingsF.ScanFolder + "/SDMUploadErrors/" + doc.Name);
            }

            var moved = 0;
            // Retries every five seconds for as long as the source file exists, blocking the
            // calling thread meanwhile.
            while (moved == 0)
            {
                try
                {
                    doc.MoveTo(AppSettingsF.ScanFolder + "/SDMUploadErrors/" + doc.Name);
                    moved = 1;
                }
                catch
                {
                    // A scan deleted meanwhile can never move: it is left as gone.
                    doc.Refresh();
                    if (!doc.Exists) break;
                    //wait and try again
                    Thread.Sleep(5000);
                }
            }

            // Reloads the failed list so the file just moved shows up, matched by name against the
            // log line written above.
            LoadFailedFiles();
            return errorLogWritten;
        }

        /// <summary>
        /// Records a successful upload in the log, moves the local scan into SDMUploadCompleted and
        /// reloads the success list in the saved sort order. It returns the result of the log
        /// write.
        /// </summary>
        public bool MoveFileToCompleted(string matchField, string matchValue, FileInfo doc, string uploadLocation, string newFileName)
        {
            // Invoked off the UI thread the work is done on the UI thread, and its log result is
            // returned here.
            if (!ImageProgress.Dispatcher.CheckAccess())
            {
                MoveFileToCompletedCallback callback = MoveFileToCompleted;
                // Dispatcher.Invoke is synchronous: it waits until the UI thread has run the whole
                // method, including any move retries, and returns that run's bool, which is
                // unboxed here.
                return (bool)Dispatcher.Invoke(callback, new object[] { matchField, matchValue, doc, uploadLocation, newFileName });
            }

            // As in MoveFileToError, the log is written before the move, so the original path
            // recorded is the one in the scans folder.
            bool uploadedLogWritten = AddLogEntry(matchField, matchValue, doc, uploadLocation, newFileName);
            if (!Directory.Exists(AppSettingsF.ScanFolder + "/SDMUploadCompleted"))
            {
                Directory.CreateDirectory(AppSettingsF.ScanFolder + "/SDMUploadCompleted");
            }
            //if the file already exists in the completed folder then remove it so that it can be re-written (in the event is is being uploaded, and fails again, it uses the existing file which is locked e-g- 0kb)
            if (File.Exists(AppSettingsF.ScanFolder + "/SDMUploadCompleted/" + doc.Name))
            {
                // MoveTo does not overwrite, so an older file with the same name is removed before
                // the move.
                File.Delete(AppSettingsF.ScanFolder + "/SDMUploadCompleted/" + doc.Name);
            }

            var moved = 0;
            while (moved == 0)
            {
                try
                {
                    doc.MoveTo(AppSettingsF.ScanFolder + "/SDMUploadCompleted/" + doc.Name);
                    moved = 1;
                }
                catch
                {
                    // A scan deleted meanwhile can never move: it is left as gone.
                    doc.Refresh();
                    if (!doc.Exists) break;
                    //wait and try again
                    Thread.Sleep(5000);
                }
            }

            // Reloads the success list with the sort order saved from the combo box, so the new
            // entry appears in that position.
            LoadSuccessFiles(Properties.SettingsF.Default.SortProcessHistoryBy);
            return uploadedLogWritten;
        }

        /// <summary>
        /// Runs after an upload: it loads the file at the folder's server-relative URL plus
        /// newFileName, sets its Title to the new name and checks it in as a major version. The
        /// outcome goes only to the return value and to _uploadMessage.
        /// </summary>
        private bool CheckFileIn(ClientContext context, Folder folder, string newFileName, string matchField, string matchValue)
        {
            try
            {
                #region old
                // Loading the file is tried up to three times with growing waits: 1 s before and 1
                // s after queuing the first try, then 2 s and 2 s, then 6 s and 6 s. If every try
                // fails, that is 18 seconds of sleeping before the code carries on.
                Thread.Sleep(1000);
                Microsoft.SharePoint.Client.File sharePointFile = context.Web.GetFileByServerRelativeUrl(folder.ServerRelativeUrl + "/" + newFileName);
                context.Load(sharePointFile);
                Thread.Sleep(1000);
                try
                {
                    context.ExecuteQuery();
                }
                catch (Exception)
                {
                    Thread.Sleep(2000);
                    sharePointFile = context.Web.GetFileByServerRelativeUrl(folder.ServerRelativeUrl + "/" + newFileName);
                    context.Load(sharePointFile);
                    Thread.Sleep(2000);
                    try { context.ExecuteQuery(); }
                    catch
                    {
                        Thread.Sleep(6000);
                        sharePointFile = context.Web.GetFileByServerRelativeUrl(folder.ServerRelativeUrl + "/" + newFileName);
                        context.Load(sharePointFile);
                        Thread.Sleep(6000);
                        // A third failure is swallowed here. Any error raised by the queries below
                        // then lands in the outer catch, which sets the manual check-in message
                        // and returns false.
                        try { context.ExecuteQuery(); } catch { }
                    }
                }

                // The list item behind the file has to be loaded before its fields can be written.
                ListItem listItem = sharePointFile.ListItemAllFields;
                context.Load(listItem);
                context.ExecuteQuery();

                // Get content type
                ContentType spFileContentType = sharePointFile.ListItemAllFields.ContentType;
                context.Load(spFileContentType);
                context.ExecuteQuery();
                // Set metadata
                sharePointFile.ListItemAllFields["Title"] = newFileName;
                sharePointFile.ListItemAllFields.Update();
                try
                {
                    // A failed check-in sets its message and returns false.
                    sharePointFile.CheckIn("Checked in by SollaRo OnePractice Scans", CheckinType.MajorCheckIn);
                    context.ExecuteQuery();
                }
                catch
                {
                    _uploadMessage = "Check-in of " + folder.ServerRelativeUrl + "/" + newFileName + " failed - please check in manually";
                    return false;
                }
                #endregion

                // The success message records the destination and the client match that chose it.
                _uploadMessage = "Check-in successful - " + folder.ServerRelativeUrl + "/" + newFileName + " - Match Field: " + matchField + ", Match Value: " + matchValue;

                return true;
            }
            catch (Exception)
            {
                _uploadMessage = "Check-in of " + folder.ServerRelativeUrl + "/" + newFileName + " failed - please check in manually,  Match Field: " + matchField + ", Match Value: " + matchValue;
            }
            return false;
        }

        /// <summary>
        /// Appends one record for a successful upload to the current process log. The destination
        /// is recorded as an absolute URL, built from the scheme and host of the SharePoint
        /// address.
        /// </summary>
        private bool AddLogEntry(string matchField, string matchValue, FileInfo doc, string uploadLocation, string newFileName = "")
        {
            //make this thread safe
            if (!ListViewSuccessDocuments.Dispatcher.CheckAccess())
            {
                AddLogEntryCallback callback = AddLogEntry;
                Dispatcher.Invoke(callback, new object[] { matchField, matchValue, doc, uploadLocation, newFileName });
                return true;
            }

            try
            {
                Uri appUri = new Uri(AppSettingsF.SharePointAddress);
                // Drop-off uploads are logged as the drop-off folder's URL plus the new file name.
                // The folder is looked up once and cached in _dropOffLibFolder, trying
                // DropOffLibrary first and then Documents/ScansDropOff.
                if (uploadLocation.Contains("DropOff"))
                {
                    if (_dropOffLibFolder == null)
                    {
                        _dropOffLibFolder = SharePointCrud.GetFolder(AppSettingsF.SharePointAddress + "/DropOffLibrary");
                        if (_dropOffLibFolder == null)
                        {
                            _dropOffLibFolder = SharePointCrud.GetFolder(AppSettingsF.SharePointAddress + "/Documents/ScansDropOff");
                        }
                    }

                    uploadLocation = appUri.GetLeftPart(UriPartial.Authority) + _dropOffLibFolder.ServerRelativeUrl + "/" + newFileName;
                }
                else
                {
                    uploadLocation = appUri.GetLeftPart(UriPartial.Authority) + uploadLocation;
                }


                //write to the log file
                string logFilePath = Path.Combine(AppSettingsF.ScanFolder, "SDMFileProcessLogs", _fileProcessLogName);
                // Every field has its commas replaced by %2c, so each record keeps exactly seven
                // comma-separated columns: file name, full path, new name, destination, date,
                // match field and match value. For example, "Smith, J.pdf" is written as "Smith%2c
                // J.pdf".
                string separator = ",";

                // Opened in append mode, so the log file is created on the first write if it does
                // not exist yet.
                StreamWriter logWriter = new StreamWriter(logFilePath, true);

                string origFileName = doc.Name.Replace(separator, "%2c");
                string origFilePath = doc.FullName.Replace(separator, "%2c");
                string modifiedFileName = newFileName.Replace(separator, "%2c");
                string destinationPath = uploadLocation.Replace(separator, "%2c");
                // The date is written with DateTime's default, culture-dependent text form.
                var processedDate = DateTime.Now;
                string matchFieldVal = matchField.Replace(separator, "%2c");
                string matchValueVal = matchValue.Replace(separator, "%2c");

                logWriter.Write(origFileName + separator + origFilePath + separator + modifiedFileName + separator + destinationPath + separator + processedDate + separator + "Match Field: " + matchFieldVal + separator + "Match Value: " + matchValueVal);
                logWriter.Write("\r\n");
                logWriter.Flush();
                // Closing releases the file so that ParseCsv can read it when the lists reload.
                logWriter.Close();

                return true;
            }
            catch (IOException)
            {
                // Only IOException, such as the log being held open elsewhere, is turned into
                // false; other exceptions propagate to the caller.
                return false;
            }
        }

        /// <summary>
        /// Writes an error record in the same seven-column layout. The error message goes in the
        /// new-name column, and the destination and match columns hold the marker ERROR OCCURRED.
        /// </summary>
        private bool AddErrorLogEntry(FileInfo doc, string errorMessage)
        {
            //make this thread safe
            if (!ListViewFailedDocuments.Dispatcher.CheckAccess())
            {
                AddErrorLogEntryCallback callback = AddErrorLogEntry;
                Dispatcher.Invoke(callback, new object[] { doc, errorMessage });
                return true;
            }

            try
            {
                // A null message writes no record. LoadFailedFiles lists only error-folder files
                // that have a log line, so the file moved afterwards will not appear in the failed
                // list.
                if (errorMessage == null)
                    return false;
                //write to the log file
                string logFilePath = Path.Combine(AppSettingsF.ScanFolder, "SDMFileProcessLogs", _fileProcessLogName);
                string separator = ",";

                StreamWriter logWriter = new StreamWriter(logFilePath, true);

                string origFileName = doc.Name.Replace(separator, "%2c");
                string origFilePath = doc.FullName.Replace(separator, "%2c");
                string modifiedFileName = errorMessage.Replace(separator, "%2c");
                string destinationPath = "ERROR OCCURRED";
                var processedDate = DateTime.Now;
                string matchFieldVal = "ERROR OCCURRED";
                // LoadSuccessFiles looks for this marker in the match field to keep error records
                // out of the success list.
                string matchValueVal = "ERROR OCCURRED";

                logWriter.Write(origFileName + separator + origFilePath + separator + modifiedFileName + separator + destinationPath + separator + processedDate + separator + "Match Field: " + matchFieldVal + separator + "Match Value: " + matchValueVal);
                logWriter.Write("\r\n");
                logWriter.Flush();
                logWriter.Close();

                return true;
            }
            catch (IOException)
            {
                // Unlike AddLogEntry, this path also tells the user, since the usual cause is the
                // CSV being held open by another program.
                ShowErrorMessage(true, "Please make sure the log file is not open.");
                return false;
            }
        }

        /// <summary>
        /// Opens the Logs subfolder next to the running assembly in the shell. GetDirectoryName
        /// returns null only for a root path, and then nothing is opened.
        /// </summary>
        private void ImageConnectedToSharePoint_MouseDown(object sender, MouseButtonEventArgs e)
        {
            string dirName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (dirName != null)
            {
                dirName += @"\Logs";
                System.Diagnostics.Process.Start(dirName);
            }
        }

        /// <summary>
        /// Same behavior as the connection image handler: it opens the Logs folder beside the
        /// executable.
        /// </summary>
        private void ImageLogs_MouseDown(object sender, MouseButtonEventArgs e)
        {
            string dirName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (dirName != null)
            {
                dirName += @"\Logs";
                System.Diagnostics.Process.Start(dirName);
            }
        }

        private void ComboOrderSuccessDocsBy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The visible text of the chosen item becomes the saved sort key. It has to match one
            // of the three case labels in LoadSuccessFiles exactly, or the list reloads empty.
            Properties.SettingsF.Default.SortProcessHistoryBy = ((ComboBoxItem)ComboOrderSuccessDocsBy.SelectedValue).Content.ToString();
            Properties.SettingsF.Default.Save();

            LoadSuccessFiles(Properties.SettingsF.Default.SortProcessHistoryBy);
        }

        /// <summary>
        /// Rebuilds the success list from the current process log only, so entries in earlier
        /// rolled-over log files are not shown. Any exception, such as the log being locked, leaves
        /// the list cleared as far as it had got.
        /// </summary>
        private void LoadSuccessFiles(string orderBy)
        {
            try
            {
                //ensure that the watch directory for failed to upload has been created
                if (!Directory.Exists(AppSettingsF.ScanFolder + "/SDMUploadCompleted"))
                {
                    Directory.CreateDirectory(AppSettingsF.ScanFolder + "/SDMUploadCompleted");
                }

                //Clear out the listview
                ClearListView(ListViewSuccessDocuments);
                ProcessedFilesList.Clear();

                //check the status in the log and display that
                if (File.Exists(AppSettingsF.ScanFolder + "/SDMFileProcessLogs/" + _fileProcessLogName))
                {
                    var logItems = LocalUtilsF.ParseCsv(AppSettingsF.ScanFolder + "/SDMFileProcessLogs/" + _fileProcessLogName);
                    foreach (var item in logItems)
                    {
                        if (item.MatchedField.IndexOf("ERROR OCCURRED", StringComparison.Ordinal) > -1) continue; //EXCLUDE ERRORS - THEY'RE HANDLED BY LoadFailedFiles
                        ProcessedFilesList.Add(item);
                    }

                    // An orderBy value that matches none of these cases adds nothing, even though
                    // ProcessedFilesList is filled.
                    switch (orderBy)
                    {
                        case "Date (Oldest - Newest)":
                            foreach (var file in ProcessedFilesList.OrderBy(x => x.SavedDate))
                            {
                                AddListViewItem(ListViewSuccessDocuments, file);
                            }
                            break;
                        case "Date (Newest - Oldest)":
                            foreach (var file in ProcessedFilesList.OrderByDescending(x => x.SavedDate))
                            {
                                AddListViewItem(ListViewSuccessDocuments, file);
                            }
                            break;
                        case "Client":
                            // Client order is the text order of the destination URL, which groups
                            // entries by their client folder path.
                            foreach (var file in ProcessedFilesList.OrderBy(x => x.SavedToUrl))
                            {
                                AddListViewItem(ListViewSuccessDocuments, file);
                            }
                            break;
                    }
                }
            }
            catch (Exception)
            {
                //The file is in use by another process
            }
        }

        /// <summary>
        /// Returns the name of the log to append to in SDMFileProcessLogs, rolling over to a new
        /// file when the newest log for the current application version passes MAX_LOGFILESIZE.
        /// </summary>
        private string GetFileProcessLogFileName()
        {
            if (!Directory.Exists(AppSettingsF.ScanFolder + "/SDMFileProcessLogs"))
            {
                Directory.CreateDirectory(AppSettingsF.ScanFolder + "/SDMFileProcessLogs");
            }

            // Picks the newest log for this version: the longest path, then the highest in text
            // order, so the numbered suffixes sort by number ("...10.csv" before "...9.csv") and
            // the unnumbered first log comes last.
            var list = Directory.GetFiles(AppSettingsF.ScanFolder + "/SDMFileProcessLogs").Where(f => f.Contains("SDMFileProcessLog_" + Application.Current.Properties["Version"].ToString())).OrderByDescending(x => x.Length).ThenByDescending(x => x).ToList();
            if (list.Any())
            {
                FileInfo info = new FileInfo(list[0]);
                // The rolled-over name appends the count of existing logs for this version. With
                // only the base log present, the count is 1 and the new file ends in 1.csv; when
                // that one fills up, the count is 2 and the next ends in 2.csv.
                if (info.Length > MAX_LOGFILESIZE)
                {
                    string newLogFileName = "SDMFileProcessLog_" + Application.Current.Properties["Version"] + list.Count + ".csv";
                    if (!File.Exists(AppSettingsF.ScanFolder + "/SDMFileProcessLogs/" + newLogFileName))
                    {
                        // File.Create returns an open stream; disposing it at once releases the
                        // file so the appending StreamWriter can open it.
                        File.Create(AppSettingsF.ScanFolder + "/SDMFileProcessLogs/" + newLogFileName).Dispose();
                    }
                    return newLogFileName;
                }
                return info.Name;
            }
            // With no log yet, the base name is returned without creating the file; AddLogEntry's
            // append-mode writer creates it.
            return "SDMFileProcessLog_" + Application.Current.Properties["Version"] + ".csv";
        }

        /// <summary>
        /// Lists only files that are physically in SDMUploadErrors and also have a log line whose
        /// original file name matches. Any line with that name counts, whether or not it is marked
        /// as an error.
        /// </summary>
        private void LoadFailedFiles()
        {
            try
            {


                //ensure that the watch directory for failed to upload has been created
                if (!Directory.Exists(AppSettingsF.ScanFolder + "/SDMUploadErrors"))
                {
                    Directory.CreateDirectory(AppSettingsF.ScanFolder + "/SDMUploadErrors");
                }

                //Clear out the listview
                ClearListView(ListViewFailedDocuments);
                FailedFilesList.Clear();

                //check the status in the log and display that
                if (File.Exists(AppSettingsF.ScanFolder + "/SDMFileProcessLogs/" + _fileProcessLogName))
                {
                    List<LogItem> logItems = LocalUtilsF.ParseCsv(AppSettingsF.ScanFolder + "/SDMFileProcessLogs/" + _fileProcessLogName);
                    String[] fileArray = Directory.GetFiles(AppSettingsF.ScanFolder + "/SDMUploadErrors");
                    foreach (string filePath in fileArray)
                    {
                        string realFileName = Path.GetFileName(filePath);
                        foreach (LogItem item in logItems)
                        {
                            // The FileInfo is attached to the log item so that the retry button
                            // can move this exact file back.
                            FileInfo fileInfo = new FileInfo(filePath);
                            if (realFileName == item.OriginalFileName)
                            {
                                // A file that failed more than once has several log lines. Only
                                // the first match, in the order ParseCsv returns them, is kept, so
                                // each file is listed once.
                                if (FailedFilesList.FirstOrDefault(x => x.OriginalFileName == realFileName) == null)
                                {
                                    item.FileInfoItem = fileInfo;
                                    FailedFilesList.Add(item);
                                }
                            }
                        }
                    }

                    // Failed entries are always shown newest first; the sort setting applies only
                    // to the success list.
                    foreach (LogItem file in FailedFilesList.OrderByDescending(x => x.SavedDate))
                    {
                        AddListViewItem(ListViewFailedDocuments, file);
                    }
                }
            }
            catch (Exception)
            {
                //The file is in use by another process
            }
        }

        /// <summary>
        /// Always returns Visible; nothing in this class varies it.
        /// </summary>
        public Visibility GetButtonVis { get { return Visibility.Visible; } }

        /// <summary>
        /// Adds the LogItem itself as the list item, so its template binds to the item's
        /// properties, and its buttons get the item as their DataContext.
        /// </summary>
        public void AddListViewItem(System.Windows.Controls.ListView listView, LogItem file)
        {
            if (!ImageProgress.Dispatcher.CheckAccess())
            {
                AddListViewItemCallback callback = AddListViewItem;
                Dispatcher.Invoke(callback, new object[] { listView, file });
            }
            else
            {
                listView.Items.Add(file);
            }
        }

        /// <summary>
        /// Shows the failed-documents panel in place of the success panel and moves the selected
        /// style to its button.
        /// </summary>
        private void ButtonDocumentsHistoryFailure_MouseDown(object sender, MouseButtonEventArgs e)
        {
            BorderSuccessDocs.Visibility = Visibility.Collapsed;
            BorderFailedDocs.Visibility = Visibility.Visible;
            ButtonDocumentsHistoryFailure.Style = (Style)FindResource("BorderSelectedStyleSmall");
            ButtonDocumentsHistorySuccess.Style = null;
        }

        /// <summary>
        /// Reverse of the failure handler: it shows the success panel and marks its button as
        /// selected.
        /// </summary>
        private void ButtonDocumentsHistorySuccess_MouseDown(object sender, MouseButtonEventArgs e)
        {
            BorderSuccessDocs.Visibility = Visibility.Visible;
            BorderFailedDocs.Visibility = Visibility.Collapsed;
            ButtonDocumentsHistorySuccess.Style = (Style)FindResource("BorderSelectedStyleSmall");
            ButtonDocumentsHistoryFailure.Style = null;
        }

        /// <summary>
        /// The button's Tag holds the destination URL. Everything up to and including the last '/'
        /// is kept, so ".../X/f.pdf" opens ".../X/". A URL without any '/' becomes an empty string.
        /// </summary>
        public void ButtonOpenFileLocation_OnClick(object sender, RoutedEventArgs e)
        {
            var destination = (((Button)sender).Tag.ToString());
            var parentFolder = destination.Substring(0, destination.LastIndexOf('/') + 1);

            // Each % is written as %25 so the shell opens the path with a literal percent sign,
            // instead of reading it as the start of an escape.
            System.Diagnostics.Process.Start(parentFolder.Replace("%", "%25"));
        }

        /// <summary>
        /// Toggles an entry between its collapsed height of 38 and its expanded height of 90, with
        /// the detail row at 0 or 70. Any height other than exactly 90, including an unset one,
        /// takes the expanding branch.
        /// </summary>
        public void ButtonShowItemDetails_OnClick(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            // Relies on the item template's nesting: the button's parent sits in a Grid whose
            // parent is the entry's Border.
            Grid grid = ((FrameworkElement)button.Parent).Parent as Grid;
            Border border = grid.Parent as Border;

            if (border != null)
            {
                if (border.Height == 90)
                {
                    border.Height = 38;
                    if (grid != null) grid.RowDefinitions[1].Height = new GridLength(0);
                    button.Content = "Show details";
                }
                else
                {
                    border.Height = 90;
                    if (grid != null) grid.RowDefinitions[1].Height = new GridLength(70);
                    button.Content = "Hide details";
                }

            }

        }

        public void ButtonOpenFile_OnClick(object sender, RoutedEventArgs e)
        {
            // Opens the uploaded file's URL from the Tag, with the same %-to-%25 escaping as the
            // folder button.
            var link = (((Button)sender).Tag.ToString());
            System.Diagnostics.Process.Start(link.Replace("%", "%25"));
        }

        private void ButtonOpenFileLocationError_OnClick(object sender, RoutedEventArgs e)
        {
            // Opens the local error folder in the shell.
            System.Diagnostics.Process.Start(AppSettingsF.ScanFolder + "/SDMUploadErrors");
        }

        public void RetryProcessOnErrorDoc(object sender, RoutedEventArgs e)
        {
            // The DataContext is the LogItem that LoadFailedFiles added, and it carries the file
            // in FileInfoItem.
            LogItem data = ((Button)sender).DataContext as LogItem;
            if (data != null)
            {
                MoveFileToScans(data.FileInfoItem);
            }
        }

        /// <summary>
        /// Hidden rather than Collapsed, so the help borders keep their layout space and the rest
        /// of the window does not shift.
        /// </summary>
        private void HideHelpButtons()
        {
            //hide the help buttons
            var children = LocalUtilsF.FindVisualChildren<Border>(this);
            foreach (var helpButton in children.Where(x => x.Name.StartsWith("ToolTip")))
            {
                helpButton.Visibility = Visibility.Hidden;
            }
        }

        private void ButtonHeaderHelpMode_MouseDown(object sender, MouseButtonEventArgs e)
        {

            System.Diagnostics.Process.Start(HelpUrl);

        }

        /// <summary>
        /// Opens a modal tip beside the hovered Border at its top-left position relative to
        /// LayoutRoot. The main window is dimmed to 0.7 opacity until the tip closes.
        /// </summary>
        private void ShowToolTip(object sender, MouseEventArgs e)
        {
            if (sender is Border)
            {
                Border caller = (Border)sender;
                GeneralTransform transform = caller.TransformToVisual(LayoutRoot);
                Point position = transform.Transform(new Point(0, 0));
                Opacity = 0.7;
                _wtfTipLive = new WtfTip(caller, position)
                {
                    Owner = this,
                    ShowInTaskbar = false,
                    Topmost = true
                };
            }
            _wtfTipLive.Closed += _wtfTipLive_Closed;
            // ShowDialog blocks until the tip window is closed, for example by HideToolTip.
            _wtfTipLive.ShowDialog();
        }

        void _wtfTipLive_Closed(object sender, EventArgs e)
        {
            // Restores full opacity and removes any effect after the tip closes.
            Opacity = 1;
            Effect = null;
        }

        private void HideToolTip(object sender, MouseEventArgs e)
        {
            if (_wtfTipLive != null)
                _wtfTipLive.Close();
        }

        /// <summary>
        /// Shows a modal message dialog over the main window, dimming the window while the dialog
        /// is open.
        /// </summary>
        private void ShowDialog(string header, string message)
        {
            Opacity = 0.7;
            _dialogLive = new Dialog
            {
                Owner = this,
                ShowInTaskbar = false,
                Topmost = true,
                Heading = header,
                Text = message
            };
            _dialogLive.Closed += _dialogLive_Closed;
            _dialogLive.ShowDialog();
        }

        void _dialogLive_Closed(object sender, EventArgs e)
        {
            // Undoes the dimming applied when the dialog opened.
            Opacity = 1;
            Effect = null;
        }

        public bool IsOldWindowsVersion()
        {
            // Windows releases before 10 report a major version of 6 or lower.
            return Environment.OSVersion.Version.Major < 10;
        }

        private void TextSettingsSharePointAddress_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking selects the whole address, so it can be replaced or copied in one
            // step.
            TextSettingsSharePointAddress.SelectAll();
        }

        private void TextSettingsScansFolder_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TextSettingsScansFolder.SelectAll();
        }

        /// <summary>
        /// Returns the first local address that is IPv4, not loopback and not link-local
        /// (169.254.x.x), or null if there is none. For a host whose list is ::1, then a 169.254
        /// address, then a LAN IPv4 address, the LAN address is returned.
        /// </summary>
        public System.Net.IPAddress GetIpAddress()
        {

            // An empty host name makes Dns resolve the addresses of the local machine.
            System.Net.IPAddress[] addresslist = System.Net.Dns.GetHostAddresses("");
            foreach (System.Net.IPAddress theaddress in addresslist)
            {
                if (theaddress.AddressFamily.ToString() == "InterNetwork"
                    && !System.Net.IPAddress.IsLoopback(theaddress)
                    && !theaddress.ToString().StartsWith("169.254."))
                    return theaddress;
            }
            return null;
        }

        /// <summary>
        /// Resets the window to no open panel: it clears the header button styles, closes the
        /// settings sub-panels, collapses the four content rows to zero height and clears every
        /// open flag. Panel-opening methods such as OpenConnection call it first, so only one panel
        /// shows at a time.
        /// </summary>
        private void CloseAllPanels()
        {
            //explanatory BUTTONS
            ButtonHeaderDragDrop.Style = null;
            ButtonHeaderConnect.Style = null;
            ButtonHeaderSettings.Style = null;
            ButtonHeaderViewProcessed.Style = null;
            ButtonHeaderDragDrop.Style = null;

            CloseAllSettingsPanels();
            RowConnection.Height = new GridLength(0);
            RowSettings.Height = new GridLength(0);
            RowViewSavedDocuments.Height = new GridLength(0);
            RowDragDrop.Height = new GridLength(0);

            _settingsOpen = false;
            _connOpen = false;
            _viewSavedOpen = false;
            _errorsListOpen = false;
            _dragDropOpen = false;
        }

        /// <summary>
        /// Opens the connection panel, optionally with the import-settings button. Auto height
        /// sizes the row to its content.
        /// </summary>
        private void OpenConnection(bool showImportButton = true)
        {
            if (!BorderConnection.Dispatcher.CheckAccess())
            {
                OpenConnectionCallback callback = OpenConnection;
                // The single bool is passed to Invoke as the delegate's only argument.
                Dispatcher.Invoke(callback, showImportButton);
            }
            else
            {
                CloseAllPanels();
                ButtonHeaderConnect.Style = (Style)FindResource("BorderSelectedStyle");
                ButtonImportExistingSettingsFile.Visibility = showImportButton ? Visibility.Visible : Visibility.Collapsed;
                RowConnection.Height = GridLength.Auto;
                _connOpen = true;
            }
        }

        /// <summary>
        /// Collapses the four settings sub-panels, clears their button styles and resets their open
        /// flags.
        /// </summary>
        private void CloseAllSettingsPanels()
        {
            PanelSettingsProcessing.Visibility = Visibility.Collapsed;
            PanelSettingsClientMatching.Visibility = Visibility.Collapsed;
            PanelSettingsFileRenaming.Visibility = Visibility.Collapsed;
            PanelSettingsSharePoint.Visibility = Visibility.Collapsed;
            ButtonSettingsProcessing.Style = null;
            ButtonSettingsClientMatchRules.Style = null;
            ButtonSettingsFileNameRules.Style = null;
            ButtonSettingsSharePoint.Style = null;

            _settingsProcessingOpen = false;
            _settingsClientMatchOpen = false;
            _settingsFileRenameOpen = false;
            _settingsSharePointOpen = false;
        }

        private void ShowMessage(string text)
        {
            ShowMessage(text, false);
        }

        /// <summary>
        /// Shows text in the status label, with the indeterminate progress bar only when the text
        /// is non-empty and showProgressBar is true. An empty string hides the bar and blanks the
        /// label but leaves it visible.
        /// </summary>
        private void ShowMessage(string text, bool showProgressBar)
        {
            //make this thread safe
            if (!ImageProgress.Dispatcher.CheckAccess())
            {
                ShowMessageCallback callback = ShowMessage;
                Dispatcher.Invoke(callback, new object[] { text, showProgressBar });
            }
            else
            {
                LabelProgress.Background = new SolidColorBrush(Colors.Transparent);
                LabelProgress.Visibility = Visibility.Visible;
                LabelProgress.Text = text;

                if (text == "" || showProgressBar == false)
                {
                    // A zero-width progress column removes the bar's space, so the label takes the
                    // full width.
                    ColumnProgressAnimation.Width = new GridLength(0, GridUnitType.Pixel);
                    ImageProgress.Visibility = Visibility.Collapsed;
                }
                else
                {
                    ColumnProgressAnimation.Width = new GridLength(PROGRESSCOLUMN_WIDTH, GridUnitType.Pixel);
                    ImageProgress.Visibility = Visibility.Visible;
                    ImageProgress.IsIndeterminate = true;
                    ImageProgress.Orientation = System.Windows.Controls.Orientation.Horizontal;
                }
            }
        }

        /// <summary>
        /// Gives a filtered client list its unfiltered source and the minimum number of characters
        /// typed before filtering. A setting that is not a number, or lies outside the Int16 range,
        /// makes Convert.ToInt16 throw.
        /// </summary>
        private void SetFilteredListContext(Controls.FilteredClientList cbo, List<Client> list)
        {
            if (!cbo.Dispatcher.CheckAccess())
            {
                SetFilteredListContextCallback callback = SetFilteredListContext;
                Dispatcher.Invoke(callback, new object[] { cbo, list });
            }
            else
            {
                cbo.ClientsBeforeFilter = list;
                cbo.MinimumSearchLength = Convert.ToInt16(AppSettingsF.ClientListMinSearchChars);
            }
        }

        /// <summary>
        /// Replaces the combo box items with the given clients and selects the first one.
        /// </summary>
        private void SetComboBoxContext(ComboBox cbo, List<Client> list)
        {
            //make this thread safe
            if (!cbo.Dispatcher.CheckAccess())
            {
                SetComboBoxContextCallback callback = SetComboBoxContext;
                Dispatcher.Invoke(callback, new object[] { cbo, list });
            }
            else
            {
                cbo.Items.Clear();
                foreach (Client item in list)
                {
                    cbo.Items.Add(item);
                }
                cbo.SelectedIndex = 0;
            }
        }

    }
}
