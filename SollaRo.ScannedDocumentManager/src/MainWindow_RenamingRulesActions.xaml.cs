/*
 * Keeps the file rename options in step with AppSettingsF. Each checkbox or text box stores its
 * flag as "True" or an empty string, saves at once, and, where the option changes the file name,
 * calls BuildCurrentFileRenameRule afterwards. The "keep original name" and "remove original name"
 * boxes are set opposite to each other. The replacement name accepts only letters, digits and
 * spaces and falls back to "SDM".
 */
using SollaRo.CommonServicesReference;
using SollaRo.ScannedDocumentManager.Classes;
using SollaRo.ScannedDocumentManager.Controls;
using SollaRo.SharePoint.Api;
using Microsoft.SharePoint.Client;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using File = Microsoft.SharePoint.Client.File;
using ListItem = Microsoft.SharePoint.Client.ListItem;

namespace SollaRo.ScannedDocumentManager
{
    public partial class MainWindowF
    {
        private void LoadFileRenameRuleSettings()
        {
            // A WPF element can have only one parent, so this is meant to run once: adding the
            // same control again would throw.
            StackPanelAppendWordsToFileName.Children.Add(_appendWordsToFileNameControl);
            LoadFileRenameOptions();
        }

        private void TextBoxRulesSubstituteOriginalFileNameWith_OnLostFocus(object sender, RoutedEventArgs e)
        {
            // A blank or whitespace-only name is replaced with "SDM" when focus leaves. That
            // assignment raises TextChanged, which saves it.
            if (TextBoxRulesSubstituteOriginalFileNameWith.Text.Trim() == "")
            {
                TextBoxRulesSubstituteOriginalFileNameWith.Text = "SDM";
            }
        }

        private void CheckBoxRulesAppendDateStampToFileName_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable, and only true counts as checked. Off is stored as an empty
            // string rather than "False".
            if (CheckBoxRulesAppendDateStampToFileName.IsChecked.HasValue && CheckBoxRulesAppendDateStampToFileName.IsChecked.Value)
            {
                AppSettingsF.AppendDateTimeStampToFileName = "True";
                AppSettingsF.Save();
            }
            else
            {
                AppSettingsF.AppendDateTimeStampToFileName = "";
                AppSettingsF.Save();
            }
            BuildCurrentFileRenameRule();
        }

        private void TextBoxRulesSubstituteOriginalFileNameWith_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = (System.Windows.Controls.TextBox)sender;
            // Only letters, digits and spaces are kept in the name. The caret is put back after
            // the characters kept before it.
            int pos = Regex.Replace(textBox.Text.Substring(0, textBox.SelectionStart), "[^0-9a-zA-Z ]", "").Length;
            textBox.Text = Regex.Replace(
              textBox.Text,
              "[^0-9a-zA-Z ]",
              "");
            textBox.SelectionStart = pos;

