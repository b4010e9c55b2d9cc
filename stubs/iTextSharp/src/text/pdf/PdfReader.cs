// Stand-in for iTextSharp 5.x, PdfReader: written for this project from what the program calls;
// not the vendor's code. The PDF is opened and read by PdfPig.
using System;
using UglyToad.PdfPig;

namespace iTextSharp.text.pdf
{
    public class PdfReader : IDisposable
    {
        internal readonly PdfDocument Document;

        public PdfReader(string filename)
        {
            Document = PdfDocument.Open(filename);
        }

        public int NumberOfPages
        {
            get { return Document.NumberOfPages; }
        }

        public void Dispose()
        {
            Document.Dispose();
        }
    }
}
