/*
 * Previews an Office file by converting it on a thread-pool thread into an HTML file in the temp
 * folder and then pointing the embedded web browser at it. LoadDocument sends .xlsx and .xlsm files
 * to the Excel converter and every other extension to the Word converter, starting the chosen one with
 * the delegate's BeginInvoke. The completion callback takes the converted file (or the converter's
 * error) through EndInvoke and moves back to the UI thread to navigate. _tempFileName is the state
 * the UI thread keeps: ShowDocInBrowser sets it and navigates to it, and the Navigated handler
 * raises LoadFinishedHandlerEvent, deletes the file and clears the field.
 */
#region

using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Controls;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;

#endregion

namespace SollaRo.ScannedDocumentManager.Controls
{
    /// <summary>
    ///     Interaction logic for DocoBrowser.xaml
    /// </summary>
    public partial class DocoBrowser
    {
        #region Delegates

        private delegate string ConvertDocumentDelegate(string fileName);

        #endregion

        private delegate void ShowDocInBrowserCallback(string tempFileName, Exception error);


        #region Attributes

        /// <summary>
        /// Set and read on the UI thread; null or empty means no converted file is waiting to be
        /// shown or deleted.
        /// </summary>
        private string _tempFileName = null;

        #endregion

        #region Events/Handlers
        public delegate void LoadFinished(object sender, object e);
        public event LoadFinished LoadFinishedHandlerEvent;

        #endregion

        #region Constructors

        public DocoBrowser()
        {
            InitializeComponent();
            DocWebBrowser.Navigated += DocWebBrowser_Navigated;
        }

        /// <summary>
        /// Acts only while a converted file is pending, so navigations with nothing pending raise
        /// no event. An exception from a subscriber or from File.Delete is swallowed, and in that
        /// case _tempFileName keeps its value.
        /// </summary>
        private void DocWebBrowser_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            if (!String.IsNullOrEmpty(_tempFileName))
            {
                try
                {
                    LoadFinishedHandlerEvent?.Invoke(this, null);
                    File.Delete(_tempFileName);
                    _tempFileName = String.Empty;
                }
                catch (Exception)
                {

                }
            }
        }

        private void ShowDocInBrowser(string tempFileName, Exception error)
        {
            // Called from the conversion callback on a worker thread. Off the UI thread, the
            // method re-enters itself through Dispatcher.Invoke, which blocks the worker until the
            // navigation call has been made.
            if (!GridControls.Dispatcher.CheckAccess())
            {
                ShowDocInBrowserCallback callback = new ShowDocInBrowserCallback(ShowDocInBrowser);
                Dispatcher.Invoke(callback, tempFileName, error);
            }
            else if (error != null)
            {
                // The conversion failed: its message is shown in place of the document, and the
                // host stops waiting.
                DocWebBrowser.NavigateToString(System.Net.WebUtility.HtmlEncode(error.Message));
                LoadFinishedHandlerEvent?.Invoke(this, null);
            }
            else
            {
                // A converted file still kept here (not yet shown, or left undeleted) makes way
                // for this later one.
                try
                {
                    if (!String.IsNullOrEmpty(_tempFileName)) File.Delete(_tempFileName);
                }
                catch (Exception)
                {
                }
                _tempFileName = tempFileName;
                DocWebBrowser.Navigate(_tempFileName);
            }

            
        }

        #endregion

        public void LoadDocument(string fileName)
        {
            // ToLower makes the test case-insensitive, so "Book.XLSX" goes to Excel. A null
            // fileName gives a null extension, which takes the Word path.
            var ext = Path.GetExtension(fileName)?.ToLower();

            if (ext == ".xlsx" || ext == ".xlsm")
            {
                var converter = new ConvertDocumentDelegate(ConvertDocumentXls);
                // The conversion runs on a thread-pool thread, and DocumentConversionComplete is
                // called once it returns or throws; the delegate goes along for its EndInvoke.
                converter.BeginInvoke(fileName, DocumentConversionComplete, converter);
            }

            if (ext != ".xlsx" && ext != ".xlsm")
            {
                var converter = new ConvertDocumentDelegate(ConvertDocument);
                converter.BeginInvoke(fileName, DocumentConversionComplete, converter);
            }
        }

        private string ConvertDocumentXls(string fileName)
        {
            Excel.ApplicationClass excel = null;
            Excel.Workbook workbook = null;
            try
            {
                // open excel
                object workbookFile = fileName;
                // Turning off DisplayAlerts keeps this hidden Excel instance from stopping on
                // dialogs during open and save.
                excel = new Excel.ApplicationClass { DisplayAlerts = false };

                // open document
                workbook = excel.Workbooks.Open(workbookFile.ToString());

                // The path stays with this conversion and is handed back once the HTML file has
                // been written.
                var tempFileName = GetTempFile("html");
                object filePath = tempFileName;
                object fileFormat = Excel.XlFileFormat.xlHtml;
                workbook.SaveAs(filePath, fileFormat, Type.Missing, Type.Missing,
                                Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange,
                                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                // close the document
                workbook.Close(false, Type.Missing, Type.Missing);

                // clean up
                excel.Workbooks.Close();
                return tempFileName;
            }
            finally
            {
                // Quit Excel here, so it also quits when Open or SaveAs throws
                excel?.Quit();
                excel = null;
            }
        }

        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private string ConvertDocument(string fileName)
        {
            object oMissing = System.Reflection.Missing.Value;
            object oDocFile = fileName;
            object oReadOnly = false;
            Word.ApplicationClass word = null;

            try
            {
                // Each call starts its own Word instance. Quit in the finally block runs even if
                // Open or SaveAs throws, and it passes oReadOnly (false) as the save-changes
                // argument so the document is not saved again.
                word = new Word.ApplicationClass();

                // open document
                Word.Document doc = word.Documents.Open(ref oDocFile, ref oMissing, ref oReadOnly, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);

                var tempFileName = GetTempFile("html");
                object oSaveFileAs = tempFileName;
                object oFileFormat = Word.WdSaveFormat.wdFormatHTML;

                doc.SaveAs(ref oSaveFileAs, ref oFileFormat, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                        ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
                return tempFileName;
            }
            finally
            {
                word?.Quit(ref oReadOnly, ref oMissing, ref oMissing);
            }
        }

        private string GetTempFile(string extension)
        {
                // The random name's extension is swapped: "k3f9x2ab.q1z" becomes "k3f9x2ab.html"
                // under the temp path. No file is created here; the converter's SaveAs creates it.
                return Path.Combine(Path.GetTempPath(), Path.ChangeExtension(Path.GetRandomFileName(), extension));
        }

        /// <summary>
        /// Runs on the worker thread, which is why ShowDocInBrowser does its own dispatcher check.
        /// EndInvoke hands back the converted file, or rethrows the converter's error.
        /// </summary>
        private void DocumentConversionComplete(IAsyncResult result)
        {
            string tempFileName = null;
            Exception error = null;
            try
            {
                tempFileName = ((ConvertDocumentDelegate)result.AsyncState).EndInvoke(result);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            ShowDocInBrowser(tempFileName, error);
        }

    }
}
