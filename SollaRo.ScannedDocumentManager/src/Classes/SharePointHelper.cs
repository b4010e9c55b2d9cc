/*
 * Holds SharePointHelper and ThemeHelper, which reads a SharePoint site's theme shades and fonts;
 * each colour accessor returns its shade as a CSS "rgba(R, G, B, A)" string.
 */
using System;
using System.Collections;
using System.Net.Mail;

using Microsoft.SharePoint.Client;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Reflection;
using Microsoft.SharePoint.Client.Utilities;
using System.Windows.Forms;
using SollaRo.Licensing;
using System.Runtime.Remoting.Contexts;


using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media;

namespace SollaRo.ScannedDocumentManager.Classes
{
    public class SharePointHelper
    {
        public SharePointHelper()
        {

        }
    }

    /// <summary>
    /// Builds a snapshot of one web's theme at construction time. Later theme changes on the server
    /// are not seen unless a new instance is created from a client context.
    /// </summary>
    public class ThemeHelper
    {
        /// <summary>
        /// Maps each shade name from the constructor's list to the ClientResult&lt;string&gt;
        /// returned by GetThemeShadeByName. Keys use Hashtable's default comparer, so lookups are
        /// case-sensitive and must match the list's spelling exactly.
        /// </summary>
        public Hashtable ThemeCollection;
        /// <summary>
        /// Maps each font slot name, such as "large-heading", to the ClientResult&lt;string&gt;
        /// from GetThemeFontByName; the FontFamily_ accessors read it with hard-coded keys.
        /// </summary>
        public Hashtable ThemeFontCollection;

        /// <summary>
        /// Performs both round trips on the given context and blocks until they finish, so any
        /// server or authentication error from ExecuteQuery surfaces from this constructor and
        /// leaves no usable instance.
        /// </summary>
        public ThemeHelper(ClientContext activeClientContext)
        {
            this.ThemeCollection = new Hashtable();
            this.ThemeFontCollection = new Hashtable();
            // Every name here becomes a Hashtable key, and each colour accessor below reads the
            // key equal to its own method name, so adding a shade needs both an entry here and a
            // method with the identical name. A name listed twice would make Hashtable.Add throw.
            string colorthemeList = "BodyText,SubtleBodyText,StrongBodyText,DisabledText,SiteTitle,WebPartHeading,ErrorText,AccentText,SearchURL,Hyperlink,HyperlinkFollowed,HyperlinkActive,CommandLinks,CommandLinksSecondary,CommandLinksHover,CommandLinksPressed,CommandLinksDisabled,BackgroundOverlay,DisabledBackground,PageBackground,HeaderBackground,FooterBackground,SelectionBackground,HoverBackground,RowAccent,StrongLines,Lines,SubtleLines,DisabledLines,AccentLines,DialogBorder,Navigation,NavigationAccent,NavigationHover,NavigationPressed,NavigationHoverBackground,NavigationSelectedBackground,EmphasisText,EmphasisBackground,EmphasisHoverBackground,EmphasisBorder,EmphasisHoverBorder,SubtleEmphasisText,SubtleEmphasisCommandLinks,SubtleEmphasisBackground,TopBarText,TopBarBackground,TopBarHoverText,TopBarPressedText,HeaderText,HeaderSubtleText,HeaderDisableText,HeaderNavigationText,HeaderNavigationHoverText,HeaderNavigationPressedText,HeaderNavigationSelectedText,HeaderLines,HeaderStrongLines,HeaderAccentLines,HeaderSublteLines,HeaderDisabledLines,HeaderDisabledBackground,HeaderFlyoutBorder,HeaderSiteTitle,SuiteBarBackground,SuiteBarHoverBackground,SuiteBarText,SuiteBarDisabledText,ButtonText,ButtonDisabledText,ButtonBackground,ButtonHoverBackground,ButtonPressedBackground,ButtonDisabledBackground,ButtonBorder,ButtonHoverBorder,ButtonPressedBorder,ButtonDisabledBorder,ButtonGlyph,ButtonGlyphActive,ButtonGlyphDisabled,TileText,TileBackgroundOverlay,ContentAccent1,ContentAccent2,ContentAccent3,ContentAccent4,ContentAccent5,ContentAccent6";

            string[] delimiters = { "," };
            // With StringSplitOptions.None an empty segment, for example from a doubled comma,
            // would survive as an empty-string key and be sent to the server as a shade name.
            string[] colorThemes = colorthemeList.Split(delimiters, StringSplitOptions.None);

            // The variable holds the context's Web object; its Language property is read below to
            // choose the font set.
            var web = activeClientContext.Web;
            activeClientContext.Load(web);
            activeClientContext.Load(web.ThemeInfo);
            // First round trip: the web and its ThemeInfo must be loaded here because Language is
            // read in the font loop, and reading an unloaded property of a client object throws.
            activeClientContext.ExecuteQuery();


            // Each pass only queues a GetThemeShadeByName request and stores its still-empty
            // ClientResult; no value exists until the final ExecuteQuery. With 89 names this
            // queues 89 requests that travel in one batch.
            for (int i = 0; i < colorThemes.Length; i++)
            {
                string themeBackgroundImageUri = web.ThemeInfo.ThemeBackgroundImageUri;
                this.ThemeCollection.Add(colorThemes[i], web.ThemeInfo.GetThemeShadeByName(colorThemes[i]));
            }

            // Font slot keys use lower-case, hyphenated names, unlike the colour keys, and must
            // match the literals in the FontFamily_ accessors.
            string fontthemeList = "title,navigation,large-heading,heading,small-heading,large-body,body";
            string[] fontThemes = fontthemeList.Split(delimiters, StringSplitOptions.None);

            for (int i = 0; i < fontThemes.Length; i++)
            {
                // The web's Language, already loaded by the first round trip, is cast to int and
                // passed as the language identifier, so the font returned is the one the theme
                // defines for that language.
                this.ThemeFontCollection.Add(fontThemes[i], web.ThemeInfo.GetThemeFontByName(fontThemes[i], (int)web.Language));
            }

            // Second round trip: sends all queued shade and font requests together and fills every
            // stored ClientResult. Reading any Value before this call would give an unfilled
            // result, which is why the accessors only work once construction is done.
            activeClientContext.ExecuteQuery();

        }

