// Plain stand-in for Word (Microsoft.Office.Interop.Word.Documents), the host program, which is
// not rebuilt: written for this project from what the program calls; not the vendor's code.
// Open reads the document's text: the paragraphs of a Word package (read with
// DocumentFormat.OpenXml), or the lines of any other file read as plain text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    public class Documents
    {
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly,
            ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate,
            ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate,
            ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            var path = FileName.ToString();
            List<string> paragraphs;
            try
            {
                using (var package = WordprocessingDocument.Open(path, false))
                {
                    paragraphs = package.MainDocumentPart.Document.Body.Descendants<W.Paragraph>()
                        .Select(p => string.Concat(p.Descendants<W.Text>().Select(t => t.Text))).ToList();
                }
            }
            catch (Exception)
            {
                paragraphs = File.ReadAllLines(path).ToList();
            }
            return new Document(Path.GetFileName(path), paragraphs);
        }
    }
}
