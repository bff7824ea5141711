/*
 * Logs in to the server by walking a fixed chain of HTTP requests and returns the cookie container
 * that gathered the session cookies along the way. Authenticate runs StartAuthentication, which
 * uses the one handler and cookie container built in the constructor. Redirects are not followed
 * automatically, so each step reads the Location header itself, or scans the HTML body for an href
 * or a login URL when there is none. The order is: GET the root, GET the next URL, POST the req
 * value with the login and password, then follow at most ten more links until no next URL is
 * found.
 */
using AcronisCyberProtect.Api.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Selrifen.ManagedAPI;

namespace AcronisCyberProtect.Api
{
    public class AcronisCyberProtectAuthentication
    {
        /// <summary>
        /// Filled with every Set-Cookie from the steps below and handed to the caller of
        /// Authenticate.
        /// </summary>
        private readonly CookieContainer _cookieContainer;
        /// <summary>
        /// AllowAutoRedirect is false so that 302 and 303 responses come back here and their
        /// Location can be read and logged step by step.
        /// </summary>
        private readonly HttpClientHandler _handler;
        private readonly AcronisCyberProtectRestApiCredential _apiCredential;

        public AcronisCyberProtectAuthentication(AcronisCyberProtectRestApiCredential apiCredential)
        {
            _cookieContainer = new CookieContainer();
            _handler = new HttpClientHandler()
            {
                AllowAutoRedirect = false,
                UseCookies = true,
                CookieContainer = _cookieContainer
            };
            _apiCredential = apiCredential;
        }
        /// <summary>
        /// Throws AuthenticationException when StartAuthentication returns false; otherwise returns
        /// the shared container holding the cookies from all steps.
        /// </summary>
        public async Task<CookieContainer> Authenticate()
        {
            if (!await StartAuthentication())
            {
                throw new System.Security.Authentication.AuthenticationException("Authentication failed");
            }

            return _cookieContainer;
        }
        /// <summary>
        /// Returns the first double-quoted href value, matched case-insensitively, with &amp;amp;
        /// turned into &amp;. For example, &lt;a HREF = "/x?a=1&amp;amp;b=2"&gt; gives
        /// /x?a=1&amp;b=2. It returns "" for null or empty input and when nothing matches.
        /// </summary>
        private string ExtractHrefValue(string htmlAnchor)
        {
            if (String.IsNullOrEmpty(htmlAnchor))
            {
                return "";
            }

            const string pattern = "href\\s*=\\s*\"([^\"]*)\"";
            Logger.LogInfo($"Extracting href attribute value from {htmlAnchor} using Regex pattern {pattern}");

            Match match = Regex.Match(htmlAnchor, pattern, RegexOptions.IgnoreCase);

            if (match.Success)
            {
                Logger.LogInfo($"Number of Match Groups found: {match.Groups.Count}");

                for (int i = 0; i < match.Groups.Count; i++)
                {
                    Logger.LogInfo($"Match Group #{i} found:{Environment.NewLine}{match.Groups[i]}");
                }

                // The pattern has one capture, so Groups.Count is 2 and the last group is the
                // quoted value, not the whole match.
                return match.Groups[match.Groups.Count - 1].Value.Replace("&amp;", "&");
            }
            else
            {
                Logger.LogError($"Could not extract href attribute value");
                return "";
            }
        }
        /// <summary>
        /// Because redirects are not followed, 302 and 303 count as success alongside 200; any
        /// other code, 301 and 307 included, counts as failure.
        /// </summary>
        bool IsSuccess(HttpResponseMessage response)
        {
            return response.StatusCode == HttpStatusCode.OK ||
                response.StatusCode == HttpStatusCode.Found || response.StatusCode == HttpStatusCode.SeeOther;
        }
        async Task<bool> StartAuthentication()
        {
            // Holds the latest body read. Error logs pass it along, so a failure log may show the
            // body of an earlier step.
            string result = "";
            string nextUrl = "";
            string urlFound = "";
            int i = 0;
            const int maxTimes = 10;

            using (var client = new HttpClient(_handler))
            {
                //Get Authentication Cookie
                Logger.LogInfo("Starting authentication process..");
                // Relative Location values and extracted paths in the later steps resolve against
                // this IP-based base address.
                client.BaseAddress = new Uri(_apiCredential.AcronisCyberProtectBaseIpUrl);
                Logger.LogInfo($"HttpClient base address: {client.BaseAddress}");

                Logger.LogInfo($"Step #1, sending GET request to URL {client.BaseAddress}");
                using (var response = await client.GetAsync("/"))
                {
                    if (!IsSuccess(response))
                    {
                        AddCustomLogErrorWithHttpInformation(response, "Get client id url failed", result); return false;
                    }

                    if (response.Headers.Contains("Location"))
                    {
                        nextUrl = response.Headers.GetValues("Location").FirstOrDefault();

                        Logger.LogInfo($"Step #1, Location Header Value:{Environment.NewLine}{nextUrl}");
                    }
                    else
                    {
                        result = await response.Content.ReadAsStringAsync();

                        Logger.LogInfo($"Step #1, result string:{Environment.NewLine}{result}");
                        // If the body has no href, nextUrl becomes "" and step 2 requests the base
                        // address again.
                        nextUrl = ExtractHrefValue(result);
                    }
                }

                Logger.LogInfo($"Step #2, sending GET request to URL {client.BaseAddress}{nextUrl}");
                using (var response = await client.GetAsync(nextUrl))
                {
                    if (!IsSuccess(response))
                    {
                        AddCustomLogErrorWithHttpInformation(response, "Get req parameter failed", result); return false;
                    }

                    if (response.Headers.Contains("Location"))
                    {
                        nextUrl = response.Headers.GetValues("Location").FirstOrDefault();

                        Logger.LogInfo($"Step #2, Location Header Value:{Environment.NewLine}{nextUrl}");
                    }
                    else
                    {
                        result = await response.Content.ReadAsStringAsync();

                        Logger.LogInfo($"Step #2, result string:{Environment.NewLine}{result}");
                        // This fallback looks for the local authorize path carrying a req query
                        // value.
                        nextUrl = ExtractLoginUrlFromContent(result);
                    }
                }

                // nextUrl must contain "?req="; everything after its first occurrence is the req
                // value. Without it, index 1 is out of range and IndexOutOfRangeException is
                // thrown.
                string reqParameter = nextUrl.Split(new string[] { "?req=" }, StringSplitOptions.None)[1];
                var formContent = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    {"req",  reqParameter},
                    {"login", _apiCredential.Login },
                    {"password", _apiCredential.Password}
                });

