using System.Windows;
using System.Windows.Controls;

namespace SollaRo.ScannedDocumentManager
{
    public partial class Logout365 : Window
    {
        public Logout365()
        {
            // Must run first; it assigns WebBrowserLogout365, used on the next line.
            InitializeComponent();
            WebBrowserLogout365.Navigate("");
        }
    }
}
