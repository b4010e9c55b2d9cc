/*
 * Handles the settings panels for matching scanned documents to clients: the word find/replace
 * list, which client and custom fields to match on, client exclusions, client list refresh and
 * search options, and a drag-and-drop area that moves files into the scan folder. Every setting is
 * kept in AppSettingsF as a delimited string or simple value. Each change rebuilds that value from
 * the current controls and calls AppSettingsF.Save at once. The collapsible rows each use an open
 * flag and a toggle handler, which calls CloseAllClientMatchingRows before opening its own row.
 * Document processing starts a background worker, which gathers the scan folder's files on the UI
 * thread and then processes them either all at once in manual mode or one at a time.
 */
using SollaRo.CommonServicesReference.CommonClasses;
using SollaRo.ScannedDocumentManager.Classes;
using SollaRo.ScannedDocumentManager.Controls;
using SollaRo.SharePoint.Api;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.SharePoint.Client;
using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Xceed.Words.NET;
using Xceed.Document.NET;
using Border = System.Windows.Controls.Border;
using Color = System.Drawing.Color;
using DataFormat = System.Windows.DataFormats;
using Excel = Microsoft.Office.Interop.Excel;
using Image = System.Windows.Controls.Image;
using RadioButton = System.Windows.Controls.RadioButton;
using RichTextBox = System.Windows.Controls.RichTextBox;
using Label = System.Windows.Controls.Label;

namespace SollaRo.ScannedDocumentManager
{
    /// <summary>
    /// Interaction logic for MainWindowF.xaml
    /// </summary>
    
    public partial class MainWindowF
    {
        #region Word Find/Replace

        /// <summary>
        /// Collapses the row to zero height and shows the right arrow. The open flag it clears is
        /// what the toggle handlers test to decide between opening and closing.
        /// </summary>
        private void CloseWordEquivalencyRow()
        {
            RowWordEquivalency.Height = new GridLength(0);
            ImageWordEquivalencyArrow.Source = _rightArrow;
            _clientMatchingWordEquivalencyIsOpen = false;
        }

        private void OpenWordEquivalencyRow()
        {
            RowWordEquivalency.Height = new GridLength(CLIENTMATCH_ROWHEIGHT);
            ImageWordEquivalencyArrow.Source = _downArrow;
            _clientMatchingWordEquivalencyIsOpen = true;
        }

        /// <summary>
        /// Builds the default list in the format LoadWordEquivalents parses: each entry is
        /// "find#!#replace" followed by "|". The trailing "|" leaves an empty last piece after
        /// Split, which the loader skips. A find word listed twice, such as "Superannuation Fund",
        /// becomes two separate rows.
        /// </summary>
        private string GetWordEquivalencyDefaults()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("Proprietary Limited#!#Pty Ltd|");
            sb.Append("Proprietary Limited#!#P/L|");
            sb.Append("Limited#!#Ltd|");
            sb.Append("P/L#!#Pty Ltd|");
            // The replacement here is the literal text "&amp;", not a single ampersand.
            sb.Append("and#!#&amp;|");
            sb.Append("Co#!#Company|");
            sb.Append("Inc#!#Incorporated|");
            sb.Append("Unit Trust#!#UT|");
            sb.Append("Family Trust#!#FT|");
            sb.Append("Superannuation Fund#!#Super Fund|");
            sb.Append("Superannuation Fund#!#SF|");
            sb.Append("T/A#!#Trading as|");
            sb.Append("Association#!#Assoc|");
            sb.Append("Estate#!#Est|");
            sb.Append("No#!#Number|");
            return sb.ToString();
        }

