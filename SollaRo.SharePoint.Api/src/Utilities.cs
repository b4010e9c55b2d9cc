/*
 * Static helpers that copy local folders and files into SharePoint through the client object model
 * and write CSV logs of the outcome. A run either plans or copies. When planning,
 * IsFolderToBeCopiedToSharePoint walks a disk tree, creates the matching SharePoint folders and
 * queues FileToCopy entries in FilesToCopy. When copying, CopyFolderToSharePoint and
 * CopyFileToSharePoint upload each file, check it in and set its fields. Both paths share static
 * state: LogFilePath and LogFileDirectoryLocation decide where logs go, while FolderCopyCount,
 * FileCopyCount and FilesToCopy grow across calls, and nothing here resets them. A ClientContext
 * from LoginToSharePoint is needed first; most helpers queue requests on it and send them with
 * ExecuteQuery.
 */
using Microsoft.SharePoint.Client;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;

namespace SollaRo.SharePoint.Api
{
    /// <summary>
    /// Every member is static, so all callers in the process share the same log paths, counters and
    /// queue.
    /// </summary>
    public class Utilities
    {
        /// <summary>
        /// One list item field, by internal name, with the string to store in it;
        /// CopyFileToSharePoint writes each pair to the uploaded file's item before it sets the
        /// date fields.
        /// </summary>
        public class Metadata
        {
            public string Field { get; set; }
            public string Value { get; set; }
        }

        public static class ControlFinder
        {
            /// <summary>
            /// Climbs the visual tree one parent at a time, recursively, and returns the nearest
            /// ancestor that is a T. It returns null once the root is passed, or when a parent is
            /// not a UIElement, because the as-cast then yields null.
            /// </summary>
            public static T FindParent<T>(System.Windows.UIElement control) where T : System.Windows.UIElement
            {
                var parentObject = VisualTreeHelper.GetParent(control) as System.Windows.UIElement;

                if (parentObject != null)
                {
                    if (parentObject is T)
                        return parentObject as T;
                    return FindParent<T>(parentObject);
                }
                return default(T);
            }

            /// <summary>
            /// The same climb, but an ancestor matches only if it is a T and its Name equals name;
            /// a T with another name is skipped and the climb goes on above it. Name is read
            /// through a cast to FrameworkElement, so a T outside FrameworkElement throws when it
            /// meets such an ancestor.
            /// </summary>
            public static T FindParent<T>(System.Windows.UIElement control, string name) where T : System.Windows.UIElement
            {
                var parentObject = VisualTreeHelper.GetParent(control) as System.Windows.UIElement;

                if (parentObject != null)
                {
                    if (parentObject is T && ((System.Windows.FrameworkElement)parentObject).Name == name)
                    {
                        return parentObject as T;
                    }

                    return FindParent<T>(parentObject, name);
                }

                return default(T);
            }

            /// <summary>
            /// Walks exactly like the FindParent overload that takes a name: it returns the nearest
            /// ancestor that is a T with that Name, or null.
            /// </summary>
            public static T FindParentByName<T>(System.Windows.UIElement control, string name) where T : System.Windows.UIElement
            {
                var parentObject = VisualTreeHelper.GetParent(control) as System.Windows.UIElement;

                if (parentObject != null)
                {
                    if (parentObject is T && ((System.Windows.FrameworkElement)parentObject).Name == name)
                    {
                        return parentObject as T;
                    }

                    return FindParentByName<T>(parentObject, name);
                }

                return default(T);
            }
        }

        // ReSharper disable once InconsistentNaming

        [Flags]

        public enum InternetConnectionState_e
        {
            /// <summary>
            /// Bit flags filled in by InternetGetConnectedState. Several can be set together, so
            /// test each with a bitwise AND; for example, 0x6 carries both the LAN and PROXY bits.
            /// </summary>
            INTERNET_CONNECTION_MODEM = 0x1,
            INTERNET_CONNECTION_LAN = 0x2,
            INTERNET_CONNECTION_PROXY = 0x4,
            INTERNET_RAS_INSTALLED = 0x10,
            INTERNET_CONNECTION_OFFLINE = 0x20,
            INTERNET_CONNECTION_CONFIGURED = 0x40
        }

#pragma warning disable 1591
        /// <summary>
        /// A queued upload made by IsFolderToBeCopiedToSharePoint, holding the disk path, the full
        /// destination folder address, the SharePoint folder object and the disk file info. The
        /// constructor leaves RenameFileTo null.
        /// </summary>
        public class FileToCopy
        {
            public string SourceFile { get; set; }
            public string DestinationOnSharePoint { get; set; }
            public Folder FolderToCopyTo { get; set; }

            public System.IO.FileInfo File { get; set; }
            public string RenameFileTo { get; set; }

            public FileToCopy(string sourceFile, string destinationOnSharePoint, Folder folder, System.IO.FileInfo file)
            {
                SourceFile = sourceFile;
                DestinationOnSharePoint = destinationOnSharePoint;
                FolderToCopyTo = folder;
                File = file;
            }
        }

        /// <summary>
        /// Backing list for FilesToCopy. It is created on the first read, so FilesToCopy never
        /// returns null; assigning null gives a fresh empty list on the next read.
        /// </summary>
        private static List<FileToCopy> _filesToCopy;
        /// <summary>
        /// Full path of the file-count CSV that AddFileCountLogEntry appends to; the directory
        /// holding it receives the error logs. CreateSharePointFolder logs its failures only when
        /// this is non-null.
        /// </summary>
        public static string LogFileDirectoryLocation;

        /// <summary>
        /// Raised by the two folder-creating methods only when they add a new folder; finding an
        /// existing folder does not count.
        /// </summary>
        public static int FolderCopyCount { get; set; }
        /// <summary>
        /// Raised once for each file that IsFolderToBeCopiedToSharePoint queues.
        /// </summary>
        public static int FileCopyCount { get; set; }

        public static List<FileToCopy> FilesToCopy
        {
            get { return _filesToCopy ?? (_filesToCopy = new List<FileToCopy>()); }
            set { _filesToCopy = value; }
        }

        /// <summary>
        /// A directory, not a file, into which LogFileError and LogFileCopySuccess write. Each copy
        /// method overwrites it on entry, so the most recent call decides where the logs go.
        /// </summary>
        public static string LogFilePath { get; set; }

        /// <summary>
        /// Win32 call that fills the flags with the machine's connection state; the Win32 function
        /// expects 0 for the reserved second argument.
        /// </summary>
        [DllImport("wininet.dll", CharSet = CharSet.Auto)]
        public static extern bool InternetGetConnectedState(ref InternetConnectionState_e lpdwFlags, int dwReserved);

