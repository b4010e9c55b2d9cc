// Stand-in for Xceed DocX (Xceed.Document.NET headers and footers): written for this project from
// what the program calls; not the vendor's code. First, Odd and Even are the section's first-page,
// default and even-page header (footer); each is null when the document has none.
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;

namespace Xceed.Document.NET
{
    public class Headers
    {
        public Header First { get; internal set; }
        public Header Odd { get; internal set; }
        public Header Even { get; internal set; }
    }

    public class Footers
    {
        public Footer First { get; internal set; }
        public Footer Odd { get; internal set; }
        public Footer Even { get; internal set; }
    }

    public class Header
    {
        internal Header(OpenXmlElement root)
        {
            Paragraphs = Paragraph.Of(root);
        }

        public List<Paragraph> Paragraphs { get; }
    }

    public class Footer
    {
        internal Footer(OpenXmlElement root)
        {
            Paragraphs = Paragraph.Of(root);
        }

        public List<Paragraph> Paragraphs { get; }
    }
}