        /// <summary>
        /// Empties and drops both tables. It is an ordinary public method, so nothing calls it
        /// automatically; afterwards every accessor dereferences a null table and throws, so call
        /// it only when the instance is no longer read.
        /// </summary>
        public void Dispose()
        {
            this.ThemeCollection.Clear();
            this.ThemeCollection = null;
            this.ThemeFontCollection.Clear();
            this.ThemeFontCollection = null;
        }


        /// <summary>
        /// Turns a stored shade into a CSS rgba string. themeName must be a key loaded by the
        /// constructor; for any other name Hashtable returns null and reading Value on it throws.
        /// </summary>
        public string GetRgbaThemeColorByName(string themeName)
        {
            // The cast matches what the constructor stored; the ClientResult's Value was filled by
            // the constructor's second ExecuteQuery.
            ClientResult<string> clientResult = (ClientResult<string>)this.ThemeCollection[themeName];

            // A null or empty shade yields an empty string, so callers must accept "" as a
            // possible colour.
            if (!string.IsNullOrEmpty(clientResult.Value))
            {
                // The server value is bare hex digits, so "#" is prepended for the WPF parser.
                // Example: "80FF0000" becomes "#80FF0000", read as alpha 0x80 with red 0xFF, and
                // returns "rgba(255, 0, 0, 0.5019608)".
                return ConvertRgbaHexColorToCssRgba("#" + clientResult.Value);
            }

            return "";
        }


        /// <summary>
        /// Parses a "#"-prefixed hex colour with the WPF ColorConverter and emits the CSS form
        /// "rgba(R, G, B, A)". R, G and B are the 0–255 byte channels, while A comes from ScA, the
        /// alpha scaled to 0–1, which is the range CSS rgba expects.
        /// </summary>
        public string ConvertRgbaHexColorToCssRgba(string themeColor)
        {
            object convertedColor = ColorConverter.ConvertFromString(themeColor);

            if (convertedColor != null)
            {
                Color color = (Color)convertedColor;
                // Example: "#336699" has no alpha digits, so alpha is 255 and ScA is 1, giving
                // "rgba(51, 102, 153, 1)"; "#80336699" gives ScA 128/255, printed as 0.5019608
                // with a "." whatever the culture, as CSS needs.
                return "rgba(" + color.R.ToString() + ", " + color.G.ToString() + ", " + color.B.ToString() + ", " + color.ScA.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
            }
            return "";

        }

