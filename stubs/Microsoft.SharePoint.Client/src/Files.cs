// Stand-in for the SharePoint client library (CSOM): folders and files, which are directories and
// files of the folder that stands in for the server (see StandInSite.cs), with their check-out
// state kept in their library's list file. Written for this project from what its code calls; not
// the vendor's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.SharePoint.Client
{
    /// <summary>
    /// Folder and file calls queue their work, and each Refresh reads the object's disk path again,
    /// so a missing path gives ServerException at ExecuteQuery. Unlike the real library, this
    /// CheckinType has no MinorCheckIn, so MajorCheckIn is 0 and OverwriteCheckIn is 1, where the
    /// real enum numbers them 1 and 2. CheckIn ignores both its comment and its check-in type,
    /// where the real library records the comment and uses the type to choose the version.
    /// </summary>
    public enum CheckinType
    {
        MajorCheckIn,
        OverwriteCheckIn
    }

    /// <summary>
    /// There is no Offline value here. None is 0 and Online is 1, where the real enum has Online 0,
    /// Offline 1 and None 2.
    /// </summary>
    public enum CheckOutType
    {
        None,
        Online
    }

    public class FileCreationInformation
    {
        public byte[] Content { get; set; }
        public Stream ContentStream { get; set; }
        public string Url { get; set; }
        public bool Overwrite { get; set; }
    }

    // A name taken as it is: % and # are part of it, not escapes
    public class ResourcePath
    {
        public string DecodedUrl { get; private set; }

        public static ResourcePath FromDecodedUrl(string decodedUrl) => new ResourcePath { DecodedUrl = decodedUrl };
    }

    public class Folder : ClientObject
    {
        private FileCollection _files;
        private FolderCollection _folders;
        private ListItem _item;

        internal Folder(ClientContext context, string serverRelativeUrl) : base(context)
        {
            ServerRelativeUrl = StandInSite.Normalize(serverRelativeUrl);
        }

        public string Name => ServerRelativeUrl.Substring(ServerRelativeUrl.LastIndexOf('/') + 1);
        public string ServerRelativeUrl { get; private set; }
        public FileCollection Files => _files ?? (_files = new FileCollection(Context, ServerRelativeUrl));
        public FolderCollection Folders => _folders ?? (_folders = new FolderCollection(Context, ServerRelativeUrl));
        public ListItem ListItemAllFields => _item ?? (_item = new ListItem(Context, null, ServerRelativeUrl));

        internal override void Refresh()
        {
            var local = Context.StandIn.LocalPath(ServerRelativeUrl);
            if (!Directory.Exists(local)) throw new ServerException("File Not Found: " + ServerRelativeUrl);
            ServerRelativeUrl = Context.StandIn.UrlOf(local);
        }
    }

    public class FolderCollection : ClientObjectCollection<Folder>
    {
        private readonly string _parentUrl;

        internal FolderCollection(ClientContext context, string parentUrl) : base(context)
        {
            _parentUrl = parentUrl;
        }

        internal override IEnumerable<Folder> Fetch()
        {
            var dir = Context.StandIn.LocalPath(_parentUrl);
            if (!Directory.Exists(dir)) throw new ServerException("File Not Found: " + _parentUrl);
            return Directory.GetDirectories(dir).Where(d => Path.GetFileName(d) != "_lists").OrderBy(d => d, StringComparer.Ordinal)
                .Select(d => new Folder(Context, Context.StandIn.UrlOf(d))).ToList();
        }

        // url: a name in this folder, or a server-relative url; adding a folder that exists gives it back
        public Folder Add(string url)
        {
            var folder = new Folder(Context, url.StartsWith("/") ? url : _parentUrl + "/" + url);
            Context.Queue(() =>
            {
                var local = Context.StandIn.LocalPath(folder.ServerRelativeUrl);
                if (!Directory.Exists(Path.GetDirectoryName(local))) throw new ServerException("File Not Found: " + _parentUrl);
                Directory.CreateDirectory(local);
                folder.Refresh();
            });
            return folder;
        }

        public Folder AddUsingPath(ResourcePath path) => Add(path.DecodedUrl);
    }

    public class File : ClientObject
    {
        private ListItem _item;

        internal File(ClientContext context, string serverRelativeUrl) : base(context)
        {
            ServerRelativeUrl = StandInSite.Normalize(serverRelativeUrl);
        }

        public string Name => ServerRelativeUrl.Substring(ServerRelativeUrl.LastIndexOf('/') + 1);
        public string ServerRelativeUrl { get; private set; }
        public bool Exists { get; private set; }
        public long Length { get; private set; }
        public DateTime TimeCreated { get; private set; }
        public DateTime TimeLastModified { get; private set; }
        public CheckOutType CheckOutType { get; private set; }
        public User CheckedOutByUser { get; private set; }
        public ListItem ListItemAllFields => _item ?? (_item = new ListItem(Context, null, ServerRelativeUrl));

        internal override void Refresh()
        {
            var local = Context.StandIn.LocalPath(ServerRelativeUrl);
            if (!System.IO.File.Exists(local)) throw new ServerException("File Not Found: " + ServerRelativeUrl);
            ServerRelativeUrl = Context.StandIn.UrlOf(local);
            Exists = true;
            Length = new FileInfo(local).Length;
            TimeCreated = System.IO.File.GetCreationTimeUtc(local);
            TimeLastModified = System.IO.File.GetLastWriteTimeUtc(local);
            var checkedOutBy = CheckedOutBy();
            CheckOutType = checkedOutBy == null ? CheckOutType.None : CheckOutType.Online;
            CheckedOutByUser = checkedOutBy == null ? null : new User(Context);
        }

        public void CheckOut() => Context.Queue(() =>
        {
            Refresh();
            var checkedOutBy = CheckedOutBy();
            if (checkedOutBy != null && checkedOutBy != Context.UserName)
                throw new ServerException("The file " + ServerRelativeUrl + " is checked out for editing by " + checkedOutBy + ".");
            SetCheckedOutBy(Context.UserName);
        });

        public void CheckIn(string comment, CheckinType checkInType) => Context.Queue(() =>
        {
            Refresh();
            if (CheckedOutBy() == null) throw new ServerException("The file " + ServerRelativeUrl + " is not checked out.");
            SetCheckedOutBy(null);
        });

        public void CopyTo(string strNewUrl, bool bOverWrite) => Context.Queue(() =>
        {
            Refresh();
            using (var content = System.IO.File.OpenRead(Context.StandIn.LocalPath(ServerRelativeUrl)))
                Context.StandIn.WriteFile(strNewUrl, content, bOverWrite, Context.UserName);
        });

        public void DeleteObject() => Context.Queue(() =>
        {
            Refresh();
            System.IO.File.Delete(Context.StandIn.LocalPath(ServerRelativeUrl));
            var library = Context.StandIn.LibraryFileOf(ServerRelativeUrl);
            if (library == null) return;
            var list = XDocument.Load(library);
            StandInSite.Items(list).Elements("Item")
                .Where(i => string.Equals((string)i.Attribute("FileRef"), ServerRelativeUrl, StringComparison.OrdinalIgnoreCase)).Remove();
            list.Save(library);
        });

        // Uploads at once, outside the batch of ExecuteQuery
        public static void SaveBinaryDirect(ClientContext context, string serverRelativeUrl, Stream stream, bool overwriteIfExists)
        {
            lock (StandInSite.Lock)
                context.StandIn.WriteFile(serverRelativeUrl, stream, overwriteIfExists, context.UserName);
        }

        private string CheckedOutBy()
        {
            var library = Context.StandIn.LibraryFileOf(ServerRelativeUrl);
            return library == null ? null : (string)StandInSite.LibraryItem(XDocument.Load(library), ServerRelativeUrl).Attribute("CheckedOutBy");
        }

        private void SetCheckedOutBy(string user)
        {
            var library = Context.StandIn.LibraryFileOf(ServerRelativeUrl) ??
                          throw new ServerException(ServerRelativeUrl + " is not in a document library.");
            var list = XDocument.Load(library);
            StandInSite.LibraryItem(list, ServerRelativeUrl).SetAttributeValue("CheckedOutBy", user);
            list.Save(library);
        }
    }

    public class FileCollection : ClientObjectCollection<File>
    {
        private readonly string _folderUrl;

        internal FileCollection(ClientContext context, string folderUrl) : base(context)
        {
            _folderUrl = folderUrl;
        }

        internal override IEnumerable<File> Fetch()
        {
            var dir = Context.StandIn.LocalPath(_folderUrl);
            if (!Directory.Exists(dir)) throw new ServerException("File Not Found: " + _folderUrl);
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(f =>
            {
                var file = new File(Context, Context.StandIn.UrlOf(f));
                file.Refresh();
                return file;
            }).ToList();
        }

        // Url: a name in this folder, or a server-relative url
        public File Add(FileCreationInformation parameters)
        {
            var file = new File(Context, parameters.Url.StartsWith("/") ? parameters.Url : _folderUrl + "/" + parameters.Url);
            Context.Queue(() =>
            {
                var content = parameters.Content != null ? new MemoryStream(parameters.Content) : parameters.ContentStream;
                Context.StandIn.WriteFile(file.ServerRelativeUrl, content, parameters.Overwrite, Context.UserName);
                file.Refresh();
            });
            return file;
        }
    }
}
