// Stand-in for the SharePoint client library (CSOM): its Utilities and WebParts namespaces, as far
// as this project uses them. Written for this project; not the vendor's code.
using System;

namespace Microsoft.SharePoint.Client.Utilities
{
    public static class HttpUtility
    {
        // Turns %XX escapes back into characters
        public static string UrlKeyValueDecode(string keyOrValueToDecode) => Uri.UnescapeDataString(keyOrValueToDecode);
    }
}

namespace Microsoft.SharePoint.Client.WebParts
{
    // Nothing of this namespace is used; the program only imports it
    internal static class NamespaceMarker
    {
    }
}
