using Microsoft.SharePoint.Client;
using System;
using System.Net;
using System.Xml.XPath;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Security;
using System.Collections.Generic;
using SollaRo.SharePoint.Api.SharePointAuth;

namespace SollaRo.SharePoint.Api
{
    public class Utilities2013
    {
        #region Folders
        /// <summary>
        /// Gets a folder by specified title/Name in a specified library
        /// </summary>
        /// <param name="clientContext">Client context</param>
        /// <param name="listTitle">Title of the library</param>
        /// <param name="folderName">Title/Name to search for</param>
        /// <param name="createIfNotExists">True to create a folder with the specified name, false otherwise</param>
        /// <param name="allowAmpersands">True to allow & symbol, false otherwise</param>
        /// <returns>The folder object if found, null otherwise</returns>
        public static Folder GetSharePointFolderByFolderName(ClientContext clientContext, string listTitle, string folderName, string relativeUrl, bool createIfNotExists, bool allowAmpersands)
        {
            Folder folder = null;

            var list = Utilities.GetListByTitle(clientContext, listTitle);
            if (list != null)
            {
                // Get all folders for the specified library
                FolderCollection folders = list.RootFolder.Folders;
                clientContext.Load(folders);
                clientContext.ExecuteQuery();

                // Find the folder's id
                string folderUrl = string.Format("{0}/{1}", relativeUrl, folderName).Replace("//", "/");
                IEnumerable<Folder> retFolders = clientContext.LoadQuery<Folder>(folders.Where(folder1 => folder1.ServerRelativeUrl == folderUrl));
                clientContext.ExecuteQuery();
                folder = retFolders.FirstOrDefault();

                if (folder == null && createIfNotExists)
                {
                    // Folder doesn't exist, create it
                    Folder parentFolder = GetSharePointFolderByServerRelativeUrl(clientContext, relativeUrl);

                    if (parentFolder != null)
                    {
                        folder = Utilities.CreateSharePointFolder(clientContext, parentFolder, folderName, allowAmpersands);
                        return folder;
                    }
                }
            }
            return folder;
        }

