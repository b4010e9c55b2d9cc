/*
 * Integer up/down control. The two arrow borders step MyValue by one without crossing MinValue or
 * MaxValue, and SetValue shows the value in the read-only text box and raises ValueChanged.
 */
namespace SollaRo.ScannedDocumentManager.ControlsX
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    public partial class NumberControlX
    {
        /// <summary>
        /// This constructor leaves both bounds at zero and the text box empty until SetValue is
        /// called.
        /// </summary>
        public NumberControlX()
        {
            this.InitializeComponent();
            this.BorderUp.MouseDown += this.BorderUp_MouseDown;
            this.BorderDown.MouseDown += this.BorderDown_MouseDown;
        }

        public event EventHandler ValueChanged;

        public int MyValue { get; set; }

        public int MaxValue { get; set; }

        public int MinValue { get; set; }

        public NumberControlX(int minValue, int maxValue, int value)
        {
            this.InitializeComponent();
            this.BorderUp.MouseDown += this.BorderUp_MouseDown;
            this.BorderDown.MouseDown += this.BorderDown_MouseDown;
            this.MaxValue = maxValue;
            this.MinValue = minValue;
            this.MyValue = value;
            this.TextBoxNumber.Text = this.MyValue.ToString();
        }

        /// <summary>
        /// No clamping happens here; the bounds only restrict the arrow buttons.
        /// </summary>
        public void SetValue(int value)
        {
            this.MyValue = value;
            this.TextBoxNumber.Text = this.MyValue.ToString();
            ValueChanged?.Invoke(this, null);
        }

        private void BorderDown_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // At a limit the value stays the same, but SetValue still runs and ValueChanged fires.
            // For example, with MinValue 1 and MyValue 1, a click on the down arrow keeps 1 and
            // still raises the event.
            if (this.MyValue > this.MinValue)
            {
                this.MyValue -= 1;
            }
            this.SetValue(this.MyValue);
        }

        private void BorderUp_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.MyValue < this.MaxValue)
            {
                this.MyValue += 1;
            }
            this.SetValue(this.MyValue);
        }
    }
}
