/*
 * Carries a failed API call's HTTP status, response body and headers alongside the message. The
 * message text is built by a static helper before the base constructor runs. The simpler
 * constructor routes through the full one with an empty header map.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DataDomain.Common
{
	public class DataDomainException : Exception
	{
		public int StatusCode { get; private set; }
		public string Response { get; private set; }
		public Dictionary<string, IEnumerable<string>> Headers { get; private set; }
		private const int MaxResponseLength = 512;

		public DataDomainException(
			string message, int statusCode, string response,
			Dictionary<string, IEnumerable<string>> headers, Exception innerException)
			: base(FormatMessage(message, statusCode, response), innerException)
		{
			StatusCode = statusCode;
			Response = response;
			// Null headers become an empty dictionary, so Headers is never null after
			// construction.
			Headers = headers ?? new Dictionary<string, IEnumerable<string>>();
		}

		public DataDomainException(string message, Exception innerException = null, int statusCode = 0, string response = null)
			: this(message, statusCode, response, new Dictionary<string, IEnumerable<string>>(), innerException)
		{
		}

		private static string GetSafeSubstring(string text, int maxLength)
		{
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}

			// Truncates long bodies. A 2000-character response keeps only its first 512
			// characters; a shorter one is returned whole.
			return text.Substring(0, Math.Min(text.Length, maxLength));
		}

		private static string FormatMessage(string message, int statusCode, string response)
		{
			var builder = new StringBuilder(message);

			// A status of 0 means no HTTP status is known, so the line is omitted. For example,
			// "Failed" with 401 and "bad" gives "Failed\n\nStatus: 401\nResponse: \nbad".
			if (statusCode != 0)
			{
				builder.Append($"\n\nStatus: {statusCode}");
			}

			if (!string.IsNullOrEmpty(response))
			{
				builder.Append("\nResponse: \n" + GetSafeSubstring(response, MaxResponseLength));
			}

			return builder.ToString();
		}

		public override string ToString()
		{
			// Unlike Message, this puts the full, untruncated Response before the base text.
			return $"HTTP Response: \n\n{Response}\n\n{base.ToString()}";
		}
	}

	/// <summary>
	/// Adds a typed Result to the exception for callers that have a deserialized payload alongside
	/// the error.
	/// </summary>
	public class PowerProtectDMException<TResult> : DataDomainException
	{
		public TResult Result { get; private set; }

		public PowerProtectDMException(string message, int statusCode, string response,
			Dictionary<string, IEnumerable<string>> headers, TResult result, Exception innerException)
			: base(message, statusCode, response, headers, innerException)
		{
			Result = result;
		}
	}
}
