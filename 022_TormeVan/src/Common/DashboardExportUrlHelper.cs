/*
 * For an authenticated request whose query carries a non-blank exportToken, computes an absolute
 * URL with that parameter removed and a fragment rebuilt from the remaining TargetView,
 * idDashboard, idEmailBloc and export values. TryGetRedirectToStripExportToken returns false and
 * leaves the URI null when the request or its URL is missing, the user is not authenticated, or no
 * token is present, so callers should redirect only on true.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Web;

namespace TormeVan.Common
{
    /// <summary>
    /// Builds a redirect URL that drops the export token from an authenticated request and keeps the legacy hash fragment.
    /// </summary>
    public static class DashboardExportUrlHelper
    {
        public static bool TryGetRedirectToStripExportToken( HttpRequest request, out string absoluteUri )
        {
            absoluteUri = null;
            if( request?.Url == null )
            {
                return false;
            }

            if( !request.IsAuthenticated )
            {
                return false;
            }

            if( string.IsNullOrWhiteSpace( request.QueryString[ "exportToken" ] ) )
            {
                return false;
            }

            // The query is parsed from the raw URL so that it can be edited. Remove drops every
            // exportToken value and leaves the other pairs in order.
            var qs = HttpUtility.ParseQueryString( request.Url.Query );
            qs.Remove( "exportToken" );

            var b = new UriBuilder( request.Url )
            {
                Query = qs.ToString(),
                Fragment = BuildLegacyHashFragment( qs )
            };

            absoluteUri = b.Uri.ToString();
            return true;
        }

        private static string BuildLegacyHashFragment( NameValueCollection qs )
        {
            string targetView = qs[ "TargetView" ];
            // Without TargetView there is no fragment. For example, TargetView=Home&idDashboard=7
            // yields "&&TargetView=Home&idDashboard=7", and UriBuilder puts a '#' in front of it.
            if( string.IsNullOrEmpty( targetView ) )
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            sb.Append( "&&TargetView=" ).Append( targetView );

            var idDash = qs[ "idDashboard" ];
            if( !string.IsNullOrEmpty( idDash ) )
            {
                sb.Append( "&idDashboard=" ).Append( idDash );
            }

            var idEmail = qs[ "idEmailBloc" ];
            if( !string.IsNullOrEmpty( idEmail ) )
            {
                sb.Append( "&idEmailBloc=" ).Append( idEmail );
            }

            var export = qs[ "export" ];
            if( !string.IsNullOrEmpty( export ) )
            {
                sb.Append( "&export=" ).Append( export );
            }

            return sb.ToString();
        }
    }
}
