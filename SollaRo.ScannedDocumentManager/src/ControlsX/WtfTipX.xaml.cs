/*
 * Borderless help window that closes when its close image is pressed or when it loses activation.
 * Its heading and text come from the application resource "ToolTips", a dictionary keyed by the
 * clicked image's Tag. Each entry's Key is the heading and its Value is the body text.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SollaRo.ScannedDocumentManager.ControlsX
{
    public partial class WtfTipX
    {
        public static readonly DependencyProperty HeadingProperty =
                DependencyProperty.Register("Heading", typeof(string), typeof(WtfTipX));
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(WtfTipX));

        public WtfTipX()
        {
        }

        public string Heading
        {
            get => (string)GetValue(HeadingProperty);
            set => SetValue(HeadingProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public WtfTipX(Image control, Point position)
        {
            InitializeComponent();
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);


            // If the resource is missing, is of another type, or has no entry for the Tag, the
            // heading and text stay empty. The image's Tag must be non-null because ToString is
            // called on it.
            if (Application.Current.Resources["ToolTips"] is Dictionary<string, KeyValuePair<string, string>> toolTips)
            {
                var tag = control.Tag;
                if (toolTips.ContainsKey(tag.ToString()))
                {
                    var toolTipItem = toolTips[tag.ToString()];
                    TextBoxText.Text = toolTipItem.Value;
                    LabelHeading.Content = toolTipItem.Key;
                }
            }
        }

        private void ImageCloseHelp_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private bool _closing;

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            _closing = !e.Cancel;
        }

        /// <summary>
        /// Any loss of activation, such as a click on another window, closes the tip. Closing the
        /// active tip (its close image) deactivates it too: it is then already closing, and WPF
        /// refuses a second Close, so neither the Deactivated handlers nor Close run again.
        /// </summary>
        protected override void OnDeactivated(System.EventArgs e)
        {
            if (_closing) return;
            base.OnDeactivated(e);
            if (!_closing) this.Close();
        }
    }
}
