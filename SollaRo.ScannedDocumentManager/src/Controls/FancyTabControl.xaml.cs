/*
 * Keeps ManualPreviewWindowF items in a list that is created on the first AddItem call, so _items
 * stays null until then and the items keep the order they were added in.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.SharePoint.Client;

namespace SollaRo.ScannedDocumentManager.Controls
{
    /// <summary>
    /// Interaction logic for FancyTabControl.xaml
    /// </summary>
    public partial class FancyTabControl : UserControl
    {
        private List<ManualPreviewWindowF> _items;

        public FancyTabControl()
        {
            InitializeComponent();
        }

        public void AddItem(ManualPreviewWindowF item)
        {
            if (_items == null) _items = new List<ManualPreviewWindowF>();
            _items.Add(item);
        }
    }
}
