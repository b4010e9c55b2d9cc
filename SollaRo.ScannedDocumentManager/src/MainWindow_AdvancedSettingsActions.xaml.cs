/*
 * Drives the advanced settings panel of the main window: SharePoint app settings labels,
 * expandable rows and the global metadata editor. Each expandable row is opened or collapsed by
 * setting its grid row height and arrow image, and its bool field records which state it is in.
 * LoadMetadata fills MetadataColumns from the custom columns of the "Documents" library, and
 * LoadMetadataControls then builds one MetadataControl per column, so LoadMetadata has to run
 * first for the controls to match the current columns. Values persist in
 * AppSettingsF.GlobalMetadata as "|"-ended "InternalName~value" entries, rewritten after every
 * control change, while _turnOffMetadataEvents holds off saving during a rebuild.
 */
using SollaRo.CommonServicesReference;
using SollaRo.ScannedDocumentManager.Classes;
using SollaRo.SharePoint.Api;
using Microsoft.SharePoint.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Word.Application;
using MessageBox = System.Windows.MessageBox;
using List = Microsoft.SharePoint.Client.List;
using Cursors = System.Windows.Input.Cursors;
using ToggleButton = System.Windows.Controls.Primitives.ToggleButton;
using ListItem = Microsoft.SharePoint.Client.ListItem;
using SollaRo.ScannedDocumentManager.Controls;
using System.Text;
using System.Windows.Markup;
using System.Xml.Linq;
      
namespace SollaRo.ScannedDocumentManager
{
    public partial class MainWindowF
    {
        private void ButtonSollaRoCommonAppSettings_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // When the row is closed, CloseAllProcessingModeRows runs before it opens; when it is
            // open, only this row is collapsed. The flag is changed only by the Open and Close
            // methods, so it stays in step with the row height.
            if (!_sollaroCommonAppSettingsIsOpen)
            {
                CloseAllProcessingModeRows();
                OpenSollaRoCommonAppSettingsRow();
            }
            else
            {
                CloseSollaRoCommonAppSettingsRow();
            }
        }

        private void CloseSollaRoCommonAppSettingsRow()
        {
            // A height of 0 hides the row. OpenSollaRoCommonAppSettingsRow restores it to a fixed
            // 180 pixels.
            RowSollaRoCommonAppSettings.Height = new GridLength(0);
            ImageSollaRoCommonAppSettingsArrow.Source = _rightArrow;
            _sollaroCommonAppSettingsIsOpen = false;
        }

        private void OpenSollaRoCommonAppSettingsRow()
        {
            RowSollaRoCommonAppSettings.Height = new GridLength(180);
            ImageSollaRoCommonAppSettingsArrow.Source = _downArrow;
            _sollaroCommonAppSettingsIsOpen = true;
        }

