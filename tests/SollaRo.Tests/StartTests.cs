using System;
using System.IO;
using System.Threading;
using SollaRo.ScannedDocumentManager.Classes;
using SollaRo.SharePoint.Api;
using Xunit;

namespace SollaRo.Tests
{
    // What the main window's start runs below the window: the sign-in and settings list read of the
    // connect worker, and the scans folder watcher it creates
    [Collection("SharePoint stand-in")]
    public class StartTests : IClassFixture<StandInRoot>
    {
        private readonly StandInRoot _root;

        public StartTests(StandInRoot root) => _root = root;

        [Fact]
        public void SignInReachesTheSiteAndItsCommonAppSettings()
        {
            var (url, site) = _root.NewSite();
            StandInRoot.WriteList(site, "SollaRo Common App Settings", "GenericList", StandInRoot.Fields("SettingTitle", "SettingValue"),
                StandInRoot.Item(1, "SettingTitle", "ModernPractice_FolderConfig", "SettingValue", "AlphaNumeric") +
                StandInRoot.Item(2, "SettingTitle", "OP_AllowAmpersands", "SettingValue", "True"));

            // LoginToSharePoint (the window's and the MFA path's) with the saved address and credentials
            var context = Utilities.LoginToSharePoint(false, url, "jo@practice.example", "secret");
            Assert.Equal("AlphaNumeric", Utilities2015.GetSettingsListItem(context, "SollaRo Common App Settings", "ModernPractice_FolderConfig")["SettingValue"]);
            Assert.Equal("True", Utilities2015.GetSettingsListItem(context, "SollaRo Common App Settings", "OP_AllowAmpersands")["SettingValue"]);
            Assert.Null(Utilities2015.GetSettingsListItem(context, "SollaRo Common App Settings", "Skin"));

            // Blank credentials sign nobody in: the connect worker then reports the connection failed
            Assert.Null(Utilities.LoginToSharePoint(false, url, "", ""));
        }

        [Fact]
        public void WatcherRaisesCreatedForAScanDroppedIntoTheFolder()
        {
            var scans = Directory.CreateDirectory(Path.Combine(_root.Path, "scans-" + Guid.NewGuid().ToString("N"))).FullName;
            string created = null;
            using (var arrived = new ManualResetEventSlim())
            // Set up as CreateFolderWatcher does
            using (var watcher = new NetFileSystemWatcher(TimeSpan.FromSeconds(2)) { Path = scans })
            {
                watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess;
                watcher.Filter = "*.*";
                watcher.Created += (s, e) => { created = e.FullPath; arrived.Set(); };
                watcher.EnableRaisingEvents = true;

                File.WriteAllText(Path.Combine(scans, "scan.pdf"), "%PDF-1.4");
                Assert.True(arrived.Wait(TimeSpan.FromSeconds(20)));
                Assert.Equal(Path.Combine(scans, "scan.pdf"), created);
            }
        }
    }
}
