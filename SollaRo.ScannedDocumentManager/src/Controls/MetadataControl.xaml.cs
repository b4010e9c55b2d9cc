/*
 * Builds a single metadata input inside GridControl from a field type string, and reads or writes
 * its value as text. The five-argument constructor stores the field description and calls
 * BuildControl, which creates a text box, a digit-only text box, a combo box, a date picker or a
 * Yes/No radio pair. It names the input with a type prefix plus InternalName and registers that
 * name. GetMyValue and SetMyValue find the input again by rebuilding the same name, so the
 * prefixes in all three methods must stay identical. Each input's change event is forwarded as
 * DataChanged, and an unknown type builds nothing and reads as an empty string.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Linq;
using SollaRo.ScannedDocumentManager.Classes;
using SollaRo.SharePoint.Api;

namespace SollaRo.ScannedDocumentManager.Controls
{
    /// <summary>
    ///     Interaction logic for MetadataControl.xaml
    /// </summary>
    public partial class MetadataControl : UserControl
    {
        public event EventHandler DataChanged;
        public string Schema { get; set; }
        public string Type { get; set; }
        public string InternalName { get; set; }
        public string Title { get; set; }
        public string MyValue { get => GetMyValue(); }
        public string PrimaryColorXColor { get; set; }
        public string DefaultValue { get; set; }

        /// <summary>
        /// Only sets the display language from the current culture; no input is built, since
        /// BuildControl runs only from the five-argument constructor.
        /// </summary>
        public MetadataControl()
        {
            InitializeComponent();
            Language = XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            Loaded += MetadataControl_Loaded;
        }

        /// <summary>
        /// The label is filled on Loaded rather than in a constructor, so a Title assigned after
        /// the parameterless constructor still shows.
        /// </summary>
        private void MetadataControl_Loaded(object sender, RoutedEventArgs e)
        {
            LabelName.Content = Title;
        }

        public MetadataControl(string type, string schema, string internalname, string title, string defaultValue)
        {
            InitializeComponent();
            this.Type = type;
            this.Schema = schema;
            // Spaces are stripped because InternalName becomes part of element names, which cannot
            // contain spaces; for a Text field "Due Date" gives "TextBox_DueDate". A null
            // internalname throws here.
            this.InternalName = internalname.Replace(" ","");
            this.Title = title;
            this.DefaultValue = defaultValue;
            Loaded += MetadataControl_Loaded;
            BuildControl();
        }

        private void BuildControl()
        {
            switch (Type)
            {
                case "Note":
                case "Text":
                    {
                        // Note and Text share one plain text box, and the default is written
                        // before TextChanged is attached, so it raises no DataChanged.
                        var tb = new TextBox { Name = "TextBox_" + InternalName };
                        if (!String.IsNullOrEmpty(DefaultValue))
                        {
                            tb.Text = DefaultValue;
                        }
                        Grid.SetRow(tb, 1);
                        Grid.SetColumn(tb, 0);
                        GridControl.Children.Add(tb);
                        // Registering the name lets GetMyValue and SetMyValue find the box with
                        // FindName.
                        GridControl.RegisterName(tb.Name, tb);
                        tb.TextChanged += Tb_TextChanged;
                        tb.Style = Application.Current.Resources["TextBoxStyleMetadata"] as Style;
                        break;
                    }
                case "Number":
                    {
                        var tb = new TextBox { Name = "NumberTextBox_" + InternalName };
                        // PreviewTextInput screens only typed characters; text set from code, such
                        // as the default below, is not filtered. TextChanged is attached first,
                        // but no DataChanged subscriber can exist during construction.
                        tb.PreviewTextInput += Tb_PreviewTextInput;
                        tb.TextChanged += Tb_TextChanged;
                        if (!String.IsNullOrEmpty(DefaultValue))
                        {
                            tb.Text = DefaultValue;
                        }
                        tb.Style = Application.Current.Resources["TextBoxStyleMetadata"] as Style;
                        Grid.SetRow(tb, 1);
                        Grid.SetColumn(tb, 0);
                        GridControl.Children.Add(tb);
                        GridControl.RegisterName(tb.Name, tb);
                        break;
                    }
                case "Choice":
                    {
                        // Choice == ComboBox
                        var cbo = new ComboBox {Name = "ComboBox_" + InternalName};
                        cbo.SelectionChanged += Cbo_SelectionChanged;
                        cbo.Style = Application.Current.Resources["ComboBoxStyleMetadata"] as Style;
                        // Schema must be XML: each CHOICE element, at any depth, becomes one item
                        // in document order, and a null or malformed Schema makes Parse throw.
                        var xml = XDocument.Parse(Schema);
                        foreach (var choice in xml.Descendants("CHOICE"))
                        {
                            cbo.Items.Add(new ComboBoxItem {Content = choice.Value});
                        }

                        // Set Default Value
                        var defaultValueEl = xml.Descendants("Default");
                        if (defaultValueEl != null)
                        {
                            // Only the first Default element counts, and it selects the first item
                            // whose text equals it exactly; with no match the combo box stays
                            // unselected. Because SelectionChanged is already attached, a match
                            // also runs Cbo_SelectionChanged.
                            var defaultChoice = xml.Descendants("Default").FirstOrDefault();
                            if (defaultChoice != null)
                            {
                                for (var i = 0; i < cbo.Items.Count; i++)
                                {
                                    if (((ComboBoxItem) cbo.Items[i]).Content.ToString() == defaultChoice.Value)
                                    {
                                        cbo.SelectedIndex = i;
                                        break;
                                    }
                                }
                            }
                        }

                        Grid.SetRow(cbo, 1);
                        Grid.SetColumn(cbo, 0);
                        GridControl.Children.Add(cbo);
                        GridControl.RegisterName(cbo.Name, cbo);
                        break;
                    }
                case "DateTime":
                    {
                        var datePicker = new DatePicker {Name = "DateTime_" + InternalName};
                        datePicker.Style = Application.Current.Resources["DatePickerStyleMetadata"] as Style;
                        if (!String.IsNullOrEmpty(DefaultValue))
                        {
                            // The literal "[today]" is replaced with the current date formatted by
                            // Utilities2013.GetAUDateFormat with a "/" separator, and any other
                            // default is handed to the picker as text. SelectedDateChanged is
                            // attached afterwards, so defaults raise no DataChanged.
                            if (DefaultValue == "[today]")
                            {
                                datePicker.Text = (Utilities2013.GetAUDateFormat(DateTime.Now, "/"));
                            }
                            else
                            {
                                datePicker.Text = (DefaultValue);
                            }
                        }
                        datePicker.SelectedDateChanged += Dp_SelectedDateChanged;

                        Grid.SetRow(datePicker, 1);
                        Grid.SetColumn(datePicker, 0);
                        GridControl.Children.Add(datePicker);
                        GridControl.RegisterName(datePicker.Name, datePicker);
                        break;
                    }
                case "Boolean":
                    {
                        // The two radio buttons share this panel and have no GroupName, so WPF
                        // groups them by parent and checking one clears the other.
                        var sp = new StackPanel { Orientation = Orientation.Horizontal };
                        Grid.SetRow(sp, 1);
                        Grid.SetColumn(sp, 0);
                        GridControl.Children.Add(sp);

                        var radioNo = new RadioButton {Name = "RadioNo_" + InternalName, Content = "No"};
                        radioNo.Style = Application.Current.Resources["RadioStyleMetadata"] as Style;
                        sp.Children.Add(radioNo);
                        // Registered only after the panel has joined GridControl, so the name
                        // scope above it can be reached and FindName later finds the button.
                        sp.RegisterName(radioNo.Name, radioNo);

                        if (!String.IsNullOrEmpty(DefaultValue))
                        {
                            // Defaults use "0" for No and "1" for Yes, while GetMyValue and
                            // SetMyValue use "False" and "True"; any other default leaves both
                            // buttons unchecked.
                            if (DefaultValue == "0")
                            {
                                radioNo.IsChecked = true;
                            }
                        }

                        // Checked handlers are attached after the defaults are applied, so a
                        // preset choice raises no DataChanged.
                        radioNo.Checked += Rd_Checked;
                        var radioYes = new RadioButton { Name = "RadioYes_" + InternalName, Content = "Yes"};
                        radioYes.Style = Application.Current.Resources["RadioStyleMetadata"] as Style;
                        if (!String.IsNullOrEmpty(DefaultValue))
                        {
                            if (DefaultValue == "1")
                            {
                                radioYes.IsChecked = true;
                            }
                        }

                        radioYes.Checked += Rd_Checked;
                        sp.Children.Add(radioYes);
                        sp.RegisterName(radioYes.Name, radioYes);

                        break;
                    }
            }
        }

        private void Cbo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cbo = sender as ComboBox;
            var cboi = (ComboBoxItem)cbo.Items[cbo.SelectedIndex];
            // DataChanged passes the inner control's event arguments through, with this control as
            // the sender.
            DataChanged?.Invoke(this, e);
        }

        private void Rd_Checked(object sender, RoutedEventArgs e)
        {
            DataChanged?.Invoke(this, e);
        }

        private void Dp_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            DataChanged?.Invoke(this, e);
        }

        private void Tb_TextChanged(object sender, TextChangedEventArgs e)
        {
            DataChanged?.Invoke(this, e);
        }

        private void Tb_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // IsMatch is true when the typed text holds any non-digit, so "5" passes while "-",
            // "." or "5a" are rejected; negatives and decimals cannot be typed.
            var re = new System.Text.RegularExpressions.Regex("[^0-9]+"); //regex that matches disallowed text
            e.Handled = re.IsMatch(e.Text);
        }

        /// <summary>
        /// Finds the input by the name BuildControl gave it and returns its value as text; an
        /// unknown Type or a missing input gives an empty string.
        /// </summary>
        public string GetMyValue()
        {
            switch (Type)
            {
                case "Note":
                case "Text":
                {
                    var tb_s = FindName("TextBox_" + InternalName);
                    if (tb_s != null)
                    {
                        return ((TextBox) tb_s).Text;
                    }
                    break;
                }
                case "Number":
                {
                    var tb_s = FindName("NumberTextBox_" + InternalName);
                    if (tb_s != null)
                    {
                        return ((TextBox) tb_s).Text;
                    }
                    break;
                }
                case "Choice":
                {
                    // Choice == ComboBox
                    var cbo_s = FindName("ComboBox_" + InternalName);
                    if (cbo_s != null)
                    {
                        // Items are ComboBoxItem objects and no SelectedValuePath is set, so
                        // SelectedValue is the item itself and its Content is the returned text;
                        // no selection gives an empty string.
                        if (((ComboBox)cbo_s).SelectedValue != null)
                        {
                            return ((ComboBoxItem)((ComboBox)cbo_s).SelectedValue).Content.ToString();
                        }
                    }
                    break;
                }
                case "DateTime":
                {
                    var dtp_s = ((DatePicker)FindName("DateTime_" + InternalName));
                    if (dtp_s != null)
                    {
                        var dateText = dtp_s.Text;
                        if (dateText != "")
                        {
                            // The picker text is parsed in the current culture, the time is
                            // dropped, and the result is written in the invariant culture as
                            // month/day/year with time 00:00:00, so day 5 of month 3 becomes
                            // "03/05/", the four-digit year and " 00:00:00". Empty text gives an
                            // empty string, and text that does not parse makes Convert.ToDateTime
                            // throw.
                            var dt = Convert.ToDateTime(dateText).Date;
                            var midnight = new DateTime(Convert.ToInt16(dt.Year), Convert.ToInt16(dt.Month), Convert.ToInt16(dt.Day), 0, 0, 0, 0);
                            return midnight.ToString(CultureInfo.InvariantCulture);
                        }
                        else return "";
                    }
                    break;
                }
                case "Boolean":
                {
                    var radioNoName = "RadioNo_" + InternalName;
                    var radioYesName = "RadioYes_" + InternalName;

                    var radioNo = this.FindName(radioNoName);
                    var radioYes = this.FindName(radioYesName);

                    if (radioNo != null && radioYes != null)
                    {
                        // No is tested first; with neither button checked the result is an empty
                        // string.
                        if (((RadioButton) radioNo).IsChecked.HasValue && ((RadioButton) radioNo).IsChecked.Value == true)
                        {
                            return "False";
                        }

                        if (((RadioButton) radioYes).IsChecked.HasValue && ((RadioButton) radioYes).IsChecked.Value == true)
                        {
                            return "True";
                        }

                        return "";
                    }

                    break;
                }
            }

            return "";
        }

        /// <summary>
        /// Takes values in the form GetMyValue returns. Changes made here go through the inputs'
        /// own change events, so changed text, dates and radio choices raise DataChanged.
        /// </summary>
        public void SetMyValue(string value)
        {
            switch (Type)
            {
                case "Note":
                case "Text":
                {
                    var tb_s = FindName("TextBox_" + InternalName);
                    if (tb_s != null)
                    {
                        ((TextBox) tb_s).Text = value;
                    }
                    break;
                }
                case "Number":
                {
                    var tb_s = FindName("NumberTextBox_" + InternalName);
                    if (tb_s != null)
                    {
                        ((TextBox) tb_s).Text = value;
                    }
                    break;
                }
                case "Choice":
                {
                    // Choice == ComboBox
                    var cbo_s = FindName("ComboBox_" + InternalName);
                    if (cbo_s != null)
                    {
                        var index = -1;
                        var found = -1;
                        // If no item matches, found stays -1, which clears the selection.
                        foreach (ComboBoxItem item in ((ComboBox) cbo_s).Items)
                        {
                            index++;
                            // Matching is exact and case-sensitive on the item text, the same text
                            // GetMyValue returns.
                            if (item.Content.ToString() == value)
                            {
                                found = index;
                                break;
                            }
                        }
                        ((ComboBox)cbo_s).SelectedIndex = found;
                    }
                    break;
                }
                case "DateTime":
                {
                    var dtp_s = FindName("DateTime_" + InternalName);
                    if (dtp_s != null)
                    {
                        // GetMyValue writes dates in the invariant culture
                        ((DatePicker) dtp_s).SelectedDate = DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : (DateTime?)null;
                    }
                    break;
                }
                case "Boolean":
                {
                    var radioNoName = "RadioNo_" + InternalName;
                    var radioYesName = "RadioYes_" + InternalName;

                    var radioNo = this.FindName(radioNoName);
                    var radioYes = this.FindName(radioYesName);

                    if (radioNo != null && radioYes != null)
                    {
                        ((RadioButton) radioNo).IsChecked = (value == "False");
                        ((RadioButton) radioYes).IsChecked = (value == "True");
                    }

                    break;
                }
            }
        }
    }
}
