/*
 * The WebBrowser control renders as IE7 unless the program is listed under
 * FEATURE_BROWSER_EMULATION in the user's registry. This sets it to IE11 (11001) for this exe.
 */
using System.Diagnostics;
using Microsoft.Win32;

namespace SollaRo.ScannedDocumentManager.Classes.Helper
{
    public static class WBEmulator
    {
        private const string BrowserEmulationKey = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";
        private const int BrowserEmulationVersion = 11001;

        private static string ExeName => Process.GetCurrentProcess().MainModule.ModuleName;

        public static bool IsBrowserEmulationSet()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(BrowserEmulationKey))
            {
                return key?.GetValue(ExeName) is int value && value == BrowserEmulationVersion;
            }
        }

        public static void SetBrowserEmulationVersion()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(BrowserEmulationKey))
            {
                key.SetValue(ExeName, BrowserEmulationVersion, RegistryValueKind.DWord);
            }
        }
    }
}