        /// <summary>
        /// Rebuilds the word equivalents panel from WordEquivalentsNew, one WordFindReplace row per
        /// non-empty "|"-separated entry, and wires each row's add, remove, change and move events
        /// back to this window. String.Split always returns at least one element, so the panel is
        /// always cleared, and an empty setting leaves it with no rows.
        /// </summary>
        private void LoadWordEquivalents()
        {
            bool showRemoveButton = false;
            string[] wordEquivalentParts = AppSettingsF.WordEquivalentsNew.Split('|');

            if (wordEquivalentParts.Any())
            {
                ClearStackPanel(StackPanelWordEquivalents);
                for (int i = 0; i < wordEquivalentParts.Count(); i++)
                {
                    if (wordEquivalentParts[i] != string.Empty)
                    {
                        // Only the entry at index 0 is built with showRemoveButton false. Once any
                        // later entry is seen the flag stays true, so only the first row is
                        // built without a remove button.
                        if (i != 0) showRemoveButton = true;
                        // For "Limited#!#Ltd" the separator is at 7, so the find text is "Limited"
                        // and the replacement starts at 7 + 3 = 10, giving "Ltd". An entry with no
                        // "#!#" gives -1, and Substring(0, -1) throws ArgumentOutOfRangeException.
                        int separatorIdx = wordEquivalentParts[i].IndexOf("#!#", StringComparison.Ordinal);
                        string wordToFind = wordEquivalentParts[i].Substring(0, separatorIdx);
                        string wordToReplace = wordEquivalentParts[i].Substring(separatorIdx + 3);
                        // The index passed is the position in the split array, so skipped empty
                        // entries still count. The same WORD_WIDTH is used for both text boxes.
                        WordFindReplace wordFindReplaceControl = new WordFindReplace(wordToFind, wordToReplace, showRemoveButton, WORD_WIDTH, WORD_WIDTH, i);
                        wordFindReplaceControl.AddAnotherWordFindReplaceHandlerEvent +=
                            WordEquivalentsControl_AddAnotherWordFindReplaceHandlerEvent;
                        wordFindReplaceControl.RemoveAnotherWordFindReplaceHandlerEvent +=
                            WordEquivalentsControl_RemoveAnotherWordFindReplaceHandlerEvent;
                        wordFindReplaceControl.WordFindReplaceChangedHandlerEvent +=
                            WordEquivalentsControl_WordFindReplaceChangedHandlerEvent;
                        wordFindReplaceControl.MoveItemRankingHandlerEvent += WordFindReplace_MoveItemRankingHandlerEvent;

                        AddFindReplaceControlToStackPanel(StackPanelWordEquivalents, wordFindReplaceControl);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the word equivalents back from the panel's children in their current visual
        /// order, so the order on screen is the saved order. Children that are not WordFindReplace
        /// rows are ignored. Every edit, removal and move calls this and replaces the whole
        /// setting.
        /// </summary>
        private void SaveWordEquivalentOptions()
        {
            StringBuilder sb = new StringBuilder();
            
            foreach (var child in StackPanelWordEquivalents.Children)
            {
                if (child is WordFindReplace wordFindReplace)
                {
                    // Rows with either box empty are left out of the saved string. A freshly added
                    // blank row therefore vanishes on the next load unless both sides are filled
                    // in. So are rows whose text holds "|", which would split when read back.
                    if (wordFindReplace.TextBoxWordToFind.Text != string.Empty && wordFindReplace.TextBoxWordAppend.Text != string.Empty && !(wordFindReplace.TextBoxWordToFind.Text + wordFindReplace.TextBoxWordAppend.Text).Contains("|"))
                    {
                        // Each saved entry ends with "|", for example "Limited#!#Ltd|". Typed text
                        // containing "#!#" would move the split between find and replace.
                        sb.AppendFormat("{0}#!#{1}|", wordFindReplace.TextBoxWordToFind.Text, wordFindReplace.TextBoxWordAppend.Text);
                    }
                }
            }

           // If every row was filtered out, the setting becomes an empty string.
           AppSettingsF.WordEquivalentsNew = sb.ToString();
           AppSettingsF.Save();
        }

        /// <summary>
        /// Appends a blank row that has a remove button. Its index is the current child count, the
        /// position it takes. Nothing is saved here; the row reaches the setting only once a change
        /// event fires with both boxes filled.
        /// </summary>
        private void WordEquivalentsControl_AddAnotherWordFindReplaceHandlerEvent(object sender, WordFindReplace.AddAnotherWordFindReplaceEventArgs e)
        {
            int index = StackPanelWordEquivalents.Children.Count;
            WordFindReplace wordFindReplaceControl = new WordFindReplace(string.Empty, string.Empty, true, WORD_WIDTH, WORD_WIDTH, index);

            wordFindReplaceControl.AddAnotherWordFindReplaceHandlerEvent +=
                WordEquivalentsControl_AddAnotherWordFindReplaceHandlerEvent;
            wordFindReplaceControl.RemoveAnotherWordFindReplaceHandlerEvent +=
                WordEquivalentsControl_RemoveAnotherWordFindReplaceHandlerEvent;
            wordFindReplaceControl.WordFindReplaceChangedHandlerEvent += WordEquivalentsControl_WordFindReplaceChangedHandlerEvent;
            wordFindReplaceControl.MoveItemRankingHandlerEvent += WordFindReplace_MoveItemRankingHandlerEvent;

            StackPanelWordEquivalents.Children.Add(wordFindReplaceControl);
            ScrollViewerWordEquivalents.ScrollToEnd();
        }

        /// <summary>
        /// Any edit in any row saves the whole list again, not just that row.
        /// </summary>
        private void WordEquivalentsControl_WordFindReplaceChangedHandlerEvent(object sender, object e)
        {
            SaveWordEquivalentOptions();
        }

        /// <summary>
        /// The sender is the row itself. Removing it before saving drops its entry from the stored
        /// string.
        /// </summary>
        private void WordEquivalentsControl_RemoveAnotherWordFindReplaceHandlerEvent(object sender, WordFindReplace.RemoveAnotherWordFindReplaceEventArgs e)
        {
            StackPanelWordEquivalents.Children.Remove((WordFindReplace)sender);
            SaveWordEquivalentOptions();
        }

        /// <summary>
        /// Moves a word equivalent or an append/prepend word row one place up or down in its list,
        /// then saves that list in its new order, the order the renaming and matching use.
        /// </summary>
        private void WordFindReplace_MoveItemRankingHandlerEvent(object sender, WordFindReplace.MoveItemDirectionArgs e)
        {
            var row = (WordFindReplace)sender;
            var panel = (StackPanel)row.Parent;
            // "Up" subtracts one; any other direction adds one. For a row at index 2, Up gives 1
            // and Down gives 3.
            int index = panel.Children.IndexOf(row) + (e.Direction == "Up" ? -1 : 1);
            // Moving the first row up or the last row down gives an index outside the panel, so
            // nothing moves and nothing is saved.
            if (index < 0 || index >= panel.Children.Count) return;
            // The target index is worked out before removal. With five rows, moving index 2 down
            // gives 3. After removal four rows remain, and inserting at 3 puts the row after the
            // one that was at 3, swapping the two.
            panel.Children.Remove(row);
            panel.Children.Insert(index, row);
            // The panel's identity decides which setting is written. Any panel other than
            // StackPanelWordEquivalents is saved as the append/prepend list.
            if (panel == StackPanelWordEquivalents) SaveWordEquivalentOptions();
            else SaveWordFindAppendOptions();
        }
        #endregion

        #region Client Match Options

        /// <summary>
        /// Recreates the candidate client fields and then checks the ones named in
        /// ClientMatchFields. "Name" is always created checked and disabled, and "Tax Number" is
        /// offered only under the "CCH" skin. Names in the setting that match no item are ignored.
        /// Save runs on every call, even when nothing changed, and the list view is then bound to
        /// the rebuilt items.
        /// </summary>
        private void BindClientMatchFieldsSettings()
        {
            ClientFieldsToMatch.Clear();
            ClientFieldsToMatch.Add(new CheckableItem<string>("Name") {IsEnabled = false, IsChecked = true, RemoveWhiteSpace = false});
            ClientFieldsToMatch.Add(new CheckableItem<string>("Company Number"));
            ClientFieldsToMatch.Add(new CheckableItem<string>("Business Number"));

            if (AppSettingsF.Skin == "CCH")
            {
                ClientFieldsToMatch.Add(new CheckableItem<string>("Tax Number"));
            }

            ClientFieldsToMatch.Add(new CheckableItem<string>("ID"));

            // Entries look like "Name|1,ID|2,". RemoveEmptyEntries drops the piece after the
            // trailing comma, and only the part before "|" is compared; the number after it is not
            // read here.
            string [] fieldsToMatch = AppSettingsF.ClientMatchFields.Split(new string[] { "," },
                StringSplitOptions.RemoveEmptyEntries);

            if (fieldsToMatch.Any())
            {
                foreach (string field in fieldsToMatch)
                {
                    string[] namePart = field.Split('|');

                    for (int i = 0; i < ClientFieldsToMatch.Count; i++)
                    {
                        if (ClientFieldsToMatch[i].Value == namePart[0])
                        {
                            ClientFieldsToMatch[i].IsChecked = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                // A bare "Name" still parses on the next load, because Split('|') then returns
                // just ["Name"].
                AppSettingsF.ClientMatchFields = "Name";
            }

            AppSettingsF.Save();
            SetItemsSourceListView(ListViewClientFields, ClientFieldsToMatch);
        }

        /// <summary>
        /// When this row is closed, every matching row is closed first and then this one opens;
        /// when it is open, only this row closes. The other toggle handlers below follow the same
        /// pattern.
        /// </summary>
        private void ButtonClientMatchingOptions_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!_clientMatchingClientOptionsIsOpen)
            {
                CloseAllClientMatchingRows();
                OpenClientMatchingOptionsRow();
            }
            else
            {
                CloseClientMatchingOptionsRow();
            }
        }

        private void CloseClientMatchingOptionsRow()
        {
            RowClientMatching.Height = new GridLength(0);
            ImageClientMatchingArrow.Source = _rightArrow;
            _clientMatchingClientOptionsIsOpen = false;
        }

        private void OpenClientMatchingOptionsRow()
        {
            RowClientMatching.Height = new GridLength(CLIENTMATCH_ROWHEIGHT);
            ImageClientMatchingArrow.Source = _downArrow;
            _clientMatchingClientOptionsIsOpen = true;
        }

        /// <summary>
        /// Toggles the clicked item, found through the Border's DataContext. It then stores every
        /// checked item in the list view as "Value|CheckOrder," and rebinds. The rebind always
        /// recreates "Name" as checked, so Name comes back checked even on a pass where a click
        /// unchecked it and left it out of the saved string. A sender that is not a Border still
        /// triggers the save and rebind.
        /// </summary>
        public void ClientFieldSelected(object sender, MouseButtonEventArgs e)
        {
            if (sender is Border border)
            {
                CheckableItem<string> item = border.DataContext as CheckableItem<string>;
                if (item != null) item.IsChecked = !item.IsChecked;
            }

            // The cleared value is only held in memory; it is replaced at 274 before anything is
            // saved.
            AppSettingsF.ClientMatchFields = string.Empty;
            StringBuilder sb = new StringBuilder();

            foreach (var item in ListViewClientFields.Items)
            {
                CheckableItem<string> cItem = (CheckableItem<string>)item;
                if (cItem.IsChecked) sb.AppendFormat("{0}|{1},", cItem.Value, cItem.CheckOrder);
            }

            AppSettingsF.ClientMatchFields = sb.ToString();
            AppSettingsF.Save();

            BindClientMatchFieldsSettings();
        }

        /// <summary>
        /// Builds one unchecked, disabled item per custom field definition, then checks those named
        /// in CustomMatchFields using the same "Name|order," parsing as the client fields. When
        /// CustomFieldsList is null the list is left empty, with no save and no rebind. Unlike the
        /// client fields, no default is written when the setting is empty.
        /// </summary>
        private void BindCustomMatchFieldsSettings()
        {
            CustomFieldsToMatch.Clear();

            if (CustomFieldsList != null)
            {
                foreach (CustomFieldDefinition item in CustomFieldsList)
                {
                    CustomFieldsToMatch.Add(new CheckableItem<string>(item.Name) { IsEnabled = false, IsChecked = false, RemoveWhiteSpace = false });
                }

                string[] fieldsToMatch = AppSettingsF.CustomMatchFields.Split(new string[] { "," },
                    StringSplitOptions.RemoveEmptyEntries);

                if (fieldsToMatch.Any())
                {
                    foreach (string field in fieldsToMatch)
                    {
                        string[] namePart = field.Split('|');

                        for (int i = 0; i < CustomFieldsToMatch.Count; i++)
                        {
                            if (CustomFieldsToMatch[i].Value == namePart[0])
                            {
                                CustomFieldsToMatch[i].IsChecked = true;
                                break;
                            }
                        }
                    }
                }

                AppSettingsF.Save();
                SetItemsSourceListView(ListViewCustomFields, CustomFieldsToMatch);
            }
        }
        
        /// <summary>
        /// Works like ClientFieldSelected, but for the custom fields list and CustomMatchFields.
        /// </summary>
        private void CustomFieldSelected(object sender, MouseButtonEventArgs e)
        {
            if (sender is Border border)
            {
                CheckableItem<string> item = border.DataContext as CheckableItem<string>;
                if (item != null) item.IsChecked = !item.IsChecked;
            }

            AppSettingsF.CustomMatchFields = string.Empty;
            StringBuilder sb = new StringBuilder();

            foreach (var item in ListViewCustomFields.Items)
            {
                CheckableItem<string> cItem = (CheckableItem<string>)item;
                if (cItem.IsChecked) sb.AppendFormat("{0}|{1},", cItem.Value, cItem.CheckOrder);
            }

            AppSettingsF.CustomMatchFields = sb.ToString();
            AppSettingsF.Save();

            BindCustomMatchFieldsSettings();
        }

        /// <summary>
        /// Toggles the advanced options row, closing all matching rows before opening it.
        /// </summary>
        private void ButtonAdvancedMatchingOptions_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!_clientMatchingAdvancedIsOpen)
            {
                CloseAllClientMatchingRows();
                OpenAdvancedClientMatchingOptionsRow();
            }
            else
            {
                CloseAdvancedClientMatchingOptionsRow();
            }
        }

        private void CloseAdvancedClientMatchingOptionsRow()
        {
            RowAdvancedMatchingOptions.Height = new GridLength(0);
            ImageAdvancedMatchingArrow.Source = _rightArrow;
            _clientMatchingAdvancedIsOpen = false;
        }

        private void OpenAdvancedClientMatchingOptionsRow()
        {
            RowAdvancedMatchingOptions.Height = new GridLength(CLIENTMATCH_ROWHEIGHT);
            ImageAdvancedMatchingArrow.Source = _downArrow;
            _clientMatchingAdvancedIsOpen = true;
        }

        #endregion

        #region Client Exclusions

        /// <summary>
        /// Toggles the exclusions row, closing all matching rows before opening it.
        /// </summary>
        private void ButtonClientExclusionOptions_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!_clientMatchingExclusionsOptionsIsOpen)
            {
                CloseAllClientMatchingRows();
                OpenClientExclusionOptionsRow();
            }
            else
            {
                CloseClientExclusionOptionsRow();
            }
        }

        private void CloseClientExclusionOptionsRow()
        {
            RowClientExclusion.Height = new GridLength(0);
            ImageClientExclusionArrow.Source = _rightArrow;
            _clientMatchingExclusionsOptionsIsOpen = false;
        }

        private void OpenClientExclusionOptionsRow()
        {
            RowClientExclusion.Height = new GridLength(CLIENTMATCH_ROWHEIGHT);
            ImageClientExclusionArrow.Source = _downArrow;
            _clientMatchingExclusionsOptionsIsOpen = true;
        }

        /// <summary>
        /// Parses ClientsExcludedFromProcess entries of the form "ID~Name|", such as "42~Example
        /// Trust|". Each client in ClientsList whose ID equals the part before "~" is marked
        /// excluded and added to ClientsListExcluded; the stored name is not used for matching.
        /// When the setting is empty, nothing here runs, so the excluded list is neither cleared
        /// nor rebound.
        /// </summary>
        private void LoadClientExclusionSettings()
        {
            if (!string.IsNullOrEmpty(AppSettingsF.ClientsExcludedFromProcess))
            {
                ClientsListExcluded.Clear();

                string[] clientExclusions = AppSettingsF.ClientsExcludedFromProcess.Split(new string[] { "|" },
                    StringSplitOptions.RemoveEmptyEntries);

                if (clientExclusions.Any())
                {
                    foreach (string clientExclusion in clientExclusions)
                    {
                        string[] nameParts = clientExclusion.Split('~');

                        for (int i = 0; i < ClientsList.Count; i++)
                        {
                            if (ClientsList[i].ID == nameParts[0])
                            {
                                ClientsList[i].IsExcluded = true;
                                ClientsListExcluded.Add(ClientsList[i]);
                                break;
                            }
                        }
                    }
                }

                // If none of the stored IDs matched a loaded client, the stale setting is reset to
                // empty and saved.
                if (ClientsListExcluded.Count == 0)
                {
                    AppSettingsF.ClientsExcludedFromProcess = "";
                    AppSettingsF.Save();
                }

                SetItemsSource(ListBoxExcludedClients, ClientsListExcluded);
            }
        }
        
        /// <summary>
        /// Starts the client search only when the worker is idle. A request made while a search is
        /// still running is dropped, not queued.
        /// </summary>
        private void BindClientExclusionSettings()
        {
            if (!_searchClientsWorker.IsBusy)
            {
                _searchClientsWorker.RunWorkerAsync();
            }
        }

        private void _searchClientsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BindClientExclusions();
        }

