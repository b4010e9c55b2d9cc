/*
 * Tests text extraction, client matching and file renaming in LocalUtilsF against files built in a
 * temporary folder and clients built in memory. The settings these functions read come from the
 * shared SettingsF.Default, so each test changes them and resets them on both entry and exit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using OfficeOpenXml;
using SollaRo.CommonServicesReference.CommonClasses;
using SollaRo.ScannedDocumentManager.Classes;
using SollaRo.ScannedDocumentManager.Properties;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Xunit;

namespace SollaRo.Tests
{
    /// <summary>
    /// The program's text extraction, client matching and renaming, as MainWindowF and the manual preview call them
    /// </summary>
    [Collection("Settings")]
    public class LocalUtilsFTests : IDisposable
    {
        /// <summary>
        /// A unique temporary folder per test instance; Dispose deletes it together with everything
        /// written to it.
        /// </summary>
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        /// <summary>
        /// One shared settings object: the Reset calls and the Settings collection keep tests that
        /// change it from affecting each other.
        /// </summary>
        private readonly SettingsF _settings = SettingsF.Default;

        public LocalUtilsFTests()
        {
            _settings.Reset();
        }

        public void Dispose()
        {
            _settings.Reset();
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// A new list on each call, so Assert.Same compares against the instances that this test
        /// passed in.
        /// </summary>
        private static List<Client> Clients() => new List<Client>
        {
            new Client { ID = "7", Name = "Acme Pty Ltd", ClientID = "C7", TaxNumber = "123 456 789", BusinessNumber = "", CompanyNumber = "" },
            new Client { ID = "9", Name = "Samuel Jones", FirstName = "Samuel", LastName = "Jones", ClientID = "C9", TaxNumber = "", BusinessNumber = "51 824 753 556", CompanyNumber = "" },
            new Client { ID = "8", Name = "Brown Holdings Pty Ltd" },
        };

        [Fact]
        public void TextIsExtractedFromPdfWordExcelAndCsv()
        {
            var pdf = Path.Combine(_dir, "scan.pdf");
            var builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            // Two pages, so the assertion can show how the text of separate pages is joined.
            builder.AddPage(PageSize.A4).AddText("Invoice for Acme Pty Ltd", 12, new PdfPoint(40, 700), font);
            builder.AddPage(PageSize.A4).AddText("Page two", 12, new PdfPoint(40, 700), font);
            File.WriteAllBytes(pdf, builder.Build());

            var docx = Path.Combine(_dir, "letter.docx");
            using (var word = WordprocessingDocument.Create(docx, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                var main = word.AddMainDocumentPart();
                var header = main.AddNewPart<HeaderPart>();
                header.Header = new W.Header(new W.Paragraph(new W.Run(new W.Text("Letterhead "))));
                // The header is linked as the default header of the body's section, which is the
                // one read as Odd.
                main.Document = new W.Document(new W.Body(new W.Paragraph(new W.Run(new W.Text("Dear Samuel Jones"))),
                    new W.SectionProperties(new W.HeaderReference { Type = W.HeaderFooterValues.Default, Id = main.GetIdOfPart(header) })));
            }

            var xlsx = Path.Combine(_dir, "sheet.xlsx");
            using (var package = new ExcelPackage(new FileInfo(xlsx)))
            {
                package.Workbook.Worksheets.Add("Shown").Cells[1, 1].Value = "Tax 123 456 789";
                var hidden = package.Workbook.Worksheets.Add("Hidden");
                hidden.Cells[1, 1].Value = "secret";
                // The hidden sheet's text must not appear in the extracted text.
                hidden.Hidden = eWorkSheetHidden.Hidden;
                package.Save();
            }

            var csv = Path.Combine(_dir, "list.csv");
            File.WriteAllLines(csv, new[] { "a,b", "c,d" });

            // The text of the two pages is joined with no separator between them.
            Assert.Equal("Invoice for Acme Pty LtdPage two", LocalUtilsF.ExtractText(pdf));
            // The header text comes before the body text; the only space between them is the one
            // at the end of the header text.
            Assert.Equal("Letterhead Dear Samuel Jones", LocalUtilsF.ExtractText(docx));
            Assert.Equal("Tax 123 456 789", LocalUtilsF.ExtractText(xlsx));
            // The CSV lines are joined with no line break.
            Assert.Equal("a,bc,d", LocalUtilsF.ExtractText(csv));
            // An unsupported extension gives an empty string, even though the file does not exist.
            Assert.Equal("", LocalUtilsF.ExtractText(Path.Combine(_dir, "photo.jpg")));
            File.WriteAllText(pdf, "not a pdf");
            // A file with a .pdf name that cannot be parsed gives null, not an empty string.
            Assert.Null(LocalUtilsF.ExtractText(pdf));
        }

        [Fact]
        public void ClientsAreMatchedByNameWordEquivalentsAndFields()
        {
            var clients = Clients();
            var none = new List<Client>();

            // The match ignores letter case and is found inside longer text; the value returned is
            // the client's stored name.
            Assert.Same(clients[0], LocalUtilsF.FindClientMatchByNameOnly("Invoice to ACME Pty Ltd, Sydney", clients, none, false, out var value));
            Assert.Equal("Acme Pty Ltd", value);
            // A client in the exclusion list is skipped even when its name appears in the text.
            Assert.Null(LocalUtilsF.FindClientMatchByNameOnly("Invoice to ACME Pty Ltd", clients, new List<Client> { clients[0] }, false, out value));

            // With "sam" set as an equivalent of "samuel", the text matches the client with that
            // first name.
            _settings.WordEquivalentsNew = "samuel#!#sam,sammy|";
            Assert.Same(clients[1], LocalUtilsF.FindClientMatchByNameOnly("dear sam jones", clients, none, false, out value));

            _settings.ClientMatchFields = "Name|0,Tax Number|1,Business Number|2";
            // The text's digit run matches the business number stored with spaces, and the value
            // is returned without the spaces.
            Assert.Same(clients[1], LocalUtilsF.FindClientMatch(out var field, out value, "ABN 51824753556", clients, none, false));
            Assert.Equal("Business Number", field);
            Assert.Equal("51824753556", value);

            Assert.Null(LocalUtilsF.FindClientMatch(out field, out value, "nobody we know", clients, none, false));
            // With no match, the field is reported as "None".
            Assert.Equal("None", field);

            // One custom field, saved as the settings list saves it; a client whose field is empty matches nothing
            _settings.CustomMatchFields = "File No|0,";
            var byFileNo = new List<Client>
            {
                new Client { ID = "4", Name = "Yarra Trust", TypeName = "<typename><File_No></File_No></typename>" },
                new Client { ID = "5", Name = "Zed Trust", TypeName = "<typename><File_No>ZT-42</File_No></typename>" },
            };
            Assert.Same(byFileNo[1], LocalUtilsF.FindClientMatch(out field, out value, "Our ref ZT-42", byFileNo, none, false));
            Assert.Equal("File No", field);
            // The client whose File_No element is empty must not match the unrelated text.
            Assert.Null(LocalUtilsF.FindClientMatch(out field, out value, "nobody we know", byFileNo, none, false));
        }

        [Fact]
        public void FilesAreRenamedByStandardAndCustomRules()
        {
            _settings.AppendClientNameToFileName = "True";
            _settings.RemoveOriginalFileName = "True";
            _settings.ReplaceOriginalFileNameWith = "Invoice";
            // The original name is replaced, and the client name is appended after an underscore
            // with its spaces removed; the extension is kept.
            Assert.Equal("Invoice_AcmePtyLtd.pdf", LocalUtilsF.RenameFileWithOptions("scan 001.pdf", "text", "Acme Pty Ltd", false));

            _settings.RemoveOriginalFileName = "";
            _settings.AppendDateTimeStampToFileName = "True";
            // The timestamp goes last before the extension and is expected to have 8 to 14 digits.
            Assert.Matches(@"^Scan_AcmePtyLtd_\d{8,14}\.pdf$", LocalUtilsF.RenameFileWithOptions("Scan.pdf", "text", "Acme Pty Ltd", false));

            _settings.UseCustomRenameRule = "True";
            // Rule tokens are joined by underscores; a token with a tilde adds the text after the
            // tilde, ClientName keeps its spaces, and FileName drops the colon.
            _settings.CustomFileRenameRule = "Year~2024_Text~Tax_ClientName_FileName_DateStamp";
            _settings.FileRenameDateFormat = "dd-mm-yyyy";
            // The lower-case "mm" in the setting is expected to give the month, the same as the
            // "MM" format used here.
            Assert.Equal("2024_Tax_Acme and Co_scan 1_" + DateTime.Now.ToString("dd-MM-yyyy") + ".docx",
                LocalUtilsF.RenameFileWithOptions("scan: 1.docx", "text", "Acme and Co", false));
        }
    }
}
