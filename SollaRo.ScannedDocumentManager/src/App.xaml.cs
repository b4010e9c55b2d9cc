using System.Windows;

namespace SollaRo.ScannedDocumentManager
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
