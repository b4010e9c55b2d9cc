// Stand-in for the SharePoint client library (CSOM): the folder on this machine that stands in for
// the SharePoint server. Written for this project from what its code calls; not the vendor's code.
//
// The site of https://host/path is the folder <root>/host/path, <root> being the environment
// variable SHAREPOINT_STANDIN_ROOT (default: SharePointStandIn under the temp folder). The site's
// folders and files are directories and files. <site>/_lists/<Title>.xml holds one list:
//   <List Title="Clients" Id="guid" BaseType="GenericList" Hidden="FALSE">
//     <Fields><Field Type="Text" Name="ClientName" DisplayName="Client Name" /></Fields>
//     <Items NextId="2"><Item ID="1"><Value Name="ClientName">Acme</Value></Item></Items>
//   </List>
// A document library (BaseType="DocumentLibrary") has its root folder at <site>/<Title>; its items
// are its files and folders, kept as <Item ID=".." FileRef="server-relative url"
// CheckedOutBy="user"> with their column values. <site>/_site.xml keeps the activated features.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.SharePoint.Client
{
    internal class StandInSite
    {
        // One lock for every read and write of the stand-in's folder
        internal static readonly object Lock = new object();
        internal readonly string HostDir;
        internal readonly string WebUrl;

        internal StandInSite(string url)
        {
            var uri = new Uri(url);
            var root = Environment.GetEnvironmentVariable("SHAREPOINT_STANDIN_ROOT");
            if (string.IsNullOrEmpty(root)) root = Path.Combine(Path.GetTempPath(), "SharePointStandIn");
            HostDir = Path.Combine(root, uri.Host);
            WebUrl = Normalize(uri.LocalPath);
        }

        internal string Dir => LocalPath(WebUrl);
        internal string ListsDir => Path.Combine(Dir, "_lists");

        internal static string Normalize(string url) =>
            "/" + string.Join("/", url.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));

        // SharePoint urls ignore case: a part of the url missing as written is matched without case
        internal string LocalPath(string url)
        {
            var path = HostDir;
            foreach (var part in url.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var next = Path.Combine(path, part);
                if (!Directory.Exists(next) && !System.IO.File.Exists(next) && Directory.Exists(path))
                    next = Directory.EnumerateFileSystemEntries(path).FirstOrDefault(e =>
                        string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase)) ?? next;
                path = next;
            }
            return path;
        }

        internal string UrlOf(string localPath) =>
            Normalize(localPath.Substring(HostDir.Length).Replace(Path.DirectorySeparatorChar, '/'));

        internal string ListFile(string title) => ListFiles().FirstOrDefault(f =>
            string.Equals(Path.GetFileNameWithoutExtension(f), title, StringComparison.OrdinalIgnoreCase));

        internal IEnumerable<string> ListFiles() =>
            Directory.Exists(ListsDir) ? Directory.GetFiles(ListsDir, "*.xml").OrderBy(f => f) : Enumerable.Empty<string>();

        internal static bool IsTrue(XElement element, string attribute) =>
            string.Equals((string)element.Attribute(attribute), "TRUE", StringComparison.OrdinalIgnoreCase);

        internal static bool IsLibrary(XDocument list) => (string)list.Root.Attribute("BaseType") == "DocumentLibrary";

        // The list file of the document library holding the url, or null
        internal string LibraryFileOf(string url)
        {
            var webPrefix = WebUrl == "/" ? "/" : WebUrl + "/";
            var rel = Normalize(url);
            if (!rel.StartsWith(webPrefix, StringComparison.OrdinalIgnoreCase)) return null;
            var file = ListFile(rel.Substring(webPrefix.Length).Split('/')[0]);
            return file != null && IsLibrary(XDocument.Load(file)) ? file : null;
        }

        internal static XElement Items(XDocument list)
        {
            var items = list.Root.Element("Items");
            if (items == null) list.Root.Add(items = new XElement("Items"));
            return items;
        }

        internal static XElement NewItem(XElement items, params object[] content)
        {
            var id = (int?)items.Attribute("NextId") ??
                     items.Elements("Item").Select(i => (int)i.Attribute("ID")).DefaultIfEmpty(0).Max() + 1;
            items.SetAttributeValue("NextId", id + 1);
            var item = new XElement("Item", new XAttribute("ID", id), content);
            items.Add(item);
            return item;
        }

        // The item of a library's file or folder; one is made, with a new ID, the first time it is asked for
        internal static XElement LibraryItem(XDocument list, string fileRef)
        {
            var items = Items(list);
            return items.Elements("Item").FirstOrDefault(i =>
                       string.Equals((string)i.Attribute("FileRef"), fileRef, StringComparison.OrdinalIgnoreCase))
                   ?? NewItem(items, new XAttribute("FileRef", fileRef));
        }

        internal static IEnumerable<string> FieldNames(XDocument list) =>
            list.Root.Element("Fields")?.Elements("Field").Select(f => (string)f.Attribute("Name")) ?? Enumerable.Empty<string>();

        internal static object ReadValue(XElement value)
        {
            switch ((string)value.Attribute("Type"))
            {
                case "Integer": return int.Parse(value.Value, CultureInfo.InvariantCulture);
                case "DateTime": return XmlConvert.ToDateTime(value.Value, XmlDateTimeSerializationMode.RoundtripKind);
                case "URL": return new FieldUrlValue { Url = (string)value.Attribute("Url"), Description = (string)value.Attribute("Description") };
                case "Lookup": return new FieldLookupValue { LookupId = (int)value.Attribute("LookupId"), LookupValue = (string)value.Attribute("LookupValue") };
                default: return value.Value;
            }
        }

        internal static void WriteValue(XElement item, string name, object value)
        {
            item.Elements("Value").Where(v => (string)v.Attribute("Name") == name).Remove();
            if (value == null) return;
            var e = new XElement("Value", new XAttribute("Name", name));
            if (value is FieldUrlValue url) e.Add(new XAttribute("Type", "URL"), new XAttribute("Url", url.Url ?? ""), new XAttribute("Description", url.Description ?? ""));
            else if (value is FieldLookupValue lookup) e.Add(new XAttribute("Type", "Lookup"), new XAttribute("LookupId", lookup.LookupId), new XAttribute("LookupValue", lookup.LookupValue ?? ""));
            else if (value is DateTime date) e.Add(new XAttribute("Type", "DateTime"), XmlConvert.ToString(date, XmlDateTimeSerializationMode.RoundtripKind));
            else if (value is int) e.Add(new XAttribute("Type", "Integer"), value);
            else e.Add(Convert.ToString(value, CultureInfo.InvariantCulture));
            item.Add(e);
        }

        // Writes a file as an upload does: its folder must exist, and the new or replaced file stays
        // checked out to the uploader until it is checked in
        internal void WriteFile(string url, Stream content, bool overwrite, string user)
        {
            var local = LocalPath(url);
            if (!Directory.Exists(Path.GetDirectoryName(local))) throw new ServerException("Folder not found: " + url);
            if (System.IO.File.Exists(local) && !overwrite) throw new ServerException("The file already exists: " + url);
            using (var stream = System.IO.File.Create(local)) content.CopyTo(stream);
            var library = LibraryFileOf(url);
            if (library == null) return;
            var list = XDocument.Load(library);
            LibraryItem(list, UrlOf(local)).SetAttributeValue("CheckedOutBy", user);
            list.Save(library);
        }
    }
}
