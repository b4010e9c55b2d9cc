// Stand-in for iTextSharp 5.x, iTextSharp.text.Rectangle: written for this project; not the
// vendor's code. The program only names the type (a field and a constructor parameter of
// ManualPreviewWindowF.RectAndText) and uses none of its members.
namespace iTextSharp.text
{
    public class Rectangle
    {
    }
}
