// Plain stand-in for Excel (Microsoft.Office.Interop.Excel), the host program, which is not
// rebuilt: written for this project from what the program calls; not the vendor's code. No Excel
// runs: "opening" a workbook reads its cells, and "saving it as HTML" writes a plain HTML page.
namespace Microsoft.Office.Interop.Excel
{
    public class ApplicationClass
    {
        /// <summary>Kept only; there are no dialogs to show.</summary>
        public bool DisplayAlerts { get; set; }

        public Workbooks Workbooks { get; } = new Workbooks();

        /// <summary>Nothing runs, so there is nothing to close.</summary>
        public void Quit()
        {
        }
    }
}
