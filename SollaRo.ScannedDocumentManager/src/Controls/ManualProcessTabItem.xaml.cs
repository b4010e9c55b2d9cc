/*
 * A TabItem whose markup holds one empty stack panel named PanelAdd, with a settable TabName
 * string beside it.
 */
using System.Windows;
using System.Windows.Controls;

namespace SollaRo.ScannedDocumentManager.Controls
{
    /// <summary>
    /// Interaction logic for ManualProcessTabItem.xaml
    /// </summary>
    public partial class ManualProcessTabItem : TabItem
    {
        public string TabName { get; set; }

        public ManualProcessTabItem()
        {
            InitializeComponent();
        }
    }
}