        /// <summary>
        /// Uploads a file read from another site with a raw HTTP PUT to saveUrl, sending the
        /// cookies from localCookieContainer. stream must already hold its value, so the
        /// ExecuteQuery that fills it runs before this call. Nothing is sent unless
        /// WebRequest.Create returns an HttpWebRequest. Dates are set afterwards through context,
        /// at targetLocationRelativeUrl.
        /// </summary>
        public static void SendFileToSiteCollectionHttp(ClientResult<Stream> stream, string saveUrl,
           System.Net.CookieContainer localCookieContainer, Microsoft.SharePoint.Client.File fileToCopy, ClientContext context,
           string targetLocationRelativeUrl, bool retainOriginaleFileDates)
        {
            // Get the byte array
            var fileBytes = ReadFully(stream.Value);

            // ServicePointManager settings apply to the whole process, so turning off the Expect:
            // 100-continue handshake here affects every later HTTP request, not just this upload.
            System.Net.ServicePointManager.Expect100Continue = false;

            // Create a PUT HttpWebRequest to the SharePoint site to upload the file
            var myHttpWebRequest = System.Net.WebRequest.Create(saveUrl) as HttpWebRequest;

            if (myHttpWebRequest != null)
            {
                myHttpWebRequest.Method = "PUT";
                myHttpWebRequest.Accept = "*/*";
                myHttpWebRequest.ContentType = "multipart/form-data; charset=utf-8";
                myHttpWebRequest.CookieContainer = localCookieContainer;
                myHttpWebRequest.AllowAutoRedirect = false;
                myHttpWebRequest.UserAgent = "Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1; WOW64; Trident/5.0)";
                myHttpWebRequest.Headers.Add("Accept-Language", "en-us");
                myHttpWebRequest.Headers.Add("Translate", "F");
                myHttpWebRequest.Headers.Add("Cache-Control", "no-cache");
                // The body is sent in one write, with a fixed ContentLength and write buffering
                // off, so the length must equal fileBytes exactly. A Timeout of -1 lets the
                // request wait without limit, and HTTP 1.0 with KeepAlive off closes the
                // connection after each upload.
                myHttpWebRequest.ContentLength = fileBytes.Length;
                myHttpWebRequest.KeepAlive = false;
                myHttpWebRequest.Timeout = -1;
                myHttpWebRequest.ProtocolVersion = HttpVersion.Version10;
                myHttpWebRequest.AllowWriteStreamBuffering = false;

                using (var ps = myHttpWebRequest.GetRequestStream())
                {
                    ps.Write(fileBytes, 0, fileBytes.Length);
                }

                // GetResponse throws WebException on an error status. Nothing here catches it, so
                // a failed upload reaches the caller and the date step is skipped.
                var myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();

                // Read the response
                var responseDoc = myHttpWebResponse.GetResponseStream();

                if (responseDoc != null)
                {
                    // The reply text is read to the end and not used further.
                    var sr = new StreamReader(responseDoc);
                    var responseContent = sr.ReadToEnd();
                    myHttpWebResponse.Close();
                    sr.Close();
                }

                // The dates come from fileToCopy, the source file, so its TimeCreated and
                // TimeLastModified must be loaded before this call; reading unloaded client-object
                // properties throws.
                if (retainOriginaleFileDates)
                {
                    SetFileOriginalDates(fileToCopy.TimeCreated.ToUniversalTime(),
                                             fileToCopy.TimeLastModified.ToUniversalTime(), context,
                                             targetLocationRelativeUrl);
                }
            }
        }

        public static string RemoveBaseSite(string host)
        {
            // Returns the text after the 15-character marker ".sharepoint.com"; for a host ending
            // in that marker followed by /sites/a, the result is "/sites/a". Without the marker,
            // IndexOf gives -1, so the result starts at index 14 of host.
            return host.Substring(host.IndexOf(".sharepoint.com", StringComparison.Ordinal) + 15);
        }

        public static void SetFileOriginalDates(DateTime dateCreated, DateTime dateModified, ClientContext targetContext, string fileLocationUrl)
        {
            // Takes two round trips: the first loads the file's list item, and the second sends
            // the new Created and Modified values. Calling ToUniversalTime again leaves a value
            // that is already of Utc kind unchanged.
            var file = targetContext.Web.GetFileByServerRelativeUrl(fileLocationUrl);
            var item = file.ListItemAllFields;
            targetContext.Load(item);
            targetContext.ExecuteQuery();
            item["Created"] = dateCreated.ToUniversalTime();
            item["Modified"] = dateModified.ToUniversalTime();
            item.Update();
            targetContext.ExecuteQuery();
        }

