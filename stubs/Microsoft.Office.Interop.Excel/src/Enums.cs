// Plain stand-in for Excel (Microsoft.Office.Interop.Excel enumerations), the host program, which
// is not rebuilt: written for this project; not the vendor's code. Only the values the program uses.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlHtml = 44
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }
}
