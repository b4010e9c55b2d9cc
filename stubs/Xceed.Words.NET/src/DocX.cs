// Stand-in for Xceed DocX (Xceed.Words.NET.DocX): written for this project from what the program
// calls; not the vendor's code. The .docx package is read with DocumentFormat.OpenXml.
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Xceed.Document.NET;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Xceed.Words.NET
{
    public class DocX : IDisposable
    {
        private readonly WordprocessingDocument _package;

        private DocX(WordprocessingDocument package)
        {
            _package = package;
            var main = package.MainDocumentPart;
            // The headers and footers are those of the document's last section (the body's own
            // section properties).
            var section = main.Document.Body.Elements<W.SectionProperties>().LastOrDefault();
            Headers = new Headers
            {
                First = Root<W.HeaderReference>(main, section, W.HeaderFooterValues.First) is OpenXmlElement hf ? new Header(hf) : null,
                Odd = Root<W.HeaderReference>(main, section, W.HeaderFooterValues.Default) is OpenXmlElement ho ? new Header(ho) : null,
                Even = Root<W.HeaderReference>(main, section, W.HeaderFooterValues.Even) is OpenXmlElement he ? new Header(he) : null
            };
            Footers = new Footers
            {
                First = Root<W.FooterReference>(main, section, W.HeaderFooterValues.First) is OpenXmlElement ff ? new Footer(ff) : null,
                Odd = Root<W.FooterReference>(main, section, W.HeaderFooterValues.Default) is OpenXmlElement fo ? new Footer(fo) : null,
                Even = Root<W.FooterReference>(main, section, W.HeaderFooterValues.Even) is OpenXmlElement fe ? new Footer(fe) : null
            };
        }

        /// <summary>
        /// The root element of the header (footer) part that the section references with the given
        /// type (a reference without a type is the default one), or null.
        /// </summary>
        private static OpenXmlElement Root<TReference>(MainDocumentPart main, W.SectionProperties section,
            W.HeaderFooterValues type) where TReference : W.HeaderFooterReferenceType
        {
            var reference = section?.Elements<TReference>().FirstOrDefault(r =>
                (r.Type == null ? W.HeaderFooterValues.Default : r.Type.Value) == type);
            if (reference?.Id?.Value == null)
            {
                return null;
            }
            return main.GetPartById(reference.Id.Value).RootElement;
        }

        public static DocX Load(Stream stream)
        {
            return new DocX(WordprocessingDocument.Open(stream, false));
        }

        public Headers Headers { get; }

        public Footers Footers { get; }

        /// <summary>The body's paragraphs, one line each.</summary>
        public string Text
        {
            get
            {
                return string.Join("\n", _package.MainDocumentPart.Document.Body
                    .Descendants<W.Paragraph>()
                    .Select(Xceed.Document.NET.Paragraph.TextOf));
            }
        }

        public void Dispose()
        {
            _package.Dispose();
        }
    }
}
