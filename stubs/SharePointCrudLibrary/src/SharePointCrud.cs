// Stand-in for SharePointCrudLibrary (SharePointCrud): written from its callers in this project
// (SollaRo.SharePoint.Api's Utilities2015 and the Scanned Document Manager's windows), working
// through the SharePoint client library (here its stand-in); not the vendor's code. The "searches"
// walk the site's folders below the given url: a folder is found when its url starts with it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using Microsoft.SharePoint.Client;

namespace SharePointCrudLibrary
{
    public class SharePointCrud
    {
        public class SearchResultFolder
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public string Path { get; set; }
            public string RelativePath { get; set; }
            public string ParentPath { get; set; }
            public string ParentRelativePath { get; set; }
        }

        public class SizeDateKeyObject
        {
            public long Size { get; set; }
        }

        public SharePointCrud(ClientContext context)
        {
            Context = context;
            SharePointUrl = context?.Url;
        }

        public ClientContext Context { get; }
        public string SharePointUrl { get; set; }
        public bool IsAuthenticated { get; private set; }
        public string Message { get; private set; }

        // Signs in by reaching the site of the context
        public bool AuthenticateWithContext()
        {
            try
            {
                Context.Load(Context.Web, w => w.ServerRelativeUrl);
                Context.ExecuteQuery();
                IsAuthenticated = true;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                IsAuthenticated = false;
            }
            return IsAuthenticated;
        }

        #region Lists

        // null when the site has no list of that title
        public List GetListByName(string name)
        {
            var lists = Context.LoadQuery(Context.Web.Lists.Where(l => string.Equals(l.Title, name, StringComparison.OrdinalIgnoreCase)));
            Context.ExecuteQuery();
            return lists.FirstOrDefault();
        }

        // All items in one page, with the given fields
        public IEnumerable<ListItem> GetListItemsPaged(Guid listId, List<string> fields) =>
            GetListItems(listId, "<View><ViewFields>" + string.Concat(fields.Select(f => "<FieldRef Name='" + f + "' />")) + "</ViewFields></View>");

        public IEnumerable<ListItem> GetListItemsPagedAllFields(Guid listId) => GetListItems(listId, "<View />");

        public ListItemCollection GetListItems(Guid listId, string viewXml) =>
            GetItems(ListById(listId), new CamlQuery { ViewXml = viewXml });

        public ListItem GetListItem(Guid listId, int id) =>
            GetListItems(listId, "<View><Query><Where><Eq><FieldRef Name='ID' /><Value Type='Integer'>" + id + "</Value></Eq></Where></Query></View>").First();

        public ListItem UpdateListItem(Guid listId, int id, ListItem item, string[] fieldsToUpdate)
        {
            var target = GetListItem(listId, id);
            foreach (var field in fieldsToUpdate) target[field] = item[field];
            target.Update();
            Context.ExecuteQuery();
            return GetListItem(listId, id);
        }

        // item: made by the list's AddItem, with its values set
        public ListItem CreateListItem(Guid listId, ListItem item)
        {
            item.Update();
            Context.ExecuteQuery();
            return GetListItem(listId, item.Id);
        }

        private List ListById(Guid listId)
        {
            var lists = Context.LoadQuery(Context.Web.Lists.Where(l => l.Id == listId));
            Context.ExecuteQuery();
            return lists.First();
        }

        private ListItemCollection GetItems(List list, CamlQuery query)
        {
            var items = list.GetItems(query);
            Context.Load(items);
            Context.ExecuteQuery();
            return items;
        }

        #endregion

        #region Search

        // The folders whose url starts with the given one (the folder itself included), below its
        // parent folder; null when that cannot be read
        public List<SearchResultFolder> GetFolderPathsWithSearch(string url)
        {
            try
            {
                var prefix = ServerRelative(url).TrimEnd('/', '.');
                var results = new List<SearchResultFolder>();
                var parent = Context.Web.GetFolderByServerRelativeUrl(prefix.Substring(0, prefix.LastIndexOf('/')));
                Context.Load(parent);
                Context.ExecuteQuery();
                AddFolders(parent, prefix, Authority(url), results);
                return results;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                return null;
            }
        }

