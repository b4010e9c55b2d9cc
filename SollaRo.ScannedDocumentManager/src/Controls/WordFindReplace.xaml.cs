/*
 * Edits one find/replace pair as a row in a ranked list. Two text boxes hold the word to find and
 * its replacement, and every user action is passed outward as an event rather than acted on here.
 * Typing in either box raises WordFindReplaceChangedHandlerEvent, and the add and remove buttons
 * raise their own events. The move arrows adjust MyRanking before raising
 * MoveItemRankingHandlerEvent with "Up" or "Down". The constructors wire the handlers, fill the
 * boxes and apply the column widths, and where a ranking is given they hide the up arrow on the
 * row ranked 0.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SollaRo.ScannedDocumentManager.Controls
{
    /// <summary>
    /// Interaction logic for WordFindReplace.xaml
    /// </summary>
    public partial class WordFindReplace : UserControl
    {
        public delegate void MoveItemRanking(object sender, MoveItemDirectionArgs e);
        public event MoveItemRanking MoveItemRankingHandlerEvent;

        public class MoveItemDirectionArgs : EventArgs
        {
            public string Direction { get; set; }
        }
        /// <summary>
        /// Position of this row among its siblings. The arrows change it by one, but the move event
        /// carries only the direction, not the new value.
        /// </summary>
        public int MyRanking { get; set; }

        #region Add Another Event

        public delegate void AddAnotherWordFindReplace(object sender, AddAnotherWordFindReplaceEventArgs e);
        public event AddAnotherWordFindReplace AddAnotherWordFindReplaceHandlerEvent;
        public class AddAnotherWordFindReplaceEventArgs : EventArgs
        {
            // Nothing to pass here
        }

        #endregion

        #region Remove Another Event

        public delegate void RemoveAnotherWordFindReplace(object sender, RemoveAnotherWordFindReplaceEventArgs e);
        public event RemoveAnotherWordFindReplace RemoveAnotherWordFindReplaceHandlerEvent;
        public class RemoveAnotherWordFindReplaceEventArgs : EventArgs
        {
            // Nothing to pass here
        }

        #endregion

        #region Changed Event

        public delegate void WordFindReplaceChanged(object sender, object e);
        public event WordFindReplaceChanged WordFindReplaceChangedHandlerEvent;

        #endregion

        public int MyOptionsCount { get; set; }

        public string MyWordToFind { get; set; }

        public string MyWordToReplace { get; set; }

        /// <summary>
        /// Column widths in device-independent pixels. The default of 0 makes SetWidths use 220 and
        /// 400.
        /// </summary>
        public double MyWidth1 { get; set; }

        public double MyWidth2 { get; set; }

        public WordFindReplace()
        {
            InitializeComponent();
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            SetEvents();
            ButtonRemove.Visibility = Visibility.Collapsed;
            SetWidths();
        }

        /// <summary>
        /// SetRankingDisplay runs once MyRanking is assigned, so only the row ranked 0 loses its up
        /// arrow.
        /// </summary>
        public WordFindReplace(string wordToFind, string wordToReplace, bool showRemoveButton, double width1, double width2, int ranking)
        {
            InitializeComponent();
            // Handlers are attached before the boxes are filled. The TextChanged calls this causes
            // raise nothing outward, because no listener can have subscribed while the constructor
            // is still running.
            SetEvents();
            MyWordToFind = wordToFind;
            MyWordToReplace = wordToReplace;
            ButtonRemove.Visibility = showRemoveButton ? Visibility.Visible : Visibility.Collapsed;
            TextBoxWordToFind.Text = wordToFind;
            TextBoxWordAppend.Text = wordToReplace;
            MyWidth1 = width1;
            MyWidth2 = width2;
            SetWidths();
            MyRanking = ranking;
            SetRankingDisplay();
        }

        /// <summary>
        /// Leaves MyWidth1 and MyWidth2 at 0, so SetWidths gives the columns 220 and 400.
        /// </summary>
        public WordFindReplace(string wordToFind, string wordToReplace, bool showRemoveButton, int ranking)
        {
            InitializeComponent();
            SetEvents();
            MyWordToFind = wordToFind;
            MyWordToReplace = wordToReplace;
            ButtonRemove.Visibility = showRemoveButton ? Visibility.Visible : Visibility.Collapsed;
            TextBoxWordToFind.Text = wordToFind;
            TextBoxWordAppend.Text = wordToReplace;
            MyRanking = ranking;
            SetRankingDisplay();
            SetWidths();
        }

        private void SetRankingDisplay()
        {
            // Nothing here makes the arrow visible again, and this runs only from the
            // constructors, so later changes to MyRanking do not update the arrow.
            if (MyRanking == 0)
            {
                MoveUp.Visibility = Visibility.Collapsed;
            }
        }

        private void SetEvents()
        {
            ButtonAddAnother.Click += ButtonAddAnother_Click;
            ButtonRemove.Click += ButtonRemove_Click;
            TextBoxWordAppend.TextChanged += Text_TextChanged;
            TextBoxWordToFind.TextChanged += Text_TextChanged;
            MoveUp.MouseDown += MoveUp_MouseDown;
            MoveDown.MouseDown += MoveDown_MouseDown;
        }

        private void MoveDown_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // No upper bound is applied: a row at 4 becomes 5 whatever the number of rows.
            MyRanking += 1;
            MoveItemRankingHandlerEvent?.Invoke(this, new MoveItemDirectionArgs { Direction = "Down" });
        }

        private void MoveUp_MouseDown(object sender, MouseButtonEventArgs e)
        {
            MyRanking -= 1;
            // Clamped at 0: a row at 0 that is moved up stays at 0, and the "Up" event is still
            // raised.
            if (MyRanking < 0) MyRanking = 0;
            MoveItemRankingHandlerEvent?.Invoke(this, new MoveItemDirectionArgs { Direction = "Up" });
        }

        private void SetWidths()
        {
            // A width of 0 is treated as unset. With MyWidth1 = 0 and MyWidth2 = 350, the columns
            // become 220 and 350.
            var col1Width = MyWidth1 == 0 ? new GridLength(220) : new GridLength(MyWidth1);
            var col2Width = MyWidth2 == 0 ? new GridLength(400) : new GridLength(MyWidth2);
            Col1.Width = col1Width;
            Col2.Width = col2Width;
        }


        private void Text_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The argument is null, and MyWordToFind and MyWordToReplace are not refreshed here,
            // so they keep the values given at construction.
            WordFindReplaceChangedHandlerEvent?.Invoke(this, null);
        }

        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            RemoveAnotherWordFindReplaceHandlerEvent?.Invoke(this, null);
        }

        private void ButtonAddAnother_Click(object sender, RoutedEventArgs e)
        {
            AddAnotherWordFindReplaceHandlerEvent?.Invoke(this, null);
        }

        public void Connect(int connectionId, object target)
        {
        }
    }
}