        /// <summary>
        /// MethodBase.GetCurrentMethod().Name yields the running method's own name, here
        /// "BodyText", which is used as the table key; renaming any of these colour methods without
        /// renaming its list entry breaks that method's lookup.
        /// </summary>
        public string BodyText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }
        public string SubtleBodyText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string StrongBodyText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string DisabledText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string SiteTitle()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string WebPartHeading()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ErrorText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string AccentText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string SearchURL()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string Hyperlink()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string HyperlinkFollowed()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string HyperlinkActive()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string CommandLinks()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string CommandLinksSecondary()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string CommandLinksHover()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string CommandLinksPressed()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string CommandLinksDisabled()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string BackgroundOverlay()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string DisabledBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string PageBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string HeaderBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string FooterBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string SelectionBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string HoverBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string RowAccent()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string StrongLines()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string Lines()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string SubtleLines()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string DisabledLines()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string AccentLines()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string DialogBorder()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string Navigation()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string NavigationAccent()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string NavigationHover()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string NavigationPressed()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string NavigationHoverBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string NavigationSelectedBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string EmphasisText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string EmphasisBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string EmphasisHoverBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string EmphasisBorder()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string EmphasisHoverBorder()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string SubtleEmphasisText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string SubtleEmphasisCommandLinks()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// This and the four TopBar methods below are private and unused within the class, so
        /// outside callers get these shades by passing the name to GetRgbaThemeColorByName.
        /// </summary>
        private string SubtleEmphasisBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        private string TopBarText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        private string TopBarBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        private string TopBarHoverText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        private string TopBarPressedText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string HeaderText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string HeaderSubtleText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string HeaderDisableText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string HeaderNavigationText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string HeaderNavigationHoverText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string HeaderNavigationPressedText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string HeaderNavigationSelectedText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string HeaderLines()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string HeaderStrongLines()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string HeaderAccentLines()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// The method name must keep the exact spelling used in the constructor's list, because
        /// that spelling is the Hashtable key it looks up.
        /// </summary>
        public string HeaderSublteLines()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string HeaderDisabledLines()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string HeaderDisabledBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string HeaderFlyoutBorder()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string HeaderSiteTitle()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string SuiteBarBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string SuiteBarHoverBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string SuiteBarText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string SuiteBarDisabledText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ButtonText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ButtonDisabledText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ButtonBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ButtonHoverBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ButtonPressedBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ButtonDisabledBackground()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ButtonBorder()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ButtonHoverBorder()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ButtonPressedBorder()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ButtonDisabledBorder()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ButtonGlyph()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ButtonGlyphActive()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ButtonGlyphDisabled()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string TileText()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string TileBackgroundOverlay()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// The six ContentAccent methods follow the same self-named lookup, with keys
        /// ContentAccent1 to ContentAccent6 from the list.
        /// </summary>
        public string ContentAccent1()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ContentAccent2()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ContentAccent3()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ContentAccent4()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ContentAccent5()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }

        public string ContentAccent6()
        {
            return GetRgbaThemeColorByName(MethodBase.GetCurrentMethod().Name);
        }


        /// <summary>
        /// Font accessors use literal keys instead of their method names, because the slot names
        /// contain hyphens and lower-case letters that cannot be method names. The raw Value is
        /// returned without a null check, so callers receive whatever the server supplied for the
        /// web's language.
        /// </summary>
        public string FontFamily_Title()
        {
            ClientResult<string> clientResult = (ClientResult<string>)this.ThemeFontCollection["title"];
            return clientResult.Value;

        }

        public string FontFamily_Navigation()
        {
            ClientResult<string> clientResult = (ClientResult<string>)this.ThemeFontCollection["navigation"];
            return clientResult.Value;

        }

        public string FontFamily_LargeHeading()
        {
            ClientResult<string> clientResult = (ClientResult<string>)this.ThemeFontCollection["large-heading"];
            return clientResult.Value;

        }

        public string FontFamily_Heading()
        {
            ClientResult<string> clientResult = (ClientResult<string>)this.ThemeFontCollection["heading"];
            return clientResult.Value;

        }

        public string FontFamily_SmallHeading()
        {
            ClientResult<string> clientResult = (ClientResult<string>)this.ThemeFontCollection["small-heading"];
            return clientResult.Value;

        }

        public string FontFamily_LargeBody()
        {
            ClientResult<string> clientResult = (ClientResult<string>)this.ThemeFontCollection["large-body"];
            return clientResult.Value;

        }

        /// <summary>
        /// Reads the "body" slot, queued with the same language identifier as the other font slots.
        /// </summary>
        public string FontFamily_Body()
        {
            ClientResult<string> clientResult = (ClientResult<string>)this.ThemeFontCollection["body"];
            return clientResult.Value;

        }
    }
}
