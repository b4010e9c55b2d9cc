/*
 * Manages the processing run mode and the custom save destinations. The run mode toggle stores
 * "Automatic" or "Manual"; switching to Manual also turns off any selected destination.
 * Destinations are CustomSaveDestination controls in StackPanelCustomSaveTargets, persisted in
 * AppSettingsF.CustomSaveToFolders as "name#!#url|" entries: LoadCustomSaveToFolders builds the
 * controls from that string and SaveCustomSaveToFolders writes the panel back. Checking a
 * destination unchecks the others, stores its URL as CustomSaveDestinationFolderSelected and opens
 * a time window. SetCustomTargetActiveTime writes the deadline into TextBlockClock and starts
 * customTargetActiveTimer, and each tick reads that clock text back. Once the deadline passes,
 * TurnOffAllCustomSaveTos clears the selection.
 */
using SollaRo.CommonServicesReference;
using SollaRo.ScannedDocumentManager.Classes;
using SollaRo.ScannedDocumentManager.Controls;
using SollaRo.SharePoint.Api;
using Microsoft.SharePoint.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace SollaRo.ScannedDocumentManager
{
    public partial class MainWindowF
    {
        private void OnOffProcessingMode_FancyToggleChangedHandlerEvent(object sender, object e)
        {
            FancyToggle control = sender as FancyToggle;
            // Save is called even when the sender is not a FancyToggle, in which case nothing has
            // changed.
            if (control != null)
            {
                if (control.IsOn)
                {
                    AppSettingsF.ProcessingRunMode = "Automatic";
                    NumericUpDownDocCountPanel.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // Manual mode also turns off any custom destination, which clears its
                    // selection and deadline, and shows the document count panel. Automatic mode
                    // hides that panel.
                    AppSettingsF.ProcessingRunMode = "Manual";
                    TurnOffAllCustomSaveTos();
                    NumericUpDownDocCountPanel.Visibility = Visibility.Visible;
                }
            }
            AppSettingsF.Save();
        }

        private void ShowCustomSaveToTargets(bool show)
        {
            if (show)
            {
                // The header row is either 40 pixels high or hidden at 0.
                RowCustomSaveToHeader.Height = new GridLength(40);
            }
            else
            {
                RowCustomSaveToHeader.Height = new GridLength(0);
            }
        }

        private void NumericUpDownDocCount_ValueChanged(object sender, EventArgs e)
        {
            // The count is stored as text after conversion to a 16-bit integer, so 12 is saved as
            // "12".
            AppSettingsF.ManualProcessDocCount = Convert.ToInt16(NumericUpDownDocCount.MyValue).ToString();
            AppSettingsF.Save();
        }

        private void TextBoxCustomTargetActiveHours_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Every edit first stops the timer and hides the indicator. Text that is not numeric
            // also clears the box and the clock, which leaves no deadline. A numeric entry sets a
            // new deadline and starts the timer again.
            customTargetActiveTimer.Stop();
            ImageCustomSaveTargetActive.Visibility = Visibility.Hidden;
            isTargetVisible = false;

            if (!Utilities2013.IsNumeric(TextBoxCustomTargetActiveHours.Text))
            {
                TextBoxCustomTargetActiveHours.Text = "";
                TextBlockClock.Text = "";
            }
            else
            {
                SetCustomTargetActiveTime();
            }
        }

        private void CustomTargetActiveTimer_Tick(object sender, EventArgs e)
        {
            // Each tick flips the indicator between shown and hidden, which makes it blink. The
            // rate comes from the timer's interval.
            if (isTargetVisible)
            {
                ImageCustomSaveTargetActive.Visibility = Visibility.Hidden;
                isTargetVisible = false;
            }
            else
            {
                ImageCustomSaveTargetActive.Visibility = Visibility.Visible;
                isTargetVisible = true;
            }

            DateTime expirationTime;
            // The deadline is parsed back from the clock text in the same "dd/MM/yyyy HH:mm:ss"
            // format and current culture that SetCustomTargetActiveTime writes it in. An empty or
            // unreadable clock means nothing expires.
            var expirationTimeIsValid = DateTime.TryParseExact(TextBlockClock.Text, "dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out expirationTime);
            if (expirationTimeIsValid)
            {
                if (DateTime.Now > expirationTime)
                {
                    // TurnOffAllCustomSaveTos empties the clock, so later ticks fail to parse it
                    // and do not turn anything off again.
                    TurnOffAllCustomSaveTos();
                }
            }
        }

        private void ButtonCustomSaveTo_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opening this 250-pixel row also calls CloseProcessingModeRow. Closing it collapses
            // only this row.
            if (!_customSaveToIsOpen)
            {
                OpenCustomSaveToRow();
                CloseProcessingModeRow();
            }
            else
            {
                CloseCustomSaveToRow();
            }
        }

        private void CloseCustomSaveToRow()
        {
            RowCustomSaveTo.Height = new GridLength(0);
            ImageCustomSaveToArrow.Source = _rightArrow;
            _customSaveToIsOpen = false;
        }

        private void OpenCustomSaveToRow()
        {
            RowCustomSaveTo.Height = new GridLength(250);
            ImageCustomSaveToArrow.Source = _downArrow;
            _customSaveToIsOpen = true;
        }

        private void LoadCustomSaveToFolders()
        {
            if (!string.IsNullOrEmpty(AppSettingsF.CustomSaveToFolders))
            {
                StackPanelCustomSaveTargets.Children.Clear();
                // "A#!#u1|B#!#u2|" splits into "A#!#u1", "B#!#u2" and a trailing empty piece,
                // which the loop below skips. Split always returns at least one piece, so Any() is
                // true here.
                var customSaveToTargets = AppSettingsF.CustomSaveToFolders.Split('|');
                if (customSaveToTargets.Any())
                {
                    var firstTarget = customSaveToTargets[0];
                    // The name is the text before the first "#!#" and the URL is the text after
                    // it. The three-character marker is why 3 is added.
                    var firstSplit = firstTarget.IndexOf("#!#", StringComparison.Ordinal);
                    var firstTargetName = firstTarget.Substring(0, firstSplit);
                    var firstTargetUrl = firstTarget.Substring(firstSplit + 3);
                    // The first row is built with false as its third argument and gets no Remove
                    // handler. Only later rows, built with true, are wired for removal.
                    var firstCustomSaveToTarget = new CustomSaveDestination("","",false,175,425);
                    firstCustomSaveToTarget.TextBoxName.Text = firstTargetName;
                    firstCustomSaveToTarget.TextBoxUrl.Text = firstTargetUrl;
                    firstCustomSaveToTarget.AddAnotherCustomSaveDestinationHandlerEvent += CustomSaveToTargetsControl_AddAnotherCustomSaveDestinationHandlerEvent;
                    firstCustomSaveToTarget.CustomSaveDestinationCheckBoxChangedHandlerEvent +=CustomSaveToTargetsControl_CustomSaveDestinationCheckBoxChangedHandlerEvent;
                    firstCustomSaveToTarget.CustomSaveDestinationChangedHandlerEvent +=CustomSaveToTargetsControl_CustomSaveDestinationChangedHandlerEvent;
                    firstCustomSaveToTarget.CustomSaveDestinationCheckBoxChangedHandlerEvent += CustomSaveToTargetsControl_CustomSaveDestinationCheckBoxChangedHandlerEvent;
                    StackPanelCustomSaveTargets.Children.Add(firstCustomSaveToTarget);
                }

                if (customSaveToTargets.Count() > 1)
                {
                    // The loop starts at 1 because the first entry was handled above.
                    for (var i = 1; i < customSaveToTargets.Count(); i++)
                    {
                        if (customSaveToTargets[i] != string.Empty)
                        {
                            var target = customSaveToTargets[i];
                            var targetSplit = target.IndexOf("#!#", StringComparison.Ordinal);
                            var targetName = target.Substring(0, targetSplit);
                            var targetUrl = target.Substring(targetSplit + 3);
                            var customSaveToTarget = new CustomSaveDestination("","",true,175,425);
                            customSaveToTarget.TextBoxName.Text = targetName;
                            customSaveToTarget.TextBoxUrl.Text = targetUrl;
                            customSaveToTarget.AddAnotherCustomSaveDestinationHandlerEvent += CustomSaveToTargetsControl_AddAnotherCustomSaveDestinationHandlerEvent;
                            customSaveToTarget.CustomSaveDestinationCheckBoxChangedHandlerEvent +=CustomSaveToTargetsControl_CustomSaveDestinationCheckBoxChangedHandlerEvent;
                            customSaveToTarget.RemoveAnotherCustomSaveDestinationHandlerEvent += CustomSaveToTargetsControl_RemoveAnotherCustomSaveDestinationHandlerEvent;
                            customSaveToTarget.CustomSaveDestinationChangedHandlerEvent +=CustomSaveToTargetsControl_CustomSaveDestinationChangedHandlerEvent;
                            customSaveToTarget.CustomSaveDestinationCheckBoxChangedHandlerEvent += CustomSaveToTargetsControl_CustomSaveDestinationCheckBoxChangedHandlerEvent;
                            StackPanelCustomSaveTargets.Children.Add(customSaveToTarget);
                        }
                    }
                }
            }
            else //no custom save to targets yet, just draw the blank control
            {
                // With nothing saved, one blank destination is drawn so there is always something
                // to fill in. Rows shown before (an import of an empty list) are dropped first.
                StackPanelCustomSaveTargets.Children.Clear();
                AddDefaultCustomSaveToFolder();
            }
        }

        /// <summary>
        /// Counts destinations: it goes up by one each time a row is added from a row's button and
        /// down by one on each removal.
        /// </summary>
        private int _customFileSaveDestinationsCount;

        private void CustomSaveToTargetsControl_AddAnotherCustomSaveDestinationHandlerEvent(object sender, CustomSaveDestination.AddAnotherCustomSaveDestinationEventArgs e)
        {
            _customFileSaveDestinationsCount = _customFileSaveDestinationsCount + 1;
            // A new row has an empty name and a URL starting with the site's scheme and host. It
            // is not written to the settings until a change calls SaveCustomSaveToFolders, and
            // even then a row with an empty name is left out.
            var customSaveToTargetsControl = new CustomSaveDestination(string.Empty, GetCustomSaveToDefaultUrl(),true,175,425);
            customSaveToTargetsControl.AddAnotherCustomSaveDestinationHandlerEvent += CustomSaveToTargetsControl_AddAnotherCustomSaveDestinationHandlerEvent;
            customSaveToTargetsControl.RemoveAnotherCustomSaveDestinationHandlerEvent += CustomSaveToTargetsControl_RemoveAnotherCustomSaveDestinationHandlerEvent;
            customSaveToTargetsControl.CustomSaveDestinationCheckBoxChangedHandlerEvent +=CustomSaveToTargetsControl_CustomSaveDestinationCheckBoxChangedHandlerEvent;
            customSaveToTargetsControl.CustomSaveDestinationChangedHandlerEvent +=CustomSaveToTargetsControl_CustomSaveDestinationChangedHandlerEvent;
            StackPanelCustomSaveTargets.Children.Add(customSaveToTargetsControl);
        }

        private void CustomSaveToTargetsControl_RemoveAnotherCustomSaveDestinationHandlerEvent(object sender, CustomSaveDestination.RemoveAnotherCustomSaveDestinationEventArgs e)
        {
            // When the removed row was the checked one, every row is turned off first, so the
            // selected folder does not keep pointing at it.
            if (((CustomSaveDestination)sender).AmIChecked) TurnOffAllCustomSaveTos();
            StackPanelCustomSaveTargets.Children.Remove((CustomSaveDestination)sender);
            _customFileSaveDestinationsCount = _customFileSaveDestinationsCount - 1;
            // When the last row goes, a blank default row is drawn and the stored list is cleared.
            // Otherwise the list is rewritten from the rows that remain.
            if (StackPanelCustomSaveTargets.Children.Count < 1) //need a blank one atleast
            {
                AddDefaultCustomSaveToFolder();
                AppSettingsF.CustomSaveToFolders = string.Empty;
                AppSettingsF.Save();
            }
            else
            {
                SaveCustomSaveToFolders();
            }
        }

        private void CustomSaveToTargetsControl_CustomSaveDestinationChangedHandlerEvent(object sender, object e)
        {
            SaveCustomSaveToFolders();
        }

        private void CustomSaveToTargetsControl_CustomSaveDestinationCheckBoxChangedHandlerEvent(object sender, object e)
        {
            // The timer, the indicator and the active flag are reset before any row is looked at,
            // so every change starts from no active destination.
            customTargetActiveTimer.Stop();
            ImageCustomSaveTargetActive.Visibility = Visibility.Hidden;
            isTargetVisible = false;
            customSaveTargetIsActive = false;

            var customSaveToTargetsControl = sender as CustomSaveDestination;
            foreach (var item in StackPanelCustomSaveTargets.Children)
            {
                CustomSaveDestination customSaveToTarget = item as CustomSaveDestination;
                if (customSaveToTarget != null)
                {
                    // Rows are matched by MyId. Every row except the sender is unchecked and shown
                    // with a white background and its border hidden, which leaves at most one
                    // checked row.
                    if (customSaveToTarget.MyId != customSaveToTargetsControl.MyId)
                    {
                        customSaveToTarget.AmIChecked = false;
                        customSaveToTarget.Background = new SolidColorBrush(Colors.White);
                        customSaveToTarget.BorderTargetOn.Visibility = Visibility.Collapsed;
                    }
                }
            }

            // The selection is cleared and saved before the sender is checked, so an unchecked row
            // or one without a name or URL leaves nothing selected.
            AppSettingsF.CustomSaveDestinationFolderSelected = string.Empty;
            AppSettingsF.Save();

            var changedTarget = sender as CustomSaveDestination;
            if (changedTarget != null)
            {
                // A row counts only when it has both a name and a URL and is checked. Its URL
                // becomes the selected folder, with a four-hour window.
                if (changedTarget.GetMyName != "" && changedTarget.GetMyUrl != "" && changedTarget.AmIChecked)
                {
                    AppSettingsF.CustomSaveDestinationFolderSelected = changedTarget.GetMyUrl;
                    // Writing "4" raises TextChanged, which already sets a deadline through
                    // SetCustomTargetActiveTime. The direct call after it sets the deadline again
                    // a moment later.
                    TextBoxCustomTargetActiveHours.Text = "4";
                    SetCustomTargetActiveTime();
                    AppSettingsF.Save();
                    customSaveTargetIsActive = true;
                }
                else
                {
                    TextBoxCustomTargetActiveHours.Text = "";
                    TextBlockClock.Text = "";
                    customTargetActiveTimer.Stop();
                    ImageCustomSaveTargetActive.Visibility = Visibility.Hidden;
                    isTargetVisible = false;
                    customSaveTargetIsActive = false;
                }
            }
        }

        private void TurnOffAllCustomSaveTos()
        {
            // Clears the active flag, the hours box, the clock and every row's checked look, then
            // saves an empty selection. The timer itself is not stopped here.
            customSaveTargetIsActive = false;

            TextBoxCustomTargetActiveHours.Text = "";
            TextBlockClock.Text = "";
            foreach (var item in StackPanelCustomSaveTargets.Children)
            {
                CustomSaveDestination customSaveToTarget = item as CustomSaveDestination;
                if (customSaveToTarget != null)
                {
                    customSaveToTarget.AmIChecked = false;
                    customSaveToTarget.Background = new SolidColorBrush(Colors.White);
                    customSaveToTarget.BorderTargetOn.Visibility = Visibility.Collapsed;
                }
            }
            AppSettingsF.CustomSaveDestinationFolderSelected = string.Empty;
            AppSettingsF.Save();
        }


        /// <summary>
        /// The deadline is now plus the hours in the box; "4" at 09:15:00 gives a clock of
        /// 13:15:00 the same day; "1.5" gives an hour and a half. More hours than the calendar
        /// holds (about 70 million) give a deadline a day before its end.
        /// </summary>
        private void SetCustomTargetActiveTime()
        {
            DateTime expirationTime = DateTime.Now.AddHours(Math.Min(Convert.ToDouble(TextBoxCustomTargetActiveHours.Text), (DateTime.MaxValue - DateTime.Now).TotalHours - 24));
            TextBlockClock.Text = expirationTime.ToString("dd/MM/yyyy HH:mm:ss");
            customTargetActiveTimer.Start();
        }

        private void SaveCustomSaveToFolders()
        {
            // The stored list is cleared and saved before it is rebuilt. If no row qualifies, the
            // setting therefore stays empty.
            AppSettingsF.CustomSaveToFolders = string.Empty;
            AppSettingsF.Save();
            var foldersString = new System.Text.StringBuilder();
            foreach (var item in StackPanelCustomSaveTargets.Children)
            {
                if (item is CustomSaveDestination)
                {
                    var control = (CustomSaveDestination)item;
                    // A name or URL holding the "|" that ends each entry is left out: read back,
                    // it would split into a piece without "#!#".
                    if (control.TextBoxName.Text != string.Empty && control.TextBoxUrl.Text != string.Empty && !(control.TextBoxName.Text + control.TextBoxUrl.Text).Contains("|"))
                    {
                        // Rows whose URL fails LocalUtilsF.IsUrl are dropped. Rows ("A", a valid
                        // URL) and ("B", empty URL) give "A#!#" plus that URL plus "|".
                        if (LocalUtilsF.IsUrl(control.TextBoxUrl.Text))
                        {
                            foldersString.AppendFormat("{0}#!#{1}|", control.TextBoxName.Text, control.TextBoxUrl.Text);
                        }
                    }
                }
            }

            if (foldersString.ToString() != string.Empty)
            {
                AppSettingsF.CustomSaveToFolders = foldersString.ToString();
            }
            AppSettingsF.Save();
        }

        private void AddDefaultCustomSaveToFolder()
        {
            // The blank row is also kept in _customSaveToTargetsControl, which each call
            // overwrites. It gets no Remove handler, so it cannot be removed through this window.
            _customSaveToTargetsControl = new CustomSaveDestination("", GetCustomSaveToDefaultUrl(),false,175,425);
            _customSaveToTargetsControl.AddAnotherCustomSaveDestinationHandlerEvent += CustomSaveToTargetsControl_AddAnotherCustomSaveDestinationHandlerEvent;
            _customSaveToTargetsControl.CustomSaveDestinationCheckBoxChangedHandlerEvent +=CustomSaveToTargetsControl_CustomSaveDestinationCheckBoxChangedHandlerEvent;
            _customSaveToTargetsControl.CustomSaveDestinationChangedHandlerEvent +=CustomSaveToTargetsControl_CustomSaveDestinationChangedHandlerEvent;
            _customSaveToTargetsControl.CustomSaveDestinationCheckBoxChangedHandlerEvent += CustomSaveToTargetsControl_CustomSaveDestinationCheckBoxChangedHandlerEvent;
            StackPanelCustomSaveTargets.Children.Add(_customSaveToTargetsControl);
        }

        private string GetCustomSaveToDefaultUrl()
        {
            var urlSample = "https://";
            if (!string.IsNullOrEmpty(AppSettingsF.SharePointAddress))
            {
                if (LocalUtilsF.IsUrl(AppSettingsF.SharePointAddress))
                {
                    var rootUri = new Uri(AppSettingsF.SharePointAddress);
                    urlSample = rootUri.GetLeftPart(UriPartial.Authority);
                }
            }
            return urlSample;
        }
    }
}
