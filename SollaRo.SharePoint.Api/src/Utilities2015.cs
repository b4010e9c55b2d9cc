using System;
using System.Collections.Generic;
using SollaRo.CommonServicesReference.AzureEntities;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Runtime.Caching;
using System.Security;
using System.Security.AccessControl;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using SollaRo.CommonServicesReference.CommonClasses;
using SollaRo.SharePoint.Api.Properties;
using Microsoft.SharePoint.Client;
using Microsoft.WindowsAzure;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;
using SharePointCrudLibrary;
using Client = SollaRo.CommonServicesReference.CommonClasses.Client;
using Group = SollaRo.CommonServicesReference.CommonClasses.Group;
using File = System.IO.File;
using ListItem = Microsoft.SharePoint.Client.ListItem;
using Site = Microsoft.SharePoint.Client.Site;
using System.Globalization;

namespace SollaRo.SharePoint.Api
{
    /// <summary>
    /// Holds only static members; the nested CacheProvider and its ICacheProvider interface are the
    /// only types here that are meant to be instantiated.
    /// </summary>
    public class Utilities2015
    {
        //-----------------------------------------------
        //
        // Setting handling for Administration mode
        //
        //-----------------------------------------------

        #region Administration

        public static ICacheProvider TheCache { get; set; }
      
        /// <summary>
        /// Adds a settings row in one round trip: Title and SettingTitle both get fieldName and
        /// SettingValue gets fieldValue. settingsList must have been obtained from localContext,
        /// because ExecuteQuery on that context is what sends the AddItem and Update to the server.
        /// </summary>
        public static void CreateSettingsListItem(ClientContext localContext, Microsoft.SharePoint.Client.List settingsList, string fieldName, string fieldValue)
        {
            var newItem = new ListItemCreationInformation();
            var aNewItem = settingsList.AddItem(newItem);
            aNewItem["Title"] = fieldName;
            aNewItem["SettingTitle"] = fieldName;
            aNewItem["SettingValue"] = fieldValue;
            // Update only queues the change; nothing is saved until ExecuteQuery on the next line.
            aNewItem.Update();
            localContext.ExecuteQuery();
        }

        /// <summary>
        /// fieldName is a column name here, not a SettingTitle value; to change a setting found by
        /// GetSettingsListItem, a caller passes "SettingValue" and the new value. The change is
        /// committed at once by ExecuteQuery.
        /// </summary>
        public static void UpdateSettingsListItem(ClientContext clientContext, ListItem item, string fieldName, string fieldValue)
        {
            item[fieldName] = fieldValue;
            item.Update();
            clientContext.ExecuteQuery();
        }

        /// <summary>
        /// Looks up a settings row by its SettingTitle in two round trips: the first loads the list
        /// so ItemCount can be read, and the second runs the CAML query. It returns null when the
        /// list has no items or nothing matches. ExecuteQuery reports a list title that does not
        /// exist by throwing, so the null test below does not cover that case.
        /// </summary>
        public static ListItem GetSettingsListItem(ClientContext clientContext, string listName, string itemTitle)
        {
            var settingsList = clientContext.Web.Lists.GetByTitle(listName);
            clientContext.Load(settingsList);
            clientContext.ExecuteQuery();
            // An empty list skips the second round trip and falls straight through to return null.
            if (settingsList != null && settingsList.ItemCount > 0)
            {
                var query = new CamlQuery();
                query.ViewXml =
                    @"<View><Query> 
                    <Where><Eq><FieldRef Name='SettingTitle' /><Value Type='Text'>|SettingsValue|</Value></Eq></Where> 
                    </Query> 
                    <ViewFields><FieldRef Name='SettingTitle' /><FieldRef Name='SettingValue' /></ViewFields> 
                    </View>";

                // The placeholder is filled with the escaped title so markup characters in a
                // setting name do not break the CAML. For example, "A&B" is inserted as "A&amp;B",
                // and a title containing "<" becomes "&lt;".
                query.ViewXml = query.ViewXml.Replace("|SettingsValue|", SecurityElement.Escape(itemTitle));

                var items = settingsList.GetItems(query);
                clientContext.Load(items);
                clientContext.ExecuteQuery();
                // If several rows share the same SettingTitle, only the first one the query
                // returns is used.
                if (items.Count > 0)
                {
                    return items[0];
                }
            }
            return null;
        }

        #endregion Administration

        //-----------------------------------------------
        //
        // Client Grid (Files and Folders)
        //
        //-----------------------------------------------

        #region Client

        public static List<string> GetClientFilesAndFoldersMostRecent(SharePointCrud spCrud, Client client, string mppFolderConfig, int startRow, int limitResults, string searchFileNameFilter = "", bool allowAmpersands=true)
        {
            // Builds a folder prefix and a trimmed client path, passes both lowercased to
            // GetFilePathsWithSearchMostRecent, and turns each hit into a "path|size" string.
            // startRow, limitResults and searchFileNameFilter are passed through unchanged.
            string clientPath = "";
            string clientTrimmedName = "";

            var sharePointRootUrl = spCrud.SharePointUrl;
            // Takes the first character of the client name, upper-cased with the invariant
            // culture; an empty name throws here.
            var clientFirstLetter = client.Name[0].ToString(CultureInfo.InvariantCulture).ToUpper();

            // This prefix is built before digits are folded into "0-9". In Standard mode it is
            // never rebuilt, so a client named "7 Eleven" searches under ".../Documents/Clients/7"
            // in that mode.
            clientPath = sharePointRootUrl + "/Documents/Clients/" + clientFirstLetter;

            // The letter is folded only after clientPath has been set, so the folded "0-9" folder
            // is used only by the non-Standard paths built below.
            if (Utilities2013.IsNumeric(clientFirstLetter)) clientFirstLetter = "0-9";

            // Standard mode puts client folders directly under Clients; any other value of
            // mppFolderConfig inserts the letter folder. Trailing dots are removed from the name,
            // so "Acme Ltd." gives ".../Clients/Acme Ltd/".
            if (mppFolderConfig == "Standard")
            {
                clientTrimmedName = sharePointRootUrl + "/Documents/Clients/" + client.Name.TrimEnd('.') + "/";
            }
            else
            {
                // Non-Standard example: for "3M Ltd" with IsNumeric accepting "3", this becomes
                // ".../Documents/Clients/0-9/3M Ltd/" and clientPath becomes
                // ".../Documents/Clients/0-9".
                clientTrimmedName = sharePointRootUrl + "/Documents/Clients/" + clientFirstLetter + "/" + client.Name.TrimEnd('.') + "/";
                clientPath = sharePointRootUrl + "/Documents/Clients/" + clientFirstLetter;
            }

            if (allowAmpersands)
            {
                // The test is on the client name, but the cut is at the first "&" in the whole URL
                // string. For "Smith & Co" the path ends as ".../Clients/S/Smith ", with the space
                // left before the ampersand.
                if (client.Name.Contains("&")) clientTrimmedName = clientTrimmedName.Substring(0, clientTrimmedName.IndexOf("&", StringComparison.Ordinal));
            }

            // The cut at "(" happens whatever allowAmpersands is, so "Acme (NZ)" searches as
            // ".../Acme ". If both characters are present, the "&" cut runs first and the "(" cut
            // then finds an index only if a "(" still remains.
            if (client.Name.Contains("(")) clientTrimmedName = clientTrimmedName.Substring(0, clientTrimmedName.IndexOf("(", StringComparison.Ordinal));

            //Get SharePoint folder and file URLs in the selected Client's folder
            //Use search to get all file paths in the client folder

            var appendToClientSubfolders = sharePointRootUrl + "/Documents/Clients/" + clientFirstLetter + "/" + client.Name.TrimEnd('.') + "/";

            // Constructing this Uri throws UriFormatException when the combined string is not a
            // valid absolute URI, which stops the method before any search is made.
            var uri = new Uri(appendToClientSubfolders);

            List<KeyValuePair<string, SharePointCrud.SizeDateKeyObject>> mostRecentFiles;

            var results = new List<string>();

            // Both paths are lowercased before the search, so the prefixes are passed in lower
            // case whatever case the client name uses.
            mostRecentFiles = spCrud.GetFilePathsWithSearchMostRecent(clientPath.ToLower(), clientTrimmedName.ToLower(), startRow, limitResults, searchFileNameFilter);

            foreach (var mostRecentFile in mostRecentFiles)
            {
                results.Add(mostRecentFile.Key + "|" + mostRecentFile.Value.Size);
            }

            return results;
        }

