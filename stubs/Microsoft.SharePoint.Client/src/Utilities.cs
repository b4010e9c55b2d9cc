// Stand-in for the SharePoint client library (CSOM): its Utilities namespace, as far as this
// project uses it. Written for this project; not the vendor's code.
using System;

namespace Microsoft.SharePoint.Client.Utilities
{
    public static class HttpUtility
    {
        // Turns %XX escapes back into characters
        public static string UrlKeyValueDecode(string keyOrValueToDecode) => Uri.UnescapeDataString(keyOrValueToDecode);
    }
}
