/*
 * Edits a file-naming rule stored in SettingsF.CustomFileRenameRule as underscore-separated parts
 * such as "Year~<year>_ClientName_Text~Text_FileName_DateStamp". LoadRulesFromSettings places one
 * FileRenameRule control per part into the slot panels PanelNaming0 to PanelNaming4. Drag and drop
 * then moves or copies controls between slots, or sends them to PanelNamingGarbage. After each
 * change MakeSample rebuilds the name, shows it without the "~" markers in TextBoxSample and
 * raises CustomRuleChangedHandlerEvent. GetRule returns the same string with the markers kept, in
 * the format LoadRulesFromSettings reads.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SollaRo.ScannedDocumentManager.Properties;
using System.Linq;

namespace SollaRo.ScannedDocumentManager.Controls
{

    /// <summary>
    /// Interaction logic for FileRenameRuleBuilder.xaml
    /// </summary>
    public partial class FileRenameRuleBuilder : UserControl
    {
        #region Settings

        /// <summary>
        /// Refers to the shared default settings object; Save writes its values to storage.
        /// </summary>
        private readonly SettingsF AppSettingsF = SettingsF.Default;

        #endregion

        #region Delegates

        public delegate void CustomRuleChanged(object sender, object e);

        #endregion

        #region Events/Handlers

        public event CustomRuleChanged CustomRuleChangedHandlerEvent;

        #endregion

        #region Properties

        public string PrimaryColorXColor { get; set; }

        #endregion

        public FileRenameRuleBuilder()
        {
            InitializeComponent();
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            // Loading may write and save the default rule, so just constructing this control can
            // change the settings.
            LoadRulesFromSettings();

            ButtonResetRule.Click += ButtonResetRule_Click;
        }

        private void ButtonResetRule_Click(object sender, RoutedEventArgs e)
        {
            ResetRuleBuilder();
        }

        public void ResetRuleBuilder()
        {
            // Blanking the setting makes LoadRulesFromSettings store the default rule, so a reset
            // always ends with the default rule saved.
            AppSettingsF.CustomFileRenameRule = "";
            AppSettingsF.Save();
            LoadRulesFromSettings();
        }

        public void LoadRulesFromSettings()
        {

            ClearPanels();

            if (AppSettingsF.CustomFileRenameRule == "")
            {
                // The default has five parts: Year with the current year as its editable text,
                // ClientName, Text with "Text", FileName and DateStamp.
                AppSettingsF.CustomFileRenameRule = $"Year~{DateTime.Now.Year}_ClientName_Text~{"Text"}_FileName_DateStamp";
                AppSettingsF.Save();
            }


            // RemoveEmptyEntries drops empty parts: "Year~X__FileName" gives ["Year~X",
            // "FileName"]. Custom text that contains "_" would be split into extra parts.
            var ruleParts = AppSettingsF.CustomFileRenameRule.Split(new[] {"_"}, StringSplitOptions.RemoveEmptyEntries);

            if (ruleParts.Length > 0)
            {
                for (var i = 0; i < ruleParts.Length; i++)
                {
                    var thisRule = GetNamingRule(ruleParts[i]);

                    // Part i goes into PanelNaming{i}. FindName returns null from index 5 on, so
                    // any sixth or later part is dropped.
                    var stack = FindName("PanelNaming" + i);
                    if (stack != null)
                    {
                        var panel = (StackPanel)stack;
                        panel.Children.Add(thisRule);
                    }
                }
            }
            MakeSample();
        }

        private FileRenameRule GetNamingRule(string rule)
        {
            var tag = "";

            // The tag is the text before the first "~", or else the whole part: "Text~Invoice"
            // gives "Text", and "FileName" stays "FileName".
            tag = rule.IndexOf("~", StringComparison.Ordinal) >= 0 
                    ? rule.Substring(0, rule.IndexOf("~", StringComparison.InvariantCulture)) 
                    : rule;

            var text = "";
            var canEditText = false;
            switch (tag)
            {
                case "Year":
                case "Text":
                    // Only Year and Text carry custom text after the "~". With no "~", IndexOf
                    // returns -1 and the +1 makes it 0, so "Year" gets "Year" as its text.
                    text = rule.Substring(rule.IndexOf("~", StringComparison.Ordinal) + 1);
                    canEditText = true;
                    break;
                    
            }

            var ruleCtrl = new FileRenameRule(tag, text, canEditText, false, AppSettingsF.FileRenameDateFormat);
            // Subscribing the new control means edits to its text rebuild the sample.
            ruleCtrl.TextChangedHere += thisRule_TextChangedHere;

            return ruleCtrl;
        }

        private void thisRule_TextChangedHere(TextBox textBox, EventArgs e)
        {
            MakeSample();
        }

        private void Panel_DragOver(object sender, DragEventArgs e)
        {
            // Only drags that carry data under the "Object" format get an effect set here; other
            // drags keep the default effect.
            if (e.Data.GetDataPresent("Object"))
            {
                // The equality test needs Ctrl to be the only key-state flag; any other
                // combination counts as a move.
                if (e.KeyStates == DragDropKeyStates.ControlKey) //Copy
                {
                    e.Effects = DragDropEffects.Copy;
                }
                else //Move
                {
                    e.Effects = DragDropEffects.Move;
                }
            }
        }

        private void Panel_Drop(object sender, DragEventArgs e)
        {

            if (e.Handled == false)
            {
                var panelTarget = (Panel)sender;
                var itemDraggedFrom = (UIElement)e.Data.GetData("Object");
                if (  (panelTarget != null) && (itemDraggedFrom != null) )
                {
                    var panelDraggedFrom = (Panel)VisualTreeHelper.GetParent(itemDraggedFrom);
                    if (panelDraggedFrom != null)
                    {
                        // Dropping back onto the source panel changes nothing and skips the sample
                        // rebuild.
                        if (panelDraggedFrom.Equals(panelTarget)) return;


                        if (panelTarget.Name != "PanelNamingGarbage")
                        {
                            // THIS IS A DROP INTO THE NORMAL RULE TARGET FIELD
                            // So if there is something already dropped here, trash it.
                            if (panelTarget.Children.Count > 0)
                            {
                                if (panelTarget.Children[0] is FileRenameRule trashControl)
                                {
                                    panelTarget.Children.Remove(trashControl);
                                    TrashControl(trashControl); // move it to the garbage.
                                }
                            }
                        }
                        else
                        {
                            // THIS WAS A DROP INTO GARBAGE FIELD
                            // So delete it from the source panel
                            // and move it to garbage.
                            var ruleToTrash = panelDraggedFrom.Children[0] as FileRenameRule;
                            panelDraggedFrom.Children.Remove(itemDraggedFrom);
                            TrashControl(ruleToTrash);
                            
                            // Returning here skips the MakeSample call at the end, but
                            // TrashControl has already called it.
                            return; // and we are done
                        }

                        // For a copy, the source keeps its control and the target gets a new one
                        // built from it.
                        if ((e.KeyStates == DragDropKeyStates.ControlKey) && (e.AllowedEffects.HasFlag(DragDropEffects.Copy)))
                        {
                            var draggedRule = (FileRenameRule)itemDraggedFrom;
                            var copiedRule = new FileRenameRule(draggedRule, draggedRule.Tag.ToString(), draggedRule.CustomText, draggedRule.ShowText, false, AppSettingsF.FileRenameDateFormat);
                            copiedRule.TextChangedHere += thisRule_TextChangedHere;

                            panelTarget.Children.Add(copiedRule);

                            e.Effects = DragDropEffects.Copy;
                        }
                        else if (e.AllowedEffects.HasFlag(DragDropEffects.Move))
                        {
                            // For a move, the dragged control leaves its source and the target
                            // receives a new control built from it, not the dragged instance
                            // itself.
                            panelDraggedFrom.Children.Remove(itemDraggedFrom); 

                            var draggedRule = (FileRenameRule)itemDraggedFrom;
                            draggedRule.TextChangedHere += thisRule_TextChangedHere;

                            var newCtrl = new FileRenameRule((FileRenameRule)itemDraggedFrom, draggedRule.Tag.ToString(), draggedRule.CustomText, draggedRule.ShowText, false, AppSettingsF.FileRenameDateFormat);
                            newCtrl.TextChangedHere += thisRule_TextChangedHere;
                            panelTarget.Children.Add(newCtrl);

                            e.Effects = DragDropEffects.Move;
                        }
                    }

                    // Runs for every drop that gets this far, even when neither a copy nor a move
                    // was allowed.
                    MakeSample();

                }
            }
        }

        private void MakeSample()
        {
            TextBoxSample.Text = GetSampleText(true);
            CustomRuleChangedHandlerEvent?.Invoke(this, null);
        }

        private string GetSampleText(bool forShowOnly)
        {
            var part1 = GetFileNamePart(PanelNaming0);
            var part2 = GetFileNamePart(PanelNaming1);
            var part3 = GetFileNamePart(PanelNaming2);
            var part4 = GetFileNamePart(PanelNaming3);
            var part5 = GetFileNamePart(PanelNaming4);

            // Empty slots give empty parts. For example "A", "", "", "", "B" joins to "A____B";
            // Replace turns this into "A__B" because matches don't overlap, and the trims remove
            // leading and trailing underscores.
            var sample = $"{part1}_{part2}_{part3}_{part4}_{part5}".Replace("__", "_").TrimStart(new[] { '_' }).TrimEnd(new[] { '_' });

            // A second pass handles what the first one leaves: "A__B" becomes "A_B".
            sample = sample.Replace("__", "_");

            if (forShowOnly)
            {
                // Only the display drops the markers, turning "Year~X_Text~Y" into "X_Y". GetRule
                // keeps them so the tags can be recovered on load.
                sample = sample.Replace("Year~", "").Replace("Text~", "");
            }

            return sample;
        }

        private string GetFileNamePart(StackPanel panel)
        {
            // Gives "" for an empty slot or for a first child that isn't a FileRenameRule.
            // Otherwise it gives the optional "Year~" or "Text~" marker followed by CustomText, or
            // by Tag when CustomText is blank. For example, a Text rule with blank text gives
            // "Text~" + Tag.
            var part = "";

            var name = "";

            if (panel.Children.Count > 0)
            {
                var rule = panel.Children[0] as FileRenameRule;
                if (rule != null)
                {

                    name = "";

                    if (rule.MyName == "Year")
                    {
                        name = "Year~";
                    }

                    if (rule.MyName == "Text")
                    {
                        name = "Text~";
                    }

                    if (rule.CustomText.Trim() == "")
                    {
                        name += rule.Tag;
                        return name;
                    }
                    name += rule.CustomText;
                    return name;
                }
            }

            return part;

        }

        private void TrashControl( FileRenameRule ctrlToGarbage)
        {
            
            var found = false;
            // The garbage keeps at most one control per Tag; if a matching Tag is already there,
            // nothing is added.
            foreach (FileRenameRule trashedRule in PanelNamingGarbage.Children)
            {
                if (Equals(ctrlToGarbage.Tag, trashedRule.Tag))
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                // A new control is added here instead of the trashed one, which the caller has
                // already removed from its panel.
                PanelNamingGarbage.Children.Add(new FileRenameRule(ctrlToGarbage.Tag.ToString(), ctrlToGarbage.CustomText, ctrlToGarbage.ShowText, true, AppSettingsF.FileRenameDateFormat));
            }

            MakeSample();
        }

        private void ClearPanels()
        {

            // Empties every slot and the garbage panel, so the garbage does not survive a reload
            // or a reset.
            PanelNaming1.Children.Clear();
            PanelNaming2.Children.Clear();
            PanelNaming3.Children.Clear();
            PanelNaming4.Children.Clear();
            PanelNaming0.Children.Clear();
            PanelNamingGarbage.Children.Clear();



        }

        public string GetRule()
        {
            // Unlike the sample, this string keeps the Year~ and Text~ markers, so it survives a
            // round trip through LoadRulesFromSettings.
            return GetSampleText(false);
        }

        public void RenderDateFormat(string fileRenameDateFormat)
        {
        }
    }
}
