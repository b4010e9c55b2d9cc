// Stand-in for Xceed DocX (Xceed.Document.NET.Paragraph): written for this project from what the
// program calls; not the vendor's code. The text is read from the OpenXml paragraph: its text
// runs, with a tab as "\t" and a line break as "\n".
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Xceed.Document.NET
{
    public class Paragraph
    {
        internal Paragraph(string text)
        {
            Text = text;
        }

        public string Text { get; }

        internal static List<Paragraph> Of(OpenXmlElement root)
        {
            return root == null
                ? new List<Paragraph>()
                : root.Descendants<W.Paragraph>().Select(p => new Paragraph(TextOf(p))).ToList();
        }

        internal static string TextOf(W.Paragraph paragraph)
        {
            var sb = new StringBuilder();
            foreach (var e in paragraph.Descendants())
            {
                if (e is W.Text t)
                {
                    sb.Append(t.Text);
                }
                else if (e is W.TabChar)
                {
                    sb.Append('\t');
                }
                else if (e is W.Break || e is W.CarriageReturn)
                {
                    sb.Append('\n');
                }
            }
            return sb.ToString();
        }
    }
}
