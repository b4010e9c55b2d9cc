// Plain stand-in for Word (Microsoft.Office.Interop.Word.WdSaveFormat), the host program, which is
// not rebuilt: written for this project; not the vendor's code. Only the value the program uses.
namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat
    {
        wdFormatHTML = 8
    }
}
