/*
 * Logs in to the service's web front end by walking its redirect chain by hand and collecting the
 * session cookies that the chain sets. The constructor builds one cookie-backed handler with
 * automatic redirects turned off. StartAuthentication drives four steps through that handler: open
 * the root page, follow to the login page, post the login form with the extracted req value, then
 * follow the returned links until none are left. Each next URL comes from a Location header when
 * one is present, otherwise from the response body through the two regex helpers. Authenticate
 * runs that sequence and hands back the shared cookie container.
 */
using Selrifen.ManagedAPI;
using AcronisCyberProtect.Api.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace AcronisCyberProtect.Api
{
    public class Authentication
    {
        /// <summary>
        /// Filled by the handler as responses set cookies. This same instance is what Authenticate
        /// returns, so callers see every cookie gathered across the redirect chain.
        /// </summary>
        private readonly CookieContainer _cookieContainer;
        /// <summary>
        /// Redirects are off so that each 302/303 reaches StartAuthentication, which reads the
        /// Location header and chooses the next request itself.
        /// </summary>
        private readonly HttpClientHandler _handler;
        private readonly RestApiCredential _apiCredential;

        public Authentication(RestApiCredential apiCredential)
        {
            _cookieContainer = new CookieContainer();
            _handler = new HttpClientHandler()
            {
                AllowAutoRedirect = false,
                UseCookies = true,
                CookieContainer = _cookieContainer,
            };

            _apiCredential = apiCredential;
        }

        /// <summary>
        /// Authenticate using acronis cyberprotect cloud platform
        /// </summary>
        public async Task<CookieContainer> Authenticate()
        {
            // Throws rather than returning the container, so a caller never receives cookies from
            // a login that stopped partway.
            if (!await StartAuthentication())
                throw new InvalidOperationException("Authentication failed");
            return _cookieContainer;
        }

        /// <summary>
        /// Extract the 'href' attribute value from a html anchor element
        /// </summary>
        /// <param name="htmlAnchor">The html anchor element</param>
        /// <returns>The href attribute's value</returns>
        private string ExtractHrefValue(string htmlAnchor)
        {
            if (string.IsNullOrEmpty(htmlAnchor))
                return "";

            // Captures everything between the double quotes after href=, allowing whitespace
            // around the equals sign. Single-quoted or unquoted values do not match.
            string pattern = "href\\s*=\\s*\"([^\"]*)\"";

            Logger.LogInfo("Extracting href attribute value from " + htmlAnchor + " using Regex pattern " + pattern);

            Match match = Regex.Match(htmlAnchor, pattern, RegexOptions.IgnoreCase);

            if (match.Success)
            {
                Logger.LogInfo($"Number of Match Groups found: {match.Groups.Count}");

                for (int i = 0; i < match.Groups.Count; i++)
                {
                    Logger.LogInfo($"Match Group #{i} found:{Environment.NewLine}{match.Groups[i]}");
                }

                // With one capturing group, Groups.Count is 2, so the last group is group 1, the
                // quoted value. Encoded ampersands are decoded: href="/a?x=1&amp;y=2" yields
                // /a?x=1&y=2.
                return match.Groups[match.Groups.Count - 1].Value.Replace("&amp;", "&");
            }

            Logger.LogError("Could not extract href attribute value");
            // An empty string means no link was found. The Step 4 loop treats that as the end of
            // the chain.
            return "";
        }

        /// <summary>
        /// Counts 200, 302 and 303 as success because, with automatic redirects off, the login
        /// chain answers mostly with redirects. Any other code, including 301 and 307, counts as
        /// failure.
        /// </summary>
        private bool IsSuccess(HttpResponseMessage response) =>
            response.StatusCode == HttpStatusCode.OK ||
            response.StatusCode == HttpStatusCode.Found ||
            response.StatusCode == HttpStatusCode.SeeOther;
        

        /// <summary>
        /// Logs and returns false at the first step that fails. Returns true once the post-login
        /// chain ends or the request limit in Step 4 is reached.
        /// </summary>
        private async Task<bool> StartAuthentication()
        {
            string result = "";
            string urlFound = "";

            int i = 0;

            int maxTimes = 10;

            // disposeHandler is false, so disposing this client leaves _handler and its cookie
            // container usable.
            using (var client = new HttpClient(_handler, false))
            {
                Logger.LogInfo($"Starting authentication process..");

                // Uses the IP-based form of the base URL; the relative URLs found in the steps
                // below resolve against it.
                client.BaseAddress = new Uri(_apiCredential.AcronisCyberProtectBaseIpUrl);

                Logger.LogInfo($"HttpClient base address: {client.BaseAddress}");

                // Step #1
                // Get the request for login
                Logger.LogInfo($"Step #1, sending GET request to URL {client.BaseAddress}");

                var urlReq = "/";

                using (HttpResponseMessage response = await client.GetAsync(urlReq))
                {
                    if (!IsSuccess(response))
                    {
                        AddCustomLogErrorWithHttpInformation(response, "Get client id url failed", result);
                        return false;
                    }
                    // A redirect gives the next URL directly. A 200 page carries it instead as the
                    // first href in its body.
                    if (response.Headers.Contains("Location"))
                    {
                        urlFound = response.Headers.GetValues("Location").FirstOrDefault();
                        Logger.LogInfo($"Step #1, Location Header Value:{Environment.NewLine}{urlFound}");
                    }
                    else
                    {
                        result = await response.Content.ReadAsStringAsync();
                        Logger.LogInfo($"Step #1, result string:{Environment.NewLine}{result}");
                        urlFound = ExtractHrefValue(result);
                    }
                }

                // Step #2
                // Continue the request for login

                Logger.LogInfo($"Step #2, sending GET request to URL {client.BaseAddress}{urlFound}");

                using (HttpResponseMessage response = await client.GetAsync(urlFound))
                {
                    if (!IsSuccess(response))
                    {
                        AddCustomLogErrorWithHttpInformation(response, "Get req parameter failed", result);
                        return false;
                    }
                    if (response.Headers.Contains("Location"))
                    {
                        urlReq = response.Headers.GetValues("Location").FirstOrDefault();
                        Logger.LogInfo($"Step #2, Location Header Value:{Environment.NewLine}{urlReq}");
                    }
                    else
                    {
                        result = await response.Content.ReadAsStringAsync();
                        Logger.LogInfo($"Step #2, result string:{Environment.NewLine}{result}");
                        // The body is searched for the local login link specifically, not the
                        // first href, because the form URL must carry the req value.
                        urlReq = ExtractLoginUrlFromContent(result);
                    }
                }
                // Example: /idp/authorize/local?req=abc123 splits into /idp/authorize/local and
                // abc123. Without ?req= there is only one component, and the login stops.
                var components = urlReq.Split(new string[] { "?req=" }, StringSplitOptions.None);
                if (components.Length < 2)
                {
                    Logger.LogError($"Failed to extract 'req' parameter from URL: {urlReq}");
                    return false;
                }

                // Step #3
                // Post user's credentials
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("req", components[1]),
                    new KeyValuePair<string, string>("login", _apiCredential.Login),
                    new KeyValuePair<string, string>("password", _apiCredential.Password)
                });

                Logger.LogInfo($"Step #3, sending POST request to URL {client.BaseAddress}{urlReq}");

                // Posts back to the same URL that carried req, sending req, login and password as
                // url-encoded form fields.
                using (HttpResponseMessage response = await client.PostAsync(urlReq, formContent))
                {
                    // The body is read before the status check so it can be logged and included in
                    // the error message.
                    result = await response.Content.ReadAsStringAsync();

                    Logger.LogInfo($"Step #3, result string:{Environment.NewLine}{result}");

                    // A successful login must redirect. A 200 response without a Location header
                    // also counts as failure.
                    if (!response.Headers.Contains("Location") || !IsSuccess(response))
                    {
                        AddCustomLogErrorWithHttpInformation(response, "Post login credentials failed", result);
                        return false;
                    }
                    else
                    {
                        urlFound = response.Headers.GetValues("Location").FirstOrDefault();
                        Logger.LogInfo($"Step #3, Location Header Value:{Environment.NewLine}{urlFound}");
                    }
                }

                // Step #4
                // Get for the url returned by the post response if required
                while (i++ < maxTimes)
                {
                    // i is incremented before the body runs, so tries are logged as 1 to 10 and at
                    // most 10 requests are made. If the limit is reached while a URL is still
                    // pending, the method still reports success.
                    Logger.LogInfo($"Step #4, try #{i} to send Get request to URL {client.BaseAddress}{urlFound}");

                    using (HttpResponseMessage response = await client.GetAsync(urlFound))
                    {
                        // A 404 is tolerated here: its Location or body is still inspected, and a
                        // page with no link ends the chain.
                        if (!IsSuccess(response) && response.StatusCode != HttpStatusCode.NotFound)
                        {
                            AddCustomLogErrorWithHttpInformation(response, "Get URL " + urlFound + " failed", result);
                            return false;
                        }
                        if (response.Headers.Contains("Location"))
                        {
                            urlFound = response.Headers.GetValues("Location").FirstOrDefault();
                            Logger.LogInfo($"Step #4, Location Header Value:{Environment.NewLine}{urlFound} ");
                        }
                        else
                        {
                            result = await response.Content.ReadAsStringAsync();
                            Logger.LogInfo($"Step #4, result string:{Environment.NewLine}{result}");
                            urlFound = ExtractHrefValue(result);
                        }

                        // An empty URL, from either a missing Location value or a body with no
                        // href, means the chain is complete.
                        if (string.IsNullOrEmpty(urlFound))
                            break;
                    }
                }

                Logger.LogInfo("Authentication was successful");

                return true;
            }
        }

        /// <summary>
        /// Add a custom log error with request and response information
        /// </summary>
        /// <param name="response">The http response message</param>
        /// <param name="errorMessage">The error message</param>
        /// <param name="responseContent">Content to be appended to the custom error message</param>
        private void AddCustomLogErrorWithHttpInformation(HttpResponseMessage response, string errorMessage, string responseContent = "")
        {
            Logger.LogError($"StatusCode: {response.StatusCode} Response content: {responseContent} Error: {errorMessage}");
        }

        /// <summary>
        /// Extract from html content the 'href' attribute of the '/idp/authorize/local?req=' anchor element
        /// </summary>
        /// <param name="content">Html content to extract from</param>
        /// <returns>The value of href attribute</returns>
        private string ExtractLoginUrlFromContent(string content)
        {
            // Matches the path and its req query up to, but not including, the next double quote.
            // The result is the raw href text, with any HTML-encoded characters left as they are.
            string pattern = "/idp/authorize/local\\?req=[^\"]+";

            Logger.LogInfo("Extracting Login Url from " + content + " using Regex pattern " + pattern);

            // Multiline and Singleline have no effect on this pattern, which has no anchors and no
            // dots.
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
            MatchCollection matches = regex.Matches(content);

            Logger.LogInfo($"Number of matches found: {matches.Count}");

            foreach (Match match in matches)
            {
                Logger.LogInfo("Match found:" + Environment.NewLine + match.Value);
                // Matches taken from a MatchCollection are always successful, so the first one
                // found is returned.
                if (match.Success)
                    return match.Value;
            }

            // No login link gives an empty string, which then fails the req split in
            // StartAuthentication.
            return "";
        }
    }
}
