// Stand-in for the SharePoint client library (CSOM): the web and the site collection, over the
// folder that stands in for the server (see StandInSite.cs). Written for this project from what its
// code calls; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.SharePoint.Client
{
    public class Web : ClientObject
    {
        private ListCollection _lists;
        private FolderCollection _folders;
        private User _currentUser;

        internal Web(ClientContext context) : base(context)
        {
        }

        public string Url => Context.Url.TrimEnd('/');
        public string ServerRelativeUrl => Context.StandIn.WebUrl;
        public PropertyValues AllProperties { get; } = new PropertyValues();
        public User CurrentUser => _currentUser ?? (_currentUser = new User(Context));
        public ListCollection Lists => _lists ?? (_lists = new ListCollection(Context));
        public FolderCollection Folders => _folders ?? (_folders = new FolderCollection(Context, ServerRelativeUrl));
        public ThemeInfo ThemeInfo => new ThemeInfo(Context);

        // The stand-in site speaks the language of this machine
        public uint Language => (uint)CultureInfo.CurrentCulture.LCID;

        public Folder GetFolderByServerRelativeUrl(string serverRelativeUrl) => new Folder(Context, serverRelativeUrl);

        public File GetFileByServerRelativeUrl(string serverRelativeUrl) => new File(Context, serverRelativeUrl);

        internal override void Refresh()
        {
            if (!Directory.Exists(Context.StandIn.Dir))
                throw new ServerException("No site at " + Url + " (stand-in folder " + Context.StandIn.Dir + ")");
        }
    }

    /// <summary>
    /// This stub's PropertyValues has no members, unlike the one in CSOM, which carries the web's
    /// property bag through FieldValues and an indexer.
    /// </summary>
    public class PropertyValues
    {
    }

    public class User : ClientObject
    {
        internal User(ClientContext context) : base(context)
        {
        }

        // The stand-in site belongs to whoever signs in to it
        public bool IsSiteAdmin => true;
    }

    // The stand-in site has no theme: every shade and font comes back empty
    public class ThemeInfo : ClientObject
    {
        internal ThemeInfo(ClientContext context) : base(context)
        {
        }

        public string ThemeBackgroundImageUri => "";

        public ClientResult<string> GetThemeShadeByName(string name) => Empty();

        public ClientResult<string> GetThemeFontByName(string name, int lcid) => Empty();

        private ClientResult<string> Empty()
        {
            var result = new ClientResult<string>();
            Context.Queue(() => result.Value = "");
            return result;
        }
    }

    public class Site : ClientObject
    {
        internal Site(ClientContext context) : base(context)
        {
            Features = new FeatureCollection(context);
        }

        public FeatureCollection Features { get; }
    }

    /// <summary>
    /// Only Site is defined in this stub, while CSOM's FeatureDefinitionScope also has None, Farm
    /// and Web.
    /// </summary>
    public enum FeatureDefinitionScope
    {
        Site
    }

    public class Feature : ClientObject
    {
        internal Feature(ClientContext context, Guid id) : base(context)
        {
            DefinitionId = id;
        }

        public Guid DefinitionId { get; }
    }

    // Activated features are kept in <site>/_site.xml as <Site><Feature Id="guid" /></Site>
    public class FeatureCollection : ClientObjectCollection<Feature>
    {
        internal FeatureCollection(ClientContext context) : base(context)
        {
        }

        private string SiteFile => Path.Combine(Context.StandIn.Dir, "_site.xml");

        internal override IEnumerable<Feature> Fetch()
        {
            Context.Web.Refresh();
            return System.IO.File.Exists(SiteFile)
                ? XDocument.Load(SiteFile).Root.Elements("Feature").Select(f => new Feature(Context, (Guid)f.Attribute("Id"))).ToList()
                : new List<Feature>();
        }

        /// <summary>
        /// The force and featdefScope arguments are ignored, and an id that is already listed is
        /// skipped without an error. In CSOM, a call with force false fails on a feature that is
        /// already active.
        /// </summary>
        public Feature Add(Guid featureId, bool force, FeatureDefinitionScope featdefScope)
        {
            Context.Queue(() =>
            {
                var site = System.IO.File.Exists(SiteFile) ? XDocument.Load(SiteFile) : new XDocument(new XElement("Site"));
                if (Fetch().All(f => f.DefinitionId != featureId)) site.Root.Add(new XElement("Feature", new XAttribute("Id", featureId)));
                site.Save(SiteFile);
            });
            return new Feature(Context, featureId);
        }
    }
}
