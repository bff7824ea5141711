using System;
using System.Net.Http;
using System.Net.Http.Headers;
using DataDomain.Dto;
using Newtonsoft.Json;

namespace DataDomain.Common
{
	public static class Extensions
	{
		public static bool IsAuthorized(this AuthResponse _accessToken)
		{
			// Session Authorization is only valid for 30 minutes so Re-authentication is necessary if the token is older than 30 minutes.
			var seconds = Common.Constants.ApiConstants.SessionAuth_LifeSeconds;
			return _accessToken != null
				&& !String.IsNullOrWhiteSpace(_accessToken.Headers_X_DD_AUTH_TOKEN)
				&& (_accessToken.LastTokenUpdate.AddSeconds(seconds) > DateTime.UtcNow);
		}

		public static void SetHeader(this HttpClient httpClient, string headerName, string headerValue)
		{
			httpClient.DefaultRequestHeaders.Remove(headerName);
			httpClient.DefaultRequestHeaders.Add(headerName, headerValue);
		}

		public static int ConvertSecondsToDays(this long seconds)
		{
			if (seconds <= 0) return 0;

			// Check if seconds value is within the representable range for TimeSpan
			// If so return the amount of days or return the MaxValue of Int32 as days representation
			return seconds <= TimeSpan.MaxValue.TotalSeconds
				? (int)TimeSpan.FromSeconds(seconds).TotalDays
				: Int32.MaxValue;
		}
	}
}
