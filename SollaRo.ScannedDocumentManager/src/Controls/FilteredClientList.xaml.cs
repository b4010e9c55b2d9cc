/*
 * Lets the user find one client in ClientsBeforeFilter by typing into SearchBox. Each key release
 * other than Down does one of two things. If the text is shorter than MinimumSearchLength, it
 * clears the results. Otherwise it hands the text to a BackgroundWorker that fills ClientsFiltered
 * with clients whose name or group list contains it, and stamps each match with that Query for the
 * item template. The completion handler binds ClientsFiltered to ComboResults and opens it, or
 * shows "No results found", using the _found and _resultCount flags the worker left. Choosing an
 * item stores it in SelectedClient, writes its name and a tooltip into SearchBox, and raises
 * ClientSelectedHandlerEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using SollaRo.CommonServicesReference.CommonClasses;

namespace SollaRo.ScannedDocumentManager.Controls
{
    /// <summary>
    /// Interaction logic for FilteredClientList.xaml
    /// </summary>
    public partial class FilteredClientList : UserControl
    {
        /// <summary>
        /// Brush for the status label under the box. It is applied once, in the Loaded handler.
        /// </summary>
        public static readonly DependencyProperty SearchTextColorProperty =
            DependencyProperty.Register("SearchTextColor", typeof(SolidColorBrush), typeof(FilteredClientList), new PropertyMetadata(Brushes.Black));

        public SolidColorBrush SearchTextColor
        {
            get => (SolidColorBrush)GetValue(SearchTextColorProperty); 
            set => SetValue(SearchTextColorProperty, value);
        }

        /// <summary>
        /// Registered without metadata, so it defaults to 0 unless set. With 0, every key release
        /// starts a search, even on an empty box.
        /// </summary>
        public static readonly DependencyProperty MinimumSearchLengthProperty =
            DependencyProperty.Register("MinimumSearchLength", typeof(short), typeof(FilteredClientList));

        public short MinimumSearchLength
        {
            get => (short)GetValue(MinimumSearchLengthProperty);
            set => SetValue(MinimumSearchLengthProperty, value);
        }

        public static readonly DependencyProperty SearchBoxWidthProperty =
            DependencyProperty.Register("SearchBoxWidth", typeof(double), typeof(FilteredClientList), new PropertyMetadata(double.NaN));

        /// <summary>
        /// Set the SearchBox Width to resize the control. Automatically adjusts all other components..
        /// </summary>
        public double SearchBoxWidth
        {
            get => (double)GetValue(SearchBoxWidthProperty);
            set => SetValue(SearchBoxWidthProperty, value);
        }
        
        public List<Client> ClientsBeforeFilter { get; set; }    // used to house all the client data. set into this property, do not set directly onto SearchBox
        public List<Client> ClientsFiltered { get; set; }        // data is imported into this list
        public List<Client> ClientsListExcluded { get; set; }      // data is imported into this list
        public Client SelectedClient { get; set; }               // returns selected client when user clicks a combobox item

        public delegate void ClientSelected(object sender, object e);
        /// <summary>
        /// Raised with null arguments whenever the selection or search state changes, so listeners
        /// read SelectedClient to learn the current client, which may be null.
        /// </summary>
        public event ClientSelected ClientSelectedHandlerEvent;
         
        private readonly BackgroundWorker _searchWorker;          // used for actions behind ui
        private string _query;                                  // used to detect when user has finished typing query so we can perform search
        /// <summary>
        /// Reset to false on every searching key release and set true by the worker only when at
        /// least one client matched. The completion handler reads it to choose between binding
        /// results and showing "No results found".
        /// </summary>
        private bool _found = false;
        /// <summary>
        /// Match count from the last search, written on the worker thread and shown in the "{n}
        /// clients found" message.
        /// </summary>
        private int _resultCount = 0;


        /// <inheritdoc />
        public FilteredClientList()
        {
            InitializeComponent();
            _searchWorker = new BackgroundWorker { WorkerSupportsCancellation = true };

            _searchWorker.DoWork += _searchWorker_DoWork;  // assign handler for when user types input
            _searchWorker.RunWorkerCompleted += _searchWorker_RunWorkerCompleted;  // assign handler for when results are ready
            ComboResults.SelectionChanged += ComboResults_SelectionChanged;
            ComboResults.KeyUp += ComboResults_KeyUp;
            ComboResults.DropDownOpened += ComboResults_DropDownOpened;
            SearchBox.GotFocus += SearchBox_GotFocus;
            SearchBox.LostFocus += SearchBox_LostFocus;
            Loaded += FilteredClientList_Loaded;
        }

        // Open the Dropdown and force it to scroll to the top - will fix problem when creating another client and dropdown does not scroll to the top when opened
        private void ComboResults_DropDownOpened(object sender, EventArgs e)
        {
            // An empty list closes the dropdown as soon as it opens, so no blank popup is shown.
            if (ComboResults.HasItems)
            {
                if (ComboResults.SelectedIndex == -1 && _scvComboBox != null)
                {
                    _scvComboBox.ScrollToHome();
                }
            }
            else
            {
                ComboResults.IsDropDownOpen = false;
            }
        }

        /// <summary>
        /// Stays null until the dropdown's ScrollViewer first raises ScrollChanged. Until then,
        /// DropDownOpened cannot scroll to the top.
        /// </summary>
        ScrollViewer _scvComboBox = null;
        private void ComboResults_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Only the first ScrollChanged that comes from a ScrollViewer is kept. Later calls do
            // nothing because of this null check.
            if (_scvComboBox == null)
            {
                _scvComboBox = e.OriginalSource as ScrollViewer;

                //remove it from events
                if (_scvComboBox != null)
                    _scvComboBox.ScrollChanged -= ComboResults_ScrollChanged;
            }
        }

        /// <summary>
        /// Together with SearchBox_GotFocus, keeps "Search..." as placeholder text: it is restored
        /// when the box is left empty and removed when focus returns.
        /// </summary>
        private void SearchBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (SearchBox.Text == "")
            {
                SearchBox.Text = "Search...";
            }
        }

        private void SearchBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (SearchBox.Text == "Search...")
            {
                SearchBox.Text = "";
            }
        }

        private void ComboResults_KeyUp(object sender, KeyEventArgs e)
        {
            // Steps the selection on key release. Up stops at the first item, and Down stops at
            // the last.
            if (ComboResults.HasItems)
            {
                if (e.Key == Key.Up)
                {
                    int index = ComboResults.SelectedIndex;
                    if (index > 0)
                        ComboResults.SelectedIndex = index - 1;
                }
                else if (e.Key == Key.Down)
                {
                    int index = ComboResults.SelectedIndex;
                    if (index < ComboResults.Items.Count - 1)
                        ComboResults.SelectedIndex = index + 1;
                }
            }
        }

        private void FilteredClientList_Loaded(object sender, RoutedEventArgs e)
        {
            // Uses MinimumSearchLength as it stands at load time, so the value should be set
            // before the control loads.
            SetMessage($"Enter {MinimumSearchLength} characters to search...");
            TextSearchMessage.Foreground = SearchTextColor;
        }

        /// <summary>
        /// fires when user selects an item in the combobox
        /// </summary>
        private void ComboResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var client = ComboResults.SelectedItem as Client;
            // Items whose name begins with "No more results" never become SelectedClient, but the
            // event below is still raised for every change. That includes the selection clearing
            // when ItemsSource is set to null.
            if (client != null && !client.Name.StartsWith("No more results"))
            {
                SetSelectedClient(client);
            }
            ClientSelectedHandlerEvent?.Invoke(this, null);
        }
         

        private void _searchWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // A fresh list each run leaves the list currently bound to ComboResults untouched
            // while the worker thread fills this one.
            ClientsFiltered = new List<Client>();
            SearchClients(_query);
            e.Cancel = _searchWorker.CancellationPending;
        }

        //fires when search worker is finished searching
        private void _searchWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread, because the worker was started from the key handler, so it
            // can set ItemsSource and IsDropDownOpen directly. A search cancelled by later typing
            // is run again for the text now in the box.
            if (e.Cancelled)
            {
                _found = false;
                _searchWorker.RunWorkerAsync();
                return;
            }
            if (!_found)
            {
                ComboResults.ItemsSource = null;
                ComboResults.IsDropDownOpen = false;
                SetMessage("No results found");
            }
            else
            {
                ComboResults.ItemsSource = ClientsFiltered;
                ComboResults.IsDropDownOpen = true;
                SetMessage($"{_resultCount} clients found");
            }
        }

        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Down moves focus into the results and selects the first item. That selection fills
            // SearchBox through SetSelectedClient, and because setting Text raises no KeyUp, no
            // new search starts.
            if (e.Key == Key.Down)
            {
                ComboResults.Focus();    // navigate combobox on down arrow
                if (ComboResults.HasItems)
                {
                    ComboResults.SelectedIndex = 0;
                }

            }
            else
            {
                // Every other key, including arrows other than Down and Enter, rereads the box and
                // may start a new search.
                _query = (sender as TextBox).Text;   // detect user input
                _found = false;
                // Example: with MinimumSearchLength 3 and "ab" typed, the selection is cleared,
                // the dropdown is closed and emptied, and the message reads "Enter 1 characters to
                // search...".
                if (_query.Length < MinimumSearchLength)      // only search if input is greater than x characters
                {
                    SetSelectedClient(null);   // when user removes input because below x characters then it wont search so the selected client has to be set to null
                    ClientSelectedHandlerEvent?.Invoke(this, null);
                    SetMessage($"Enter {MinimumSearchLength - _query.Length} characters to search...");
                    ComboResults.IsDropDownOpen = false;
                    ComboResults.ItemsSource = null;
                }
                else
                {
                    SetMessage("Searching...");
                    // A busy search is cancelled, and its completion handler starts the new one:
                    // the worker stays busy until that handler has run on this thread.
                    if (_searchWorker.IsBusy)
                    {
                        _searchWorker.CancelAsync();
                    }
                    // RunWorkerAsync is only called when the worker is idle, because calling it on
                    // a busy BackgroundWorker throws.
                    if (!_searchWorker.IsBusy)
                    {
                        _searchWorker.RunWorkerAsync();
                    }
                }
            }
        }
         

        /// <summary>
        /// Runs on the worker thread. ClientsBeforeFilter must be non-null, and every client needs
        /// a non-null Name and GroupsList, because both are lowered before matching.
        /// </summary>
        private void SearchClients(string query)
        {
            SelectedClient = null;  // this will be re-assigned if a match updates the combobox selectedindex or user selects from combobox
            // The match is a case-insensitive substring test on either field. Example: the query
            // "smi" matches a client named "Smith Ltd" or one whose group list contains
            // "Smithfield".
            var clientMatches = ClientsBeforeFilter.Where(x => x.Name.ToLower().Contains(query.ToLower()) || x.GroupsList.ToLower().Contains(query.ToLower())).ToList();

            _resultCount = clientMatches.Count();


            if (_resultCount > 0)
            {
                _found = true;
                if (ClientsFiltered == null) ClientsFiltered = new List<Client>();
                ClientsFiltered.AddRange(clientMatches);
                // Query is written onto the shared Client objects, which also sit in
                // ClientsBeforeFilter. The item template binds Query from each item as the
                // converter's first value.
                ClientsFiltered.ForEach(c => { c.Query = query; });
            }
        }

        private delegate void SetMessageCallback(string text);
        /// <summary>
        /// Safe to call from the worker thread, because off the UI thread it re-invokes itself
        /// synchronously through the Dispatcher before touching the label.
        /// </summary>
        public void SetMessage(string text)
        {
            if (!ComboResults.Dispatcher.CheckAccess())
            {
                SetMessageCallback callback = SetMessage;
                Dispatcher.Invoke(callback, text);
            }
            else
            {
                TextSearchMessage.Content = text;
            }
        }

        private delegate void SetSearchBoxCallback(Client clientMatch);
        private void SetSearchBox(Client clientMatch)
        {
            if (!ComboResults.Dispatcher.CheckAccess())
            {
                SetSearchBoxCallback callback = SetSearchBox;
                Dispatcher.Invoke(callback, clientMatch);
            }
            else
            {
                // The client code shown is Title, or ID when Title is null or empty. Example:
                // Title "", ID "C12", Name "Acme" gives "Client code: C12" then "Name: Acme", with
                // a "Group:" line only when GroupsList is not an empty string.
                string clientCode = clientMatch.Title;
                if (string.IsNullOrEmpty(clientMatch.Title))
                {
                    clientCode = clientMatch.ID;
                }

                string clientName = clientMatch.Name;
                string groups = clientMatch.GroupsList;

                string tooltip = "Client code: " + clientCode + Environment.NewLine + "Name: " + clientName;
                if (groups != "")
                {
                    tooltip = tooltip + Environment.NewLine + "Group: " + groups;
                }

                // Setting Text from code raises no KeyUp, so showing the chosen name does not
                // start another search.
                SearchBox.Text = clientMatch.Name;
                SearchBox.ToolTip = tooltip;

                SetMessage($"Enter {MinimumSearchLength} characters to search...");
            }
        }

        private delegate void ResetComboCallback();
        private void ResetCombo()
        {
            if (!ComboResults.Dispatcher.CheckAccess())
            {
                ResetComboCallback callback = ResetCombo;
                Dispatcher.Invoke(callback);
            }
            else
            {
                ComboResults.IsDropDownOpen = false;
                ComboResults.ItemsSource = null;
            }
        }

        /// <summary>
        /// Wired to double-click and keyboard focus, so entering the box selects its whole text for
        /// overtyping.
        /// </summary>
        void SelectAddress(object sender, RoutedEventArgs e)
        {
            var tb = sender as TextBox;
            if (tb != null)
            {
                tb.SelectAll();
            }
        }

        /// <summary>
        /// The first click on an unfocused box is swallowed and turned into a focus call. The caret
        /// placement from that click therefore cannot undo the SelectAll done on GotKeyboardFocus.
        /// </summary>
        void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            var tb = sender as TextBox;
            if (tb != null)
            {
                if (!tb.IsKeyboardFocusWithin)
                {
                    e.Handled = true;
                    tb.Focus();
                }
            }
        }
         
         
        /// <summary>
        /// Passing null only clears SelectedClient and leaves the box text and tooltip as they
        /// were.
        /// </summary>
        public void SetSelectedClient(Client clientMatch)
        {
            SelectedClient = clientMatch;
            if (clientMatch != null)
            {
                SetSearchBox(clientMatch);
            }
        }
         

        private void SearchBox_OnKeyDown(object sender, KeyEventArgs e)
        {
        }
    }

    

}
