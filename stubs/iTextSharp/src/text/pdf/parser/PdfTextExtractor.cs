// Stand-in for iTextSharp 5.x, PdfTextExtractor: written for this project from what the program
// calls; not the vendor's code. The page is read by PdfPig.
namespace iTextSharp.text.pdf.parser
{
    public static class PdfTextExtractor
    {
        // Pages are numbered from 1, as in iText.
        public static string GetTextFromPage(PdfReader reader, int pageNumber, LocationTextExtractionStrategy strategy)
        {
            return strategy.GetResultantText(reader.Document.GetPage(pageNumber));
        }
    }
}
