/*
 * Shows pending scanned-document preview windows as tabs, adds them on a background worker and
 * passes their upload and do-not-process events on to subscribers of this frame. The caller fills
 * Windows and then calls LoadWindowsBackground. PreloadWindows then turns the oldest documents
 * into tabs, up to a configured limit. When a preview window reports a finished upload, a
 * completed do-not-process or a deletion, RemoveWindowAndTab takes it out of Windows, the
 * multi-selection and the tab strip. It then closes the frame if nothing is left, or reruns the
 * worker to fill the freed slot. Checking boxes on the tab headers keeps MultiSelectedItems and
 * MultiSelectedWindows in step and pushes batch mode to every window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using SollaRo.ScannedDocumentManager.Classes;
using SollaRo.ScannedDocumentManager.Classes.Helper;
using System.Windows.Media;
using SollaRo.CommonServicesReference.CommonClasses;
using SollaRo.ScannedDocumentManager.Properties;
using log4net;
using Microsoft.SharePoint.Client;
using Image = System.Windows.Controls.Image;
using File = System.IO.File;


namespace SollaRo.ScannedDocumentManager
{
    /// <summary>
    /// Interaction logic for ManualPreviewFrame.xaml
    /// </summary>
    public partial class ManualPreviewFrame : Window
    {
        /// <summary>
        /// Occurs when the upload to SharePoint starts
        /// </summary>
        public event EventHandler<ManualModeDocUploadedStartedEventArgs> FrameManualModeDocUploadStartedEvent;

        /// <summary>
        /// Occurs when the upload to SharePoint completed
        /// </summary>
        public event EventHandler<ManualModeDocUploadedSuccessEventArgs> FrameManualModeDocUploadCompletedEvent;

        /// <summary>
        /// Fired when the Manual Window process has started. This is fired each time notifying the primary window that the doc should be removed
        /// from the incoming doc folder
        /// </summary>
        public event EventHandler<ManualModeDocDoNotProcessEventArgs> FrameManualModeDocDoNotProcessStartedEvent;

       /// <summary>
       /// Runs PreloadWindows off the UI thread. RemoveWindowAndTab checks IsBusy before starting
       /// it again, because a BackgroundWorker rejects a second RunWorkerAsync while it is still
       /// running.
       /// </summary>
       private readonly BackgroundWorker _loadWindowsWorker;
        private readonly SettingsF AppSettingsF = SettingsF.Default;
        /// <summary>
        /// Holds every pending preview window, including those not yet shown as tabs. Closed sets
        /// it to null, and a null list makes the worker's completion handler show a message instead
        /// of the tabs.
        /// </summary>
        public List<ManualPreviewWindowF> Windows;
        /// <summary>
        /// Counts tabs added by LoadTabItem minus tabs removed by RemoveWindowFromTab.
        /// PreloadWindows compares it with the document limit, and RemoveWindowAndTab resets it to
        /// 0 once Windows is empty.
        /// </summary>
        private int _tabcounter = 0;

        /// <summary>
        /// Gets or sets the clients.
        /// </summary>
        /// <value>
        /// The clients.
        /// </value>
        public List<Client> Clients { get; set; }

        /// <summary>
        /// Gets or sets the clients list excluded.
        /// </summary>
        /// <value>
        /// The clients list excluded.
        /// </value>
        public List<Client> ClientsListExcluded { get; set; }

        /// <summary>
        /// Gets or sets the client context.
        /// </summary>
        /// <value>
        /// The client context.
        /// </value>
        public ClientContext ClientContext { get; set; }

        /// <summary>
        /// Gets or sets the multi selected items.
        /// </summary>
        /// <value>
        /// The multi selected items.
        /// </value>
        public List<FileInfo> MultiSelectedItems { get; set; }

        /// <summary>
        /// Gets or sets the multi selected windows.
        /// </summary>
        /// <value>
        /// The multi selected windows.
        /// </value>
        public List<ManualPreviewWindowF> MultiSelectedWindows { get; set; }

        /// <summary>
        /// Gets or sets the documents folder.
        /// </summary>
        /// <value>
        /// The documents folder.
        /// </value>
        public Folder DocumentsFolder { get; set; }

        /// <summary>
        /// Gets or sets the clients folder.
        /// </summary>
        /// <value>
        /// The clients folder.
        /// </value>
        public Folder ClientsFolder { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManualPreviewFrame"/> class.
        /// </summary>
        public ManualPreviewFrame()
        {
            InitializeComponent();
            Closing += ManualPreviewFrame_Closing;
            Closed += ManualPreviewFrame_Closed;
            Loaded += ManualPreviewFrame_Loaded;
            StateChanged += ManualPreviewFrame_StateChanged;
            TabManualWindows.SelectionChanged += TabManualWindows_SelectionChanged;
            // DoWork only marshals PreloadWindows onto the UI thread, so the worker thread mostly
            // waits. An exception thrown inside that dispatcher call comes back to the worker and
            // reaches the completion handler as e.Error.
            _loadWindowsWorker = new BackgroundWorker();
            _loadWindowsWorker.RunWorkerCompleted += _loadWindowsWorker_RunWorkerCompleted;
            _loadWindowsWorker.DoWork += _loadWindowsWorker_DoWork;
        }

        /// <summary>
        /// Only writes the window heights to the console. Nothing else depends on the state change.
        /// </summary>
        private void ManualPreviewFrame_StateChanged(object sender, EventArgs e)
        {
            Console.WriteLine(Height);
            Console.WriteLine(RenderSize.Height);
        }

        private void ManualPreviewFrame_Closing(object sender, CancelEventArgs e)
        {
            // Runs before the window closes and covers every window in Windows, tabbed or not, so
            // each can close its preview file.
            if (Windows != null)
            {
                foreach (var itemWindow in Windows)
                {
                    itemWindow.ClosePreviewFile();
                }
            }
        }

        private void ManualPreviewFrame_Loaded(object sender, RoutedEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                string publisher = LocalUtilsF.GetPublisher(Application.Current.Properties["AppName"].ToString());
                // Replaces the window icon with the relative image when either the skin setting or
                // the publisher read from the application name matches.
                if (AppSettingsF.Skin == "CCH" || publisher == "Wolters Kluwer")
                    this.Icon = new BitmapImage(new Uri("Images/ScannerIconCCH.ico", UriKind.Relative));
            });
        }

        /// <summary>
        /// Loads the windows in the background so the user doesn't have to wait for the page to load
        /// </summary>
        public void LoadWindowsBackground()
        {
            // Windows must be set before this call, or the completion handler shows its message
            // instead of tabs.
            _loadWindowsWorker.RunWorkerAsync();
        }

        private void _loadWindowsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            PreloadWindows();
        }

        private void _loadWindowsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed preload shows its error in place of the tabs.
            if (e.Error != null || Windows == null)
            {
                // With no error but a null Windows, the fixed reprocess message is shown whatever
                // the cause. The progress row grows to 200 pixels and the tab row collapses to 0.
                SetLabelText(LabelMessage, e.Error != null ? e.Error.Message : "A scan with this name has been recently processed. Please select Reprocess to process all scans again.");
                SetPanelMargin(PanelProgressMessage, new Thickness(0,75, 0,0));
                SetRowHeight(RowProgress, 200);
                SetRowHeight(RowTabs, 0);          
            }
            else
            {
                // Success path: pulls the message panel down, selects the first tab, hides the
                // progress row and gives the tabs a 490-pixel row.
                SetPanelMargin(PanelProgressMessage, new Thickness(0, 200, 0, 0));
                SetTabSelectedIndex(0);
                SetRowHeight(RowProgress, 0);
                SetRowHeight(RowTabs, 490);
            }
        }

        private void PreloadWindows()
        {
            // Defaults to 6 when the setting is empty. A non-numeric setting makes Convert.ToInt16
            // throw, and that exception reaches the completion handler as its error.
            int maxWinCount = 6;
            if (AppSettingsF.ManualProcessDocCount != "")
            {
                maxWinCount = Convert.ToInt16(AppSettingsF.ManualProcessDocCount);
            }

            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                if (Windows != null)
                {
                    // The count covers all pending windows, not just the ones shown as tabs.
                    LabelDocsCount.Content = Windows.Count.ToString() + " scans remaining...";

                    // The limit is checked once before the loop, not per tab added. Example: with
                    // a limit of 4 and 3 tabs showing, the 4 oldest windows are walked, and any of
                    // them not yet shown becomes a tab.
                    if (_tabcounter < maxWinCount)
                    {
                        //Don't load too many docs or the windows will be too crowded
                        foreach (var itemWindow in Windows.OrderBy(x => x.TheDocument.LastWriteTime).Take(maxWinCount))
                        {
                            if (File.Exists(itemWindow.TheDocumentPath))
                            {
                                // Tabs are matched by document name, so a window already shown is
                                // not added twice.
                                if (!IsLoadedAlready(itemWindow.TheDocumentName))
                                {
                                    itemWindow.ParentWindow = this;
                                    LoadTabItem(itemWindow);
                                }
                            }
                            else
                            {
                                // The file is gone from disk, so its window and any tab are
                                // dropped. The worker is busy at this point, so RemoveWindowAndTab
                                // does not restart it here, but it can still close the frame when
                                // this was the last window.
                                RemoveWindowAndTab(itemWindow.TheDocument);
                            }
                        }

                    }
                }
            }));
        }

        private delegate void LoadTabItemCallback(ManualPreviewWindowF window);
        /// <summary>
        /// Adds the tab on the UI thread, marshalling itself there synchronously when called from
        /// another thread. _tabcounter rises only when a tab is actually added.
        /// </summary>
        private void LoadTabItem(ManualPreviewWindowF window)
        {

            if (!TabManualWindows.Dispatcher.CheckAccess())
            {
                LoadTabItemCallback callback = new LoadTabItemCallback(LoadTabItem);
                this.Dispatcher.Invoke(callback, new object[] { window });
            }
            else
            {
                var tabItem = GetFullTabItem(window);

                TabManualWindows.Items.Add(tabItem);
                _tabcounter++;
            }
        }

        /// <summary>
        /// Wraps a preview window in a tab whose header is the file name and whose Tag is the
        /// document's FileInfo. GetTabByDocPath and the checkbox handler read that Tag.
        /// </summary>
        private TabItem GetFullTabItem(ManualPreviewWindowF window)
        {
            TabItem tabItem = new TabItem
            {
                Header = window.TheDocument.Name,
                Name = string.Format("tab{0}", TabManualWindows.Items.Count + 1),
                HorizontalAlignment = HorizontalAlignment.Stretch,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                VerticalContentAlignment = this.VerticalContentAlignment = VerticalAlignment.Top
            };
            window.ParentWindow = this;

            // IAmLoaded stops the same window from being subscribed twice if it is wrapped in a
            // tab again. A double subscription would run RemoveWindowAndTab twice for one event.
            if (!window.IAmLoaded)
            {
                window.ManualModeDocDoNotProcessStartedEvent += Window_ManualModeDocDoNotProcessStartedEvent;
                window.ManualModeDocDoNotProcessCompletedEvent += Window_ManualModeDocDoNotProcessCompletedEvent;
                window.ManualModeDocUploadStartedEvent += Window_ManualModeDocUploadStartedEvent;
                window.ManualModeDocUploadCompletedEvent += Window_ManualModeDocUploadCompletedEvent;
                window.ManualModeDocDeleteDocumentEvent += Window_ManualModeDocDeleteDocumentEvent;
            }

            tabItem.Tag = window.TheDocument;
            tabItem.Content = window;
            window.IAmLoaded = true;
            return tabItem;
        }

        /// <summary>
        /// A deleted document is removed like a finished one, which can refill the tabs or close
        /// the frame.
        /// </summary>
        private void Window_ManualModeDocDeleteDocumentEvent(object sender, ManualModeDocDoNotProcessEventArgs e)
        {
            RemoveWindowAndTab(e.Doc);
        }

        /// <summary>
        /// Returns true at the first tab whose preview window has the given document name. With no
        /// tabs, or no match, it returns false.
        /// </summary>
        private bool IsLoadedAlready(string theDocumentName)
        {
            bool isLoaded = false;

            if (TabManualWindows.Items.Count > 0)
            {
                var tabItems = TabManualWindows.Items.Cast<TabItem>().ToList();
                foreach (TabItem tabItem in tabItems)
                {
                    var tabWindow = tabItem.Content as ManualPreviewWindowF;
                    if (tabWindow != null)
                    {
                        if (tabWindow.TheDocumentName.ToString() == theDocumentName)
                        {
                            isLoaded = true;
                            break;
                        }
                    }
                }
            }

            return isLoaded;
        }

        /// <summary>
        /// Only the first newly selected tab is handled. Its window stops being treated as a
        /// preload once the user opens it.
        /// </summary>
        private void TabManualWindows_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                var tabItem = e.AddedItems[0] as TabItem;
                if (tabItem != null)
                {
                    var tabWindow = tabItem.Content as ManualPreviewWindowF;
                    if (tabWindow != null)
                    {
                        tabWindow.IsPreload = false;
                    }
                }
            }
        }

        /// <summary>
        /// Matches by file name only, not full path, and returns the first window found. It returns
        /// null when Windows is null or holds no match.
        /// </summary>
        private ManualPreviewWindowF FindWindowForDoc(FileInfo doc)
        {
            if (Windows != null)
            {
                foreach (var itemWindow in Windows)
                {
                    if (itemWindow.TheDocument.Name == doc.Name)
                    {
                        return itemWindow;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Central removal path, used for missing files, deletions, finished uploads and completed
        /// do-not-process requests.
        /// </summary>
        private void RemoveWindowAndTab(FileInfo doc)
        {
            var currentWindow = FindWindowForDoc(doc);
            if (currentWindow != null)
            {

                // Both selection lists are dropped together so they stay in step, and the
                // remaining windows get the new batch state.
                if (MultiSelectedWindows != null)
                {
                    MultiSelectedWindows.Remove(currentWindow);
                    MultiSelectedItems.Remove(doc);
                    // The tabs left show batch mode only while more than one is still selected
                    Dispatcher.Invoke(() => SetWindowForMultipleSelection(MultiSelectedItems.Count > 1));
                }

                // The window is taken out of the list before its tab, so a later preload does not
                // show it again.
                Windows.Remove(currentWindow);
                RemoveWindowFromTab(doc);

                // The last document is gone, so the counter resets and the frame closes. Otherwise
                // the worker reruns to fill the freed tab slot.
                if (Windows.Count == 0)
                {
                    _tabcounter = 0;
                    CloseWindow();
                }
                else
                {
                    if (!_loadWindowsWorker.IsBusy)
                    {
                        _loadWindowsWorker.RunWorkerAsync();
                    }
                }

            }
            else
            {
                // A document with no matching window, or a null Windows, also closes the frame.
                CloseWindow();
            }

        }

        /// <summary>
        /// Removes only the first tab whose window has the document's name, and decrements
        /// _tabcounter only when a tab is actually removed.
        /// </summary>
        private void RemoveWindowFromTab(FileInfo doc)
        {
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                var tabItems = TabManualWindows.Items.Cast<TabItem>().ToList();

                foreach (TabItem tabItem in tabItems)
                {
                    var windowItem = tabItem.Content as ManualPreviewWindowF;
                    if (windowItem != null)
                    {
                        if (windowItem.TheDocumentName.ToString() == doc.Name)
                        {
                            TabManualWindows.Items.Remove(tabItem);
                            _tabcounter--;
                            break;
                        }
                    }
                }

            }));
        }

        private void ManualPreviewFrame_Closed(object sender, EventArgs e)
        {
            // Clearing the list makes later size changes, closing checks and preloads skip their
            // loops.
            Windows = null;
        }

        private void Window_ManualModeDocUploadStartedEvent(object sender, ManualModeDocUploadedStartedEventArgs e)
        {
            // If the file has already vanished, the window and tab are removed and no start event
            // goes out.
            if (!File.Exists(e.Doc.FullName))
            {
                RemoveWindowAndTab(e.Doc);
            }
            else
            {

                // Marks the tab with the processing style before subscribers hear about the
                // upload.
                SetTabStyleProcessing(GetTabByDocPath(e.Doc.FullName));

                // Raise event notifying the console...
                FrameManualModeDocUploadStartedEvent?.Invoke(this, new ManualModeDocUploadedStartedEventArgs(e.Doc, e.NewFileName));
            }
        }

        private void Window_ManualModeDocUploadCompletedEvent(object sender, ManualModeDocUploadedSuccessEventArgs e)
        {
            // Subscribers receive a copy of the completion data, including the error message,
            // before the tab is removed. The removal can close the frame once it was the last
            // document.
            FrameManualModeDocUploadCompletedEvent?.Invoke(this, new ManualModeDocUploadedSuccessEventArgs(e.MatchField, e.MatchValue,
                e.Doc, e.UploadLocation, e.NewFileName, e.Success, e.UploadMessage) { ErrorMessage = e.ErrorMessage });
            RemoveWindowAndTab(e.Doc);
        }

        /// <summary>
        /// Removes the moved document's window and tab in the same way as a completed request.
        /// </summary>
        private void Window_ManualModeDocNonOcrMovedEvent(object sender, ManualModeDocDoNotProcessEventArgs e)
        {
            RemoveWindowAndTab(e.Doc);
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            Console.WriteLine("{0}x{1}", sizeInfo.NewSize.Width, sizeInfo.NewSize.Height);
            if (Windows != null)
            {
                foreach (var itemWindow in Windows)
                {
                    // Each previewer is 160 pixels shorter than the frame. Example: a new height
                    // of 900 gives 740. This applies to all windows in Windows, including those
                    // without a tab.
                    itemWindow.SetPreviewerHeight(sizeInfo.NewSize.Height - 160);
                }
            }
        }

        /// <summary>
        /// Only forwards the start. The window and tab stay until the matching completed event
        /// arrives.
        /// </summary>
        private void Window_ManualModeDocDoNotProcessStartedEvent(object sender, ManualModeDocDoNotProcessEventArgs e)
        {


            // Raise event notifying the console...
            FrameManualModeDocDoNotProcessStartedEvent?.Invoke(this, new ManualModeDocDoNotProcessEventArgs(e.Doc));
        }
        private void Window_ManualModeDocDoNotProcessCompletedEvent(object sender, ManualModeDocDoNotProcessEventArgs e)
        {
            RemoveWindowAndTab(e.Doc);
        }

        private delegate void ShowProgressBarCallback(bool show);
        /// <summary>
        /// Shows or collapses the progress image. Off the UI thread the change is queued with
        /// BeginInvoke, so the call returns before the visibility changes.
        /// </summary>
        private void ShowProgressBar(bool show)
        {
            if (!ImageProgress.Dispatcher.CheckAccess())
            {
                ShowProgressBarCallback callback = new ShowProgressBarCallback(ShowProgressBar);
                this.Dispatcher.BeginInvoke(callback, new object[] { show });
            }
            else
            {
                if (show)
                    ImageProgress.Visibility = Visibility.Visible;
                else
                    ImageProgress.Visibility = Visibility.Collapsed;
            }
        }

        private delegate void SetTabStyleProcessingCallback(TabItem tbItem);
        /// <summary>
        /// Uses the progress image's dispatcher for the thread check, which is the same UI
        /// dispatcher that owns the tabs. Off the UI thread the style change is queued.
        /// </summary>
        private void SetTabStyleProcessing(TabItem tbItem)
        {
            if (!ImageProgress.Dispatcher.CheckAccess())
            {
                SetTabStyleProcessingCallback callback = new SetTabStyleProcessingCallback(SetTabStyleProcessing);
                this.Dispatcher.BeginInvoke(callback, new object[] { tbItem });
            }
            else
            {
                tbItem.Style = (Style)FindResource("TabItemProcessing");
            }
        }

        private delegate void SetTabTextCallback(TabItem tbItem, string text);
        /// <summary>
        /// Appends a new line and the text to the existing header, so repeated calls stack lines. A
        /// null header becomes an empty first line.
        /// </summary>
        private void SetTabText(TabItem tbItem, string text)
        {
            if (!tbItem.Dispatcher.CheckAccess())
            {
                SetTabTextCallback callback = new SetTabTextCallback(SetTabText);
                this.Dispatcher.BeginInvoke(callback, new object[] { tbItem, text });
            }
            else
            {
                tbItem.Header = tbItem.Header?.ToString() + Environment.NewLine + text;
            }
        }

        private delegate void SetTabSelectedIndexCallback(int index);
        private void SetTabSelectedIndex(int index)
        {
        // Runs synchronously on the tab control's dispatcher from any thread.
        TabManualWindows.Dispatcher.Invoke((Action)(() => { TabManualWindows.SelectedIndex = index; }));
        }

        private delegate void SetRowHeightCallback(RowDefinition row, int height);
        /// <summary>
        /// Sets a fixed pixel height. Off the UI thread the change is queued, so it can land after
        /// later synchronous updates.
        /// </summary>
        private void SetRowHeight (RowDefinition row, int height)
        {
            if (!ImageProgress.Dispatcher.CheckAccess())
            {
                SetRowHeightCallback callback = new SetRowHeightCallback(SetRowHeight);
                this.Dispatcher.BeginInvoke(callback, new object[] { row, height });
            }
            else
            {
                row.Height = new GridLength(height);
            }
        }

        private delegate void SetPanelMarginCallback(StackPanel panel, Thickness margin);
        /// <summary>
        /// Same queued marshalling as SetRowHeight, applied to a panel's margin.
        /// </summary>
        private void SetPanelMargin(StackPanel panel, Thickness margin)
        {
            if (!ImageProgress.Dispatcher.CheckAccess())
            {
                SetPanelMarginCallback callback = new SetPanelMarginCallback(SetPanelMargin);
                this.Dispatcher.BeginInvoke(callback, new object[] { panel, margin });
            }
            else
            {
                panel.Margin = margin;
            }
        }

        private TabItem GetSelectedTab()
        {
            // Blocks until the UI thread returns the selected tab, or null when nothing is
            // selected.
            return TabManualWindows.Dispatcher.Invoke(() =>
            {
               return TabManualWindows.SelectedItem as TabItem;
            });
        }

        /// <summary>
        /// Finds the tab whose Tag FileInfo has exactly this full path. It returns null when no tab
        /// matches, and OfType skips any item that is not a TabItem.
        /// </summary>
        private TabItem GetTabByDocPath (string docPath)
        {
            TabItem tab = null;
            TabManualWindows.Dispatcher.Invoke((Action)(() =>
            {
                var tabItems = TabManualWindows.Items.OfType<TabItem>().ToList();

                var matchingTab = tabItems.FirstOrDefault(x => (x.Tag as FileInfo)?.FullName == docPath);
                if (matchingTab != null)
                {
                    tab = matchingTab;
                }
            }));

            return tab;
        }

        private delegate void SetLabelTextCallback(Label label, string content);
        /// <summary>
        /// Unlike the other setters, this marshals synchronously, so the label is updated before
        /// the call returns.
        /// </summary>
        private void SetLabelText(Label label, string content)
        {
            if (!label.Dispatcher.CheckAccess())
            {
                SetLabelTextCallback callback = new SetLabelTextCallback(SetLabelText);
                this.Dispatcher.Invoke(callback, new object[] { label, content });
            }
            else
            {
                label.Content = content;
            }
        }

        private delegate void CloseWindowCallback();
        /// <summary>
        /// Off the UI thread the close is queued rather than run. Closing the frame raises Closing,
        /// which closes every preview file, and then Closed, which sets Windows to null.
        /// </summary>
        private void CloseWindow()
        {
            if (!this.Dispatcher.CheckAccess())
            {
                CloseWindowCallback callback = new CloseWindowCallback(CloseWindow);
                this.Dispatcher.BeginInvoke(callback);
            }
            else
            {
                this.Close();
            }
        }

        private void CheckBoxMultiSelectDoc_OnChecked(object sender, RoutedEventArgs e)
        {
            // The checkbox sits in the tab header template, so its TemplatedParent is the TabItem
            // and that tab's Tag is the document.
            var tabitem = ((FrameworkElement)sender).TemplatedParent as TabItem;
            var docSelected = ((FrameworkElement)((FrameworkElement)sender).TemplatedParent).Tag as FileInfo;

            // Both lists are created lazily on the first checkbox click.
            if (MultiSelectedItems == null) MultiSelectedItems = new List<FileInfo>();
            if (MultiSelectedWindows == null) MultiSelectedWindows = new List<ManualPreviewWindowF>();

            // A document that is already selected is toggled off. Its window, its file entry and
            // the tab's selection are all cleared.
            if (MultiSelectedItems.Contains(docSelected))
            {
                var docWindow = Windows.FirstOrDefault(x => x.TheDocumentPath == docSelected.FullName);
                if (docWindow != null)
                {
                    MultiSelectedWindows.Remove(docWindow);
                }
                MultiSelectedItems.Remove(docSelected);
                tabitem.IsSelected = false;


                var selectedItem = TabManualWindows.SelectedItem;
                // If unchecking left no tab selected, the first still-checked document's tab is
                // selected, or the first tab when none are checked.
                if (selectedItem == null)
                {
                    if(MultiSelectedItems.Count > 0)
                    {
                        foreach(TabItem tab in TabManualWindows.Items)
                        {
                            var theDoc = tab.Tag as FileInfo;
                            // The == compares FileInfo references, which matches because
                            // MultiSelectedItems entries come from these same tab Tags.
                            if (theDoc == MultiSelectedItems[0])
                            {
                                tab.IsSelected = true;
                            }
                        }
                    }
                    else
                    {
                        var firstTab = TabManualWindows.Items[0] as TabItem;
                        if (firstTab != null) firstTab.IsSelected = true;
                    
                    }
                }
            }
            else
            {
                // Checking a document adds it and its window, if one exists, and brings its tab to
                // the front.
                MultiSelectedItems.Add(docSelected);
                
                var docWindow = Windows.FirstOrDefault(x => x.TheDocumentPath == docSelected.FullName);
                if (docWindow != null)
                {
                    MultiSelectedWindows.Add(docWindow);
                }

                tabitem.IsSelected = true;
            }

            // Batch mode needs at least two checked documents. Example: check A and B and the
            // count is 2, so it is on. Uncheck B and the count is 1, so it turns off.
            SetWindowForMultipleSelection((MultiSelectedItems.Count > 1));
        }

        /// <summary>
        /// Sends the same flag and both shared lists to every window in Windows, including windows
        /// without a tab.
        /// </summary>
        private void SetWindowForMultipleSelection(bool multi)
        {
            foreach (var windowitem in Windows)
            {
                windowitem.SetMultiSelected(multi, MultiSelectedItems, MultiSelectedWindows);
            }
        }

    }
}
