/*
 * Marshals UI updates from background threads onto the window's dispatcher thread. Most helpers
 * follow one pattern: if called off the UI thread they re-invoke themselves through a matching
 * callback delegate, and when they run again on the UI thread they apply the change. The skin
 * methods choose a logo, colours and settings from a skin name, save the settings, and push the
 * colours into application-wide brush resources through SetThemeColours. The two text getters read
 * control values synchronously from any thread, and Dispose releases the two background workers
 * and the folder dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SollaRo.ScannedDocumentManager.Controls;
using SollaRo.SharePoint.Api;

namespace SollaRo.ScannedDocumentManager
{
    /// <summary>
    /// Interaction logic for MainWindowF.xaml
    /// </summary>
    public partial class MainWindowF : Window
    {
        #region Form Delegates

        /// <summary>
        /// Gives the client picker its unfiltered list and sets how many characters must be typed
        /// before searching. Larger lists need a longer prefix, which keeps the number of matches
        /// down. A count of exactly 10000 still needs 3 characters, because the test is strictly
        /// greater; 10001 needs 4.
        /// </summary>
        private void SetFilteredClientListContext(FilteredClientList cbo,
            List<CommonServicesReference.CommonClasses.Client> list)
        {
            // Dispatcher.Invoke is synchronous, so the worker thread waits here until the UI
            // thread has run the same method again. On that second call CheckAccess is true and
            // the else branch runs.
            if (!cbo.Dispatcher.CheckAccess())
            {
                SetFilteredClientListContextCallback callback = SetFilteredClientListContext;
                Dispatcher.Invoke(callback, cbo, list);
            }
            else
            {
                cbo.ClientsBeforeFilter = list;

                // Adjust length of characters to type to enable searching
                if (list.Count > 10000)
                {
                    cbo.MinimumSearchLength = 4;
                    cbo.SetMessage("Enter 4 characters to search...");
                }
                else
                {
                    cbo.MinimumSearchLength = 3;
                    cbo.SetMessage("Enter 3 characters to search...");
                }
            }
        }


        /// <summary>
        /// With show false the text argument is ignored and the banner is emptied. With show true
        /// the text goes through GetCustomErrorText, so a null text throws there when Contains is
        /// called.
        /// </summary>
        private void ShowErrorMessage(bool show, string text)
        {
            // The check uses the ImageProgress control's dispatcher. The controls touched below
            // belong to the same window, so they share its thread.
            if (!ImageProgress.Dispatcher.CheckAccess())
            {
                ShowErrorMessageCallback callback = ShowErrorMessage;
                Dispatcher.Invoke(callback, show, text);
            }
            else
            {
                if (show)
                {
                    var errorText = GetCustomErrorText(text);
                    BorderError.Visibility = Visibility.Visible;
                    LabelErrorMessage.Text = errorText;
                    LabelErrorMessage.ToolTip = errorText;
                }
                else
                {
                    // Hidden keeps the banner's layout space, so nearby controls do not shift when
                    // errors come and go, unlike ShowUiElement, which collapses.
                    BorderError.Visibility = Visibility.Hidden;
                    LabelErrorMessage.Text = "";
                    LabelErrorMessage.ToolTip = "";
                }
            }
        }

        /// <summary>
        /// Any message containing the XmlException marker is replaced by one fixed user-facing
        /// message. All other text, including an empty string, is returned unchanged.
        /// </summary>
        private string GetCustomErrorText(string text)
        {
            if (text.Contains("An error occurred: System.Xml.XmlException"))
                return "There are illegal characters in your data. Please check the logs and contact support@vendor.example";

            return text;
        }

        /// <summary>
        /// Passing true disables the connection border, header and preference grids, and false
        /// re-enables them. Callers must pair the two calls, or the UI stays disabled.
        /// </summary>
        private void FreezeUi(bool freezeMe)
        {
            if (!BorderConnection.Dispatcher.CheckAccess())
            {
                FreezeUiCallback callback = FreezeUi;
                Dispatcher.Invoke(callback, freezeMe);
            }
            else
            {
                BorderConnection.IsEnabled = !freezeMe;
                GridHeader.IsEnabled = !freezeMe;
                GridPreferenceSettings.IsEnabled = !freezeMe;
            }
        }

        /// <summary>
        /// Works for any Label passed in. The thread check uses another control's dispatcher, which
        /// is the same window thread.
        /// </summary>
        private void SetLabelText(Label label, string content)
        {
            if (!LabelSharePointFolderConfig.Dispatcher.CheckAccess())
            {
                SetLabelTextCallback callback = SetLabelText;
                Dispatcher.Invoke(callback, label, content);
            }
            else
            {
                label.Content = content;
            }
        }

        private void ShowUiElement(UIElement element, bool show)
        {
            if (!LabelSharePointFolderConfig.Dispatcher.CheckAccess())
            {
                ShowUiElementCallback callback = ShowUiElement;
                Dispatcher.Invoke(callback, element, show);
            }
            else
            {
                if (show)
                {
                    element.Visibility = Visibility.Visible;
                }
                else
                {
                    // Collapsed removes the element from layout, so the space it took is given
                    // back to its neighbours.
                    element.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// An unrecognised skin shows the sollaro logo and sets no theme colours; the setting is
        /// still saved and the logo still made visible.
        /// </summary>
        private void SetBaseSkinAndTheme(string skin)
        {
            // Default is the sollaro logo, so the logo image has a source when no case matches.
            var logoSource = new Uri("\\ImagesX\\sollaro-logo.png", UriKind.Relative);
            // Only these string cases are handled and the match is case-sensitive, so "cch" falls
            // through to the defaults.
            switch (skin)
            {
                case "OnePractice":
                    {
                        logoSource = new Uri("\\ImagesX\\sollaro-logo.png", UriKind.Relative);

                        AppSettingsF.Skin = "OnePractice";

                        // _formIcon is set in both cases, while the window's own Icon is replaced
                        // only in the second case.
                        _formIcon = Properties.Resources.ScannerIconDark;
                        var light = ColorConverter.ConvertFromString("#FF33A3DC");
                        var dark = ColorConverter.ConvertFromString("#FF2680ae");
                        SetThemeColours(light, dark);
                        break;
                    }
                case "CCH":
                    {
                        logoSource = new Uri("\\ImagesX\\cchlogo.png", UriKind.Relative);

                        AppSettingsF.Skin = "CCH";

                        Icon = new BitmapImage(new Uri("Images/ScannerIconCCH.ico", UriKind.Relative));
                        _formIcon = Properties.Resources.ScannerIconCCH;
                        var light = ColorConverter.ConvertFromString("#FF7AC143");
                        var dark = ColorConverter.ConvertFromString("#FF42711D");
                        SetThemeColours(light, dark);
                        break;
                    }
            }

            // Saves whether or not a case matched, so an unknown skin still rewrites the settings.
            AppSettingsF.Save();

            ImageLogo.Source = new BitmapImage(logoSource);
            ImageLogo.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Unlike SetBaseSkinAndTheme, the form icon is not changed and ConnectedPractice is
        /// handled; an unknown skin keeps the previous HelpUrl and colours.
        /// </summary>
        private void SetSkin(string skin)
        {
            // Re-enters through SetSkinCallback so all the work below runs on the UI thread,
            // including SetThemeColours, which then takes its direct branch.
            if (!LabelSharePointFolderConfig.Dispatcher.CheckAccess())
            {
                SetSkinCallback callback = SetSkin;
                Dispatcher.Invoke(callback, skin);
            }
            else
            {
                var logoSource = new Uri("\\ImagesX\\sollaro-logo.png", UriKind.Relative);
                switch (skin)
                {
                    case "OnePractice":
                        {
                            logoSource = new Uri("\\ImagesX\\sollaro-logo.png", UriKind.Relative);

                            AppSettingsF.Skin = "OnePractice";
                            HelpUrl = "https://www.vendor.example/onepractice-scans-userguide";

                            var light = ColorConverter.ConvertFromString("#FF33A3DC");
                            var dark = ColorConverter.ConvertFromString("#FF2680ae");
                            SetThemeColours(light, dark);
                            break;
                        }
                    // Uses the same colours and help URL as the first case; only the logo differs.
                    case "ConnectedPractice":
                        {
                            logoSource = new Uri("\\ImagesX\\asilogo.png", UriKind.Relative);

                            AppSettingsF.Skin = "ConnectedPractice";
                            HelpUrl = "https://www.vendor.example/onepractice-scans-userguide";


                            var light = ColorConverter.ConvertFromString("#FF33A3DC");
                            var dark = ColorConverter.ConvertFromString("#FF2680ae");
                            SetThemeColours(light, dark);
                            break;
                        }
                    case "CCH":
                        {
                            logoSource = new Uri("\\ImagesX\\cchlogo.png", UriKind.Relative);
                            // Only this case changes the window Icon. Switching to another skin
                            // later does not restore the previous icon.
                            Icon = new BitmapImage(new Uri("Images/ScannerIconCCH.ico", UriKind.Relative));

                            AppSettingsF.Skin = "CCH";
                            HelpUrl = "https://software.vendor.example/cchhelp";

                            var light = ColorConverter.ConvertFromString("#FF7AC143");
                            var dark = ColorConverter.ConvertFromString("#FF42711D");
                            SetThemeColours(light, dark);
                            break;
                        }
                }

                AppSettingsF.Save();

                ImageLogo.Source = new BitmapImage(logoSource);
                ImageLogo.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The colours arrive as object because ColorConverter.ConvertFromString returns a boxed
        /// value; they are unboxed to Color below, so a value that is not a Color throws
        /// InvalidCastException. Being async void, callers do not wait for it to finish.
        /// </summary>
        private async void SetThemeColours(object light, object dark)
        {
            if (!LabelSharePointFolderConfig.Dispatcher.CheckAccess())
            {
                SetThemeColoursCallback callback = SetThemeColours;
                // BeginInvoke queues the call, and awaiting the returned operation waits for it to
                // finish on the UI thread without blocking this method's thread.
                await Dispatcher.BeginInvoke(callback, light, dark);
            }
            else
            {
                // TryFindResource searches from this window up to the application resources and
                // returns null when the key is missing, so a missing key means that colour is left
                // unchanged.
                var myBrushLight = (SolidColorBrush)TryFindResource("PrimaryColorX");
                if (myBrushLight != null)
                {
                    // Puts a new brush into the application dictionary instead of changing the
                    // found brush. References that look the key up dynamically then pick up the
                    // new colour.
                    Application.Current.Resources["PrimaryColorX"] = new SolidColorBrush((Color)light);
                }

                var myBrushDark = (SolidColorBrush)TryFindResource("PrimaryColorXDark");
                if (myBrushDark != null)
                {
                    Application.Current.Resources["PrimaryColorXDark"] = new SolidColorBrush((Color)dark);
                }
            }
        }

        /// <summary>
        /// Lets background code resize grid rows, for example to show or hide a panel by giving its
        /// row a zero or auto height.
        /// </summary>
        private void SetRowHeight(RowDefinition row, GridLength height)
        {
            if (!row.Dispatcher.CheckAccess())
            {
                SetRowHeightCallback callback = SetRowHeight;
                Dispatcher.Invoke(callback, row, height);
            }
            else
            {
                row.Height = height;
            }
        }

        private void SetButtonVisibility(Border button, Visibility visibility)
        {
            if (!button.Dispatcher.CheckAccess())
            {
                SetButtonVisibilityCallback callback = SetButtonVisibility;
                Dispatcher.Invoke(callback, button, visibility);
            }
            else
            {
                button.Visibility = visibility;
            }
        }

        private void SetComboBox(ComboBox cbo, string content)
        {
            if (!cbo.Dispatcher.CheckAccess())
            {
                SetComboBoxCallback callback = SetComboBox;
                Dispatcher.Invoke(callback, cbo, content);
            }
            else
            {
                // SelectedValue is matched against the items' selected-value path; if no item
                // matches, the selection is cleared rather than a new item being added.
                cbo.SelectedValue = content;
            }
        }

        private void SetItemsSource(ListBox listbox, ObservableCollection<CommonServicesReference.CommonClasses.Client> source)
        {
            if (!listbox.Dispatcher.CheckAccess())
            {
                SetItemsSourceCallback callback = SetItemsSource;
                Dispatcher.Invoke(callback, listbox, source);
            }
            else
            {
                // Binding the ObservableCollection itself means later adds and removes on it
                // update the list. Those changes must also happen on the UI thread.
                listbox.ItemsSource = source;
            }
        }

        private void SetItemsSourceListView(ListView listview, ObservableCollection<CheckableItem<string>> source)
        {
            if (!listview.Dispatcher.CheckAccess())
            {
                SetItemsSourceListViewCallback callback = SetItemsSourceListView;
                Dispatcher.Invoke(callback, listview, source);
            }
            else
            {
                listview.ItemsSource = source;
            }
        }

        /// <summary>
        /// Both getters can be called from any thread. Dispatcher.Invoke runs the lambda on the UI
        /// thread and returns its result, blocking the caller until then.
        /// </summary>
        private string GetTextBoxText(TextBox textBox)
        {
            return textBox.Dispatcher.Invoke(() => textBox.Text);
        }

        private string GetPasswordBoxText(PasswordBox passwordBox)
        {
            return passwordBox.Dispatcher.Invoke(() => passwordBox.Password);
        }

        private void ClearListView(ListView listview)
        {
            if (!listview.Dispatcher.CheckAccess())
            {
                ClearListViewCallback callback = ClearListView;
                Dispatcher.Invoke(callback, listview);
            }
            else
            {
                // Items.Clear works only when the ListView has no ItemsSource; when it is bound,
                // WPF throws InvalidOperationException.
                listview.Items.Clear();
            }
        }

        private void ClearStackPanel(StackPanel panel)
        {
            if (!panel.Dispatcher.CheckAccess())
            {
                ClearStackPanelCallback callback = ClearStackPanel;
                Dispatcher.Invoke(callback, panel);
            }
            else
            {
                panel.Children.Clear();
            }
        }

        /// <summary>
        /// Added controls are appended in call order, so the stack shows them in the order they are
        /// added. ClearStackPanel is used to start again.
        /// </summary>
        private void AddFindReplaceControlToStackPanel(StackPanel panel, WordFindReplace child)
        {
            if (!panel.Dispatcher.CheckAccess())
            {
                AddFindReplaceControlToStackPanelCallback callback = AddFindReplaceControlToStackPanel;
                Dispatcher.Invoke(callback, panel, child);
            }
            else
            {
                panel.Children.Add(child);
            }
        }
        #endregion

        /// <summary>
        /// When disposing is true, the managed fields are released: the two background workers and
        /// the folder browser dialog. When it is false, nothing is done.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _backgroundWorkerConnectToSharePoint.Dispose();
                _backgroundWorkerProcessDocuments.Dispose();
                _folderBrowserDialog.Dispose();
            }
        }
    }
}