        /// <summary>
        /// Copies input from its current position to its end, 16 KB at a time, into memory. The
        /// stream is neither rewound nor closed, and an empty stream gives an empty array.
        /// </summary>
        public static byte[] ReadFully(Stream input)
        {
            var buffer = new byte[16 * 1024];
            using (var ms = new MemoryStream())
            {
                int read;

                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Builds a context for url, queues a load of the web with ServerRelativeUrl, AllProperties
        /// and CurrentUser, attaches the helper's request handler and sends one query to prove the
        /// connection works. Any failure, such as a bad url or a refused sign-in, returns null
        /// instead of throwing.
        /// </summary>
        public static ClientContext GetClientContextObject(String url, SharePointAuth.MsOnlineClaimsHelper claimsHelper)
        {
            try
            {
                ClientContext context = new ClientContext(url);


                Web webSite = context.Web;

                //The following properties will be filled in after ExecuteQuery call 
                context.Load(webSite);
                context.Load(webSite, p => p.ServerRelativeUrl, p => p.AllProperties, p => p.CurrentUser);

                // The handler is attached before the first ExecuteQuery, so every request from
                // this context, that first one included, passes through it; it stays attached to
                // the returned context.
                context.ExecutingWebRequest += claimsHelper.ClientContext_ExecutingWebRequest;

                context.ExecuteQuery();

                return context;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static ClientContext LoginToSharePoint(bool updateProcessMessage, string sharePointAddress, string sharePointUser, string sharePointPassword)
        {
            try
            {
                // The escaped address is used only for the well-formed check and for the helper;
                // the context itself is built from sharePointAddress as given. Empty-string user
                // or password gives null without any connection attempt.
                string sharePointUrlString = Uri.EscapeUriString(sharePointAddress);

                if (Uri.IsWellFormedUriString(sharePointUrlString, UriKind.Absolute) && sharePointUser != string.Empty && sharePointPassword != string.Empty)
                {
                    SharePointAuth.MsOnlineClaimsHelper claimsHelper = new SharePointAuth.MsOnlineClaimsHelper(sharePointUrlString, sharePointUser, sharePointPassword);

                    return GetClientContextObject(sharePointAddress, claimsHelper);
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Makes the same checks and connection as the overload above and also returns the helper's
        /// cookie container, for raw HTTP calls such as SendFileToSiteCollectionHttp. If validation
        /// passes but the connection fails, the method returns null while cookieContainer is still
        /// set; on invalid input or an exception, cookieContainer is null.
        /// </summary>
        public static ClientContext LoginToSharePoint(bool updateProcessMessage, string sharePointAddress, string sharePointUser,
                                                      string sharePointPassword, out System.Net.CookieContainer cookieContainer)
        {
            try
            {
                string sharePointUrlString = Uri.EscapeUriString(sharePointAddress);

                if (Uri.IsWellFormedUriString(sharePointUrlString, UriKind.Absolute) && sharePointUser != string.Empty && sharePointPassword != string.Empty)
                {
                    SharePointAuth.MsOnlineClaimsHelper claimsHelper = new SharePointAuth.MsOnlineClaimsHelper(sharePointUrlString, sharePointUser, sharePointPassword);

                    ClientContext currentContext = GetClientContextObject(sharePointAddress, claimsHelper);

                    //Get authenticated cookie container
                    cookieContainer = claimsHelper.CookieContainer;
                    return currentContext;
                }

                cookieContainer = null;
                return null;
            }
            catch (Exception)
            {
                cookieContainer = null;
                return null;
            }
        }

        /// <summary>
        /// Returns the folder items (FSObjType 1) under folderPath, sorted by leaf name, with only
        /// six fields loaded, in one round trip.
        /// </summary>
        public static IEnumerable<ListItem> GetListFoldersFast(ClientContext clientContext, List list, string folderPath, bool recursive)
        {
            CamlQuery camlQuery = new CamlQuery();
            camlQuery.ViewXml = @"<View Scope='RecursiveAll'>  
                    <Query> 
                        <Where><Eq><FieldRef Name='FSObjType' /><Value Type='Integer'>1</Value></Eq></Where><OrderBy><FieldRef Name='FileLeafRef' /></OrderBy> 
                    </Query> 
                    <ViewFields><FieldRef Name='FileLeafRef' /><FieldRef Name='Title' /><FieldRef Name='ID' /><FieldRef Name='FileRef' /><FieldRef Name='Created' /><FieldRef Name='Modified' /></ViewFields> 
                </View>";

            if (!recursive)
            {
                // Replace must find exactly " Scope='RecursiveAll'". If the spacing or quoting of
                // that attribute in the XML above changes, the scope stays in place and
                // non-recursive calls return the whole subtree instead of only direct children.
                camlQuery.ViewXml = camlQuery.ViewXml.Replace(" Scope='RecursiveAll'", string.Empty);
            }

            camlQuery.FolderServerRelativeUrl = folderPath;

            var folderItems = list.GetItems(camlQuery);

            clientContext.Load(folderItems);
            clientContext.ExecuteQuery();

            return folderItems;
        }

        /// <summary>
        /// Works like GetListFoldersFast, but FSObjType 0 selects files; the recursive switch
        /// depends on the same exact attribute text.
        /// </summary>
        public static IEnumerable<ListItem> GetListFilesFast(ClientContext clientContext, List list, string folderPath, bool recursive)
        {
            CamlQuery camlQuery = new CamlQuery();
            camlQuery.ViewXml = @"<View Scope='RecursiveAll'>  
                    <Query> 
                        <Where><Eq><FieldRef Name='FSObjType' /><Value Type='Integer'>0</Value></Eq></Where><OrderBy><FieldRef Name='FileLeafRef' /></OrderBy> 
                    </Query> 
                    <ViewFields><FieldRef Name='FileLeafRef' /><FieldRef Name='Title' /><FieldRef Name='ID' /><FieldRef Name='FileRef' /><FieldRef Name='Created' /><FieldRef Name='Modified' /></ViewFields> 
                </View>";

            if (!recursive)
            {
                camlQuery.ViewXml = camlQuery.ViewXml.Replace(" Scope='RecursiveAll'", string.Empty);
            }

            camlQuery.FolderServerRelativeUrl = folderPath;

            var folderItems = list.GetItems(camlQuery);

            clientContext.Load(folderItems);
            clientContext.ExecuteQuery();
            return folderItems;
        }

        /// <summary>
        /// Loads only ServerRelativeUrl and Name; any error during the query, including no folder
        /// at url, gives null.
        /// </summary>
        public static Folder GetSharePointFolderByServerUrl(ClientContext clientContext, string url)
        {
            try
            {
                Folder newFolder = clientContext.Web.GetFolderByServerRelativeUrl(url);
                clientContext.Load(newFolder, f => f.ServerRelativeUrl, f => f.Name);
                clientContext.ExecuteQuery();
                return newFolder;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #region Document Workflow
        /// <summary>
        /// Depth first: each folder's files are checked in before its subfolders are visited, with
        /// one round trip to load each folder collection. Files lying directly in the folder that
        /// owns the given collection are not processed.
        /// </summary>
        public static void ProcessFoldersForCheckIn(ClientContext clientContext, FolderCollection folders, string comment = "")
        {
            clientContext.Load(folders);
            clientContext.ExecuteQuery();

            // iterate over all folders
            foreach (Folder folder in folders)
            {
                ProcessFilesForCheckIn(clientContext, folder.Files, comment);

                ProcessFoldersForCheckIn(clientContext, folder.Folders, comment);

            } // end foreach
        }


        public static void ProcessFilesForCheckIn(ClientContext clientContext, Microsoft.SharePoint.Client.FileCollection files, string comment = "")
        {

            // LoadQuery applies the filter on the server, so only checked-out files come back, and
            // folder.Files need not be loaded first.
            var checkedOutFiles = clientContext.LoadQuery(files.Where(f => f.CheckOutType != CheckOutType.None));
            clientContext.ExecuteQuery();

            IList<Microsoft.SharePoint.Client.File> filesCheckedOut = checkedOutFiles as IList<Microsoft.SharePoint.Client.File> ?? checkedOutFiles.ToList();
            if (filesCheckedOut.Any())
            {
                foreach (var file in filesCheckedOut)
                {
                    try
                    {
                        // Each file is fetched again by URL and given an overwrite check-in, which
                        // takes two round trips per file. An error on one file is swallowed so
                        // that the others still get checked in.
                        var myFile = clientContext.Web.GetFileByServerRelativeUrl(file.ServerRelativeUrl);
                        clientContext.Load(myFile, f => f.Name);
                        clientContext.ExecuteQuery();
                        myFile.CheckIn(comment, CheckinType.OverwriteCheckIn);
                        clientContext.ExecuteQuery();
                    }
                    catch (Exception)
                    {
                        //File was not checked out. Not a problem
                    }
                }
            } // end if
        } // end method

        #endregion

        /// <summary>
        /// Recreates each folder of folders under destinationFolder, moves its files into the copy
        /// and recurses. The FileRef of destinationFolder.ListItemAllFields must already be loaded
        /// before the first call, because the path is built before any query here. Source folders
        /// stay where they are; only their files are removed, by MoveFiles.
        /// </summary>
        public static void MoveFolders(ClientContext clientContext, Folder destinationFolder, FolderCollection folders)
        {
            clientContext.Load(folders);
            clientContext.ExecuteQuery();

            // iterate over all folders
            foreach (Folder folder in folders)
            {
                // Create folder structure in destination
                Folder newFolder = destinationFolder.Folders.Add(destinationFolder.ListItemAllFields["FileRef"] + "/" + folder.Name);
                // The Add queued above reaches the server only with this query.
                clientContext.Load(destinationFolder);
                clientContext.ExecuteQuery();

                // The new folder's list item is loaded so that its FileRef is available to
                // MoveFiles and to the recursive call, since both build paths from it.
                Folder newFolderItem = clientContext.Web.GetFolderByServerRelativeUrl(destinationFolder.ListItemAllFields["FileRef"] + "/" + folder.Name);
                var newItem = newFolderItem.ListItemAllFields;
                clientContext.Load(newItem);
                clientContext.ExecuteQuery();

                MoveFiles(clientContext, newFolderItem, folder.Files);

                MoveFolders(clientContext, newFolderItem, folder.Folders);

            } // end foreach
        }

        public static void MoveFiles(ClientContext clientContext, Folder destinationFolder, FileCollection files)
        {
            clientContext.Load(files);
            clientContext.ExecuteQuery();

            // iterate over a copy of the files: DeleteObject takes each one out of the collection
            foreach (Microsoft.SharePoint.Client.File file in files.ToList())
            {
                // The target is the destination folder's FileRef plus the file name, and true
                // overwrites any file already there. CopyTo and DeleteObject are only queued here,
                // and the single ExecuteQuery after the loop sends them all.
                file.CopyTo(destinationFolder.ListItemAllFields["FileRef"] + "/" + file.Name, true);
                file.DeleteObject();
            }
            clientContext.ExecuteQuery();
        }

        /// <summary>
        /// Case-sensitive: any name containing an underscore is reserved, and the other names match
        /// only exactly, so "images" is reserved but "Images" is not.
        /// </summary>
        public static bool IsReservedFolder(string folder)
        {
            if (folder.Contains("_"))
                return true;
            if (folder == "m")
                return true;
            if (folder == "Shared")
                return true;
            if (folder == "Reporting Templates")
                return true;
            if (folder == "IWConvertedForms")
                return true;
            if (folder == "FormServerTemplates")
                return true;
            if (folder == "RoutingRules")
                return true;
            if (folder == "Lists")
                return true;
            if (folder == "images")
                return true;
            if (folder == "DropOffLibrary")
                return true;

            return false;
        }

        public static Folder GetSharePointFolder(ClientContext clientContext, Microsoft.SharePoint.Client.FolderCollection folders, string folderName)
        {
            // Finds a direct child by exact name in one query. When nothing matches, First throws
            // and the lookup runs again with the lower-cased name. If that also finds nothing, the
            // second First throws InvalidOperationException out of the catch block to the caller.
            var folderQuery = (from x in folders
                     where x.Name == folderName
                     select x);
            var result = clientContext.LoadQuery(folderQuery);

            clientContext.ExecuteQuery();

            Folder folder;
            try
            {
                folder = result.First();
            }
            catch (Exception)
            {
                //Lower case fix, some users create lower case folders in libraries
                var folderNameLower = folderName.ToLower();
                folderQuery = (from x in folders
                     where x.Name == folderNameLower
                     select x);
                result = clientContext.LoadQuery(folderQuery);

                clientContext.ExecuteQuery();
                folder = result.First();
            }
            return folder;
        }

        /// <summary>
        /// Without allowAmpersands, each &amp; becomes "and". Then ~ * / : &lt; &gt; ? | and the
        /// double quote are removed, trailing dots are cut and surrounding spaces trimmed. For
        /// example, "A &amp; B: Q1." becomes "A and B Q1". Dots are cut before spaces, so "Name. "
        /// ends as "Name.".
        /// </summary>
        public static string FormatForSharePoint(string input, bool allowAmpersands)
        {
            if (!allowAmpersands)
            {
                input = input.Replace("&", "and");
            }
            var rgx = new Regex("[\\~*/:<>?|\"]");
            var ret = rgx.Replace(input, "");

            if (ret.EndsWith(".")) ret = ret.TrimEnd(new[] { '.' });

            return ret.Trim();
        }

        /// <summary>
        /// Returns the child folder whose name equals the cleaned name, creating it when absent.
        /// Checking takes two round trips (load all children, then a filtered query) and creating
        /// takes one more. Any failure returns null.
        /// </summary>
        public static Folder CreateSharePointFolder(ClientContext context, Folder parentFolder, string folderName, bool allowAmpersands)
        {
            try
            {
                // Clean up folder name first
                folderName = FormatForSharePoint(folderName, allowAmpersands);

                // Check if folder exists
                var folders = parentFolder.Folders;
                context.Load(folders);
                context.ExecuteQuery();

                var results = context.LoadQuery(folders.Where(c => c.Name == folderName));
                context.ExecuteQuery();

                Folder[] matchingFolders = results as Folder[] ?? results.ToArray();
                if (matchingFolders.Count() > 0)
                {
                    return matchingFolders.FirstOrDefault();
                }
                else
                {
                    FolderCopyCount++;

                    Folder newFolder = parentFolder.Folders.Add(folderName);
                    context.Load(newFolder);
                    context.ExecuteQuery();

                    return newFolder;
                }
            }
            catch (Exception exception)
            {
                // Failures are logged only when LogFileDirectoryLocation is set, into the
                // directory that holds it, together with the cleaned folder name.
                if (LogFileDirectoryLocation != null) LogFileError("CreateSharePointFolder", exception.Message, Path.GetDirectoryName(LogFileDirectoryLocation), folderName);
                return null;
            }
        }

        // Creates the folder as CreateSharePointFolder does, but names it through a resource path,
        // so a name holding % or # is kept as it is
        public static Folder CreateSharePointFolderWithResourcePath(ClientContext context, Folder parentFolder, string folderName, bool allowAmpersands)
        {
            try
            {
                folderName = FormatForSharePoint(folderName, allowAmpersands);

                var folders = parentFolder.Folders;
                context.Load(folders);
                context.ExecuteQuery();

                // After the single load, children are compared in memory with C# string equality,
                // which is exact and case-sensitive; this saves the filtered-query round trip that
                // CreateSharePointFolder makes.
                var existing = folders.ToList().FirstOrDefault(c => c.Name == folderName);
                if (existing != null)
                {
                    return existing;
                }

                FolderCopyCount++;

                Folder newFolder = folders.AddUsingPath(ResourcePath.FromDecodedUrl(folderName));
                context.Load(newFolder);
                context.ExecuteQuery();

                return newFolder;
            }
            catch (Exception exception)
            {
                if (LogFileDirectoryLocation != null) LogFileError("CreateSharePointFolderWithResourcePath", exception.Message, Path.GetDirectoryName(LogFileDirectoryLocation), folderName);
                return null;
            }
        }

        /// <summary>
        /// Copies a disk folder tree into destFolder with no filtering: it creates the folder,
        /// uploads each file under its own name, then recurses into subfolders. Nothing awaited
        /// here really waits, so the whole tree is copied before the returned task completes.
        /// </summary>
        public static async Task CopyFolderToSharePoint(string logFilePath, ClientContext context, string sourceFolder, Folder destFolder, string folderName, string sharePointAddress, bool retainOriginalDates, bool allowAmpersands)
        {
            LogFilePath = logFilePath;

            // If creation fails, newFolder is null. Each file upload then fails inside
            // CopyFileToSharePoint and is logged, and each subfolder gets a null parent, so its
            // creation fails too and is logged when LogFileDirectoryLocation is set.
            Folder newFolder = CreateSharePointFolder(context, destFolder, folderName, allowAmpersands);

            string[] files = Directory.GetFiles(sourceFolder);

            foreach (string file in files)
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(file);
                CopyFileToSharePoint(logFilePath, context, newFolder, fileInfo, sharePointAddress, fileInfo.Name, retainOriginalDates, allowAmpersands);
            }

            string[] folders = System.IO.Directory.GetDirectories(sourceFolder);

            foreach (string folder in folders)
            {
                string name = System.IO.Path.GetFileName(folder);

                await CopyFolderToSharePoint(logFilePath, context, folder, newFolder, name, sharePointAddress, retainOriginalDates, allowAmpersands);
            }
        }

        /// <summary>
        /// Chooses the target name (renameFileTo when it differs from the disk name) and cleans it.
        /// It then checks out an existing server copy, shortens names over 127 characters, uploads,
        /// checks in, and finally sets metadata and dates. Failures inside the try are logged
        /// rather than thrown; the name cleanup runs before the try, so renameFileTo must not be
        /// null.
        /// </summary>
        public static void CopyFileToSharePoint(string logFilePath, ClientContext context, Folder folderToCopyTo, System.IO.FileInfo fileOnDisk,
                                                 string sharepointDestinationFolder, string renameFileTo, bool retainOriginalDates, bool allowAmpersands, bool skipFileCheck = false, ContentType contentType = null, List<Metadata> metadata = null)
        {
            LogFilePath = logFilePath;

            string fileNameToCopyTo = fileOnDisk.Name;

            if (renameFileTo != fileNameToCopyTo)
                fileNameToCopyTo = renameFileTo;

            fileNameToCopyTo = FormatForSharePoint(fileNameToCopyTo, allowAmpersands);

            try
            {
                Web web = context.Web;

                if (!skipFileCheck)
                {
                    var file = web.GetFileByServerRelativeUrl(folderToCopyTo.ServerRelativeUrl + "/" + fileNameToCopyTo);

                    bool fileExists = false;

                    // A load error, such as no file at that path, leaves fileExists false and
                    // skips the checkout.
                    try
                    {
                        context.Load(file); context.ExecuteQuery();

                        fileExists = file.Exists;
                    }
                    catch
                    {
                    }


                    if (fileExists)
                    {
                        DateTime lastMod = file.TimeLastModified;

                        // The server copy is checked out when it was last changed before the disk
                        // write time plus 30 minutes, so one changed more than 30 minutes after
                        // the disk file is left alone. The server time is compared as loaded, with
                        // no conversion.
                        if (lastMod < fileOnDisk.LastWriteTime.AddMinutes(30))
                        {
                            if (file.CheckedOutByUser == null)
                            {
                                file.CheckOut();
                                context.ExecuteQuery();
                            }
                        }
                    }
                }

                using (FileStream fs = new FileStream(fileOnDisk.FullName, FileMode.Open, FileAccess.Read))
                {
                    // File name must be less than 128 chars long.
                    var newFileUrl = folderToCopyTo.ServerRelativeUrl + "/" + fileNameToCopyTo;

                    // Example: a 140-character name ending in ".pdf" has a 136-character stem; the
                    // first 123 characters are kept and ".pdf" added, giving 127. A name whose
                    // stem is shorter than 123 characters makes Substring throw, and the outer
                    // catch logs the error.
                    if (fileNameToCopyTo.Length > 127)
                    {
                        var newFileName = "";
                        var originalFileName = fileNameToCopyTo;
                        var extension = System.IO.Path.GetExtension(fileNameToCopyTo);

                        newFileName = originalFileName.Substring(0, originalFileName.Length - extension.Length).Substring(0, 123) + extension;

                        // From here on the short name is used, so the check-in, metadata, dates
                        // and success log all address the file actually uploaded.
                        fileNameToCopyTo = newFileName;

                        newFileUrl = folderToCopyTo.ServerRelativeUrl + "/" + newFileName;

                        LogFileError("File Name has been concatenated as it was over 128 characters long.", "Original: " + originalFileName + " -->> NewFileName: " + newFileName, LogFilePath, fileOnDisk.Name);
                    }

                    // The last argument is overwriteIfExists, passed as false.
                    Microsoft.SharePoint.Client.File.SaveBinaryDirect(context, newFileUrl, fs, false);
                }

                // Automatically check in all files
                try
                {
                    // An empty id tells CheckFileIn to leave the content type as it is.
                    string contentTypeId = "";

                    if (contentType != null)
                    {
                        contentTypeId = contentType.Id.ToString();
                    }

                    CheckFileIn(context, folderToCopyTo, fileNameToCopyTo, contentTypeId);
                }
                catch (Exception exception)
                {   // Possibly already checked in - check will show as error but substantiates that it has indeed been checked in.
                    LogFileError("File copied but check-in failed. File may already be checked-in.", exception.Message, LogFilePath, fileOnDisk.Name);
                }

                //mark post copy
                if (retainOriginalDates || metadata != null || contentType != null)
                {
                    // Runs even if check-in failed. Metadata pairs are written before the dates,
                    // so with retainOriginalDates any "Created" or "Modified" entry in metadata is
                    // replaced by the disk times, which are sent as invariant-culture strings.
                    var file = web.GetFileByServerRelativeUrl(folderToCopyTo.ServerRelativeUrl + "/" + fileNameToCopyTo);
                    var item = file.ListItemAllFields;
                    context.Load(item);
                    context.ExecuteQuery();

                    if (metadata != null)
                    {
                        foreach (var m in metadata)
                        {
                            item[m.Field] = m.Value;
                        }
                    }

                    if (retainOriginalDates)
                    {
                        item["Created"] = fileOnDisk.CreationTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        item["Modified"] = fileOnDisk.LastWriteTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }

                    item.Update();
                    context.ExecuteQuery();
                }

                // The success row records the final server path, including any shortened name, and
                // the retainOriginalDates flag.
                LogFileCopySuccess(LogFilePath, fileOnDisk.Name, folderToCopyTo.ServerRelativeUrl + "/" + fileNameToCopyTo, retainOriginalDates);
            }
            catch (Exception exception)
            {
                LogFileError("CopyFileToSharePoint", exception.Message, LogFilePath, fileOnDisk.Name);
            }
        }

        public static bool IsInFileInclusions(string fileInclusionSettings, string fileName)
        {
            // True when the file's lower-cased extension appears anywhere in
            // fileInclusionSettings, by plain ordinal substring search. Example: settings
            // ".pdf;.docx" and file "Note.DOC" give ".doc", which is found inside ".docx", so the
            // result is true. A file without an extension never matches.
            string ext = System.IO.Path.GetExtension(fileName.ToLower());

            if (!string.IsNullOrEmpty(ext))
            {
                if (fileInclusionSettings.IndexOf(ext, StringComparison.Ordinal) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the uploaded file, sets its Title to the file name, optionally sets its content
        /// type, and makes a major check-in. The field updates and the check-in go to the server
        /// together in the final ExecuteQuery. Any failure is rethrown for the caller to log.
        /// </summary>
        public static void CheckFileIn(ClientContext context, Folder folder, string newFileName, string contentTypeId = "")
        {
            try
            {
                string newLocation = folder.ServerRelativeUrl + "/" + newFileName;
                var file = context.Web.GetFileByServerRelativeUrl(newLocation);

                context.Load(file);

                // Retry loading the file if the first attempt fails
                try
                {
                    // The load is tried up to three times in all: the second try comes after two
                    // one-second pauses, the third with no pause. If all three fail, the code
                    // carries on and the item load below throws.
                    context.ExecuteQuery();
                }
                catch (Exception)
                {
                    System.Threading.Thread.Sleep(1000);
                    file = context.Web.GetFileByServerRelativeUrl(folder.ServerRelativeUrl + "/" + newFileName);
                    context.Load(file);
                    System.Threading.Thread.Sleep(1000);
                    try
                    {
                        context.ExecuteQuery();
                    }
                    catch
                    {
                        file = context.Web.GetFileByServerRelativeUrl(folder.ServerRelativeUrl + "/" + newFileName);
                        context.Load(file);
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


                file.ListItemAllFields["Title"] = newFileName;
                file.ListItemAllFields.Update();

                // Only a non-empty id changes the content type.
                if (contentTypeId != string.Empty)
                {
                    file.ListItemAllFields["ContentTypeId"] = contentTypeId;
                    file.ListItemAllFields.Update();
                }

                try
                {
                    file.CheckIn("Checked in by SollaRo", CheckinType.MajorCheckIn);
                    context.ExecuteQuery();
                }
                catch
                {
                    throw;
                }
            }
            catch (Exception)
            {
                // The caller logs a failed check-in.
                throw;
            }
        }

        /// <summary>
        /// Plans a copy without uploading. It mirrors the disk tree as SharePoint folders, created
        /// right away; each file that passes the extension filter and IsFileToBeCopiedToSharePoint
        /// becomes a FileToCopy in FilesToCopy and raises FileCopyCount. An exception, such as an
        /// unreadable onlyCopyFromDate, is logged through LogError and ends this folder's pass,
        /// subfolders included, while the parent's loop goes on. Like CopyFolderToSharePoint, it
        /// completes before returning its task.
        /// </summary>
        public static async Task IsFolderToBeCopiedToSharePoint(bool copyAllExtensions, string fileInclusionSettings, string baseUrl, ClientContext context, string sourceFolder, Folder destFolder, string folderName, string sharePointAddress, string onlyCopyFromDate, string logFileDirectoryLocation, long sizeLimit, bool allowAmpersands)
        {
            try
            {
                LogFileDirectoryLocation = logFileDirectoryLocation;
                // LogFilePath becomes the directory of logFileDirectoryLocation, so the per-file
                // error and success CSVs sit next to the file-count log.
                LogFilePath = Path.GetDirectoryName(logFileDirectoryLocation);

                Folder newFolder = CreateSharePointFolder(context, destFolder, folderName, allowAmpersands);

                string[] files = Directory.GetFiles(sourceFolder);

                foreach (string file in files)
                {
                    // The single | evaluates IsInFileInclusions even when copyAllExtensions is
                    // true; if either is true, the file goes on to the size, date and existence
                    // checks.
                    if (IsInFileInclusions(fileInclusionSettings, file) | copyAllExtensions)
                    {
                        if (IsFileToBeCopiedToSharePoint(context, newFolder, file, folderName, sharePointAddress, onlyCopyFromDate, logFileDirectoryLocation, sizeLimit, allowAmpersands))
                        {
                            System.IO.FileInfo fileOnDisk = new System.IO.FileInfo(file);

                            FileCopyCount++;

                            // The destination keeps baseUrl up to and including its first ".com",
                            // then appends the folder's server-relative path. If baseUrl has no
                            // ".com", IndexOf gives -1 and only its first three characters are
                            // kept.
                            FileToCopy fileToCopy = new FileToCopy
                                (file,
                                (baseUrl.Substring(0, baseUrl.IndexOf(".com", StringComparison.Ordinal) + 4)) +
                                    newFolder.ServerRelativeUrl, newFolder, fileOnDisk);

                            FilesToCopy.Add(fileToCopy);
                        }
                    }
                }

                string[] folders = Directory.GetDirectories(sourceFolder);

                foreach (string folder in folders)
                {
                    string name = Path.GetFileName(folder);
                    await IsFolderToBeCopiedToSharePoint(copyAllExtensions, fileInclusionSettings, baseUrl, context, folder, newFolder, name, sharePointAddress, onlyCopyFromDate, logFileDirectoryLocation, sizeLimit, allowAmpersands);
                }
            }
            catch (Exception exc)
            {
                LogError("IsFolderToBeCopiedToSharePoint", exc.Message, logFileDirectoryLocation);
            }
        }

        /// <summary>
        /// Returns false for a null folder, for a file larger than a non-zero sizeLimit, or for one
        /// last written before onlyCopyFromDate; an empty date means no date filter. Otherwise it
        /// returns true when no server file has the cleaned name or the server copy is older,
        /// logging each such file with AddFileCountLogEntry.
        /// </summary>
        public static bool IsFileToBeCopiedToSharePoint(ClientContext context, Folder folderToCopyTo,
            string filePath, string folderName, string sharepointAddress, string onlyCopyFromDate,
            string logFileDirectoryLocation, long sizeLimit, bool allowAmpersands)
        {
            if (folderToCopyTo != null)
            {
                string fileName = Path.GetFileName(filePath);
                System.IO.FileInfo fileOnDisk = new System.IO.FileInfo(filePath);

                if (sizeLimit != 0)
                {
                    if (fileOnDisk.Length > sizeLimit)
                        return false;
                }

                if (onlyCopyFromDate != string.Empty)
                {
                    // Convert.ToDateTime parses with the current culture and throws on text it
                    // cannot read. This step lies outside the try, so the exception reaches
                    // IsFolderToBeCopiedToSharePoint.
                    DateTime convertedDate = Convert.ToDateTime(onlyCopyFromDate);

                    int compare = DateTime.Compare(fileOnDisk.LastWriteTime, convertedDate);

                    if (compare < 0)
                        return false;
                }

                fileName = FormatForSharePoint(fileName, allowAmpersands);

                try
                {
                    Web web = context.Web;

                    var file = web.GetFileByServerRelativeUrl(folderToCopyTo.ServerRelativeUrl + "/" + fileName);

                    bool fileExists = false;

                    try
                    {
                        context.Load(file); context.ExecuteQuery();

                        // A failed load counts as "no such file", so the file is logged as new and
                        // returns true.
                        fileExists = file.Exists;
                    }
                    catch
                    {
                    }

                    // sharepointAddress is reused to hold the server-relative path written to the
                    // count log.
                    sharepointAddress = folderToCopyTo.ServerRelativeUrl + "/" + fileName;

                    if (fileExists)
                    {
                        // File Exists
                        DateTime lastMod = file.TimeLastModified.ToLocalTime();

                        // Both times are converted to local time before comparing; a server copy
                        // with exactly the disk time is not copied again.
                        if (lastMod < fileOnDisk.LastWriteTime.ToLocalTime())
                        {
                            AddFileCountLogEntry(fileOnDisk, sharepointAddress, lastMod, logFileDirectoryLocation, folderToCopyTo);

                            return true;
                        }
                    }
                    else
                    {
                        AddFileCountLogEntry(fileOnDisk, sharepointAddress, DateTime.MinValue, logFileDirectoryLocation, folderToCopyTo);

                        return true;
                    }
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Appends one CSV row to the file at logFileDirectoryLocation: name, upload path, size
        /// from GetFileSize, disk write time in the current culture, and the server time, or "New
        /// File" when DateTime.MinValue is given. Fields containing a comma are wrapped in double
        /// quotes. Only IOException is swallowed; other errors, such as an invalid path, propagate.
        /// </summary>
        public static void AddFileCountLogEntry(System.IO.FileInfo doc, string uploadLocation,
            DateTime sharepointFileModified, string logFileDirectoryLocation, Folder newFolder)
        {
            try
            {
                System.IO.StreamWriter writer = new System.IO.StreamWriter(logFileDirectoryLocation, true);

                var sharepointFileModifiedString = sharepointFileModified.ToString(System.Globalization.CultureInfo.InvariantCulture);

                if (sharepointFileModified == DateTime.MinValue)
                    sharepointFileModifiedString = "New File";

                if (uploadLocation.Contains(","))
                {
                    uploadLocation = string.Format("\"{0}\"", uploadLocation);
                }

                var filename = doc.Name;
                if (filename.Contains(","))
                {
                    filename = string.Format("\"{0}\"", filename);
                }

                writer.Write(filename
                    + "," + uploadLocation
                    + "," + GetFileSize(doc.Length)
                    + "," + doc.LastWriteTime
                    + "," + sharepointFileModifiedString);

                writer.Write("\r\n");

                writer.Flush();
                writer.Close();
            }
            catch (IOException)
            {
            }
        }
        /// <summary>
        /// Writes to DataCopyErrorLog.csv in the directory that contains logFileDirectoryLocation,
        /// whereas LogFileError takes the directory itself. Each row holds the method, the message
        /// (quoted if it contains a comma) and the current time.
        /// </summary>
        public static void LogError(string errorMethod, string errorMessage, string logFileDirectoryLocation)
        {
            try
            {
                string errorLogPath = System.IO.Path.GetDirectoryName(logFileDirectoryLocation) + "/DataCopyErrorLog.csv";
                System.IO.StreamWriter writer = new System.IO.StreamWriter(errorLogPath, true);

                if (errorMessage.Contains(","))
                {
                    errorMessage = string.Format("\"{0}\"", errorMessage);
                }

                writer.Write(errorMethod + "," + errorMessage + "," + DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.Write("\r\n");

                writer.Flush();
                writer.Close();
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Appends the method, message, file name and current time to DataCopyErrorLog.csv inside
        /// logFileDirectoryLocation, which must already be a directory; only the message gets
        /// quotes when it contains a comma.
        /// </summary>
        public static void LogFileError(string errorMethod, string errorMessage, string logFileDirectoryLocation,
            string fileName)
        {
            try
            {
                string errorLogPath = logFileDirectoryLocation + "/DataCopyErrorLog.csv";
                System.IO.StreamWriter writer = new System.IO.StreamWriter(errorLogPath, true);

                if (errorMessage.Contains(","))
                {
                    errorMessage = string.Format("\"{0}\"", errorMessage);
                }

                writer.Write(errorMethod + "," + errorMessage + "," + fileName + "," + DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.Write("\r\n");

                writer.Flush();
                writer.Close();
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Appends the file name, final path, "true" or "false" for the date flag, and the current
        /// time to DataCopySuccessLog.csv in the given directory. Every exception is swallowed
        /// here, so a logging problem never stops a copy.
        /// </summary>
        public static void LogFileCopySuccess(string logFileDirectoryLocation, string fileName,
            string finalDestinationPath, bool fileDatesSetToOriginal)
        {
            string fDatesOriginal = "false";

            try
            {
                if (fileDatesSetToOriginal)
                    fDatesOriginal = "true";

                string successLogPath = logFileDirectoryLocation + "/DataCopySuccessLog.csv";
                System.IO.StreamWriter writer = new System.IO.StreamWriter(successLogPath, true);

                writer.Write(
                    fileName
                    + "," + finalDestinationPath
                    + "," + fDatesOriginal
                    + "," + DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture));

                writer.Write("\r\n");

                writer.Flush();
                writer.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Chooses the unit as floor(log base 1024 of bytes) and rounds to one decimal, using the
        /// invariant culture. Example: 1536 bytes gives unit 1 and 1.5, so "1.5KB". Zero or
        /// negative input returns "0MB". Inputs must stay below 1024^6 bytes, the limit of the six
        /// units.
        /// </summary>
        public static string GetFileSize(long bytes)
        {
            if (bytes > 0)
            {
                string[] size = { "B", "KB", "MB", "GB", "TB", "PB" };

                Int32 unitIndex = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024)));
                double roundedSize = Math.Round(bytes / Math.Pow(1024, unitIndex), 1);
                return roundedSize.ToString(System.Globalization.CultureInfo.InvariantCulture) + size[unitIndex];
            }
            return "0MB";
        }

        /// <summary>
        /// True when path exists and is a directory. A missing path makes GetAttributes throw,
        /// which is logged through LogError and returns false, so false covers both files and
        /// failures.
        /// </summary>
        public static bool IsFolder(string path)
        {
            try
            {
                return (System.IO.File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory;
            }
            catch (Exception exception)
            {
                LogError("IsFolder", exception.Message, LogFileDirectoryLocation);
                return false;
            }
        }

        /// <summary>
        /// Keeps tab, newline, carriage return and the XML 1.0 ranges from space upward, excluding
        /// U+FFFE and U+FFFF. A char holds one UTF-16 unit, so characters beyond U+FFFF arrive as
        /// surrogate halves, which fall outside the accepted ranges and are removed. Null or empty
        /// input returns an empty string.
        /// </summary>
        public static string RemoveInvalidXmlChars(string textIn)
        {
            StringBuilder sb = new StringBuilder();

            if (String.IsNullOrEmpty(textIn))
                return string.Empty;

            for (int i = 0; i < textIn.Length; i++)
            {
                char ch = textIn[i];

                if (ch == 0x9 || ch == 0xA || ch == 0xD ||
                    (ch >= 0x20 && ch <= 0xD7FF) ||
                    (ch >= 0xE000 && ch <= 0xFFFD) ||
                    (ch >= 0x10000 && ch <= 0x10FFFF))
                {
                    sb.Append(ch);
                }
            }
            char[] arrayToTrim = sb.ToString().Where(XmlConvert.IsXmlChar).ToArray();

            return new string(arrayToTrim);
        }

        /// <summary>
        /// A setting is false only when it is exactly "" or "No"; anything else, including "no",
        /// "False" or null, counts as true.
        /// </summary>
        public static bool GetBoolValue(string settingValue)
        {
            if (settingValue == string.Empty || settingValue == "No")
            {
                return false;
            }

            return true;
        }

        public static string FormatDateForWfmx(DateTime date)
        {
            // Eight digits with no separators: year, then month, then day.
            return string.Format("{0:yyyyMMdd}", date);
        }

        public static string GetFormattedTimeStamp(DateTime date)
        {
            // Day-month-year with a 24-hour time. The ':' in a custom format is the culture's time
            // separator, so the output can vary with the current culture.
            return date.ToString("dd-MM-yyyy HH:mm:ss");
        }

        /// <summary>
        /// Loads the web and the current user in one round trip and returns the user's site-admin
        /// flag; errors from the query are not caught.
        /// </summary>
        public static bool IsUserAdmin(ClientContext clientContext)
        {
            Web web = clientContext.Web;
            clientContext.Load(web);

            //Get the current user
            User user = clientContext.Web.CurrentUser;
            clientContext.Load(user);

            //Now load all relevant data in a single query. More than one entity type can be loaded at one time (Web and User)
            clientContext.ExecuteQuery();

            return user.IsSiteAdmin;
        }

        /// <summary>
        /// List Handling
        /// </summary>
        public static List GetListByTitle(ClientContext clientContext, string listTitle)
        {
            try
            {
                Web oWebsite = clientContext.Web;

                ListCollection collList = oWebsite.Lists;

                // The title is matched on the server through LoadQuery. The result is the first
                // list with exactly that title, or null when none matches or the query fails.
                var results = clientContext.LoadQuery(collList.Where(list => list.Title == listTitle));

                clientContext.ExecuteQuery();

                return results.FirstOrDefault();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Deletes the file named fileId from the root folder of the list titled listTitle, loading
        /// all root files to find it; subfolders are not searched. A missing list or file does
        /// nothing, but query errors propagate.
        /// </summary>
        public static void DeleteFile(ClientContext clientContext, string listTitle, string fileId)
        {
            Web oWebsite = clientContext.Web;
            ListCollection collList = oWebsite.Lists;

            var results = clientContext.LoadQuery(collList.Where(list => list.Title == listTitle));

            clientContext.ExecuteQuery();

            var list = results.FirstOrDefault();

            if (list != null)
            {
                var rootFolder = list.RootFolder;
                clientContext.Load(rootFolder);
                var files = rootFolder.Files;
                clientContext.Load(files);
                clientContext.ExecuteQuery();

                var file = files.FirstOrDefault(x => x.Name == fileId);

                if (file != null)
                {
                    file.DeleteObject();
                    clientContext.ExecuteQuery();
                }
            }
        }

        /// <summary>
        /// Looks for a direct child of the list's root folder whose server-relative URL is exactly
        /// "/listTitle/folderName"; for example, list "Docs" and folder "Clients" give
        /// "/Docs/Clients". A match needs the list at the root of the host with a URL segment equal
        /// to its title. Otherwise, or when the list is not found, the result is null.
        /// </summary>
        public static Folder GetFolderByFolderName(ClientContext clientContext, string listTitle, string folderName)
        {
            Folder fldr = null;

            List list = GetListByTitle(clientContext, listTitle);

            if (list != null)
            {
                FolderCollection folders = list.RootFolder.Folders;
                string folderUrl = string.Format("/{0}/{1}", listTitle, folderName);
                var results = clientContext.LoadQuery(folders.Where(folder => folder.ServerRelativeUrl == folderUrl));
                clientContext.ExecuteQuery();

                fldr = results.FirstOrDefault();
            }
            return fldr;
        }

        /// <summary>
        /// Stream Class Handling
        /// </summary>
        public static byte[] StreamToByteArray(MemoryStream stream)
        {

            // Reads at most Int32.MaxValue bytes. The stream is rewound first, so the result
            // covers the whole stream whatever its position, and the position ends at the end. A
            // single Read on a MemoryStream returns every requested byte it holds.
            var numBytesToRead = stream.Length > Int32.MaxValue ? Int32.MaxValue : Convert.ToInt32(stream.Length);

            var fileBytes = new byte[numBytesToRead];

            stream.Position = 0;
            stream.Read(fileBytes, 0, numBytesToRead);

            return fileBytes;
        }

        /// <summary>
        /// Convert the string to the byte array
        /// </summary>
        public static byte[] StringToByteArray(string text)
        {
            // ASCII encoding turns every character above 127 into '?'.
            return Encoding.ASCII.GetBytes(text);
        }



    }
}