        /// <summary>
        /// Replaces ClientsList with a copy sorted by name and shows all clients unless search text
        /// is given. Matching lowers both sides, so "trust" matches "Example Family Trust", with
        /// the text found anywhere in the name.
        /// </summary>
        private void BindClientExclusions()
        {
            if (ClientsList != null)
            {
                ClientsList = ClientsList.OrderBy(x => x.Name).ToList();
                ClientsListSearched = new ObservableCollection<Client>(ClientsList);
                string searchText = GetTextBoxText(TextBoxFindClientToExclude).ToLower();

                // The text was lowered, so the placeholder is compared in lower case; it and empty
                // text both mean "show everyone".
                if (searchText != "type to search..." && searchText != "")
                {
                    SetItemsSource(ListBoxExclude, null);
                    IEnumerable<Client> filtered = ClientsList.Where(x => x.Name.ToLower().StartsWith(searchText) || x.Name.ToLower().IndexOf(searchText, StringComparison.Ordinal) >= 0);
                    ClientsListSearched = new ObservableCollection<Client>(filtered as Client[] ?? filtered.ToArray());
                }

                SetItemsSource(ListBoxExclude, ClientsListSearched);
            }
        }

        private void _searchClientsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Return goes through ImageSearchClient_MouseDown with null event arguments, which that
        /// handler does not read. Any other key starts the same search directly.
        /// </summary>
        private void TextBoxFindClientToExclude_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ImageSearchClient_MouseDown(this, null);
            }
            else
            {
                BindClientExclusionSettings();
            }
        }

        private void ImageSearchClient_MouseDown(object sender, MouseButtonEventArgs e)
        {
            BindClientExclusionSettings();
        }

        private void TextBoxFindClientToExclude_GotFocus(object sender, RoutedEventArgs e)
        {
            if (TextBoxFindClientToExclude.Text == "Type to search...")
            {
                TextBoxFindClientToExclude.SelectionStart = 0;
                // 17 characters select the whole placeholder.
                TextBoxFindClientToExclude.SelectionLength = 17;
            }
        }

        /// <summary>
        /// Selects the whole placeholder on click as well as on focus, so the first typed character
        /// replaces it.
        /// </summary>
        private void TextBoxFindClientToExclude_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (TextBoxFindClientToExclude.Text == "Type to search...")
            {
                TextBoxFindClientToExclude.SelectionStart = 0;
                TextBoxFindClientToExclude.SelectionLength = 17;
            }
        }

        /// <summary>
        /// Reached from a client's button in the excluded list. It flips the client's IsExcluded
        /// flag and removes it from ClientsListExcluded. The setting is then rebuilt from the list
        /// box items, and only clients whose IsExcluded flag is still true are written. The list is
        /// re-sorted by name and bound as a new collection.
        /// </summary>
        private void ClientExcludeCancelled(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            Client client = button?.DataContext as Client;

            if (client != null)
            {
                client.IsExcluded = !client.IsExcluded;
                ClientsListExcluded.Remove(client);
            }

            AppSettingsF.ClientsExcludedFromProcess = "";
            StringBuilder sb = new StringBuilder();

            foreach (var item in ListBoxExcludedClients.Items)
            {
                Client cItem = item as Client;
                if (cItem != null && cItem.IsExcluded) sb.AppendFormat("{0}~{1}|", cItem.ID, cItem.Name);
            }

            AppSettingsF.ClientsExcludedFromProcess = sb.ToString();
            AppSettingsF.Save();

            ClientsListExcluded =
                new ObservableCollection<Client>(ClientsListExcluded.OrderBy(i => i.Name));
            SetItemsSource(ListBoxExcludedClients, ClientsListExcluded);
        }

        /// <summary>
        /// Acts only on a client not already in ClientsListExcluded. It flips IsExcluded and adds
        /// the client when the flag becomes true. The setting is then rebuilt from
        /// ClientsListExcluded as "ID~Name|" entries, the format LoadClientExclusionSettings reads
        /// back by ID.
        /// </summary>
        private void ClientExcludeSelected(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            Client client = button?.DataContext as Client;

            if (client != null && !ClientsListExcluded.Contains(client))
            {
                client.IsExcluded = !client.IsExcluded;

                if (client.IsExcluded)
                {
                    ClientsListExcluded.Add(client);
                }
            }

            AppSettingsF.ClientsExcludedFromProcess = "";
            StringBuilder sb = new StringBuilder();

            foreach (var cItem in ClientsListExcluded)
            {
                if (cItem != null && cItem.IsExcluded)
                    sb.AppendFormat("{0}~{1}|", cItem.ID, cItem.Name);
            }

            AppSettingsF.ClientsExcludedFromProcess = sb.ToString();
            AppSettingsF.Save();

            // A new sorted collection replaces the field, so the list box is bound again to that
            // new instance.
            ClientsListExcluded =
                new ObservableCollection<Client>(ClientsListExcluded.OrderBy(i => i.Name));
            SetItemsSource(ListBoxExcludedClients, ClientsListExcluded);
        }

        /// <summary>
        /// Selects all text in the sending TextBox; other senders are ignored.
        /// </summary>
        private void SelectAddress(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox tb)
            {
                tb.SelectAll();
            }
        }

        /// <summary>
        /// Marking the first click handled keeps it from placing the caret, so a whole-text
        /// selection made on focus is kept. Once the box has focus, later clicks act normally.
        /// </summary>
        private void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            if (sender is TextBox tb)
            {
                // If the text box is not yet focused, give it the focus and
                // stop further processing of this click event.
                if (!tb.IsKeyboardFocusWithin)
                {
                    e.Handled = true;
                    tb.Focus();
                }
            }
        }

        #endregion

        #region Client List Frequency Refresh Settings

        /// <summary>
        /// Toggles the refresh frequency row, closing all matching rows before opening it.
        /// </summary>
        private void ButtonClientRefreshFrequency_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!_clientMatchingClientListRefreshIsOpen)
            {
                CloseAllClientMatchingRows();
                OpenClientListRefreshRow();
            }
            else
            {
                CloseClientListRefreshRow();
            }
        }

        private void ComboClientListRefreshFrequency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // AddedItems is empty when the selection is cleared.
            if (e.AddedItems.Count > 0 && e.AddedItems[0] != null)
            {
                // The selected ComboBoxItem's Tag is stored as a string. Save still runs when the
                // added item is not a ComboBoxItem.
                if (e.AddedItems[0] is ComboBoxItem cb) AppSettingsF.ClientListRefreshFrequency = cb.Tag.ToString();
                AppSettingsF.Save();
            }
        }

        private void OpenClientListCacheRow()
        {
            // Unlike the other rows, the cache row opens to a fixed height of 140 rather than a
            // named constant.
            RowClientCache.Height = new GridLength(140);
            ImageClientCacheArrow.Source = _downArrow;
            _clientMatchingClientCacheIsOpen = true;
        }

        private void CloseClientListCacheRow()
        {
            RowClientCache.Height = new GridLength(0);
            ImageClientCacheArrow.Source = _rightArrow;
            _clientMatchingClientCacheIsOpen = false;
        }

        private void CloseClientListRefreshRow()
        {
            RowClientRefresh.Height = new GridLength(0);
            ImageClientRefreshFrequencyArrow.Source = _rightArrow;
            _clientMatchingClientListRefreshIsOpen = false;
        }

        private void OpenClientListRefreshRow()
        {
            RowClientRefresh.Height = new GridLength(CLIENTREFRESH_ROWHEIGHTSMALL);
            ImageClientRefreshFrequencyArrow.Source = _downArrow;
            _clientMatchingClientListRefreshIsOpen = true;
        }


        /// <summary>
        /// Toggles the client cache row, closing all matching rows before opening it.
        /// </summary>
        private void ButtonClientCache_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!_clientMatchingClientCacheIsOpen)
            {
                CloseAllClientMatchingRows();
                OpenClientListCacheRow();
            }
            else
            {
                CloseClientListCacheRow();
            }
        }

        /// <summary>
        /// The value is stored as a string setting and applied at once to the cache search box and
        /// its prompt; for example, 3 gives "Enter 3 characters to search...". Convert.ToInt16
        /// throws OverflowException outside -32768 to 32767.
        /// </summary>
        private void NumericUpDownSearchMinChars_ValueChanged(object sender, EventArgs e)
        {
            AppSettingsF.ClientListMinSearchChars =  Convert.ToInt16(NumericUpDownSearchMinChars.MyValue).ToString();
            AppSettingsF.Save();

            AutoBoxClientsCache.MinimumSearchLength = Convert.ToInt16(NumericUpDownSearchMinChars.MyValue);
            AutoBoxClientsCache.SetMessage($"Enter {AutoBoxClientsCache.MinimumSearchLength} characters to search...");
        }

        private void NumericUpDownHeaderSearchWords_ValueChanged(object sender, EventArgs e)
        {
            AppSettingsF.SearchHeaderWordsCount = Convert.ToInt16(NumericUpDownHeaderSearchWords.MyValue);
            AppSettingsF.Save();
        }
        
        private void CheckBoxFuzzySearch_Checked(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool. When it is null, FuzzySearch keeps its old value, but
            // the settings are still saved.
            if (CheckBoxFuzzySearch.IsChecked != null) AppSettingsF.FuzzySearch = CheckBoxFuzzySearch.IsChecked.Value;
            AppSettingsF.Save();
        }


        #endregion

        #region Drag Drop Controls

        private void PanelDragDrop_PreviewDragOver(object sender, System.Windows.DragEventArgs e)
        {
        }

        /// <summary>
        /// Handles the actual drop, using the same extension list as the drag-over check, compared
        /// case-insensitively. Files with other extensions are skipped silently, while accepted
        /// ones are moved one by one. The highlight goes back to 0.3 opacity afterwards.
        /// </summary>
        private void PanelDragDrop_Drop(object sender, System.Windows.DragEventArgs e)
        {
            // When the data holds no file list, GetData gives null and nothing is moved.
            string[] files = (string[])e.Data.GetData(DataFormat.FileDrop);

            if (files != null)
            {
                foreach (string file in files)
                {
                    string extension = Path.GetExtension(file);

                    if (extension != null)
                    {
                        if (extension.ToLower() == ".pdf" || extension.ToLower() == ".xlsx" ||
                            extension.ToLower() == ".xlsm" || extension.ToLower() == ".docm" || extension.ToLower() == ".docx" ||
                            extension.ToLower() == ".csv")
                        {
                            e.Effects = System.Windows.DragDropEffects.Copy;
                            FileInfo fi = new FileInfo(file);
                            string fileName = fi.Name;
                            string path = AppSettingsF.ScanFolder + "\\" + fileName;
                            // This moves, not copies, the dropped file into the scan folder,
                            // whatever effect is reported. A file of the same name already there
                            // is not overwritten: the dropped file stays where it was, and the
                            // later files in the same drop are still moved.
                            if (!System.IO.File.Exists(path)) fi.MoveTo(path);
                        }
                    }
                }
            }

            BorderDragDropImage.Opacity = .3;
        }

        /// <summary>
        /// Decides, while dragging, whether the drop would be accepted. A file list is rejected as
        /// a whole if any file has an unlisted extension; Path.GetExtension returns an empty string
        /// for a name with no extension, which fails the list too. Dropping "a.pdf" with "b.txt"
        /// gives None and 0.3 opacity. Data that is not a file list keeps the Copy effect. The
        /// event is marked handled only when the drop is accepted.
        /// </summary>
        private void PanelDragDrop_DragOver(object sender, System.Windows.DragEventArgs e)
        {
            OnDragOver(e);
            e.Effects = DragDropEffects.Copy;

            bool filesAccepted = true;

            if (e.Data.GetDataPresent(DataFormat.FileDrop))
            {
                e.Effects = DragDropEffects.None;
                string[] files = (string[])e.Data.GetData(DataFormat.FileDrop);

                if (files != null)
                {
                    foreach (string file in files)
                    {
                        string extension = Path.GetExtension(file);

                        if (extension != null)
                        {
                            if (extension.ToLower() != ".pdf" && extension.ToLower() != ".xlsx" &&
                                extension.ToLower() != ".xlsm" && extension.ToLower() != ".docm" &&
                                extension.ToLower() != ".docx" && extension.ToLower() != ".csv")
                            {
                                filesAccepted = false;
                            }
                        }
                        else
                        {
                            filesAccepted = false;
                        }
                    }
                }
            }

            if (filesAccepted)
            {
                e.Effects = DragDropEffects.Copy;
                BorderDragDropImage.Opacity = .8;
            }
            else
            {
                e.Effects = DragDropEffects.None;
                BorderDragDropImage.Opacity = .3;
            }

            e.Handled = filesAccepted;
        }

        /// <summary>
        /// Entering the panel raises the highlight to 0.8 opacity; DragOver may lower it again if
        /// the files are rejected.
        /// </summary>
        private void PanelDragDrop_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
            BorderDragDropImage.Opacity = .8;
        }

        private void PanelDragDrop_DragLeave(object sender, System.Windows.DragEventArgs e)
        {
            BorderDragDropImage.Opacity = .3;
        }

        #endregion

        #region Document Processing

        /// <summary>
        /// Starts processing only when the worker exists and is idle, so a request made during a
        /// run is ignored.
        /// </summary>
        private void RunDocumentProcessing()
        {
            if (_backgroundWorkerProcessDocuments != null && !_backgroundWorkerProcessDocuments.IsBusy)
            {
                _backgroundWorkerProcessDocuments.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on the worker thread. After the file list is gathered, manual mode hands the whole
        /// list to ProcessManualDisplay. Otherwise each file, including the Word, Excel and CSV
        /// ones, is passed in turn to ProcessPdfDocument.
        /// </summary>
        private void _backgroundWorkerProcessDocuments_DoWork(object sender, DoWorkEventArgs e)
        {
            GetFilesForUpload();
            if (FilesToProcess.Count == 0) return;

            if (AppSettingsF.ProcessingRunMode == "Manual")
            {
                ProcessManualDisplay(FilesToProcess);
            }
            else
            {
                foreach (FileInfo file in FilesToProcess)
                {
                    ProcessPdfDocument(file);
                }
            }
        }

        /// <summary>
        /// Rebuilds FilesToProcess from the top level of the scan folder and returns the file
        /// count. When called off the UI thread, it re-runs itself on the UI thread through the
        /// window's Dispatcher and then returns the count that pass stored in _totalDocsCount.
        /// </summary>
        private int GetFilesForUpload()
        {
            if (!TextBoxCurrentRuleShow.Dispatcher.CheckAccess())
            {
                SetFilesToUploadCallback callback = GetFilesForUpload;
                // Dispatcher.Invoke blocks until the UI-thread pass has finished, so
                // FilesToProcess is filled before DoWork reads its count. The callback's return
                // value is discarded in favour of the field.
                Dispatcher.Invoke(callback, Array.Empty<object>());
            }
            else
            {
                FilesToProcess.Clear();
                ProcessedFilesList.Clear();
                // Clearing both lists and the preview windows here means each run starts from the
                // folder's current contents alone.
                _manualPreviewWindows = null;

                DirectoryInfo dir = new DirectoryInfo(AppSettingsF.ScanFolder);

                // Extensions are matched on the lowered name, so ".PDF" is accepted too. Names
                // starting with "~", such as "~$report.docx", are left out.
                List<FileInfo> files = dir.GetFiles("*.*", SearchOption.TopDirectoryOnly)
                    .Where(s => s.Name.ToLower().EndsWith(".pdf") || s.Name.ToLower().EndsWith(".docx") ||
                                s.Name.ToLower().EndsWith(".docm") || s.Name.ToLower().EndsWith(".xlsx") ||
                                s.Name.ToLower().EndsWith(".xlsm") || s.Name.ToLower().EndsWith(".csv"))
                    .Where(s => !s.Name.StartsWith("~")).ToList();

                FilesToProcess.AddRange(files);

                _totalDocsCount = files.Count();
                // The processed counter starts at 1, not 0.
                _docsProcessed = 1;
                return _totalDocsCount;
            }

            return _totalDocsCount;
        }

        #endregion
    }
}
