// Stand-in for the SharePoint client library (CSOM): lists, list items, fields and the CAML that
// this project sends, over the folder that stands in for the server (see StandInSite.cs). Written
// for this project from what its code calls; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.SharePoint.Client
{
    /// <summary>
    /// Lists are read again from their XML file on each Refresh or query. Changes to list items and
    /// library entries are written only through ListItem.Update at the next ExecuteQuery. Unlike
    /// the real library, CAML here understands only And, Eq, BeginsWith and Contains inside Where,
    /// and any other operator throws ServerException. It compares values as text, whatever the
    /// Value Type says. It returns every field of an item rather than only the ViewFields, and it
    /// offers no paging past RowLimit.
    /// </summary>
    public enum BaseType
    {
        GenericList,
        DocumentLibrary
    }

    /// <summary>
    /// GenericList is 0 and DocumentLibrary is 1 here, unlike the real 100 and 101.
    /// ListCollection.Add therefore makes a library only when TemplateType is 1, so a caller that
    /// passes 101 gets a generic list.
    /// </summary>
    public enum ListTemplateType
    {
        GenericList,
        DocumentLibrary
    }

    /// <summary>
    /// This enum has only a few kinds, numbered from 0 in a different order from the real enum,
    /// where Text is 2, DateTime 4, Choice 6, Boolean 8 and Number 9.
    /// </summary>
    public enum FieldType
    {
        Invalid,
        Text,
        Choice,
        DateTime,
        Boolean,
        Number
    }

    public class ListCreationInformation
    {
        public string Title { get; set; }
        public int TemplateType { get; set; }
    }

    public class ListItemCreationInformation
    {
    }

    public class CamlQuery
    {
        public string ViewXml { get; set; }
        public string FolderServerRelativeUrl { get; set; }
    }

    public class FieldLookupValue
    {
        public int LookupId { get; set; }
        public string LookupValue { get; set; }
    }

    public class FieldUrlValue
    {
        public string Url { get; set; }
        public string Description { get; set; }
    }

    public class ListCollection : ClientObjectCollection<List>
    {
        internal ListCollection(ClientContext context) : base(context)
        {
        }

        internal override IEnumerable<List> Fetch()
        {
            Context.Web.Refresh();
            return Context.StandIn.ListFiles().Select(f =>
            {
                var list = new List(Context, Path.GetFileNameWithoutExtension(f));
                list.Refresh();
                return list;
            }).ToList();
        }

        public List GetByTitle(string title) => new List(Context, title);

        public List Add(ListCreationInformation parameters)
        {
            var list = new List(Context, parameters.Title);
            Context.Queue(() =>
            {
                Context.Web.Refresh();
                if (Context.StandIn.ListFile(parameters.Title) != null)
                    throw new ServerException("A list titled '" + parameters.Title + "' already exists.");
                var library = parameters.TemplateType == (int)ListTemplateType.DocumentLibrary;
                Directory.CreateDirectory(Context.StandIn.ListsDir);
                new XDocument(new XElement("List", new XAttribute("Title", parameters.Title), new XAttribute("Id", Guid.NewGuid()),
                        new XAttribute("BaseType", library ? "DocumentLibrary" : "GenericList"), new XAttribute("Hidden", "FALSE"),
                        new XElement("Fields"), new XElement("Items")))
                    .Save(Path.Combine(Context.StandIn.ListsDir, parameters.Title + ".xml"));
                if (library) Directory.CreateDirectory(Path.Combine(Context.StandIn.Dir, parameters.Title));
                list.Refresh();
            });
            return list;
        }
    }

    public class List : ClientObject
    {
        private Folder _rootFolder;
        private FieldCollection _fields;

        internal List(ClientContext context, string title) : base(context)
        {
            Title = title;
        }

        public string Title { get; private set; }
        public Guid Id { get; private set; }
        public BaseType BaseType { get; private set; }
        public int ItemCount { get; private set; }
        public bool Hidden { get; private set; }
        public Folder RootFolder => _rootFolder ?? (_rootFolder = new Folder(Context, Context.StandIn.WebUrl + "/" + Title));
        public FieldCollection Fields => _fields ?? (_fields = new FieldCollection(Context, this));

        public ListItemCollection GetItems(CamlQuery query) => new ListItemCollection(Context, this, query);

        public ListItem AddItem(ListItemCreationInformation parameters) => new ListItem(Context, this, null);

        internal string ListFilePath => Context.StandIn.ListFile(Title) ??
            throw new ServerException("List '" + Title + "' does not exist at site with URL '" + Context.Web.Url + "'.");

        internal XDocument Read() => XDocument.Load(ListFilePath);

        internal override void Refresh()
        {
            var list = Read();
            Title = (string)list.Root.Attribute("Title");
            Id = (Guid)list.Root.Attribute("Id");
            BaseType = StandInSite.IsLibrary(list) ? BaseType.DocumentLibrary : BaseType.GenericList;
            Hidden = StandInSite.IsTrue(list.Root, "Hidden");
            ItemCount = BaseType == BaseType.DocumentLibrary
                ? Directory.EnumerateFileSystemEntries(Context.StandIn.LocalPath(RootFolder.ServerRelativeUrl), "*", SearchOption.AllDirectories).Count()
                : StandInSite.Items(list).Elements("Item").Count();
        }

        // The items a CAML view selects: Where (And, Eq, BeginsWith, Contains), OrderBy, RowLimit;
        // in a library, the files and folders of FolderServerRelativeUrl (or of the root folder),
        // and of all folders below it with Scope='RecursiveAll'
        internal List<ListItem> Query(CamlQuery query)
        {
            var list = Read();
            var view = XElement.Parse(string.IsNullOrEmpty(query.ViewXml) ? "<View />" : query.ViewXml);
            IEnumerable<ListItem> items;
            if (StandInSite.IsLibrary(list))
            {
                var folderUrl = string.IsNullOrEmpty(query.FolderServerRelativeUrl) ? RootFolder.ServerRelativeUrl : query.FolderServerRelativeUrl;
                var dir = Context.StandIn.LocalPath(folderUrl);
                if (!Directory.Exists(dir)) throw new ServerException("Folder not found: " + folderUrl);
                var scope = (string)view.Attribute("Scope") == "RecursiveAll" ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
                items = Directory.EnumerateFileSystemEntries(dir, "*", scope).OrderBy(e => e, StringComparer.Ordinal)
                    .Select(e => new ListItem(Context, null, Context.StandIn.UrlOf(e)) { FieldValues = ListItem.LibraryValues(Context.StandIn, list, e) })
                    .ToList();
                list.Save(ListFilePath);
            }
            else
            {
                items = StandInSite.Items(list).Elements("Item")
                    .Select(i => new ListItem(Context, this, null) { FieldValues = ListItem.GenericValues(list, i) }).ToList();
            }

            var where = view.Element("Query")?.Element("Where")?.Elements().FirstOrDefault();
            if (where != null) items = items.Where(i => Matches(where, i));
            IOrderedEnumerable<ListItem> sorted = null;
            foreach (var fieldRef in view.Element("Query")?.Element("OrderBy")?.Elements("FieldRef") ?? Enumerable.Empty<XElement>())
            {
                var name = (string)fieldRef.Attribute("Name");
                var descending = string.Equals((string)fieldRef.Attribute("Ascending"), "FALSE", StringComparison.OrdinalIgnoreCase);
                Func<ListItem, object> key = i => i[name];
                sorted = sorted == null
                    ? (descending ? items.OrderByDescending(key, ValueComparer.Instance) : items.OrderBy(key, ValueComparer.Instance))
                    : (descending ? sorted.ThenByDescending(key, ValueComparer.Instance) : sorted.ThenBy(key, ValueComparer.Instance));
            }
            if (sorted != null) items = sorted;
            var rowLimit = (int?)view.Element("RowLimit");
            return (rowLimit == null ? items : items.Take(rowLimit.Value)).ToList();
        }

        private static bool Matches(XElement condition, ListItem item)
        {
            var op = condition.Name.LocalName;
            if (op == "And") return condition.Elements().All(c => Matches(c, item));
            var have = Convert.ToString(item[(string)condition.Element("FieldRef")?.Attribute("Name")], CultureInfo.InvariantCulture) ?? "";
            var want = (string)condition.Element("Value") ?? "";
            switch (op)
            {
                case "Eq": return string.Equals(have, want, StringComparison.OrdinalIgnoreCase);
                case "BeginsWith": return have.StartsWith(want, StringComparison.OrdinalIgnoreCase);
                case "Contains": return have.IndexOf(want, StringComparison.OrdinalIgnoreCase) >= 0;
                default: throw new ServerException("CAML <" + op + "> is not supported by the SharePoint stand-in.");
            }
        }

        private class ValueComparer : IComparer<object>
        {
            internal static readonly ValueComparer Instance = new ValueComparer();

            public int Compare(object x, object y) =>
                x is IComparable comparable && y != null && x.GetType() == y.GetType()
                    ? comparable.CompareTo(y)
                    : string.Compare(Convert.ToString(x, CultureInfo.InvariantCulture), Convert.ToString(y, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
        }
    }

    public class ListItemCollection : ClientObjectCollection<ListItem>
    {
        private readonly List _list;
        private readonly CamlQuery _query;

        internal ListItemCollection(ClientContext context, List list, CamlQuery query) : base(context)
        {
            _list = list;
            _query = query;
        }

        public ListItem this[int index] => Items[index];

        internal override IEnumerable<ListItem> Fetch() => _list.Query(_query);
    }

    // An item of a list, or the item of a library's file or folder (fileRef); its values are set
    // here and written by Update at the next ExecuteQuery
    public class ListItem : ClientObject
    {
        private static readonly string[] BuiltInColumns = { "Title", "Created", "Modified", "ContentTypeId" };
        private readonly List _list;
        private readonly string _fileRef;
        private readonly HashSet<string> _changed = new HashSet<string>();

        internal ListItem(ClientContext context, List list, string fileRef) : base(context)
        {
            _list = list;
            _fileRef = fileRef;
        }

        public Dictionary<string, object> FieldValues { get; internal set; } = new Dictionary<string, object>();

        public object this[string fieldName]
        {
            // A field that was never loaded or set gives null here, while the real ListItem throws
            // PropertyOrFieldNotInitializedException.
            get => FieldValues.TryGetValue(fieldName, out var value) ? value : null;
            set
            {
                FieldValues[fieldName] = value;
                _changed.Add(fieldName);
            }
        }

        /// <summary>
        /// An item not yet saved has no ID, so Convert.ToInt32(null) gives 0 here instead of an
        /// exception.
        /// </summary>
        public int Id => Convert.ToInt32(this["ID"]);

        public ContentType ContentType => new ContentType(Context, this);

        public void Update()
        {
            var changes = _changed.ToDictionary(n => n, n => FieldValues[n]);
            _changed.Clear();
            Context.Queue(() => Save(changes));
        }

        internal override void Refresh()
        {
            if (_list != null)
            {
                var list = _list.Read();
                FieldValues = GenericValues(list, Find(list));
                return;
            }
            var library = LibraryFile();
            var doc = XDocument.Load(library);
            FieldValues = LibraryValues(Context.StandIn, doc, ExistingPath());
            doc.Save(library);
        }

        private void Save(Dictionary<string, object> changes)
        {
            var file = _list != null ? _list.ListFilePath : LibraryFile();
            var list = XDocument.Load(file);
            var unknown = changes.Keys.FirstOrDefault(n => !BuiltInColumns.Contains(n) && !StandInSite.FieldNames(list).Contains(n));
            if (unknown != null)
                throw new ServerException("Column '" + unknown + "' does not exist in list '" + (string)list.Root.Attribute("Title") + "'.");
            XElement item;
            if (_list == null)
            {
                item = StandInSite.LibraryItem(list, Context.StandIn.UrlOf(ExistingPath()));
            }
            else
            {
                if (FieldValues.ContainsKey("ID"))
                {
                    item = Find(list);
                }
                else
                {
                    item = StandInSite.NewItem(StandInSite.Items(list));
                    FieldValues["ID"] = (int)item.Attribute("ID");
                    StandInSite.WriteValue(item, "Created", DateTime.UtcNow);
                }
                StandInSite.WriteValue(item, "Modified", DateTime.UtcNow);
            }
            foreach (var change in changes) StandInSite.WriteValue(item, change.Key, change.Value);
            list.Save(file);
        }

        private XElement Find(XDocument list) =>
            StandInSite.Items(list).Elements("Item").FirstOrDefault(i => (int)i.Attribute("ID") == Id) ??
            throw new ServerException("Item " + Id + " does not exist in list '" + (string)list.Root.Attribute("Title") + "'.");

        private string LibraryFile() => Context.StandIn.LibraryFileOf(_fileRef) ??
                                        throw new ServerException(_fileRef + " is not in a document library.");

        private string ExistingPath()
        {
            var local = Context.StandIn.LocalPath(_fileRef);
            if (!System.IO.File.Exists(local) && !Directory.Exists(local)) throw new ServerException("File Not Found: " + _fileRef);
            return local;
        }

        internal static Dictionary<string, object> GenericValues(XDocument list, XElement item)
        {
            var values = StandInSite.FieldNames(list).ToDictionary(n => n, n => (object)null);
            values["ID"] = (int)item.Attribute("ID");
            values["ContentTypeId"] = "0x01";
            foreach (var value in item.Elements("Value")) values[(string)value.Attribute("Name")] = StandInSite.ReadValue(value);
            return values;
        }

        internal static Dictionary<string, object> LibraryValues(StandInSite site, XDocument list, string local)
        {
            var url = site.UrlOf(local);
            var item = StandInSite.LibraryItem(list, url);
            var folder = Directory.Exists(local);
            var values = StandInSite.FieldNames(list).ToDictionary(n => n, n => (object)null);
            values["ID"] = (int)item.Attribute("ID");
            values["Title"] = null;
            values["FileLeafRef"] = Path.GetFileName(local);
            values["FileRef"] = url;
            values["FileDirRef"] = url.Substring(0, url.LastIndexOf('/'));
            values["FSObjType"] = folder ? 1 : 0;
            values["Created"] = folder ? Directory.GetCreationTimeUtc(local) : System.IO.File.GetCreationTimeUtc(local);
            values["Modified"] = folder ? Directory.GetLastWriteTimeUtc(local) : System.IO.File.GetLastWriteTimeUtc(local);
            values["ContentTypeId"] = folder ? "0x0120" : "0x0101";
            foreach (var value in item.Elements("Value")) values[(string)value.Attribute("Name")] = StandInSite.ReadValue(value);
            return values;
        }
    }

    public class ContentType : ClientObject
    {
        private readonly ListItem _item;

        internal ContentType(ClientContext context, ListItem item) : base(context)
        {
            _item = item;
        }

        /// <summary>
        /// This Id is a plain string here, while the real ContentType.Id is a ContentTypeId whose
        /// StringValue holds this text.
        /// </summary>
        public string Id => _item["ContentTypeId"] as string;
    }

    public class FieldCollection : ClientObjectCollection<Field>
    {
        private readonly List _list;

        internal FieldCollection(ClientContext context, List list) : base(context)
        {
            _list = list;
        }

        // A field added to a list has the list's id as its SourceID, unless its schema names one
        internal override IEnumerable<Field> Fetch()
        {
            var root = _list.Read().Root;
            return root.Element("Fields")?.Elements("Field").Select(f =>
            {
                if (f.Attribute("SourceID") == null) f.SetAttributeValue("SourceID", "{" + (string)root.Attribute("Id") + "}");
                return new Field(Context, f);
            }).ToList() ?? new List<Field>();
        }
    }

    // A field is its schema XML, kept in the list file
    public class Field : ClientObject
    {
        private readonly XElement _schema;

        internal Field(ClientContext context, XElement schema) : base(context)
        {
            _schema = schema;
        }

        public string SchemaXml => _schema.ToString(SaveOptions.DisableFormatting);
        public string InternalName => (string)_schema.Attribute("Name");
        public string Title => (string)_schema.Attribute("DisplayName") ?? InternalName;
        public string TypeAsString => (string)_schema.Attribute("Type");
        /// <summary>
        /// A type outside this short enum, such as Note or Lookup, gives Invalid here, where the
        /// real library reports the field's own kind.
        /// </summary>
        public FieldType FieldTypeKind => Enum.TryParse(TypeAsString, out FieldType kind) ? kind : FieldType.Invalid;
        public string DefaultValue => (string)_schema.Element("Default");
        public bool Hidden => StandInSite.IsTrue(_schema, "Hidden");
        public bool CanBeDeleted => !StandInSite.IsTrue(_schema, "Sealed") && !StandInSite.IsTrue(_schema, "FromBaseType");
    }
}