        #endregion Client

        //-----------------------------------------------
        //
        // OnePractice Specific Methods
        //
        //-----------------------------------------------

        #region OnePractice Specific

        public static List<Client> GetOnePracticeClients(ClientContext clientContext, string applicationSource, string methodSource, string ipSource)
        {
            //---SharePoint---
            //==================================
            //
            // SharePoint CRUD operations
            //
            //==================================
            var spCrud = new SharePointCrud(clientContext);

            //See if the tenant url is registered within the platform: Security Scenario
            var securityPass = spCrud.AuthenticateWithContext();

            // Get the Clients list
            var ClientLibrary = spCrud.GetListByName("Clients");

            // A Clients list that cannot be found ends in an exception carrying the web URL, not
            // in an empty list.
            if (ClientLibrary != null)
            {
                //Get all SP Clients
                var clientCollection = spCrud.GetListItemsPaged(
                    ClientLibrary.Id,
                    new List<string> { "ClientName", "ClientID", "Title", "ClientGroup", "Partner", "Manager", "PrimaryContactName", "PrimaryContactEmail", "Phone", "BusinessNumber", "CompanyNumber", "TaxNumber" }
                    );

                var lstClients = new List<Client>();

                // Items are ordered by the raw ClientName field value before mapping, so the
                // returned list is in client-name order.
                foreach (var sPClient in clientCollection.OrderBy(x => x.FieldValues["ClientName"]))
                {
                    // useSpLists is true, so each Client.ID is the SharePoint item ID rather than
                    // the ClientID column. The requested field names go to GetListItemsPaged;
                    // GetCommonClient skips any column that is absent from the returned
                    // FieldValues.
                    lstClients.Add(GetCommonClient(sPClient, true));
                }

                return lstClients;
            }
            else
                throw new Exception("Clients list does not exist at URL " + clientContext.Web.Url);
        }

        /// <summary>
        /// Returns every client item as an ExpandoObject holding all its non-underscore fields, in
        /// the order GetListItemsPagedAllFields returns them, with no sorting and no mapping to
        /// Client.
        /// </summary>
        public static List<ExpandoObject> GetOnePracticeClientsDynamic(ClientContext clientContext)
        {
            //---SharePoint---
            //==================================
            //
            // SharePoint CRUD operations
            //
            //==================================
            var spCrud = new SharePointCrud(clientContext);

            //See if the tenant url is registered within the platform: Security Scenario
            var securityPass = spCrud.AuthenticateWithContext();

            // Get the Clients list
            var ClientLibrary = spCrud.GetListByName("Clients");

            // As in GetOnePracticeClients, a missing Clients list throws with the web URL instead
            // of returning an empty result.
            if (ClientLibrary != null)
            {
                //Get all SP Clients
                var clientCollection = spCrud.GetListItemsPagedAllFields(ClientLibrary.Id);

                var lstClients = new List<ExpandoObject>();

                foreach (var sPClient in clientCollection)
                {
                    // Each item becomes its own ExpandoObject; field values are stored as the CSOM
                    // objects they already are, so lookups and URLs stay typed objects, not
                    // strings.
                    lstClients.Add(GetDynamicListObject(sPClient));
                }

                return lstClients;
            }
            else
                throw new Exception("Clients list does not exist at URL " + clientContext.Web.Url);
        }

        /// <summary>
        /// Fetches one client by its SharePoint item ID and maps it with useSpLists true. Unlike
        /// the list readers there is no test on ClientLibrary, so a missing Clients list shows up
        /// as a NullReferenceException on ClientLibrary.Id.
        /// </summary>
        public static Client GetOnePracticeClient(ClientContext clientContext, int clientId)
        {
            try
            {
                //---SharePoint---
                //==================================
                //
                // SharePoint CRUD operations
                //
                //==================================
                var spCrud = new SharePointCrud(clientContext);

                //See if the tenant url is registered within the platform: Security Scenario
                var securityPass = spCrud.AuthenticateWithContext();

                // Get the Clients list
                var ClientLibrary = spCrud.GetListByName("Clients");

                var sPClient = spCrud.GetListItem(ClientLibrary.Id, clientId);

                return GetCommonClient(sPClient, true);
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the same exception with its original stack trace;
                // callers see whatever GetListByName, GetListItem or GetCommonClient raised.
                throw;
            }
        }

