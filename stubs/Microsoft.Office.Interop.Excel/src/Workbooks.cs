// Plain stand-in for Excel (Microsoft.Office.Interop.Excel.Workbooks), the host program, which is
// not rebuilt: written for this project from what the program calls; not the vendor's code.
// Open reads the text of every visible worksheet's cells with EPPlus.
using System.Collections.Generic;
using System.IO;
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        public Workbook Open(string Filename)
        {
            var sheets = new List<KeyValuePair<string, List<List<string>>>>();
            using (var package = new ExcelPackage(new FileInfo(Filename)))
            {
                foreach (var sheet in package.Workbook.Worksheets)
                {
                    if (sheet.Hidden != eWorkSheetHidden.Visible)
                    {
                        continue;
                    }
                    var rows = new List<List<string>>();
                    if (sheet.Dimension != null)
                    {
                        for (var row = sheet.Dimension.Start.Row; row <= sheet.Dimension.End.Row; row++)
                        {
                            var cells = new List<string>();
                            for (var col = sheet.Dimension.Start.Column; col <= sheet.Dimension.End.Column; col++)
                            {
                                cells.Add(sheet.Cells[row, col].Text);
                            }
                            rows.Add(cells);
                        }
                    }
                    sheets.Add(new KeyValuePair<string, List<List<string>>>(sheet.Name, rows));
                }
            }
            return new Workbook(Path.GetFileName(Filename), sheets);
        }

        /// <summary>Workbooks are not kept open, so there is nothing to close.</summary>
        public void Close()
        {
        }
    }
}
