/*
 * Drives the file renaming part of the settings page: expanding rows for the standard rule, the
 * custom rule builder, the find-and-add word pairs and the date format, and keeping `AppSettingsF`
 * in step with them. Options are kept as the strings "True"/"False", "Append"/"Prepend"/"Off" and
 * similar, and most handlers save them and then call `BuildCurrentFileRenameRule`. That method
 * rewrites the preview in `TextBoxCurrentRuleShow` and resyncs the checkboxes. Word pairs live as
 * `WordFindReplace` rows in a stack panel and are stored in `FileRenameOptions` as "find#!#word|"
 * text that `LoadFileRenameOptions` parses back. `LoadFileRenameOptions` also restores the date
 * combos while `_doNotFireDateChangeEvent` holds off `FormatDateRule`. The client matching panel
 * is opened and loaded here too.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using SollaRo.ScannedDocumentManager.Controls;


namespace SollaRo.ScannedDocumentManager
{
    /// <summary>
    /// Interaction logic for MainWindowF.xaml
    /// </summary>
    public partial class MainWindowF : Window
    {
        /// <summary>
        /// Opening the standard row also selects the standard rule. It turns custom mode off and
        /// clears the saved custom rule. DarkSlateGray marks the active rule set's label and White
        /// the inactive one, the same pairing `CloseCustomRulesRow` uses.
        /// </summary>
        private void OpenStandardRulesRow()
        {
            RowStandardRules.Height = new GridLength(FILERENAMESTANDARD_ROWHEIGHT);
            ImageStandardRuleArrow.Source = _downArrow;
            _fileRulesStandardIsOpen = true;
            ImageStandardRuleCheck.Visibility = Visibility.Visible;
            LabelCustomNamingRules.Foreground = new SolidColorBrush(Colors.White);
            LabelStandardNamingRules.Foreground = new SolidColorBrush(Colors.DarkSlateGray);
            AppSettingsF.UseCustomRenameRule = "False";
            AppSettingsF.CustomFileRenameRule = "";
            AppSettingsF.Save();
            // Runs after `Save` so the rebuild reads "False" and takes its standard branch instead
            // of copying the builder's sample.
            BuildCurrentFileRenameRule();
        }

        /// <summary>
        /// Raised when the builder's rule changes. In custom mode the rebuild also stores
        /// `FileRenameRuleBuilder1.GetRule()` in `CustomFileRenameRule` and saves it.
        /// </summary>
        private void FileRenameRuleBuilder1_CustomRuleChangedHandlerEvent(object sender, object e)
        {

            BuildCurrentFileRenameRule();
        }

        private void ButtonCustomRuleBuilder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opening custom collapses the standard and append rows, so at most one of those three
            // stays expanded. The date format row is left as it is.
            if (!_fileRulesCustomIsOpen)
            {
                OpenCustomRulesRow();
                CloseStandardRulesRow();
                CloseAppendWordsRow();
            }
            else
            {
                CloseCustomRulesRow();
            }
        }

        private void CloseCustomRulesRow()
        {
            RowCustomFileNameBuilder.Height = new GridLength(0);
            ImageCustomRuleArrow.Source = _rightArrow;
            _fileRulesCustomIsOpen = false;
            ImageCustomRuleCheck.Visibility = Visibility.Collapsed;

            // The check mark and label colour follow the saved setting, not whether the row is
            // open. A selected custom rule stays marked after its row collapses.
            if (AppSettingsF.UseCustomRenameRule == "True")
            {
                ImageCustomRuleCheck.Visibility = Visibility.Visible;
                LabelCustomNamingRules.Foreground = new SolidColorBrush(Colors.DarkSlateGray);
            }
            else
            {
                ImageCustomRuleCheck.Visibility = Visibility.Collapsed;
                LabelCustomNamingRules.Foreground = new SolidColorBrush(Colors.White);
            }
        }

        /// <summary>
        /// Expanding the custom row selects custom mode. "True" is saved before the rebuild so the
        /// preview switches to the builder's sample. The standard options are not cleared here,
        /// unlike in `SetUseCustomRenameRules(true)`.
        /// </summary>
        private void OpenCustomRulesRow()
        {
            RowCustomFileNameBuilder.Height = new GridLength(FILERENAMECUSTOM_ROWHEIGHT);
            ImageCustomRuleArrow.Source = _downArrow;
            _fileRulesCustomIsOpen = true;
            ImageCustomRuleCheck.Visibility = Visibility.Visible;
            LabelCustomNamingRules.Foreground = new SolidColorBrush(Colors.DarkSlateGray);
            AppSettingsF.UseCustomRenameRule = "True";
            AppSettingsF.Save();

            BuildCurrentFileRenameRule();
        }

        private void CheckBoxAppendWords_Checked(object sender, RoutedEventArgs e)
        {
            // Append and Prepend exclude each other, so checking one unchecks the other.
            if (CheckBoxAppendWords.IsChecked != null && (bool) CheckBoxAppendWords.IsChecked)
            {
                AppSettingsF.AppendOrPrependWordsToFileName = "Append";
                CheckBoxPrependWords.IsChecked = false;
            }
            else
            {
                // When Append is not checked, the mode drops to "Off" only if Prepend is also
                // unchecked. If Append was cleared because Prepend was just chosen, the "Prepend"
                // written by the other handler survives.
                if (CheckBoxPrependWords.IsChecked != null && (bool) CheckBoxPrependWords.IsChecked)
                {
                    //Do nothing
                }
                else
                {
                    AppSettingsF.AppendOrPrependWordsToFileName = "Off";
                }
            }

            AppSettingsF.Save();
            BuildCurrentFileRenameRule();
        }

        private void CheckBoxPrependWords_Checked(object sender, RoutedEventArgs e)
        {
            // Mirror of the Append handler. Checking Prepend writes "Prepend" and clears Append.
            if (CheckBoxPrependWords.IsChecked != null && (bool) CheckBoxPrependWords.IsChecked)
            {
                AppSettingsF.AppendOrPrependWordsToFileName = "Prepend";
                CheckBoxAppendWords.IsChecked = false;
            }
            else
            {
                // Keeps "Append" when this box is cleared because Append was chosen. Only with
                // both boxes clear does the mode become "Off".
                if (CheckBoxAppendWords.IsChecked != null && (bool) CheckBoxAppendWords.IsChecked)
                {
                    //Do nothing
                }
                else
                {                
                    AppSettingsF.AppendOrPrependWordsToFileName = "Off";
                }
            }

            AppSettingsF.Save();
            BuildCurrentFileRenameRule();
        }

        /// <summary>
        /// Raised by one on each added row and lowered by one on each removed row in the handlers
        /// below. Loading the rows does not change it.
        /// </summary>
        private int _wordRenameOptionsCount;

        private void AppendWordsToFileNameControl_AddAnotherWordFindReplaceHandlerEvent(object sender, WordFindReplace.AddAnotherWordFindReplaceEventArgs e)
        {
            // Any row's add button puts a new blank row at the end of the panel, whichever row
            // raised the event.
            _wordRenameOptionsCount++;
            // Ranked by its place at the end of the list, so it shows its move-up arrow.
            var wordFindReplace = new WordFindReplace("", "", true,WORD_WIDTHSHORT,WORD_WIDTHLONG, StackPanelAppendWordsToFileName.Children.Count);
            // The new row gets all four handlers, including remove, so it can later be deleted
            // like a loaded row.
            wordFindReplace.AddAnotherWordFindReplaceHandlerEvent += AppendWordsToFileNameControl_AddAnotherWordFindReplaceHandlerEvent;
            wordFindReplace.RemoveAnotherWordFindReplaceHandlerEvent += AppendWordsToFileNameControl_RemoveAnotherWordFindReplaceHandlerEvent;
            wordFindReplace.WordFindReplaceChangedHandlerEvent += AppendWordsToFileNameControl_WordFindReplaceChangedHandlerEvent;
            wordFindReplace.MoveItemRankingHandlerEvent += WordFindReplace_MoveItemRankingHandlerEvent;

            StackPanelAppendWordsToFileName.Children.Add(wordFindReplace);
            // Scrolls so the just added row is visible.
            ScrollViewerAppendWordToFileName.ScrollToEnd();

        }

        private void AppendWordsToFileNameControl_RemoveAnotherWordFindReplaceHandlerEvent(object sender, WordFindReplace.RemoveAnotherWordFindReplaceEventArgs e)
        {
            // The sender is the row whose remove button was used.
            StackPanelAppendWordsToFileName.Children.Remove((WordFindReplace)sender);
            _wordRenameOptionsCount--;
            // Saves straight away, so `FileRenameOptions` no longer holds the removed pair.
            SaveWordFindAppendOptions();
            // An empty panel gets a fresh blank row at rank 0 so there is always somewhere to
            // type. It is kept in `_appendWordsToFileNameControl`, the field
            // `LoadFileRenameOptions` reuses when no options are saved. This row is not subscribed
            // to the remove event.
            if (StackPanelAppendWordsToFileName.Children.Count < 1)
            {
                _appendWordsToFileNameControl = new WordFindReplace("", "", false, WORD_WIDTHSHORT, WORD_WIDTHLONG,0);
                _appendWordsToFileNameControl.AddAnotherWordFindReplaceHandlerEvent += AppendWordsToFileNameControl_AddAnotherWordFindReplaceHandlerEvent;
                _appendWordsToFileNameControl.WordFindReplaceChangedHandlerEvent += AppendWordsToFileNameControl_WordFindReplaceChangedHandlerEvent;
                _appendWordsToFileNameControl.MoveItemRankingHandlerEvent += WordFindReplace_MoveItemRankingHandlerEvent;
                StackPanelAppendWordsToFileName.Children.Add(_appendWordsToFileNameControl);
            }
        }

        /// <summary>
        /// Any edit in any row reserialises every row, not just the one that changed.
        /// </summary>
        private void AppendWordsToFileNameControl_WordFindReplaceChangedHandlerEvent(object sender, object e)
        {
            SaveWordFindAppendOptions();
        }

        /// <summary>
        /// Walks the panel children in display order, so the saved order matches the on-screen
        /// ranking. Example: rows ("inv", "paid"), ("", "x") and ("a", "b") give
        /// "inv#!#paid|a#!#b|". The middle row is dropped because its find box is empty.
        /// </summary>
        private void SaveWordFindAppendOptions()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var child in StackPanelAppendWordsToFileName.Children)
            {
               // Only `WordFindReplace` children are read; anything else in the panel is ignored.
               if (child is WordFindReplace)
                {
                    WordFindReplace wf = (WordFindReplace)child;
                    // Rows with either box empty are left out, so a half-filled row is never saved
                    // and disappears on the next load. So are rows whose text holds "|", which
                    // would split when read back.
                    if (wf.TextBoxWordToFind.Text != string.Empty && wf.TextBoxWordAppend.Text != string.Empty && !(wf.TextBoxWordToFind.Text + wf.TextBoxWordAppend.Text).Contains("|"))
                    {
                        // Every kept pair ends in "|", which is why the stored text always splits
                        // into an empty last entry.
                        sb.AppendFormat("{0}#!#{1}|", wf.TextBoxWordToFind.Text, wf.TextBoxWordAppend.Text);
                    }
                }
            }
            // Becomes an empty string when no row qualifies. `BuildCurrentFileRenameRule` and
            // `LoadFileRenameOptions` both treat that as no word options.
            AppSettingsF.FileRenameOptions = sb.ToString();
            BuildCurrentFileRenameRule();
            AppSettingsF.Save();
        }

        private void ButtonAppendWords_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opening the append row collapses the standard and custom rows. Unlike those rows,
            // opening it selects no option.
            if (!_fileRulesAppendIsOpen)
            {
                OpenAppendWordsRow();
                CloseStandardRulesRow();
                CloseCustomRulesRow();
            }
            else
            {
                CloseAppendWordsRow();
            }
        }

        /// <summary>
        /// Only layout and arrow change; no setting is touched.
        /// </summary>
        private void CloseAppendWordsRow()
        {
            RowAppendWords.Height = new GridLength(0);
            ImageAppendRuleArrow.Source = _rightArrow;
            _fileRulesAppendIsOpen = false;
        }

        private void OpenAppendWordsRow()
        {
            RowAppendWords.Height = new GridLength(FILERENAMEAPPEND_ROWHEIGHT);
            ImageAppendRuleArrow.Source = _downArrow;
            _fileRulesAppendIsOpen = true;
        }
        private void ButtonDateFormat_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The date format row collapses the other three rows when it opens.
            if (!_fileRulesDateFormatIsOpen)
            {
                OpenDateFormatRow();
                CloseStandardRulesRow();
                CloseCustomRulesRow();
                CloseAppendWordsRow();
            }
            else
            {
                CloseDateFormatRow();
            }
        }

        private void CloseDateFormatRow()
        {
            RowDateFormat.Height = new GridLength(0);
            ImageDateFormatArrow.Source = _rightArrow;
            _fileRulesDateFormatIsOpen = false;
        }

        private void OpenDateFormatRow()
        {
            // Fixed height of 160, where the other rows use named row-height constants.
            RowDateFormat.Height = new GridLength(160);
            ImageDateFormatArrow.Source = _downArrow;
            _fileRulesDateFormatIsOpen = true;
        }

        /// <summary>
        /// Formats the Date Format
        /// </summary>
        private void FormatDateRule(object sender, SelectionChangedEventArgs e)
        {
            // `FormatDateRule` reads the separator and all three part combos, shows the separator
            // in the two labels, and saves the format only when valid. `LoadFileRenameOptions`
            // sets the guard while it changes combo selections, because those changes raise
            // `SelectionChanged`. Without it each step would validate and save a half-restored
            // format.
            if (_doNotFireDateChangeEvent)
                return;

            string dateSep = "";
            // Each combo must have a selected `ComboBoxItem`, or the cast and the `Content` read
            // fail.
            string dateSepSave = ((ComboBoxItem)ComboBoxDateFormatSeparator.SelectedValue).Content.ToString();
            object dtOne = ((ComboBoxItem)ComboBoxDateFormat1.SelectedValue).Content;
            object dtTwo = ((ComboBoxItem)ComboBoxDateFormat2.SelectedValue).Content;
            object dtThree = ((ComboBoxItem)ComboBoxDateFormat3.SelectedValue).Content;
            // "None" is stored as "~" and "Space" as "@"; any other separator is stored as its
            // shown text. `LoadFileRenameOptions` finds the separator by searching for "~", "@"
            // and "-". Example: mm, dd, yyyy with Space saves "mm@dd@yyyy".
            if (dateSepSave == @"None" || dateSepSave == @"Space")
            {
                if (dateSepSave == @"Space")
                {
                    dateSepSave = "@";
                    dateSep = @" ";
                    LabelDateSep1.Margin = new Thickness(0);
                    LabelDateSep2.Margin = new Thickness(0);
                }
                if (dateSepSave == "None")
                {
                    dateSepSave = "~";
                    dateSep = "";
                    // With no separator the empty labels get a negative margin so the three parts
                    // sit close together.
                    LabelDateSep1.Margin = new Thickness(-4);
                    LabelDateSep2.Margin = new Thickness(-4);
                }
            }
            else
            {
                LabelDateSep1.Margin = new Thickness(0);
                LabelDateSep2.Margin = new Thickness(0);
                dateSep = dateSepSave;
            }

            LabelDateSep1.Content = dateSep;
            LabelDateSep2.Content = dateSep;

            if (IsValidDateFormat())
            {
                // Example: dd, mm, yyyy with "-" saves "dd-mm-yyyy".
                AppSettingsF.FileRenameDateFormat = dtOne + dateSepSave + dtTwo + dateSepSave + dtThree; 
                AppSettingsF.Save();     
                ImageValidDate.Source = _goodDateFormat;
                ImageValidDate.Visibility = Visibility.Visible;
            }
            else
            {
                ImageValidDate.Source = _badDateFormat;
                ImageValidDate.Visibility = Visibility.Visible;
            }

            // The builder reloads in both cases, so it picks up a newly saved format and keeps the
            // old one otherwise.
            FileRenameRuleBuilder1.LoadRulesFromSettings();
        }

        /// <summary>
        /// A format is rejected when "dd" or "mm" appears in two positions, or when "yyyy" is both
        /// first and third. The year check covers only the first and third positions. Example: dd,
        /// mm, dd fails on the day rule; yyyy, mm, dd passes.
        /// </summary>
        private bool IsValidDateFormat()
        {
            object dtOne = ((ComboBoxItem)ComboBoxDateFormat1.SelectedValue).Content.ToString();
            object dtTwo = ((ComboBoxItem)ComboBoxDateFormat2.SelectedValue).Content.ToString();
            object dtThree = ((ComboBoxItem)ComboBoxDateFormat3.SelectedValue).Content.ToString();

            if (dtOne.ToString() == "dd")
            {
                if (dtTwo.ToString() == "dd" || dtThree.ToString() == "dd")
                {
                    return false;
                }
            }

            if (dtTwo.ToString() == "dd")
            {
                if (dtOne.ToString() == "dd" || dtThree.ToString() == "dd")
                {
                    return false;
                }
            }

            if (dtThree.ToString() == "dd")
            {
                if (dtTwo.ToString() == "dd" || dtOne.ToString() == "dd")
                {
                    return false;
                }
            }

            if (dtOne.ToString() == "mm")
            {
                if (dtTwo.ToString() == "mm" || dtThree.ToString() == "mm")
                {
                    return false;
                }
            }

            if (dtTwo.ToString() == "mm")
            {
                if (dtOne.ToString() == "mm" || dtThree.ToString() == "mm")
                {
                    return false;
                }
            }

            if (dtThree.ToString() == "mm")
            {
                if (dtTwo.ToString() == "mm" || dtOne.ToString() == "mm")
                {
                    return false;
                }
            }

            if (dtOne.ToString() == "yyyy")
            {
                if (dtThree.ToString() == "yyyy")
                {
                    return false;
                }
            }

            if (dtThree.ToString() == "yyyy")
            {
                if (dtOne.ToString() == "yyyy")
                {
                    return false;
                }
            }

            return true;

        }

        private void ButtonSettingsFileNameRules_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // All settings panels are closed first. If `_settingsFileRenameOpen` is still set
            // after that, the method stops, so the panel stays shut. Otherwise the flag is set and
            // the renaming panel opens.
            CloseAllSettingsPanels();
            if (_settingsFileRenameOpen)
            {
                return;
            }

            _settingsFileRenameOpen = true;
            OpenSettingsSubPanel(PanelSettingsFileRenaming, ButtonSettingsFileNameRules, "File renaming rules");
        }

        private void SetUseCustomRenameRules(bool useCustomRules)
        {
            // Custom mode turns the standard options off, both in the boxes and in the settings.
            if (useCustomRules)
            {
                CheckBoxRulesAppendClientName.IsChecked = false;
                CheckBoxRulesRemoveOriginalFileName.IsChecked = false;

                CloseStandardRulesRow();
                ImageStandardRuleCheck.Visibility = Visibility.Hidden;

                ImageCustomRuleCheck.Visibility = Visibility.Visible;
                LabelCustomNamingRules.Foreground = new SolidColorBrush(Colors.DarkSlateGray);
                LabelStandardNamingRules.Foreground = new SolidColorBrush(Colors.White);

                TextBoxCurrentRuleShow.Text = FileRenameRuleBuilder1.TextBoxSample.Text;

                // Cleared to empty strings rather than "False". `BuildCurrentFileRenameRule` only
                // acts on "True", so empty also reads as off.
                AppSettingsF.AppendClientNameToFileName = "";
                AppSettingsF.RemoveOriginalFileName = "";
                AppSettingsF.UseCustomRenameRule = "True";
                // Resets the replacement name to the same "SDM" default used when the box is
                // empty.
                AppSettingsF.ReplaceOriginalFileNameWith = "SDM";
                AppSettingsF.Save();
            }
            else
            {
                // Standard mode puts the saved standard options back into the checkboxes.
                ImageStandardRuleCheck.Visibility = Visibility.Visible;
                CloseCustomRulesRow();
                ImageStandardRuleCheck.Visibility = Visibility.Visible;
                // The custom check is hidden after `CloseCustomRulesRow`. That call still sees the
                // old setting and may have just shown the check.
                ImageCustomRuleCheck.Visibility = Visibility.Hidden;
                LabelCustomNamingRules.Foreground = new SolidColorBrush(Colors.White);
                LabelStandardNamingRules.Foreground = new SolidColorBrush(Colors.DarkSlateGray);
                AppSettingsF.UseCustomRenameRule = "False";
                AppSettingsF.Save();

                if (AppSettingsF.RemoveOriginalFileName == "True")
                {
                    // A missing replacement name is set to "SDM" and saved before it reaches the
                    // text box.
                    if (AppSettingsF.ReplaceOriginalFileNameWith == "")
                    {
                        AppSettingsF.ReplaceOriginalFileNameWith = "SDM";
                        AppSettingsF.Save();
                    }

                    // The box is filled first: the Checked handler would otherwise fill an empty
                    // box with "SDM" and save that over the saved name.
                    TextBoxRulesSubstituteOriginalFileNameWith.Text = AppSettingsF.ReplaceOriginalFileNameWith;
                    CheckBoxRulesRemoveOriginalFileName.IsChecked = true;
                }
                else
                {
                    // When remove is not "True", Keep is checked. The next rebuild then sets both
                    // boxes again from the setting.
                    CheckBoxRulesKeepOriginalFileName.IsChecked = true;
                }

                if (AppSettingsF.AppendClientNameToFileName == "True")
                {
                    CheckBoxRulesAppendClientName.IsChecked = true;
                }
                // After an import or a factory reset the boxes must show the cleared options too.
                else CheckBoxRulesAppendClientName.IsChecked = false;

                // Same pattern as the client name box. The box is cleared when the setting is
                // anything but "True".
                if (AppSettingsF.AppendDateTimeStampToFileName == "True")
                {
                    CheckBoxRulesAppendDateStampToFileName.IsChecked = true;
                }
                else CheckBoxRulesAppendDateStampToFileName.IsChecked = false;
                
            }
            // Rebuilt last so the preview reflects the mode and the checkboxes just set.
            BuildCurrentFileRenameRule();
        }

        private void LoadFileRenameOptions()
        {
            // Order: settle the mode, apply it, restore the append/prepend boxes, rebuild the word
            // rows, then restore the date combos. An empty mode is treated as "False" and saved.
            if (AppSettingsF.UseCustomRenameRule == string.Empty)
            {
                AppSettingsF.UseCustomRenameRule = "False";
                AppSettingsF.Save();
            }

            if (AppSettingsF.UseCustomRenameRule == "True")
            {
                SetUseCustomRenameRules(true);
                // After the mode is applied the custom row is collapsed, so the page opens with
                // that row shut. The check mark still shows the selection.
                RowCustomFileNameBuilder.Height = new GridLength(0);
                ImageCustomRuleArrow.Source = _rightArrow;
            }

            // A value that is neither "True" nor "False" matches no branch, and the mode is left
            // unapplied.
            if (AppSettingsF.UseCustomRenameRule == "False")
            {
                SetUseCustomRenameRules(false);
                RowStandardRules.Height = new GridLength(0);
                ImageStandardRuleArrow.Source = _rightArrow;
            }

            // Any value other than "Append" or "Prepend", including empty, clears both boxes.
            switch (AppSettingsF.AppendOrPrependWordsToFileName)
            {
                case "Append":
                    CheckBoxAppendWords.IsChecked = true;
                    CheckBoxPrependWords.IsChecked = false;
                    break;

                case "Prepend":
                    CheckBoxPrependWords.IsChecked = true;
                    CheckBoxAppendWords.IsChecked = false;
                    break;

                default:
                    CheckBoxPrependWords.IsChecked = false;
                    CheckBoxAppendWords.IsChecked = false;
                    break;
            }

            if (!string.IsNullOrEmpty(AppSettingsF.FileRenameOptions))
            {
                LabelAppendWordsNamingRules.Foreground = new SolidColorBrush(Colors.DarkSlateGray);
                ImageAppendRuleCheck.Visibility = Visibility.Visible;

                // Entries are stored as "find#!#word|" pairs by SaveWordFindAppendOptions, so the
                // trailing "|" leaves an empty last entry. A word typed with a "|" in it splits
                // its pair into pieces, one of them without "#!#". The check below skips every
                // entry without "#!#", which Substring could not split.
                string[] wordArray = AppSettingsF.FileRenameOptions.Split('|');
                // `Split` returns at least one element, so this passes whenever the setting is
                // non-empty.
                if (wordArray.Any())
                {
                    // Existing rows are removed so a reload does not stack a second copy of the
                    // pairs.
                    StackPanelAppendWordsToFileName.Children.Clear();

                    for (int i = 0; i < wordArray.Count(); i++)
                    {
                        if (wordArray[i].Contains("#!#"))
                        {
                            // The first "#!#" divides the pair, and everything after it goes to
                            // the word. Example: "inv#!#paid" finds index 3, giving "inv" and
                            // "paid".
                            int indexWord = wordArray[i].IndexOf("#!#", StringComparison.Ordinal);
                            string findWord = wordArray[i].Substring(0, indexWord);
                            string appendWord = wordArray[i].Substring(indexWord + 3);

                            // The rank is the index in the split array, not the count of rows
                            // added, so skipped entries leave gaps. Example: "a#!#b|c|d#!#e|"
                            // splits to four entries and gives rows ranked 0 and 2. Only entry 0
                            // gets false; if entry 0 is skipped, no row does.
                            WordFindReplace wordFindReplace = i == 0 ? new WordFindReplace(findWord, appendWord, false, WORD_WIDTHSHORT, WORD_WIDTHLONG,i) : new WordFindReplace(findWord, appendWord, true, WORD_WIDTHSHORT, WORD_WIDTHLONG,i);

                            wordFindReplace.AddAnotherWordFindReplaceHandlerEvent +=
                                AppendWordsToFileNameControl_AddAnotherWordFindReplaceHandlerEvent;
                            wordFindReplace.RemoveAnotherWordFindReplaceHandlerEvent +=
                                AppendWordsToFileNameControl_RemoveAnotherWordFindReplaceHandlerEvent;
                            wordFindReplace.WordFindReplaceChangedHandlerEvent +=
                                AppendWordsToFileNameControl_WordFindReplaceChangedHandlerEvent;
                            wordFindReplace.MoveItemRankingHandlerEvent += WordFindReplace_MoveItemRankingHandlerEvent;

                            StackPanelAppendWordsToFileName.Children.Add(wordFindReplace);
                        }
                    }
                }
            }
            else
            {
                // With no saved pairs, the shared blank row is reused and emptied, and the append
                // option is shown as inactive. `_appendWordsToFileNameControl` must already exist
                // here.
                StackPanelAppendWordsToFileName.Children.Clear();
                StackPanelAppendWordsToFileName.Children.Add(_appendWordsToFileNameControl);
                _appendWordsToFileNameControl.TextBoxWordToFind.Text = string.Empty;
                _appendWordsToFileNameControl.TextBoxWordAppend.Text = string.Empty;
                ImageAppendRuleCheck.Visibility = Visibility.Hidden;
                LabelAppendWordsNamingRules.Foreground = new SolidColorBrush(Colors.White);
            }

            if (AppSettingsF.FileRenameDateFormat == string.Empty)
            {
                // Default is year, month, day with no separator.
                AppSettingsF.FileRenameDateFormat = "yyyy~mm~dd";
                AppSettingsF.Save();
            }
            _doNotFireDateChangeEvent = true;

            string dateSepShow = "";
            var dateFormats = new string[3];
            // The markers are tried in the order "~", "@", "-", and a later match overrides an
            // earlier one. Separator indexes are 0 for "-", 1 for None and 2 for Space. A format
            // with none of these markers leaves three nulls, which match no case below, so the
            // combos keep their current selection.
            if (AppSettingsF.FileRenameDateFormat.IndexOf("~", StringComparison.Ordinal) >= 0)
            {
                dateSepShow = "";
                LabelDateSep1.Margin = new Thickness(-4);
                LabelDateSep2.Margin = new Thickness(-4);
                ComboBoxDateFormatSeparator.SelectedIndex = 1;
                dateFormats = AppSettingsF.FileRenameDateFormat.Split(new[] { '~' }, StringSplitOptions.RemoveEmptyEntries);
            }
            if (AppSettingsF.FileRenameDateFormat.IndexOf("@", StringComparison.Ordinal) >= 0)
            {
                dateSepShow = " ";
                LabelDateSep1.Margin = new Thickness(0);
                LabelDateSep2.Margin = new Thickness(0);
                ComboBoxDateFormatSeparator.SelectedIndex = 2;
                dateFormats = AppSettingsF.FileRenameDateFormat.Split(new[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
            }
            if (AppSettingsF.FileRenameDateFormat.IndexOf("-", StringComparison.Ordinal) >= 0)
            {
                dateSepShow = "-";
                LabelDateSep1.Margin = new Thickness(0);
                LabelDateSep2.Margin = new Thickness(0);
                ComboBoxDateFormatSeparator.SelectedIndex = 0;
                dateFormats = AppSettingsF.FileRenameDateFormat.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
            }

            switch (dateFormats[0])
            {
                case "dd":
                    ComboBoxDateFormat1.SelectedIndex = 0;
                    break;
                case "mm":
                    ComboBoxDateFormat1.SelectedIndex = 1;
                    break;
                case "yyyy":
                    ComboBoxDateFormat1.SelectedIndex = 2;
                    break;
            }

            // The second combo is only set for "dd" or "mm". A "yyyy" second part leaves it
            // unchanged.
            switch (dateFormats[1])
            {
                case "dd":
                    ComboBoxDateFormat2.SelectedIndex = 0;
                    break;
                case "mm":
                    ComboBoxDateFormat2.SelectedIndex = 1;
                    break;
            }

            switch (dateFormats[2])
            {
                case "dd":
                    ComboBoxDateFormat3.SelectedIndex = 0;
                    break;
                case "mm":
                    ComboBoxDateFormat3.SelectedIndex = 1;
                    break;
                case "yyyy":
                    ComboBoxDateFormat3.SelectedIndex = 2;
                    break;
            }

            LabelDateSep1.Content = dateSepShow;
            LabelDateSep2.Content = dateSepShow;
            // Shown as valid without calling `IsValidDateFormat`, because a saved format came
            // through that check or is the default.
            ImageValidDate.Source = _goodDateFormat;
            ImageValidDate.Visibility = Visibility.Visible;
            
            // Cleared only after every combo is set, so later user changes save again.
            _doNotFireDateChangeEvent = false;
        }

        /// <summary>
        /// Rebuilds the preview text and also pushes settings back into the checkboxes. In custom
        /// mode it copies the builder's sample and saves the builder's rule. In standard mode it
        /// joins tokens with "__", then trims and collapses them. Example: client name and date
        /// stamp with the original name kept give "OriginalFileName_ClientName_DateTimeStamp".
        /// </summary>
        private void BuildCurrentFileRenameRule()
        {

            if (AppSettingsF.UseCustomRenameRule == "True")
            {
                TextBoxCurrentRuleShow.Text = FileRenameRuleBuilder1.TextBoxSample.Text;
                AppSettingsF.UseCustomRenameRule = "True";
                AppSettingsF.CustomFileRenameRule = FileRenameRuleBuilder1.GetRule();
                AppSettingsF.Save();
            }
            else
            {
                string ruleName = "OriginalFileName"; // Always have this

                if (AppSettingsF.AppendClientNameToFileName == "True")
                {
                    ruleName += "__ClientName";
                }
                // The preview takes the replacement from the text box, not from
                // `ReplaceOriginalFileNameWith`. An empty box shows "SDM" without saving it.
                // Example: box "Scan" with only the date stamp on gives "Scan_DateTimeStamp".
                if (AppSettingsF.RemoveOriginalFileName == "True")
                {
                    string fname = TextBoxRulesSubstituteOriginalFileNameWith.Text;
                    CheckBoxRulesKeepOriginalFileName.IsChecked = false;
                    CheckBoxRulesRemoveOriginalFileName.IsChecked = true;

                    if (TextBoxRulesSubstituteOriginalFileNameWith.Text == "")
                    {
                        fname = "SDM";
                    }

                    ruleName = ruleName.Replace("OriginalFileName", fname);
                }
                else
                {
                    CheckBoxRulesKeepOriginalFileName.IsChecked = true;
                    CheckBoxRulesRemoveOriginalFileName.IsChecked = false;
                }

                // Only the checkbox follows this setting; the preview text does not.
                if (AppSettingsF.NeverOverwriteExistingFile == "True")
                {
                    CheckBoxRulesNeverOverwriteExisting.IsChecked = true;
                }
                else
                {
                    CheckBoxRulesNeverOverwriteExisting.IsChecked = false;
                }

                if (AppSettingsF.AppendDateTimeStampToFileName == "True")
                {
                    ruleName += "__DateTimeStamp";
                }

                // `Trim` removes leading and trailing underscores, then the "__" joins become
                // single underscores.
                ruleName = ruleName.Trim('_').Replace("__", "_");
                TextBoxCurrentRuleShow.Text = ruleName;                
            }


            // Both branches above rewrite the preview from scratch, so the word marker added below
            // does not pile up over repeated calls.
            if (!string.IsNullOrEmpty(AppSettingsF.FileRenameOptions))
            {
                string[] wordArray = AppSettingsF.FileRenameOptions.Split('|');

                if (wordArray.Any())
                {
                    ImageAppendRuleCheck.Visibility = Visibility.Visible;
                    LabelAppendWordsNamingRules.Foreground = new SolidColorBrush(Colors.DarkSlateGray);

                    if (AppSettingsF.AppendOrPrependWordsToFileName == "Append")
                    {
                        // Example: "OriginalFileName_ClientName" becomes
                        // "OriginalFileName_ClientName_[AppendWords]"; with Prepend it becomes
                        // "[PrependWords]_OriginalFileName_ClientName".
                        TextBoxCurrentRuleShow.Text = TextBoxCurrentRuleShow.Text + "_[AppendWords]";
                        CheckBoxAppendWords.IsChecked = true;
                        CheckBoxPrependWords.IsChecked = false;
                    }
                    else if (AppSettingsF.AppendOrPrependWordsToFileName == "Prepend")
                    {
                        TextBoxCurrentRuleShow.Text = TextBoxCurrentRuleShow.Text.Insert(0, "[PrependWords]_");
                        CheckBoxAppendWords.IsChecked = false;
                        CheckBoxPrependWords.IsChecked = true;
                    }
                    else
                    {
                        // In "Off" or any unknown mode, saved pairs still exist but the option is
                        // shown as inactive and the markers are stripped.
                        CheckBoxAppendWords.IsChecked = false;
                        CheckBoxPrependWords.IsChecked = false;
                        LabelAppendWordsNamingRules.Foreground = new SolidColorBrush(Colors.White);
                        ImageAppendRuleCheck.Visibility = Visibility.Collapsed;

                        TextBoxCurrentRuleShow.Text = TextBoxCurrentRuleShow.Text.Replace("_[AppendWords]", "");
                        TextBoxCurrentRuleShow.Text = TextBoxCurrentRuleShow.Text.Replace("[PrependWords]_", "");
                        
                    }
                }
                else
                {
                    LabelAppendWordsNamingRules.Foreground = new SolidColorBrush(Colors.White);
                    ImageAppendRuleCheck.Visibility = Visibility.Collapsed;

                    TextBoxCurrentRuleShow.Text = TextBoxCurrentRuleShow.Text.Replace("_[AppendWords]", "");
                    TextBoxCurrentRuleShow.Text = TextBoxCurrentRuleShow.Text.Replace("[PrependWords]_", "");
                }
            }
            else
            {
                LabelAppendWordsNamingRules.Foreground = new SolidColorBrush(Colors.White);
                ImageAppendRuleCheck.Visibility = Visibility.Collapsed;

                TextBoxCurrentRuleShow.Text = TextBoxCurrentRuleShow.Text.Replace("_[AppendWords]", "");
                TextBoxCurrentRuleShow.Text = TextBoxCurrentRuleShow.Text.Replace("[PrependWords]_", "");
            }
        }

        private void ImportStandardFileRenameRules(XmlDocument doc)
        {
            // Copies four standard rename options from the settings XML and saves each one. A
            // missing node keeps the current value. The checkboxes only follow once
            // `SetUseCustomRenameRules` or `LoadFileRenameOptions` runs again.
            XmlNode node = doc.SelectSingleNode("settings/filerenameoptionsappendclientname");
            if (node != null)
            {
                AppSettingsF.AppendClientNameToFileName = node.InnerText;
                AppSettingsF.Save();
            }
            node = doc.SelectSingleNode("settings/filerenameoptionsappenddatetimestamp");
            if (node != null)
            {
                AppSettingsF.AppendDateTimeStampToFileName = node.InnerText;
                AppSettingsF.Save();
            }
            node = doc.SelectSingleNode("settings/filerenameoptionsremoveoriginalfilename");
            if (node != null)
            {
                AppSettingsF.RemoveOriginalFileName = node.InnerText;
                AppSettingsF.Save();
            }
            node = doc.SelectSingleNode("settings/filerenameoptionsreplaceoriginalfilenamewith");
            if (node != null)
            {
                AppSettingsF.ReplaceOriginalFileNameWith = node.InnerText;
                AppSettingsF.Save();
            }
        }

        private void ButtonSettingsClientMatchRules_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same open-once pattern as the file renaming button, using
            // `_settingsClientMatchOpen`.
            CloseAllSettingsPanels();
            if (_settingsClientMatchOpen)
            {
                return;
            }

            _settingsClientMatchOpen = true;
            OpenSettingsSubPanel(PanelSettingsClientMatching, ButtonSettingsClientMatchRules, "Client matching rules");
        }

        private void LoadClientMatchSettings()
        {
            // Matching settings load only with a SharePoint connection. Otherwise a 46-high notice
            // row shows, the settings rows collapse and the header settings button is hidden.
            if (ConnectedToSharePoint)
            {
                SetRowHeight(RowNoConnection, new GridLength(0));
                SetRowHeight(RowClientMatchingSettings, new GridLength(CLIENTMATCHSETTINGS_ROWHEIGHT));
                SetButtonVisibility(ButtonHeaderSettings, Visibility.Visible);
                BindClientMatchFieldsSettings();
                BindCustomMatchFieldsSettings();
                SetComboBox(ComboClientListRefreshFrequency, AppSettingsF.ClientListRefreshFrequency);
                LoadClientExclusionSettings();
                LoadWordEquivalents();
                BindClientExclusions();
            }
            else
            {
                SetRowHeight(RowNoConnection, new GridLength(46));
                SetRowHeight(RowClientMatchingSettings, new GridLength(0));
                SetButtonVisibility(ButtonHeaderSettings, Visibility.Hidden);
            }
        }

        /// <summary>
        /// Collapses all six client matching rows.
        /// </summary>
        private void CloseAllClientMatchingRows()
        {
            CloseClientMatchingOptionsRow();
            CloseWordEquivalencyRow();
            CloseAdvancedClientMatchingOptionsRow();
            CloseClientExclusionOptionsRow();
            CloseClientListRefreshRow();
            CloseClientListCacheRow();
        }

        private void ButtonWordEquivalencyOptions_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Unlike the file renaming rows, it first collapses every matching row and then opens
            // this one. Clicking it when open only closes it.
            if (!_clientMatchingWordEquivalencyIsOpen)
            {
                CloseAllClientMatchingRows();
                OpenWordEquivalencyRow();
            }
            else
            {
                CloseWordEquivalencyRow();
            }
        }
    }
}
