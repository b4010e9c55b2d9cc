/*
 * Main WPF window that applies a skin (logo, window icon, primary colour) chosen from saved
 * settings or from the app's publisher, then runs a menu made of images. The MouseDown of every
 * menu, submenu and row image goes to Navigate, which picks an open or close handler by the
 * element's Name. Those handlers keep one boolean flag per panel, swap On/Off bitmaps or button
 * styles, and start storyboards looked up by resource key. Opening one main menu closes the other,
 * and opening a settings submenu or row closes its siblings. Help icons open a borderless tip
 * window that dims this window until the tip closes.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SollaRo.ScannedDocumentManager.Classes;
using SollaRo.ScannedDocumentManager.ControlsX;
using SollaRo.ScannedDocumentManager.Properties;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using Application = System.Windows.Application;
using TextBox = System.Windows.Controls.TextBox;
using Image = System.Windows.Controls.Image;
using Label = System.Windows.Controls.Label;
using Color = System.Windows.Media.Color;
using Button = System.Windows.Controls.Button;
using ListView = System.Windows.Controls.ListView;
using Point = System.Windows.Point;
using CheckBox = System.Windows.Controls.CheckBox;
using Binding = System.Windows.Data.Binding;

namespace SollaRo.ScannedDocumentManager{
    /// <summary>
    /// MainWindowX
    /// </summary>
    public partial class MainWindowX : Window {

        /// <summary>
        /// Win32 call that marks the process as DPI-aware, so Windows does not bitmap-scale its
        /// windows; it has to run before any window is created to have any effect.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SetProcessDPIAware();

        /// <summary>
        /// Assigned only in MainWindowX_Loaded, when no skin is saved and the publisher matches one
        /// of the two known names; otherwise it stays null.
        /// </summary>
        private string HelpUrl { get; set; }

        /// <summary>
        /// Holds the last skin name that SetBaseSkinAndTheme recognised; an unrecognised name
        /// leaves the previous value.
        /// </summary>
        private string Skin { get; set; }

        /// <summary>
        /// Holds the second entry of the host's DNS address list as text, or the placeholder set in
        /// the constructor when that lookup fails.
        /// </summary>
        private string IpAddress { get; set; }


        //const
        private const int WORD_WIDTH = 328;
        private const int WORD_WIDTHSHORT = 270;
        private const int WORD_WIDTHLONG = 420;
        private const int CLIENTREFRESH_ROWHEIGHTSMALL = 110;
        private const int CLIENTMATCH_ROWHEIGHTSMALL = 140;
        private const int CLIENTMATCH_ROWHEIGHT = 220;
        private const int GRIDHEIGHT = 510;

        // Saving / getting SharePoint config's

        private const string SETTINGSLIST = "SollaRo Common App Settings";
        private const string MPP_FOLDERCONFIG = "ModernPractice_FolderConfig";
        private const string TEMPLATEMAN_WFMKEYTITLE = "TemplateMan_WorkflowMaxAccountKey";
        private const string OP_SERVICELOCATION = "ModernPractice_ServiceLocation";
        private const string OP_ALLOWAMPERSANDS = "OP_AllowAmpersands";
        private const string SKIN = "Skin";
        private const string POPULATECLIENTMETA = "PopulateClientMetadataField";
        private const string POPULATEGROUPMETA = "PopulateGroupMetadataField";
        private const string USECUSTOMCLIENTMETA = "UseCustomClientMetadataField";
        private const string USECUSTOMGROUPMETA = "UseCustomGroupMetadataField";
        private const string REFRESHLISTFREQUENCY = "RefreshListFrequency";
        private const string DONOTSHOWMETADATA = "DoNotShowMetadataColumns";

        //base skin

        private System.Drawing.Icon _formIcon;

        //menu animation

        private readonly System.Windows.Media.Imaging.BitmapImage _menuHomeOn;
        /// <summary>
        /// On/Off bitmap pairs for the menu images: the "On" image is shown while its panel is open
        /// and the "Off" (white) image while it is closed, so each open or close method swaps the
        /// matching pair.
        /// </summary>
        private readonly System.Windows.Media.Imaging.BitmapImage _menuHomeOff;
        private readonly System.Windows.Media.Imaging.BitmapImage _menuRefreshFilesOn;
        private readonly System.Windows.Media.Imaging.BitmapImage _menuRefreshFilesOff;
        private readonly System.Windows.Media.Imaging.BitmapImage _menuRefreshOn;
        private readonly System.Windows.Media.Imaging.BitmapImage _menuRefreshOff;
        private readonly System.Windows.Media.Imaging.BitmapImage _menuSettingsOn;
        private readonly System.Windows.Media.Imaging.BitmapImage _menuSettingsOff;
        private readonly System.Windows.Media.Imaging.BitmapImage _menuConfigOn;
        private readonly System.Windows.Media.Imaging.BitmapImage _menuConfigOff;
        private readonly System.Windows.Media.Imaging.BitmapImage _submenuSettingsProcessingOn;
        private readonly System.Windows.Media.Imaging.BitmapImage _submenuSettingsProcessingOff;
        private readonly System.Windows.Media.Imaging.BitmapImage _submenuSettingsClientMatchOn;
        private readonly System.Windows.Media.Imaging.BitmapImage _submenuSettingsClientMatchOff;
        private readonly System.Windows.Media.Imaging.BitmapImage _submenuSettingsFileRenameOn;
        private readonly System.Windows.Media.Imaging.BitmapImage _submenuSettingsFileRenameOff;
        private readonly System.Windows.Media.Imaging.BitmapImage _submenuSettingsStandardFileRenameRulesOn;
        private readonly System.Windows.Media.Imaging.BitmapImage _submenuSettingsStandardFileRenameRulesOff;
        private readonly System.Windows.Media.Imaging.BitmapImage _submenuSettingsCustomFileRenameRulesOn;
        private readonly System.Windows.Media.Imaging.BitmapImage _submenuSettingsCustomFileRenameRulesOff;
        private readonly System.Windows.Media.Imaging.BitmapImage _submenuSettingsAppendOrPrependWordsRulesOn;
        private readonly System.Windows.Media.Imaging.BitmapImage _submenuSettingsAppendOrPrependWordsRulesOff;
        /// <summary>
        /// Open/closed flags for the main menus and settings submenus. The toggle handlers read
        /// them to decide between open and close, so any method that shows or hides a panel must
        /// keep its flag in step.
        /// </summary>
        private bool _isMenuHomeOpen;
        private bool _isMenuRefreshOpen;
        private bool _isMenuRefreshFilesOpen;
        private bool _isMenuSettingsOpen;
        private bool _isMenuConfigOpen;
        private bool _isSubmenuSettingsProcessingOpen;
        private bool _isSubmenuSettingsClientMatchOpen;
        private bool _isSubmenuSettingsFileRenameOpen;

        //global click events
        private bool _isScanProcessingModeRowOpen;
        /// <summary>
        /// Row flags for the settings accordions. There are three groups: common settings,
        /// processing mode and metadata; the four client-matching rows; and the three renaming-rule
        /// rows. Opening a row first closes the other rows in its group, so the click handlers keep
        /// at most one row per group open.
        /// </summary>
        private bool _isCommonAppSettingsRowOpen;        
        private bool _isGlobalMetadataRowOpen;
        private bool _isClientMatchingFieldsRowOpen;
        private bool _isWordEquivalentsRowOpen;
        private bool _isExcludeClientsRowOpen;
        private bool _isClientListSettingsRowOpen;
        private bool _isStandardRenamingRulesRowOpen;
        private bool _isCustomRenamingRulesRowOpen;
        private bool _isAppendPrependWordsRulesRowOpen;
        /// <summary>
        /// Shared settings instance. ClearAppSettings writes to it and persists it with Save, and
        /// MainWindowX_Loaded reads its Skin.
        /// </summary>
        private readonly SettingsF AppSettingsF = SettingsF.Default;

        //Local variables
        private readonly FancyToggleX _toggleProcessingMode;
        private readonly FancyToggleX _toggleApplyMetadata;

        private bool customSaveTargetIsActive;
        /// <summary>
        /// Only the most recently opened tip window; ShowToolTip overwrites it each time.
        /// </summary>
        private WtfTipX _wtfTipLive;

        /// <summary>
        /// Sets up the window before it is shown: culture, host address, click and tooltip wiring,
        /// and the menu bitmaps. Skin and settings work waits for Loaded.
        /// </summary>
        public MainWindowX() {
            InitializeComponent();
            // WPF formats bound values with en-US unless Language is set, so this makes dates and
            // numbers in bindings follow the user's current culture.
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);

            try
            {
                // Reads the second address in the host's list. Any exception is caught and turned
                // into the placeholder: a DNS failure, or an IndexOutOfRangeException when the
                // host has fewer than two addresses.
                IpAddress = Dns.GetHostEntry(Dns.GetHostName()).AddressList[1].ToString();
            }
            catch (Exception)
            {
                IpAddress = "No IP Address";
            }
            //click events
            MenuHome.MouseDown += Navigate;
            // Each element passes itself as sender, and Navigate switches on its Name. A new menu
            // or row image therefore needs both a subscription here and a matching case in
            // Navigate; without the case, a click does nothing.
            MenuRefreshAll.MouseDown += Navigate;
            MenuRefreshFiles.MouseDown += Navigate;
            MenuSettings.MouseDown += Navigate;
            MenuConfig.MouseDown += Navigate;
            MenuHelp.MouseDown += Navigate;
            SubmenuSettingsProcessing.MouseDown += Navigate;
            SubmenuSettingsClientMatching.MouseDown += Navigate;
            SubmenuSettingsFileRenaming.MouseDown += Navigate;
            ButtonCommonAppSettings.MouseDown += Navigate;
            ButtonGlobalMetadata.MouseDown += Navigate;
            ButtonScanProcessingMode.MouseDown += Navigate;
            ButtonClientMatchingFields.MouseDown += Navigate;
            ButtonWordEquivalents.MouseDown += Navigate;
            ButtonExcludeClients.MouseDown += Navigate;
            ButtonClientListSettings.MouseDown += Navigate;
            ButtonCustomFileRenamingRules.MouseDown += Navigate;
            ButtonAppendOrPrependWordRules.MouseDown += Navigate;
            ButtonStandardFileRenamingRules.MouseDown += Navigate;

            //Images

            _menuHomeOn = new BitmapImage(new Uri("ImagesX/menu-home.png", UriKind.Relative));
            // The bitmaps load once here, because the fields are readonly, and are then reused as
            // Source values. Each Uri is relative, so it resolves against the application's base
            // location.
            _menuHomeOff = new BitmapImage(new Uri("ImagesX/menu-home-white.png", UriKind.Relative));
            _menuRefreshFilesOn = new BitmapImage(new Uri("ImagesX/menu-refreshfiles.png", UriKind.Relative));
            _menuRefreshFilesOff = new BitmapImage(new Uri("ImagesX/menu-refreshfiles-white.png", UriKind.Relative));
            _menuRefreshOn = new BitmapImage(new Uri("ImagesX/menu-refresh.png", UriKind.Relative));
            _menuRefreshOff = new BitmapImage(new Uri("ImagesX/menu-refresh-white.png", UriKind.Relative));
            _menuSettingsOn = new BitmapImage(new Uri("ImagesX/menu-settings.png", UriKind.Relative));
            _menuSettingsOff = new BitmapImage(new Uri("ImagesX/menu-settings-white.png", UriKind.Relative));
            _menuConfigOn = new BitmapImage(new Uri("ImagesX/menu-config.png", UriKind.Relative));
            _menuConfigOff = new BitmapImage(new Uri("ImagesX/menu-config-white.png", UriKind.Relative));
            _submenuSettingsProcessingOn = new BitmapImage(new Uri("ImagesX/submenu-settings-processing.png", UriKind.Relative));
            _submenuSettingsProcessingOff = new BitmapImage(new Uri("ImagesX/submenu-settings-processing-white.png", UriKind.Relative));
            _submenuSettingsClientMatchOn = new BitmapImage(new Uri("ImagesX/submenu-settings-clientmatch.png", UriKind.Relative));
            _submenuSettingsClientMatchOff = new BitmapImage(new Uri("ImagesX/submenu-settings-clientmatch-white.png", UriKind.Relative));
            _submenuSettingsFileRenameOn = new BitmapImage(new Uri("ImagesX/submenu-settings-filerename.png", UriKind.Relative));
            _submenuSettingsFileRenameOff = new BitmapImage(new Uri("ImagesX/submenu-settings-filerename-white.png", UriKind.Relative));


            //event for tooltips
            ToolTipClientMatchFields.MouseDown += ShowToolTip;
            // Every help icon shares ShowToolTip, which places the tip window from the clicked
            // icon's position and passes the icon itself to WtfTipX.
            ToolTipDocCenterUrl.MouseDown += ShowToolTip;
            ToolTipProcessingMode.MouseDown += ShowToolTip;
            ToolTipScansFolder.MouseDown += ShowToolTip;
            ToolTipSharepointFolderConfig.MouseDown += ShowToolTip;
            ToolTipAllowAmpersands.MouseDown += ShowToolTip;            
            ToolTipSharePointMetadata.MouseDown += ShowToolTip;
            ToolTipPopulateClientMetadata.MouseDown += ShowToolTip;
            ToolTipPopulateGroupMetadata.MouseDown += ShowToolTip;
            ToolTipUseSharePointLists.MouseDown += ShowToolTip;
            ToolTipUserName.MouseDown += ShowToolTip;
           

            // The handler attached here is empty, so moving the window has no effect.
            LocationChanged += MainWindowX_LocationChanged;

            // Skin selection and settings loading run in Loaded, after InitializeComponent has
            // built the named elements and the window's resources can be found.
            Loaded += MainWindowX_Loaded;
        }

        #region Global Methods  

        #region Window Events

        private void MainWindowX_LocationChanged(object sender, EventArgs e)
        {
        }

        private void MainWindowX_Loaded(object sender, RoutedEventArgs e)
        {
            // IsOldWindowsVersion compares the OS major version with 10. For example, a reported
            // major version of 6 gives the longer title.
            this.Title = IsOldWindowsVersion() ? "Scans for Windows 7" : "Scans";

            // The tooltip shows only the major OS version number, while the label text comes from
            // the "Version" application property.
            LabelVersion.ToolTip = "OS version: " + Environment.OSVersion.Version.Major.ToString();
            LabelVersion.Text = Application.Current.Properties["Version"].ToString();

            // The publisher string for the "AppName" application property decides the default skin
            // below, and it is also shown as the logo tooltip.
            var publisher = LocalUtilsF.GetPublisher(Application.Current.Properties["AppName"].ToString());
            ImageLogo.ToolTip = publisher;


            //skin things
            //OnePractice & MELRILIX only Skin and base icon
            if (string.IsNullOrEmpty(AppSettingsF.Skin))
            {
                // Only reached when no skin is saved. Each of the two known publishers gets a skin
                // and help URL, and the second also gets its own window icon; any other publisher
                // leaves the skin, logo and HelpUrl unset.
                if (publisher == "SollaRo")
                {
                    SetBaseSkinAndTheme("OnePractice");
                    HelpUrl = "https://www.vendor.example/onepractice-scans-userguide";
                }
                else if (publisher == "Solritia Dalnovik")
                {
                    SetBaseSkinAndTheme("MELRILIX");
                    HelpUrl = "https://software.vendor.example/partnerhelp";
                    // Builds the window icon from a pack URI inside the assembly named by the
                    // "AppName" property. BeginInit/EndInit are needed because UriSource can only
                    // be set between them.
                    var iconSource = new BitmapImage();
                    iconSource.BeginInit();
                    iconSource.UriSource = new Uri("pack://application:,,,/" + Application.Current.Properties["AppName"] + ";component/Images/ScannerIconMELRILIX.ico");
                    iconSource.EndInit();

                    Icon = iconSource;
                    Icon = new BitmapImage(new Uri("Images/ScannerIconMELRILIX.ico", UriKind.Relative));
                }
            }
            else
            {
                // A saved skin takes priority over the publisher default. HelpUrl is not assigned
                // on this path.
                SetBaseSkinAndTheme(AppSettingsF.Skin);
            }

            //close panels = ready to load settings
            CloseAllPanels();

            //Load saved settings from default save location
            LoadDefaultSettings();
        }

        #endregion

        #region Sub-Menu Animations

        /// <summary>
        /// Central MouseDown router. Anything other than an Image is ignored. The Name picks the
        /// handler, and names with no case, such as the refresh, help and home images, fall through
        /// without any action.
        /// </summary>
        private void Navigate(object sender, MouseButtonEventArgs e)
        {
            var clickedImage = sender as Image;
            if (clickedImage == null) return;
            switch (clickedImage.Name)
            {
                case "MenuHome":                    
                    break;
                case "MenuSettings":
                    MenuSettingsClicked();
                    break;
                case "MenuConfig":
                    MenuConfigClicked();
                    break;
                case "SubmenuSettingsProcessing":
                    SubmenuSettingsProcessingClicked();
                    break;
                case "SubmenuSettingsClientMatching":
                    SubmenuSettingsClientMatchingClicked();
                    break;
                case "SubmenuSettingsFileRenaming":
                    SubmenuSettingsFileRenamingClicked();
                    break;
                case "ButtonScanProcessingMode":
                    ButtonScanProcessingModeClicked();
                    break;
                case "ButtonCommonAppSettings":
                    ButtonCommonAppSettingsClicked();
                    break;
                case "ButtonGlobalMetadata":
                    ButtonGlobalMetadataClicked();
                    break;
                case "ButtonClientMatchingFields":
                    ButtonClientMatchingFieldsClicked();
                    break;
                case "ButtonWordEquivalents":
                    ButtonWordEquivalentsClicked();
                    break;
                case "ButtonExcludeClients":
                    ButtonExcludeClientsClicked();
                    break;
                case "ButtonClientListSettings":
                    ButtonClientListSettingsClicked();
                    break;
                case "ButtonStandardFileRenamingRules":
                    ButtonStandardFileRenamingRulesClicked();
                    break;
                case "ButtonCustomFileRenamingRules":
                    ButtonCustomFileRenamingRulesClicked();
                    break;
                case "ButtonAppendOrPrependWordRules":
                    ButtonAppendOrPrependWordRulesClicked();
                    break;
            }
        }

        /// <summary>
        /// Closes, without animation, each main menu whose flag is true. Callers pass false for
        /// their own menu, so that menu's open flag survives and the caller can still toggle it.
        /// Only the settings and config arguments lead to any action in this method.
        /// </summary>
        private void CloseAllMainMenus(bool home, bool refreshall, bool refreshfiles, bool settings, bool config) {
            
            if (settings)
            {
                CloseSettings(false);
                // Retracts the submenu strip as well, so no settings submenu column stays visible
                // once another main menu opens.
                CloseAllSettingsSubPanels();
            }

            if (config)
            {                
                CloseConfig(false);
            }
        }

        /// <summary>
        /// Closes config first, then toggles settings. On opening, the settings grid fades in with
        /// the processing submenu selected by default, and the submenu strip expands.
        /// </summary>
        private void MenuSettingsClicked() {
            
            CloseAllMainMenus(true, true, true, false, true);

            if (_isMenuSettingsOpen) {
                CloseSettings(true);
            }
            else {
                OpenSettings();
                OpenSubmenuSettings();
            }
        }

        private void OpenSettings()
        {
            
            // Every settings sub-panel is reset to hidden and transparent before
            // OpenSettingsProcessing shows the default one, so a sub-panel left open earlier
            // cannot stay visible behind it.
            CloseAllSubMenusSettings(true, true, true);
            _isMenuSettingsOpen = true;
            MenuSettings.Source = _menuSettingsOn;
            GridSettings.Visibility = Visibility.Visible;
            OpenSettingsProcessing();
            if (TryFindResource("FadeInSettings") is Storyboard fadeIn) {
                fadeIn.Begin();
            }
        }

        /// <summary>
        /// Clears all three submenu flags as well as the menu flag, so the next open starts from
        /// the processing submenu rather than a stale selection. animate picks the fade-out or an
        /// instant hide.
        /// </summary>
        private void CloseSettings(bool animate) {
            _isSubmenuSettingsProcessingOpen = false;
            _isSubmenuSettingsClientMatchOpen = false;
            _isSubmenuSettingsFileRenameOpen = false;
            _isMenuSettingsOpen = false;

            MenuSettings.Source = _menuSettingsOff;
            CloseSubmenuSettings(animate);
            // With animation the fade-out storyboard does the hiding; without it, GridSettings
            // is hidden at once.
            if (animate) {
                if (TryFindResource("FadeOutSettings") is Storyboard fadeOut) {
                    fadeOut.Begin();
                }
            }
            else {
                GridSettings.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Closes settings instantly, including its submenu strip, and then toggles the config
        /// panel with a fade.
        /// </summary>
        private void MenuConfigClicked() {

            CloseAllMainMenus(true, true, true, true, false);

            if (_isMenuConfigOpen)
            {
                CloseConfig(true);
            }
            else {
                OpenConfig();
            }
        }

        private void OpenConfig()
        {           
            // Settings sub-panels are hidden here too, in case any were left visible when settings
            // was closed.
            CloseAllSubMenusSettings(true, true, true);
            _isMenuConfigOpen = true;
            MenuConfig.Source = _menuConfigOn;
            GridConfig.Visibility = Visibility.Visible;
            if (TryFindResource("FadeInConfig") is Storyboard fadeIn) {
                fadeIn.Begin();
            }
        }

        /// <summary>
        /// On the instant path, Opacity is set to 0 as well as hiding the grid, so the panel is
        /// transparent when it is next made visible and faded in.
        /// </summary>
        private void CloseConfig(bool animate) {
            _isMenuConfigOpen = false;
            MenuConfig.Source = _menuConfigOff;
            if (animate) {
                if (TryFindResource("FadeOutConfig") is Storyboard fadeOut) {
                    fadeOut.Begin();
                }
            }
            else {
                GridConfig.Opacity = 0;
                GridConfig.Visibility = Visibility.Hidden;
            }
        }

        #endregion

        #region Settings

        #region Click Events

        /// <summary>
        /// Always uses the animated retract of the submenu strip.
        /// </summary>
        private void CloseAllSettingsSubPanels() {
            CloseSubmenuSettings(true);
        }

        #endregion

        #region Sub-Menus

        /// <summary>
        /// Each true argument hides that settings sub-panel at once, with no animation: flag
        /// cleared, Off image set, opacity 0, hidden. The submenu click handlers pass false for the
        /// clicked panel, so its flag still decides whether that click opens or closes it.
        /// </summary>
        private void CloseAllSubMenusSettings(bool processing, bool clientmatch, bool filerename)
        {
            if (processing) {
                _isSubmenuSettingsProcessingOpen = false;
                SubmenuSettingsProcessing.Source = _submenuSettingsProcessingOff;
                GridSettingsProcessing.Opacity = 0;
                GridSettingsProcessing.Visibility = Visibility.Hidden;
            }
            if (clientmatch) {
                _isSubmenuSettingsClientMatchOpen = false;
                SubmenuSettingsClientMatching.Source = _submenuSettingsClientMatchOff;
                GridSettingsClientMatching.Opacity = 0;
                GridSettingsClientMatching.Visibility = Visibility.Hidden;
            }
            if (filerename) {
                _isSubmenuSettingsFileRenameOpen = false;
                SubmenuSettingsFileRenaming.Source = _submenuSettingsFileRenameOff;
                GridSettingsFileRenaming.Opacity = 0;
                GridSettingsFileRenaming.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Shows the settings submenu strip and hides the config one, so only one strip is visible.
        /// The column is set to 70 before the expand storyboard runs.
        /// </summary>
        private void OpenSubmenuSettings()
        {
            GridSubmenuSettings.Visibility = Visibility.Visible;
            GridSubmenuConfig.Visibility = Visibility.Hidden;
            ColumnMenu2.Width = new GridLength(70);

            if (TryFindResource("ExpandWidthMenuSubsettings") is Storyboard expandWidth) {
                expandWidth.Begin();
            }
        }

        /// <summary>
        /// The processing sub-panel is hidden in both branches. With animate the retract storyboard
        /// narrows the column; without it the column width drops to 0 at once.
        /// </summary>
        private void CloseSubmenuSettings(bool animate)
        {
            GridSettingsProcessing.Opacity = 0;
            GridSettingsProcessing.Visibility = Visibility.Hidden; 
            
            if (animate) {
                if (TryFindResource("RetractWidthMenuSubsettings") is Storyboard retractWidth) {
                    retractWidth.Begin();
                }
            }
            else {
                ColumnMenu2.Width = new GridLength(0);
            }
        }

        /// <summary>
        /// Hides the other two sub-panels at once, then toggles processing based on its flag.
        /// </summary>
        private void SubmenuSettingsProcessingClicked()
        {
            CloseAllSubMenusSettings(false, true, true);

            if (_isSubmenuSettingsProcessingOpen) {
                CloseSettingsProcessing();
            }
            else {
                OpenSettingsProcessing();
            }
        }

        private void OpenSettingsProcessing()
        {
            _isSubmenuSettingsProcessingOpen = true;
            SubmenuSettingsProcessing.Source = _submenuSettingsProcessingOn;
            GridSettingsProcessing.Visibility = Visibility.Visible;            

            // Removing the handler before adding it keeps exactly one subscription on the shared
            // storyboard resource, however often this runs. Without the removal, each open would
            // add another Completed handler.
            if (TryFindResource("FadeInSettingsProcessing") is Storyboard fadeIn) {
                fadeIn.Completed -= FadeInSettingsProcessingAnimation_Completed;
                fadeIn.Completed += FadeInSettingsProcessingAnimation_Completed;
                fadeIn.Begin();
            }
        }

        private void CloseSettingsProcessing()
        {
            _isSubmenuSettingsProcessingOpen = false;
            SubmenuSettingsProcessing.Source = _submenuSettingsProcessingOff;
            // The same remove-then-add step as the fade-in keeps a single Completed subscription
            // on the fade-out storyboard.
            if (TryFindResource("FadeOutSettingsProcessing") is Storyboard fadeOut) {
                fadeOut.Completed -= FadeOutSettingsProcessingAnimation_Completed;
                fadeOut.Completed += FadeOutSettingsProcessingAnimation_Completed;
                fadeOut.Begin();
            }
        }

        private void FadeOutSettingsProcessingAnimation_Completed(object sender, EventArgs e) {
        }

        private void FadeInSettingsProcessingAnimation_Completed(object sender, EventArgs e) {
        }

        /// <summary>
        /// Same toggle as the processing submenu: the other sub-panels close instantly, then this
        /// one fades in or out depending on its flag.
        /// </summary>
        private void SubmenuSettingsClientMatchingClicked()
        {
            CloseAllSubMenusSettings(true, false, true);

            if (_isSubmenuSettingsClientMatchOpen) {
                CloseSettingsClientMatching();
            }
            else
            {
                OpenSettingsClientMatching();                
            }
        }

        private void OpenSettingsClientMatching()
        {
            _isSubmenuSettingsClientMatchOpen = true;
            SubmenuSettingsClientMatching.Source = _submenuSettingsClientMatchOn;
            GridSettingsClientMatching.Visibility = Visibility.Visible;
            if (TryFindResource("FadeInSettingsClientMatching") is Storyboard fadeIn) {
                fadeIn.Begin();
            }
        }

        private void CloseSettingsClientMatching()
        {
            _isSubmenuSettingsClientMatchOpen = false;
            SubmenuSettingsClientMatching.Source = _submenuSettingsClientMatchOff;
            if (TryFindResource("FadeOutSettingsClientMatching") is Storyboard fadeOut) {
                fadeOut.Begin();
            }
        }

        /// <summary>
        /// Same toggle pattern for the renaming submenu, which closes the processing and
        /// client-matching sub-panels first.
        /// </summary>
        private void SubmenuSettingsFileRenamingClicked()
        {
            CloseAllSubMenusSettings(true, true, false);

            if (_isSubmenuSettingsFileRenameOpen) {
                CloseSettingsFileRenaming();
            }
            else
            {
                OpenSettingsFileRenaming();                
            }
        }

        private void OpenSettingsFileRenaming()
        {
            _isSubmenuSettingsFileRenameOpen = true;
            SubmenuSettingsFileRenaming.Source = _submenuSettingsFileRenameOn;
            GridSettingsFileRenaming.Visibility = Visibility.Visible;
            if (TryFindResource("FadeInSettingsFileRenaming") is Storyboard fadeIn) {
                fadeIn.Begin();
            }
        }

        private void CloseSettingsFileRenaming()
        {
            _isSubmenuSettingsFileRenameOpen = false;
            SubmenuSettingsFileRenaming.Source = _submenuSettingsFileRenameOff;
            if (TryFindResource("FadeOutSettingsFileRenaming") is Storyboard fadeOut) {
                fadeOut.Begin();
            }
        }

        /// <summary>
        /// Opening this row closes its two siblings, scan processing mode and global metadata, so
        /// only one row of the group is expanded. The button then switches to the close style from
        /// application resources.
        /// </summary>
        private void ButtonCommonAppSettingsClicked()
        {
            if (_isCommonAppSettingsRowOpen)
            {
                //close clicked    
                CloseCommonAppSettings();
            }
            else
            {
                CloseScanProcessingMode();
                CloseGlobalMetadata();
                _isCommonAppSettingsRowOpen = true;
                ButtonCommonAppSettings.Style = Application.Current.Resources["CloseButtonStyleX"] as Style;

                // If the key is missing, TryFindResource returns null and ?.Begin skips the
                // animation, but the flag and style still change. A resource of another type would
                // make this cast throw.
                var openCommonSettings = (Storyboard)TryFindResource("OpenCommonAppSettingsRow");

                openCommonSettings?.Begin();
            }
        }

        private void CloseCommonAppSettings()
        {
            // The early return keeps the close storyboard from replaying on an already closed row,
            // because sibling handlers call this without checking its state.
            if (!_isCommonAppSettingsRowOpen) return;

            {
                //close clicked                
                _isCommonAppSettingsRowOpen = false;
                ButtonCommonAppSettings.Style = Application.Current.Resources["OpenButtonStyleX"] as Style;

                var closeCommonSettings = (Storyboard)TryFindResource("CloseCommonAppSettingsRow");

                closeCommonSettings?.Begin();
            }
        }        

        /// <summary>
        /// Same accordion toggle: opening closes global metadata and common settings first.
        /// </summary>
        private void ButtonScanProcessingModeClicked()
        {
            if (_isScanProcessingModeRowOpen) {
                //close clicked    
                CloseScanProcessingMode();


            }
            else {
                CloseGlobalMetadata();
                CloseCommonAppSettings();
                _isScanProcessingModeRowOpen = true;
                ButtonScanProcessingMode.Style = Application.Current.Resources["CloseButtonStyleX"] as Style;

                var openScanProcessingMode = (Storyboard)TryFindResource("OpenScanProcessingModeRow");

                openScanProcessingMode?.Begin();
            }
        }

        private void CloseScanProcessingMode() {
            // Guard lets sibling handlers call this safely when the row is already closed.
            if (!_isScanProcessingModeRowOpen) return;

            {
                //close clicked                
                _isScanProcessingModeRowOpen = false;
                ButtonScanProcessingMode.Style = Application.Current.Resources["OpenButtonStyleX"] as Style;

                var closeScanProcessingMode = (Storyboard)TryFindResource("CloseScanProcessingModeRow");

                closeScanProcessingMode?.Begin();
            }
        }



        /// <summary>
        /// Same accordion toggle: opening closes scan processing mode and common settings first.
        /// </summary>
        private void ButtonGlobalMetadataClicked()
        {
            if (_isGlobalMetadataRowOpen)
            {
                //close clicked    
                CloseGlobalMetadata();


            }
            else
            {
                CloseScanProcessingMode();
                CloseCommonAppSettings();
                _isGlobalMetadataRowOpen = true;
                ButtonGlobalMetadata.Style = Application.Current.Resources["CloseButtonStyleX"] as Style;

                var openGlobalMetadata = (Storyboard)TryFindResource("OpenGlobalMetadataRow");

                openGlobalMetadata?.Begin();
            }
        }

        private void CloseGlobalMetadata()
        {
            // Guard against closing a row that is not open, for the same reason as the other row
            // close methods.
            if (!_isGlobalMetadataRowOpen) return;

            {
                //close clicked                
                _isGlobalMetadataRowOpen = false;
                ButtonGlobalMetadata.Style = Application.Current.Resources["OpenButtonStyleX"] as Style;

                var closeGlobalMetadataTable = (Storyboard)TryFindResource("CloseGlobalMetadataRow");

                closeGlobalMetadataTable?.Begin();
            }
        }

        /// <summary>
        /// First row of the client-matching group. Opening it closes the other three rows: client
        /// list settings, word equivalents and exclude clients.
        /// </summary>
        private void ButtonClientMatchingFieldsClicked()
        {
            if (_isClientMatchingFieldsRowOpen)
            {
                //close clicked    
                CloseClientMatchingFields();


            }
            else
            {
                CloseClientListSettings();
                CloseWordEquivalents();
                CloseExcludeClients();
                _isClientMatchingFieldsRowOpen = true;
                ButtonClientMatchingFields.Style = Application.Current.Resources["CloseButtonStyleX"] as Style;

                var openClientMatchingFields = (Storyboard)TryFindResource("OpenClientMatchingFieldsRow");

                openClientMatchingFields?.Begin();
            }
        }

        private void CloseClientMatchingFields()
        {
            // Returns early when already closed, so sibling handlers can call it without replaying
            // the close animation.
            if (!_isClientMatchingFieldsRowOpen) return;

            {
                //close clicked                
                _isClientMatchingFieldsRowOpen = false;
                ButtonClientMatchingFields.Style = Application.Current.Resources["OpenButtonStyleX"] as Style;

                var closeClientMatchingFields = (Storyboard)TryFindResource("CloseClientMatchingFieldsRow");

                closeClientMatchingFields?.Begin();
            }
        }

        /// <summary>
        /// Opening closes client matching fields, client list settings and exclude clients.
        /// </summary>
        private void ButtonWordEquivalentsClicked()
        {
            if (_isWordEquivalentsRowOpen)
            {
                //close clicked    
                CloseWordEquivalents();


            }
            else
            {
                CloseClientMatchingFields();
                CloseClientListSettings();
                CloseExcludeClients();
                _isWordEquivalentsRowOpen = true;
                ButtonWordEquivalents.Style = Application.Current.Resources["CloseButtonStyleX"] as Style;

                var openWordEquivalents = (Storyboard)TryFindResource("OpenWordEquivalentsRow");

                openWordEquivalents?.Begin();
            }
        }

        private void CloseWordEquivalents()
        {
            if (!_isWordEquivalentsRowOpen) return;

            {
                //close clicked                
                _isWordEquivalentsRowOpen = false;
                ButtonWordEquivalents.Style = Application.Current.Resources["OpenButtonStyleX"] as Style;

                var closeWordEquivalentsTable = (Storyboard)TryFindResource("CloseWordEquivalentsRow");

                closeWordEquivalentsTable?.Begin();
            }
        }

        /// <summary>
        /// Opening closes the other three client-matching rows before expanding this one.
        /// </summary>
        private void ButtonExcludeClientsClicked()
        {
            if (_isExcludeClientsRowOpen)
            {
                //close clicked    
                CloseExcludeClients();


            }
            else
            {
                CloseClientMatchingFields();
                CloseWordEquivalents();
                CloseClientListSettings();
                _isExcludeClientsRowOpen = true;
                ButtonExcludeClients.Style = Application.Current.Resources["CloseButtonStyleX"] as Style;

                var openExcludeClients = (Storyboard)TryFindResource("OpenExcludeClientsRow");

                openExcludeClients?.Begin();
            }
        }

        private void CloseExcludeClients()
        {
            if (!_isExcludeClientsRowOpen) return;

            {
                //close clicked                
                _isExcludeClientsRowOpen = false;
                ButtonExcludeClients.Style = Application.Current.Resources["OpenButtonStyleX"] as Style;

                var closeExcludeClients = (Storyboard)TryFindResource("CloseExcludeClientsRow");

                closeExcludeClients?.Begin();
            }
        }

        /// <summary>
        /// Opening closes client matching fields, word equivalents and exclude clients.
        /// </summary>
        private void ButtonClientListSettingsClicked()
        {
            if (_isClientListSettingsRowOpen)
            {
                //close clicked    
                CloseClientListSettings();


            }
            else
            {
                CloseClientMatchingFields();
                CloseWordEquivalents();
                CloseExcludeClients();
                _isClientListSettingsRowOpen = true;
                ButtonClientListSettings.Style = Application.Current.Resources["CloseButtonStyleX"] as Style;

                var openClientListSettings = (Storyboard)TryFindResource("OpenClientListSettingsRow");

                openClientListSettings?.Begin();
            }
        }

        private void CloseClientListSettings()
        {
            if (!_isClientListSettingsRowOpen) return;

            {
                //close clicked                
                _isClientListSettingsRowOpen = false;
                ButtonClientListSettings.Style = Application.Current.Resources["OpenButtonStyleX"] as Style;

                var closeClientListSettings = (Storyboard)TryFindResource("CloseClientListSettingsRow");

                closeClientListSettings?.Begin();
            }
        }

        /// <summary>
        /// First row of the renaming-rules group. Opening it closes the custom and append/prepend
        /// rows.
        /// </summary>
        private void ButtonStandardFileRenamingRulesClicked()
        {
            if (_isStandardRenamingRulesRowOpen)
            {
                //close clicked    
                CloseStandardRenamingRules();


            }
            else
            {
                CloseCustomRenamingRules();
                CloseAppendOrPrependWordRules();
                _isStandardRenamingRulesRowOpen = true;
                ButtonStandardFileRenamingRules.Style = Application.Current.Resources["CloseButtonStyleX"] as Style;

                var openStandardFileRenamingRules = (Storyboard)TryFindResource("OpenStandardFileRenamingRulesRow");

                openStandardFileRenamingRules?.Begin();
            }
        }

        private void CloseStandardRenamingRules()
        {
            if (!_isStandardRenamingRulesRowOpen) return;

            {
                //close clicked                
                _isStandardRenamingRulesRowOpen = false;
                ButtonStandardFileRenamingRules.Style = Application.Current.Resources["OpenButtonStyleX"] as Style;

                var closeStandardFileRenamingRules = (Storyboard)TryFindResource("CloseStandardFileRenamingRulesRow");

                closeStandardFileRenamingRules?.Begin();
            }
        }

        /// <summary>
        /// Opening closes the standard and append/prepend rows.
        /// </summary>
        private void ButtonCustomFileRenamingRulesClicked()
        {
            if (_isCustomRenamingRulesRowOpen)
            {
                //close clicked    
                CloseCustomRenamingRules();


            }
            else
            {
                CloseStandardRenamingRules();
                CloseAppendOrPrependWordRules();
                _isCustomRenamingRulesRowOpen = true;
                ButtonCustomFileRenamingRules.Style = Application.Current.Resources["CloseButtonStyleX"] as Style;

                var openCustomFileRenamingRules = (Storyboard)TryFindResource("OpenCustomFileRenamingRulesRow");

                openCustomFileRenamingRules?.Begin();
            }
        }

        private void CloseCustomRenamingRules()
        {
            if (!_isCustomRenamingRulesRowOpen) return;

            {
                //close clicked                
                _isCustomRenamingRulesRowOpen = false;
                ButtonCustomFileRenamingRules.Style = Application.Current.Resources["OpenButtonStyleX"] as Style;

                var closeCustomFileRenamingTable = (Storyboard)TryFindResource("CloseCustomFileRenamingRulesRow");

                closeCustomFileRenamingTable?.Begin();
            }
        }

        /// <summary>
        /// Opening closes the custom and standard rows. Its storyboard keys use
        /// "AppendOrPrependRulesRow", not the button's name.
        /// </summary>
        private void ButtonAppendOrPrependWordRulesClicked()
        {
            if (_isAppendPrependWordsRulesRowOpen)
            {
                //close clicked    
                CloseAppendOrPrependWordRules();


            }
            else
            {
                CloseCustomRenamingRules();
                CloseStandardRenamingRules();
                _isAppendPrependWordsRulesRowOpen = true;
                ButtonAppendOrPrependWordRules.Style = Application.Current.Resources["CloseButtonStyleX"] as Style;

                var openAppendWordToFileNameTable = (Storyboard)TryFindResource("OpenAppendOrPrependRulesRow");

                openAppendWordToFileNameTable?.Begin();
            }
        }

        private void CloseAppendOrPrependWordRules()
        {
            if (!_isAppendPrependWordsRulesRowOpen) return;

            {
                //close clicked                
                _isAppendPrependWordsRulesRowOpen = false;
                ButtonAppendOrPrependWordRules.Style = Application.Current.Resources["OpenButtonStyleX"] as Style;

                var closeAppendWordToFileNameTable = (Storyboard)TryFindResource("CloseAppendOrPrependRulesRow");

                closeAppendWordToFileNameTable?.Begin();
            }
        }
        #endregion

        #endregion

        #region Events

        #region Tool Tips

        /// <summary>
        /// Opens a tip window for the clicked help icon. The icon's top-left corner is mapped into
        /// LayoutRoot coordinates and passed to WtfTipX with the icon. This window is dimmed to
        /// half opacity until the tip's Closed handler restores it.
        /// </summary>
        private void ShowToolTip(object sender, MouseEventArgs e) {
            var toolTipIcon = sender as Image;
            var point = toolTipIcon.TransformToVisual(LayoutRoot).Transform(new Point(0, 0));

            Opacity = .5;

            _wtfTipLive = new WtfTipX(toolTipIcon, point) {
                Owner = this,
                ShowInTaskbar = false,
                Topmost = true
            };

            // WPF lets AllowsTransparency be set only before a window is shown, and only with
            // WindowStyle.None, so both are set ahead of Show.
            _wtfTipLive.WindowStyle = WindowStyle.None;
            _wtfTipLive.AllowsTransparency = true;

            _wtfTipLive.Closed += _wtfTipLive_Closed;

            // Clicking anywhere outside the tip deactivates it, which closes it and through Closed
            // brings the main window's opacity back.
            _wtfTipLive.Deactivated += (c, w) => {
                _wtfTipLive.Close();
            };
            // The fade runs from 0 to 1 over 0.35 seconds on the tip window's Opacity and is
            // started before Show, so the tip begins transparent.
            var showFade = new DoubleAnimation();
            showFade.From = 0;
            showFade.To = 1;
            showFade.Duration = new Duration(TimeSpan.FromSeconds(.35));
            _wtfTipLive.BeginAnimation(OpacityProperty, showFade);

            _wtfTipLive.Topmost = true;
            _wtfTipLive.Show();
        }

        /// <summary>
        /// Undoes the dimming from ShowToolTip. Effect is also cleared, so no visual effect stays
        /// on the main window after a tip.
        /// </summary>
        private void _wtfTipLive_Closed(object sender, EventArgs e) {
            Opacity = 1;
            Effect = null;
        }

        #endregion


        #region Settings Children

        /// <summary>
        /// Resets the stored settings to defaults and persists them. Flags are stored as the
        /// strings "False", the refresh frequency as "0" and the manual document count as "6". The
        /// skin is chosen from the publisher, so only the second known publisher gets the other
        /// skin and every other publisher gets the first.
        /// </summary>
        private void ClearAppSettings()
        {
            AppSettingsF.AllowAmpersands = null;
            AppSettingsF.ClientsExcludedFromProcess = "";
            AppSettingsF.ClientListRefreshFrequency = "0";
            AppSettingsF.ClientsList = "";
            AppSettingsF.CustomFieldsList = "";
            AppSettingsF.CustomMatchFields = "";
            AppSettingsF.MppFolderConfig = "";
            AppSettingsF.PopulateClientMetadataField = "False";
            AppSettingsF.PopulateGroupMetadataField = "False";
            AppSettingsF.SharePointConfigurationIsValid = "False";
            AppSettingsF.UseCustomClientMetadataField = "False";
            AppSettingsF.UseCustomGroupMetadataField = "False";
            AppSettingsF.ManualProcessDocCount = "6";
            var publisher = LocalUtilsF.GetPublisher(Application.Current.Properties["AppName"].ToString());
            if (publisher == "Solritia Dalnovik")
            {
                AppSettingsF.Skin = "MELRILIX";
            }
            else
            {
                AppSettingsF.Skin = "OnePractice";
            }
            // Without Save the resets live only in memory and the previous values return on the
            // next start.
            AppSettingsF.Save();
        }



        #endregion

        #endregion

        #region Methods

        private void LoadDefaultSettings()
        {           
        }

        /// <summary>
        /// Example: Windows 10 and 11 report major 10, so this returns false; Windows 7 and 8
        /// report 6, so it returns true.
        /// </summary>
        public bool IsOldWindowsVersion() {
            return Environment.OSVersion.Version.Major < 10;
        }

        private void CloseAllPanels() {
            //close settings
            CloseAllSettingsPanels();
        }

        private void CloseAllSettingsPanels() {
        }
                       
        #endregion

        #region Skins

        /// <summary>
        /// Maps a skin name to a logo pack URI inside the "AppName" assembly, a form icon and a
        /// primary colour. Only the three listed names set these; null and any other name leave
        /// baseSkin null and keep Skin and _formIcon as they were.
        /// </summary>
        private void SetBaseSkinAndTheme(string skin)
        {
            Uri baseSkin = null;
            switch (skin)
            {
                case "OnePractice":
                    baseSkin = new Uri("pack://application:,,,/" + Application.Current.Properties["AppName"] + ";component/ImagesX/H1Q.png");
                    Skin = skin;
                    _formIcon = Properties.Resources.ScannerIconDark;
                    SetThemeColours(ColorConverter.ConvertFromString("#FF33a3dc"));           
                    break;                              
                case "ConnectedPractice":
                    baseSkin = new Uri("pack://application:,,,/" + Application.Current.Properties["AppName"] + ";component/ImagesX/asilogo.png");
                    Skin = skin;                    
                    _formIcon = Properties.Resources.ScannerIconDark;
                    SetThemeColours(ColorConverter.ConvertFromString("#FF33a3dc"));
                    break;                
                case "MELRILIX":
                    baseSkin = new Uri("pack://application:,,,/" + Application.Current.Properties["AppName"] + ";component/ImagesX/wklogo.png");
                    Skin = skin;                    
                    // Only this skin also replaces the WPF window icon; the other two change
                    // _formIcon alone.
                    Icon = new BitmapImage(new Uri("Images/ScannerIconMELRILIX.ico", UriKind.Relative));
                    _formIcon = Properties.Resources.ScannerIconMELRILIX;
                    SetThemeColours(ColorConverter.ConvertFromString("#FF7ac143"));                    
                    break;                                
                case null:
                    break;
            }

            // The logo bitmap is always rebuilt from baseSkin and the logo is made visible,
            // whichever case matched.
            var iconSource = new BitmapImage();
            iconSource.BeginInit();
            iconSource.UriSource = baseSkin;
            iconSource.EndInit();
            ImageLogo.Source = iconSource;
            ImageLogo.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Makes the primary brush resource use themeColor. When called off the UI thread it
        /// re-queues itself through the dispatcher and returns, so the resource is only replaced on
        /// the thread that owns the window.
        /// </summary>
        private async void SetThemeColours(object themeColor) {
            if (!LabelSharePointFolderConfig.Dispatcher.CheckAccess()) {
                // BeginInvoke returns an awaitable DispatcherOperation. The delegate calls this
                // same method again on the UI thread, where the access check passes.
                await Dispatcher.BeginInvoke(new SetThemeColoursCallback(SetThemeColours), themeColor);
                return;
            }         

            //primary

            var myBrush = (SolidColorBrush)TryFindResource("PrimaryColorX");

            // The colour is swapped only when "PrimaryColorX" already resolves from this window;
            // otherwise nothing changes.
            if (myBrush != null) {
                // ColorConverter.ConvertFromString returns a boxed Color, which is unboxed here.
                // For example, "#FF33a3dc" gives A=255, R=51, G=163, B=220.
                var color = (Color)themeColor;

                var themeBrush = new SolidColorBrush(color);

                //associate new color with the theme color name, therefore to all it's children
                Application.Current.Resources["PrimaryColorX"] = themeBrush;
            }
        }


        /// <summary>
        /// Matches SetThemeColours' signature, so the method can be passed to
        /// Dispatcher.BeginInvoke to re-run on the UI thread.
        /// </summary>
        public delegate void SetThemeColoursCallback(object themeColor);

        #endregion

        #endregion
    }
}
