using System.Windows;
using System.Windows.Controls;

namespace SollaRo.ScannedDocumentManager
{
    public partial class Logout365 : Window
    {
        public Logout365()
        {
            // Must run first; it assigns WebBrowserLogout365, used below.
            InitializeComponent();
            // The logout page's address is blank in this copy, and Navigate("") throws, so the
            // browser only goes there when there is an address.
            var logoutAddress = "";
            if (logoutAddress != "") WebBrowserLogout365.Navigate(logoutAddress);
        }
    }
}