        /// <summary>
        /// Gets a folder by server relative url
        /// </summary>
        /// <param name="clientContext">Client context</param>
        /// <param name="relativeUrl">Relative Url of the folder</param>
        /// <returns>Folder object if found, null otherwise</returns>
        public static Folder GetSharePointFolderByServerRelativeUrl(ClientContext clientContext, string relativeUrl)
        {
            try
            {
                Folder folder = clientContext.Web.GetFolderByServerRelativeUrl(relativeUrl);
                clientContext.Load(folder);
                clientContext.ExecuteQuery();

                return folder;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static Folder GetSharePointFolderByServerRelativeUrl(ClientContext clientContext, string listTitle, string fullRelativeUrl, string relativeUrl, bool createIfNotExists)
        {
            try
            {
                Folder folder = clientContext.Web.GetFolderByServerRelativeUrl(fullRelativeUrl);
                clientContext.Load(folder);
                clientContext.ExecuteQuery();

                return folder;
            }
            catch (Exception)
            {
                if (createIfNotExists)
                {
                    try
                    {
                        return CreateSharePointFolder(clientContext.Web, listTitle, relativeUrl);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }
            return null;
        }

        public static Folder CreateSharePointFolder(Web web, string listTitle, string fullFolderUrl)
        {
            if (string.IsNullOrEmpty(fullFolderUrl))
                throw new ArgumentNullException("fullFolderUrl");

            var list = web.Lists.GetByTitle(listTitle);
            return CreateFolderInternal(web, list.RootFolder, fullFolderUrl);
        }

        static Folder CreateFolderInternal(Web web, Folder parentFolder, string fullFolderUrl)
        {
            var folderNames = fullFolderUrl.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            var folderName = folderNames[0];
            var curFolder = parentFolder.Folders.Add(folderName);
            web.Context.Load(curFolder);
            web.Context.ExecuteQuery();
            if (folderNames.Length > 1)
            {
                var remainingFolderUrl = string.Join("/", folderNames, 1, folderNames.Length - 1);
                return CreateFolderInternal(web, curFolder, remainingFolderUrl);
            }

            return curFolder;
        }
        #endregion

        #region File related
        /// <summary>
        /// Get file by location url
        /// </summary>
        /// <param name="ctx">Client context</param>
        /// <param name="fileLocationUrl">File location url</param>
        /// <returns>File object if found, null otherwise</returns>
        public static Microsoft.SharePoint.Client.File GetSharePointFile(ClientContext ctx, string fileLocationUrl)
        {
            try
            {
                var siteFile = ctx.Web.GetFileByServerRelativeUrl(fileLocationUrl);
                ctx.Load(siteFile, f => f.ListItemAllFields, f => f.ListItemAllFields.Id);
                ctx.ExecuteQuery();

                if (siteFile.ListItemAllFields["ID"] != null && siteFile.ListItemAllFields["ID"].ToString() != string.Empty)
                {
                    return siteFile;
                }

                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Get a timestamp for the current date and time
        /// </summary>
        /// <returns>Returns a timestamp of year, month, day, hour, minute and second</returns>
        public static string GetDateForFileName()
        {
            var dt = System.DateTime.Now;
            return string.Format("{0}{1:00}{2:00}{3:00}{4:00}{5:00}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
        }

        /// <summary>
        /// Gets the date format in AU data
        /// </summary>
        /// <param name="dt">Date to format</param>
        /// <returns>AU formatted date</returns>
        public static string GetDateForAUFormat(DateTime dt)
        {
            return dt.ToString("dd/MM/yyyy HH:mm:ss");
        }

        /// <summary>
        /// Get list by its title
        /// </summary>
        /// <param name="clientContext">Client context</param>
        /// <param name="listTitle">List title</param>
        /// <returns>List if found or null otherwise</returns>
        public static List GetListByTitle(ClientContext clientContext, string listTitle)
        {
            try
            {
                Web web = clientContext.Web;
                ListCollection lists = web.Lists;
                IEnumerable<List> foundLists = clientContext.LoadQuery<List>(lists.Where(list => list.Title == listTitle));
                clientContext.ExecuteQuery();
                return foundLists.FirstOrDefault();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Saves a file to the clients document library in the format
        /// Documents/Clients/{ClientName}/{filename}
        /// </summary>
        /// <param name="ctx">Client context</param>
        /// <param name="clientName">Name of the client</param>
        /// <param name="fileStream">Stream containing the file</param>
        /// <param name="fileName">Name of the file</param>
        /// <param name="allowAmpersands">True to allow & symbol, false otherwise</param>
        /// <returns>URL to file</returns>
        public static string SaveFileToClientsFolder(ClientContext ctx, string clientName, Stream fileStream, string fileName, bool allowAmpersands)
        {
            string docUrl = ctx.Web.ServerRelativeUrl + "/Documents";
            var docsFolder = GetSharePointFolderByFolderName(ctx, "Documents", "Clients", docUrl, true, allowAmpersands);
            if (docsFolder == null)
                throw new Exception("The Clients folder of the Documents library could not be found or created.");

            var docFolders = docsFolder.Folders;
            ctx.Load(docFolders);
            ctx.ExecuteQuery();
            var clientFolder = docFolders.FirstOrDefault(x => x.Name == clientName)
                ?? Utilities.CreateSharePointFolder(ctx, docsFolder, clientName, allowAmpersands);

            var fileUrl = string.Format("{0}/{1}", clientFolder.ServerRelativeUrl, fileName);

            //Onboarding Port Proposal Excel files are a lot bigger than standard files
            ctx.RequestTimeout = 60 * 60 * 1000;

            FileCreationInformation newFile = new FileCreationInformation();
            newFile.ContentStream = fileStream;
            newFile.Url = Path.GetFileName(fileUrl);
            newFile.Overwrite = true;
            Microsoft.SharePoint.Client.File uploadFile = clientFolder.Files.Add(newFile);
            ctx.Load(uploadFile);
            ctx.ExecuteQuery();

            return fileUrl;
        }
        #endregion

        #region Initialize Document Management
        /// <summary>
        /// Check if a document library exists
        /// </summary>
        /// <param name="ctx">Client context</param>
        /// <param name="web">Web to search in</param>
        /// <param name="libraryName">Name of library to search for</param>
        /// <returns></returns>
        public static bool DocumentLibraryExists(ClientContext ctx, Web web, string libraryName)
        {
            var libs = web.Lists;
            var foundLibraries = ctx.LoadQuery<List>(libs.Where(list => list.Title == libraryName));
            ctx.ExecuteQuery();
            var lib = foundLibraries.FirstOrDefault();
            if (lib != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check if a document library exists
        /// </summary>
        /// <param name="ctx">Client context</param>
        /// <param name="web">Web to search in</param>
        /// <param name="libraryName">Name of library to search for</param>
        /// <returns></returns>
        public static List DocumentLibraryExistsReturnLibrary(ClientContext ctx, Web web, string libraryName)
        {
            var libs = web.Lists;
            var foundLibraries = ctx.LoadQuery<List>(libs.Where(list => list.Title == libraryName));
            ctx.ExecuteQuery();
            var lib = foundLibraries.FirstOrDefault();
            if (lib != null)
            {
                return lib;
            }

            return null;
        }

        /// <summary>
        /// Create a document library
        /// </summary>
        /// <param name="ctx">Client context</param>
        /// <param name="web">Web to use</param>
        /// <param name="libraryName">Name of library to create</param>
        public static void CreateDocumentLibrary(ClientContext ctx, Web web, string libraryName)
        {
            var docLibs = new ListCreationInformation();
            docLibs.Title = libraryName;
            docLibs.TemplateType = (int)ListTemplateType.DocumentLibrary;
            var doclib = web.Lists.Add(docLibs);
            ctx.ExecuteQuery();
        }
        #endregion

        #region Upload
        /// <summary>
        /// Upload a file (up to 2 MB) to a document library of a Client Context
        /// </summary>
        /// <param name="ctx">Client context</param>
        /// <param name="libraryName">Name of the library where to upload the file</param>
        /// <param name="filePath">Absolute file path</param>
        /// <param name="createLibraryIfNotExists">True to create library if it does not exist</param>
        public static void UploadSmallDocumentContent(ClientContext ctx, string libraryName, string filePath, bool createLibraryIfNotExists)
        {
            var web = ctx.Web;
            if (createLibraryIfNotExists)
            {
                if (!DocumentLibraryExists(ctx, web, libraryName))
                {
                    CreateDocumentLibrary(ctx, web, libraryName);
                }
            }

            var fileCreationInformation = new FileCreationInformation();
            fileCreationInformation.Content = System.IO.File.ReadAllBytes(filePath);
            fileCreationInformation.Url = System.IO.Path.GetFileName(filePath);
            var docs = web.Lists.GetByTitle(libraryName);
            Microsoft.SharePoint.Client.File uploadFile = docs.RootFolder.Files.Add(fileCreationInformation);
            ctx.Load(uploadFile);
            ctx.ExecuteQuery();
        }

        /// <summary>
        /// Upload a small document with custom overwrite setting
        /// </summary>
        /// <param name="ctx">Client context</param>
        /// <param name="libraryName">Library to upload to</param>
        /// <param name="filePath">Path to content file</param>
        /// <param name="overwrite">Overwrite document if exists</param>
        public static void UploadSmallDocument(ClientContext ctx, string libraryName, string filePath, bool overwrite)
        {
            var web = ctx.Web;
            var fileCreationInformation = new FileCreationInformation();
            fileCreationInformation.Content = System.IO.File.ReadAllBytes(filePath);
            fileCreationInformation.Url = System.IO.Path.GetFileName(filePath);
            fileCreationInformation.Overwrite = overwrite;
            var docs = web.Lists.GetByTitle(libraryName);
            Microsoft.SharePoint.Client.File uploadFile = docs.RootFolder.Files.Add(fileCreationInformation);
            ctx.Load(uploadFile);
            ctx.ExecuteQuery();
        }

        /// <summary>
        /// Upload a large file (up to 10 MB) to a document library of a Client Context
        /// SaveBinaryDirect can be used up to 100 MB
        /// </summary>
        /// <param name="ctx">Client context</param>
        /// <param name="libraryName">Name of the library where to upload the file</param>
        /// <param name="filePath">Absolute file path of file to upload</param>
        public static void UploadLargeDocumentBySaveBinaryDirect(ClientContext ctx, string libraryName, string filePath)
        {
            var web = ctx.Web;
            if (!DocumentLibraryExists(ctx, web, libraryName))
            {
                CreateDocumentLibrary(ctx, web, libraryName);
            }

            // Using SaveBinaryDirect
            using (FileStream fs = new FileStream(filePath, FileMode.Open))
            {
                Microsoft.SharePoint.Client.File.SaveBinaryDirect(ctx, "/" + libraryName + "/" + System.IO.Path.GetFileName(filePath), fs, true);
            }
        }

        /// <summary>
        /// Upload a large file (up to 10 MB) to a document library of a Client Context
        /// SaveBinaryDirect can be used up to 100 MB
        /// </summary>
        /// <param name="ctx">Client context</param>
        /// <param name="serverRelativeUrl">Absolute file path</param>
        /// <param name="stream">Stream object containing the file</param>
        /// <returns>True if uploaded succesfully, false otherwise</returns>
        public static bool UploadLargeDocumentBySaveBinaryDirect(ClientContext ctx, string serverRelativeUrl, MemoryStream stream)
        {
            try
            {
                ctx.RequestTimeout = -1;
                // Using SaveBinaryDirect
                Microsoft.SharePoint.Client.File.SaveBinaryDirect(ctx, serverRelativeUrl, stream, true);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Uploads a file using file creation information
        /// </summary>
        /// <param name="ctx">Client context</param>
        /// <param name="libraryName">Name of library to use/create</param>
        /// <param name="filePath">Path of file to upload</param>
        /// <param name="createLibraryIfNotExists">True to create library if it does not exist, false otherwise</param>
        public static void UploadLargeDocumentByContentStream(ClientContext ctx, string libraryName, string filePath, bool createLibraryIfNotExists)
        {
            var web = ctx.Web;

            if (createLibraryIfNotExists)
            {
                if (!DocumentLibraryExists(ctx, web, libraryName))
                {
                    CreateDocumentLibrary(ctx, web, libraryName);
                }
            }

            using (FileStream fs = new FileStream(filePath, FileMode.Open))
            {
                var fileCreationInformation = new FileCreationInformation();
                fileCreationInformation.ContentStream = fs;
                fileCreationInformation.Url = System.IO.Path.GetFileName(filePath);
                fileCreationInformation.Overwrite = true;
                var docs = web.Lists.GetByTitle(libraryName);
                Microsoft.SharePoint.Client.File uploadFile = docs.RootFolder.Files.Add(fileCreationInformation);
                ctx.Load(uploadFile);
                ctx.ExecuteQuery();
            }
        }

        /// <summary>
        /// Send file to site collection using HTTP
        /// </summary>
        /// <param name="stream">Stream</param>
        /// <param name="saveUrl">Server relative save url</param>
        /// <param name="localCookieContainer">Cookie container</param>
        /// <param name="context">Client context</param>
        public static void SendFileToSiteCollectionHttp(Stream stream, string saveUrl, CookieContainer localCookieContainer, ClientContext context)
        {
            var docBytes = ReadFully(stream);

            if (docBytes.Length == 0) return;

            ServicePointManager.Expect100Continue = false;
            ServicePointManager.DefaultConnectionLimit = 10;

            var request = WebRequest.Create(saveUrl) as HttpWebRequest;
            if (request != null)
            {
                request.Method = "PUT";
                request.Accept = "*/*";
                request.ContentType = "multipart/form-data; charset=utf-8";
                request.CookieContainer = localCookieContainer;
                request.AllowAutoRedirect = false;
                request.UserAgent = "Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1; WOW64; Trident/5.0)";
                request.Headers.Add("Accept-Language", "en-us");
                request.Headers.Add("Translate", "F");
                request.Headers.Add("Cache-Control", "no-cache");
                request.ContentLength = docBytes.Length;
                request.KeepAlive = false;
                request.Timeout = -1;
                request.ProtocolVersion = HttpVersion.Version10;
                request.AllowWriteStreamBuffering = false;

                using (var streamWriter = request.GetRequestStream())
                    streamWriter.Write(docBytes, 0, docBytes.Length);

                var responce = request.GetResponse() as HttpWebResponse;
                var responseStream = responce.GetResponseStream();

                if (responseStream != null)
                {
                    var sr = new StreamReader(responseStream);
                    var res = sr.ReadToEnd();
                    responce.Close();
                    sr.Close();
                }

            }
        }

        /// <summary>
        /// Sends a file to site collection using HTTP
        /// </summary>
        /// <param name="stream">Stream of file</param>
        /// <param name="saveUrl">Url to save to</param>
        /// <param name="localCookieContainer">Local cookie container</param>
        public static bool SendFileToSiteCollectionHttpReturnResult(Stream stream, string saveUrl, CookieContainer localCookieContainer)
        {
            var docBytes = ReadFully(stream);

            if (docBytes.Length == 0) return false;

            ServicePointManager.Expect100Continue = false;
            ServicePointManager.DefaultConnectionLimit = 10;

            var request = WebRequest.Create(saveUrl) as HttpWebRequest;
            if (request != null)
            {
                request.Method = "PUT";
                request.Accept = "*/*";
                request.ContentType = "multipart/form-data; charset=utf-8";
                request.CookieContainer = localCookieContainer;
                request.AllowAutoRedirect = false;
                request.UserAgent = "Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1; WOW64; Trident/5.0)";
                request.Headers.Add("Accept-Language", "en-us");
                request.Headers.Add("Translate", "F");
                request.Headers.Add("Cache-Control", "no-cache");
                request.ContentLength = docBytes.Length;
                request.KeepAlive = false;
                request.Timeout = -1;
                request.ProtocolVersion = HttpVersion.Version10;
                request.AllowWriteStreamBuffering = false;

                using (var streamWriter = request.GetRequestStream())
                    streamWriter.Write(docBytes, 0, docBytes.Length);

                var responce = request.GetResponse() as HttpWebResponse;
                var responseStream = responce.GetResponseStream();

                if (responseStream != null)
                {
                    var sr = new StreamReader(responseStream);
                    var res = sr.ReadToEnd();
                    responce.Close();
                    sr.Close();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends a file to site collection using HTTP
        /// </summary>
        /// <param name="bytes">Bytes of file</param>
        /// <param name="saveUrl">Url to save to</param>
        /// <param name="localCookieContainer">Local cookie container</param>
        public static bool SendFileToSiteCollectionHttpReturnResult(byte[] bytes, string saveUrl, CookieContainer localCookieContainer)
        {
            var docBytes = bytes;

            if (docBytes.Length == 0) return false;

            ServicePointManager.Expect100Continue = false;
            ServicePointManager.DefaultConnectionLimit = 10;

            var request = WebRequest.Create(saveUrl) as HttpWebRequest;
            if (request != null)
            {
                request.Method = "PUT";
                request.Accept = "*/*";
                request.ContentType = "multipart/form-data; charset=utf-8";
                request.CookieContainer = localCookieContainer;
                request.AllowAutoRedirect = false;
                request.UserAgent = "Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1; WOW64; Trident/5.0)";
                request.Headers.Add("Accept-Language", "en-us");
                request.Headers.Add("Translate", "F");
                request.Headers.Add("Cache-Control", "no-cache");
                request.ContentLength = docBytes.Length;
                request.KeepAlive = false;
                request.Timeout = -1;
                request.ProtocolVersion = HttpVersion.Version10;
                request.AllowWriteStreamBuffering = false;

                using (var streamWriter = request.GetRequestStream())
                    streamWriter.Write(docBytes, 0, docBytes.Length);

                var responce = request.GetResponse() as HttpWebResponse;
                var responseStream = responce.GetResponseStream();

                if (responseStream != null)
                {
                    var sr = new StreamReader(responseStream);
                    var res = sr.ReadToEnd();
                    responce.Close();
                    sr.Close();
                }
                return true;
            }
            return false;
        }
        #endregion

        #region Check out / Check in
        /// <summary>
        /// Check out a file
        /// </summary>
        /// <param name="context">Client context</param>
        /// <param name="folder">Folder it is contained in</param>
        /// <param name="newFileName">New filename</param>
        /// <returns>True if checked out, false if not</returns>
        public static bool CheckFileOut(ClientContext context, Folder folder, string newFileName)
        {
            try
            {
                var file = context.Web.GetFileByServerRelativeUrl(folder.ServerRelativeUrl + "/" + newFileName);
                context.Load(file);
                context.ExecuteQuery();
                file.CheckOut();
                context.ExecuteQuery();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a timestamp of current time
        /// </summary>
        /// <returns>Timestamp of year, month, day, hour, minute and second</returns>
        public static string GetTimeStamp()
        {
            return string.Format("{0}{1:00}{2:00}{3:00}{4:00}{5:00}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
        }

        /// <summary>
        /// Checks a file into a folder
        /// </summary>
        /// <param name="context">Client context</param>
        /// <param name="folder">Folder it is contained in</param>
        /// <param name="newFileName">New filename</param>
        /// <param name="contentTypeId">Content type id</param>
        public static void CheckFileIn(ClientContext context, Folder folder, string newFileName, string contentTypeId = "")
        {
            try
            {
                var serverRelativeUrl = folder.ServerRelativeUrl + "/" + newFileName;
                var file = context.Web.GetFileByServerRelativeUrl(serverRelativeUrl);
                context.Load(file);
                context.ExecuteQuery();

                if (file != null)
                {
                    file.CheckIn("Checked in by SollaRo", CheckinType.MajorCheckIn);
                    context.ExecuteQuery();
                }
            }
            catch (Exception)
            {
                // A failed check-in reaches the caller, as the file stays checked out.
                throw;
            }
        }
        #endregion

        #region Utility
        /// <summary>
        /// Gets a byte array from the specified input stream (from http://stackoverflow.com/questions/221925/creating-a-byte-array-from-a-stream)
        /// </summary>
        /// <param name="input">Input stream</param>
        /// <returns>Byte array</returns>
        public static byte[] ReadFully(Stream input)
        {
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }
        #endregion

        #region Design Manager
        /// <summary>
        /// Applies a design package
        /// </summary>
        /// <param name="ctx">Client context</param>
        public static void ApplyDesignPackage(ClientContext ctx)
        {
        }

        /// <summary>
        /// Check if a site feature has been activated
        /// </summary>
        /// <param name="context">SharePoint client context</param>
        /// <param name="guid">GUID of feature</param>
        /// <returns>True if activated, false otherwise</returns>
        public static bool IsSiteFeatureActivated(ClientContext context, Guid guid)
        {
            var features = context.Site.Features;
            context.Load(features);
            context.ExecuteQuery();

            foreach (var feature in features)
            {
                if (feature.DefinitionId.Equals(guid))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Activate a site feature
        /// </summary>
        /// <param name="context">SharePoint client context</param>
        /// <param name="guid">Guid of feature</param>
        public static void ActivateSiteFeature(ClientContext context, Guid guid)
        {
            context.Site.Features.Add(guid, true, FeatureDefinitionScope.Site);
            context.ExecuteQuery();
        }
        #endregion

        /// <summary>
        /// Read a file into a string
        /// </summary>
        /// <param name="path">File path</param>
        /// <returns>File content</returns>
        public static string ReadFileIntoString(string path)
        {
            StringBuilder output = new StringBuilder();

            using (StreamReader file = new StreamReader(path))
            {
                string line;
                while ((line = file.ReadLine()) != null)
                {
                    output.AppendLine(line);
                }
            }

            return output.ToString();
        }

        /// <summary>
        /// Create a standard 2013 SharePoint list
        /// </summary>
        /// <param name="context">Client context</param>
        /// <param name="listName">The list name</param>
        /// <returns>A list if created, else null</returns>
        public static List CreateStandardSharePointList(ClientContext context, string listName)
        {
            try
            {
                var web = context.Web;
                ListCreationInformation listCreationInfo = new ListCreationInformation();
                listCreationInfo.Title = listName;
                listCreationInfo.TemplateType = (int)ListTemplateType.GenericList;
                List newList = web.Lists.Add(listCreationInfo);
                context.ExecuteQuery();
                return newList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Copy stream (from http://stackoverflow.com/questions/230128/how-do-i-copy-the-contents-of-one-stream-to-another)
        /// </summary>
        /// <param name="source">Source stream</param>
        /// <param name="destination">Destination stream</param>
        public static void CopyStream(Stream source, Stream destination)
        {
            byte[] buffer = new byte[32768];
            int read;
            do
            {
                read = source.Read(buffer, 0, buffer.Length);
                destination.Write(buffer, 0, read);
            } while (read != 0);
        }

        /// <summary>
        /// Get all lists in a web
        /// </summary>
        /// <param name="context">Client context</param>
        /// <returns>Lists</returns>
        public static IEnumerable<List> GetAllLists(ClientContext context)
        {
            var web = context.Web;
            ListCollection lists = web.Lists;
            IEnumerable<List> foundLists = context.LoadQuery<List>(lists
                .Include(list => list.Title, list => list.Id, list => list.BaseType)
                .Where(list => list.ItemCount != 0 && list.Hidden != true));
            context.ExecuteQuery();
            return foundLists;
        }

        /// <summary>
        /// Base 64 encode a string
        /// </summary>
        /// <param name="text">Text to encode</param>
        /// <returns>Encoded string</returns>
        public static string Base64EncodeString(string text)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
            return System.Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Base 64 decode a string
        /// </summary>
        /// <param name="encodedString">Encoded string to decode</param>
        /// <returns>Decoded string</returns>
        public static string Base64DecodeString(string encodedString)
        {
            byte[] bytes = System.Convert.FromBase64String(encodedString);
            return System.Text.Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// 3DES encrypt (from http://stackoverflow.com/questions/9748323/asp-net-password-encryption-using-des)
        /// </summary>
        /// <param name="encryptionKey"></param>
        /// <param name="toEncrypt"></param>
        /// <param name="useHashing"></param>
        /// <returns></returns>
        public static string Encrypt(string encryptionKey, string toEncrypt, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(encryptionKey));
                hashmd5.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(encryptionKey);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        /// <summary>
        /// 3DES decrypt (from http://stackoverflow.com/questions/9748323/asp-net-password-encryption-using-des)
        /// </summary>
        /// <param name="encryptionKey"></param>
        /// <param name="cipherString"></param>
        /// <param name="useHashing"></param>
        /// <returns></returns>
        public static string Decrypt(string encryptionKey, string cipherString, bool useHashing)
        {
            byte[] keyArray;
            byte[] toDecryptArray = Convert.FromBase64String(cipherString);

            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(encryptionKey));
                hashmd5.Clear();
            }
            else
            {
                keyArray = UTF8Encoding.UTF8.GetBytes(encryptionKey);
            }

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
            tdes.Clear();
            return UTF8Encoding.UTF8.GetString(resultArray);
        }

        /// <summary>
        /// Convert stream to a byte array
        /// </summary>
        /// <param name="stream">Stream to convert</param>
        /// <returns>ByteArray</returns>
        public static byte[] StreamToByteArray(MemoryStream stream)
        {
            var length = stream.Length > int.MaxValue ? int.MaxValue : Convert.ToInt32(stream.Length);
            var bytes = new byte[length];
            stream.Position = 0;
            stream.Read(bytes, 0, length);
            return bytes;
        }

        /// <summary>
        /// Convert a byte array to a stream
        /// </summary>
        /// <param name="arrayBytes">Array to convert</param>
        /// <returns>Stream</returns>
        public static Stream ByteArrayToStream(byte[] arrayBytes)
        {
            return new MemoryStream(arrayBytes);
        }

        /// <summary>
        /// Check if a string is a numeric
        /// </summary>
        /// <param name="text">String</param>
        /// <returns>True if a valid numeric, false otherwise</returns>
        public static bool IsNumeric(string text)
        {
            double result;
            return double.TryParse(text, out result);
        }

        /// <summary>
        /// Check if a site Url and user can be authenticated
        /// </summary>
        /// <param name="url">Url to SharePoint site/web</param>
        /// <param name="user">Username</param>
        /// <param name="password">Password</param>
        /// <returns>True if authenticated, false if</returns>
        public static bool SiteExists(string url, string user, SecureString password)
        {
            try
            {
                var context = new ClientContext(url);
                context.Credentials = new SharePointOnlineCredentials(user, password);
                context.Load(context.Web, x => x.ServerRelativeUrl);
                context.ExecuteQuery();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get a SharePoint client context
        /// </summary>
        /// <param name="url">Url to site</param>
        /// <param name="claimsHelper">Claims helper object</param>
        /// <returns>A client context object</returns>
        public static ClientContext GetClientContextObject(string url, MsOnlineClaimsHelper claimsHelper)
        {
            try
            {
                var context = new ClientContext(url);
                var web = context.Web;
                context.Load(web);
                context.Load(web, x => x.ServerRelativeUrl, x => x.AllProperties, x => x.CurrentUser);
                context.ExecutingWebRequest += claimsHelper.ClientContext_ExecutingWebRequest;
                context.ExecuteQuery();
                return context;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Get a SharePoint client context
        /// </summary>
        /// <param name="url">Url to site</param>
        /// <param name="claimsHelper">Claims helper object</param>
        /// <returns>A client context object</returns>
        public static ClientContext GetClientContextObjectLight(string url, MsOnlineClaimsHelper claimsHelper)
        {
            try
            {
                var context = new ClientContext(url);
                var web = context.Web;
                context.Load(web);
                context.Load(web, x => x.ServerRelativeUrl, x => x.CurrentUser);
                context.ExecutingWebRequest += claimsHelper.ClientContext_ExecutingWebRequest;
                context.ExecuteQuery();
                return context;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Login to SharePoint using credentials and return a client context object
        /// </summary>
        /// <param name="updateProcessMessage"></param>
        /// <param name="sharePointAddress">Address of SharePoint site</param>
        /// <param name="sharePointUser">SharePoint user login name</param>
        /// <param name="sharePointPassword">SharePoint users password</param>
        /// <returns>Client context object</returns>
        public static ClientContext LoginToSharePoint(bool updateProcessMessage, string sharePointAddress, string sharePointUser, string sharePointPassword)
        {
            try
            {
                // Check for valid values, and if they are invalid quit.
                string escapedUrl = Uri.EscapeUriString(sharePointAddress);
                if (!Uri.IsWellFormedUriString(escapedUrl, UriKind.Absolute) || sharePointUser == string.Empty || sharePointPassword == string.Empty)
                {
                    return null;
                }

                // Create the helper class for O365 claims.
                MsOnlineClaimsHelper claimHelper = new MsOnlineClaimsHelper(escapedUrl, sharePointUser, sharePointPassword);
                return GetClientContextObjectLight(sharePointAddress, claimHelper);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Get a large file from SharePoint
        /// </summary>
        /// <param name="serverRelativeUrl">Url of file (including url to SharePoint site)</param>
        /// <param name="localCookieContainer">Local cookie container</param>
        /// <param name="localContext">Local client context</param>
        /// <param name="accessToken">Access token for OAuth</param>
        /// <returns>Large file memory stream</returns>
        public static MemoryStream GetLargeFileFromSharePoint(string serverRelativeUrl, CookieContainer localCookieContainer, ClientContext localContext, string accessToken)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(serverRelativeUrl);

                request.KeepAlive = false;
                //  Use Http 1.0 for old servers (but we are unlikely to encounter that these days) 
                request.ProtocolVersion = HttpVersion.Version10;
                request.ServicePoint.ConnectionLimit = 1;
                request.Headers.Add("UserAgent", "Pentia; MSI");
                //  Add cookies
                if (localCookieContainer != null)
                    request.CookieContainer = localCookieContainer;
                //  Add access_token
                if (!String.IsNullOrEmpty(accessToken))
                    request.Headers.Add("Authorization", "Bearer " + accessToken);

                request.Timeout = -1;

                using (var response = request.GetResponse())
                {
                    using (var stream = response.GetResponseStream())
                    {
                        var memoryStream = new MemoryStream();

                        // Read the response into a Memory Stream object.
                        var buffer = new byte[16 * 1024];
                        int read;

                        while (stream != null && (read = stream.Read(buffer, 0, buffer.Length)) > 0)
                            memoryStream.Write(buffer, 0, read);

                        memoryStream.Position = 0;

                        // Return the Memory Stream.
                        return memoryStream;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Convert a stream in to a string
        /// </summary>
        /// <param name="stream">Stream object</param>
        /// <returns>String containing stream content</returns>
        public static string StreamToString(Stream stream)
        {
            var reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }

        /// <summary>
        /// Convert a string in to a stream
        /// </summary>
        /// <param name="convert">String to convert into stream</param>
        /// <returns>Memorystream object</returns>
        public static Stream StringToStream(string convert)
        {
            byte[] bytes = UTF8Encoding.UTF8.GetBytes(convert);
            return new MemoryStream(bytes);
        }

        /// <summary>
        /// Gets a collection of folders from a specified folder
        /// </summary>
        /// <param name="clientContext">Client context</param>
        /// <param name="list">SharePoint list</param>
        /// <param name="folderPath">Specified folder path</param>
        /// <param name="recursive">False/True</param>
        /// <returns></returns>
        public static IEnumerable<ListItem> GetListFoldersFastWithRowLimit(ClientContext clientContext, List list, string folderPath, bool recursive)
        {
            try
            {
                var camlQuery = new CamlQuery();
                camlQuery.ViewXml = @"<View Scope='RecursiveAll'>  
                    <Query> 
                        <Where><Eq><FieldRef Name='FSObjType' /><Value Type='Integer'>1</Value></Eq></Where><OrderBy Override='TRUE'><FieldRef Name=""FileDirRef"" /><FieldRef Name=""FileLeafRef"" /></OrderBy> 
                    </Query> 
                    <ViewFields><FieldRef Name='FileLeafRef' /><FieldRef Name='Title' /><FieldRef Name='ID' /><FieldRef Name='FileRef' /></ViewFields> 
                </View>";

                if (!recursive)
                {
                    camlQuery.ViewXml = camlQuery.ViewXml.Replace(" Scope='RecursiveAll'", string.Empty);
                }

                camlQuery.FolderServerRelativeUrl = folderPath;

                var listItemCollection = list.GetItems(camlQuery);

                clientContext.Load(listItemCollection);
                clientContext.ExecuteQuery();

                return listItemCollection;
            }
            catch (Exception)
            {
                try
                {
                    var camlQuery = new CamlQuery();
                    camlQuery.ViewXml = @"<View Scope='RecursiveAll'>  
                            <Query> 
                                <Where><Eq><FieldRef Name='FSObjType' /><Value Type='Integer'>1</Value></Eq></Where><OrderBy Override='TRUE'><FieldRef Name=""FileDirRef"" /><FieldRef Name=""FileLeafRef"" /></OrderBy> 
                            </Query> 
                            <ViewFields><FieldRef Name='FileLeafRef' /><FieldRef Name='Title' /><FieldRef Name='ID' /><FieldRef Name='FileRef' /></ViewFields> 
                            <RowLimit Paged='TRUE'>5000</RowLimit> 
                        </View>";

                    if (!recursive)
                    {
                        camlQuery.ViewXml = camlQuery.ViewXml.Replace(" Scope='RecursiveAll'", string.Empty);
                    }

                    camlQuery.FolderServerRelativeUrl = folderPath;

                    var listItemCollection = list.GetItems(camlQuery);

                    clientContext.Load(listItemCollection);
                    clientContext.ExecuteQuery();

                    return listItemCollection;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
        }

        /// <summary>
        /// Converts a date string to a SharePoint date string (yyyy-mm-dd)
        /// </summary>
        /// <param name="strDt"></param>
        /// <returns></returns>
        public static string ToSPDate(string strDt)
        {
            if (strDt == string.Empty) return strDt;

            return Convert.ToDateTime(strDt).ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Converts a date string to a SharePoint datetime string (yyyy-MM-ddT12:mm:ssZ)
        /// </summary>
        /// <param name="strDt"></param>
        /// <returns></returns>
        public static string ToSPDateTime(string strDt)
        {
            if (strDt == string.Empty) return strDt;

            return Convert.ToDateTime(strDt).ToString("yyyy-MM-ddT12:mm:ssZ");
        }

        /// <summary>
        /// Gets the Australian date format
        /// </summary>
        /// <param name="dt">Date</param>
        /// <param name="separator">The separator</param>
        /// <returns></returns>
        public static string GetAUDateFormat(DateTime dt, string separator)
        {
            var year = dt.Year;
            var month = dt.Month.ToString().PadLeft(2, '0');
            var day = dt.Day.ToString().PadLeft(2, '0');
            return string.Format("{0}{1}{2}{3}{4}", day, separator, month, separator, year);
        }
    }
}
