/*
 * Shows a help window whose heading and body are looked up by the Tag of the Border it is created
 * for. The texts come from an application-wide resource named "ToolTips", a dictionary from tag
 * string to a heading/body pair. The window height is scaled to the body length, and the close
 * image closes the window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SollaRo.ScannedDocumentManager.Controls
{
    /// <summary>
    /// Interaction logic for WtfTip.xaml
    /// </summary>
    public partial class WtfTip : Window
    {
        public WtfTip()
        {

        }

        public static readonly DependencyProperty HeadingProperty =
            DependencyProperty.Register("Heading", typeof(string), typeof(WtfTip));

        public string Heading
        {
            get { return (string)GetValue(HeadingProperty); }
            set { SetValue(HeadingProperty, value); }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(WtfTip));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }


        public WtfTip(Border control, Point position)
        {
            InitializeComponent();
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            // The label, text box and height stay at their XAML values in three cases: the
            // resource is missing, it is of another type, or the tag is not a key. control.Tag
            // must not be null, since ToString is called on it.
            if (Application.Current.Resources["ToolTips"] is Dictionary<string, KeyValuePair<string, string>> toolTips)
            {
                var tag = control.Tag;
                if (toolTips.ContainsKey(tag.ToString()))
                {
                    var toolTipItem = toolTips[tag.ToString()];
                    CalcHeight(toolTipItem.Value);
                    TextBoxText.Text = toolTipItem.Value;
                    LabelHeading.Content = toolTipItem.Key;
                }
            }
        }

        private void CalcHeight(string text)
        {
            // Height is 0.7 per character, capped at 800 characters. 300 characters give 210,
            // anything over 800 gives 560, and an empty text gives 0.
            int length = text.Length;
            if (length > 800) length = 800;
            Height = length * 0.7;
        }

        private void ImageCloseHelp_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }
    }
}
