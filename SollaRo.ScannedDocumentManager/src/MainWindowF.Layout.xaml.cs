/*
 * Builds the main window's entire visual tree in code. Each control is created once as a field.
 * InitializeComponent gives LayoutRoot seven rows and fills them, mostly through Build methods
 * that each assemble a section, wire its handlers and place it: header 0, connection 1, settings
 * 2, processed documents 3, drag and drop 4, error 5, footer 6. After every section is placed, one
 * pass merges each help Border with the Image beside it into a clickable icon, and the finished
 * tree becomes the window's Content. Static helpers and item-template factories do the repetitive
 * placing and the list item layouts.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SollaRo.ScannedDocumentManager.Controls;

namespace SollaRo.ScannedDocumentManager
{
    public partial class MainWindowF : Window
    {
        private delegate bool AddErrorLogEntryCallback(FileInfo doc, string errorMessage);
        
        private delegate void AddFindReplaceControlToStackPanelCallback(StackPanel panel, WordFindReplace child);

        /// <summary>
        /// The window's root grid. InitializeComponent adds its seven rows in the order the fields
        /// below are declared, so the index AddToRow is given depends on a row's position, not its
        /// name. The grid becomes the window's Content only once everything is in it.
        /// </summary>
        internal Grid LayoutRoot = new Grid();
        /// <summary>
        /// Header, error and footer rows are Auto and fit their content. The four panel rows
        /// between them keep the default star height, and opening a panel through ToggleHeaderRow
        /// sets its row to Auto.
        /// </summary>
        internal RowDefinition RowHeader = new RowDefinition { Height = GridLength.Auto };
        internal RowDefinition RowConnection = new RowDefinition();
        internal RowDefinition RowSettings = new RowDefinition();
        internal RowDefinition RowViewSavedDocuments = new RowDefinition();
        internal RowDefinition RowDragDrop = new RowDefinition();
        internal RowDefinition RowErrorMessage = new RowDefinition { Height = GridLength.Auto };
        internal RowDefinition RowFooter = new RowDefinition { Height = GridLength.Auto };

        /// <summary>
        /// BorderTopHeader wraps GridHeader. Its first column is anonymous and holds the icon and
        /// heading. The eight named columns after it each hold one header button, at indexes 1 to 8
        /// in the order declared here.
        /// </summary>
        internal Border BorderTopHeader = new Border();
        internal Grid GridHeader = new Grid();
        internal ColumnDefinition ColHeaderDragDrop = new ColumnDefinition();
        internal ColumnDefinition ColHeaderViewProcessed = new ColumnDefinition();
        internal ColumnDefinition ColHeaderRefreshDocsOnly = new ColumnDefinition();
        internal ColumnDefinition ColHeaderRefresh = new ColumnDefinition();
        internal ColumnDefinition ColHeaderForceSync = new ColumnDefinition();
        internal ColumnDefinition ColHeaderSettings = new ColumnDefinition();
        internal ColumnDefinition ColHeaderConnection = new ColumnDefinition();
        internal ColumnDefinition ColHeaderHelpMode = new ColumnDefinition();
        internal Image HeaderIcon = new Image();
        internal TextBlock TextBlockHeading = new TextBlock { Text = "Scans" };
        /// <summary>
        /// Header and tab buttons are Borders around a TextBlock, not Buttons. They react through
        /// MouseDown, raise no Click, and get their selected look by having their Style swapped.
        /// </summary>
        internal Border ButtonHeaderViewProcessed = new Border { Child = new TextBlock { Text = "Processed documents" } };
        internal Border ButtonHeaderDragDrop = new Border { Child = new TextBlock { Text = "Drag and drop" } };
        /// <summary>
        /// These three header images get their picture, their 24 by 24 size, their tooltip and a
        /// hand cursor from the second loop in InitializeComponent, not here.
        /// </summary>
        internal Image ButtonHeaderRefreshDocs = new Image();
        internal Image ButtonHeaderRefresh = new Image();
        internal Image ButtonHeaderRequestSync = new Image();
        internal Border ButtonHeaderSettings = new Border { Child = new TextBlock { Text = "Settings" } };
        internal Border ButtonHeaderConnect = new Border { Child = new TextBlock { Text = "Connection" } };
        internal Border ButtonHeaderHelpMode = new Border { Child = new TextBlock { Text = "Help" } };

        /// <summary>
        /// RowUserName and RowUserPassword are rows 1 and 2 of the connection grid and are kept as
        /// fields. The other three rows of that grid are anonymous, so only these two can be
        /// reached later to change their height.
        /// </summary>
        internal Border BorderConnection = new Border();
        internal RowDefinition RowUserName = new RowDefinition();
        internal RowDefinition RowUserPassword = new RowDefinition();
        internal TextBox TextSettingsSharePointAddress = new TextBox { MinWidth = 250 };
        /// <summary>
        /// Each ToolTip Border is paired with the ImageWtf Image declared right after it. Both
        /// start as siblings in one row, and InitializeComponent then moves the image inside the
        /// border to form a single help icon.
        /// </summary>
        internal Border ToolTipDocCenterUrl = new Border();
        internal Image ImageWtfDocCenterUrl = new Image();
        internal TextBox TextSettingsSharePointUserName = new TextBox { MinWidth = 250 };
        internal Border ToolTipUserName = new Border();
        internal Image ImageWtfUserName = new Image();
        /// <summary>
        /// A PasswordBox has no TextChanged event, so the connection grid listens to
        /// PasswordChanged instead. Unlike the other inputs, this field has no help icon pair.
        /// </summary>
        internal PasswordBox TextSettingsSharePointPassword = new PasswordBox { MinWidth = 250 };
        internal TextBox TextSettingsScansFolder = new TextBox { MinWidth = 250 };
        internal Button ButtonBrowse = new Button { Content = "Browse" };
        internal Border ToolTipScansFolder = new Border();
        internal Image ImageWtfScansFolder = new Image();
        internal Button ButtonImportExistingSettingsFile = new Button { Content = "Import settings file" };
        internal Button ButtonConnectToSharePoint = new Button { Content = "Connect to SharePoint" };
        internal Button ButtonLogout365 = new Button { Content = "Log out of Office 365" };
        internal Label LabelLoggedInAs = new Label();

        /// <summary>
        /// BorderSettings holds GridPreferenceSettings. Row 0 is the tab bar inside
        /// BorderPreferenceSettingsButtons, and row 1 holds the four settings panels placed on top
        /// of one another.
        /// </summary>
        internal Border BorderSettings = new Border();
        internal Grid GridPreferenceSettings = new Grid();
        internal Border BorderPreferenceSettingsButtons = new Border();
        internal Grid GridPreferenceSettingsButtons = new Grid();
        /// <summary>
        /// Column 0 of the tab bar holds all four tab buttons in one horizontal panel. Column 1
        /// holds the selected-setting label, and columns 2 to 4 hold the import, export and reset
        /// images.
        /// </summary>
        internal ColumnDefinition ColumnSharePointSpecificSettings = new ColumnDefinition();
        internal ColumnDefinition ColHeader2SettingsImport = new ColumnDefinition();
        internal ColumnDefinition ColHeader2SettingsExport = new ColumnDefinition();
        internal ColumnDefinition ColHeader2SettingsClear = new ColumnDefinition();
        internal Border ButtonSettingsProcessing = new Border { Child = new TextBlock { Text = "Processing" } };
        internal Border ButtonSettingsClientMatchRules = new Border { Child = new TextBlock { Text = "Client matching" } };
        internal Border ButtonSettingsFileNameRules = new Border { Child = new TextBlock { Text = "File renaming" } };
        internal Border ButtonSettingsSharePoint = new Border { Child = new TextBlock { Text = "SharePoint" } };
        internal Label LabelSettingSelected = new Label();
        internal Image ButtonSettingsImport = new Image();
        internal Image ButtonSettingsExport = new Image();
        internal Image ButtonSettingsClear = new Image();

        /// <summary>
        /// Each settings panel is a StackPanel holding one grid. The RowDefinition fields after
        /// each panel are that grid's rows, declared in pairs: a clickable header row, then the
        /// content row beneath it.
        /// </summary>
        internal StackPanel PanelSettingsProcessing = new StackPanel();
        internal RowDefinition RowProcessingModeHeader = new RowDefinition();
        internal RowDefinition RowProcessingMode = new RowDefinition();
        internal RowDefinition RowCustomSaveToHeader = new RowDefinition();
        internal RowDefinition RowCustomSaveTo = new RowDefinition();
        internal RowDefinition RowSollaRoCommonAppSettingsHeader = new RowDefinition();
        internal RowDefinition RowSollaRoCommonAppSettings = new RowDefinition();
        internal RowDefinition RowSharePointMetadataHeader = new RowDefinition();
        internal RowDefinition RowSharePointMetadata = new RowDefinition();
        /// <summary>
        /// A plain Grid serves as each section header button. It has no Background, so only the
        /// arrow image and the label inside it take a click, not the empty space around them.
        /// </summary>
        internal Grid ButtonProcessingMode = new Grid();
        internal Image ImageProcessingModeArrow = new Image();
        internal Label LabelProcessingMode = new Label { Content = "Scan processing mode" };
        internal Grid GridProcessingMode = new Grid();
        internal StackPanel PanelPdfProcessingMode = new StackPanel();
        /// <summary>
        /// Wraps the document-count control on its own. It sits between PanelPdfProcessingMode and
        /// the help icon in one horizontal row.
        /// </summary>
        internal StackPanel NumericUpDownDocCountPanel = new StackPanel();
        // The three counts: "0" documents per batch means unset (LoadDefaultSettings), and each
        // setting is read back through Convert.ToInt16.
        internal NumberControl NumericUpDownDocCount = new NumberControl { MinValue = 1, MaxValue = short.MaxValue };
        internal Border ToolTipProcessingMode = new Border();
        internal Image ImageWtfProcessingMode = new Image();
        internal Grid ButtonCustomSaveTo = new Grid();
        internal Image ImageCustomSaveToArrow = new Image();
        internal Label LabelCustomSaveTo = new Label { Content = "Custom save to targets" };
        internal Grid GridCustomSaveTo = new Grid();
        /// <summary>
        /// TextChanged on the active-hours box is wired to
        /// TextBoxCustomTargetActiveHours_TextChanged, so every keystroke reaches the handler, not
        /// only a finished entry.
        /// </summary>
        internal TextBox TextBoxCustomTargetActiveHours = new TextBox { MinWidth = 40 };
        internal TextBox TextBlockClock = new TextBox();
        internal Border ToolTipCustomSaveTo = new Border();
        internal Image ImageWtfCustomSaveTo = new Image();
        internal StackPanel PanelCustomSaveTo = new StackPanel();
        /// <summary>
        /// The save-target, word-equivalent and append-word scroll viewers have fixed heights of
        /// 200, 170 and 110. A long list therefore scrolls inside its band instead of stretching
        /// the settings panel.
        /// </summary>
        internal ScrollViewer ScrollViewerCustomSaveToTargets = new ScrollViewer { Height = 200 };
        internal StackPanel StackPanelCustomSaveTargets = new StackPanel();
        internal Grid ButtonSollaRoCommonAppSettings = new Grid();
        internal Image ImageSollaRoCommonAppSettingsArrow = new Image();
        internal Label LabelSollaRoCommonAppSettings = new Label { Content = "Common application settings" };
        internal Grid GridSollaRoCommonAppSettings = new Grid();
        internal Label LabelSharePointFolderConfig = new Label();
        internal Border ToolTipSharepointFolderConfig = new Border();
        internal Image ImageWtfSharePointFolderConfig = new Image();
        internal Label LabelAllowAmpersands = new Label();
        internal Border ToolTipAllowAmpersands = new Border();
        internal Image ImageWtfAllowAmpersands = new Image();
        internal Label LabelUseSharePointLists = new Label { Content = "Use SharePoint lists" };
        internal Border ToolTipUseSharePointLists = new Border();
        internal Image ImageWtfUseSharePointLists = new Image();
        internal Label LabelPopulateClientMetadata = new Label { Content = "Populate client metadata" };
        internal Border ToolTipPopulateClientMetadata = new Border();
        internal Image ImageWtfPopulateClientMetadata = new Image();
        internal Label LabelPopulateClientCodeMetadata = new Label { Content = "Populate client code metadata" };
        internal Border ToolTipPopulateClientCodeMetadata = new Border();
        internal Image ImageWtfPopulateClientCodeMetadata = new Image();
        internal Label LabelPopulateGroupMetadata = new Label { Content = "Populate group metadata" };
        internal Border ToolTipPopulateGroupMetadata = new Border();
        internal Image ImageWtfPopulateGroupMetadata = new Image();
        internal Label LabelPopulateManagerMetadata = new Label { Content = "Populate manager metadata" };
        internal Border ToolTipPopulateManagerMetadata = new Border();
        internal Image ImageWtfPopulateManagerMetadata = new Image();
        internal Label LabelPopulatePartnerMetadata = new Label { Content = "Populate partner metadata" };
        internal Border ToolTipPopulatePartnerMetadata = new Border();
        internal Image ImageWtfPopulatePartnerMetadata = new Image();
        /// <summary>
        /// BuildProcessingSettings fills this grid first and then adds it as the last child of the
        /// common settings stack, below the seven label rows.
        /// </summary>
        internal Grid GridClientRefreshSettings = new Grid();
        internal Label LabelSettingsClientListRefresh = new Label();
        internal Label LabelLastRefreshDate = new Label();
        internal Border ToolTipSharePointCommonSettingClientRefresh = new Border();
        internal Image ImageWtfSharePointCommonSettingClientRefresh = new Image();
        internal Grid ButtonSharePointMetadata = new Grid();
        internal Image ImageSharePointMetadataArrow = new Image();
        internal Label LabelSharePointMetadata = new Label { Content = "SharePoint metadata" };
        internal Grid GridSharePointMetadata = new Grid();
        internal RowDefinition RowMetadataControls = new RowDefinition();
        internal StackPanel PanelSharePointMetadataApply = new StackPanel();
        internal Border ToolTipSharePointMetadata = new Border();
        internal Image ImageWtfSharePointMetadata = new Image();
        /// <summary>
        /// Sits in row 1 of GridSharePointMetadata, the row held by RowMetadataControls, below the
        /// apply panel and its help icon.
        /// </summary>
        internal ListBox ListBoxMetadataControls = new ListBox();

        internal StackPanel PanelSettingsClientMatching = new StackPanel();
        /// <summary>
        /// The client-matching panel has two tiers. RowNoConnection holds the prompt to open the
        /// connection, and RowClientMatchingSettings holds the twelve-row grid of matching options
        /// beneath it.
        /// </summary>
        internal RowDefinition RowNoConnection = new RowDefinition();
        internal RowDefinition RowClientMatchingSettings = new RowDefinition();
        internal StackPanel PanelClientRulesNoConnection = new StackPanel();
        /// <summary>
        /// A TextBlock has no Click, so this prompt acts through MouseDown, which goes to
        /// TextBlockOpenEssentialConnection_MouseDown.
        /// </summary>
        internal TextBlock TextBlockOpenEssentialConnection = new TextBlock { Text = "Open the connection to SharePoint first" };
        internal RowDefinition RowClientMatchingHeader = new RowDefinition();
        internal RowDefinition RowClientMatching = new RowDefinition();
        internal RowDefinition RowWordEquivalencyHeader = new RowDefinition();
        internal RowDefinition RowWordEquivalency = new RowDefinition();
        internal RowDefinition RowAdvancedMatchingOptionsHeader = new RowDefinition();
        internal RowDefinition RowAdvancedMatchingOptions = new RowDefinition();
        internal RowDefinition RowClientExclusionHeader = new RowDefinition();
        internal RowDefinition RowClientExclusion = new RowDefinition();
        internal RowDefinition RowClientRefreshHeader = new RowDefinition();
        internal RowDefinition RowClientRefresh = new RowDefinition();
        internal RowDefinition RowClientCacheHeader = new RowDefinition();
        internal RowDefinition RowClientCache = new RowDefinition();
        internal Grid ButtonClientMatchingOptions = new Grid();
        internal Image ImageClientMatchingArrow = new Image();
        internal Label LabelClientMatching = new Label { Content = "Client fields to match on" };
        internal Grid GridClientMatchOptionsXpm = new Grid();
        internal Border BorderClientFieldsToMatchOn = new Border();
        internal Border ToolTipClientMatchFields = new Border();
        internal Image ImageWtfClientMatchFields = new Image();
        /// <summary>
        /// Both field lists use CreateSelectableFieldTemplate, so their items need Value and
        /// IsChecked properties. Clicks on ListViewClientFields go to ClientFieldSelected, and
        /// clicks on ListViewCustomFields go to CustomFieldSelected.
        /// </summary>
        internal ListView ListViewClientFields = new ListView();
        internal Border BorderCustomFieldsToMatchOn = new Border();
        internal Border ToolTipCustomMatchFields = new Border();
        internal Image ImageWtfCustomMatchFields = new Image();
        internal ListView ListViewCustomFields = new ListView();
        internal Grid ButtonWordEquivalencyOptions = new Grid();
        internal Image ImageWordEquivalencyArrow = new Image();
        internal Label LabelWordEquivalency = new Label { Content = "Client name word equivalents" };
        internal Grid GridClientNameWordMatchOptions = new Grid();
        internal Border ToolTipClientNameWordMatch = new Border();
        internal Image ImageWtfClientNameWordMatch = new Image();
        internal ScrollViewer ScrollViewerWordEquivalents = new ScrollViewer { Height = 170 };
        internal StackPanel StackPanelWordEquivalents = new StackPanel();
        internal Grid ButtonAdvancedMatchingOptions = new Grid();
        internal Image ImageAdvancedMatchingArrow = new Image();
        internal Label LabelAdvancedMatching = new Label { Content = "Advanced matching options" };
        internal Grid ButtonClientExclusionOptions = new Grid();
        internal Image ImageClientExclusionArrow = new Image();
        internal Label LabelClientExclusion = new Label { Content = "Exclude clients" };
        internal Grid GridClientExclusionOptions = new Grid();
        internal Border ToolTipClientExclusion = new Border();
        internal Image ImageWtfClientExclusionOptions = new Image();
        internal ColumnDefinition ColumnSearchProgress = new ColumnDefinition();
        /// <summary>
        /// The prompt is the box's real Text, not a watermark, so anything that reads Text sees
        /// these words until they are replaced.
        /// </summary>
        internal TextBox TextBoxFindClientToExclude = new TextBox { Text = "Type to search..." };
        internal Image ImageSearchClient = new Image();
        /// <summary>
        /// Both exclusion lists are capped at 70 high and bind each row to the item's Name. The
        /// first list has an Exclude button per row, the second a Restore button.
        /// </summary>
        internal ListBox ListBoxExclude = new ListBox { MaxHeight = 70 };
        internal ListBox ListBoxExcludedClients = new ListBox { MaxHeight = 70 };
        internal Grid ButtonClientRefreshFrequency = new Grid();
        internal Image ImageClientRefreshFrequencyArrow = new Image();
        internal Label LabelClientRefreshFrequency = new Label { Content = "Client list refresh frequency" };
        internal ComboBox ComboClientListRefreshFrequency = new ComboBox();
        internal Grid GridDocumentHeaderMatchOptions = new Grid();
        // Zero header words turns the header search off.
        internal NumberControl NumericUpDownHeaderSearchWords = new NumberControl { MinValue = 0, MaxValue = short.MaxValue };
        internal CheckBox CheckBoxFuzzySearch = new CheckBox { Content = "Fuzzy search" };
        internal Border ToolTipHeaderWordSearchCount = new Border();
        internal Image ImageWtfHeaderWordSearchCount = new Image();
        internal Grid ButtonClientCache = new Grid();
        internal Image ImageClientCacheArrow = new Image();
        internal Label LabelClientCache = new Label { Content = "Cached clients list" };
        internal Grid GridClientCacheSettings = new Grid();
        /// <summary>
        /// The minimum search length starts at 1, unlike the header word count, so zero is not
        /// accepted here.
        /// </summary>
        internal NumberControl NumericUpDownSearchMinChars = new NumberControl { MinValue = 1, MaxValue = short.MaxValue };
        internal Border ToolTipClientSearchMinChars = new Border();
        internal Image ImageWtfClientSearchMinChars = new Image();
        internal Label LabelClientCachedCount = new Label();
        internal FilteredClientList AutoBoxClientsCache = new FilteredClientList();
        internal Button ButtonForceRefresh = new Button { Content = "Force refresh" };
        internal Border ToolTipClientCache = new Border();
        internal Image ImageWtfSharePointCommonSettingClientCache = new Image();

        internal StackPanel PanelSettingsFileRenaming = new StackPanel();
        /// <summary>
        /// Shown at the top of the file renaming panel, above its grid, in one row with the file
        /// renaming help icon.
        /// </summary>
        internal TextBox TextBoxCurrentRuleShow = new TextBox();
        internal Border ToolTipFileRenaming = new Border();
        internal Image ImageWtfFileRenaming = new Image();
        internal RowDefinition RowStandardRulesHeader = new RowDefinition();
        internal RowDefinition RowStandardRules = new RowDefinition();
        internal RowDefinition RowCustomFileNameBuilderHeader = new RowDefinition();
        internal RowDefinition RowCustomFileNameBuilder = new RowDefinition();
        internal RowDefinition RowAppendWordsHeader = new RowDefinition();
        internal RowDefinition RowAppendWords = new RowDefinition();
        internal RowDefinition RowDateFormatHeader = new RowDefinition();
        internal RowDefinition RowDateFormat = new RowDefinition();
        /// <summary>
        /// The four file-renaming section headers are StackPanels, made horizontal in
        /// BuildFileRenamingSettings. Each holds an arrow, a label and a check image, unlike the
        /// Grid headers of the other settings panels.
        /// </summary>
        internal StackPanel ButtonStandardRenameOptions = new StackPanel();
        internal Image ImageStandardRuleArrow = new Image();
        internal Label LabelStandardNamingRules = new Label { Content = "Standard file renaming rules" };
        internal Image ImageStandardRuleCheck = new Image();
        internal CheckBox CheckBoxRulesAppendClientName = new CheckBox { Content = "Add the client name to the file name" };
        internal CheckBox CheckBoxRulesKeepOriginalFileName = new CheckBox { Content = "Keep the original file name" };
        internal CheckBox CheckBoxRulesRemoveOriginalFileName = new CheckBox { Content = "Replace the original file name with" };
        internal TextBox TextBoxRulesSubstituteOriginalFileNameWith = new TextBox();
        internal CheckBox CheckBoxRulesAppendDateStampToFileName = new CheckBox { Content = "Add a date stamp to the file name" };
        internal CheckBox CheckBoxRulesNeverOverwriteExisting = new CheckBox { Content = "Never overwrite an existing file" };
        internal StackPanel ButtonCustomRuleBuilder = new StackPanel();
        internal Image ImageCustomRuleArrow = new Image();
        internal Label LabelCustomNamingRules = new Label { Content = "Custom file renaming rules" };
        internal Image ImageCustomRuleCheck = new Image();
        internal FileRenameRuleBuilder FileRenameRuleBuilder1 = new FileRenameRuleBuilder();
        internal StackPanel ButtonAppendWords = new StackPanel();
        internal Image ImageAppendRuleArrow = new Image();
        internal Label LabelAppendWordsNamingRules = new Label { Content = "Append or prepend words" };
        internal Image ImageAppendRuleCheck = new Image();
        internal CheckBox CheckBoxAppendWords = new CheckBox { Content = "Append words to the file name" };
        internal CheckBox CheckBoxPrependWords = new CheckBox { Content = "Prepend words to the file name" };
        internal ScrollViewer ScrollViewerAppendWordToFileName = new ScrollViewer { Height = 110 };
        internal StackPanel StackPanelAppendWordsToFileName = new StackPanel();
        internal StackPanel ButtonDateFormat = new StackPanel();
        internal Image ImageDateFormatArrow = new Image();
        internal Label LabelDateFormatNamingRules = new Label { Content = "Date format" };
        internal Image ImageDateFormatCheck = new Image();
        /// <summary>
        /// The separator combo and the three part combos share row 7 of the renaming grid. Their
        /// order is separator, part 1, first separator label, part 2, second separator label, part
        /// 3, then ImageValidDate. Both separator labels start with no content.
        /// </summary>
        internal ComboBox ComboBoxDateFormatSeparator = new ComboBox();
        internal ComboBox ComboBoxDateFormat1 = new ComboBox();
        internal Label LabelDateSep1 = new Label();
        internal ComboBox ComboBoxDateFormat2 = new ComboBox();
        internal Label LabelDateSep2 = new Label();
        internal ComboBox ComboBoxDateFormat3 = new ComboBox();
        internal Image ImageValidDate = new Image();

        internal StackPanel PanelSettingsSharePoint = new StackPanel();

        /// <summary>
        /// BorderProcessingDocuments holds a two-row grid. The Successful and Failed buttons are in
        /// row 0, and both history borders share row 1.
        /// </summary>
        internal Border BorderProcessingDocuments = new Border();
        internal Border BorderDocumentsHistoryButtons = new Border();
        internal Grid GridDocumentsHistoryButtons = new Grid();
        internal Border ButtonDocumentsHistorySuccess = new Border { Child = new TextBlock { Text = "Successful" } };
        internal Border ButtonDocumentsHistoryFailure = new Border { Child = new TextBlock { Text = "Failed" } };
        internal Border BorderSuccessDocs = new Border();
        internal Grid GridSuccessDocs = new Grid();
        internal ComboBox ComboOrderSuccessDocsBy = new ComboBox();
        /// <summary>
        /// Both history lists stop growing at 400 high. The failed list scrolls through
        /// ScrollViewerFailedDocuments, and the success list scrolls through the ListView itself.
        /// </summary>
        internal ListView ListViewSuccessDocuments = new ListView { MaxHeight = 400 };
        /// <summary>
        /// Starting collapsed leaves the success list as the only one visible in the shared row
        /// until the visibilities are changed.
        /// </summary>
        internal Border BorderFailedDocs = new Border { Visibility = Visibility.Collapsed };
        internal Grid GridFailedDocs = new Grid();
        internal ScrollViewer ScrollViewerFailedDocuments = new ScrollViewer { MaxHeight = 400 };
        internal ListView ListViewFailedDocuments = new ListView();

        internal Border BorderDragDrop = new Border();
        // A transparent background takes drops over the whole panel, not only over its content.
        internal StackPanel PanelDragDrop = new StackPanel { Background = Brushes.Transparent, MinHeight = 100 };
        /// <summary>
        /// The drop prompt is the panel's only child. The panel's MinHeight of 100 keeps a sizeable
        /// drop area even though the prompt is one line.
        /// </summary>
        internal Border BorderDragDropImage = new Border { Child = new TextBlock { Text = "Drop documents here to add them to the scans folder" } };

        /// <summary>
        /// The error row puts LabelErrorMessage and the logs image side by side. A click on
        /// ImageLogs goes to ImageLogs_MouseDown.
        /// </summary>
        internal Border BorderError = new Border();
        internal TextBlock LabelErrorMessage = new TextBlock();
        internal Image ImageLogs = new Image();

        /// <summary>
        /// BorderFooter holds a four-column grid: the logo, the progress bar in the
        /// ColumnProgressAnimation column, the progress text, and a row with the status images, the
        /// version label and WebBrowserLogout365.
        /// </summary>
        internal Border BorderFooter = new Border();
        internal Image ImageLogo = new Image();
        internal ColumnDefinition ColumnProgressAnimation = new ColumnDefinition();
        internal ProgressBar ImageProgress = new ProgressBar();
        internal TextBlock LabelProgress = new TextBlock();
        internal Image ImageCustomSaveTargetActive = new Image();
        internal Image ImageConnectedToSharePoint = new Image();
        internal Label LabelVersion = new Label();
        internal WebBrowser WebBrowserLogout365 = new WebBrowser();

        /// <summary>
        /// The help pass has to run after the Build calls. It finds each help border's row through
        /// tip.Parent, which stays null until Horizontal has placed the border, so row.Children
        /// would throw before then. The pass takes the element right after each border as its
        /// image, so reordering those Horizontal calls gives an InvalidCastException or an index
        /// out of range. The image must leave its row before it becomes tip.Child, because a WPF
        /// element can have only one parent. Without AllowDrop set to true, the panel raises none
        /// of its drag events.
        /// </summary>
        private void InitializeComponent()
        {
            LayoutRoot.RowDefinitions.Add(RowHeader);
            LayoutRoot.RowDefinitions.Add(RowConnection);
            LayoutRoot.RowDefinitions.Add(RowSettings);
            LayoutRoot.RowDefinitions.Add(RowViewSavedDocuments);
            LayoutRoot.RowDefinitions.Add(RowDragDrop);
            LayoutRoot.RowDefinitions.Add(RowErrorMessage);
            LayoutRoot.RowDefinitions.Add(RowFooter);

            BuildHeader();
            BuildConnection();
            BuildSettings();
            BuildProcessedDocuments();

            PanelDragDrop.Children.Add(BorderDragDropImage);
            BorderDragDrop.Child = PanelDragDrop;
            AddToRow(LayoutRoot, 4, BorderDragDrop);
            PanelDragDrop.AllowDrop = true;
            PanelDragDrop.PreviewDragOver += PanelDragDrop_PreviewDragOver;
            PanelDragDrop.DragOver += PanelDragDrop_DragOver;
            PanelDragDrop.DragEnter += PanelDragDrop_DragEnter;
            PanelDragDrop.DragLeave += PanelDragDrop_DragLeave;
            PanelDragDrop.Drop += PanelDragDrop_Drop;

            BorderError.Child = Horizontal(LabelErrorMessage, ImageLogs);
            AddToRow(LayoutRoot, 5, BorderError);
            ImageLogs.MouseDown += ImageLogs_MouseDown;

            BuildFooter();

            // Each help border's Tag is its key in App's ToolTips resource, which WtfTip shows.
            var help = new BitmapImage(new Uri(@"/Images/list_items.png", UriKind.Relative));
            foreach (var (tip, key) in new[]
            {
                (ToolTipDocCenterUrl, "DocCenterUrl"), (ToolTipUserName, "SharePointUser"), (ToolTipScansFolder, "ScansFolder"),
                (ToolTipProcessingMode, "ProcessingMode"), (ToolTipCustomSaveTo, "CustomSaveTo"),
                (ToolTipSharepointFolderConfig, "SharePointCommonSettingFolderConfig"), (ToolTipAllowAmpersands, "SharePointCommonSettingAllowAmpersands"),
                (ToolTipUseSharePointLists, "SharePointCommonSettingListsDataSource"),
                (ToolTipPopulateClientMetadata, "SharePointCommonSettingPopulateClientMetadata"), (ToolTipPopulateClientCodeMetadata, "SharePointCommonSettingPopulateClientCodeMetadata"),
                (ToolTipPopulateGroupMetadata, "SharePointCommonSettingPopulateGroupMetadata"), (ToolTipPopulateManagerMetadata, "SharePointCommonSettingPopulateManagerMetadata"),
                (ToolTipPopulatePartnerMetadata, "SharePointCommonSettingPopulatePartnerMetadata"), (ToolTipSharePointCommonSettingClientRefresh, "SharePointCommonSettingClientRefresh"),
                (ToolTipSharePointMetadata, "SharePointMetadata"), (ToolTipClientMatchFields, "ClientMatchFields"), (ToolTipCustomMatchFields, "CustomMatchFields"),
                (ToolTipClientNameWordMatch, "ClientNameWordMatchOptions"), (ToolTipClientExclusion, "ClientExclusion"), (ToolTipHeaderWordSearchCount, "HeaderWordSearchCount"),
                (ToolTipClientSearchMinChars, "ClientSearchMinChars"), (ToolTipClientCache, "ClientListCache"), (ToolTipFileRenaming, "FileRenamingRules")
            })
            {
                tip.Tag = key;
                tip.MouseDown += ShowToolTip;
                // Each help image was placed right after its border; it becomes the border's child,
                // so the border has a size and takes the click.
                var row = (Panel)tip.Parent;
                var image = (Image)row.Children[row.Children.IndexOf(tip) + 1];
                row.Children.Remove(image);
                image.Source = help;
                image.Width = image.Height = 16;
                tip.Child = image;
                tip.Cursor = Cursors.Hand;
            }

            // The clickable images have no art of their own: a placeholder, a size and their name as a tooltip
            foreach (var (image, tip) in new[]
            {
                (ButtonHeaderRefreshDocs, "Refresh documents"), (ButtonHeaderRefresh, "Refresh"), (ButtonHeaderRequestSync, "Request sync"),
                (ButtonSettingsImport, "Import settings"), (ButtonSettingsExport, "Export settings"), (ButtonSettingsClear, "Reset settings"),
                (ImageSearchClient, "Search"), (ImageLogs, "Open logs"), (ImageConnectedToSharePoint, "Connected: open logs")
            })
            {
                image.Source = help;
                image.Width = image.Height = 24;
                image.ToolTip = tip;
                image.Cursor = Cursors.Hand;
            }

            Content = LayoutRoot;
        }

        /// <summary>
        /// Fills the header bar. All nine columns keep the default star width, so the header width
        /// is split evenly among them, whatever each column holds.
        /// </summary>
        private void BuildHeader()
        {
            GridHeader.ColumnDefinitions.Add(new ColumnDefinition());
            GridHeader.ColumnDefinitions.Add(ColHeaderDragDrop);
            GridHeader.ColumnDefinitions.Add(ColHeaderViewProcessed);
            GridHeader.ColumnDefinitions.Add(ColHeaderRefreshDocsOnly);
            GridHeader.ColumnDefinitions.Add(ColHeaderRefresh);
            GridHeader.ColumnDefinitions.Add(ColHeaderForceSync);
            GridHeader.ColumnDefinitions.Add(ColHeaderSettings);
            GridHeader.ColumnDefinitions.Add(ColHeaderConnection);
            GridHeader.ColumnDefinitions.Add(ColHeaderHelpMode);

            // Children are added out of column order, with view-processed before drag-and-drop.
            // Grid still places each child by the column index it is given, not by the order it
            // was added.
            AddToColumn(GridHeader, 0, Horizontal(HeaderIcon, TextBlockHeading));
            AddToColumn(GridHeader, 2, ButtonHeaderViewProcessed);
            AddToColumn(GridHeader, 1, ButtonHeaderDragDrop);
            AddToColumn(GridHeader, 3, ButtonHeaderRefreshDocs);
            AddToColumn(GridHeader, 4, ButtonHeaderRefresh);
            AddToColumn(GridHeader, 5, ButtonHeaderRequestSync);
            AddToColumn(GridHeader, 6, ButtonHeaderSettings);
            AddToColumn(GridHeader, 7, ButtonHeaderConnect);
            AddToColumn(GridHeader, 8, ButtonHeaderHelpMode);

            // Refresh docs processes the scans waiting in the folder; refresh and request sync
            // reconnect and read the clients list afresh. The panel buttons open their row, as
            // OpenConnection does, or close it when it is open.
            ButtonHeaderRefreshDocs.MouseDown += (s, e) => RunDocumentProcessing();
            ButtonHeaderRefresh.MouseDown += ButtonHeaderRefresh_MouseDown;
            ButtonHeaderRequestSync.MouseDown += ButtonHeaderRefresh_MouseDown;
            // The connection panel does not go through ToggleHeaderRow and assigns no flag here.
            // Whichever of CloseAllPanels and OpenConnection runs has to keep _connOpen current,
            // or the next click takes the wrong branch.
            ButtonHeaderConnect.MouseDown += (s, e) =>
            {
                if (_connOpen) CloseAllPanels(); else OpenConnection();
            };
            // Each lambda writes ToggleHeaderRow's result back to its own flag after the call, so
            // that value wins over any change CloseAllPanels makes. wasOpen is read before the
            // call. With _settingsOpen false, a click opens RowSettings and stores true. A second
            // click closes everything and stores false.
            ButtonHeaderSettings.MouseDown += (s, e) => _settingsOpen = ToggleHeaderRow(_settingsOpen, ButtonHeaderSettings, RowSettings);
            ButtonHeaderViewProcessed.MouseDown += (s, e) => _viewSavedOpen = ToggleHeaderRow(_viewSavedOpen, ButtonHeaderViewProcessed, RowViewSavedDocuments);
            ButtonHeaderDragDrop.MouseDown += (s, e) => _dragDropOpen = ToggleHeaderRow(_dragDropOpen, ButtonHeaderDragDrop, RowDragDrop);
            ButtonHeaderHelpMode.MouseDown += ButtonHeaderHelpMode_MouseDown;

            BorderTopHeader.Child = GridHeader;
            AddToRow(LayoutRoot, 0, BorderTopHeader);
        }

        /// <summary>
        /// A header button's row: closes every panel, then opens this row as OpenConnection
        /// does unless it was the one open. Returns whether it is open now.
        /// </summary>
        private bool ToggleHeaderRow(bool wasOpen, Border button, RowDefinition row)
        {
            // Closing everything first keeps at most one panel row open. The requested row is then
            // reopened only if it was not already open.
            CloseAllPanels();
            if (wasOpen) return false;
            // FindResource throws ResourceNotFoundException when no BorderSelectedStyle is found
            // up the resource chain, so the click would fail before the row opens.
            button.Style = (Style)FindResource("BorderSelectedStyle");
            // Auto lets the row take its content's height instead of a star share of the window.
            row.Height = GridLength.Auto;
            return true;
        }

        /// <summary>
        /// Builds the connection panel: five rows of label, input and help icon, then the action
        /// buttons and the login label in the last row. Each label is 130 wide so the inputs line
        /// up.
        /// </summary>
        private void BuildConnection()
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(RowUserName);
            grid.RowDefinitions.Add(RowUserPassword);
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());

            AddToRow(grid, 0, Horizontal(new Label { Content = "SharePoint address", Width = 130 }, TextSettingsSharePointAddress, ToolTipDocCenterUrl, ImageWtfDocCenterUrl));
            AddToRow(grid, 1, Horizontal(new Label { Content = "User name", Width = 130 }, TextSettingsSharePointUserName, ToolTipUserName, ImageWtfUserName));
            AddToRow(grid, 2, Horizontal(new Label { Content = "Password", Width = 130 }, TextSettingsSharePointPassword));
            AddToRow(grid, 3, Horizontal(new Label { Content = "Scans folder", Width = 130 }, TextSettingsScansFolder, ButtonBrowse, ToolTipScansFolder, ImageWtfScansFolder));
            AddToRow(grid, 4, Horizontal(ButtonImportExistingSettingsFile, ButtonConnectToSharePoint, ButtonLogout365, LabelLoggedInAs));

            // Buttons here use Click, and the text boxes report each edit through TextChanged. The
            // address and scans-folder boxes also have MouseDoubleClick handlers.
            ButtonLogout365.Click += ButtonLogout365_Click;
            ButtonConnectToSharePoint.Click += ButtonConnectToSharePoint_Click;
            ButtonImportExistingSettingsFile.Click += ButtonImportExistingSettingsFile_Click;
            ButtonBrowse.Click += ButtonBrowse_Click;
            TextSettingsSharePointAddress.TextChanged += TextSettingsSharePointAddress_TextChanged;
            TextSettingsSharePointAddress.MouseDoubleClick += TextSettingsSharePointAddress_MouseDoubleClick;
            TextSettingsSharePointUserName.TextChanged += TextSettingsSharePointUserName_TextChanged;
            TextSettingsSharePointPassword.PasswordChanged += TextSettingsSharePointPassword_PasswordChanged;
            TextSettingsScansFolder.TextChanged += TextSettingsScansFolder_TextChanged;
            TextSettingsScansFolder.MouseDoubleClick += TextSettingsScansFolder_MouseDoubleClick;

            BorderConnection.Child = grid;
            AddToRow(LayoutRoot, 1, BorderConnection);
        }

        /// <summary>
        /// Builds the settings section: the tab bar with its import, export and reset images, then
        /// the panels. Each panel is filled by its own Build method before it is placed in row 1.
        /// </summary>
        private void BuildSettings()
        {
            GridPreferenceSettingsButtons.ColumnDefinitions.Add(ColumnSharePointSpecificSettings);
            GridPreferenceSettingsButtons.ColumnDefinitions.Add(new ColumnDefinition());
            GridPreferenceSettingsButtons.ColumnDefinitions.Add(ColHeader2SettingsImport);
            GridPreferenceSettingsButtons.ColumnDefinitions.Add(ColHeader2SettingsExport);
            GridPreferenceSettingsButtons.ColumnDefinitions.Add(ColHeader2SettingsClear);

            AddToColumn(GridPreferenceSettingsButtons, 0, Horizontal(ButtonSettingsProcessing, ButtonSettingsClientMatchRules, ButtonSettingsFileNameRules, ButtonSettingsSharePoint));
            AddToColumn(GridPreferenceSettingsButtons, 1, LabelSettingSelected);
            AddToColumn(GridPreferenceSettingsButtons, 2, ButtonSettingsImport);
            AddToColumn(GridPreferenceSettingsButtons, 3, ButtonSettingsExport);
            AddToColumn(GridPreferenceSettingsButtons, 4, ButtonSettingsClear);
            ButtonSettingsProcessing.MouseDown += ButtonSettingsProcessing_MouseDown;
            ButtonSettingsClientMatchRules.MouseDown += ButtonSettingsClientMatchRules_MouseDown;
            ButtonSettingsFileNameRules.MouseDown += ButtonSettingsFileNameRules_MouseDown;
            ButtonSettingsSharePoint.MouseDown += ButtonSettingsSharePoint_MouseDown;
            ButtonSettingsImport.MouseDown += ButtonSettingsImport_MouseDown;
            ButtonSettingsExport.MouseDown += ButtonSettingsExport_MouseDown;
            ButtonSettingsClear.MouseDown += ButtonSettingsClear_MouseDown;
            BorderPreferenceSettingsButtons.Child = GridPreferenceSettingsButtons;

            // Two rows: the tab bar in row 0 and every settings panel in row 1.
            GridPreferenceSettings.RowDefinitions.Add(new RowDefinition());
            GridPreferenceSettings.RowDefinitions.Add(new RowDefinition());
            AddToRow(GridPreferenceSettings, 0, BorderPreferenceSettingsButtons);

            BuildProcessingSettings();
            BuildClientMatchingSettings();
            BuildFileRenamingSettings();

            // The four panels share one cell and so overlap. With equal ZIndex, later children
            // draw over earlier ones, so only the panels' visibility decides which one is seen.
            AddToRow(GridPreferenceSettings, 1, PanelSettingsProcessing);
            AddToRow(GridPreferenceSettings, 1, PanelSettingsClientMatching);
            AddToRow(GridPreferenceSettings, 1, PanelSettingsFileRenaming);
            AddToRow(GridPreferenceSettings, 1, PanelSettingsSharePoint);

            BorderSettings.Child = GridPreferenceSettings;
            AddToRow(LayoutRoot, 2, BorderSettings);
        }

        /// <summary>
        /// Builds the processing panel's grid. The four header rows are at even indexes 0, 2, 4 and
        /// 6, each followed by its content row. Each header's MouseDown handler is wired right
        /// after the header is placed.
        /// </summary>
        private void BuildProcessingSettings()
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(RowProcessingModeHeader);
            grid.RowDefinitions.Add(RowProcessingMode);
            grid.RowDefinitions.Add(RowCustomSaveToHeader);
            grid.RowDefinitions.Add(RowCustomSaveTo);
            grid.RowDefinitions.Add(RowSollaRoCommonAppSettingsHeader);
            grid.RowDefinitions.Add(RowSollaRoCommonAppSettings);
            grid.RowDefinitions.Add(RowSharePointMetadataHeader);
            grid.RowDefinitions.Add(RowSharePointMetadata);

            AddChildren(ButtonProcessingMode, Horizontal(ImageProcessingModeArrow, LabelProcessingMode));
            AddToRow(grid, 0, ButtonProcessingMode);
            ButtonProcessingMode.MouseDown += ButtonProcessingMode_MouseDown;

            NumericUpDownDocCountPanel.Children.Add(NumericUpDownDocCount);
            AddChildren(GridProcessingMode, Horizontal(PanelPdfProcessingMode, NumericUpDownDocCountPanel, ToolTipProcessingMode, ImageWtfProcessingMode));
            AddToRow(grid, 1, GridProcessingMode);
            NumericUpDownDocCount.ValueChanged += NumericUpDownDocCount_ValueChanged;

            AddChildren(ButtonCustomSaveTo, Horizontal(ImageCustomSaveToArrow, LabelCustomSaveTo));
            AddToRow(grid, 2, ButtonCustomSaveTo);
            ButtonCustomSaveTo.MouseDown += ButtonCustomSaveTo_MouseDown;

            // The nesting runs from the customSaveTo stack, to the hours row and
            // PanelCustomSaveTo, to the 200-high scroll viewer, to StackPanelCustomSaveTargets as
            // the scrolled content.
            ScrollViewerCustomSaveToTargets.Content = StackPanelCustomSaveTargets;
            PanelCustomSaveTo.Children.Add(ScrollViewerCustomSaveToTargets);
            var customSaveTo = new StackPanel();
            AddChildren(customSaveTo, Horizontal(TextBoxCustomTargetActiveHours, TextBlockClock, ToolTipCustomSaveTo, ImageWtfCustomSaveTo), PanelCustomSaveTo);
            AddChildren(GridCustomSaveTo, customSaveTo);
            AddToRow(grid, 3, GridCustomSaveTo);
            TextBoxCustomTargetActiveHours.TextChanged += TextBoxCustomTargetActiveHours_TextChanged;

            AddChildren(ButtonSollaRoCommonAppSettings, Horizontal(ImageSollaRoCommonAppSettingsArrow, LabelSollaRoCommonAppSettings));
            AddToRow(grid, 4, ButtonSollaRoCommonAppSettings);
            ButtonSollaRoCommonAppSettings.MouseDown += ButtonSollaRoCommonAppSettings_MouseDown;

            // The refresh grid is filled before the common settings stack is built, so it can be
            // added to that stack complete, as its last child.
            AddChildren(GridClientRefreshSettings, Horizontal(LabelSettingsClientListRefresh, LabelLastRefreshDate, ToolTipSharePointCommonSettingClientRefresh, ImageWtfSharePointCommonSettingClientRefresh));
            var commonSettings = new StackPanel();
            AddChildren(commonSettings,
                Horizontal(LabelSharePointFolderConfig, ToolTipSharepointFolderConfig, ImageWtfSharePointFolderConfig),
                Horizontal(LabelAllowAmpersands, ToolTipAllowAmpersands, ImageWtfAllowAmpersands),
                Horizontal(LabelUseSharePointLists, ToolTipUseSharePointLists, ImageWtfUseSharePointLists),
                Horizontal(LabelPopulateClientMetadata, ToolTipPopulateClientMetadata, ImageWtfPopulateClientMetadata),
                Horizontal(LabelPopulateClientCodeMetadata, ToolTipPopulateClientCodeMetadata, ImageWtfPopulateClientCodeMetadata),
                Horizontal(LabelPopulateGroupMetadata, ToolTipPopulateGroupMetadata, ImageWtfPopulateGroupMetadata),
                Horizontal(LabelPopulateManagerMetadata, ToolTipPopulateManagerMetadata, ImageWtfPopulateManagerMetadata),
                Horizontal(LabelPopulatePartnerMetadata, ToolTipPopulatePartnerMetadata, ImageWtfPopulatePartnerMetadata),
                GridClientRefreshSettings);
            AddChildren(GridSollaRoCommonAppSettings, commonSettings);
            AddToRow(grid, 5, GridSollaRoCommonAppSettings);

            AddChildren(ButtonSharePointMetadata, Horizontal(ImageSharePointMetadataArrow, LabelSharePointMetadata));
            AddToRow(grid, 6, ButtonSharePointMetadata);
            ButtonSharePointMetadata.MouseDown += ButtonSharePointMetadata_MouseDown;

            // The metadata grid's first row is anonymous and holds the apply panel with its help
            // icon. Row 1 is RowMetadataControls and holds the list box.
            GridSharePointMetadata.RowDefinitions.Add(new RowDefinition());
            GridSharePointMetadata.RowDefinitions.Add(RowMetadataControls);
            AddToRow(GridSharePointMetadata, 0, Horizontal(PanelSharePointMetadataApply, ToolTipSharePointMetadata, ImageWtfSharePointMetadata));
            AddToRow(GridSharePointMetadata, 1, ListBoxMetadataControls);
            AddToRow(grid, 7, GridSharePointMetadata);

            PanelSettingsProcessing.Children.Add(grid);
        }

        /// <summary>
        /// Builds the client-matching panel: an outer grid with the no-connection prompt above a
        /// twelve-row grid of six header and content pairs.
        /// </summary>
        private void BuildClientMatchingSettings()
        {
            var outer = new Grid();
            outer.RowDefinitions.Add(RowNoConnection);
            outer.RowDefinitions.Add(RowClientMatchingSettings);

            PanelClientRulesNoConnection.Children.Add(TextBlockOpenEssentialConnection);
            AddToRow(outer, 0, PanelClientRulesNoConnection);
            TextBlockOpenEssentialConnection.MouseDown += TextBlockOpenEssentialConnection_MouseDown;

            var grid = new Grid();
            grid.RowDefinitions.Add(RowClientMatchingHeader);
            grid.RowDefinitions.Add(RowClientMatching);
            grid.RowDefinitions.Add(RowWordEquivalencyHeader);
            grid.RowDefinitions.Add(RowWordEquivalency);
            grid.RowDefinitions.Add(RowAdvancedMatchingOptionsHeader);
            grid.RowDefinitions.Add(RowAdvancedMatchingOptions);
            grid.RowDefinitions.Add(RowClientExclusionHeader);
            grid.RowDefinitions.Add(RowClientExclusion);
            grid.RowDefinitions.Add(RowClientRefreshHeader);
            grid.RowDefinitions.Add(RowClientRefresh);
            grid.RowDefinitions.Add(RowClientCacheHeader);
            grid.RowDefinitions.Add(RowClientCache);

            AddChildren(ButtonClientMatchingOptions, Horizontal(ImageClientMatchingArrow, LabelClientMatching));
            AddToRow(grid, 0, ButtonClientMatchingOptions);
            ButtonClientMatchingOptions.MouseDown += ButtonClientMatchingOptions_MouseDown;

            // The method groups become MouseButtonEventHandler delegates here. The handler's
            // sender is the clicked item's Border, whose DataContext is the item.
            ListViewClientFields.ItemTemplate = CreateSelectableFieldTemplate(ClientFieldSelected);
            ListViewCustomFields.ItemTemplate = CreateSelectableFieldTemplate(CustomFieldSelected);
            var clientFields = new StackPanel();
            AddChildren(clientFields, Horizontal(ToolTipClientMatchFields, ImageWtfClientMatchFields), ListViewClientFields);
            BorderClientFieldsToMatchOn.Child = clientFields;
            var customFields = new StackPanel();
            AddChildren(customFields, Horizontal(ToolTipCustomMatchFields, ImageWtfCustomMatchFields), ListViewCustomFields);
            BorderCustomFieldsToMatchOn.Child = customFields;
            // Client fields and custom fields sit side by side, each in its own Border with a help
            // icon above the list.
            AddChildren(GridClientMatchOptionsXpm, Horizontal(BorderClientFieldsToMatchOn, BorderCustomFieldsToMatchOn));
            AddToRow(grid, 1, GridClientMatchOptionsXpm);

            AddChildren(ButtonWordEquivalencyOptions, Horizontal(ImageWordEquivalencyArrow, LabelWordEquivalency));
            AddToRow(grid, 2, ButtonWordEquivalencyOptions);
            ButtonWordEquivalencyOptions.MouseDown += ButtonWordEquivalencyOptions_MouseDown;

            ScrollViewerWordEquivalents.Content = StackPanelWordEquivalents;
            var wordMatch = new StackPanel();
            AddChildren(wordMatch, Horizontal(ToolTipClientNameWordMatch, ImageWtfClientNameWordMatch), ScrollViewerWordEquivalents);
            AddChildren(GridClientNameWordMatchOptions, wordMatch);
            AddToRow(grid, 3, GridClientNameWordMatchOptions);

            AddChildren(ButtonAdvancedMatchingOptions, Horizontal(ImageAdvancedMatchingArrow, LabelAdvancedMatching));
            AddToRow(grid, 4, ButtonAdvancedMatchingOptions);
            ButtonAdvancedMatchingOptions.MouseDown += ButtonAdvancedMatchingOptions_MouseDown;

            AddChildren(ButtonClientExclusionOptions, Horizontal(ImageClientExclusionArrow, LabelClientExclusion));
            AddToRow(grid, 6, ButtonClientExclusionOptions);
            ButtonClientExclusionOptions.MouseDown += ButtonClientExclusionOptions_MouseDown;

            // The search box has six handlers. SelectAddress runs on a double click and on
            // keyboard focus. SelectivelyIgnoreMouseButton runs on the tunnelling
            // PreviewMouseLeftButtonDown, before the box itself sees the press. The box also has
            // its own key, focus and mouse-down handlers.
            TextBoxFindClientToExclude.MouseDoubleClick += SelectAddress;
            TextBoxFindClientToExclude.GotKeyboardFocus += SelectAddress;
            TextBoxFindClientToExclude.PreviewMouseLeftButtonDown += SelectivelyIgnoreMouseButton;
            TextBoxFindClientToExclude.KeyDown += TextBoxFindClientToExclude_KeyDown;
            TextBoxFindClientToExclude.GotFocus += TextBoxFindClientToExclude_GotFocus;
            TextBoxFindClientToExclude.MouseDown += TextBoxFindClientToExclude_MouseDown;
            ImageSearchClient.MouseDown += ImageSearchClient_MouseDown;
            // Each template row shows the item's Name with one button. The handler's sender is
            // that row's Button, whose DataContext is the client the row shows.
            ListBoxExclude.ItemTemplate = CreateButtonTemplate("Name", ("Exclude", ClientExcludeSelected));
            ListBoxExcludedClients.ItemTemplate = CreateButtonTemplate("Name", ("Restore", ClientExcludeCancelled));
            // The exclusion grid puts the search box and both lists, stacked, in column 0, and the
            // search image in column 1, ColumnSearchProgress.
            GridClientExclusionOptions.ColumnDefinitions.Add(new ColumnDefinition());
            GridClientExclusionOptions.ColumnDefinitions.Add(ColumnSearchProgress);
            var exclusion = new StackPanel();
            AddChildren(exclusion, Horizontal(ToolTipClientExclusion, ImageWtfClientExclusionOptions), TextBoxFindClientToExclude, ListBoxExclude, ListBoxExcludedClients);
            AddToColumn(GridClientExclusionOptions, 0, exclusion);
            AddToColumn(GridClientExclusionOptions, 1, ImageSearchClient);
            AddToRow(grid, 7, GridClientExclusionOptions);

            AddChildren(ButtonClientRefreshFrequency, Horizontal(ImageClientRefreshFrequencyArrow, LabelClientRefreshFrequency));
            // The refresh header sits at row 8 and the frequency choice at row 9; the header-word
            // search controls are the advanced matching options, at row 5.
            AddToRow(grid, 8, ButtonClientRefreshFrequency);
            ButtonClientRefreshFrequency.MouseDown += ButtonClientRefreshFrequency_MouseDown;

            // Each item's Tag is the refresh frequency in days, as saved, 0 meaning manual refresh only.
            foreach (var days in new[] { 0, 1, 7, 30 })
                ComboClientListRefreshFrequency.Items.Add(new ComboBoxItem { Content = days == 0 ? "Manual" : "Every " + days + " day(s)", Tag = days.ToString() });
            // With SelectedValuePath set to Tag, SelectedValue is the Tag string of the chosen
            // item, so choosing Every 7 day(s) gives "7". A value set from code has to be that
            // same string to select an item; a number 7 does not match.
            ComboClientListRefreshFrequency.SelectedValuePath = "Tag";
            ComboClientListRefreshFrequency.SelectionChanged += ComboClientListRefreshFrequency_SelectionChanged;
            AddToRow(grid, 9, ComboClientListRefreshFrequency);

            AddChildren(GridDocumentHeaderMatchOptions, Horizontal(NumericUpDownHeaderSearchWords, CheckBoxFuzzySearch, ToolTipHeaderWordSearchCount, ImageWtfHeaderWordSearchCount));
            AddToRow(grid, 5, GridDocumentHeaderMatchOptions);
            NumericUpDownHeaderSearchWords.ValueChanged += NumericUpDownHeaderSearchWords_ValueChanged;
            // Fuzzy search sends both Checked and Unchecked to one handler, so the handler sees
            // every change of state, including changes set from code.
            CheckBoxFuzzySearch.Checked += CheckBoxFuzzySearch_Checked;
            CheckBoxFuzzySearch.Unchecked += CheckBoxFuzzySearch_Checked;

            AddChildren(ButtonClientCache, Horizontal(ImageClientCacheArrow, LabelClientCache));
            AddToRow(grid, 10, ButtonClientCache);
            ButtonClientCache.MouseDown += ButtonClientCache_MouseDown;

            // The cache stack holds four rows, top to bottom: the minimum characters with its help
            // icon, the cached count label, the filtered client list, and force refresh with its
            // help icon.
            var cache = new StackPanel();
            AddChildren(cache,
                Horizontal(NumericUpDownSearchMinChars, ToolTipClientSearchMinChars, ImageWtfClientSearchMinChars),
                LabelClientCachedCount,
                AutoBoxClientsCache,
                Horizontal(ButtonForceRefresh, ToolTipClientCache, ImageWtfSharePointCommonSettingClientCache));
            AddChildren(GridClientCacheSettings, cache);
            AddToRow(grid, 11, GridClientCacheSettings);
            NumericUpDownSearchMinChars.ValueChanged += NumericUpDownSearchMinChars_ValueChanged;
            ButtonForceRefresh.Click += ButtonForceRefresh_Click;

            AddToRow(outer, 1, grid);
            PanelSettingsClientMatching.Children.Add(outer);
        }

        /// <summary>
        /// Builds the file-renaming panel: a top row with the current rule text and its help icon,
        /// then an eight-row grid of four header and content pairs.
        /// </summary>
        private void BuildFileRenamingSettings()
        {
            PanelSettingsFileRenaming.Children.Add(Horizontal(TextBoxCurrentRuleShow, ToolTipFileRenaming, ImageWtfFileRenaming));

            var grid = new Grid();
            grid.RowDefinitions.Add(RowStandardRulesHeader);
            grid.RowDefinitions.Add(RowStandardRules);
            grid.RowDefinitions.Add(RowCustomFileNameBuilderHeader);
            grid.RowDefinitions.Add(RowCustomFileNameBuilder);
            grid.RowDefinitions.Add(RowAppendWordsHeader);
            grid.RowDefinitions.Add(RowAppendWords);
            grid.RowDefinitions.Add(RowDateFormatHeader);
            grid.RowDefinitions.Add(RowDateFormat);

            // A StackPanel is vertical by default, so each header here is made horizontal to put
            // its arrow, label and check image on one line.
            ButtonStandardRenameOptions.Orientation = Orientation.Horizontal;
            AddChildren(ButtonStandardRenameOptions, ImageStandardRuleArrow, LabelStandardNamingRules, ImageStandardRuleCheck);
            AddToRow(grid, 0, ButtonStandardRenameOptions);
            ButtonStandardRenameOptions.MouseDown += ButtonStandardRenameOptions_MouseDown;

            var standardRules = new StackPanel();
            AddChildren(standardRules, CheckBoxRulesAppendClientName, CheckBoxRulesKeepOriginalFileName, CheckBoxRulesRemoveOriginalFileName, TextBoxRulesSubstituteOriginalFileNameWith, CheckBoxRulesAppendDateStampToFileName, CheckBoxRulesNeverOverwriteExisting);
            AddToRow(grid, 1, standardRules);
            // The Checked handlers read IsChecked, so they serve unchecking too.
            CheckBoxRulesAppendClientName.Checked += CheckBoxRulesAppendClientName_Checked;
            CheckBoxRulesAppendClientName.Unchecked += CheckBoxRulesAppendClientName_Checked;
            // Keep-original, date stamp and never-overwrite use Click, which fires only when the
            // user clicks. The Checked and Unchecked pairs also fire when IsChecked is set from
            // code.
            CheckBoxRulesKeepOriginalFileName.Click += CheckBoxRulesKeepOriginalFileName_Click;
            CheckBoxRulesRemoveOriginalFileName.Checked += CheckBoxRulesRemoveOriginalFileName_Checked;
            CheckBoxRulesRemoveOriginalFileName.Unchecked += CheckBoxRulesRemoveOriginalFileName_Checked;
            TextBoxRulesSubstituteOriginalFileNameWith.TextChanged += TextBoxRulesSubstituteOriginalFileNameWith_TextChanged;
            // The substitute text reaches two handlers: one on each edit and one when the box
            // loses focus.
            TextBoxRulesSubstituteOriginalFileNameWith.LostFocus += TextBoxRulesSubstituteOriginalFileNameWith_OnLostFocus;
            CheckBoxRulesAppendDateStampToFileName.Click += CheckBoxRulesAppendDateStampToFileName_Click;
            CheckBoxRulesNeverOverwriteExisting.Click += CheckBoxRulesNeverOverwriteExisting_Click;

            ButtonCustomRuleBuilder.Orientation = Orientation.Horizontal;
            AddChildren(ButtonCustomRuleBuilder, ImageCustomRuleArrow, LabelCustomNamingRules, ImageCustomRuleCheck);
            AddToRow(grid, 2, ButtonCustomRuleBuilder);
            ButtonCustomRuleBuilder.MouseDown += ButtonCustomRuleBuilder_MouseDown;
            // The rule builder control fills row 3 on its own, with no wrapper panel.
            AddToRow(grid, 3, FileRenameRuleBuilder1);

            ButtonAppendWords.Orientation = Orientation.Horizontal;
            AddChildren(ButtonAppendWords, ImageAppendRuleArrow, LabelAppendWordsNamingRules, ImageAppendRuleCheck);
            AddToRow(grid, 4, ButtonAppendWords);
            ButtonAppendWords.MouseDown += ButtonAppendWords_MouseDown;

            ScrollViewerAppendWordToFileName.Content = StackPanelAppendWordsToFileName;
            var appendWords = new StackPanel();
            AddChildren(appendWords, CheckBoxAppendWords, CheckBoxPrependWords, ScrollViewerAppendWordToFileName);
            AddToRow(grid, 5, appendWords);
            // Append and prepend each send Checked and Unchecked to one handler, so that handler
            // runs on both transitions.
            CheckBoxAppendWords.Checked += CheckBoxAppendWords_Checked;
            CheckBoxAppendWords.Unchecked += CheckBoxAppendWords_Checked;
            CheckBoxPrependWords.Checked += CheckBoxPrependWords_Checked;
            CheckBoxPrependWords.Unchecked += CheckBoxPrependWords_Checked;

            ButtonDateFormat.Orientation = Orientation.Horizontal;
            AddChildren(ButtonDateFormat, ImageDateFormatArrow, LabelDateFormatNamingRules, ImageDateFormatCheck);
            AddToRow(grid, 6, ButtonDateFormat);
            ButtonDateFormat.MouseDown += ButtonDateFormat_MouseDown;
            AddToRow(grid, 7, Horizontal(ComboBoxDateFormatSeparator, ComboBoxDateFormat1, LabelDateSep1, ComboBoxDateFormat2, LabelDateSep2, ComboBoxDateFormat3, ImageValidDate));
            // LoadFileRenameOptions and FormatDateRule go by these items' indexes and texts.
            foreach (var (combo, parts) in new[] { (ComboBoxDateFormatSeparator, new[] { "-", "None", "Space" }), (ComboBoxDateFormat1, new[] { "dd", "mm", "yyyy" }), (ComboBoxDateFormat2, new[] { "dd", "mm" }), (ComboBoxDateFormat3, new[] { "dd", "mm", "yyyy" }) })
            {
                // Item indexes follow these arrays. In ComboBoxDateFormat1, index 2 is yyyy, but
                // ComboBoxDateFormat2 lists only dd and mm, so the middle part has no yyyy entry.
                foreach (var part in parts) combo.Items.Add(new ComboBoxItem { Content = part });
                // One handler serves all four combos, so FormatDateRule runs again whenever any of
                // them changes, including selections made from code.
                combo.SelectionChanged += FormatDateRule;
            }

            PanelSettingsFileRenaming.Children.Add(grid);
        }

        /// <summary>
        /// Builds the processed-documents section: the history tab buttons, the success list with
        /// its sort combo, and the failed list, all in one two-row grid placed in LayoutRoot row 3.
        /// </summary>
        private void BuildProcessedDocuments()
        {
            AddChildren(GridDocumentsHistoryButtons, Horizontal(ButtonDocumentsHistorySuccess, ButtonDocumentsHistoryFailure));
            ButtonDocumentsHistorySuccess.MouseDown += ButtonDocumentsHistorySuccess_MouseDown;
            ButtonDocumentsHistoryFailure.MouseDown += ButtonDocumentsHistoryFailure_MouseDown;
            BorderDocumentsHistoryButtons.Child = GridDocumentsHistoryButtons;

            // The three handlers are passed as details, open location and open file, which is the
            // order CreateSuccessRowTemplate lays out their buttons.
            ListViewSuccessDocuments.ItemTemplate = CreateSuccessRowTemplate(ButtonShowItemDetails_OnClick, ButtonOpenFileLocation_OnClick, ButtonOpenFile_OnClick);
            GridSuccessDocs.RowDefinitions.Add(new RowDefinition());
            GridSuccessDocs.RowDefinitions.Add(new RowDefinition());
            AddToRow(GridSuccessDocs, 0, ComboOrderSuccessDocsBy);
            // LoadSuccessFiles knows these three orders.
            foreach (var order in new[] { "Date (Oldest - Newest)", "Date (Newest - Oldest)", "Client" })
                ComboOrderSuccessDocsBy.Items.Add(new ComboBoxItem { Content = order });
            // The order items carry no Tag, so a handler can tell them apart only by their index
            // (0, 1 or 2) or by their text.
            ComboOrderSuccessDocsBy.SelectionChanged += ComboOrderSuccessDocsBy_SelectionChanged;
            AddToRow(GridSuccessDocs, 1, ListViewSuccessDocuments);
            BorderSuccessDocs.Child = GridSuccessDocs;

            // Failed rows show OriginalFileName, followed by Open location and Retry buttons wired
            // to the handlers in that order.
            ListViewFailedDocuments.ItemTemplate = CreateButtonTemplate("OriginalFileName", ("Open location", ButtonOpenFileLocationError_OnClick), ("Retry", RetryProcessOnErrorDoc));
            ScrollViewerFailedDocuments.Content = ListViewFailedDocuments;
            AddChildren(GridFailedDocs, ScrollViewerFailedDocuments);
            BorderFailedDocs.Child = GridFailedDocs;

            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            AddToRow(grid, 0, BorderDocumentsHistoryButtons);
            AddToRow(grid, 1, BorderSuccessDocs);
            AddToRow(grid, 1, BorderFailedDocs);
            BorderProcessingDocuments.Child = grid;
            AddToRow(LayoutRoot, 3, BorderProcessingDocuments);
        }

        /// <summary>
        /// Builds the footer's four columns, which all start at the default star width, and places
        /// it in LayoutRoot row 6.
        /// </summary>
        private void BuildFooter()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(ColumnProgressAnimation);
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            AddToColumn(grid, 0, ImageLogo);
            AddToColumn(grid, 1, ImageProgress);
            AddToColumn(grid, 2, LabelProgress);
            AddToColumn(grid, 3, Horizontal(ImageCustomSaveTargetActive, ImageConnectedToSharePoint, LabelVersion, WebBrowserLogout365));
            // ImageConnectedToSharePoint also gets its picture, size and tooltip from
            // InitializeComponent's image loop.
            ImageConnectedToSharePoint.MouseDown += ImageConnectedToSharePoint_MouseDown;

            BorderFooter.Child = grid;
            AddToRow(LayoutRoot, 6, BorderFooter);
        }

        /// <summary>
        /// Builds an item template whose Border raises the given MouseDown handler for each
        /// generated item. A CheckBox shows the item's value and whether it is checked.
        /// </summary>
        private static DataTemplate CreateSelectableFieldTemplate(MouseButtonEventHandler selected)
        {
            // A FrameworkElementFactory describes the tree rather than being it, so each generated
            // list item gets its own Border and CheckBox built from this description.
            var border = new FrameworkElementFactory(typeof(Border));
            // The check box takes no clicks itself: the transparent Border takes them all, and its
            // handler toggles IsChecked and saves the list.
            border.SetValue(Border.BackgroundProperty, Brushes.Transparent);
            // AddHandler on the factory attaches the handler to every Border the template
            // generates, so one delegate serves all items.
            border.AddHandler(UIElement.MouseDownEvent, selected);
            var box = new FrameworkElementFactory(typeof(CheckBox));
            box.SetValue(UIElement.IsHitTestVisibleProperty, false);
            // Both bindings resolve against the item as DataContext. IsChecked binds two-way by
            // default, but the box follows a change to the item's IsChecked only if the item
            // raises property change notification.
            box.SetBinding(ContentControl.ContentProperty, new Binding("Value"));
            box.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsChecked"));
            border.AppendChild(box);
            return new DataTemplate { VisualTree = border };
        }

        /// <summary>
        /// Builds an item template: a horizontal row holding a TextBlock bound to the item's
        /// textPath, then one Button per handler, in the order the handlers are passed. For example,
        /// three handlers give text followed by three buttons, the first wired to the first handler.
        /// Each button shows its given text. A handler receives the click from whichever generated item
        /// raised it, so it must work out the item from the sender. With no handlers, only the text
        /// is shown.
        /// </summary>
        private static DataTemplate CreateButtonTemplate(string textPath, params (string content, RoutedEventHandler click)[] clicks)
        {
            // The row is a horizontal StackPanel, so the text and the buttons sit left to right in
            // the order they are appended.
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding(textPath));
            panel.AppendChild(text);
            foreach (var (content, click) in clicks)
            {
                var button = new FrameworkElementFactory(typeof(Button));
                button.SetValue(ContentControl.ContentProperty, content);
                // The handler is attached to each generated Button's Click. The sender is that
                // Button, and its DataContext is the row's item.
                button.AddHandler(Button.ClickEvent, click);
                panel.AppendChild(button);
            }
            return new DataTemplate { VisualTree = panel };
        }

        /// <summary>
        /// Builds the success-history row: a Border 38 high holding a HistoryRowGrid, with the new
        /// file name and the details, open location and open file buttons on top and the details
        /// below. ButtonShowItemDetails_OnClick walks Button > panel > grid > Border, and the open
        /// buttons read the saved URL from their Tag.
        /// </summary>
        private static DataTemplate CreateSuccessRowTemplate(RoutedEventHandler details, RoutedEventHandler openLocation, RoutedEventHandler openFile)
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            var name = new FrameworkElementFactory(typeof(TextBlock));
            name.SetBinding(TextBlock.TextProperty, new Binding("SavedAsFileNameOrErrorMessage"));
            panel.AppendChild(name);
            foreach (var (content, click) in new[] { ("Show details", details), ("Open location", openLocation), ("Open file", openFile) })
            {
                var button = new FrameworkElementFactory(typeof(Button));
                button.SetValue(ContentControl.ContentProperty, content);
                // Every button, details included, gets the row's SavedToUrl as its Tag. The
                // visibility test below compares delegates by target and method, so if one handler
                // were passed both as details and as an open handler, that button would also skip
                // the ShowButton binding. No converter is given, so ShowButton has to supply a
                // Visibility.
                button.SetBinding(FrameworkElement.TagProperty, new Binding("SavedToUrl"));
                // A row with nothing saved has no file to open.
                if (click != details) button.SetBinding(UIElement.VisibilityProperty, new Binding("ShowButton"));
                button.AddHandler(Button.ClickEvent, click);
                panel.AppendChild(button);
            }

            // The five bindings fill {0} to {4} in the order their paths are added: original file
            // name, saved URL, saved date, matched field and matched value. An item with
            // OriginalFileName a.pdf, MatchedField Name and MatchedOn X1 gives three lines: From
            // a.pdf, To with the URL, and On with the date followed by matched on Name: X1.
            var lines = new MultiBinding { StringFormat = "From {0}\nTo {1}\nOn {2}, matched on {3}: {4}" };
            foreach (var path in new[] { "OriginalFileName", "SavedToUrl", "SavedDate", "MatchedField", "MatchedOn" })
                lines.Bindings.Add(new Binding(path));
            var detailsText = new FrameworkElementFactory(typeof(TextBlock));
            // Grid.Row 1 puts the details in the HistoryRowGrid row that starts at 0 high. The
            // button panel has no Grid.Row, so it sits in row 0.
            detailsText.SetValue(Grid.RowProperty, 1);
            detailsText.SetBinding(TextBlock.TextProperty, lines);

            var grid = new FrameworkElementFactory(typeof(HistoryRowGrid));
            grid.AppendChild(panel);
            grid.AppendChild(detailsText);
            var border = new FrameworkElementFactory(typeof(Border));
            // The Border's height is fixed at 38, and row 0 is a star row, so it gets whatever the
            // details row leaves of those 38. If the details row is 70 and the height is
            // unchanged, row 0 gets nothing.
            border.SetValue(FrameworkElement.HeightProperty, 38.0);
            border.AppendChild(grid);
            return new DataTemplate { VisualTree = border };
        }

        /// <summary>
        /// A history row's grid: row 0 holds the file and its buttons, row 1 the details, 0 high
        /// until ButtonShowItemDetails_OnClick gives it 70.
        /// </summary>
        private sealed class HistoryRowGrid : Grid
        {
            public HistoryRowGrid()
            {
                RowDefinitions.Add(new RowDefinition());
                // A pixel height of 0 hides the details without collapsing them, so only a new
                // Height for this row brings them into view.
                RowDefinitions.Add(new RowDefinition { Height = new GridLength(0) });
            }
        }

        /// <summary>
        /// Lays the given elements left to right in a new horizontal StackPanel. Each element can
        /// be passed only once, since a WPF element can have only one parent.
        /// </summary>
        private static StackPanel Horizontal(params UIElement[] children)
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            AddChildren(panel, children);
            return panel;
        }

        /// <summary>
        /// Adds the children in the order given. For a StackPanel that is the on-screen order; a
        /// Grid with no rows or columns stacks every child in its single cell.
        /// </summary>
        private static void AddChildren(Panel panel, params UIElement[] children)
        {
            foreach (var child in children)
            {
                panel.Children.Add(child);
            }
        }

        /// <summary>
        /// Sets the attached Grid.Row before adding the element. Grid clamps an index beyond its
        /// rows to the last row, so a wrong index places the element in that row instead of
        /// failing; with three rows, index 5 lands in row 2.
        /// </summary>
        private static void AddToRow(Grid grid, int row, UIElement element)
        {
            Grid.SetRow(element, row);
            grid.Children.Add(element);
        }

        /// <summary>
        /// Works like AddToRow but for columns, with the same clamping to the last column.
        /// </summary>
        private static void AddToColumn(Grid grid, int column, UIElement element)
        {
            Grid.SetColumn(element, column);
            grid.Children.Add(element);
        }
    }
}
