/*
 * An integer spinner: a text box with up and down borders that keeps MyValue between MinValue and
 * MaxValue. Typed text is limited to digit keys, then parsed and clamped on every change. Each
 * accepted value goes through SetValue, which rewrites the text and raises ValueChanged. The
 * parameterless constructor leaves both bounds at 0, so until they are set any typed number clamps
 * to 0.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SollaRo.ScannedDocumentManager.Controls
{
    /// <summary>
    /// Interaction logic for NumberControl.xaml
    /// </summary>
    public partial class NumberControl
    {
        public event EventHandler ValueChanged;

        public int MyValue { get; set; }
        public int MaxValue { get; set; }
        public int MinValue { get; set; }

        public NumberControl()
        {
            InitializeComponent();
            BorderUp.MouseDown += BorderUp_MouseDown;
            BorderDown.MouseDown += BorderDown_MouseDown;
            TextBoxNumber.PreviewKeyDown += TextBox_PreviewKeyDown;
            TextBoxNumber.TextChanged += TextBoxNumber_TextChanged;
        }

        /// <summary>
        /// The bounds are set before the text, so the text handler clamps the initial value: (1,
        /// 10, 20) shows 10 and leaves MyValue at 10.
        /// </summary>
        public NumberControl(int minValue, int maxValue, int value)
        {
            InitializeComponent();
            BorderUp.MouseDown += BorderUp_MouseDown;
            BorderDown.MouseDown += BorderDown_MouseDown;
            TextBoxNumber.PreviewKeyDown += TextBox_PreviewKeyDown;
            TextBoxNumber.TextChanged += TextBoxNumber_TextChanged;
            this.MaxValue = maxValue;
            this.MinValue = minValue;
            this.MyValue = value;
            TextBoxNumber.Text = MyValue.ToString();
        }

        private void TextBoxNumber_TextChanged(object sender, TextChangedEventArgs e)
            {
                // Empty text, as after deleting every digit, or a number too large for int is
                // ignored, and MyValue keeps its last value.
                if (!int.TryParse(TextBoxNumber.Text, out _))
                {
                    return;
                }

                if (Convert.ToInt32(TextBoxNumber.Text) > MaxValue)
                {
                    // SetValue rewrites the text, which re-enters this handler with the clamped
                    // value; typing 15 with MaxValue 10 ends with the text "10" and MyValue 10.
                    SetValue(MaxValue);
                }

                else if (Convert.ToInt32(TextBoxNumber.Text) < MinValue)
                {
                    SetValue(MinValue);
                }

                else SetValue(Convert.ToInt32(TextBoxNumber.Text));
            }

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
            {
                var key = e.Key;
                // Only top-row digits, keypad digits and Backspace pass; Delete, the arrows, Tab
                // and the minus key are blocked, so negative values can only be reached with the
                // down border.
                e.Handled = ((key < Key.D0 || key > Key.D9) && (key < Key.NumPad0 || key > Key.NumPad9) && key != Key.Back) ? true : false;
            }

        /// <summary>
        /// Does not check the bounds: a value outside them is stored, but writing it to the text
        /// runs the text handler, which clamps it again.
        /// </summary>
        public void SetValue(int value)
                {
                    MyValue = value;
                    TextBoxNumber.Text = MyValue.ToString();
                    ValueChanged?.Invoke(this, null);
                }

        private void BorderDown_MouseDown(object sender, MouseButtonEventArgs e)
                {
                    // Steps by one only inside the bounds; at a bound SetValue still runs, so
                    // ValueChanged is raised with the value unchanged.
                    if (MyValue > MinValue)
                    {
                        MyValue -= 1;
                    }
                    SetValue(MyValue);
                }

        private void BorderUp_MouseDown(object sender, MouseButtonEventArgs e)
                {
                    if (MyValue < MaxValue)
                    {
                        MyValue += 1;
                    }

                    SetValue(MyValue);
                }
    }
}
