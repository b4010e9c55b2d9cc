/*
 * Builds the visual for one client in the results dropdown from two bound values: the client's
 * Query string and the client itself. The result is a TextBlock carrying a tooltip with the client
 * code, name and any groups, plus the name split into runs with the first occurrence of the query
 * underlined. When the group list also contains the query, the runs are replaced by a small grey
 * "Group" prefix and the plain name. The conversion is one-way.
 */
using System;
using SollaRo.CommonServicesReference.CommonClasses;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace SollaRo.ScannedDocumentManager.Controls
{
    public class HighlightPartOfTextConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-string query, including a client whose Query was never set, produces no
            // content for that item.
            if (!(values[0] is string dataToFormat)) return null;
            string clientCode = "";
            string clientName = "";
            string groups = "";
            Client client = (values[1] as Client);
            if (client != null)
            {
                clientCode = client.Title;
                if (string.IsNullOrEmpty(client.Title)) {
                    clientCode = client.ID;
                }
                clientName = client.Name; 
                groups = client.GroupsList;
            }
             
            // For highlighting partial text,
            var textBlock = new TextBlock();
            string tooltip = "Client code: " + clientCode + Environment.NewLine + "Name: "+clientName;
            if (groups != "")
            {
                tooltip = tooltip + Environment.NewLine + "Group: " + groups;
            }
            textBlock.ToolTip = tooltip;

            // highlight search term
            int indx = clientName.ToLower().IndexOf(dataToFormat.ToLower(), StringComparison.Ordinal);
            // A name that does not contain the query leaves the TextBlock without inlines, so only
            // the group branch below can give it visible text. Example: name "Acme Trading" and
            // query "trad" give index 5, split into "Acme ", an underlined "Trad" and "ing".
            if (indx >= 0)
            {
                string firstPart = clientName.Substring(0, indx);
                string searchTerm = clientName.Substring(indx, dataToFormat.Length);
                string lastPart = clientName.Substring(indx + dataToFormat.Length);
                textBlock.Inlines.Clear();
                textBlock.Inlines.Add(new Run { Text = firstPart });
                textBlock.Inlines.Add(new Run { Text = searchTerm, TextDecorations = TextDecorations.Underline });
                textBlock.Inlines.Add(new Run { Text = lastPart });
            }
            
            // highlight group names that contain search term
            if (groups != null) { 
                // A group match takes precedence: the name runs built above are cleared and the
                // name is shown whole, without underlining.
                if (groups.ToLower().IndexOf(dataToFormat.ToLower(), StringComparison.Ordinal) >= 0)
                {
                    int grpIndx = groups.ToLower().IndexOf(dataToFormat.ToLower(), StringComparison.Ordinal);
                    if (grpIndx >= 0)
                    {
                        textBlock.Inlines.Clear();
                        textBlock.Inlines.Add(new Run { Text = "Group  ", FontSize = 10, Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Gray) });
                        textBlock.Inlines.Add(new Run { Text = clientName });
                    }
                } 
            }
            return textBlock;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
