// Stand-in for iTextSharp 5.x, LocationTextExtractionStrategy: written for this project from what
// the program calls; not the vendor's code. Lays out PdfPig's words by their place on the page:
// lines from top to bottom, words from left to right, a space between words, "\n" between lines.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UglyToad.PdfPig.Content;

namespace iTextSharp.text.pdf.parser
{
    public class LocationTextExtractionStrategy
    {
        internal string GetResultantText(Page page)
        {
            var lines = new List<List<Word>>();
            foreach (var word in page.GetWords().Where(w => !string.IsNullOrWhiteSpace(w.Text))
                         .OrderByDescending(w => w.BoundingBox.Bottom))
            {
                // A word joins the line whose baseline is within half its height of its own.
                var line = lines.FirstOrDefault(l =>
                    Math.Abs(l[0].BoundingBox.Bottom - word.BoundingBox.Bottom) <=
                    Math.Max(l[0].BoundingBox.Height, word.BoundingBox.Height) / 2);
                if (line == null)
                {
                    line = new List<Word>();
                    lines.Add(line);
                }
                line.Add(word);
            }

            var sb = new StringBuilder();
            foreach (var line in lines)
            {
                if (sb.Length > 0)
                {
                    sb.Append('\n');
                }
                sb.Append(string.Join(" ", line.OrderBy(w => w.BoundingBox.Left).Select(w => w.Text)));
            }
            return sb.ToString();
        }
    }
}
