using System;
using System.Threading;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Models;
using Newtonsoft.Json;
using System.Net.Http.Headers;

namespace Selrifen.Rubrik.Api
{
    /// <summary>
    /// class to facilitate authentication with bearer token approach
    /// </summary>
    public class BearerRSCAuthenticatorApi
    {
        private string _token;
        private DateTime _lastRefresh;
        /// <summary>
        /// 43020 seconds is 12 hours (43200) less 180 seconds, so the token is renewed three
        /// minutes before a twelve-hour lifetime runs out.
        /// </summary>
        private const int MAX_REFRESH_TOKEN_SEC = 43020; // initialized to 12 hours minus 3 minute buffer
        private Func<string> _getToken;
        private readonly object _lock = new object();

        public BearerRSCAuthenticatorApi(Func<string> getToken)
        {
            _getToken = getToken;
        }

        /// <summary>
        /// refresh token if the time passed is greater than MAX_REFRESH_TOKEN_SEC
        /// </summary>
        /// <returns></returns>
        private bool _hasToUpdate()
        {
            var currenttime = DateTime.UtcNow;
            var duration = currenttime.Subtract(_lastRefresh);

            // _lastRefresh starts as DateTime.MinValue, so the first call always counts as expired
            // and fetches a token.
            return duration.TotalSeconds > MAX_REFRESH_TOKEN_SEC;
        }

        /// <summary>
        /// get the API token and refresh the token if necessary
        /// </summary>
        /// <returns></returns>
        public string GetToken()
        {
            // Double-checked locking: the cheap check skips the lock on most calls, and the second
            // check inside the lock stops a waiting thread from fetching another token right after
            // one was just fetched.
            if (_hasToUpdate())
            {
                lock (_lock)
                {
                    if (_hasToUpdate())
                    {
                        var newToken = _getToken();
                        // The token is published before _lastRefresh is set, so a reader that sees
                        // a fresh time also finds the new token.
                        Interlocked.Exchange(ref _token, newToken);
                        _lastRefresh = DateTime.UtcNow;
                    }
                }
            }

            return _token;
        }
    }
}
