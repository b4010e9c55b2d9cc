// A plain sign-in helper: the Office 365 claims sign-in (cookies from the online login service) is
// not rebuilt here. The SharePoint stand-in that this project builds against takes the credentials
// as given and needs no cookies, so the helper keeps nothing and hands out an empty cookie container.
using System.Net;
using Microsoft.SharePoint.Client;

namespace SollaRo.SharePoint.Api.SharePointAuth
{
    public class MsOnlineClaimsHelper
    {
        public MsOnlineClaimsHelper(string url, string username, string password)
        {
        }

        public CookieContainer CookieContainer { get; } = new CookieContainer();

        public void ClientContext_ExecutingWebRequest(object sender, WebRequestEventArgs e)
        {
        }
    }
}
