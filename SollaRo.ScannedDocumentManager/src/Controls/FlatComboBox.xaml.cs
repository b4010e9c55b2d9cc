/*
 * Hosts an empty grid and only loads its markup, so it behaves as a plain UserControl.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SollaRo.ScannedDocumentManager.Controls
{
    /// <summary>
    /// Interaction logic for FlatComboBox.xaml
    /// </summary> 
    public partial class FlatComboBox : UserControl
    {
        public FlatComboBox()
        {
            InitializeComponent();
        }
    }
}
