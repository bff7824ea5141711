/*
 * Turns the query string into fragment state and redirects to Default.aspx with that state after
 * "#&&". A ready-made state parameter, cleaned by NormalizeStatePayload, takes priority. Otherwise
 * BuildStatePayload assembles the state from a target view, the ticket, tab and idDashboard
 * values, and any other non-empty parameters. With neither, the NewDashboard view is used.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace TormeVan
{
    public partial class DeepLink : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string statePayload = BuildStatePayload();
            // Null means neither a usable state nor a target was supplied.
            if (String.IsNullOrWhiteSpace(statePayload))
            {
                RedirectWithoutThreadAbort("~/Default.aspx#&&TargetView=NewDashboard");
                // Without this return a second redirect would be issued, because the first one
                // does not stop execution.
                return;
            }

            RedirectWithoutThreadAbort("~/Default.aspx#&&" + statePayload);
        }

        private string BuildStatePayload()
        {
            string rawState = NormalizeStatePayload(Request.QueryString["state"]);
            if (!String.IsNullOrWhiteSpace(rawState))
            {
                return rawState;
            }

            string target = Request.QueryString["target"] ?? Request.QueryString["TargetView"];
            if (String.IsNullOrWhiteSpace(target))
            {
                return null;
            }

            // Example: ?target=Reports&tab=2&foo=bar yields TargetView=Reports&Tab=2&foo=bar, with
            // the known parts first in a fixed order and other keys after them.
            List<string> parts = new List<string>();
            parts.Add("TargetView=" + HttpUtility.UrlEncode(target));

            AppendKnownPart(parts, "ticket", "Ticket");
            AppendKnownPart(parts, "tab", "Tab");
            AppendKnownPart(parts, "idDashboard", "idDashboard");

            foreach (string key in Request.QueryString.AllKeys)
            {
                // Keys already consumed above are skipped regardless of case, so they are not
                // emitted twice. Null or blank keys are skipped too.
                if (String.IsNullOrWhiteSpace(key) ||
                    String.Equals(key, "state", StringComparison.OrdinalIgnoreCase) ||
                    String.Equals(key, "target", StringComparison.OrdinalIgnoreCase) ||
                    String.Equals(key, "TargetView", StringComparison.OrdinalIgnoreCase) ||
                    String.Equals(key, "ticket", StringComparison.OrdinalIgnoreCase) ||
                    String.Equals(key, "tab", StringComparison.OrdinalIgnoreCase) ||
                    String.Equals(key, "idDashboard", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                string value = Request.QueryString[key];
                if (String.IsNullOrWhiteSpace(value))
                {
                    continue;
                }

                parts.Add(HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(value));
            }

            return String.Join("&", parts.ToArray());
        }

        private void AppendKnownPart(List<string> parts, string queryKey, string outputKey)
        {
            // The lower-case query name is tried first and then the output name, and the output
            // name is the one that gets written.
            string value = Request.QueryString[queryKey] ?? Request.QueryString[outputKey];
            if (!String.IsNullOrWhiteSpace(value))
            {
                parts.Add(outputKey + "=" + HttpUtility.UrlEncode(value));
            }
        }

        private static string NormalizeStatePayload(string rawState)
        {
            if (String.IsNullOrWhiteSpace(rawState))
            {
                return null;
            }

            string state = rawState.Trim();
            if (state.StartsWith("#", StringComparison.Ordinal))
            {
                state = state.Substring(1);
            }
            if (state.StartsWith("&&", StringComparison.Ordinal))
            {
                state = state.Substring(2);
            }
            if (state.StartsWith("&", StringComparison.Ordinal))
            {
                state = state.Substring(1);
            }

            // At most one each of '#', '&&' and '&' is stripped in that order, so
            // '#&&TargetView=X' becomes 'TargetView=X'. A blank result or one over 2048 characters
            // gives null, and the caller then falls back to target.
            return String.IsNullOrWhiteSpace(state) || state.Length > 2048 ? null : state;
        }

        private void RedirectWithoutThreadAbort(string url)
        {
            // Passing false leaves the thread running instead of aborting it, and CompleteRequest
            // then skips the remaining pipeline events.
            Response.Redirect(url, false);
            Context.ApplicationInstance.CompleteRequest();
        }
    }
}
