/*
 * Lets the user build a file-naming rule from five slot panels and a discard panel, and stores the
 * rule in application settings as parts joined by underscores. LoadRulesFromSettings splits the
 * stored string, turns each part into a FileRenameRuleX through GetNamingRule and puts it in the
 * matching slot. Dragging between panels rearranges parts, and a replaced or discarded part goes
 * to PanelNamingGarbage through TrashControl. Every change ends in MakeSample, which rebuilds the
 * read-only preview and raises CustomRuleChangedHandlerEvent. GetRule returns the same text with
 * its "Year~" and "Text~" markers kept.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using SollaRo.ScannedDocumentManager.Properties;

namespace SollaRo.ScannedDocumentManager.ControlsX
{
    public partial class FileRenameRuleBuilderX : UserControl
    {
        #region misc

        private readonly SettingsF AppSettingsF = SettingsF.Default;

        public delegate void CustomRuleChanged(object sender, object e);

        /// <summary>
        /// Raised by MakeSample with null event data and without the new rule, so a listener has to
        /// call GetRule to read it.
        /// </summary>
        public event CustomRuleChanged CustomRuleChangedHandlerEvent;

        public string PrimaryColorXColor { get; set; }

        #endregion


        public FileRenameRuleBuilderX()
        {
            InitializeComponent();
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);


            LoadRulesFromSettings();
            ButtonResetRule.Click += ButtonResetRule_Click;
        }

        private void ButtonResetRule_Click(object sender, RoutedEventArgs e)
        {
            ResetRuleBuilder();
        }

        public void ResetRuleBuilder()
        {
            // An empty rule makes LoadRulesFromSettings write the default pattern and load it, so
            // a reset only has to clear the setting.
            AppSettingsF.CustomFileRenameRule = "";
            AppSettingsF.Save();
            LoadRulesFromSettings();
        }

        public void LoadRulesFromSettings()
        {
            ClearPanels();

            // Default when nothing is stored: five parts, one per slot. For example, "Text~Text"
            // becomes a Text part whose custom text is "Text", and the Year part carries the
            // current year as its custom text.
            if (AppSettingsF.CustomFileRenameRule == "")
            {
                AppSettingsF.CustomFileRenameRule = $"Year~{DateTime.Now.Year}_ClientName_Text~{"Text"}_FileName_DateStamp";
                AppSettingsF.Save();
            }
            
            // Empty entries are dropped, so doubled underscores never produce an empty slot.
            var rules = AppSettingsF.CustomFileRenameRule.Split(new[] { "_" }, StringSplitOptions.RemoveEmptyEntries);
            if (rules.Length != 0)
            {
                for (var i = 0; i < rules.Length; i++)
                {
                    var fileRenameRuleX = GetNamingRule(rules[i]);

                    // Slot i is found by its name. A sixth or later part has no PanelNaming panel,
                    // so FindName returns null and that part is skipped.
                    var slot = FindName("PanelNaming" + i);
                    if (slot == null) continue;
                    var stackPanel = (StackPanel)slot;
                    stackPanel.Children.Add(fileRenameRuleX);
                }
            }

            MakeSample();
        }

        private FileRenameRuleX GetNamingRule(string rule)
        {
            var tag = "";

            // The tag is the text before the first "~", or the whole part when there is none.
            // "Text~Invoice" gives "Text", and "ClientName" gives "ClientName".
            tag = rule.IndexOf("~", StringComparison.Ordinal) >= 0 ? rule.Substring(0, rule.IndexOf("~", StringComparison.InvariantCulture)) : rule;

            string customText = "";
            bool showText = false;

            switch (tag)
            {
                case "Year":
                case "Text":
                    // Only Year and Text parts carry custom text. If there is no "~", IndexOf
                    // returns -1, so Substring(0) takes the whole part and a bare "Year" gets the
                    // custom text "Year".
                    customText = rule.Substring(rule.IndexOf("~", StringComparison.Ordinal) + 1);
                    showText = true;
                    break;
            }

            var namingRuleX = new FileRenameRuleX(tag, customText, showText, false);
            namingRuleX.TextChangedHere += thisRule_TextChangedHere;

            return namingRuleX;
        }

        private void thisRule_TextChangedHere(TextBox textBox, EventArgs e)
        {


            MakeSample();
        }



        #region Drag/Drop Events



        private void Panel_DragOver(object sender, DragEventArgs e)
        {
            // Only data stored under the "Object" format gets an effect. Holding Ctrl asks for a
            // copy and anything else asks for a move.
            if (e.Data.GetDataPresent("Object"))
            {
                if (e.KeyStates == DragDropKeyStates.ControlKey)
                {
                    e.Effects = DragDropEffects.Copy;

                }
                else
                {
                    e.Effects = DragDropEffects.Move;
                }
            }
        }

        private void Panel_Drop(object sender, DragEventArgs e)
        {
            if (e.Handled) return;
            var panel = (sender as Panel);
            var ctrl = (UIElement)e.Data.GetData("Object");

            if (panel != null && ctrl != null)
            {
                var parentPanel = (Panel)VisualTreeHelper.GetParent(ctrl);
                if (parentPanel != null)
                {
                    if (parentPanel.Equals(panel)) return;
                    // Dropping on an occupied slot first pushes that slot's current part into the
                    // discard panel, so a slot holds at most one part.
                    if (panel.Name != "PanelNamingGarbage")
                    {
                        if (panel.Children.Count > 0)
                        {
                            if (panel.Children[0] is FileRenameRuleX thisChild)
                            {
                                panel.Children.Remove(thisChild); 
                                TrashControl(thisChild);
                            }
                        }
                    }
                    else
                    {
                        // Dropping on the discard panel removes the dragged part from its source
                        // panel and passes that panel's first child to TrashControl. TrashControl
                        // adds the discard copy and refreshes the preview, so this branch returns
                        // early.
                        var ruleToTrash = parentPanel.Children[0] as FileRenameRuleX;
                        parentPanel.Children.Remove(ctrl);
                        TrashControl(ruleToTrash);
                        return;
                    }

                    // A copy leaves the original where it is and adds a new FileRenameRuleX, built
                    // from the original, to the target slot.
                    if (e.KeyStates == DragDropKeyStates.ControlKey && e.AllowedEffects.HasFlag(DragDropEffects.Copy))
                    {
                        var fileRenameRuleOrg = (FileRenameRuleX)ctrl;
                        var fileRenameRuleX = new FileRenameRuleX(fileRenameRuleOrg, fileRenameRuleOrg.Tag.ToString(), fileRenameRuleOrg.CustomText, fileRenameRuleOrg.ShowText, false);
                        fileRenameRuleX.TextChangedHere += thisRule_TextChangedHere;
                        panel.Children.Add(fileRenameRuleX);
                        e.Effects = DragDropEffects.Copy;
                    }
                    else if (e.AllowedEffects.HasFlag(DragDropEffects.Move))
                    {
                        // A move detaches the part from its source panel and puts a new
                        // FileRenameRuleX built from it in the target. A part dragged out of the
                        // discard panel therefore leaves it.
                        parentPanel.Children.Remove(ctrl);

                        var fileRenameRuleOrg = (FileRenameRuleX)ctrl;
                        fileRenameRuleOrg.TextChangedHere += thisRule_TextChangedHere;
                        var fileRenameRuleX = new FileRenameRuleX(fileRenameRuleOrg, fileRenameRuleOrg.Tag.ToString(), fileRenameRuleOrg.CustomText, fileRenameRuleOrg.ShowText, false);

                        fileRenameRuleX.TextChangedHere += thisRule_TextChangedHere;

                        panel.Children.Add(fileRenameRuleX);
                        e.Effects = DragDropEffects.Move;
                    }

                }

                MakeSample();

            }
        }
        #endregion


        private void MakeSample()
        {
            TextBoxSample.Text = GetSampleText(true);

            CustomRuleChangedHandlerEvent?.Invoke(this, null);
        }

        /// <summary>
        /// With forShowOnly set, the "Year~" and "Text~" markers are stripped for display. GetRule
        /// passes false, so the stored rule keeps them and GetNamingRule can recover each tag.
        /// </summary>
        private string GetSampleText(bool forShowOnly)
        {
            string text0 = GetFileNamePart(PanelNaming0);
            string text1 = GetFileNamePart(PanelNaming1);
            string text2 = GetFileNamePart(PanelNaming2);
            string text3 = GetFileNamePart(PanelNaming3);
            string text4 = GetFileNamePart(PanelNaming4);

            // Empty slots leave runs of separators, and two Replace passes are enough for five
            // slots. For example, "A","","","","E" joins to "A____E", the first Replace gives
            // "A__E", and after trimming the second Replace gives "A_E".
            string sampleText = (text0 + "_" + text1 + "_" + text2 + "_" + text3 + "_" + text4).Replace("__", "_").TrimStart('_').TrimEnd('_');
            sampleText = sampleText.Replace("__", "_");

            if (forShowOnly)
            {
                sampleText = sampleText.Replace("Year~", "").Replace("Text~", "");
            }

            return sampleText;
        }

        /// <summary>
        /// A slot's text comes only from its first child. A MyName of Year or Text adds that
        /// marker, followed by the custom text, or by the Tag when the custom text is blank. For
        /// example, MyName "Text" with custom text "Invoice" gives "Text~Invoice", and an empty
        /// slot gives "".
        /// </summary>
        private string GetFileNamePart(StackPanel panel)
        {
            if (panel.Children.Count > 0)
            {
                if (panel.Children[0] is FileRenameRuleX fileRenameRuleX)
                {
                    var sampleText = "";

                    if (fileRenameRuleX.MyName == "Year")
                    {
                        sampleText = "Year~";
                    }

                    if (fileRenameRuleX.MyName == "Text")
                    {
                        sampleText = "Text~";
                    }
                    if (fileRenameRuleX.CustomText.Trim() == "")
                    {
                        sampleText += fileRenameRuleX.Tag;
                        return sampleText;
                    }

                    sampleText += fileRenameRuleX.CustomText;
                    return sampleText;
                }
            }
            return "";
        }

        /// <summary>
        /// Adds a discard copy of the part unless a discard entry already has the same Tag object.
        /// The copy passes true as its last constructor argument, and the loop expects every
        /// discard child to be a FileRenameRuleX.
        /// </summary>
        private void TrashControl(FileRenameRuleX ctrlToGarbage)
        {
            var found = false;
            foreach (FileRenameRuleX savedToGarbage in PanelNamingGarbage.Children)
            {
                if (ctrlToGarbage.Tag != savedToGarbage.Tag) continue;
                found = true;
                break;
            }

            if (!found)
            {
                PanelNamingGarbage.Children.Add(new FileRenameRuleX(ctrlToGarbage.Tag.ToString(), ctrlToGarbage.CustomText, ctrlToGarbage.ShowText, true));
            }

            MakeSample();
        }

        private void ClearPanels()
        {
            PanelNaming1.Children.Clear();
            PanelNaming2.Children.Clear();
            PanelNaming3.Children.Clear();
            PanelNaming4.Children.Clear();
            PanelNaming0.Children.Clear();
            PanelNamingGarbage.Children.Clear();
        }

        /// <summary>
        /// Returns the rule in the same underscore-joined form that LoadRulesFromSettings parses.
        /// </summary>
        public string GetRule()
        {
            return GetSampleText(false);
        }
    }
}