        private void AddFolders(Folder parent, string prefix, string authority, List<SearchResultFolder> results)
        {
            var folders = parent.Folders;
            Context.Load(folders);
            Context.ExecuteQuery();
            var found = folders.ToList().Where(f => f.ServerRelativeUrl.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)).ToList();
            foreach (var folder in found) Context.Load(folder.ListItemAllFields);
            Context.ExecuteQuery();
            foreach (var folder in found)
            {
                results.Add(NewResult(folder.ListItemAllFields.Id, folder.Name, folder.ServerRelativeUrl, parent.ServerRelativeUrl, authority));
                AddFolders(folder, folder.ServerRelativeUrl, authority, results);
            }
        }

        // The same folders, from a query of the url's document library
        public List<SearchResultFolder> GetFolderPathsWithListQuery(string url)
        {
            var prefix = ServerRelative(url).TrimEnd('/', '.');
            var items = GetItems(LibraryOf(prefix), new CamlQuery
            {
                ViewXml = "<View Scope='RecursiveAll'><Query><Where><And><Eq><FieldRef Name='FSObjType' /><Value Type='Integer'>1</Value></Eq>" +
                          "<BeginsWith><FieldRef Name='FileRef' /><Value Type='Text'>" + SecurityElement.Escape(prefix) + "</Value></BeginsWith></And></Where></Query></View>",
                FolderServerRelativeUrl = prefix.Substring(0, prefix.LastIndexOf('/'))
            });
            return items.ToList().Select(i => NewResult(i.Id, (string)i["FileLeafRef"], (string)i["FileRef"], (string)i["FileDirRef"], Authority(url))).ToList();
        }

        // The files whose url starts with clientTrimmedName and whose name holds the filter, newest
        // first, from row startRow on; key: the file's url
        public List<KeyValuePair<string, SizeDateKeyObject>> GetFilePathsWithSearchMostRecent(string clientPath, string clientTrimmedName, int startRow, int limitResults, string searchFileNameFilter)
        {
            var prefix = ServerRelative(clientTrimmedName);
            var items = GetItems(LibraryOf(prefix), new CamlQuery
            {
                ViewXml = "<View Scope='RecursiveAll'><Query><Where><And><Eq><FieldRef Name='FSObjType' /><Value Type='Integer'>0</Value></Eq><And>" +
                          "<BeginsWith><FieldRef Name='FileRef' /><Value Type='Text'>" + SecurityElement.Escape(prefix) + "</Value></BeginsWith>" +
                          "<Contains><FieldRef Name='FileLeafRef' /><Value Type='Text'>" + SecurityElement.Escape(searchFileNameFilter ?? "") + "</Value></Contains></And></And></Where>" +
                          "<OrderBy><FieldRef Name='Modified' Ascending='FALSE' /></OrderBy></Query></View>"
            }).ToList().Skip(startRow).Take(limitResults).ToList();
            var files = items.Select(i => Context.Web.GetFileByServerRelativeUrl((string)i["FileRef"])).ToList();
            foreach (var file in files) Context.Load(file);
            Context.ExecuteQuery();
            return files.Select(f => new KeyValuePair<string, SizeDateKeyObject>(Authority(clientTrimmedName) + f.ServerRelativeUrl, new SizeDateKeyObject { Size = f.Length })).ToList();
        }

        private List LibraryOf(string serverRelativeUrl)
        {
            var web = Context.Web.ServerRelativeUrl.TrimEnd('/');
            return GetListByName(serverRelativeUrl.Substring(web.Length).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)[0]);
        }

        private static SearchResultFolder NewResult(int id, string name, string url, string parentUrl, string authority) => new SearchResultFolder
        {
            Id = id.ToString(),
            Name = name,
            Path = authority + url,
            RelativePath = url,
            ParentPath = authority + parentUrl,
            ParentRelativePath = parentUrl
        };

        #endregion

        #region Files and folders

        public bool FileExists(string url)
        {
            var file = GetFile(url);
            return file != null && file.Exists;
        }

        // null when missing
        public File GetFile(string url)
        {
            try
            {
                var file = Context.Web.GetFileByServerRelativeUrl(ServerRelative(url));
                Context.Load(file);
                Context.ExecuteQuery();
                return file;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                return null;
            }
        }

        // null when missing
        public Folder GetFolder(string url)
        {
            try
            {
                var folder = Context.Web.GetFolderByServerRelativeUrl(ServerRelative(url));
                Context.Load(folder);
                Context.ExecuteQuery();
                return folder;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                return null;
            }
        }

        public bool CheckOutFile(string url) => Run(() => Context.Web.GetFileByServerRelativeUrl(ServerRelative(url)).CheckOut());

        public bool CheckInFile(string url, string comment, CheckinType checkinType) =>
            Run(() => Context.Web.GetFileByServerRelativeUrl(ServerRelative(url)).CheckIn(comment, checkinType));

        // Writes the file's columns; false, with the reason in Message, when it cannot
        public bool UpdateFileColumns(string url, Dictionary<string, string> columns) => Run(() =>
        {
            var item = Context.Web.GetFileByServerRelativeUrl(ServerRelative(url)).ListItemAllFields;
            Context.Load(item);
            Context.ExecuteQuery();
            foreach (var column in columns) item[column.Key] = column.Value;
            item.Update();
        });

        private bool Run(Action request)
        {
            try
            {
                request();
                Context.ExecuteQuery();
                return true;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                return false;
            }
        }

        #endregion

        // Callers pass server-relative urls or full ones (https://host/path)
        private string ServerRelative(string url) =>
            url.StartsWith("/") ? url : url.Substring(Authority(url).Length);

        private string Authority(string url)
        {
            if (url.StartsWith("/")) url = SharePointUrl;
            var start = url.IndexOf("://", StringComparison.Ordinal) + 3;
            var end = url.IndexOf('/', start);
            return end < 0 ? url : url.Substring(0, end);
        }
    }
}
