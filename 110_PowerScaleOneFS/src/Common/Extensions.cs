/*
 * Decides whether a cached session can still be used: it must exist, hold both a session id and a
 * CSRF token, and still be inside its absolute timeout.
 */
using System;
using PowerScaleOneFS.Dto;

namespace PowerScaleOneFS.Common
{
    public static class Extensions
    {
        public static bool IsAuthorized(this AuthSessionResponse _accessToken)
        {
            // A reply whose TimeoutAbsolute is 0 gives AddSeconds(0), so that session counts as
            // expired at once.
            var timeOutInSec = _accessToken?.TimeoutAbsolute ?? 900; // 15 minutes

            return _accessToken is not null &&
                !string.IsNullOrWhiteSpace(_accessToken.SessionId) &&
                !string.IsNullOrWhiteSpace(_accessToken.CsrfToken) &&
                _accessToken.LastTokenUpdate.AddSeconds(timeOutInSec) > DateTime.UtcNow;
        }
    }
}
