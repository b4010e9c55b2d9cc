/*
 * Draws an on/off switch as a coloured panel that sits on the right showing OnText when on, and on
 * the left showing OffText when off. Only the five-argument constructor sets the texts and
 * colours, hooks the mouse handler and picks the initial state; the parameterless constructor only
 * sets Language. A click flips the state and then raises FancyToggleChangedHandlerEvent, while
 * calling TurnOn or TurnOff from code raises nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SollaRo.ScannedDocumentManager.Controls
{
    /// <summary>
    /// Interaction logic for FancyToggle.xaml
    /// </summary>
    public partial class FancyToggle : UserControl
    {
        #region Delegates

        public delegate void FancyToggleChanged(object sender, object e);

        #endregion
        #region Events/Handlers

        public event FancyToggleChanged FancyToggleChangedHandlerEvent;

        #endregion

        #region Properties

        public string OffText { get; set; }
        public string OnText { get; set; }
        public bool IsOn { get; set; }
        public SolidColorBrush OnColor { get; set; }
        public SolidColorBrush OffColor { get; set; }

        #endregion

        #region Constructors

        public FancyToggle()
        {
            InitializeComponent();
            // Takes the language from the current culture, so culture-aware text formatting inside
            // the control follows the user's locale.
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(
                System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
        }

        public FancyToggle(string onText, string offText, SolidColorBrush onColor, SolidColorBrush offColor,
            bool offAsDefault)
        {
            InitializeComponent();

            OffText = offText;
            OnText = onText;
            OnColor = onColor;
            OffColor = offColor;

            // The border always uses OnColor, whatever the current state is.
            BorderSetOnOff.BorderBrush = OnColor;

            GridOnOff.MouseDown += PanelOnOff_MouseDown;

            // The initial state is set without raising the change event, because the event is
            // raised only in the mouse handler.
            if (offAsDefault)
            {
                TurnOff();
            }
            else
            {
                TurnOn();
            }
        }

        #endregion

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
            // Raised after the state and visuals have changed, so handlers read the new IsOn.
            FancyToggleChangedHandlerEvent?.Invoke(this, null);
        }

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
