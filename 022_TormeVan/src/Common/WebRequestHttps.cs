/*
 * Decides whether a request came over HTTPS, either directly or as reported by an
 * X-Forwarded-Proto header. A null request counts as not HTTPS.
 */
using System;
using System.Web;

namespace TormeVan.Common
{
    public static class WebRequestHttps
    {
        public static bool IsHttpsRequest( HttpRequest request )
        {
            if( request == null )
            {
                return false;
            }

            if( request.IsSecureConnection )
            {
                return true;
            }

            string forwardedProto = request.Headers[ "X-Forwarded-Proto" ];
            // The whole header must equal "https", ignoring case. A list such as "https,http" does
            // not match.
            return !string.IsNullOrEmpty( forwardedProto )
                && forwardedProto.Equals( "https", StringComparison.OrdinalIgnoreCase );
        }
    }
}
