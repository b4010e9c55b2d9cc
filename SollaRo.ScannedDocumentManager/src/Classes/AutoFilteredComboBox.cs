/*
 * Editable combo box that narrows its items to those starting with the typed text and
 * autocompletes the first match. A predicate on the items' default collection view reads Text and
 * the last recorded selection, so a selection that reaches the end of the text is left out of the
 * filter. The _silenceEvents counter mutes text and selection handling while the control rewrites
 * the text itself and while arrow keys move through items. Escape lifts the muting and clears the
 * filter. The first text seen is saved and restored when focus leaves an empty box.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace SollaRo.ScannedDocumentManager.Classes
{
    public class AutoFilteredComboBox : ComboBox
    {
        public static readonly DependencyProperty IsCaseSensitiveProperty = DependencyProperty.Register(
            "IsCaseSensitive",
            typeof(bool),
            typeof(AutoFilteredComboBox),
            new UIPropertyMetadata(false));

        public static readonly DependencyProperty DropDownOnFocusProperty = DependencyProperty.Register(
            "DropDownOnFocus",
            typeof(bool),
            typeof(AutoFilteredComboBox),
            new UIPropertyMetadata(true));

        /// <summary>
        /// A nesting counter rather than a flag: each SilenceEvents needs a matching
        /// UnSilenceEvents, and the decrement stops at zero.
        /// </summary>
        private int _silenceEvents;
        private ICollectionView _collView;
        private string _savedText;
        private bool _textSaved;
        /// <summary>
        /// Start and length of the text box selection, recorded on live selection changes and read
        /// by FilterPredicate.
        /// </summary>
        private int _start;
        private int _length;
        /// <summary>
        /// Set on the first Up/Down press so that arrow navigation adds only one level of
        /// silencing; Escape clears it.
        /// </summary>
        private bool _keyboardSelectionGuard;

        public AutoFilteredComboBox()
        {
            var prop = DependencyPropertyDescriptor.FromProperty(TextProperty, typeof(AutoFilteredComboBox));
            prop.AddValueChanged(this, OnTextChanged);
            // A descriptor holds each control it notifies, so the handler is removed while the
            // control is unloaded and added again when it loads.
            Loaded += (s, e) => { prop.RemoveValueChanged(this, OnTextChanged); prop.AddValueChanged(this, OnTextChanged); };
            Unloaded += (s, e) => prop.RemoveValueChanged(this, OnTextChanged);
            RegisterIsCaseSensitiveChangeNotification();
        }

        [Description("The way the combo box treats the case sensitivity of typed text")]
        [Category("AutoFiltered ComboBox")]
        [DefaultValue(true)]
        public bool IsCaseSensitive
        {
            [DebuggerStepThrough]
            get { return (bool)GetValue(IsCaseSensitiveProperty); }

            [DebuggerStepThrough]
            set { SetValue(IsCaseSensitiveProperty, value); }
        }

        protected virtual void OnIsCaseSensitiveChanged(object sender, EventArgs e)
        {
            // OnTextChanged does nothing while IsTextSearchEnabled is true, so turning it off here
            // lets filtering run. Turning case sensitivity off again does not turn text search
            // back on.
            if (IsCaseSensitive)
                IsTextSearchEnabled = false;
            RefreshFilter();
        }

        private void RegisterIsCaseSensitiveChangeNotification()
        {
            var propertyDescriptor = DependencyPropertyDescriptor.FromProperty(IsCaseSensitiveProperty, typeof(AutoFilteredComboBox));
            propertyDescriptor.AddValueChanged(this, OnIsCaseSensitiveChanged);
            Loaded += (s, e) => { propertyDescriptor.RemoveValueChanged(this, OnIsCaseSensitiveChanged); propertyDescriptor.AddValueChanged(this, OnIsCaseSensitiveChanged); };
            Unloaded += (s, e) => propertyDescriptor.RemoveValueChanged(this, OnIsCaseSensitiveChanged);
        }

        [Description("The way the combo box behaves when it receives focus")]
        [Category("AutoFiltered ComboBox")]
        [DefaultValue(true)]
        public bool DropDownOnFocus
        {
            [DebuggerStepThrough]
            get { return (bool)GetValue(DropDownOnFocusProperty); }
            [DebuggerStepThrough]
            set { SetValue(DropDownOnFocusProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The control needs a template that provides PART_EditableTextBox and PART_Popup, as
            // the standard editable ComboBox template does.
            EditableTextBox.SelectionChanged += EditableTextBox_SelectionChanged;
            ItemsPopup.Focusable = true;
        }

        private TextBox EditableTextBox
        {
            get { return (TextBox)GetTemplateChild("PART_EditableTextBox"); }
        }

        private Popup ItemsPopup
        {
            get { return (Popup)GetTemplateChild("PART_Popup"); }
        }

        private ScrollViewer ItemsScrollViewer
        {
            get
            {
                // A template without "DropDownBorder" in the popup's name scope returns null here,
                // which makes ScrollItemsToTop do nothing.
                var border = ItemsPopup.FindName("DropDownBorder") as Border;
                if (border == null)
                    return null;
                return border.Child as ScrollViewer;
            }
        }

        private void EditableTextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            var source = (TextBox)e.OriginalSource;
            var selectionStart = source.SelectionStart;
            var selectionLength = source.SelectionLength;

            if (_silenceEvents > 0)
                return;

            _start = selectionStart;
            _length = selectionLength;
            RefreshFilter();
            ScrollItemsToTop();
        }

        private void RestoreSavedText()
        {
            Text = _textSaved ? _savedText : "";
            EditableTextBox.SelectAll();
        }

        private void ClearFilter()
        {
            _length = 0;
            _start = 0;
            RefreshFilter();
            Text = "";
            ScrollItemsToTop();
        }

        private void SilenceEvents()
        {
            _silenceEvents++;
        }

        private void UnSilenceEvents()
        {
            if (_silenceEvents > 0)
                _silenceEvents--;
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (ItemsSource == null)
                return;

            if (DropDownOnFocus)
                IsDropDownOpen = true;
        }

        protected override void OnPreviewLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // Leaving with an empty box restores the saved text. Leaving with a selected item
            // makes that item's text the value to restore next time.
            if (Text.Length == 0)
            {
                RestoreSavedText();
            }
            else if (SelectedItem != null)
            {
                _savedText = SelectedItem.ToString();
            }
            base.OnPreviewLostKeyboardFocus(e);
        }

        private void ScrollItemsToTop()
        {
            var scrollViewer = ItemsScrollViewer;
            if (scrollViewer == null)
                return;
            scrollViewer.ScrollToTop();
        }

        private void RefreshFilter()
        {
            if (ItemsSource == null)
                return;

            _collView = CollectionViewSource.GetDefaultView(ItemsSource);
            _collView.Refresh();
            IsDropDownOpen = true;
        }

        private bool FilterPredicate(object value)
        {
            if (value == null)
                return false;
            if (Text.Length == 0)
                return true;
            var filterText = Text;

            // If the recorded selection runs to the end, only the text before it is matched. For
            // example, Text "Smith" with _start 2 and _length 3 filters on "Sm", so every item
            // starting with "Sm" stays listed.
            if (_length > 0 && (_start + _length) == Text.Length)
            {
                filterText = filterText.Substring(0, _start);
            }
            return value.ToString().StartsWith(filterText, !IsCaseSensitive, CultureInfo.CurrentCulture);
        }

        protected override void OnItemsSourceChanged(System.Collections.IEnumerable oldValue, System.Collections.IEnumerable newValue)
        {
            if (newValue != null)
            {
                _collView = CollectionViewSource.GetDefaultView(newValue);
                // The predicate is combined into the existing Filter of the new source's default
                // view and removed from the old one's. GetDefaultView returns one view per
                // collection, so other controls that use that collection's default view are
                // filtered too.
                _collView.Filter = (_collView.Filter + FilterPredicate);
            }

            if (oldValue != null)
            {
                _collView = CollectionViewSource.GetDefaultView(oldValue);
                _collView.Filter = (_collView.Filter - FilterPredicate);
            }
            base.OnItemsSourceChanged(oldValue, newValue);
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            // Only the first text seen is saved here; later values come from
            // OnPreviewLostKeyboardFocus.
            if (!_textSaved)
            {
                _savedText = Text;
                _textSaved = true;
            }

            if (IsTextSearchEnabled || _silenceEvents != 0)
                return;

            RefreshFilter();

            if (Text.Length <= 0)
                return;

            // The typed length is taken before the text is replaced. For example, typing "Sm"
            // when the first match is "Smith" sets the text to "Smith" and selects the last three
            // characters, so the next keystroke overwrites them.
            var typedLength = Text.Length;
            _collView = CollectionViewSource.GetDefaultView(ItemsSource);

            foreach (var item in _collView)
            {
                var itemTextLength = item.ToString().Length;
                // Only the first item left by the filter is used, and an empty view leaves the
                // typed text as it is. Silencing keeps the rewrite from re-entering this handler
                // and from recording the new selection.
                SelectedItem = item;
                SilenceEvents();
                EditableTextBox.Text = item.ToString();
                EditableTextBox.Select(typedLength, itemTextLength - typedLength);
                UnSilenceEvents();
                break;
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Tab:
                case Key.Return:
                    IsDropDownOpen = false;
                    break;
                // Escape lifts the arrow-key silencing, clears the text and the filter, and
                // reopens the list, returning before the base ComboBox handling.
                case Key.Escape:
                    _keyboardSelectionGuard = false;
                    UnSilenceEvents();

                    ClearFilter();
                    IsDropDownOpen = true;
                    return;
                case Key.Up:
                case Key.Down:
                    IsDropDownOpen = true;
                    // Arrow keys change the selected item and therefore Text; silencing stops that
                    // from re-filtering. The guard keeps the counter from rising with each press.
                    if (!_keyboardSelectionGuard)
                    {
                        _keyboardSelectionGuard = true;
                        SilenceEvents();
                    }

                    break;
            }

            base.OnPreviewKeyDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.Key)
            {
                // Repeats the Escape branch of OnPreviewKeyDown. UnSilenceEvents stops at zero, so
                // running both leaves the counter at zero.
                case Key.Escape:
                    _keyboardSelectionGuard = false;
                    UnSilenceEvents();

                    ClearFilter();
                    IsDropDownOpen = true;
                    return;
            }

            base.OnKeyDown(e);
        }
    }
}
