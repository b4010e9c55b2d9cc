// Plain stand-in for Excel (Microsoft.Office.Interop.Excel.Workbook), the host program, which is
// not rebuilt: written for this project from what the program calls; not the vendor's code.
// SaveAs writes a plain HTML page: each worksheet's name, then its cells' text in a table.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        private readonly string _name;
        private readonly List<KeyValuePair<string, List<List<string>>>> _sheets;

        internal Workbook(string name, List<KeyValuePair<string, List<List<string>>>> sheets)
        {
            _name = name;
            _sheets = sheets;
        }

        /// <summary>The program only saves as xlHtml, which is what is written.</summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode,
            object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout,
            object Local)
        {
            var html = new StringBuilder();
            html.Append("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>")
                .Append(WebUtility.HtmlEncode(_name)).Append("</title></head><body>\n");
            foreach (var sheet in _sheets)
            {
                html.Append("<h2>").Append(WebUtility.HtmlEncode(sheet.Key)).Append("</h2>\n<table border=\"1\">\n");
                foreach (var row in sheet.Value)
                {
                    html.Append("<tr>");
                    foreach (var cell in row)
                    {
                        html.Append("<td>").Append(WebUtility.HtmlEncode(cell)).Append("</td>");
                    }
                    html.Append("</tr>\n");
                }
                html.Append("</table>\n");
            }
            html.Append("</body></html>\n");
            File.WriteAllText(Filename.ToString(), html.ToString(), new UTF8Encoding(false));
        }

        /// <summary>Nothing is kept open, so there is nothing to close.</summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }
}