            // An empty box saves "SDM" as the setting, while the box itself stays empty until
            // focus leaves it.
            if (textBox.Text != "")
            {
                AppSettingsF.ReplaceOriginalFileNameWith = textBox.Text;
                AppSettingsF.Save();
            }
            else
            {
                AppSettingsF.ReplaceOriginalFileNameWith = "SDM";
                AppSettingsF.Save();
            }
            BuildCurrentFileRenameRule();
        }

        private void CheckBoxRulesRemoveOriginalFileName_Checked(object sender, RoutedEventArgs e)
        {
            if (CheckBoxRulesRemoveOriginalFileName.IsChecked.HasValue && CheckBoxRulesRemoveOriginalFileName.IsChecked.Value)
            {
                // Setting IsChecked in code does not raise Click, so
                // CheckBoxRulesKeepOriginalFileName_Click does not run here.
                CheckBoxRulesKeepOriginalFileName.IsChecked = false;
                if (TextBoxRulesSubstituteOriginalFileNameWith.Text == "")
                {
                    TextBoxRulesSubstituteOriginalFileNameWith.Text = "SDM";
                }
                AppSettingsF.RemoveOriginalFileName = "True";
                AppSettingsF.ReplaceOriginalFileNameWith = TextBoxRulesSubstituteOriginalFileNameWith.Text;
                AppSettingsF.Save();
            }
            else
            {
                CheckBoxRulesKeepOriginalFileName.IsChecked = true;
                // The box is reset before the setting is cleared. Writing the box raises
                // TextChanged, which stores "SDM", and the next line then leaves the stored value
                // empty.
                TextBoxRulesSubstituteOriginalFileNameWith.Text = "SDM";
                AppSettingsF.ReplaceOriginalFileNameWith = "";
                AppSettingsF.RemoveOriginalFileName = "";
                AppSettingsF.Save();
            }
            BuildCurrentFileRenameRule();
        }

        private void CheckBoxRulesKeepOriginalFileName_Click(object sender, RoutedEventArgs e)
        {
            if (CheckBoxRulesKeepOriginalFileName.IsChecked.HasValue && CheckBoxRulesKeepOriginalFileName.IsChecked.Value)
            {
                CheckBoxRulesRemoveOriginalFileName.IsChecked = false;
                if (TextBoxRulesSubstituteOriginalFileNameWith.Text == "")
                {
                    TextBoxRulesSubstituteOriginalFileNameWith.Text = "SDM";
                }
                // The same order applies as in the remove handler: TextChanged stores "SDM", and
                // the next line overwrites it with an empty value.
                TextBoxRulesSubstituteOriginalFileNameWith.Text = "SDM";
                AppSettingsF.ReplaceOriginalFileNameWith = "";
                AppSettingsF.RemoveOriginalFileName = "";
                AppSettingsF.Save();
            }
            else
            {
                CheckBoxRulesRemoveOriginalFileName.IsChecked = true;
                AppSettingsF.RemoveOriginalFileName = "True";
                // Removing the original name stores the current box text as its replacement.
                AppSettingsF.ReplaceOriginalFileNameWith = TextBoxRulesSubstituteOriginalFileNameWith.Text;
                AppSettingsF.Save();
            }
            BuildCurrentFileRenameRule();
        }

        private void CheckBoxRulesAppendClientName_Checked(object sender, RoutedEventArgs e)
        {
            if (CheckBoxRulesAppendClientName.IsChecked.HasValue && CheckBoxRulesAppendClientName.IsChecked.Value)
            {
                AppSettingsF.AppendClientNameToFileName = "True";
                AppSettingsF.Save();
            }
            else
            {
                AppSettingsF.AppendClientNameToFileName = "";
                AppSettingsF.Save();
            }
            BuildCurrentFileRenameRule();
        }

        private void CheckBoxRulesNeverOverwriteExisting_Click(object sender, RoutedEventArgs e)
        {
            if (CheckBoxRulesNeverOverwriteExisting.IsChecked.HasValue && CheckBoxRulesNeverOverwriteExisting.IsChecked.Value)
            {
                AppSettingsF.NeverOverwriteExistingFile = "True";
                AppSettingsF.Save();
            }
            else
            {
                // There is no call to BuildCurrentFileRenameRule here, since this option does not
                // change the name.
                AppSettingsF.NeverOverwriteExistingFile = "";
                AppSettingsF.Save();
            }
        }

        private void ButtonStandardRenameOptions_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!_fileRulesStandardIsOpen)
            {
                // Opening the standard rules also closes the custom rules and append-words rows.
                // Clicking again only collapses this row.
                OpenStandardRulesRow();
                CloseCustomRulesRow();
                CloseAppendWordsRow();
            }
            else
            {
                CloseStandardRulesRow();
            }
        }

        private void CloseStandardRulesRow()
        {
            RowStandardRules.Height = new GridLength(0);
            ImageStandardRuleArrow.Source = _rightArrow;
            _fileRulesStandardIsOpen = false;

            // An empty UseCustomRenameRule is treated as "False" and saved that way. The check
            // image and dark label then mark the standard rules as active, and any other value
            // hides the check and shows the label in white.
            if (AppSettingsF.UseCustomRenameRule == "" || AppSettingsF.UseCustomRenameRule == "False")
            {
                AppSettingsF.UseCustomRenameRule = "False";
                AppSettingsF.Save();

                ImageStandardRuleCheck.Visibility = Visibility.Visible;
                LabelStandardNamingRules.Foreground = new SolidColorBrush(Colors.DarkSlateGray);
            }
            else
            {
                ImageStandardRuleCheck.Visibility = Visibility.Collapsed;
                LabelStandardNamingRules.Foreground = new SolidColorBrush(Colors.White);
            }
        }

    }
}
