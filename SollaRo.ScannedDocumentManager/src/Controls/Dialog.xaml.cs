/*
 * Shows a modal yes/cancel prompt with a heading and a body text. Each button first raises its own
 * event with a null argument and then sets DialogResult, which closes the window and makes
 * ShowDialog return true for Yes and false for Cancel, so the window must be opened with
 * ShowDialog. The two-argument constructor stores its strings in the dependency properties and
 * also writes them straight into the label and text box. The close image only calls Close.
 */
using System.Windows;
using System.Windows.Input;

namespace SollaRo.ScannedDocumentManager.Controls
{
    /// <summary>
    /// Interaction logic for Dialog.xaml
    /// </summary>
    public partial class Dialog : Window
    {
        public delegate void YesSelectedEvent(object sender, object e);
        public event YesSelectedEvent YesSelectedHandlerEvent;

        public delegate void CancelSelectedEvent(object sender, object e);
        public event CancelSelectedEvent CancelSelectedHandlerEvent;


        /// <summary>
        /// Builds the content; Heading and Text set afterwards show through the XAML bindings.
        /// </summary>
        public Dialog()
        {
            InitializeComponent();
            ButtonYes.Click += ButtonYes_Click;
            ButtonCancel.Click += ButtonCancel_Click;
        }

        public Dialog(string header, string text)
        {
            InitializeComponent();
            Text = text;
            Heading = header;
            TextBoxText.Text = Text;
            LabelHeading.Content = Heading;
            ButtonYes.Click += ButtonYes_Click;
            ButtonCancel.Click += ButtonCancel_Click;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // The event is raised before DialogResult is assigned, so subscribers run while the
            // window is still open.
            CancelSelectedHandlerEvent?.Invoke(this, null);
            DialogResult = false;
        }

        private void ButtonYes_Click(object sender, RoutedEventArgs e)
        {
            YesSelectedHandlerEvent?.Invoke(this, null);
            DialogResult = true;
        }

        public static readonly DependencyProperty HeadingProperty =
            DependencyProperty.Register("Heading", typeof(string), typeof(Dialog));

        public string Heading
        {
            get { return (string)GetValue(HeadingProperty); }
            set { SetValue(HeadingProperty, value); }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(Dialog));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private void ImageCloseHelp_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Closing this way raises neither button event and does not set DialogResult here.
            Close();
        }
    }
}
