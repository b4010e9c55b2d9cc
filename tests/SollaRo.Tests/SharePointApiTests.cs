/*
 * Tests the SharePoint helpers in Utilities, Utilities2013, Utilities2015 and SharePointCrud
 * against a site kept as folders and XML list files under a temporary root. StandInRoot is created
 * once per test class by the class fixture. It creates the root path, publishes it in the
 * SHAREPOINT_STANDIN_ROOT environment variable and deletes the whole tree on dispose. Each test's
 * constructor takes a fresh site from NewSite and writes the list files before opening its
 * ClientContext, so every list exists before the first call. Assertions then check results both
 * through the API and on disk, such as a created folder showing up as a directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.SharePoint.Client;
using SharePointCrudLibrary;
using SollaRo.SharePoint.Api;
using Xunit;
using static SollaRo.Tests.StandInRoot;

namespace SollaRo.Tests
{
    // A temporary stand-in root for the class; each test gets its own site (host) in it
    public class StandInRoot : IDisposable
    {
        /// <summary>
        /// A GUID in "N" format gives 32 hex digits with no dashes, so each fixture gets its own
        /// folder under the temp path. The field's name hides System.IO.Path, which is why the
        /// class spells the full type name out.
        /// </summary>
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "spstandin-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The variable is process-wide and is set before any test constructor opens a
        /// ClientContext.
        /// </summary>
        public StandInRoot() => Environment.SetEnvironmentVariable("SHAREPOINT_STANDIN_ROOT", Path);

        /// <summary>
        /// The recursive delete removes every site NewSite made and the "-local" folders beside
        /// them.
        /// </summary>
        public void Dispose() => Directory.Delete(Path, true);

        // A new site in the root, with a Documents library holding Documents/Clients: its URL and its folder
        public (string Url, string Dir) NewSite()
        {
            // This gives a host such as "t" plus 8 hex digits plus ".sharepoint.com". xUnit builds
            // a new test class instance for each test, so each test gets its own host.
            var host = "t" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".sharepoint.com";
            var dir = System.IO.Path.Combine(Path, host, "sites", "docs");
            // CreateDirectory also makes the intermediate Documents folder, so the library root
            // exists for files written straight into it.
            Directory.CreateDirectory(System.IO.Path.Combine(dir, "Documents", "Clients"));
            return ("https://" + host + "/sites/docs", dir);
        }

        /// <summary>
        /// CreateDirectory returns the _lists folder whether or not it already exists. Each list is
        /// written to "&lt;title&gt;.xml" with a new GUID as its Id, so writing the same title
        /// again replaces the list.
        /// </summary>
        public static void WriteList(string site, string title, string baseType, string fields, string items = "") =>
            System.IO.File.WriteAllText(System.IO.Path.Combine(Directory.CreateDirectory(System.IO.Path.Combine(site, "_lists")).FullName, title + ".xml"),
                $"<List Title='{title}' Id='{Guid.NewGuid()}' BaseType='{baseType}'><Fields>{fields}</Fields><Items>{items}</Items></List>");

        /// <summary>
        /// Each name becomes one Text field whose Name and DisplayName are equal, so Fields("A",
        /// "B") yields two Field elements.
        /// </summary>
        public static string Fields(params string[] names) => string.Concat(names.Select(n => $"<Field Type='Text' Name='{n}' DisplayName='{n}' />"));

        /// <summary>
        /// Arguments are read as name/value pairs, and nameValues.Length / 2 pairs are used. For
        /// example, Item(2, "ClientName", "Acme Ltd", "ClientID", "A01") gives one Item with ID 2
        /// holding two Value elements.
        /// </summary>
        public static string Item(int id, params string[] nameValues) =>
            $"<Item ID='{id}'>" + string.Concat(Enumerable.Range(0, nameValues.Length / 2).Select(i => $"<Value Name='{nameValues[2 * i]}'>{nameValues[2 * i + 1]}</Value>")) + "</Item>";
    }

    /// <summary>
    /// StartTests is in the same collection, so xUnit runs these classes one after the other and
    /// the shared environment variable is not switched mid-test.
    /// </summary>
    [Collection("SharePoint stand-in")]
    public class SharePointApiTests : IClassFixture<StandInRoot>
    {
        /// <summary>
        /// This title must match the list file written in the constructor; the settings lookups
        /// query it by this title.
        /// </summary>
        private const string SettingsList = "SollaRo Common App Settings";
        /// <summary>
        /// The site URL and its folder on disk both come from the same NewSite call, so URLs and
        /// paths in the tests refer to the same place.
        /// </summary>
        private readonly string _url;
        private readonly string _site;
        private readonly ClientContext _ctx;

        // A site with a Documents library (Documents/Clients), a Clients list and the settings list
        public SharePointApiTests(StandInRoot root)
        {
            (_url, _site) = root.NewSite();
            // The library has the Client and ClientGroup columns that the metadata test writes; a
            // column such as "Nope" is absent, so writing it fails.
            WriteList(_site, "Documents", "DocumentLibrary", Fields("Client", "ClientGroup", "ClientCode"));
            // Smith has a group and two comma-separated emails, while Acme has only a Partner.
            // This lets the reading test check both filled and empty columns.
            WriteList(_site, "Clients", "GenericList", Fields("ClientName", "ClientID", "ClientGroup", "Partner", "PrimaryContactEmail"),
                Item(1, "ClientName", "Smith Pty Ltd", "ClientID", "S01", "ClientGroup", "Tax", "PrimaryContactEmail", "jo@smith.example, al@smith.example") +
                Item(2, "ClientName", "Acme Ltd", "ClientID", "A01", "Partner", "Kim"));
            // Only FolderConfig is present, so a lookup of any other title, such as
            // AllowAmpersands, finds nothing.
            WriteList(_site, SettingsList, "GenericList", Fields("SettingTitle", "SettingValue"), Item(1, "SettingTitle", "FolderConfig", "SettingValue", "AlphaNumeric"));
            _ctx = new ClientContext(_url);
        }

        /// <summary>
        /// This is the server-relative URL of the Documents/Clients folder that NewSite created on
        /// disk.
        /// </summary>
        private string Docs => "/sites/docs/Documents/Clients";

        private void MakeFolders(params string[] paths)
        {
            // A path like "Smith/2024" makes the nested folders in one call.
            foreach (var p in paths) Directory.CreateDirectory(Path.Combine(_site, "Documents", "Clients", p));
        }

        [Fact]
        public void ClientFolderIsFoundOrCreatedInBothLayouts()
        {
            // Standard: Documents/Clients/<name>; the name is made fit for SharePoint, and a second call finds the first folder
            var clients = Utilities.GetSharePointFolder(_ctx, Utilities.GetSharePointFolder(_ctx, _ctx.Web.Folders, "Documents").Folders, "Clients");
            // "&" becomes "and" and the trailing "." is dropped, while the inner "." of "Pty."
            // stays.
            var created = Utilities.CreateSharePointFolder(_ctx, clients, "Smith & Co Pty. Ltd.", false);
            Assert.Equal(Docs + "/Smith and Co Pty. Ltd", created.ServerRelativeUrl);
            // A second create with the same name returns the existing folder's URL instead of
            // failing or adding a copy.
            Assert.Equal(created.ServerRelativeUrl, Utilities.CreateSharePointFolder(_ctx, clients, "Smith & Co Pty. Ltd.", false).ServerRelativeUrl);
            Assert.True(Directory.Exists(Path.Combine(_site, "Documents", "Clients", "Smith and Co Pty. Ltd")));

            // A-Z/0-9: the letter folder is missing, then made by name
            Assert.Null(Utilities2013.GetSharePointFolderByServerRelativeUrl(_ctx, Docs + "/0-9"));
            // Although the 0-9 folder was missing, this call returns a folder at the expected URL,
            // and the lookup by URL below then finds it.
            var letter = Utilities2013.GetSharePointFolderByFolderName(_ctx, "Documents", "0-9", Docs, true, false);
            Assert.Equal(Docs + "/0-9", letter.ServerRelativeUrl);
            Assert.Equal(letter.ServerRelativeUrl, Utilities2013.GetSharePointFolderByServerRelativeUrl(_ctx, Docs + "/0-9").ServerRelativeUrl);

            // Names holding % or # (manual processing)
            Assert.Equal(Docs + "/0-9/100% #1 Trust", Utilities.CreateSharePointFolderWithResourcePath(_ctx, letter, "100% #1 Trust", true).ServerRelativeUrl);

            var spCrud = new SharePointCrud(_ctx) { SharePointUrl = _url + "/" };
            // With the Standard layout, the client folder sits directly under Clients.
            Assert.Equal(_url + "/Documents/Clients/Smith", Utilities2015.GetClientFolderFullRelativeUrl(spCrud, "Smith", "Standard"));
            // With the AlphaNumeric layout, a name starting with a digit goes under 0-9.
            Assert.Equal(_url + "/Documents/Clients/0-9/3D Ltd", Utilities2015.GetClientFolderFullRelativeUrl(spCrud, "3D Ltd", "AlphaNumeric"));
            // A lower-case name goes under the upper-case letter folder "S" and keeps its own
            // case.
            Assert.Equal(_url + "/Documents/Clients/S/smith", Utilities2015.GetClientFolderFullRelativeUrl(spCrud, "smith", "AlphaNumeric"));
        }

        [Fact]
        public void UploadedFileIsCheckedInAndItsColumnsWritten()
        {
            MakeFolders("Smith");
            var folder = Utilities2013.GetSharePointFolderByServerRelativeUrl(_ctx, Docs + "/Smith");
            var url = Docs + "/Smith/scan.pdf";
            using (var content = new MemoryStream(new byte[] { 1, 2, 3 }))
                Microsoft.SharePoint.Client.File.SaveBinaryDirect(_ctx, url, content, true);
            var spCrud = new SharePointCrud(_ctx);
            Assert.Equal(CheckOutType.Online, spCrud.GetFile(url).CheckOutType);

            // Check-in goes by folder and file name; afterwards the length of 3 matches the
            // uploaded bytes.
            Utilities.CheckFileIn(_ctx, folder, "scan.pdf");
            var file = spCrud.GetFile(url);
            Assert.Equal(CheckOutType.None, file.CheckOutType);
            Assert.Equal(3, file.Length);

            // Checking out through the helper takes effect at once: another connection sees it
            Assert.True(Utilities2013.CheckFileOut(_ctx, folder, "scan.pdf"));
            // A fresh ClientContext is used here, so the check-out is read back from the site
            // rather than from _ctx.
            Assert.Equal(CheckOutType.Online, new SharePointCrud(new ClientContext(_url)).GetFile(url).CheckOutType);

            // Metadata: check out, write the columns, check in (as the program does)
            Assert.True(spCrud.FileExists(url));
            Assert.True(spCrud.CheckOutFile(url));
            Assert.True(spCrud.UpdateFileColumns(url, new Dictionary<string, string> { { "Client", "Smith Pty Ltd" }, { "ClientGroup", "Tax" } }));
            Assert.True(spCrud.CheckInFile(url, "Metadata updated by Scans", CheckinType.MajorCheckIn));
            var item = Utilities2013.GetSharePointFile(_ctx, url).ListItemAllFields;
            // After check-in, Title holds the file name and the two written columns hold their
            // values.
            Assert.Equal(new object[] { "scan.pdf", "Smith Pty Ltd", "Tax" }, new[] { item["Title"], item["Client"], item["ClientGroup"] });

            // A column the library lacks fails with the reason; a second upload without overwrite is refused
            Assert.False(spCrud.UpdateFileColumns(url, new Dictionary<string, string> { { "Nope", "x" } }));
            // The failure is returned as false with the reason in Message rather than thrown.
            Assert.Contains("Nope", spCrud.Message);
            // Saving with overwrite false over an existing file throws a ServerException.
            var clash = Assert.Throws<ServerException>(() => Microsoft.SharePoint.Client.File.SaveBinaryDirect(_ctx, url, new MemoryStream(), false));
            Assert.Contains("The file already exists", clash.Message);
            // A missing file yields false without throwing.
            Assert.False(spCrud.FileExists(Docs + "/Smith/other.pdf"));
        }

        [Fact]
        public void LocalFileHeldOpenForReadingIsCopied()
        {
            MakeFolders("Smith");
            var folder = Utilities2013.GetSharePointFolderByServerRelativeUrl(_ctx, Docs + "/Smith");
            // The local folder sits beside the site folder inside the root, so the fixture's
            // dispose removes it too.
            var local = Path.Combine(Directory.CreateDirectory(_site + "-local").FullName, "letter.pdf");
            System.IO.File.WriteAllBytes(local, new byte[] { 1, 2, 3 });

            // A viewer has the scan open: the copy only reads it
            using (new FileStream(local, FileMode.Open, FileAccess.Read, FileShare.Read))
                Utilities.CopyFileToSharePoint(Path.GetDirectoryName(local), _ctx, folder, new FileInfo(local), _url, "letter.pdf", false, false);
            Assert.Equal(new byte[] { 1, 2, 3 }, System.IO.File.ReadAllBytes(Path.Combine(_site, "Documents", "Clients", "Smith", "letter.pdf")));
        }

        [Fact]
        public void FilesAreMovedToAnotherFolderAndDeleted()
        {
            MakeFolders("Smith/2024", "Smith Two");
            var clients = Path.Combine(_site, "Documents", "Clients");
            System.IO.File.WriteAllText(Path.Combine(clients, "Smith", "2024", "a.pdf"), "a");
            // old.pdf sits at the library root, outside Clients, for the delete by library title
            // below.
            System.IO.File.WriteAllText(Path.Combine(_site, "Documents", "old.pdf"), "b");
            var from = Utilities2013.GetSharePointFolderByServerRelativeUrl(_ctx, Docs + "/Smith/2024");
            var to = Utilities2013.GetSharePointFolderByServerRelativeUrl(_ctx, Docs + "/Smith Two");
            // The destination's ListItemAllFields are fetched in one round trip before the move.
            _ctx.Load(to.ListItemAllFields);
            _ctx.ExecuteQuery();

            Utilities.MoveFiles(_ctx, to, from.Files);
            Assert.Equal("a", System.IO.File.ReadAllText(Path.Combine(clients, "Smith Two", "a.pdf")));
            // The move also removes the source file.
            Assert.False(System.IO.File.Exists(Path.Combine(clients, "Smith", "2024", "a.pdf")));

            // The file is named relative to the library given by its title.
            Utilities.DeleteFile(_ctx, "Documents", "old.pdf");
            Assert.False(System.IO.File.Exists(Path.Combine(_site, "Documents", "old.pdf")));
        }

        [Fact]
        public void BaseUrlDateAndStreamHelpers()
        {
            // The base URL of a site, and of a tenant's root site
            var host = new Uri(_url).Host;
            // The /sites/docs path is dropped, leaving scheme and host.
            Assert.Equal("https://" + host, Utilities2015.GetBaseUrlFromContext(_ctx));
            // A root-site URL with a trailing slash gives the same base with no slash.
            Assert.Equal("https://" + host, Utilities2015.GetBaseUrlFromContext(new ClientContext("https://" + host + "/")));

            // An afternoon time keeps its hour
            Assert.Equal("01/02/2024 15:04:05", Utilities2013.GetDateForAUFormat(new DateTime(2024, 2, 1, 15, 4, 5)));

            // A stream just written is read from its start
            using (var stream = new MemoryStream())
            {
                stream.Write(new byte[] { 1, 2, 3 }, 0, 3);
                // After Write, Position is 3, yet both helpers return all three bytes, so each
                // reads from the start even after the other has read.
                Assert.Equal(new byte[] { 1, 2, 3 }, Utilities2013.StreamToByteArray(stream));
                Assert.Equal(new byte[] { 1, 2, 3 }, Utilities.StreamToByteArray(stream));
            }
        }

        [Fact]
        public void ClientsListIsReadIntoClients()
        {
            var clients = Utilities2015.GetOnePracticeClients(_ctx, "OnePractice Scans", "GetSharePointClients", "");
            // The clients come back sorted by name, so Acme (item 2) comes before Smith (item 1).
            Assert.Equal(new[] { "Acme Ltd", "Smith Pty Ltd" }, clients.Select(c => c.Name));
            // ID holds the list item ID "2", not the ClientID column "A01".
            Assert.Equal(new[] { "2", "Kim" }, new[] { clients[0].ID, clients[0].Partner });
            // Only the first of the comma-separated addresses is kept.
            Assert.Equal("jo@smith.example", clients[1].PrimaryContactEmail);
            Assert.Equal("Tax", clients[1].GroupsList);

            Assert.Equal("Smith Pty Ltd", Utilities2015.GetOnePracticeClient(_ctx, 1).Name);
            // An item ID with no row throws instead of returning null.
            Assert.ThrowsAny<Exception>(() => Utilities2015.GetOnePracticeClient(_ctx, 99));
        }

        [Fact]
        public void ClientFolderTreeIsReadBySearchAndByListQuery()
        {
            // "Smith Two" starts with "Smith", so it tests that a similar sibling name is not
            // mixed into Smith's tree.
            MakeFolders("S/Smith/2023/Tax", "S/Smith/2024", "S/Smith Two/Other", "J/Jones (Trust)/Tax");
            var spCrud = new SharePointCrud(_ctx);
            var url = Utilities2015.GetClientFolderFullRelativeUrl(spCrud, "Smith", "AlphaNumeric");

            foreach (var tree in new[]
                     {
                         Utilities2015.GetClientsFolderTreeBySearch(spCrud, url, "1", "Smith", "jo@smith.example", "AlphaNumeric"),
                         Utilities2015.GetClientsFolderTreeByListQuery(spCrud, url, "1", "Smith", "jo@smith.example", "AlphaNumeric")
                     })
            {
                Assert.True(tree.HasSubFolders);
                // Both the search and the list query return the same tree, with years in name
                // order and Smith Two's "Other" left out.
                Assert.Equal(new[] { "2023", "2024" }, tree.SubFolders.Select(f => f.Name));
                Assert.Equal("Tax", tree.SubFolders[0].SubFolders.Single().Name);
                Assert.Equal(url + "/2023/Tax", tree.SubFolders[0].SubFolders[0].Url);
                Assert.Equal(Docs + "/S/Smith/2024", tree.SubFolders[1].ServerRelativeUrl);
                // A folder with no children has SubFolders null, not an empty list.
                Assert.Null(tree.SubFolders[1].SubFolders);
            }

            // A name with "(" is looked up by the part before it
            var jones = Utilities2015.GetClientFolderFullRelativeUrl(spCrud, "Jones (Trust)", "AlphaNumeric");
            // An empty email and a different ID are accepted.
            Assert.Equal("Tax", Utilities2015.GetClientsFolderTreeByListQuery(spCrud, jones, "3", "Jones (Trust)", "", "AlphaNumeric").SubFolders.Single().Name);
            // A client with no folder gives a tree without subfolders rather than an exception.
            Assert.False(Utilities2015.GetClientsFolderTreeBySearch(spCrud, url.Replace("Smith", "Brown"), "4", "Brown", "", "AlphaNumeric").HasSubFolders);
        }

        [Fact]
        public void CommonAppSettingIsRead()
        {
            Assert.Equal("AlphaNumeric", Utilities2015.GetSettingsListItem(_ctx, SettingsList, "FolderConfig")["SettingValue"]);
            // A title not in the list returns null.
            Assert.Null(Utilities2015.GetSettingsListItem(_ctx, SettingsList, "AllowAmpersands"));
        }

        [Fact]
        public void MissingFoldersAndListsAreReported()
        {
            Assert.Null(Utilities2013.GetSharePointFolderByServerRelativeUrl(_ctx, Docs + "/Nobody"));
            // A missing library returns null, while an existing folder URL returns a folder.
            Assert.Null(new SharePointCrud(_ctx).GetFolder(_url + "/DropOffLibrary"));
            Assert.NotNull(new SharePointCrud(_ctx).GetFolder(_url + "/Documents/Clients"));

            // Removing the list file removes the Clients list from the site.
            System.IO.File.Delete(Path.Combine(_site, "_lists", "Clients.xml"));
            // Assert.Throws needs exactly Exception, and the message names the site URL that was
            // searched.
            var error = Assert.Throws<Exception>(() => Utilities2015.GetOnePracticeClients(_ctx, "OnePractice Scans", "GetSharePointClients", ""));
            Assert.Equal("Clients list does not exist at URL " + _url, error.Message);
        }
    }
}
