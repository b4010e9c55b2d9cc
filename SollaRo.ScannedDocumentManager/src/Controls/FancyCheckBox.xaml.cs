/*
 * Implements an image-based checkbox. A mouse-down anywhere on the grid flips IsChecked and swaps
 * between two bitmaps that are loaded once in the constructor. Listeners are notified through
 * FancyCheckBoxChangedHandlerEvent. ImageCheck has no source until CheckOn or CheckOff is first
 * called. MyText is a dependency property that defaults to "CheckBox Label".
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace SollaRo.ScannedDocumentManager.Controls
{
    /// <summary>
    /// Interaction logic for FancyCheckBox.xaml
    /// </summary>
    public partial class FancyCheckBox : UserControl
    {
        /// <summary>
        /// A plain property: assigning it directly neither changes the image nor raises the event,
        /// so go through CheckOn or CheckOff to keep them in step.
        /// </summary>
        public bool IsChecked { get; set; }

        #region Attributes

        private readonly BitmapImage _checked;
        private readonly BitmapImage _notchecked;

        #endregion
        #region Delegates

        public delegate void FancyCheckBoxChanged(object sender, object e);

        #endregion
        #region Events/Handlers

        public event FancyCheckBoxChanged FancyCheckBoxChangedHandlerEvent;

        #endregion

        #region Properties
        public string MyText
        {
            get { return (string)GetValue(MyTextProperty); }
            set { SetValue(MyTextProperty, value); }
        } // MyText
         #endregion
        public FancyCheckBox()
        {
            // Setting DataContext before InitializeComponent makes any binding in the markup
            // resolve against this control, for example against MyText.
            DataContext = this;
            InitializeComponent();
            // Both images are resources of the assembly whose name is stored under "AppName" in
            // Application.Current.Properties, so that entry must be set before the control is
            // constructed.
            var iconPathChecked = "pack://application:,,,/" + Application.Current.Properties["AppName"] + ";component/" + "Images/CheckOn.png";
            var iconPathNotChecked = "pack://application:,,,/" + Application.Current.Properties["AppName"] + ";component/" + "Images/CheckOff.png";
            _checked = new BitmapImage();
            _checked.BeginInit();
            _checked.UriSource = new Uri(iconPathChecked);
            _checked.EndInit();

            _notchecked = new BitmapImage();
            
            _notchecked.BeginInit();
            _notchecked.UriSource = new Uri(iconPathNotChecked);
            _notchecked.EndInit();

            GridCheck.MouseDown += GridCheck_MouseDown;
        }
        public static readonly DependencyProperty MyTextProperty =
        DependencyProperty.Register("MyText", typeof(string), typeof(FancyCheckBox),
        new PropertyMetadata("CheckBox Label")
        ); // MyText


        private void GridCheck_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (IsChecked)
            {
                CheckOff();
            }
            else
            {
                CheckOn();
            }
        }

        /// <summary>
        /// Passing raiseEvent false lets code restore a saved state without firing the change
        /// handler. Mouse clicks always use the default, which is true.
        /// </summary>
        public void CheckOn(bool raiseEvent = true)
        {
            IsChecked = true;
            ImageCheck.Source = _checked;

            if (raiseEvent)
                FancyCheckBoxChangedHandlerEvent?.Invoke(this, null);

        }

        public void CheckOff(bool raiseEvent = true)
        {
            IsChecked = false;
            ImageCheck.Source = _notchecked;
            if(raiseEvent)
            FancyCheckBoxChangedHandlerEvent?.Invoke(this, null);
        }
    }
}
