/*
 * Talks to the Rubrik REST API through the RestApi base class. Authenticate picks one scheme from
 * the credentials, sets the shared AuthenticationHeaderValue and, for session-based schemes,
 * _tokenExpiresOn. IsAuthenticated reads that expiry to report whether the header is still usable.
 * EventGetAsync turns its optional arguments into query parameters and issues a GET.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Models;
using Newtonsoft.Json;
using System.Net.Http;
using System.Globalization;
using System.Net.Http.Headers;

namespace Selrifen.Rubrik.Api
{
    /// <summary>
    /// Class RubrikApiClientV2.
    /// </summary>
    public class RubrikApiClientV2 : RestApi

    {
   

        #region authentication IJob

        public RubrikApiClientV2(RestApiProperties apiCredentials) : base(apiCredentials)
        {
        }

        public override bool Authenticate()
        {
            // Playback and capture modes succeed at once, without contacting a server or setting a
            // header.
            if (_apiCredentials?.IsPlayback() == true || _apiCredentials?.IsCapture() == true)
            {
                return true;
            }

            // The branches are tested in order: RSC service account, bearer session, API token,
            // then basic auth. The first match wins.
            if (_apiCredentials.ISRSCServiceAccount())
            {
                var authRequest = _apiCredentials.GetPostRequestForRSC();
                var tokenEndpoint = _apiCredentials.GetTokenEndPointForRSC();
                var jsonEmptyRequest = ExecutePostBasicAuthorization<BearerTokenRSC>(tokenEndpoint, authRequest, null, null);
                if (jsonEmptyRequest == null)
                {
                    return false; 
                }
                // The token counts as expired two minutes before the server's expiration, so a
                // 10:00 expiration makes IsAuthenticated fail from 09:58 on.
                _tokenExpiresOn = jsonEmptyRequest.Session.Expiration.AddMinutes(-2);
                AuthenticationHeaderValue = new AuthenticationHeaderValue("Bearer", jsonEmptyRequest.Session.Token);
                return true;
            }
            else if (_apiCredentials.IsBearerToken())
            {
                var jsonEmptyRequest = ExecutePostBasicAuthorization<SessionSummary>("/session/", null, _apiCredentials.Username, _apiCredentials.Password);
                if (jsonEmptyRequest == null)
                {
                    return false;
                }
                // No lifetime is read from this response. The session token is treated as valid
                // for 300 seconds (five minutes) from now.
                _tokenExpiresOn = DateTime.UtcNow.AddSeconds(300);
                AuthenticationHeaderValue = new AuthenticationHeaderValue("Bearer", jsonEmptyRequest.Token);
                return true;
            }
            else if (_apiCredentials.IsAPIToken())
            {
                // The configured API token is used as-is and no expiry is tracked for it.
                AuthenticationHeaderValue = new AuthenticationHeaderValue("Bearer", _apiCredentials.ApiToken);
                return true;
            }
            else if (_apiCredentials.IsBasicAuth())
            {
                // The header value is the base64 of the UTF-8 text "username:password", so "a" and
                // "b" give "YTpi".
                AuthenticationHeaderValue =
                    new AuthenticationHeaderValue("Basic",
                        Convert.ToBase64String(
                            System.Text.Encoding.UTF8.GetBytes(_apiCredentials.Username + ":" + _apiCredentials.Password)));
                return true;
            }
            else
            {
                // The error is only logged, and the method then falls through to return false.
                Logger.LogDomError("No valid authentication method found");
            }

            return false;
        }

        public override bool IsAuthenticated()
        {
            if (_apiCredentials.IsBearerToken() || _apiCredentials.ISRSCServiceAccount())
            {
                // The token counts as expired only when now is strictly after _tokenExpiresOn. At
                // exactly that instant, it still counts as valid.
                if (DateTime.UtcNow.CompareTo(_tokenExpiresOn) > 0)
                {
                    return false;
                }
            }
            else if (_apiCredentials.IsAPIToken())
            {
                // nothing can be done
            }
            // API token, basic auth and every other scheme reach this line and always report
            // authenticated.
            return true;
        }

        #endregion


        #region method 'Event'

        /// <summary>
        /// Z-Api Version: v2
        /// </summary>
        public EventSummaryListResponse EventGetAsync(int? limit = null, DateTimeOffset? before_date = null, DateTimeOffset? after_date = null, bool? show_only_latest = null, bool? filter_only_on_latest = null)
        {
            // Only arguments that have values become query keys. Omitted ones are left out of the
            // request entirely.
            var queryParams = new Dictionary<string, string>();
            if (limit.HasValue)
            {
                queryParams.Add("limit", limit.ToString());
            }
            if (before_date.HasValue)
            {
                // The before_date value is sent under the "before_date" key, and after_date under
                // "after_date".
                queryParams.Add("before_date", before_date.Value.ToString("s", CultureInfo.InvariantCulture));
            }
            if (after_date.HasValue)
            {
                // The "s" format gives yyyy-MM-ddTHH:mm:ss with no offset, so the DateTimeOffset's
                // own clock time is sent and its offset is dropped.
                queryParams.Add("after_date", after_date.Value.ToString("s", CultureInfo.InvariantCulture));
            }
            if (show_only_latest.HasValue)
            {
                // Boolean.ToString produces "True" or "False" with a capital first letter.
                queryParams.Add("show_only_latest", show_only_latest.ToString());
            }
            if (filter_only_on_latest.HasValue)
            {
                queryParams.Add("filter_only_on_latest", filter_only_on_latest.ToString());
            }

            return ExecuteGetRequest<EventSummaryListResponse>($"/event/latest", queryParams);
        }



        #endregion

    }
}
#pragma warning restore 1591
