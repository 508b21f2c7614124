using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace ObraTra.Util
{
    /// <summary>
    /// Binding and session header shared by the clients of the server's SOAP services.
    /// </summary>
    public static class ObraTraHelperClient
    {
        private const string HeaderName = "VPHeader";
        private const string HeaderNamespace = "http://tempuri.org/";
        private static readonly CookieContainer cookies = new CookieContainer();

        /// <summary>
        /// The page's cookies. In the browser every request of the page, web requests and SOAP
        /// calls alike, carried them, so the server kept one session; here every request and client
        /// shares this one container.
        /// </summary>
        public static CookieContainer Cookies
        {
            get { return cookies; }
        }

        /// <summary>
        /// A page served over https gets transport security. Cookies are kept, as the browser kept
        /// them for the page, so the server's session cookie goes back with each call.
        /// </summary>
        public static BasicHttpBinding GetBasicHttpBinding(string uriScheme)
        {
            BasicHttpBinding binding = new BasicHttpBinding(
                string.Equals(uriScheme, Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase)
                    ? BasicHttpSecurityMode.Transport
                    : BasicHttpSecurityMode.None);
            binding.AllowCookies = true;
            return binding;
        }

        /// <summary>
        /// The SOAP header that carries the session id; callers add it to the outgoing headers
        /// inside an OperationContextScope.
        /// </summary>
        public static MessageHeader GetHeader(string sessionId)
        {
            return MessageHeader.CreateHeader(HeaderName, HeaderNamespace, sessionId);
        }
    }
}