        private void ButtonSettingsSharePoint_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // CloseAllSettingsPanels runs in both branches. A click on the open panel therefore
            // leaves every panel closed and clears the flag, and a click while it is closed shows
            // only this panel.
            CloseAllSettingsPanels();
            if (_settingsSharePointOpen)
            {
                _settingsSharePointOpen = false;
            }
            else
            {
                _settingsSharePointOpen = true;
                OpenSettingsSubPanel(PanelSettingsSharePoint, ButtonSettingsSharePoint, "SharePoint App Settings");
            }
        }

        private void LoadSharePointCommonAppSettings()
        {
            SetLabelText(LabelSharePointFolderConfig, AppSettingsF.MppFolderConfig);
            SetLabelText(LabelAllowAmpersands, AppSettingsF.AllowAmpersands);
            // The frequency is put into a sentence: a stored "3" shows "Client list refresh
            // frequency: Every 3 day(s)".
            SetLabelText(LabelSettingsClientListRefresh, "Client list refresh frequency: Every " + AppSettingsF.ClientListRefreshFrequency + " day(s)");
        }

        private void ButtonSharePointMetadata_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!_sharepointMetadataIsOpen)
            {
                CloseAllProcessingModeRows();
                OpenSharePointMetadataRow();
            }
            else
            {
                CloseSharePointMetadataRow();
            }
        }

        private void CloseSharePointMetadataRow()
        {
            RowSharePointMetadata.Height = new GridLength(0);
            ImageSharePointMetadataArrow.Source = _rightArrow;
            _sharepointMetadataIsOpen = false;
        }

        private void OpenSharePointMetadataRow()
        {
            RowSharePointMetadata.Height = new GridLength(200);
            ImageSharePointMetadataArrow.Source = _downArrow;
            _sharepointMetadataIsOpen = true;
        }

        private void LoadMetadataControls()
        {
            // When called from a worker thread, the method runs itself again on the window's
            // Dispatcher through the callback, with no arguments. Dispatcher.Invoke waits, so the
            // list is rebuilt before the outer call returns.
            if (!ListBoxMetadataControls.Dispatcher.CheckAccess())
            {
                var callback = new LoadMetadataControlsCallback(LoadMetadataControls);
                Dispatcher.Invoke(callback, new object[] { });
            }
            else
            {
                _turnOffMetadataEvents = true; //stop loader from triggering refresh if global metadata stored in appsettings
                ListBoxMetadataControls.Items.Clear();
                foreach (Field col in MetadataColumns)
                {
                    var mc = new MetadataControl(col.TypeAsString, col.SchemaXml, col.InternalName, col.Title, col.DefaultValue);
                    // Each control is named "MetaControl_" plus the column's internal name, so two
                    // columns with the same internal name would get the same name.
                    mc.Name = "MetaControl_" + col.InternalName;
                    mc.Visibility = Visibility.Visible;
                    if (!string.IsNullOrEmpty(AppSettingsF.GlobalMetadata))
                    {
                        // An example: "Dept~Sales|Code~7|" splits into "Dept~Sales" and "Code~7".
                        // RemoveEmptyEntries drops the empty piece after the final "|". The "~" in
                        // the prefix keeps "Dept" from matching an entry for "DeptHead", and if a
                        // column appears twice the first entry wins.
                        var metaCols = AppSettingsF.GlobalMetadata.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                        var metaCol = metaCols.FirstOrDefault(x => x.StartsWith(col.InternalName + "~", StringComparison.Ordinal));
                        if (metaCol != null)
                        {
                            // The value is everything after the first "~", so "Note~a~b" restores
                            // "a~b".
                            mc.SetMyValue(metaCol.Substring(metaCol.IndexOf("~", StringComparison.Ordinal) + 1));
                        }
                    }

                    // The handler is attached only after the stored value has been set on the
                    // control.
                    mc.DataChanged += MetadataControl_DataChanged;
                    ListBoxMetadataControls.Items.Add(mc);
                }
                _turnOffMetadataEvents = false;
            }
        }

        private void MetadataControl_DataChanged(object sender, EventArgs e)
        {
            GetAndSaveGlobalMetadata();
        }

        private void GetAndSaveGlobalMetadata()
        {
			if (_turnOffMetadataEvents) return;
            var metadataString = new System.Text.StringBuilder();
            // Controls with an empty value are left out, so clearing a field removes its entry.
            // With Dept set to Sales and Code empty, the result is "Dept~Sales|". If every field
            // is empty, an empty string is saved.
            foreach (var item in ListBoxMetadataControls.Items)
            {
                MetadataControl mc = (MetadataControl)item;
                var value = mc.MyValue;
                if (!string.IsNullOrEmpty(value))
                {
                    metadataString.Append(mc.InternalName + "~" + value + "|");
                }
            }
            AppSettingsF.GlobalMetadata = metadataString.ToString();
            AppSettingsF.Save();
        }

        /// <summary>
        /// Only custom columns of the "Documents" library are offered. Built-in columns, which
        /// carry the standard SharePoint SourceID, columns that cannot be deleted, hidden columns,
        /// columns listed in DoNotShowMetadataColumns and types other than the five listed are
        /// skipped. On any failure, including a schema with no SourceID, the error is shown and
        /// MetadataColumns keeps its previous value.
        /// </summary>
        private void LoadMetadata()
        {
            ShowMessage("Loading metadata columns...", true);
            try
            {
                // The columns are collected in a local list and assigned to MetadataColumns only
                // after the query and every check have succeeded.
                List<Field> metadataColumns = new List<Field>();

                Web web = _clientContext.Web;
                List list = web.Lists.GetByTitle("Documents");
                // Load and ExecuteQuery fetch the field collection in one round trip. The client
                // object model cannot enumerate list.Fields before this.
                _clientContext.Load(list.Fields);
                _clientContext.ExecuteQuery();

                foreach (Field field in list.Fields)
                {
                    var properties = ParseSchemaXml(field.SchemaXml);
                    if (properties["SourceID"] != "http://schemas.microsoft.com/sharepoint/v3" && field.CanBeDeleted)
                    {
                        // The field kind is compared by its enum name. Any kind other than the
                        // five cases leaves the switch without being added.
                        switch (field.FieldTypeKind.ToString())
                        {
                            case "Text":
                            case "Choice":
                            case "DateTime":
                            case "Boolean":
                            case "Number":
                                if (!AppSettingsF.DoNotShowMetadataColumns.Contains(field.InternalName))
                                {
                                    if (!field.Hidden)
                                    {
                                        metadataColumns.Add(field);
                                    }
                                }
                                break;
                        }
                    }
                }
                MetadataColumns = metadataColumns;
            }
            catch (Exception ex)
            {
                ShowErrorMessage(true, "Could not load the metadata columns: " + ex.Message);
            }
        }

        /// <summary>
        /// Gathers the attributes of every element named "Field" in the schema into a
        /// case-sensitive dictionary keyed by local name. When an attribute name appears more than
        /// once, the first value is kept and later ones are ignored rather than throwing. Malformed
        /// XML makes XDocument.Parse throw, and LoadMetadata's catch reports that.
        /// </summary>
        private static Dictionary<string, string> ParseSchemaXml(string schemaXml)
        {
            Dictionary<string, string> properties = new Dictionary<string, string>();
            System.Xml.Linq.XDocument schema = System.Xml.Linq.XDocument.Parse(schemaXml);
            System.Collections.Generic.IEnumerable<System.Xml.Linq.XAttribute> schemaAttributes = schema.Descendants("Field").Attributes();
            foreach (System.Xml.Linq.XAttribute attr in schemaAttributes)
            {
                if (!properties.ContainsKey(attr.Name.LocalName)) properties.Add(attr.Name.LocalName, attr.Value);
            }
            return properties;
        }

        private void OnOffApplyMetadata_FancyToggleChangedHandlerEvent(object sender, object e)
        {
            FancyToggle control = sender as FancyToggle;
            // The toggle's state is stored in ApplyGlobalMetadata. Turning it on shows the
            // controls row and saves the values currently in the controls. Turning it off only
            // hides the row and leaves GlobalMetadata as it was.
            AppSettingsF.ApplyGlobalMetadata = control.IsOn;
            if (control.IsOn)
            {
                RowMetadataControls.Height = new GridLength(METADATA_ROWHEIGHT);
                GetAndSaveGlobalMetadata();
            }
            else
            {
                RowMetadataControls.Height = new GridLength(0);
            }
            AppSettingsF.Save();
        }

    }
}
