/*
 * Maps a file name to the path of an icon image by looking for known extensions anywhere in the
 * lower-cased name, for one-way binding use.
 */
using System;
using System.Windows.Data;

namespace SollaRo.ScannedDocumentManager {
    public class FileNameToImageConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture) {
            // Checks run in order and match substrings, not endings, so "a.pdf.doc" yields the PDF
            // icon; IndexOf greater than zero ignores a match at position 0, so ".pdf" alone falls
            // to the default.
            if (value != null && value.ToString().ToLower().IndexOf(".pdf", StringComparison.Ordinal) > 0) {
                return "Images/Pdf100.png";
            }
            if (value != null && value.ToString().ToLower().IndexOf(".xls", StringComparison.Ordinal) > 0) {
                return "Images/Xls100.png";
            }
            if (value != null && value.ToString().ToLower().IndexOf(".csv", StringComparison.Ordinal) > 0) {
                return "Images/Xls100.png";
            }
            if (value != null && value.ToString().ToLower().IndexOf(".doc", StringComparison.Ordinal) > 0) {
                return "Images/Doc100.png";
            }
            return "Images/Pdf100.png";
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture) {
            return null;
        }
    }
}
