using System;
using SollaRo.ScannedDocumentManager.Classes;
using SollaRo.ScannedDocumentManager.Properties;
using Xunit;

namespace SollaRo.Tests
{
    /// <summary>
    /// The renaming settings as the main window's panels save them, read back where the processing renames a scan
    /// </summary>
    [Collection("Settings")]
    public class SettingsJobsTests : IDisposable
    {
        private readonly SettingsF _settings = SettingsF.Default;

        public SettingsJobsTests()
        {
            _settings.Reset();
        }

        public void Dispose()
        {
            _settings.Reset();
        }

        [Fact]
        public void WordsAreAppendedOrPrependedAndTheDateStampFollowsTheDateFormat()
        {
            // The append/prepend word rows as SaveWordFindAppendOptions stores them, in their order
            _settings.FileRenameOptions = "Notice of Assessment#!#NOA|Tax Invoice#!#INV|Payslip#!#PAY|";
            const string text = "ATO Notice of assessment, TAX INVOICE attached";
            _settings.AppendOrPrependWordsToFileName = "Append";
            Assert.Equal("scan_NOA_INV.pdf", LocalUtilsF.RenameFileWithOptions("scan.pdf", text, "Acme", false));
            _settings.AppendOrPrependWordsToFileName = "Prepend";
            Assert.Equal("INV_NOA_scan.pdf", LocalUtilsF.RenameFileWithOptions("scan.pdf", text, "Acme", false));
            _settings.AppendOrPrependWordsToFileName = "Off";
            Assert.Equal("scan.pdf", LocalUtilsF.RenameFileWithOptions("scan.pdf", text, "Acme", false));
            // A row whose find word was typed as "Payslip|Wages" is stored split at its "|"
            _settings.FileRenameOptions = "Notice of Assessment#!#NOA|Payslip|Wages#!#PAY|";
            _settings.AppendOrPrependWordsToFileName = "Append";
            Assert.Equal("scan_NOA.pdf", LocalUtilsF.RenameFileWithOptions("scan.pdf", text, "Acme", false));

            // The date format as FormatDateRule saves the separators "Space" (@) and "None" (~)
            _settings.FileRenameOptions = "";
            _settings.UseCustomRenameRule = "True";
            _settings.CustomFileRenameRule = "FileName_DateStamp";
            _settings.FileRenameDateFormat = "dd@mm@yyyy";
            Assert.Equal("scan_" + DateTime.Now.ToString("dd MM yyyy") + ".pdf", LocalUtilsF.RenameFileWithOptions("scan.pdf", text, "Acme", false));
            _settings.FileRenameDateFormat = "yyyy~mm~dd";
            Assert.Equal("scan_" + DateTime.Now.ToString("yyyyMMdd") + ".pdf", LocalUtilsF.RenameFileWithOptions("scan.pdf", text, "Acme", false));
        }
    }
}
