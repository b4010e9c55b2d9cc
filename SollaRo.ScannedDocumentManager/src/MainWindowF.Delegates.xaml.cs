/*
 * Declares the window's named delegate types, each fixing the parameter and return types of one
 * window operation such as clearing a list, setting label text, freezing the interface or showing
 * a message. They hold no state; any method whose signature matches a type can be wrapped in it
 * and invoked through it. All but one are private to the window.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using SollaRo.CommonServicesReference;
using SollaRo.CommonServicesReference.CommonClasses;
using SollaRo.SharePoint.Api;
using SollaRo.ScannedDocumentManager.Classes;
using Microsoft.SharePoint.Client;
using File = System.IO.File;
using SollaRo.ScannedDocumentManager.Controls;
using SollaRo.Licensing;

namespace SollaRo.ScannedDocumentManager {
    /// <summary>
    ///     Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindowF {
        private delegate void AddListViewItemCallback(System.Windows.Controls.ListView listView, LogItem file);

        /// <summary>
        /// Shares its exact signature with MoveFileToCompletedCallback, but the two delegate types
        /// are distinct, so an instance of one cannot be assigned to the other without creating a
        /// new delegate.
        /// </summary>
        private delegate bool AddLogEntryCallback(string matchField, string matchValue, FileInfo doc, string uploadLocation, string newFileName);

        private delegate void ClearListViewCallback(System.Windows.Controls.ListView listview);

        private delegate void ClearStackPanelCallback(StackPanel panel);

        private delegate void FreezeUiCallback(bool freezeMe);

        private delegate void LoadMetadataControlsCallback();

        private delegate bool MoveFileToCompletedCallback(string matchField, string matchValue, FileInfo doc, string uploadLocation, string newFileName);

        /// <summary>
        /// Calling an instance of this type with no argument passes true, the default declared
        /// here, whatever default the target method itself declares.
        /// </summary>
        private delegate void OpenConnectionCallback(bool showImportButton = true);

        private delegate void OpenDragDropCallback();

        private delegate void OpenSettingsCallback();

        private delegate void SetButtonVisibilityCallback(Border button, Visibility visible);

        private delegate void SetComboBoxCallback(System.Windows.Controls.ComboBox cbo, string value);

        private delegate void SetComboBoxContextCallback(System.Windows.Controls.ComboBox cbo, List<SollaRo.CommonServicesReference.CommonClasses.Client> list);

        private delegate int SetFilesToUploadCallback();

        /// <summary>
        /// Has the same signature as SetFilteredListContextCallback, both taking a
        /// FilteredClientList control and a list of Client objects.
        /// </summary>
        private delegate void SetFilteredClientListContextCallback(FilteredClientList cbo, List<SollaRo.CommonServicesReference.CommonClasses.Client> list);

        private delegate void SetFilteredListContextCallback(FilteredClientList cbo, List<SollaRo.CommonServicesReference.CommonClasses.Client> list);

        private delegate void SetItemsSourceCallback(System.Windows.Controls.ListBox listbox, ObservableCollection<SollaRo.CommonServicesReference.CommonClasses.Client> source);

        private delegate void SetItemsSourceListViewCallback(System.Windows.Controls.ListView listview, ObservableCollection<CheckableItem<string>> source);

        private delegate void SetLabelTextCallback(System.Windows.Controls.Label label, string content);

        private delegate void SetManualDisplayCallback(List<FileInfo> filesToProcess);

        private delegate void SetRowHeightCallback(RowDefinition row, GridLength height);

        private delegate void SetSkinCallback(string skin);

        /// <summary>
        /// The only public delegate here, so code outside the window can also name this type.
        /// </summary>
        public delegate void SetThemeColoursCallback(object light, object dark);

        private delegate void ShowConnectedToSharePointAndProcessingCallback(bool connected);

        private delegate void ShowErrorMessageCallback(bool show, string text);

        /// <summary>
        /// Returns a Task, so the caller can await the work started by the target instead of only
        /// starting it.
        /// </summary>
        private delegate Task ShowManualWindowFrameCallback();

        private delegate void ShowMessageCallback(string text, bool showProgressBar);

        private delegate void ShowUiElementCallback(UIElement element, bool show);
    }
}
