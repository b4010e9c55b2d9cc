// Plain stand-in for Word (Microsoft.Office.Interop.Word.Document), the host program, which is
// not rebuilt: written for this project from what the program calls; not the vendor's code.
// SaveAs writes a plain HTML page of the document's text, one paragraph each.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public class Document
    {
        private readonly string _name;
        private readonly List<string> _paragraphs;

        internal Document(string name, List<string> paragraphs)
        {
            _name = name;
            _paragraphs = paragraphs;
        }

        /// <summary>The program only saves as wdFormatHTML, which is what is written.</summary>
        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments,
            ref object Password, ref object AddToRecentFiles, ref object WritePassword,
            ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat,
            ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding,
            ref object AddBiDiMarks)
        {
            var html = new StringBuilder();
            html.Append("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>")
                .Append(WebUtility.HtmlEncode(_name)).Append("</title></head><body>\n");
            foreach (var paragraph in _paragraphs)
            {
                html.Append("<p>").Append(WebUtility.HtmlEncode(paragraph)).Append("</p>\n");
            }
            html.Append("</body></html>\n");
            File.WriteAllText(FileName.ToString(), html.ToString(), new UTF8Encoding(false));
        }
    }
}
