using System;
using System.Net;
using System.Net.Security;

namespace RealPresenceContent.Utilities
{
    /// <summary>
    /// Makes the web requests of the app's REST calls.
    /// </summary>
    public static class HttpWebRequestUtil
    {
        /// <summary>
        /// A request to url. A room device is reached by its IP address and carries a self-signed certificate: for an
        /// address its certificate is taken as it is; a host name (the cloud) has its certificate checked as usual.
        /// </summary>
        public static HttpWebRequest Create(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            // HostNameType comes from the URL as written, so a host name that resolves to an IP
            // address still gets the usual certificate check.
            if (request.RequestUri.HostNameType == UriHostNameType.IPv4 || request.RequestUri.HostNameType == UriHostNameType.IPv6)
            {
                request.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
            }
            return request;
        }
    }
}
