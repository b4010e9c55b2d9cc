/*
 * Shows a two-state switch. When on, a panel moves right and shows OnColor and OnText; when off,
 * it moves left and shows OffColor and OffText. A click on GridOnOff flips the state through
 * TurnOn or TurnOff and then raises FancyToggleChangedHandlerEvent with a null argument, so
 * handlers already see the new IsOn.
 */
using SollaRo.ScannedDocumentManager.ControlsX;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SollaRo.ScannedDocumentManager.ControlsX
{
    /// <summary>
    /// Interaction logic for FancyToggleX.xaml
    /// </summary>
    public partial class FancyToggleX : UserControl
    {
        public delegate void FancyToggleChanged(object sender, object e);
        public event FancyToggleChanged FancyToggleChangedHandlerEvent;
        public string OffText { get; set; }
        public string OnText { get; set; }
        public bool IsOn { get; set; }
        public SolidColorBrush OnColor { get; set; }
        public SolidColorBrush OffColor { get; set; }

        public FancyToggleX()
        {
            InitializeComponent();
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
        }

        /// <summary>
        /// Only this constructor subscribes to GridOnOff.MouseDown, so a toggle built with the
        /// parameterless one does not react to clicks. The border takes OnColor whatever the
        /// starting state.
        /// </summary>
        public FancyToggleX(string onText, string offText, SolidColorBrush onColor, SolidColorBrush offColor, bool offAsDefault)
        {
            InitializeComponent();
            OffText = offText;
            OnText = onText;
            OnColor = onColor;
            OffColor = offColor;
            BorderSetOnOff.BorderBrush = OnColor;
            GridOnOff.MouseDown += PanelOnOff_MouseDown;
            // The initial TurnOff or TurnOn sets IsOn without raising the change event.
            if (offAsDefault)
            {
                TurnOff();
            }
            else
            {
                TurnOn();
            }
        }

        private void PanelOnOff_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (IsOn)
            {
                TurnOff();
            }
            else
            {
                TurnOn();
            }
            FancyToggleChangedHandlerEvent?.Invoke(this, null);
        }

        /// <summary>
        /// Calling TurnOn or TurnOff directly updates IsOn and the display but raises no event.
        /// Only a click raises it.
        /// </summary>
        public void TurnOn()
        {
            IsOn = true;
            TextControl.Text = OnText;
            PanelOnOff.HorizontalAlignment = HorizontalAlignment.Right;
            PanelOnOff.Background = OnColor;
        }

        public void TurnOff()
        {
            IsOn = false;
            TextControl.Text = OffText;
            PanelOnOff.HorizontalAlignment = HorizontalAlignment.Left;
            PanelOnOff.Background = OffColor;
        }
    }
}
