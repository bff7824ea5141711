/*
 * Extension helpers for the API repository: a token freshness check, a header setter that replaces
 * instead of appending, and a seconds-to-days conversion.
 */
using DataDomain.Dto;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace DataDomain.Common
{
    public static class Extensions
    {
        public static bool IsAuthorized(this AuthResponse _accessToken)
        {
            int expirationTime = 1800;
            // A null token or a blank header token is never authorized; otherwise the token lasts
            // 1800 seconds, so one updated 1799 seconds ago passes and one updated 1800 seconds
            // ago fails.
            return _accessToken != null &&
                   !string.IsNullOrWhiteSpace(_accessToken.Headers_X_DD_AUTH_TOKEN)
                   ? _accessToken.LastTokenUpdate.AddSeconds(expirationTime) > DateTime.UtcNow
                   : false;
        }
        public static void SetHeader(this HttpClient httpClient, string headerName, string headerValue)
        {
            // Removing first leaves exactly one value for the header.
            httpClient.DefaultRequestHeaders.Remove(headerName);
            httpClient.DefaultRequestHeaders.Add(headerName, headerValue);
        }
        public static int ConvertSecondsToDays(this long seconds)
        {
            if (seconds <= 0)
                return 0;
            var maxSeconds = (long)TimeSpan.MaxValue.TotalSeconds;
            // This guard keeps TimeSpan.FromSeconds from overflowing; values in range are
            // truncated, so 172799 seconds gives 1.
            if (seconds > maxSeconds)
                return int.MaxValue;
            return (int)(TimeSpan.FromSeconds(seconds).TotalDays);
        }

    }
}
