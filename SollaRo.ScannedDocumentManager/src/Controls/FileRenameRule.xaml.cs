/*
 * Shows one draggable tile for one part of a file-naming rule: a caption, an optional text box for
 * custom text limited to letters, digits and whitespace, and, for a DateStamp tile, a preview of
 * the date pattern. When isGarbage is set, the tile shrinks to a caption-only strip instead.
 * DisplayMe is reached only from the constructors that take parameters. It fills the labels, text
 * box and height, then attaches the input filter and the TextChangedHere relay. CustomText follows
 * the box through the UpdateText handler wired in XAML. Moving the mouse with the left button down
 * starts a drag that carries the tile itself under the "Object" format.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SollaRo.ScannedDocumentManager.Controls
{
    /// <summary>
    /// Interaction logic for FileRenameRule.xaml
    /// </summary>
    public partial class FileRenameRule : UserControl
    {
        public delegate void CustomTextChangedEventHandler(TextBox sender, EventArgs e);
        /// <summary>
        /// Raised with the inner TextBox as sender on every text change, but only after DisplayMe
        /// has attached TextBoxRule_TextChanged, so a tile built with the parameterless constructor
        /// never raises it.
        /// </summary>
        public event CustomTextChangedEventHandler TextChangedHere;
        public bool ShowText { get; set; }
        /// <summary>
        /// Starts as showThisText, or as the tag when that is empty or a single space, and
        /// afterwards follows whatever the text box holds.
        /// </summary>
        public string CustomText { get; set; }
        public string MyName { get; set; }
        public string DateFormat { get; set; }
        public FileRenameRule()
        {
            InitializeComponent();
            // Only this constructor sets Language, so culture-aware formatting inside the tile
            // follows the current culture only for tiles built this way.
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
        }

        /// <summary>
        /// dateFormat is read only when tag is "DateStamp", and it must then be non-null because
        /// Replace is called on it.
        /// </summary>
        public FileRenameRule(string tag, string showThisText, bool showText, bool isGarbage, string dateFormat)
        {
            InitializeComponent();
            DisplayMe(tag, showThisText, showText, isGarbage, dateFormat);
        }
        public FileRenameRule(FileRenameRule original, string tag, string showThisText, bool showText, bool isGarbage, string dateFormat)
        {
            InitializeComponent();
            DisplayMe(tag, showThisText, showText, isGarbage, dateFormat);
        }

        private void DisplayMe(string tag, string showThisText, bool showText, bool isGarbage, string dateFormat)
        {
            LabelRule.Content = tag;
            LabelRuleGarbage.Content = tag;
            // Tag and MyName both end up holding the same tag string that the labels show.
            Tag = tag;
            CustomText = showThisText;
            MyName = tag;
            DateFormat = dateFormat;

            // Example: showThisText " " with tag "Invoice" gives CustomText "Invoice".
            if (CustomText == "" || CustomText == " ") CustomText = Tag.ToString();
            if (showText)
            {
                ShowText = true;
                TextBoxRule.Visibility = Visibility.Visible;
                // A CustomText of "Text" leaves the box empty. This also covers a tag of "Text"
                // with blank custom text, because of the fallback just above.
                if (CustomText != "Text")
                {
                    // The box starts empty, so assigning a different value raises TextChanged. The
                    // XAML-wired UpdateText then copies that value back into CustomText.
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

            if (tag == "DateStamp")
            {
                LabelRulePreview.Visibility = Visibility.Visible;
                // The preview drops every "~" and turns every "@" into a space, so "yyyy~MM@dd"
                // shows as "yyyyMM dd".
                LabelRulePreview.Content = DateFormat.Replace("~", "").Replace("@", " ");
            }

            if (isGarbage)
            {
                PanelRule.Visibility = Visibility.Collapsed;
                PanelGarbage.Visibility = Visibility.Visible;
                // A 22-pixel strip fits the single label. The full tile below gets 78 pixels for
                // label, box and preview.
                Height = 22;
            }
            else
            {
                PanelRule.Visibility = Visibility.Visible;
                PanelGarbage.Visibility = Visibility.Collapsed;
                Height = 70+8;
            }
             
            // These handlers are attached once per DisplayMe call, and each constructor calls
            // DisplayMe once.
            TextBoxRule.TextChanged += TextBoxRule_TextChanged;
            TextBoxRule.PreviewTextInput += TextBoxRule_PreviewTextInput;
        }
         
        private void TextBoxRule_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rejects any typed composition containing a character that is not an ASCII letter,
            // digit or whitespace. Example: "a" and "7" pass, "-" and "é" are blocked by marking
            // the event handled.
            Regex regex = new Regex("[^a-zA-Z0-9\\s]");
            if (regex.IsMatch(e.Text.ToString()))
            {
                e.Handled = true;
            }
        }
                         
        private void TextBoxRule_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (TextChangedHere != null)
            {
                TextChangedHere(TextBoxRule, e);
            }
        }

        /// <summary>
        /// Starts the tile's drag on mouse move, unless the move comes from an element named
        /// TextBoxRule, which leaves mouse dragging inside the box to the box itself.
        /// </summary>
        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseMove(e);
            
            // Any exception, such as an original source that is not a FrameworkElement, is
            // swallowed here, so a failed drag start simply does nothing.
            try
            {
                string source = ((FrameworkElement)e.OriginalSource).Name;
                if (source == "TextBoxRule") return;

                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    System.Windows.DataObject data = new System.Windows.DataObject();
                    data.SetData("Double", PanelRule.Height);
                    // The tile instance itself travels under the "Object" format, so a drop target
                    // can take the actual control. "Double" carries the panel's Height alongside
                    // it.
                    data.SetData("Object", this);
                    // DoDragDrop blocks until the drop completes or is cancelled, offering both
                    // Copy and Move.
                    DragDrop.DoDragDrop(this, data,
                        System.Windows.DragDropEffects.Copy | DragDropEffects.Move);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Copy and Move both show a cross cursor, and any other effect shows SizeAll. Marking the
        /// event handled keeps WPF from applying its default drag cursors.
        /// </summary>
        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            base.OnGiveFeedback(e);
            if (e.Effects.HasFlag(DragDropEffects.Copy))
            {
                Mouse.SetCursor(Cursors.Cross);
            }
            else if (e.Effects.HasFlag(DragDropEffects.Move))
            {
                Mouse.SetCursor(Cursors.Cross);
            }
            else
            {
                Mouse.SetCursor(Cursors.SizeAll);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Only sets the drop effect, Copy with Ctrl held and Move otherwise, for a string payload
        /// that BrushConverter accepts, and marks only that drop handled. No data is taken from
        /// the drop; any other drop, such as a tile dropped on this one, goes on to the slot
        /// panel's handler.
        /// </summary>
        protected override void OnDrop(System.Windows.DragEventArgs e)
        {
            base.OnDrop(e);

            if (e.Data.GetDataPresent(System.Windows.DataFormats.StringFormat))
            {
                string dataString = (string)e.Data.GetData(System.Windows.DataFormats.StringFormat);
                var bc = new BrushConverter();
                if (bc.IsValid(dataString))
                {
                    if (e.KeyStates.HasFlag(System.Windows.DragDropKeyStates.ControlKey))
                    {
                        e.Effects = System.Windows.DragDropEffects.Copy;
                    }
                    else
                    {
                        e.Effects = System.Windows.DragDropEffects.Move;
                    }
                    e.Handled = true;
                }
            }
        }

        protected override void OnDragOver(System.Windows.DragEventArgs e)
        {
            base.OnDragOver(e);
            // Effects starts as None, so the drag cursor shows no drop unless the payload is a
            // string that BrushConverter accepts as a brush. In that case Ctrl selects Copy and no
            // modifier selects Move. Only then is the event handled: any other drag, such as a
            // tile, goes on to the slot panel, which sets its own effect.
            e.Effects = System.Windows.DragDropEffects.None;
            if (e.Data.GetDataPresent(System.Windows.DataFormats.StringFormat))
            {
                string dataString = (string)e.Data.GetData(System.Windows.DataFormats.StringFormat);
                var bc = new BrushConverter();
                if (bc.IsValid(dataString))
                {
                    if (e.KeyStates.HasFlag(System.Windows.DragDropKeyStates.ControlKey))
                    {
                        e.Effects = System.Windows.DragDropEffects.Copy;
                    }
                    else
                    {
                        e.Effects = System.Windows.DragDropEffects.Move;
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Wired in XAML, so it runs from InitializeComponent onwards for every constructor,
        /// including text set by code.
        /// </summary>
        private void UpdateText(object sender, TextChangedEventArgs e)
        {
            CustomText = TextBoxRule.Text;
        }

        private void TextBoxRule_OnMouseMove(object sender, MouseEventArgs e)
        {
        }

    }
}
