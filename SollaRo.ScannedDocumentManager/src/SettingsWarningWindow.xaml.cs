/*
 * Shows a window that lists invalid settings. The three-argument constructor fills the header, the
 * message and one list entry per string, and the close button closes the window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SollaRo.ScannedDocumentManager.Classes.Helper;

namespace SollaRo.ScannedDocumentManager
{
    /// <summary>
    /// Interaction logic for SettingsWarningWindow.xaml
    /// </summary>
    public partial class SettingsWarningWindow : Window
    {
        public SettingsWarningWindow()
        {
            InitializeComponent();
            ButtonClose.Click += ButtonClose_Click;
        }
        /// <summary>
        /// Items are added as they are, in the order given. An empty sequence leaves the list
        /// empty.
        /// </summary>
        public SettingsWarningWindow(string header, string message, IEnumerable<string> invalidSettings)
        {
            InitializeComponent();
            ButtonClose.Click += ButtonClose_Click;

            LabelHeader.Content = header;
            TextBoxMessage.Text = message;
            // Clearing first removes any items that the XAML placed in the list.
            ListBoxErrors.Items.Clear();

            foreach (string invalidSetting in invalidSettings)
            {
                ListBoxErrors.Items.Add(invalidSetting);
            }
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
