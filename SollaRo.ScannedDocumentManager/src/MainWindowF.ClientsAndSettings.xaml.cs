/*
 * Manages the client list cache, the settings panel and the SharePoint connection controls of the
 * main window. Clients are read from the cached XML string in the app settings when there is one;
 * otherwise they are fetched from SharePoint, saved as that XML and read back through the same
 * loader, which repairs stray '<' characters once before discarding the cache. A scheduled check
 * empties the cache once the configured number of days has passed, which forces a refetch.
 * Settings can also be exported to and imported from an XML file, or reset to defaults.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SollaRo.ScannedDocumentManager.Classes;
using SollaRo.ScannedDocumentManager.Controls;
using SollaRo.SharePoint.Api;
using DialogResult = System.Windows.Forms.DialogResult;
using SollaRo.CommonServicesReference.CommonClasses;
using SollaRo.ScannedDocumentManager.Properties;
using log4net;
using System.Windows.Controls.Primitives;
using System.Xml;
using System.Text;
using System.Collections;
using SollaRo.Licensing;


namespace SollaRo.ScannedDocumentManager
{
    /// <summary>
    /// Interaction logic for MainWindowF.xaml
    /// </summary>
    public partial class MainWindowF 
    {

        #region Controls

        /// <summary>
        /// Sets the header buttons, the connected icon and the ConnectedToSharePoint flag together,
        /// so the flag and what the user sees stay in step. Both branches touch the same seven
        /// elements, so a new header button must be added to both.
        /// </summary>
        private void ShowConnectedToSharePointAndProcessing(bool connected)
        {
            // Can be called off the UI thread. In that case the call goes through
            // Dispatcher.Invoke with the same argument and waits for it to finish. The re-entered
            // call then passes this check and takes the else branch.
            if (!ImageProgress.Dispatcher.CheckAccess())
            {
                ShowConnectedToSharePointAndProcessingCallback callback = new ShowConnectedToSharePointAndProcessingCallback(ShowConnectedToSharePointAndProcessing);
                this.Dispatcher.Invoke(callback, new object[] { connected });
            }
            else
            {
                if (connected)
                {
                    ImageConnectedToSharePoint.Visibility = Visibility.Visible;
                    ButtonHeaderViewProcessed.Visibility = Visibility.Visible;
                    ButtonHeaderRefresh.Visibility = Visibility.Visible;
                    ButtonHeaderRefreshDocs.Visibility = Visibility.Visible;
                    ButtonHeaderRequestSync.Visibility = Visibility.Visible;
                    ButtonHeaderSettings.Visibility = Visibility.Visible;
                    ButtonHeaderDragDrop.Visibility = Visibility.Visible;

                    ConnectedToSharePoint = true;
                }
                else 
                {
                    ImageConnectedToSharePoint.Visibility = Visibility.Collapsed;
                    ButtonHeaderViewProcessed.Visibility = Visibility.Collapsed;
                    ButtonHeaderRefresh.Visibility = Visibility.Collapsed;
                    ButtonHeaderRefreshDocs.Visibility = Visibility.Collapsed;
                    ButtonHeaderRequestSync.Visibility = Visibility.Collapsed;
                    ButtonHeaderSettings.Visibility = Visibility.Collapsed;
                    ButtonHeaderDragDrop.Visibility = Visibility.Collapsed;
                    ConnectedToSharePoint = false;
                }

            }
        }

        /// <summary>
        /// The flag only picks the status text, and both paths go through the cache-first load.
        /// Afterwards the custom match fields border is hidden, the matching label is reset from a
        /// resource string and the status message is cleared.
        /// </summary>
        private void LoadClients(bool isRefreshingOnSchedule)
        {
            GetSharePointClients(isRefreshingOnSchedule ? "Refreshing SharePoint clients" : "Getting clients for first time, please be patient...");
            ShowUiElement(BorderCustomFieldsToMatchOn, false);
            SetLabelText(LabelClientMatching, GetResString("SettingHeader_SharePointClientFields"));
            ShowMessage("", false);
        }


        /// <summary>
        /// Looks the key up in the application resources. FindResource throws when the key is
        /// missing, and the cast fails if the resource is not a string.
        /// </summary>
        private string GetResString(string res)
        {
            return (string)Application.Current.FindResource(res);
        }


        /// <summary>
        /// Cache first: a non-empty ClientsList setting is loaded without contacting SharePoint, so
        /// a fresh fetch needs the cache emptied beforehand, as the scheduled refresh does. An
        /// exception from the cached branch is not caught here and reaches the caller.
        /// </summary>
        private void GetSharePointClients(string message)
        {
            ShowMessage(message, true);
            if (!String.IsNullOrEmpty(AppSettingsF.ClientsList))
            {
                LoadClientsFromCache();
            }
            else
            {

                try
                {
                    // Fetched clients are written to settings as XML and then loaded through the
                    // same parser as cached ones, so both paths build ClientsList the same way.
                    // The refresh time is stamped only after a successful fetch.
                    SaveClientsToSettings(Utilities2015.GetOnePracticeClients(_clientContext, "OnePractice Scans", "GetSharePointClients", IpAddress));

                    // Stored in the current culture. CheckClientsListRefresh parses it with
                    // DateTime.TryParse, which also uses the current culture.
                    AppSettingsF.ClientListLastRefresh = DateTime.Now.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    AppSettingsF.Save();
                    
                    LoadClientsFromCache();
                }
                catch (Exception ex)
                {
                    // The error row tells the user that the clients could not be fetched or loaded.
                    ShowErrorMessage(true, "An error occurred: " + ex);
                }
            }
        }


        /// <summary>
        /// Builds one XML string by plain formatting, with each field placed between its tags
        /// unescaped. The element names here must match the ones LoadClientsFromCache reads.
        /// </summary>
        private void SaveClientsToSettings(IEnumerable<Client> clients)
        {
            StringBuilder clientsXmlStringBuilder = new StringBuilder("<clients>");

            foreach (Client client in clients)
            {
                clientsXmlStringBuilder.AppendFormat("<client><name>{0}</name><id>{1}</id><companynumber>{2}</companynumber><taxnumber>{3}</taxnumber><businessnumber>{4}</businessnumber><firstname>{5}</firstname><lastname>{6}</lastname><othername>{7}</othername><groups>{8}</groups><clientid>{9}</clientid><title>{10}</title>",
                    client.Name, client.ID, client.CompanyNumber, client.TaxNumber, client.BusinessNumber, client.FirstName, client.LastName, client.OtherName, client.GroupsList, client.ClientID, client.Title);
                clientsXmlStringBuilder.Append("</client>");
            }

            clientsXmlStringBuilder.Append("</clients>");
            // Only ampersands are escaped. This runs over the whole string after it is built,
            // which works because no tag contains '&'. A '<' inside a value stays raw and stops
            // the XML from parsing; RemoveBrokenTags handles that case on load. Example: the name
            // "Smith & Co" is stored as "Smith &amp; Co".
            clientsXmlStringBuilder.Replace("&", "&amp;");

            // The result replaces the whole cached string and is saved at once.
            AppSettingsF.ClientsList = SollaRo.SharePoint.Api.Utilities.RemoveInvalidXmlChars(clientsXmlStringBuilder.ToString());
            AppSettingsF.Save();


        }

        /// <summary>
        /// Guard for the one-time repair in LoadClientsFromCache. Zero means a repair may still be
        /// tried, and 1 means one is in progress.
        /// </summary>
        private int tryFixXmlOnce;

        /// <summary>
        /// Rebuilds ClientsList from the cached XML, then binds it to the client search box and
        /// shows the count. ClientsList is replaced before parsing starts, so on failure it holds
        /// only the clients read before the bad node.
        /// </summary>
        private void LoadClientsFromCache()
        {
            try
            {

                ClientsList = new List<Client>();
                XmlDocument xmlClientLoadDoc = new XmlDocument();
                xmlClientLoadDoc.LoadXml(AppSettingsF.ClientsList);
                XmlNodeList nodes = xmlClientLoadDoc.SelectNodes("/clients/client");

                if (nodes != null)
                {
                    foreach (XmlNode node in nodes)
                    {
                        // The indexer returns the first child element with that name or null, and
                        // GetNodeValue turns null into an empty string, so a missing field reads
                        // as "".
                        string clientid = GetNodeValue(node["clientid"]);
                        string title = GetNodeValue(node["title"]);
                        string firstName = GetNodeValue(node["firstname"]);
                        string lastName = GetNodeValue(node["lastname"]);
                        string otherName = GetNodeValue(node["othername"]);
                        string name = GetNodeValue(node["name"]);
                        string id = GetNodeValue(node["id"]);
                        string businessNumber = GetNodeValue(node["businessnumber"]);
                        string companyNumber = GetNodeValue(node["companynumber"]);
                        string taxNumber = GetNodeValue(node["taxnumber"]);
                        string serialisedGroups = GetNodeValue(node["groups"]);

                        List<Group> groups = new List<Group>();
                        // Groups are stored '|'-separated in one element. "A|B" gives two groups
                        // named A and B, and an empty element gives an empty list.
                        if (!String.IsNullOrEmpty(serialisedGroups))
                            foreach (string group in serialisedGroups.Split('|'))
                                groups.Add(new Group { Name = group });

                        var client = new Client { ID = id, Name = name, FirstName = firstName, LastName = lastName, OtherName = otherName, BusinessNumber = businessNumber, CompanyNumber = companyNumber, TaxNumber = taxNumber, Groups = groups, ClientID = clientid, Title = title };

                        // SaveClientsToSettings writes no typename element, so this only applies
                        // when the cached string holds one. OuterXml keeps the element's own tags,
                        // e.g. "<typename>X</typename>", not just X.
                        if (node["typename"] != null)
                            client.TypeName = node["typename"].OuterXml;

                        ClientsList.Add(client);
                    }
                }
                // Binding happens only after every node has parsed, so a failed load leaves the
                // search box as it was.
                SetFilteredListContext(AutoBoxClientsCache, ClientsList);
                SetLabelText(LabelClientCachedCount, ClientsList.Count.ToString());

            }
            catch (Exception)
            {
                try
                {
                    // tryFixXmlOnce allows exactly one repair and reload. A second failure clears
                    // the guard and rethrows to the outer catch, which also stops the reload from
                    // recursing forever. A reload that succeeds clears it too, so a later load can
                    // repair again.
                    if (tryFixXmlOnce < 1)
                    {
                        tryFixXmlOnce = 1;
                        RemoveBrokenTags();
                        LoadClientsFromCache();
                        tryFixXmlOnce = 0;
                    }
                    else
                    {
                        tryFixXmlOnce = 0;
                        throw;
                    }
                }

                catch (Exception)
                {
                    // cancel the whole caching if temp fix doesn't work
                    tryFixXmlOnce = 0;
                    // Any failure that survives the repair empties and saves the cache. The next
                    // GetSharePointClients then fetches from SharePoint instead of rereading the
                    // same broken string. When the failure comes from the nested reload, both call
                    // levels pass through here before the exception leaves.
                    AppSettingsF.ClientsList = "";
                    AppSettingsF.Save();
                    throw;
                }
            }
        }


        /// <summary>
        /// Scans a working copy tag by tag. Where a '&lt;' is followed by another '&lt;' before any
        /// '&gt;', it strips the '&lt;' characters from that span in the stored ClientsList. The
        /// working copy itself is never edited; it only moves past each '&gt;', and the loop stops
        /// when no second '&lt;' remains in it.
        /// </summary>
        private void RemoveBrokenTags()
        {
            int nextOpenIndex = 0;

            string working = AppSettingsF.ClientsList;
            while (true)
            {
                // Example: the working copy "x<y</a>" gives firstOpen 1, nextOpen 3, firstClose 6
                // and nextSlash 3. Since 3 < 6, the span "<y" becomes "y", and the stored
                // "<a>x<y</a>" becomes "<a>xy</a>". The working copy then drops everything up to
                // index 6, which leaves nothing to scan.
                int firstOpenIndex = working.IndexOf('<');
                nextOpenIndex = working.IndexOf('<', firstOpenIndex + 1);

                int firstCloseIndex = working.IndexOf('>');
                int nextSlash = working.IndexOf("</", StringComparison.Ordinal);
                if (nextOpenIndex < 0)
                {
                    break;
                }

                if (nextOpenIndex < firstCloseIndex)
                {
                    // The span runs from the stray bracket up to the next closing tag. Removing
                    // every '<' in that span turns the stray bracket into plain text.
                    string broken = working.Substring(firstOpenIndex, nextSlash - firstOpenIndex);
                    string fixedTag = broken.Replace("<", "");
                    // String.Replace changes every occurrence of the span in the stored list, not
                    // only the one found here.
                    AppSettingsF.ClientsList = AppSettingsF.ClientsList.Replace(broken, fixedTag);

                }

                // Moving past the first '>' takes the scan on to the next tag.
                working = working.Substring(firstCloseIndex + 1);
                if (nextOpenIndex < 0)
                    break;
            }
        }

        /// <summary>
        /// Turns a possibly missing element into text. An absent element gives an empty string, and
        /// a present one gives all its descendant text.
        /// </summary>
        private string GetNodeValue(XmlElement xmlElement)
        {
            if (xmlElement != null)
            {
                return xmlElement.InnerText;
            }

            return string.Empty;
        }
        
        #region Refresh Clients List
        /// <summary>
        /// The frequency is a whole number of days held as text, and empty or "0" means manual;
        /// that case is normalised to "0" and labelled. Example: frequency "7" with a last refresh
        /// eight days ago gives 8 &gt;= 7, so the cache is emptied and reloaded from SharePoint. A
        /// last-refresh date that does not parse skips the refresh.
        /// </summary>
        private void CheckClientsListRefresh()
        {
            if (!String.IsNullOrEmpty(AppSettingsF.ClientListRefreshFrequency) && AppSettingsF.ClientListRefreshFrequency != "0")
            {
                string lastRefresh = AppSettingsF.ClientListLastRefresh;
                // With no recorded refresh the clock starts now, so for any positive frequency
                // this first check never triggers a refresh.
                if (String.IsNullOrEmpty(lastRefresh))
                {
                    AppSettingsF.ClientListLastRefresh = DateTime.Now.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    AppSettingsF.Save();
                }
                DateTime lastRefreshDate;
                var result = DateTime.TryParse(AppSettingsF.ClientListLastRefresh, out lastRefreshDate);
                if (result)
                {
                    var days = Convert.ToInt16(AppSettingsF.ClientListRefreshFrequency);
                    var daysSinceRefresh = (DateTime.Now - lastRefreshDate).TotalDays;
                    if (daysSinceRefresh >= days)
                    {
                        ShowMessage("Scheduled list refresh, please be patient...", true);
                        // Emptying the cache first is what makes LoadClients fetch; with the cache
                        // still set it would only reread it.
                        AppSettingsF.ClientsList = "";
                        AppSettingsF.Save();
                        LoadClients(true);
                    }
                }
            }
            else
            {
                AppSettingsF.ClientListRefreshFrequency = "0";
                SetLabelText(LabelSettingsClientListRefresh, "Client list refresh frequency: Manual");
                AppSettingsF.Save();
            }
            // Runs in both branches, so the label shows the stored value even when no refresh
            // happened.
            SetLabelText(LabelLastRefreshDate, "Last refresh: " + AppSettingsF.ClientListLastRefresh);
        }

        private void ButtonHeaderRefresh_MouseDown(object sender, MouseButtonEventArgs e)
        {
            RefreshConnection();
        }

        /// <summary>
        /// Passes a null event argument. ButtonHeaderRefresh_MouseDown only calls RefreshConnection
        /// and does not read it.
        /// </summary>
        private void ButtonForceRefresh_Click(object sender, RoutedEventArgs e)
        {
            ButtonHeaderRefresh_MouseDown(this, null);
        }
        #endregion

        #endregion

        #region Settings

        /// <summary>
        /// Resets only the listed settings to fixed values and saves once at the end; settings not
        /// listed keep their values. Flags are the strings "True" and "False", and the manual
        /// document count becomes "6".
        /// </summary>
        private void ClearAppSettings()
        {
            AppSettingsF.AllowAmpersands = null;
            AppSettingsF.ClientListRefreshFrequency = "0";
            AppSettingsF.ClientsList = "";
            AppSettingsF.CustomFieldsList = "";
            AppSettingsF.CustomMatchFields = "";
            AppSettingsF.MppFolderConfig = "";
            AppSettingsF.PopulateClientCodeMetadataField = "False";
            AppSettingsF.PopulateClientMetadataField = "False";
            AppSettingsF.PopulateGroupMetadataField = "False";
            AppSettingsF.PopulateManagerMetadataField = "False";
            AppSettingsF.PopulatePartnerMetadataField = "False";
            AppSettingsF.SharePointConfigurationIsValid = "False";
            AppSettingsF.UseCustomClientMetadataField = "False";
            AppSettingsF.UseCustomGroupMetadataField = "False";
            AppSettingsF.ManualProcessDocCount = "6";

            // The skin depends on the publisher found for the application name held in
            // Application.Current.Properties. One publisher value selects one skin, and every
            // other value selects the other. A missing AppName entry makes ToString throw.
            string publisher = LocalUtilsF.GetPublisher(Application.Current.Properties["AppName"].ToString());
            if (publisher == "TelroVo")
            {
                AppSettingsF.Skin = "CCH";
            }
            else
            {
                AppSettingsF.Skin = "OnePractice";
            }
            AppSettingsF.Save();
        }

        /// <summary>
        /// Fills settings that are still blank with defaults and pushes stored values into the
        /// numeric controls. Each default applies only when its setting is empty (or, for the
        /// document count, "0"). That lets it run again after a reset to refill what Reset cleared.
        /// </summary>
        private void LoadDefaultSettings()
        {
            CheckBoxFuzzySearch.IsChecked = AppSettingsF.FuzzySearch;

            if (String.IsNullOrEmpty(AppSettingsF.ClientListRefreshFrequency))
                AppSettingsF.ClientListRefreshFrequency = "0";

            // An empty run mode is treated as first use: manual mode with custom save targets off
            // and a document count of 8.
            if (String.IsNullOrEmpty(AppSettingsF.ProcessingRunMode))
            {
                customSaveTargetIsActive = false;
                TurnOffAllCustomSaveTos();
                AppSettingsF.ProcessingRunMode = "Manual";
                NumericUpDownDocCountPanel.Visibility = Visibility.Visible;
                NumericUpDownDocCount.SetValue(8);
                AppSettingsF.ManualProcessDocCount = "8";

                NumericUpDownDocCount.SetValue(Convert.ToInt16(AppSettingsF.ManualProcessDocCount));
                AppSettingsF.Save();
            }

            NumericUpDownHeaderSearchWords.SetValue(AppSettingsF.SearchHeaderWordsCount);


            // Zero is treated like a blank and replaced with 8.
            if (String.IsNullOrEmpty(AppSettingsF.ManualProcessDocCount) || AppSettingsF.ManualProcessDocCount == "0")
            {
                AppSettingsF.ManualProcessDocCount = "8";
                AppSettingsF.Save();
            }


            if (String.IsNullOrEmpty(AppSettingsF.ClientListMinSearchChars))
            {
                AppSettingsF.ClientListMinSearchChars = "3";
                AppSettingsF.Save();
            }

            // Convert.ToInt16 throws on text that is not a number in the Int16 range. The defaults
            // above make sure neither value is blank by this point.
            NumericUpDownDocCount.SetValue(Convert.ToInt16(AppSettingsF.ManualProcessDocCount));
            NumericUpDownSearchMinChars.SetValue(Convert.ToInt16(AppSettingsF.ClientListMinSearchChars));

            // if user already has the old string, migrate it to the new one format
            if (!String.IsNullOrEmpty(AppSettingsF.WordEquivalents))
            {
                // While the old setting is non-empty, it is copied over the new one on every call,
                // because the old value is not cleared here.
                AppSettingsF.WordEquivalentsNew = AppSettingsF.WordEquivalents;
                AppSettingsF.Save();
            }
            else if (String.IsNullOrEmpty(AppSettingsF.WordEquivalentsNew)) //otherwise if user has nothing, use defaults
            {
                AppSettingsF.WordEquivalentsNew = GetWordEquivalencyDefaults();
                AppSettingsF.Save();
            }

            // Only an empty string counts as unset here; a null value is left as it is.
            if (AppSettingsF.AppendOrPrependWordsToFileName == "")
            {
                AppSettingsF.AppendOrPrependWordsToFileName = "Append";
                AppSettingsF.Save();
            }

            // Entries are '|'-separated pairs of a phrase and an abbreviation joined by "#!#",
            // e.g. "Notice of Assessment#!#NOA", and the trailing '|' leaves an empty last entry.
            // FirstRun is stamped only here, in invariant culture, so it marks the first load that
            // found no rename options. A null value does not equal string.Empty and skips this
            // block.
            if (AppSettingsF.FileRenameOptions == string.Empty)
            {
                AppSettingsF.FileRenameOptions = "Tax Return for Individuals#!#ITR|Notice of Assessment#!#NOA|Business Activity Statement#!#BAS|Installment Activity Statement#!#IAS|Income Tax Return#!#ITR|Australian Taxation Office#!#ATO|Institute of Chartered Accountants#!#ICAA|Australian Securities and Investments Commission#!#ASIC|Australian Prudential Regulation Authority#!#APRA|Self Managed Superannuation Fund#!#SMSF|";
                AppSettingsF.FirstRun = DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
                AppSettingsF.Save();
                BuildCurrentFileRenameRule();

            }

        }


        private void ButtonImportExistingSettingsFile_Click(object sender, RoutedEventArgs e)
        {
            ButtonSettingsImport_MouseDown(this, null); //perform the same as if import button was pressed in settings section
        }

        /// <summary>
        /// Imports an exported settings XML file. Every element is optional and is read by its path
        /// under /settings. Present values are written to settings and the matching UI is
        /// refreshed; missing ones keep their stored values except where a default is applied
        /// below. After saving, the import runs the connect button handler, which validates the
        /// connection fields first.
        /// </summary>
        private void ButtonSettingsImport_MouseDown(object sender, MouseButtonEventArgs e)
        {
           
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.InitialDirectory = ".";
            openFileDialog.Filter = "Xml files (*.xml)|*.xml";
            openFileDialog.FilterIndex = 2;
            openFileDialog.RestoreDirectory = true;
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    XmlDocument xmlSettings = new XmlDocument();
                    xmlSettings.Load(openFileDialog.FileName);
                    var scanFolder = xmlSettings.SelectSingleNode("/settings/scanfolder");
                    if (scanFolder != null)
                    {
                        TextSettingsScansFolder.Text = scanFolder.InnerText;
                        AppSettingsF.ScanFolder = scanFolder.InnerText;
                    }

                    var onePracticeAddress = xmlSettings.SelectSingleNode("/settings/sharepointaddress");
                    if (onePracticeAddress != null)
                    {
                        TextSettingsSharePointAddress.Text = onePracticeAddress.InnerText;
                        AppSettingsF.SharePointAddress = onePracticeAddress.InnerText;
                    }

                    // Only "Automatic" and "Manual" change the toggle; any other text is stored as
                    // the run mode and the UI is left unchanged. A missing node means manual.
                    var processModeNode = xmlSettings.SelectSingleNode("/settings/processmode");
                    if (processModeNode != null)
                    {
                        AppSettingsF.ProcessingRunMode = processModeNode.InnerText;
                        if (processModeNode.InnerText == "Automatic")
                        {
                            _toggleProcessingMode.TurnOn();
                            NumericUpDownDocCountPanel.Visibility = Visibility.Collapsed;
                        }

                        if (processModeNode.InnerText == "Manual")
                        {
                            _toggleProcessingMode.TurnOff();
                            TurnOffAllCustomSaveTos();
                            NumericUpDownDocCountPanel.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        AppSettingsF.ProcessingRunMode = "Manual";
                        _toggleProcessingMode.TurnOff();
                        TurnOffAllCustomSaveTos();
                        NumericUpDownDocCountPanel.Visibility = Visibility.Visible;
                    }

                    var customSaveToFoldersNode = xmlSettings.SelectSingleNode("/settings/customsavetofolders");
                    if (customSaveToFoldersNode != null)
                    {
                        AppSettingsF.CustomSaveToFolders = customSaveToFoldersNode.InnerText;
                        LoadCustomSaveToFolders();
                    }


                    // "True" loads the custom rule only when customrenamerule is present. "False"
                    // or a missing node falls back to the standard rename rules read from the same
                    // document. Any other text is stored without changing the rule UI.
                    var useCustomRename = xmlSettings.SelectSingleNode("/settings/usecustomrenamerule");
                    if (useCustomRename != null)
                    {
                        AppSettingsF.UseCustomRenameRule = useCustomRename.InnerText;
                        if (useCustomRename.InnerText == "True")
                        {
                            SetUseCustomRenameRules(true);
                            var customRenameRule = xmlSettings.SelectSingleNode("/settings/customrenamerule");
                            if (customRenameRule != null)
                            {
                                AppSettingsF.CustomFileRenameRule = customRenameRule.InnerText;
                                // Saved here, partway through the import, before the rule builder
                                // reloads its rules.
                                AppSettingsF.Save();
                                FileRenameRuleBuilder1.LoadRulesFromSettings();
                            }
                        }
                        if (useCustomRename.InnerText == "False")
                        {
                            AppSettingsF.UseCustomRenameRule = "False";
                            ImportStandardFileRenameRules(xmlSettings);
                            SetUseCustomRenameRules(false);
                        }

                    }

                    else
                    {
                        AppSettingsF.UseCustomRenameRule = "False";
                        ImportStandardFileRenameRules(xmlSettings);
                        SetUseCustomRenameRules(false);

                    }

                    var fileRenameOptions = xmlSettings.SelectSingleNode("/settings/filerenameoptions");
                    if (fileRenameOptions != null) AppSettingsF.FileRenameOptions = fileRenameOptions.InnerText;
                    // Runs even when the node is missing, so the options list is always redrawn
                    // from whatever is stored.
                    LoadFileRenameOptions();

                    var wordEquivalents = xmlSettings.SelectSingleNode("/settings/wordequivalents");
                    if (wordEquivalents != null)
                    {
                        AppSettingsF.WordEquivalentsNew = wordEquivalents.InnerText;
                        LoadWordEquivalents();
                    }

                    var clientMatchFields = xmlSettings.SelectSingleNode("/settings/clientmatchfields");
                    if (clientMatchFields != null)
                    {
                        AppSettingsF.ClientMatchFields = clientMatchFields.InnerText;
                        BindClientMatchFieldsSettings();
                    }


                    var customMatchFields = xmlSettings.SelectSingleNode("/settings/custommatchfields");
                    if (customMatchFields != null)
                    {
                        AppSettingsF.CustomMatchFields = customMatchFields.InnerText;
                        BindCustomMatchFieldsSettings();
                    }

                    AppSettingsF.Save();
                    // Connecting validates the connection fields and, when they pass, saves again
                    // and starts the background connect.
                    ButtonConnectToSharePoint_Click(this, null);
                }
                catch (Exception)
                {
                    // Any failure, from an unreadable file to an error in one of the load steps,
                    // ends in this one message. Values assigned before the failure are not rolled
                    // back.
                    ShowErrorMessage(true, "Error: not a valid settings file: ");
                }
            }



        }

        /// <summary>
        /// Factory reset behind a confirmation dialog. The Closed handler is attached before
        /// ShowDialog so it runs however the dialog closes, and only a true result continues. The
        /// order matters: settings are reset and saved, LoadDefaultSettings refills the blanks, the
        /// UI is cleared to match, and the connection panel is reopened.
        /// </summary>
        private void ButtonSettingsClear_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Dims the window while the modal dialog is up; this method itself does not restore
            // the opacity.
            Opacity = .7;

            _dialogLive = new Dialog("Factory Reset Settings", "Are you sure you want to reset your settings?") { Owner = this, ShowInTaskbar = false, Topmost = true };
            _dialogLive.Closed += _dialogLive_Closed;


            var dialogResult = _dialogLive.ShowDialog();
            if (dialogResult == true)
            {
                ShowErrorMessage(false, "");
                AppSettingsF.Reset();
                AppSettingsF.Save();
                LoadDefaultSettings();
                ResetSettingsUi();
                OpenConnection(true);
            }
        }

        /// <summary>
        /// Writes the current settings as one child element per setting under a settings root. The
        /// element names are the paths the import reads, so renaming one here needs the same change
        /// there. InnerText escapes special characters, so values come back as the same text.
        /// </summary>
        private void ButtonSettingsExport_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var xmlDoc = new XmlDocument();

            var dateExported = xmlDoc.CreateAttribute("datecreated");
            var settingsParent = xmlDoc.CreateElement("settings");
            XmlNode scanfolder = xmlDoc.CreateElement("scanfolder");
            XmlNode onepsharepointaddress = xmlDoc.CreateElement("sharepointaddress");
            XmlNode processmode = xmlDoc.CreateElement("processmode");
            XmlNode customsavetofolders = xmlDoc.CreateElement("customsavetofolders");
            var filerenameoptionsappendclientname = xmlDoc.CreateElement("filerenameoptionsappendclientname");
            var filerenameoptionsremoveoriginalfilename = xmlDoc.CreateElement("filerenameoptionsremoveoriginalfilename");
            var filerenameoptionsreplaceoriginalfilenamewith = xmlDoc.CreateElement("filerenameoptionsreplaceoriginalfilenamewith");
            var filerenameoptionsappenddatetimestamp = xmlDoc.CreateElement("filerenameoptionsappenddatetimestamp");
            XmlNode filerenameoptions = xmlDoc.CreateElement("filerenameoptions");
            XmlNode usecustomrenamerule = xmlDoc.CreateElement("usecustomrenamerule");
            XmlNode customrenamerule = xmlDoc.CreateElement("customrenamerule");
            XmlNode clientmatchfields = xmlDoc.CreateElement("clientmatchfields");
            XmlNode custommatchfields = xmlDoc.CreateElement("custommatchfields");
            XmlNode wordequivalents = xmlDoc.CreateElement("wordequivalents");

            dateExported.InnerText = DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
            scanfolder.InnerText = AppSettingsF.ScanFolder;
            onepsharepointaddress.InnerText = AppSettingsF.SharePointAddress;
            processmode.InnerText = AppSettingsF.ProcessingRunMode;
            customsavetofolders.InnerText = AppSettingsF.CustomSaveToFolders;
            filerenameoptions.InnerText = AppSettingsF.FileRenameOptions;
            filerenameoptionsappendclientname.InnerText = AppSettingsF.AppendClientNameToFileName;
            filerenameoptionsremoveoriginalfilename.InnerText = AppSettingsF.RemoveOriginalFileName;
            filerenameoptionsreplaceoriginalfilenamewith.InnerText = AppSettingsF.ReplaceOriginalFileNameWith;
            filerenameoptionsappenddatetimestamp.InnerText = AppSettingsF.AppendDateTimeStampToFileName;
            usecustomrenamerule.InnerText = AppSettingsF.UseCustomRenameRule;
            customrenamerule.InnerText = AppSettingsF.CustomFileRenameRule;
            clientmatchfields.InnerText = AppSettingsF.ClientMatchFields;
            custommatchfields.InnerText = AppSettingsF.CustomMatchFields;
            wordequivalents.InnerText = AppSettingsF.WordEquivalentsNew;

            settingsParent.AppendChild(scanfolder);
            settingsParent.AppendChild(onepsharepointaddress);
            settingsParent.AppendChild(processmode);
            settingsParent.AppendChild(customsavetofolders);
            settingsParent.AppendChild(filerenameoptions);
            settingsParent.AppendChild(filerenameoptionsappendclientname);
            settingsParent.AppendChild(filerenameoptionsremoveoriginalfilename);
            settingsParent.AppendChild(filerenameoptionsreplaceoriginalfilenamewith);
            settingsParent.AppendChild(filerenameoptionsappenddatetimestamp);
            settingsParent.AppendChild(usecustomrenamerule);
            settingsParent.AppendChild(customrenamerule);
            settingsParent.AppendChild(clientmatchfields);
            settingsParent.AppendChild(custommatchfields);

            settingsParent.AppendChild(wordequivalents);

            xmlDoc.AppendChild(settingsParent);

            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.Filter = "XML files (*.xml)|*.xml";
            saveFileDialog.FilterIndex = 0;
            saveFileDialog.RestoreDirectory = true;
            // CreatePrompt asks the user before a file that does not yet exist is created.
            saveFileDialog.CreatePrompt = true;
            saveFileDialog.FileName = "SollaRoOnePracticeScansSettings";
            saveFileDialog.Title = "SollaRo OnePractice Scans Settings";

            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                xmlDoc.Save(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Returns the settings UI to a disconnected, empty state after a reset. The header buttons
        /// are first hidden, then ShowConnectedToSharePointAndProcessing(false) at the end
        /// collapses them, so their final state is Collapsed.
        /// </summary>
        private void ResetSettingsUi()
        {
            // The cleared setting holds no exclusions, so the panel's list goes with it.
            ClientsListExcluded.Clear();
            StackPanelCustomSaveTargets.Children.Clear();
            AddDefaultCustomSaveToFolder();

            TextSettingsSharePointAddress.Text = "";
            TextSettingsSharePointPassword.Password = "";
            TextSettingsSharePointUserName.Text = "";
            TextSettingsScansFolder.Text = "";
            _toggleProcessingMode.TurnOff();
            _toggleApplyMetadata.TurnOff();

            FileRenameRuleBuilder1.ResetRuleBuilder();
            LoadFileRenameOptions();
            ShowErrorMessage(false, "");

            ButtonHeaderRefreshDocs.Visibility = Visibility.Hidden;
            ButtonHeaderRequestSync.Visibility = Visibility.Hidden;
            ButtonHeaderRefresh.Visibility = Visibility.Hidden;
            ButtonHeaderViewProcessed.Visibility = Visibility.Hidden;
            ButtonHeaderDragDrop.Visibility = Visibility.Hidden;


            // A height of 46 opens the no-connection row, and zero heights hide the metadata and
            // client matching rows.
            RowNoConnection.Height = new GridLength(46);
            ButtonHeaderSettings.Visibility = Visibility.Hidden;
            RowMetadataControls.Height = new GridLength(0);
            RowClientMatchingSettings.Height = new GridLength(0);

            ConnectedToSharePoint = false;
            ShowConnectedToSharePointAndProcessing(false);
        }

        /// <summary>
        /// Shows the panel, marks its button as selected and sets the header text. Closing the
        /// other panels is left to the caller.
        /// </summary>
        private void OpenSettingsSubPanel(StackPanel panel, Border button, string settingsHeaderText)
        {
            panel.Visibility = Visibility.Visible;
            button.Style = (Style)FindResource("BorderSelectedStyle");
            LabelSettingSelected.Content = settingsHeaderText;
        }


        private void TextBlockOpenEssentialConnection_MouseDown(object sender, MouseButtonEventArgs e)
        {
            OpenConnection(true);
        }

        /// <summary>
        /// Empty stored values leave the boxes untouched. Setting Text raises the TextChanged
        /// handlers below, which write the same values back into settings; the address handler sees
        /// an equal value and keeps the client cache.
        /// </summary>
        private void LoadConnectionSettings()
        {
            if (AppSettingsF.SharePointAddress != "") TextSettingsSharePointAddress.Text = AppSettingsF.SharePointAddress;
            if (AppSettingsF.SharePointUser != "") TextSettingsSharePointUserName.Text = AppSettingsF.SharePointUser;
            if (AppSettingsF.SharePointPassword != "") TextSettingsSharePointPassword.Password = AppSettingsF.SharePointPassword;
            if (AppSettingsF.ScanFolder != "") TextSettingsScansFolder.Text = AppSettingsF.ScanFolder;
        }

        private void ButtonConnectToSharePoint_Click(object sender, RoutedEventArgs e)
        {
            // Invalid fields have already been marked by style, and nothing else happens.
            if (!ConnectionSettingsValid()) return;
            // Address and scan folder were only changed in memory while typing; they are saved
            // here before connecting.
            AppSettingsF.Save();
            ShowErrorMessage(false, "");
            ShowMessage("Connecting to SharePoint...", true);
            // The connect runs on a background worker. RunWorkerAsync throws if that worker is
            // still busy.
            _backgroundWorkerConnectToSharePoint.RunWorkerAsync();
        }

        /// <summary>
        /// Signs out: opens the logout window, drops the file watcher, client context and CRUD
        /// object, and clears the signed-in user. The header is then shown as disconnected and the
        /// connection panel opened.
        /// </summary>
        private void ButtonLogout365_Click(object sender, RoutedEventArgs e)
        {
            new Logout365 { Owner = this }.Show();
            _fileSystemWatcher?.Dispose();
            _fileSystemWatcher = null;
            _clientContext = null;
            _sharePointCrud = null;
            AppSettingsF.MFAUser = "";
            // The stored credentials go too, so the next connect signs in afresh.
            TextSettingsSharePointUserName.Text = "";
            TextSettingsSharePointPassword.Password = "";
            AppSettingsF.SharePointUser = "";
            AppSettingsF.SharePointPassword = "";
            AppSettingsF.Save();
            LabelLoggedInAs.Content = "";
            ShowConnectedToSharePointAndProcessing(false);
            OpenConnection(true);
        }

        /// <summary>
        /// Resets all four styles first so marks from an earlier check disappear, then marks each
        /// missing field. Every check runs, so all bad fields are marked at once. Any exception
        /// counts as invalid.
        /// </summary>
        private bool ConnectionSettingsValid()
        {
            bool isValid = true;
            try
            {

                TextSettingsSharePointAddress.Style = (Style)FindResource("TextBoxStyle");
                TextSettingsSharePointUserName.Style = (Style)FindResource("TextBoxStyle");
                TextSettingsSharePointPassword.Style = (Style)FindResource("PasswordBoxStyle");
                TextSettingsScansFolder.Style = (Style)FindResource("TextBoxStyle");

                // User name and password are required only on older Windows versions; otherwise
                // only the address and folder are checked.
                if (IsOldWindowsVersion())
                {
                    if (TextSettingsSharePointUserName.Text == "")
                    {
                        TextSettingsSharePointUserName.Style = (Style)FindResource("MissingTextBoxStyle");
                        isValid = false;
                    }
                    if (TextSettingsSharePointPassword.Password == "")
                    {
                        TextSettingsSharePointPassword.Style = (Style)FindResource("MissingPasswordBoxStyle");
                        isValid = false;
                    }
                    
                }

                if (TextSettingsSharePointAddress.Text == "")
                {
                    isValid = false;
                    TextSettingsSharePointAddress.Style = (Style)FindResource("MissingTextBoxStyle");
                }

                if (TextSettingsScansFolder.Text == "")
                {
                    isValid = false;
                    TextSettingsScansFolder.Style = (Style)FindResource("MissingTextBoxStyle");
                }

                // Checks the parent of the scan folder, not the folder itself: "C:\Scans\In"
                // checks "C:\Scans". For a root such as "C:\", GetDirectoryName returns null and
                // Directory.Exists(null) is false, so a root folder fails.
                var pathExist = Directory.Exists(System.IO.Path.GetDirectoryName(TextSettingsScansFolder.Text));

                if (!pathExist)
                {
                    isValid = false;
                    TextSettingsScansFolder.Style = (Style)FindResource("MissingTextBoxStyle");
                }

            }
            catch (Exception)
            {
                isValid = false;
            }

            return isValid;
        }


        /// <summary>
        /// Runs the scheduled client refresh check between showing a status message and clearing
        /// it.
        /// </summary>
        private void LoadSharePointSettings()
        {

            ShowMessage("Loading settings from SharePoint...", true);
            CheckClientsListRefresh();
            ShowMessage("", false);

        }

        private void TextSettingsSharePointAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextSettingsSharePointAddress.Style = (Style)FindResource("TextBoxStyle");
            // Address and scan folder are changed in memory on each keystroke and persisted by a
            // later Save. User name and password are saved at once. Another site's cached clients go.
            if (AppSettingsF.SharePointAddress != TextSettingsSharePointAddress.Text) AppSettingsF.ClientsList = "";
            AppSettingsF.SharePointAddress = TextSettingsSharePointAddress.Text;
        }

        private void TextSettingsSharePointPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            TextSettingsSharePointPassword.Style = (Style)FindResource("PasswordBoxStyle");
            AppSettingsF.SharePointPassword = TextSettingsSharePointPassword.Password;
            AppSettingsF.Save();
        }

        private void TextSettingsSharePointUserName_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextSettingsSharePointUserName.Style = (Style)FindResource("TextBoxStyle");
            AppSettingsF.SharePointUser = TextSettingsSharePointUserName.Text;
            AppSettingsF.Save();
        }

        private void TextSettingsScansFolder_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextSettingsScansFolder.Style = (Style)FindResource("TextBoxStyle");
            AppSettingsF.ScanFolder = TextSettingsScansFolder.Text;
        }

       
        /// <summary>
        /// Setting Text also runs TextSettingsScansFolder_TextChanged, which updates the setting in
        /// memory. Nothing is saved until a later Save.
        /// </summary>
        private void ButtonBrowse_Click(object sender, RoutedEventArgs e)
        {
            DialogResult result = _folderBrowserDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                _folderName = _folderBrowserDialog.SelectedPath;
                TextSettingsScansFolder.Text = _folderName;
                AppSettingsF.ScanFolder = _folderName;
            }
        }


        /// <summary>
        /// Unlike ConnectionSettingsValid, this checks that the folder itself exists. An empty path
        /// fails both checks, since Directory.Exists returns false for it.
        /// </summary>
        private bool ProcessSettingsValid()
        {
            bool isValid = true;
            TextSettingsScansFolder.Style = (Style)FindResource("TextBoxStyle");
            if (TextSettingsScansFolder.Text == "")
            {
                isValid = false;
                TextSettingsScansFolder.Style = (Style)FindResource("MissingTextBoxStyle");
            }

            if (!Directory.Exists(TextSettingsScansFolder.Text))
            {
                isValid = false;
                TextSettingsScansFolder.Style = (Style)FindResource("MissingTextBoxStyle");
            }

            return isValid;
        }
        
        private void ButtonSettingsProcessing_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Every panel is closed first, so the flag only decides whether this one is reopened;
            // a second click leaves all panels closed.
            CloseAllSettingsPanels();
            if (_settingsProcessingOpen)
            {
                _settingsProcessingOpen = false;
            }
            else
            {
                _settingsProcessingOpen = true;
                OpenSettingsSubPanel(PanelSettingsProcessing, ButtonSettingsProcessing, "Processing settings");

            }
        }

        private void CloseAllProcessingModeRows()
        {
            // Collapses all four expandable rows, so at most one stays open once the caller opens
            // its own.
            CloseCustomSaveToRow();
            CloseProcessingModeRow();
            CloseSharePointMetadataRow();
            CloseSollaRoCommonAppSettingsRow();
        }

        /// <summary>
        /// Any run mode other than "Manual" is shown as automatic. Custom save folders are loaded
        /// in both cases.
        /// </summary>
        private void LoadProcessingSettings()
        {
            if (AppSettingsF.ProcessingRunMode == "Manual")
            {
                _toggleProcessingMode.TurnOff();
                NumericUpDownDocCountPanel.Visibility = Visibility.Visible;
                customSaveTargetIsActive = false;
            }
            else
            {
                NumericUpDownDocCountPanel.Visibility = Visibility.Collapsed;
                _toggleProcessingMode.TurnOn();
            }

            LoadCustomSaveToFolders();
            if (!AppSettingsF.ApplyGlobalMetadata)
            {
                _toggleApplyMetadata.TurnOff();
                RowMetadataControls.Height = new GridLength(0);
            }
            else
            {
                _toggleApplyMetadata.TurnOn();
                // METADATA_ROWHEIGHT is the expanded height of the metadata row. Zero hides it.
                RowMetadataControls.Height = new GridLength(METADATA_ROWHEIGHT);
            }
        }

        #region Processing Mode

        /// <summary>
        /// Accordion behaviour: opening this row closes every processing row first, and clicking it
        /// while open just closes it.
        /// </summary>
        private void ButtonProcessingMode_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!_processingModeIsOpen)
            {
                CloseAllProcessingModeRows();
                OpenProcessingModeRow();
            }
            else
            {
                CloseProcessingModeRow();
            }
        }

        private void CloseProcessingModeRow()
        {
            RowProcessingMode.Height = new GridLength(0);
            ImageProcessingModeArrow.Source = _rightArrow;

            _processingModeIsOpen = false;
        }

        private void OpenProcessingModeRow()
        {
            // 80 is the open height. The arrow image follows the open state, and
            // _processingModeIsOpen is the flag the mouse handler tests.
            RowProcessingMode.Height = new GridLength(80);
            ImageProcessingModeArrow.Source = _downArrow;
            _processingModeIsOpen = true;
        }

        #endregion Processing Mode
        #endregion

    }
}
