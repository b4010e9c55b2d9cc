/*
 * Shows one rule as a draggable tile with a label, an optional text box and one of two layouts: a
 * full rule panel 78 high or a compact panel 22 high. DisplayMe, called by both parameterized
 * constructors, sets the label, text and layout and attaches the text handlers. Typed input is
 * limited to letters, digits and whitespace, and edits are forwarded through TextChangedHere.
 * Moving with the left button down outside the text box starts a drag that carries the tile
 * itself. Dropped strings that name a valid brush are accepted as Copy or Move depending on the
 * Ctrl key.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SollaRo.ScannedDocumentManager.ControlsX
{
    /// <summary>
    /// Interaction logic for FileRenameRuleX.xaml
    /// </summary>
    public partial class FileRenameRuleX : UserControl
    {
        public delegate void CustomTextChangedEventHandler(TextBox sender, EventArgs e);
        public event CustomTextChangedEventHandler TextChangedHere;
        public bool ShowText { get; set; }
        public string CustomText { get; set; }
        public string MyName { get; set; }

        public FileRenameRuleX()
        {
            InitializeComponent();
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
        }

        public FileRenameRuleX(string tag, string showThisText, bool showText, bool isGarbage)
        {
            InitializeComponent();
            DisplayMe(tag, showThisText, showText, isGarbage);
        }

        public FileRenameRuleX(FileRenameRuleX original, string tag, string showThisText, bool showText, bool isGarbage)
        {
            InitializeComponent();
            DisplayMe(tag, showThisText, showText, isGarbage);
        }


        private void DisplayMe(string tag, string showThisText, bool showText, bool isGarbage)
        {
            LabelRule.Content = tag;
            LabelRuleGarbage.Content = tag;
            Tag = tag;
            CustomText = showThisText;
            MyName = tag;
            // An empty or single-space text falls back to the tag: tag "Date" with text "" gives
            // CustomText "Date". A null text is not replaced.
            if (CustomText == "" || CustomText == " ") CustomText = Tag.ToString();
            if (showText)
            {
                ShowText = true;
                TextBoxRule.Visibility = Visibility.Visible;
                // The box shows the raw showThisText, not the fallback, unless CustomText is
                // "Text", which leaves it empty. Tag "Text" with text " " gives CustomText "Text"
                // and an empty box.
                if (CustomText != "Text")
                {
                    TextBoxRule.Text = showThisText;
                }
                else
                {
                    TextBoxRule.Text = "";
                }
            }
            else
            {
                ShowText = false;
                TextBoxRule.Visibility = Visibility.Collapsed;
            }
            if (isGarbage)
            {
                PanelRule.Visibility = Visibility.Collapsed;
                PanelGarbage.Visibility = Visibility.Visible;
                this.Height = 22;
            }
            else
            {
                PanelRule.Visibility = Visibility.Visible;
                PanelGarbage.Visibility = Visibility.Collapsed;
                this.Height = 78;
            }
            // Subscribed after the box is filled, so filling it here does not raise
            // TextChangedHere. DisplayMe runs once per instance, so each handler is attached once.
            TextBoxRule.TextChanged += TextBoxRule_TextChanged;
            TextBoxRule.PreviewTextInput += TextBoxRule_PreviewTextInput;
        }

        private void TextBoxRule_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Any typed character outside ASCII letters, digits and whitespace is cancelled by
            // marking the event handled. "a" or "7" gets through; "-" or "é" does not.
            var regex = new Regex("[^a-zA-Z0-9\\s]");
            if (regex.IsMatch(e.Text.ToString()))
            {
                e.Handled = true;
            }
        }

        private void TextBoxRule_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Forwards the text box, not this tile, as the sender, together with the original
            // TextChanged arguments.
            if (TextChangedHere != null)
            {
                TextChangedHere(TextBoxRule, e);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            try
            {
                // Moves over the text box are skipped, so selecting text there does not start a
                // drag. The cast throws when the source is not a FrameworkElement; that and any
                // other exception is swallowed, and the move is ignored.
                string name = ((FrameworkElement)e.OriginalSource).Name;
                if (name == "TextBoxRule") return;
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    DataObject data = new DataObject();
                    // The data carries PanelRule.Height under "Double" and the tile itself under
                    // "Object". DoDragDrop returns only when the drag ends.
                    data.SetData("Double", PanelRule.Height);
                    data.SetData("Object", this);
                    DragDrop.DoDragDrop(this, data, DragDropEffects.Copy | DragDropEffects.Move);
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            base.OnGiveFeedback(e);
            // Copy is checked first, so an effect of Copy | Move shows the cross, and only an
            // effect with neither flag, such as None, shows SizeAll. Marking the event handled
            // keeps the default drag cursors from replacing these.
            if (e.Effects.HasFlag(DragDropEffects.Copy))
            {
                Mouse.SetCursor(System.Windows.Input.Cursors.Cross);
            }
            else if (e.Effects.HasFlag(DragDropEffects.Move))
            {
                Mouse.SetCursor(System.Windows.Input.Cursors.Cross);
            }
            else
            {
                Mouse.SetCursor(System.Windows.Input.Cursors.SizeAll);
            }
            e.Handled = true;
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            // Only string data that parses as a brush is accepted and handled; other data, such
            // as a tile dropped on this one, falls through with the effects unchanged to the slot
            // panel's handler.
            if (e.Data.GetDataPresent(DataFormats.StringFormat))
            {
                string color = (string)e.Data.GetData(DataFormats.StringFormat);
                BrushConverter bc = new BrushConverter();
                if (bc.IsValid(color))
                {
                    // The Ctrl key decides the effect the same way as in OnDragOver, so the effect
                    // shown during the drag matches the one reported on drop.
                    if (e.KeyStates.HasFlag(DragDropKeyStates.ControlKey))
                    {
                        e.Effects = DragDropEffects.Copy;
                    }
                    else
                    {
                        e.Effects = DragDropEffects.Move;
                    }
                    e.Handled = true;
                }
            }
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            // Starts from None so drags that cannot be accepted show the no-drop cursor; only an
            // accepted one is handled, so a dragged tile goes on to the slot panel, which sets its
            // own effect.
            e.Effects = DragDropEffects.None;
            if (e.Data.GetDataPresent(DataFormats.StringFormat))
            {
                string color = (string)e.Data.GetData(DataFormats.StringFormat);
                BrushConverter bc = new BrushConverter();
                if (bc.IsValid(color))
                {
                    if (e.KeyStates.HasFlag(DragDropKeyStates.ControlKey))
                    {
                        e.Effects = DragDropEffects.Copy;
                    }
                    else
                    {
                        e.Effects = DragDropEffects.Move;
                    }
                    e.Handled = true;
                }
            }
        }


        private void UpdateText(object sender, TextChangedEventArgs e)
        {
            // CustomText follows the box only when this runs. The TextChanged handler attached in
            // DisplayMe does not update it.
            CustomText = TextBoxRule.Text;
        }

        private void TextBoxRule_OnMouseMove(object sender, MouseEventArgs e)
        {
        }
    }
}
