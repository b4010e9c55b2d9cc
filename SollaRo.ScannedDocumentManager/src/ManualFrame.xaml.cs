/*
 * Code-behind for a window whose only work is building its XAML-declared layout when it is
 * constructed.
 */
using SollaRo.ScannedDocumentManager.Classes;
using System.Windows;
using System.Windows.Controls;

namespace SollaRo.ScannedDocumentManager
{
    /// <summary>
    /// Interaction logic for ManualFrame.xaml
    /// </summary>
    public partial class ManualFrame : Window
    {
        public ManualFrame()
        {
            // Loads the markup's empty grid as this window's content.
            InitializeComponent();
        }
    }
}
