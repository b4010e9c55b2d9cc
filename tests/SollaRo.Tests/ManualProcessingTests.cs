using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.SharePoint.Client;
using SharePointCrudLibrary;
using SollaRo.CommonServicesReference.CommonClasses;
using SollaRo.ScannedDocumentManager.Classes;
using SollaRo.ScannedDocumentManager.Properties;
using SollaRo.SharePoint.Api;
using Xunit;

namespace SollaRo.Tests
{
    /// <summary>
    /// Manual processing (job 4) below the windows: the analysis a tab runs on its scan, in
    /// ManualPreviewWindowF's order
    /// </summary>
    [Collection("Settings")]
    public class ManualAnalysisTests : IDisposable
    {
        private readonly SettingsF _settings = SettingsF.Default;

        public ManualAnalysisTests() => _settings.Reset();

        public void Dispose() => _settings.Reset();

        [Fact]
        public void ScanIsMatchedOnItsFirstWordsWithPossibleMatchesThenByName()
        {
            // As the client cache gives them: names not known are empty
            var clients = new List<Client>
            {
                new Client { ID = "1", Name = "Acme Pty Ltd", FirstName = "", LastName = "" },
                new Client { ID = "2", Name = "Harbour View Trust", FirstName = "", LastName = "" },
                new Client { ID = "3", Name = "Harbour Bridge Co", FirstName = "", LastName = "" },
                new Client { ID = "4", Name = "Jones, Samuel", FirstName = "Samuel", LastName = "Jones" },
            };
            var none = new List<Client>();

            // Only the first words count
            Assert.Null(LocalUtilsF.FindClientMatchOnFirstWordsInDoc(5, "Tax invoice for Acme Pty Ltd", clients, none, false, out var value, out var field, out var possible));
            Assert.Same(clients[0], LocalUtilsF.FindClientMatchOnFirstWordsInDoc(6, "Tax invoice for Acme Pty Ltd", clients, none, false, out value, out field, out possible));
            Assert.Equal(new[] { "Acme Pty Ltd", "Client Name" }, new[] { value, field });

            // With fuzzy search, clients with a name word there fill the possible matches
            _settings.FuzzySearch = true;
            Assert.Null(LocalUtilsF.FindClientMatchOnFirstWordsInDoc(8, "Dear friends of the harbour trust, thank you", clients, none, false, out value, out field, out possible));
            Assert.Equal(new[] { "Harbour Bridge Co", "Harbour View Trust" }, possible.Select(c => c.Name));

            // Then the whole text, by name or by first and last name; excluded clients are skipped
            Assert.Same(clients[3], LocalUtilsF.FindClientMatchByNameOnlyNoOptions("Letter to Samuel Jones", clients, none, false, out value));
            Assert.Equal("Jones, Samuel", value);
            Assert.Null(LocalUtilsF.FindClientMatchByNameOnlyNoOptions("Letter to Samuel Jones", clients, new List<Client> { clients[3] }, false, out value));
        }
    }

    /// <summary>
    /// Manual processing (job 4) below the windows: where ManualPreviewWindowF's save to client puts
    /// a scan, on a stand-in site (its drop-off takes the automatic upload's path)
    /// </summary>
    [Collection("SharePoint stand-in")]
    public class ManualSaveTests : IClassFixture<StandInRoot>
    {
        private readonly string _site;
        private readonly ClientContext _ctx;

        // A site with a Documents library (Documents/Clients)
        public ManualSaveTests(StandInRoot root)
        {
            string url;
            (url, _site) = root.NewSite();
            StandInRoot.WriteList(_site, "Documents", "DocumentLibrary", "");
            _ctx = new ClientContext(url);
        }

        private void Upload(string url, string content, bool overwrite)
        {
            using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(content)))
                Microsoft.SharePoint.Client.File.SaveBinaryDirect(_ctx, url, stream, overwrite);
        }

        [Fact]
        public void ScanGoesToTheClientsFolderOrToTheSubfolderChosenInItsTree()
        {
            // Standard layout: the client's folder under Documents/Clients is the "Will save to" path
            var folders = _ctx.Web.Folders;
            _ctx.Load(folders);
            var clients = Utilities.GetSharePointFolder(_ctx, Utilities.GetSharePointFolder(_ctx, folders, "Documents").Folders, "Clients");
            var folder = Utilities.CreateSharePointFolderWithResourcePath(_ctx, clients, "Smith & Co", true);
            Assert.Equal(_ctx.Web.ServerRelativeUrl + "/Documents/Clients/Smith & Co", folder.ServerRelativeUrl);

            // The tree shows nested subfolders; the chosen node's path takes the scan
            Directory.CreateDirectory(Path.Combine(_site, "Documents", "Clients", "Smith & Co", "Year End", "2024 Tax"));
            var spCrud = new SharePointCrud(_ctx) { SharePointUrl = _ctx.Url };
            spCrud.AuthenticateWithContext();
            var clientFolderUrl = Utilities2015.GetClientFolderFullRelativeUrl(spCrud, "Smith & Co", "Standard");
            var tree = Utilities2015.GetClientsFolderTreeBySearch(spCrud, clientFolderUrl, "1", "Smith & Co", "", "Standard");
            var node = tree.SubFolders.Single(f => f.Name == "Year End").SubFolders.Single();
            Assert.Equal("/sites/docs/Documents/Clients/Smith & Co/Year End/2024 Tax", node.ActualUri.LocalPath);

            // The name is checked there first (never overwrite), and the folder found for the check-in
            var newUrl = node.ActualUri.LocalPath + "/scan.pdf";
            Assert.False(spCrud.FileExists(newUrl));
            Upload(newUrl, "scan", true);
            Assert.True(spCrud.FileExists(newUrl));
            Assert.Equal(node.ActualUri.LocalPath, spCrud.GetFolder(node.ActualUri.LocalPath).ServerRelativeUrl);
        }
    }
}
