/*
 * A WPF row control for one custom save destination, made of a name box, a URL box, a selectable
 * border and add and remove buttons. Each constructor runs InitializeComponent, then AddEvents to
 * wire the handlers and give the row a fresh MyId, then SetWidths to size the two grid columns.
 * Edits to either box re-run EnableCheckBox, which decides whether the border can be clicked, and
 * raise CustomSaveDestinationChangedHandlerEvent. Clicks on the border toggle AmIChecked and raise
 * CustomSaveDestinationCheckBoxChangedHandlerEvent, while the add and remove buttons only raise
 * events and leave the owner to change the list of rows.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using SollaRo.ScannedDocumentManager.Classes;

namespace SollaRo.ScannedDocumentManager.Controls
{
    /// <summary>
    ///     Interaction logic for CustomSaveDestination.xaml
    /// </summary>
    public partial class CustomSaveDestination
    {
        public int MyOptionsCount { get; set; }
        /// <summary>
        /// MyName and MyUrl keep the constructor's values and are not updated by edits; GetMyName
        /// and GetMyUrl read the live box text instead.
        /// </summary>
        public string MyName { get; set; }
        public string MyUrl { get; set; }
        public string GetMyName { get => TextBoxName.Text; }
        public string GetMyUrl { get => TextBoxUrl.Text; }
        /// <summary>
        /// Column widths read by SetWidths; 0, the default, selects the built-in widths.
        /// </summary>
        public double MyWidth1 { get; set; }
        public double MyWidth2 { get; set; }
        public bool AmIActivated { get; set; }
        /// <summary>
        /// Selection state flipped by a border click and set by SelectMe; the background and the
        /// BorderTargetOn visibility are kept in step with it.
        /// </summary>
        public bool AmIChecked { get; set; }
        /// <summary>
        /// Assigned in AddEvents, so every instance gets a new Guid-based id.
        /// </summary>
        public string MyId { get; set; }

        public event AddAnotherCustomSaveDestination AddAnotherCustomSaveDestinationHandlerEvent;
        public event RemoveAnotherCustomSaveDestination RemoveAnotherCustomSaveDestinationHandlerEvent;
        public event CustomSaveDestinationChanged CustomSaveDestinationChangedHandlerEvent;
        public event CustomSaveDestinationCheckBoxChanged CustomSaveDestinationCheckBoxChangedHandlerEvent;

        public CustomSaveDestination()
        {
            this.InitializeComponent();
            AddEvents(false);
            SetWidths();
        }

        /// <summary>
        /// The widths are stored before SetWidths runs, so they take effect; the other constructors
        /// leave them at 0.
        /// </summary>
        public CustomSaveDestination(string name, string url, bool showRemoveButton, double width1, double width2)
        {
            this.InitializeComponent();
            this.MyName = name;
            this.MyUrl = url;
            AddEvents(showRemoveButton);
            this.TextBoxName.Text = name;
            this.TextBoxUrl.Text = url;
            this.MyWidth1 = width1;
            this.MyWidth2 = width2;
            SetWidths();
        }

        /// <summary>
        /// Leaves MyWidth1 and MyWidth2 at 0, so SetWidths falls back to 155 and 385.
        /// </summary>
        public CustomSaveDestination(string name, string url, bool showRemoveButton)
        {
            this.InitializeComponent();
            this.MyName = name;
            this.MyUrl = url;
            AddEvents(showRemoveButton);
            this.TextBoxName.Text = name;
            this.TextBoxUrl.Text = url;
            SetWidths();
        }

        void SetWidths()
            {
                // A zero width means unset: with MyWidth1 0 and MyWidth2 420 the columns become
                // 155 and 420.
                var col1Width = MyWidth1 == 0 ? new GridLength(155) : new GridLength(MyWidth1);
                var col2Width = MyWidth2 == 0 ? new GridLength(385) : new GridLength(MyWidth2);
   
                Col1.Width = col1Width;
                Col2.Width = col2Width;
            }

        void AddEvents(bool showRemoveButton)
        {
            // The add button is always wired, but the remove handler is attached only when the
            // button is shown, so a collapsed remove button has no handler.
            ButtonAddAnother.Click += ButtonAddAnother_Click;
            if (showRemoveButton)
            {
                ButtonRemove.Click += ButtonRemove_Click;
                ButtonRemove.Visibility = Visibility.Visible;
            }
            else
            {
                ButtonRemove.Visibility = Visibility.Collapsed;
            }

            // Losing focus repeats the check and the change event of a text change, so leaving a
            // box reports the row again even when its text did not change.
            TextBoxUrl.LostFocus += Text_LostFocus;
            TextBoxName.LostFocus += Text_LostFocus;
            BorderTargetOnHost.MouseDown += BorderTargetOnHost_MouseDown;
            MyId = "CustomSaveDestination_" + Guid.NewGuid();
        }

        private void Text_LostFocus(object sender, RoutedEventArgs e)
            {
            EnableCheckBox();
            CustomSaveDestinationChangedHandlerEvent?.Invoke(this, null);
        }

        private void BorderTargetOnHost_MouseDown(object sender, MouseButtonEventArgs e)
            {
                // Each click flips the state, the background brush and the BorderTargetOn marker
                // follow it, and the event below fires in both directions.
                if (!this.AmIChecked)
                {
                    this.Background = new SolidColorBrush(Colors.LimeGreen);
                    this.AmIChecked = true;
                    this.BorderTargetOn.Visibility = Visibility.Visible;

                }
                else
                {
                    this.Background = new SolidColorBrush(Colors.White);
                    this.BorderTargetOn.Visibility = Visibility.Collapsed;
                    this.AmIChecked = false;
                }

                // Raised with null arguments, so the new state is only available from the sender's
                // AmIChecked.
                CustomSaveDestinationCheckBoxChangedHandlerEvent?.Invoke(this, null);

            }

        /// <summary>
        /// Wired in the XAML, so each change, including the text a loaded destination is given,
        /// re-checks the row and is reported.
        /// </summary>
        private void Text_TextChanged(object sender, TextChangedEventArgs e)
            {
                EnableCheckBox();
                CustomSaveDestinationChangedHandlerEvent?.Invoke(this, null);
            }

        private void EnableCheckBox()
        {
            // A row can be selected only with a non-empty name and a URL that LocalUtilsF.IsUrl
            // accepts. The border starts disabled in XAML until a text change or lost focus enables
            // it.
            if (this.TextBoxName.Text != "" && this.TextBoxUrl.Text != "" && LocalUtilsF.IsUrl(this.TextBoxUrl.Text))
            {
                // Disabling the border only blocks further clicks; a row already checked keeps
                // AmIChecked true and its green background.
                this.BorderTargetOnHost.IsEnabled = true;
            }
            else
            {
                this.BorderTargetOnHost.IsEnabled = false;
            }

        }
        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
            {
                RemoveAnotherCustomSaveDestinationHandlerEvent?.Invoke(this, null);
            }

        private void ButtonAddAnother_Click(object sender, RoutedEventArgs e)
        {
                AddAnotherCustomSaveDestinationHandlerEvent?.Invoke(this, null);
            }

        public void Connect(int connectionId, object target)
            {
            }

        /// <summary>
        /// Sets the checked look and state directly, without raising
        /// CustomSaveDestinationCheckBoxChangedHandlerEvent, and never unchecks; on a row that is
        /// already checked it changes nothing.
        /// </summary>
        public void SelectMe()
            {
                this.Background = new SolidColorBrush(Colors.LimeGreen);
                this.AmIChecked = true;
                this.BorderTargetOn.Visibility = Visibility.Visible;
            }

        /// <summary>
        /// The events are raised with null as the argument, so these EventArgs types carry no data.
        /// </summary>
        public class AddAnotherCustomSaveDestinationEventArgs : EventArgs
        {
        }

        public class RemoveAnotherCustomSaveDestinationEventArgs : EventArgs
        {
        }

        public delegate void AddAnotherCustomSaveDestination(object sender, AddAnotherCustomSaveDestinationEventArgs e);

        public delegate void CustomSaveDestinationChanged(object sender, object e);

        public delegate void CustomSaveDestinationCheckBoxChanged(object sender, object e);

        public delegate void RemoveAnotherCustomSaveDestination(object sender, RemoveAnotherCustomSaveDestinationEventArgs e);
        }
}