                // loggedUrl equals the URL actually posted to and is used only in the log line.
                // For example, /idp/authorize/local?req=abc becomes
                // /idp/authorize/local?req=abc&login=user.
                string loggedUrl = nextUrl + "&login=" + _apiCredential.Login;
                nextUrl += "&login=" + _apiCredential.Login;
                using (var response = await client.PostAsync(nextUrl, formContent))
                {
                    Logger.LogInfo($"Step #3, sending POST request to URL {client.BaseAddress}{loggedUrl}");
                    result = await response.Content.ReadAsStringAsync();
                    Logger.LogInfo($"Step #3, result string:{Environment.NewLine}{result}");

                    // This step needs both a success status and a Location header, because the
                    // redirect target is the only way into step 4.
                    if (!response.Headers.Contains("Location") || !IsSuccess(response))
                    {
                        AddCustomLogErrorWithHttpInformation(response, "Post login credentials failed", result); return false;
                    }

                    urlFound = response.Headers.GetValues("Location").FirstOrDefault();
                    Logger.LogInfo($"Step #3, Location Header Value:{Environment.NewLine}{urlFound}");
                }

                // The post-increment runs the body at most maxTimes (10) times, so the log shows
                // tries 1 to 10.
                while (i++ < maxTimes)
                {
                    Logger.LogInfo($"Step #4, try #{i} to send Get request to URL {client.BaseAddress}{urlFound}");
                    using (var response = await client.GetAsync(urlFound))
                    {
                        // A 404 is tolerated here, and its Location or body href is still
                        // followed.
                        if (!IsSuccess(response) && response.StatusCode != HttpStatusCode.NotFound)
                        {
                            AddCustomLogErrorWithHttpInformation(response, $"Get URL {urlFound} failed", result); return false;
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

                        // An empty next URL ends the chain early; otherwise the loop stops after
                        // the tenth try without an error.
                        if (string.IsNullOrEmpty(urlFound))
                            break;
                    }
                }
            }

            // Every path that reaches this point returns true, whether the loop stopped on an
            // empty URL or on the try limit.
            var success = true;
            Logger.LogInfo("Authentication was successful");

            return success;
        }
        private void AddCustomLogErrorWithHttpInformation(HttpResponseMessage response, string errorMessage, string responseContent = "")
        {
            Logger.LogError($"StatusCode: {response.StatusCode} Response content: {responseContent} Error: {errorMessage}");
        }

        /// <summary>
        /// Returns the first match of the authorize path up to the next double quote, or "" when
        /// there is none. Unlike ExtractHrefValue, it leaves &amp;amp; as it is. The Multiline and
        /// Singleline options have no effect, because the pattern uses no ., ^ or $.
        /// </summary>
        private string ExtractLoginUrlFromContent(string content)
        {
            const string pattern = "/idp/authorize/local\\?req=[^\"]+";
            Logger.LogInfo($"Extracting Login Url from {content} using Regex pattern {pattern}");

            var regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
            var match = regex.Matches(content);

            Logger.LogInfo($"Number of matches found: {match.Count}");

            foreach (Match m in match)
            {
                Logger.LogInfo($"Match found:{Environment.NewLine}{m.Value}");
                // Items from Matches are always successful matches, so the first one is returned.
                if (m.Success)
                {
                    return m.Value;
                }
            }

            return "";
        }
    }
}
