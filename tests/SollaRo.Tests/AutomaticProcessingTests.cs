/*
 * Runs the automatic-processing upload path against a local SharePoint site from StandInRoot,
 * whose folders and files are directories and files under _site, so each server upload can be
 * checked on disk. The constructor builds a new site per test, since xUnit makes a new instance
 * for each test, and it binds one ClientContext and one SharePointCrud to it. Each test places a
 * scan with the Utilities lookups, uploads it with SaveBinaryDirect, and then checks it in with
 * CheckFileIn, which sets its Title. The Collection attribute keeps these tests from running
 * alongside the other tests in that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.SharePoint.Client;
using SharePointCrudLibrary;
using SollaRo.ScannedDocumentManager.Classes;
using SollaRo.SharePoint.Api;
using Xunit;
using static SollaRo.Tests.StandInRoot;

namespace SollaRo.Tests
{
    /// <summary>
    /// Automatic processing (job 3) below the windows: the calls MainWindowF's UploadClientDocument,
    /// UploadDropOffLibraryDocument, UploadDocumentToCustomTargetFolder and CheckFileIn make, in their
    /// order, on a stand-in site
    /// </summary>
    [Collection("SharePoint stand-in")]
    public class AutomaticProcessingTests : IClassFixture<StandInRoot>, IDisposable
    {
        /// <summary>
        /// Site URL and local site directory, both returned by root.NewSite() in the constructor.
        /// </summary>
        private readonly string _url;
        private readonly string _site;
        /// <summary>
        /// A unique temporary folder for local scan files; Dispose deletes it together with its
        /// contents.
        /// </summary>
        private readonly string _scans = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "scans-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly ClientContext _ctx;
        private readonly SharePointCrud _spCrud;

        // A site with a Documents library (Documents/Clients) and a Clients list
        public AutomaticProcessingTests(StandInRoot root)
        {
            (_url, _site) = root.NewSite();
            // The Documents library gets the Client, ClientGroup, Partner and Dept columns that
            // the matched-scan test writes to and reads back.
            WriteList(_site, "Documents", "DocumentLibrary", Fields("Client", "ClientGroup", "Partner", "Dept"));
            // Its single item, with id 1, is the client that GetOnePracticeClient(_ctx, 1) reads;
            // the asserted group and partner come from here.
            WriteList(_site, "Clients", "GenericList", Fields("ClientName", "ClientGroup", "Partner"),
                StandInRoot.Item(1, "ClientName", "Smith Pty Ltd", "ClientGroup", "Tax", "Partner", "Kim"));
            _ctx = new ClientContext(_url);
            _spCrud = new SharePointCrud(_ctx);
            // _spCrud and the direct CSOM calls share _ctx, so both work on the same site.
            _spCrud.AuthenticateWithContext();
        }

        public void Dispose() => Directory.Delete(_scans, true);

        /// <summary>
        /// Writing to a name that already exists replaces its content, so a FileInfo for that name
        /// then reads the newest content.
        /// </summary>
        private FileInfo Scan(string name, string content)
        {
            System.IO.File.WriteAllText(Path.Combine(_scans, name), content);
            return new FileInfo(Path.Combine(_scans, name));
        }

        private void Upload(FileInfo doc, string url, bool overwrite)
        {
            // FileShare.ReadWrite lets the file open even while another handle has it open for
            // writing.
            using (var fileStream = new FileStream(doc.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                Microsoft.SharePoint.Client.File.SaveBinaryDirect(_ctx, url, fileStream, overwrite);
        }

        // MainWindowF.CheckFileIn without its pauses
        private void CheckFileIn(Folder folder, string newFileName)
        {
            // The file is found from the folder's server-relative URL plus "/" and the name, so
            // newFileName must be the exact uploaded name.
            var sharePointfile = _ctx.Web.GetFileByServerRelativeUrl(folder.ServerRelativeUrl + "/" + newFileName);
            _ctx.Load(sharePointfile);
            // Each load runs its own query before the next property is read, so the list item and
            // its content type are fetched only after the file is.
            _ctx.ExecuteQuery();
            _ctx.Load(sharePointfile.ListItemAllFields);
            _ctx.ExecuteQuery();
            _ctx.Load(sharePointfile.ListItemAllFields.ContentType);
            _ctx.ExecuteQuery();
            // The Title update and the major check-in go to the server in the final query.
            sharePointfile.ListItemAllFields["Title"] = newFileName;
            sharePointfile.ListItemAllFields.Update();
            sharePointfile.CheckIn("Checked in by SollaRo OnePractice Scans", CheckinType.MajorCheckIn);
            _ctx.ExecuteQuery();
        }

        private ListItem Item(string url)
        {
            // Reads the list item behind the file at a server-relative URL so its columns can be
            // asserted.
            var item = _ctx.Web.GetFileByServerRelativeUrl(url).ListItemAllFields;
            _ctx.Load(item);
            _ctx.ExecuteQuery();
            return item;
        }

        [Fact]
        public void MatchedScanIsFiledInItsClientsFolderWithItsColumns()
        {
            var doc = Scan("scan 1.pdf", "scan");

            // Documents/Clients, then (A-Z layout) the letter folder, made when missing, then the client's folder
            var oSubFolders = _ctx.Web.Folders;
            _ctx.Load(oSubFolders);
            // Documents is taken from the web's root folders and Clients from inside it; both are
            // found by name.
            var clients = Utilities.GetSharePointFolder(_ctx, Utilities.GetSharePointFolder(_ctx, oSubFolders, "Documents").Folders, "Clients");
            var target = _ctx.Web.ServerRelativeUrl + "/Documents/Clients";
            Assert.Equal(target, clients.ServerRelativeUrl);
            // When the lookup by URL gives null, the lookup by folder name is used instead.
            var letter = Utilities2013.GetSharePointFolderByServerRelativeUrl(_ctx, target + "/S") ??
                         Utilities2013.GetSharePointFolderByFolderName(_ctx, "Documents", "S", target, true, false);
            var folder = Utilities.CreateSharePointFolder(_ctx, letter, "Smith Pty Ltd", false);

            var url = folder.ServerRelativeUrl + "/Smith scan 1.pdf";
            // The target name must be free before the upload, which is then allowed to overwrite.
            Assert.False(_spCrud.FileExists(url));
            Upload(doc, url, true);
            CheckFileIn(folder, "Smith scan 1.pdf");

            // Global metadata and the client's columns, inside a check-out
            var clientItem = Utilities2015.GetOnePracticeClient(_ctx, 1);
            // Client and Partner come from the list item, and ClientGroup from its first group, so
            // the item needs at least one group.
            var columns = new Dictionary<string, string> { { "Dept", "Tax returns" }, { "Client", clientItem.Name }, { "ClientGroup", clientItem.Groups[0].Name }, { "Partner", clientItem.Partner } };
            var file = _spCrud.GetFile(url);
            // The columns change only between a check-out and a check-in; each call is expected to
            // return true.
            Assert.True(_spCrud.CheckOutFile(file.ServerRelativeUrl));
            Assert.True(_spCrud.UpdateFileColumns(file.ServerRelativeUrl, columns));
            Assert.True(_spCrud.CheckInFile(file.ServerRelativeUrl, "Metadata updated by Scans", CheckinType.MajorCheckIn));

            // The upload lands in the matching directory under _site, with its content unchanged.
            Assert.Equal("scan", System.IO.File.ReadAllText(Path.Combine(_site, "Documents", "Clients", "S", "Smith Pty Ltd", "Smith scan 1.pdf")));
            Assert.Equal(CheckOutType.None, _spCrud.GetFile(url).CheckOutType);
            var item = Item(url);
            // Title comes from CheckFileIn, Dept from the dictionary, and the other three from the
            // client's list item.
            Assert.Equal(new object[] { "Smith scan 1.pdf", "Tax returns", "Smith Pty Ltd", "Tax", "Kim" },
                new[] { item["Title"], item["Dept"], item["Client"], item["ClientGroup"], item["Partner"] });
        }

        [Fact]
        public void UnmatchedScanIsFiledInTheDropOffLibrary()
        {
            // No DropOffLibrary: Documents/ScansDropOff takes the scan; a second one of that name gets a timestamp
            Directory.CreateDirectory(Path.Combine(_site, "Documents", "ScansDropOff"));
            // GetFolder gives null for a missing folder, so ScansDropOff is used only when no
            // DropOffLibrary exists.
            var dropOff = _spCrud.GetFolder(_ctx.Web.ServerRelativeUrl + "/DropOffLibrary") ??
                          _spCrud.GetFolder(_ctx.Web.ServerRelativeUrl + "/Documents/ScansDropOff");
            Assert.Equal("/sites/docs/Documents/ScansDropOff", dropOff.ServerRelativeUrl);

            // The first upload does not overwrite; it succeeds because the name is still free.
            Upload(Scan("letter.pdf", "first"), dropOff.ServerRelativeUrl + "/letter.pdf", false);
            CheckFileIn(dropOff, "letter.pdf");
            // Scan rewrites the local file to "second" before the upload throws, because the
            // server already has that name and overwrite is false.
            var clash = Assert.Throws<ServerException>(() => Upload(Scan("letter.pdf", "second"), dropOff.ServerRelativeUrl + "/letter.pdf", false));
            Assert.Contains("The file already exists", clash.Message);
            // The timestamp goes between the base name and the extension, which gives the second
            // copy a free name.
            var newFilename = "letter_" + LocalUtilsF.GetTimeStamp() + ".pdf";
            // The same local file, whose content is now "second", is sent under the new name.
            Upload(new FileInfo(Path.Combine(_scans, "letter.pdf")), dropOff.ServerRelativeUrl + "/" + newFilename, false);
            CheckFileIn(dropOff, newFilename);

            var dropOffDir = Path.Combine(_site, "Documents", "ScansDropOff");
            // The clash left the first copy unchanged.
            Assert.Equal("first", System.IO.File.ReadAllText(Path.Combine(dropOffDir, "letter.pdf")));
            Assert.Equal("second", System.IO.File.ReadAllText(Path.Combine(dropOffDir, newFilename)));
            Assert.Equal(CheckOutType.None, _spCrud.GetFile(dropOff.ServerRelativeUrl + "/" + newFilename).CheckOutType);

            // A DropOffLibrary library is used first
            Directory.CreateDirectory(Path.Combine(_site, "DropOffLibrary"));
            // Once DropOffLibrary exists as a library, the lookup order above picks it before
            // ScansDropOff.
            WriteList(_site, "DropOffLibrary", "DocumentLibrary", "");
            Assert.Equal("/sites/docs/DropOffLibrary", _spCrud.GetFolder(_ctx.Web.ServerRelativeUrl + "/DropOffLibrary").ServerRelativeUrl);
        }

        [Fact]
        public void ActiveCustomTargetTakesTheScanByItsServerRelativeUrl()
        {
            // The setting holds the full URL of the target folder, which is not a server-relative URL
            Directory.CreateDirectory(Path.Combine(_site, "Documents", "Year End 2024"));
            // A full URL, with scheme and host, is not accepted by the server-relative lookup.
            var selected = _url + "/Documents/Year End 2024";
            Assert.Null(Utilities2013.GetSharePointFolderByServerRelativeUrl(_ctx, selected));

            // AbsolutePath removes the scheme and host but encodes each space as %20, so
            // UnescapeDataString brings the spaces back before the lookup.
            var folder = Utilities2013.GetSharePointFolderByServerRelativeUrl(_ctx, Uri.UnescapeDataString(new Uri(selected).AbsolutePath));
            Assert.Equal("/sites/docs/Documents/Year End 2024", folder.ServerRelativeUrl);
            Upload(Scan("scan 2.pdf", "scan"), folder.ServerRelativeUrl + "/scan 2.pdf", false);
            CheckFileIn(folder, "scan 2.pdf");

            Assert.True(System.IO.File.Exists(Path.Combine(_site, "Documents", "Year End 2024", "scan 2.pdf")));
            // CheckFileIn set the Title to the file name.
            Assert.Equal("scan 2.pdf", Item(folder.ServerRelativeUrl + "/scan 2.pdf")["Title"]);
        }
    }
}