        /// <summary>
        /// Finds a client by name by loading the whole Clients list through GetOnePracticeClients
        /// and scanning it. The cost is therefore one paged read of every client per call.
        /// </summary>
        public static Client GetOnePracticeClientByName(ClientContext clientContext, string clientName)
        {
            try
            {
                //==================================
                //
                // SharePoint CRUD operations
                //
                //==================================
                var spCrud = new SharePointCrud(clientContext);

                //See if the tenant url is registered within the platform: Security Scenario
                var securityPass = spCrud.AuthenticateWithContext();

                //=====================================================================================
                //
                // Get SharePoint Client collection from SharePoint Client list
                //
                //=====================================================================================
                var clientCollection = GetOnePracticeClients(spCrud.Context, "OnePractice Mail", "GetClients", "");

                // The match is exact and case-sensitive against the untrimmed ClientName, so
                // "acme" does not find "Acme" and a stored trailing space prevents a match. When
                // no client matches, the result is null.
                var sPClient = clientCollection.FirstOrDefault(x => x.Name == clientName.ToString());

                return sPClient ?? null;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Chains three lookups: the client item by ID, its folder URL from the trimmed name and
        /// folder mode, and a folder search under that URL. The flat search result is then turned
        /// into a tree rooted at the client. A null search result gives null.
        /// </summary>
        public static Client GetOnePracticeClientsFolderTreeBySearch(SharePointCrud spCrud, int clientId, string mppFolderConfig, string applicationSource, string methodSource, string ipSource)
        {
            //=====================================================================================
            //
            // Get SharePoint Client record from SharePoint Client list based on ClientID
            //
            //=====================================================================================
            var sPClient = GetOnePracticeClient(spCrud.Context, clientId);

            //=====================================================================================
            //
            // Get SharePoint Client folder URL
            //
            //=====================================================================================
            var mppUrl = GetClientFolderFullRelativeUrl(spCrud, sPClient.Name.Trim(), mppFolderConfig);

            //=====================================================================================
            //
            // Get SharePoint folders located in this SP Client's directory structure
            //
            //=====================================================================================
            var allClientSubFolders = spCrud.GetFolderPathsWithSearch(mppUrl);

            if (allClientSubFolders != null)
            {
                var allClientSubFoldersCount = allClientSubFolders.Count;

                // Only ID, trimmed Name and PrimaryContactEmail are carried into the tree root;
                // other client fields from sPClient are dropped.
                var rootClient = new Client
                {
                    ID = sPClient.ID,
                    Name = sPClient.Name.Trim(),
                    PrimaryContactEmail = sPClient.PrimaryContactEmail
                };

                return BuildLocalClientWithSubFolders(spCrud, allClientSubFolders, allClientSubFoldersCount,
                    rootClient, mppFolderConfig);
            }
            return null;
        }
        
        #endregion OnePractice Specific

        //-----------------------------------------------
        //
        // Functions to handle Files and Folders
        //
        //-----------------------------------------------

        #region Files and Folders

		// <summary>
		// Get Client from SharePoint list mapped to a common client
		// </summary>
		// <param name="client">SharePoint client item</param>
		// <param name="useSpLists">Clients migrated (true) or SD/KG loaded (false) to SharePoint</param>
		// <returns>A Client object</returns>
		private static Client GetCommonClient(ListItem client, bool useSpLists)
        {
	        // Only ClientName and the chosen ID column are read without a guard; every other
	        // column is copied only when it is present in FieldValues and not null.
	        Client commonClient = new Client();

			// true takes the SharePoint item ID column; false takes the ClientID column. ClientID
			// is also copied into its own property further down when present.
			if (useSpLists)
			{
				commonClient.ID = client["ID"].ToString();
			}
			else
			{
				commonClient.ID = client["ClientID"].ToString();
			}
					
            // ClientName is read without FieldExists or a null test, so an item lacking it throws
            // here.
            commonClient.Name = client["ClientName"].ToString();

            // Each of these lines needs both checks: FieldExists covers a column missing from
            // FieldValues, and the null test covers a column that is present but empty. Values are
            // trimmed before being stored.
            if (FieldExists(client, "Address")) if (client["Address"] != null) commonClient.Address = client["Address"].ToString().Trim();
            if (FieldExists(client, "Title")) if (client["Title"] != null) commonClient.Title = client["Title"].ToString().Trim();
            if (FieldExists(client, "ClientID")) if (client["ClientID"] != null) commonClient.ClientID = client["ClientID"].ToString().Trim();
            if (FieldExists(client, "City")) if (client["City"] != null) commonClient.City = client["City"].ToString().Trim();
            if (FieldExists(client, "Country")) if (client["Country"] != null) commonClient.Country = client["Country"].ToString().Trim();
            if (FieldExists(client, "DateOfBirth")) if (client["DateOfBirth"] != null) commonClient.DateOfBirth = client["DateOfBirth"].ToString().Trim();
            if (FieldExists(client, "Email")) if (client["Email"] != null) commonClient.Email = client["Email"].ToString().Trim();
            if (FieldExists(client, "BusinessNumber")) if (client["BusinessNumber"] != null) commonClient.BusinessNumber = client["BusinessNumber"].ToString();
            if (FieldExists(client, "CompanyNumber")) if (client["CompanyNumber"] != null) commonClient.CompanyNumber = client["CompanyNumber"].ToString().Trim();
            if (FieldExists(client, "Fax")) if (client["Fax"] != null) commonClient.Fax = client["Fax"].ToString().Trim();
            if (FieldExists(client, "Phone")) if (client["Phone"] != null) commonClient.Phone = client["Phone"].ToString().Trim();
            if (FieldExists(client, "PostCode")) if (client["PostCode"] != null) commonClient.PostCode = client["PostCode"].ToString().Trim();
            if (FieldExists(client, "PostalAddress")) if (client["PostalAddress"] != null) commonClient.PostalAddress = client["PostalAddress"].ToString().Trim();
            if (FieldExists(client, "PostalCity")) if (client["PostalCity"] != null) commonClient.PostalCity = client["PostalCity"].ToString().Trim();
            if (FieldExists(client, "PostalCountry")) if (client["PostalCountry"] != null) commonClient.PostalCountry = client["PostalCountry"].ToString().Trim();
            if (FieldExists(client, "PostalPostCode")) if (client["PostalPostCode"] != null) commonClient.PostalPostCode = client["PostalPostCode"].ToString().Trim();
            if (FieldExists(client, "PostalRegion")) if (client["PostalRegion"] != null) commonClient.PostalRegion = client["PostalRegion"].ToString().Trim();
            if (FieldExists(client, "PrepareGst")) if (client["PrepareGst"] != null) commonClient.PrepareGst = client["PrepareGst"].ToString().Trim();
            
            if (FieldExists(client, "PrimaryContactAddressee")) if (client["PrimaryContactAddressee"] != null) commonClient.PrimaryContactAddressee = client["PrimaryContactAddressee"].ToString().Trim();
            if (FieldExists(client, "PrimaryContactEmail"))
            {
                if (client["PrimaryContactEmail"] != null)
	            {
                    string tempEmail = client["PrimaryContactEmail"].ToString().Trim();

                    //Get first in comma delimited list
                    if (tempEmail.IndexOf(",", StringComparison.Ordinal) >= 0)
                    {
                        commonClient.PrimaryContactEmail = tempEmail.Substring(0, tempEmail.IndexOf(",", StringComparison.Ordinal));
                    }
                    //Get first in line delimited list
                    else if (tempEmail.IndexOf("\r\n", StringComparison.Ordinal) >= 0)
                    {
                        commonClient.PrimaryContactEmail = tempEmail.Substring(0, tempEmail.IndexOf("\r\n", StringComparison.Ordinal));
                    }
                    //Otherwise Get the one email
                    else
                    {
                        commonClient.PrimaryContactEmail = tempEmail;
                    }
	            }
            }
            
            if (FieldExists(client, "PrimaryContactMobile")) if (client["PrimaryContactMobile"] != null) commonClient.PrimaryContactMobile = client["PrimaryContactMobile"].ToString().Trim();
            if (FieldExists(client, "PrimaryContactName")) if (client["PrimaryContactName"] != null) commonClient.PrimaryContactName = client["PrimaryContactName"].ToString().Trim();
            if (FieldExists(client, "PrimaryContactPhone")) if (client["PrimaryContactPhone"] != null) commonClient.PrimaryContactPhone = client["PrimaryContactPhone"].ToString().Trim();
            if (FieldExists(client, "PrimaryContactPosition")) if (client["PrimaryContactPosition"] != null) commonClient.PrimaryContactPosition = client["PrimaryContactPosition"].ToString().Trim();
            if (FieldExists(client, "PrimaryContactSalutation")) if (client["PrimaryContactSalutation"] != null) commonClient.PrimaryContactSalutation = client["PrimaryContactSalutation"].ToString().Trim();
            if (FieldExists(client, "PrimaryContactTitle")) if (client["PrimaryContactTitle"] != null) commonClient.PrimaryContactTitle = client["PrimaryContactTitle"].ToString().Trim();
            if (FieldExists(client, "Website")) if (client["Website"] != null) commonClient.Website = client["Website"].ToString().Trim();
            if (FieldExists(client, "TaxNumber")) if (client["TaxNumber"] != null) commonClient.TaxNumber = client["TaxNumber"].ToString().Trim();
            if (FieldExists(client, "GstRegistered")) if (client["GstRegistered"] != null) commonClient.GstRegistered = client["GstRegistered"].ToString().Trim();
            if (FieldExists(client, "AccountManagerID")) if (client["AccountManagerID"] != null) commonClient.AccountManagerId = client["AccountManagerID"].ToString().Trim();
            if (FieldExists(client, "AccountManagerName")) if (client["AccountManagerName"] != null) commonClient.AccountManagerName = client["AccountManagerName"].ToString().Trim();
            if (FieldExists(client, "JobManagerID")) if (client["JobManagerID"] != null) commonClient.JobManagerId = client["JobManagerID"].ToString().Trim();
            if (FieldExists(client, "JobManagerName")) if (client["JobManagerName"] != null) commonClient.JobManagerName = client["JobManagerName"].ToString().Trim();
            if (FieldExists(client, "Manager")) if (client["Manager"] != null) commonClient.Manager = client["Manager"].ToString().Trim();
            if (FieldExists(client, "Partner")) if (client["Partner"] != null) commonClient.Partner = client["Partner"].ToString().Trim();
            if (FieldExists(client, "BankName")) if (client["BankName"] != null) commonClient.BankName = client["BankName"].ToString().Trim();
            if (FieldExists(client, "BankAccountNumber")) if (client["BankAccountNumber"] != null) commonClient.BankAccountNumber = client["BankAccountNumber"].ToString().Trim();
            if (FieldExists(client, "BankBSB")) if (client["BankBSB"] != null) commonClient.BankBSB = client["BankBSB"].ToString().Trim();
            if (FieldExists(client, "BankAccountName")) if (client["BankAccountName"] != null) commonClient.BankAccountName = client["BankAccountName"].ToString().Trim();
            if (FieldExists(client, "ClientType")) if (client["ClientType"] != null) commonClient.ClientType = client["ClientType"].ToString().Trim();
            if (FieldExists(client, "Firstname")) if (client["Firstname"] != null) commonClient.FirstName = client["Firstname"].ToString().Trim();
            if (FieldExists(client, "Lastname")) if (client["Lastname"] != null) commonClient.LastName = client["Lastname"].ToString().Trim();
            
            // The whole trimmed value becomes one Group, so "Tax, Audit" gives a single group
            // named "Tax, Audit". The empty-string test runs before Trim, so a value of spaces
            // adds a group with an empty name.
            if (FieldExists(client, "ClientGroup"))
            {
                //Client group now has comma list
                if (client["ClientGroup"] != null && client["ClientGroup"].ToString() != "")
                {
                    var groupName = client["ClientGroup"].ToString().Trim();
                    commonClient.Groups.Add(new Group() { Name = groupName});
                }
            }

            return commonClient;
        }

		// <summary>
		// Get a dynamic object holding the list item's field values
		// </summary>
		// <param name="listItem">SharePoint list item</param>
		// <returns>An ExpandoObject</returns>
		private static ExpandoObject GetDynamicListObject(ListItem listItem)
        {
            //Creates a dynamic object
            dynamic dynamicObject = new ExpandoObject();

            //Allows elements of it to be dynamically added
            IDictionary<string, object> dynamicObjectDictionary = dynamicObject as IDictionary<string, object>;

            // Keys that start with an underscore are skipped; all other keys are copied as they
            // are, with values left unconverted. A later key with the same name would overwrite an
            // earlier one, but FieldValues keys are already unique.
            foreach (var pair in listItem.FieldValues)
            {
                if (pair.Key.StartsWith("_")) { }
                else
                dynamicObjectDictionary[pair.Key] = pair.Value;
            }

            //Return the ExpandoObject as dynamic object
            return dynamicObject as ExpandoObject;
        }

        /// <summary>
        /// Lists the client's subfolders with a list query instead of search and builds the tree
        /// without needing the root folder to be among the results. When the name contains "%", "#"
        /// or "(", the URL is cut before the last occurrence of the character GetSpecialCharacter
        /// picks.
        /// </summary>
        public static Client GetClientsFolderTreeByListQuery(SharePointCrud spCrud, string clientFolderUrl, string clientId, string clientName, string clientPrimaryContactEmail, string mppFolderConfig)
        {
            List<SharePointCrud.SearchResultFolder> allClientSubFolders;

            if (!HasSpecialCharacter(clientName))
			{
                allClientSubFolders = spCrud.GetFolderPathsWithListQuery(clientFolderUrl);
			}
			else
			{
				//ClientName with character needs to be truncated at that position
				var specialCharacter = GetSpecialCharacter(clientName);
				// Example: ".../Clients/A/Acme (NZ)" is cut at the last "(" and the query runs on
				// ".../Clients/A/Acme ". The priority is "%", then "#", then "(", so for "A#B (C)"
				// the cut is at "#". The search is on the URL, so the character must also appear
				// there or LastIndexOf returns -1 and Substring throws.
				allClientSubFolders = spCrud.GetFolderPathsWithListQuery(clientFolderUrl.Substring(0,
					clientFolderUrl.LastIndexOf(specialCharacter, StringComparison.Ordinal)));
            }

            // Count() is the LINQ extension, and there is no null test here, so a null result from
            // GetFolderPathsWithListQuery throws.
            var allClientSubFoldersCount = allClientSubFolders.Count();

            var rootClient = new Client
            {
                ID = clientId,
                Name = clientName.Trim(),
                PrimaryContactEmail = clientPrimaryContactEmail
            };

            // The NoRoot builder matches children against the dot-trimmed root URL directly, which
            // suits a list query whose results may not include the root folder itself.
            return BuildLocalClientWithSubFoldersNoRoot(spCrud, allClientSubFolders, allClientSubFoldersCount,
                rootClient, mppFolderConfig);
        }

        /// <summary>
        /// Search-based version of the tree builder. It returns null when the search returns null,
        /// and otherwise needs the root folder to be among the results; without it the client comes
        /// back with no subfolders.
        /// </summary>
        public static Client GetClientsFolderTreeBySearch(SharePointCrud spCrud, string clientFolderUrl, string clientId, string clientName, string clientPrimaryContactEmail, string mppFolderConfig)
        {
            var allClientSubFolders = spCrud.GetFolderPathsWithSearch(clientFolderUrl);

            if (allClientSubFolders != null)
            {
                var allClientSubFoldersCount = allClientSubFolders.Count;

                var rootClient = new Client
                {
                    ID = clientId,
                    Name = clientName.Trim(),
                    PrimaryContactEmail = clientPrimaryContactEmail
                };

                return BuildLocalClientWithSubFolders(spCrud, allClientSubFolders, allClientSubFoldersCount,
                    rootClient, mppFolderConfig);
            }
            return null;
        }

        /// <summary>
        /// True when the name contains any of "%", "#" or "("; GetSpecialCharacter checks the same
        /// three, so after a true result it never returns the empty string.
        /// </summary>
        private static bool HasSpecialCharacter(string clientName)
        {
            if (clientName.Contains("%") || clientName.Contains("#") || clientName.Contains("("))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks in the fixed order "%", "#", "(" and returns the first one present, not the one
        /// that appears first in the name. For "Acme (#2)" the result is "#".
        /// </summary>
        private static string GetSpecialCharacter(string clientName)
        {
            if (clientName.Contains("%"))
            {
                return "%";
            }

            if (clientName.Contains("#"))
            {
                return "#";
            }

            if (clientName.Contains("("))
            {
                return "(";
            }
            return "";
        }

        /// <summary>
        /// Builds the absolute client folder URL from spCrud.SharePointUrl and the name, with no
        /// trailing slash. Standard: "Acme" gives ".../Documents/Clients/Acme". Otherwise:
        /// ".../Documents/Clients/A/Acme", or ".../Clients/0-9/3M" when IsNumeric accepts the first
        /// character.
        /// </summary>
        public static string GetClientFolderFullRelativeUrl(SharePointCrud spCrud, string clientName, string mppFolderConfig)
        {
            var sPUrl = "";

            // This writes the trimmed URL back into the shared spCrud, so every later user of the
            // same instance sees it without the slash. TrimEnd removes all trailing slashes, not
            // just one.
            if (spCrud.SharePointUrl.EndsWith("/"))
            {
                spCrud.SharePointUrl = spCrud.SharePointUrl.TrimEnd('/');
            }

            if (mppFolderConfig == "Standard")
            {
                sPUrl = spCrud.SharePointUrl + "/Documents/Clients/";
                sPUrl += clientName;
            }
            else
            {
                // An empty clientName throws here. The letter is upper-cased with the invariant
                // culture, but the name itself keeps its case.
                var firstLetter = clientName[0].ToString(CultureInfo.InvariantCulture).ToUpper();
                if (Utilities2013.IsNumeric(firstLetter)) firstLetter = "0-9";
                sPUrl = spCrud.SharePointUrl + "/Documents/Clients/" + firstLetter + "/" + clientName;
            }

            return sPUrl;
        }
        
        //Builds client list header document structure (folders)
        private static Client BuildLocalClientWithSubFolders(SharePointCrud spCrud, 
            List<SharePointCrud.SearchResultFolder> folders, 
            int folderCount, 
            Client client, 
            string mppFolderConfig)
        {
            //Set Root
            Client clientWithSubFolders = new Client
            {
                ID = client.ID,
                Name = client.Name,
                PrimaryContactEmail = client.PrimaryContactEmail
            };

            // A folderCount of zero returns a root with only ID, Name and PrimaryContactEmail, and
            // HasSubFolders left at its default.
            if (folderCount > 0)
            {
                //Move recursively from inside out
                var rootPath = GetClientFolderFullRelativeUrl(spCrud, client.Name, mppFolderConfig).ToLower();

                // This builder needs the client's own folder among the results before it attaches
                // any children, which is how it differs from BuildLocalClientWithSubFoldersNoRoot.
                var root = folders.FirstOrDefault(x => x.Path.ToLower() == rootPath);

                if (root != null)
                {
                    // Only direct children of the root are picked here; each child's own children
                    // are gathered by GetSubStructure.
                    var childFolders = folders.Where(x => x.ParentPath.ToLower() == rootPath).ToList();

                    if (childFolders.Count > 0)
                    {
                        // HasSubFolders is set only when at least one child exists;
                        // GetClientsListForAjaxXml relies on this flag to decide whether to emit
                        // SubFolders.
                        clientWithSubFolders.HasSubFolders = true;

                        foreach (var childFolder in childFolders)
                        {
                            //Get the subFolder structure recursively

                            clientWithSubFolders.SubFolders.Add(GetSubStructure(childFolder, folders));
                        }
                    }
                }
                else
                {
                    //Try remove . from end and compare
                    if (rootPath.EndsWith("."))
                    {
                        // Second attempt for names ending in dots: "Acme Ltd." gives a root of
                        // ".../acme ltd." that may be stored as ".../acme ltd". The trim is tried
                        // only when the first lookup has failed.
                        rootPath = rootPath.TrimEnd('.');

                        var trimmedRoot = folders.FirstOrDefault(x => x.Path.ToLower() == rootPath);

                        if (trimmedRoot != null)
                        {
                            var childFolders = folders.Where(x => x.ParentPath.ToLower() == rootPath).ToList();

                            if (childFolders.Count > 0)
                            {
                                clientWithSubFolders.HasSubFolders = true;

                                foreach (var childFolder in childFolders)
                                {
                                    //Get the subFolder structure recursively

                                    clientWithSubFolders.SubFolders.Add(GetSubStructure(childFolder, folders));
                                }
                            }
                        }
                    }
                }
            }

            return clientWithSubFolders;
        }

        private static Client BuildLocalClientWithSubFoldersNoRoot(SharePointCrud spCrud,
            List<SharePointCrud.SearchResultFolder> folders,
            int folderCount,
            Client client,
            string mppFolderConfig)
        {
            //Set Root
            var clientWithSubFolders = new Client
            {
                ID = client.ID,
                Name = client.Name,
                PrimaryContactEmail = client.PrimaryContactEmail
            };

            // A folderCount of zero gives a root with no subfolders, exactly as in
            // BuildLocalClientWithSubFolders.
            if (folderCount > 0)
            {
                //Move recursively from inside out

                //!!!WARNING!!!
                //To exactly match altered name in firm's external portal, the doc path root must be trimmed
                //!!!WARNING!!!
                var rootPath = GetClientFolderFullRelativeUrl(spCrud, client.Name, mppFolderConfig).ToLower().TrimEnd('.');
                
                // No root lookup happens here: children are taken straight from their ParentPath,
                // so the root folder does not need to be among the results.
                var childFolders = folders.Where(x => x.ParentPath.ToLower() == rootPath).ToList();

                if (childFolders.Count > 0)
                {
                    clientWithSubFolders.HasSubFolders = true;

                    foreach (var childFolder in childFolders)
                    {
                        //Get the subFolder structure recursively

                        clientWithSubFolders.SubFolders.Add(GetSubStructure(childFolder, folders));
                    }
                }
            }

            return clientWithSubFolders;
        }

        /// <summary>
        /// Copies one search result into a ClientSubFolder and attaches its children recursively.
        /// Each call scans the whole list, so n folders cost about n squared comparisons. Recursion
        /// ends only at folders with no children in the list, so the paths must form a tree without
        /// cycles.
        /// </summary>
        private static ClientSubFolder GetSubStructure(SharePointCrud.SearchResultFolder searchFolder, List<SharePointCrud.SearchResultFolder> folders)
        {
            var subFolder = new ClientSubFolder()
            {
                ID = searchFolder.Id,
                ServerRelativeUrl = searchFolder.RelativePath,
                Name = searchFolder.Name,
                ParentUrl = searchFolder.ParentPath,
                ParentRelativeUrl = searchFolder.ParentRelativePath,
                Url = searchFolder.Path
            };

            // A child's ParentPath must equal this folder's Path, ignoring case; ServerRelativeUrl
            // and ParentRelativeUrl are copied but not used for matching.
            var childFolders = folders.Where(x => x.ParentPath.ToLower() == searchFolder.Path.ToLower()).ToList();

            if (childFolders.Count > 0)
            {
                foreach (var childFolder in childFolders)
                {
                    var childSubFolder = GetSubStructure(childFolder, folders);
                    // SubFolders is created only when the first child arrives, so leaf folders
                    // keep a null list; GetSubFoldersTags checks for null before reading it.
                    if (subFolder.SubFolders == null) 
                        subFolder.SubFolders = new List<ClientSubFolder>();
                    subFolder.SubFolders.Add(childSubFolder);
                }
            }

            return subFolder;
        }

        public static string GetServerRelativeUrl(string sharePointUrl)
        {
            var uri = new Uri(sharePointUrl);
            return uri.PathAndQuery;
        }

        #endregion Files and Folders

        //-----------------------------------------------
        //
        // Functions in XML for AJAX
        //
        //-----------------------------------------------

        #region AJAX

        public static object GetClientsListForAjaxXml(Client client, string mppFolderConfig)
        {
            // HasSubFolders is written by XElement as the lowercase text "true" or "false".
            var xml = new XElement("Client",
                new XElement("ID", client.ID),
                new XElement("Name", client.Name),
                new XElement("HasSubFolders", client.HasSubFolders),
                new XElement("PrimaryContactEmail", client.PrimaryContactEmail)
                );

            //Build the client folder structure if the client has client folders
            if (client.HasSubFolders)
            {
                // Subfolders are emitted only when the flag is set, so a client with children but
                // HasSubFolders false is sent without them.
                xml.Add(GetClientSubFoldersStructure(client.SubFolders));
            }
             
            var xmlText = new StringBuilder();
            // OmitXmlDeclaration keeps the "<?xml ...?>" header out of the string, so only the
            // Client element is returned.
            var xmlWriterSettings = new XmlWriterSettings { NewLineChars = "\r\n", OmitXmlDeclaration = true };

            // The using block has to close before xmlText is read, because disposing the writer
            // flushes its remaining output into the StringBuilder.
            using (var xw = XmlWriter.Create(xmlText, xmlWriterSettings))
            {
                xml.Save(xw);
            }

            //Take out the CRLF's for transmission
            var tagGapRegex = new Regex(@">\s*<");

            // The regex removes whitespace between any two tags, including whitespace-only element
            // text: a Name of "  " is written "<Name>  </Name>" and leaves as "<Name></Name>".
            var xmlOut = tagGapRegex.Replace(xmlText.ToString(), "><");
            // Each apostrophe becomes a backslash and an apostrophe, so a name like O'Brien is
            // returned as O\'Brien. The return type is object, but the value is always this
            // string.
            xmlOut = xmlOut.Replace("'", @"\'");
            
            return xmlOut;
        }

        /// <summary>
        /// Wraps each top-level folder in one SubFolders element. A null list throws, which is why
        /// the caller only reaches this when HasSubFolders is true.
        /// </summary>
        public static XElement GetClientSubFoldersStructure(List<ClientSubFolder> subFolders)
        {
            var xml = new XElement("SubFolders");
            foreach (var fld in subFolders)
            {
                xml.Add(GetSubFoldersTags(fld));
            }

            return xml;
        }

        public static XElement GetSubFoldersTags(ClientSubFolder fld)
        {
            // XAttribute rejects a null value, so a folder with a null ID, Name or
            // ServerRelativeUrl throws while the XML is being built.
            var xml = new XElement("SubFolder",
                new XAttribute("ID", fld.ID),
                new XAttribute("Name", fld.Name),
                new XAttribute("ServerRelativeUrl", fld.ServerRelativeUrl)
                );

            // A nested SubFolders element is added only for folders with at least one child,
            // matching the lazily created lists from GetSubStructure.
            if (fld.SubFolders != null && fld.SubFolders.Count > 0)
            {
                var xmlFolder = new XElement("SubFolders");
                foreach (var childFolder in fld.SubFolders)
                {
                    xmlFolder.Add(GetSubFoldersTags(childFolder));
                }
                xml.Add(xmlFolder);
            }

            return xml;
        }

        #endregion AJAX



        //-----------------------------------------------
        //
        // OnePractice Specific Methods
        //
        //-----------------------------------------------

        #region OnePratice - Jobs

        public static List<Job> GetOnePracticeJobs(ClientContext clientContext, string applicationSource, string methodSource, string ipSource)
        {
            //---SharePoint---
            //==================================
            //
            // SharePoint CRUD operations
            //
            //==================================
            var spCrud = new SharePointCrud(clientContext);

            //See if the tenant url is registered within the platform: Security Scenario
            var securityPass = spCrud.AuthenticateWithContext();

            // Get the Jobs list
            var JobLibrary = spCrud.GetListByName("Jobs");

            // A Jobs list that cannot be found throws with the web URL instead of returning an
            // empty list.
            if (JobLibrary != null)
            {
                //Get all SP Jobs
                var jobCollection = spCrud.GetListItemsPaged(
                    JobLibrary.Id,
                    new List<string> { "JobName", "StartDate", "DueDate", "Client" }
                    );

                var lstJobs = new List<Job>();

                // Items are sorted by the raw JobName value and mapped with useSpLists true, so
                // the Client column is read as a lookup.
                foreach (var sPJob in jobCollection.OrderBy(x => x.FieldValues["JobName"]))
                {
                    lstJobs.Add(GetCommonJob(sPJob, true));
                }

                return lstJobs;
            }
            else
                throw new Exception("Jobs List does not exist at URL " + clientContext.Web.Url);
        }

        /// <summary>
        /// Reads one job by SharePoint item ID. There is no test on JobLibrary, so a missing Jobs
        /// list shows up as a NullReferenceException on JobLibrary.Id.
        /// </summary>
        public static Job GetOnePracticeJob(ClientContext clientContext, int jobId, string applicationSource, string methodSource, string ipSource)
        {
            //---SharePoint---
            //==================================
            //
            // SharePoint CRUD operations
            //
            //==================================
            var spCrud = new SharePointCrud(clientContext);

            //See if the tenant url is registered within the platform: Security Scenario
            var securityPass = spCrud.AuthenticateWithContext();

            // Get the Jobs list
            var JobLibrary = spCrud.GetListByName("Jobs");

            var sPJob = spCrud.GetListItem(JobLibrary.Id, jobId);

            return GetCommonJob(sPJob, true);
        }

        /// <summary>
        /// Maps a job item to Job. Unlike GetCommonClient there is no FieldExists guard, so every
        /// column read here must be present on the loaded item; JobName and the chosen ID column
        /// must also be non-null.
        /// </summary>
        private static Job GetCommonJob(ListItem job, bool useSpLists)
        {
            var commonJob = new Job();

            commonJob.Name = job["JobName"].ToString();
            // Dates are stored as the ToString of the raw field value, so their text format
            // follows whatever type and culture that value carries.
            if (job["DueDate"] != null) commonJob.DueDate = job["DueDate"].ToString();
            if (job["StartDate"] != null) commonJob.StartDate = job["StartDate"].ToString();

            if (useSpLists)
            {
                //(1) SharePoint Lists
                commonJob.ID = job["ID"].ToString();

                if (job["Client"] != null)
                {
                    // When Client holds something other than a FieldLookupValue, such as plain
                    // text, the cast gives null and ClientName and ClientID stay unset.
                    var jClient = job["Client"] as FieldLookupValue;
                    if (jClient != null)
                    {
                        commonJob.ClientName = jClient.LookupValue;
                        // LookupId is the ID of the referenced Clients item, so ClientID here
                        // holds a SharePoint item ID, not the ClientID column.
                        commonJob.ClientID = jClient.LookupId.ToString();
                    }
                }
            }
            else
            {
                //(2) SD/KG
                commonJob.ID = job["JobID"].ToString();
                if (job["Client"] != null) commonJob.ClientName = job["Client"].ToString();
                if (job["ClientID"] != null) commonJob.ClientID = job["ClientID"].ToString();
            }
            
            return commonJob;
        }
        
        #endregion OnePractice Specific

        //-----------------------------------------------
        //
        // OnePractice Specific Methods
        //
        //-----------------------------------------------

        #region OnePratice Specific - Email

        public static List<Contact> GetOnePracticeContactByEmail(ClientContext clientContext, List contactsList, string email, int clientId)
        {
            // Returns the contacts whose Email equals the given address and whose ClientID equals
            // clientId, sorted by Email. The address is escaped for the CAML; the integer clientId
            // is inserted as text.
            var spCrud = new SharePointCrud(clientContext);

            //See if the tenant url is registered within the platform: Security Scenario
            var securityPass = spCrud.AuthenticateWithContext();

            //Get SP Contact using email and client
            var clientContacts = spCrud.GetListItems(contactsList.Id,
                "<View><Query><Where>" +
                    "<And><Eq><FieldRef Name='Email' /><Value Type='Text'>" + SecurityElement.Escape(email) + "</Value></Eq>" +
                    "<Eq><FieldRef Name='ClientID' /><Value Type='Text'>" + clientId + "</Value></Eq></And>" +
                "</Where></Query>" +
                    "<ViewFields><FieldRef Name='Title' /><FieldRef Name='ContactName' /><FieldRef Name='Email' /><FieldRef Name='CompanyName' /><FieldRef Name='ID' /><FieldRef Name='ClientID' /></ViewFields>" +
                "<QueryOptions /></View>");

            var spContacts = new List<Contact>();

            //Sort by Email
            //SP Client Contact found?
            foreach (var clientContact in clientContacts.OrderBy(x => x.FieldValues["Email"]))
            {
                spContacts.Add(GetCommonContact(clientContact));
            }

            return spContacts;
        }

        public static List<Contact> GetOnePracticeContacts(ClientContext clientContext)
        {
            // Reads every contact in the Contacts list, sorted by Email. There is no test on the
            // list lookup, so a missing list fails at contactsList.Id.
            var spCrud = new SharePointCrud(clientContext);

            //See if the tenant url is registered within the platform: Security Scenario
            var securityPass = spCrud.AuthenticateWithContext();

            var contactsList = spCrud.GetListByName("Contacts");

            var emailCollection = spCrud.GetListItemsPaged(contactsList.Id, new List<string> { "Title", "ID", "Email", "ContactName" });

            var lstContacts = new List<Contact>();

            //Sort by Email
            foreach (var sPContact in emailCollection.OrderBy(x => x.FieldValues["Email"]))
            {
                lstContacts.Add(GetCommonContact(sPContact));
            }

            return lstContacts;
        }
        
        /// <summary>
        /// Creates a contact in two stages and, for a primary contact, also overwrites the client's
        /// primary contact fields. It returns the updated contact item. The client item must exist,
        /// because spClient is used below without a null test.
        /// </summary>
        public static ListItem AddOnePracticeContact(bool contactIsPrimary, string name, string email,
            SharePointCrud mySpCrud, List contactsList, int clientId)
        {
            var newContactId = 0; //Do nothing with client id
            var newContact = new Contact()
            {
                Name = name,
                Email = email,
            };

            // The contact is first created with Title set to 0 (newContactId); the server then
            // assigns the item ID that the next step needs.
            var newlyAddedContact = AddClientContact(mySpCrud, contactsList, newContact, clientId, newContactId);

            var updateContactRequiredFields = new string[] { "Title" };

            //Two stage addition of SD/KG ContactID, the ID inside this contact table.
            //Downloaded data has SD/KG contact ids
            //New additions can have both set if we wish
            var newId = Convert.ToInt32(newlyAddedContact.FieldValues["ID"]);

            // Title becomes the item's own ID; for example, a new item with ID 57 gets Title 57.
            // Only Title is passed as a required field for this update.
            newlyAddedContact["Title"] = newId; //Inside folder client contact id
            var updatedListItem = mySpCrud.UpdateListItem(contactsList.Id, newId, newlyAddedContact, updateContactRequiredFields);

            //Need to create a new Primary Contact and assign it to the client as the billing contact
            if (contactIsPrimary)
            {
                var clientsList = mySpCrud.GetListByName("Clients");
                var spClient = mySpCrud.GetListItem(clientsList.Id, clientId);

                // Position and Salutation are cleared on purpose, so the old primary contact's
                // details are not left next to the new name and email.
                var updateRequiredFields = new string[] { "PrimaryContactName", "PrimaryContactEmail", "PrimaryContactPosition", "PrimaryContactSalutation" };
                //Name
                spClient["PrimaryContactName"] = name;
                //Email
                spClient["PrimaryContactEmail"] = email;
                //Position
                spClient["PrimaryContactPosition"] = "";
                //Salutation
                spClient["PrimaryContactSalutation"] = "";
                // The client update result is not returned; callers get the contact item from the
                // first update.
                var updatedClientItem = mySpCrud.UpdateListItem(clientsList.Id, spClient.Id, spClient, updateRequiredFields);
            }
            return updatedListItem;
        }

        /// <summary>
        /// Creates a contact linked to the client with item ID selectedClientId in three ways: the
        /// ClientID number, a ClientName hyperlink to the client's display form, and the Client
        /// lookup. If the client is not found, only name, email, Title and a null CompanyName are
        /// set.
        /// </summary>
        public static ListItem AddClientContact(SharePointCrud spCrud, List contactsList, Contact contactToAdd, int selectedClientId, int newContactId)
        {
            //Get the SP client item
            var clientsList = spCrud.GetListByName("Clients");
            var spClient = spCrud.GetListItem(clientsList.Id, selectedClientId);

            //Create the new list item
            var creationInfoContact = new ListItemCreationInformation();
            var newContact = contactsList.AddItem(creationInfoContact);
            newContact["ContactName"] = contactToAdd.Name;
            newContact["Email"] = contactToAdd.Email;
            newContact["Title"] = newContactId; //Inside folder client contact id
            // The null-conditional operator gives a null CompanyName when no client item came
            // back, instead of throwing.
            newContact["CompanyName"] = spClient?.FieldValues["ClientName"];

            //Given the client just created, extend the new contact to be linked to that client and this client's website
            //No checking possible: should be in the list
            if (spClient != null)
            {
                var clientFormUrl = string.Format("{0}/Lists/{1}/DispForm.aspx?ID={2}", spCrud.SharePointUrl, "Clients", spClient.Id);
                var clientUrlValue = new FieldUrlValue {Url = clientFormUrl, Description = spClient.FieldValues["ClientName"].ToString()};

                //Lookup to builtin SD/KG ClientID
                newContact["ClientID"] = selectedClientId;
                // A FieldUrlValue is assigned, so the ClientName column here must be a hyperlink
                // column, with the client's name as the link text.
                newContact["ClientName"] = clientUrlValue;

                //Use SharePoint List for Client ID
                newContact["Client"] = spClient.Id;
            }

            // Nothing reaches the server until CreateListItem; the list item built above is only
            // queued until then.
            return spCrud.CreateListItem(contactsList.Id, newContact);
        }

        /// <summary>
        /// Maps a contact item to Contact. ID is required; the other three values are tested for
        /// null but not for presence, so FieldValues must contain the ContactName, Email and
        /// CompanyName keys or the dictionary lookup throws.
        /// </summary>
        private static Contact GetCommonContact(ListItem contact)
        {
            //Note: ContactName and Email are built in fields for a contact(list) that not calculated but straight set in the item
            var commonContact = new Contact
            {
                ID = contact.FieldValues["ID"].ToString()
            };

            if (contact.FieldValues["ContactName"] != null) commonContact.Name = contact.FieldValues["ContactName"].ToString();
            if (contact.FieldValues["Email"] != null) commonContact.Email = contact.FieldValues["Email"].ToString();
            if (contact.FieldValues["CompanyName"] != null) commonContact.CompanyName = contact.FieldValues["CompanyName"].ToString();

            return commonContact;
        }

        #endregion OnePractice Specific

        //-----------------------------------------------
        //
        //  Service Statistics Logging
        //
        //-----------------------------------------------

        #region Service Statistics Logging

        private static void RecordIncomingData(string application, string tenantUrl, string method, string ip)
        {
	        if (ip == "::1" || ip == "127.0.0.1") return;

            // Every failure from here on, including a bad tenantUrl, a bad connection string or a
            // storage error, is swallowed, so logging never surfaces to the caller.
            try
            {
                // The cache is created on first use and then shared by all three logging methods
                // through the static property.
                if (TheCache == null) TheCache = new CacheProvider();

                var uri = new Uri(tenantUrl);
                var host = uri.Host;

                CloudStorageAccount storageAccount;

                // With CacheProvider the 1000 passed to Set means minutes, so the parsed account
                // is reused for about 16.7 hours. If the entry expires between this check and the
                // second Get, storageAccount ends up null and nothing is written.
                if (TheCache.Get("AzureStorage") == null)
                {
                    storageAccount = CloudStorageAccount.Parse(Settings.Default.StorageConnectionString);
                    TheCache.Set("AzureStorage", storageAccount, 1000);
                }
                else
                {
                    storageAccount = TheCache.Get("AzureStorage") as CloudStorageAccount;
                }

                if (storageAccount != null)
                {
                    // Create the table client.
                    var tableClient = storageAccount.CreateCloudTableClient();
                    // Create the CloudTable object that represents the accounts table.
                    var table = tableClient.GetTableReference("AccountsNonXPM");

                    // Create a retrieve operation that takes an account entity.
                    var retrieveOperation = TableOperation.Retrieve<AccountEntity>("SollaRoAccount", host);

                    // Execute the retrieve operation.
                    var retrievedResult = table.Execute(retrieveOperation);

                    // Create the CloudTable object that represents the service history table.
                    var serviceHistoryTable = tableClient.GetTableReference("ServiceHistoryNonXPM");

                    // A new GUID partition key on each row keeps Insert from colliding even when
                    // the same host logs many times; the host goes into RowKey. If no account row
                    // exists, Client holds the fixed fallback text.
                    var service = new ServiceAccessNonXPMEntity()
                    {
                        PartitionKey = Guid.NewGuid().ToString(), 
                        RowKey = host,
                        SharePointUrl = tenantUrl,
                        Application = application,
                        IpAddress = ip,
                        Method = method,
                        Client = retrievedResult.Result != null ? ((AccountEntity) retrievedResult.Result).Client : "Client not in AccountsNonXPM table."
                    };

                    // Create the TableOperation that inserts the service entity.
                    var insertRow = TableOperation.Insert(service);

                    // Execute the insert operation.
                    var insertResult = serviceHistoryTable.Execute(insertRow);
                }
            }
                catch(Exception ex)
            {
                //Stop this from being the cause of any failures
            }
        }

        /// <summary>
        /// Writes the same entity shape to the same tables as RecordIncomingData; user and apiCall
        /// are accepted but are not stored in the row.
        /// </summary>
        public static void RecordAppUseage(string application, string tenantUrl, string method, string ip, string user, string apiCall)
        {
	        // The same exact-match loopback filter as RecordIncomingData applies, and it runs
	        // before the try block.
	        if (ip == "::1" || ip == "127.0.0.1") return;

			try
            {
                if (TheCache == null) TheCache = new CacheProvider();

                var uri = new Uri(tenantUrl);
                var host = uri.Host;

                CloudStorageAccount storageAccount;

                if (TheCache.Get("AzureStorage") == null)
                {
                    storageAccount = CloudStorageAccount.Parse(Settings.Default.StorageConnectionString);
                    TheCache.Set("AzureStorage", storageAccount, 1000);
                }
                else
                {
                    storageAccount = TheCache.Get("AzureStorage") as CloudStorageAccount;
                }

                if (storageAccount != null)
                {
                    // Create the table client.
                    var tableClient = storageAccount.CreateCloudTableClient();
                    // Create the CloudTable object that represents the accounts table.
                    var table = tableClient.GetTableReference("AccountsNonXPM");

                    // Create a retrieve operation that takes an account entity.
                    var retrieveOperation = TableOperation.Retrieve<AccountEntity>("SollaRoAccount", host);

                    // Execute the retrieve operation.
                    var retrievedResult = table.Execute(retrieveOperation);

                    // Create the CloudTable object that represents the service history table.
                    var serviceHistoryTable = tableClient.GetTableReference("ServiceHistoryNonXPM");

                    var service = new ServiceAccessNonXPMEntity()
                    {
                        PartitionKey = Guid.NewGuid().ToString(), 
                        RowKey = host,
                        SharePointUrl = tenantUrl,
                        Application = application,
                        IpAddress = ip,
                        Method = method,
                        Client = retrievedResult.Result != null ? ((AccountEntity) retrievedResult.Result).Client : "Client not in AccountsNonXPM table."
                    };

                    // Create the TableOperation that inserts the service entity.
                    var insertRow = TableOperation.Insert(service);

                    // Execute the insert operation.
                    var insertResult = serviceHistoryTable.Execute(insertRow);
                }
            }
                catch(Exception ex)
            {
                //Stop this from being the cause of any failures
            }
        }

        #endregion Service Statistics Logging

        //-----------------------------------------------
        //
        // Other common functions
        //
        //-----------------------------------------------

        #region Fields

        private static bool FieldExists(ListItem spObject, string fieldName)
        {
            // Linear scan with an exact, case-sensitive key match; it returns true for a column
            // whose value is null, which is why each caller also tests the value for null.
            var matchingFields = spObject.FieldValues.Where(kvp => kvp.Key == fieldName).Select(kvp => kvp.Value).ToList();
            return (matchingFields.Count > 0);
        }
        
        #endregion Fields

        /// <summary>
        /// Writes one AppUsageTracking row per call, with the application name as RowKey and a new
        /// GUID as PartitionKey. Here the loopback test sits inside the try, and a null user makes
        /// ToLower throw; that exception is swallowed, so no row is written.
        /// </summary>
        public static void LogAppActivity(string application, string appVersion, string user, string tenantUrl, string ipAddress, string method, string dataSource, string clientType, string xpmKey)
        {
            try
            {
	            if (ipAddress == "::1" || ipAddress == "127.0.0.1") return;

	            if (TheCache == null) TheCache = new CacheProvider();

                var uri = new Uri(tenantUrl);
                var tenantDomain = uri.Host;

                CloudStorageAccount storageAccount;

                if (TheCache.Get("AzureStorage") == null)
                {
                    storageAccount = CloudStorageAccount.Parse(Settings.Default.StorageConnectionString);
                    TheCache.Set("AzureStorage", storageAccount, 1000);
                }
                else
                {
                    storageAccount = TheCache.Get("AzureStorage") as CloudStorageAccount;
                }

                if (storageAccount != null)
                {
                    // Create the table client.
                    var tableClient = storageAccount.CreateCloudTableClient();
                    // Create the CloudTable object that represents the app usage table.
                    var table = tableClient.GetTableReference("AppUsageTracking");

                    var service = new AppUsageActivityEntity
                    {
                        PartitionKey = Guid.NewGuid().ToString(),
                        RowKey = application,
                        TenantDomain = tenantDomain,
                        SharePointUrl = tenantUrl,
                        Application = application,
                        IpAddress = ipAddress,
                        Method = method,
                        User = user.ToLower(),
                        ClientType = clientType,
                        DataSource = dataSource,
                        AppVersion = appVersion,
                        XPMKey = xpmKey
                    };

                    // Create the TableOperation that inserts the usage entity.
                    var insertRow = TableOperation.Insert(service);

                    // Execute the insert operation.
                    var insertResult = table.Execute(insertRow);
                }
            }
            catch (Exception ex)
            {
                //Stop this from being the cause of any failures
            }
        }

        /// <summary>
        /// Wraps MemoryCache.Default, which is process-wide, so every CacheProvider instance sees
        /// and clears the same entries.
        /// </summary>
        public class CacheProvider : ICacheProvider
        {
            private ObjectCache Cache
            {
                get { return MemoryCache.Default; }
            }

            public object Get(string key)
            {
                // Gives null for a key that is missing or has expired, which is the signal the
                // logging methods use to rebuild the storage account.
                return Cache[key];
            }

            /// <summary>
            /// cacheTime is in minutes and sets an absolute expiry from now. MemoryCache.Add does
            /// not replace an existing key, so calling Set again on a live key keeps the old value
            /// until it expires or is invalidated.
            /// </summary>
            public void Set(string key, object data, int cacheTime)
            {
                var policy = new CacheItemPolicy();

                // DateTime.Now plus the span is converted implicitly to the DateTimeOffset that
                // AbsoluteExpiration needs.
                policy.AbsoluteExpiration = DateTime.Now + TimeSpan.FromMinutes(cacheTime);

                Cache.Add(new CacheItem(key, data), policy);
            }


            public bool IsSet(string key)
            {
                // True only for a live entry; a key whose value has expired reads as not set.
                return (Cache[key] != null);
            }

            public void Invalidate(string key)
            {
                Cache.Remove(key);
            }

            public void ClearAll()
            {
                // Keys are copied to a list first so entries can be removed without changing the
                // collection being enumerated.
                var cacheList = MemoryCache.Default.Select(kvp => kvp.Key).ToList();
                foreach (var cachedItem in cacheList)
                {
                    Cache.Remove(cachedItem);
                }
            }

            /// <summary>
            /// Removes every key that contains the given text, case-sensitive: "Client" removes
            /// "ClientList" and "MyClient" but not "clientlist".
            /// </summary>
            public void ClearAllOfType(string type)
            {
                var cacheList = MemoryCache.Default.Select(kvp => kvp.Key).ToList();
                foreach (var cachedItem in cacheList)
                {
                    if (cachedItem.Contains(type)) Cache.Remove(cachedItem);
                }
            }
        }

        /// <summary>
        /// The cache contract used by TheCache; Set's cacheTime unit is defined by each
        /// implementation, and CacheProvider reads it as minutes.
        /// </summary>
        public interface ICacheProvider
        {
            object Get(string key);
            void Set(string key, object data, int cacheTime);
            bool IsSet(string key);
            void Invalidate(string key);
            void ClearAll();
            void ClearAllOfType(string type);
        }

        public static string RemoveInvalidXml(string text)
        {
            // Keeps only word characters, ".", "@", "&" and "-", so spaces are removed too. "Smith
            // & Co (NZ)!" becomes "Smith&CoNZ" here, and the next step turns it into "Smith and
            // CoNZ". A null text throws.
            var newText = Regex.Replace(text, @"[^\w\.@&-]", "");

            // The replacement runs after the filter, so the spaces it adds are the only spaces
            // that can appear in the result.
            newText = newText.Replace("&", " and ");

            return newText;
        }

	    public static string GetFullUrlFromContext(ClientContext ctx)
	    {
		    // Web.Url must already have been loaded on ctx or reading it throws. OriginalString
		    // returns the text exactly as given, so the Uri only checks that it is a valid
		    // absolute URL.
		    var fullUri = new Uri(ctx.Web.Url);
		    
            return fullUri.OriginalString;
	    }

	    public static string GetBaseUrlFromContext(ClientContext ctx)
	    {
		    var full = new Uri(ctx.Web.Url);
		    
            return full.GetLeftPart(UriPartial.Authority);
	    }
    }
}
