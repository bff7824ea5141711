/*
 * Provides the shared plumbing for the API client: JSON parsing that tolerates double-encoded
 * strings, process-wide TLS protocol and certificate-callback setup through ServicePointManager,
 * and logging. Logging goes to the Selrifen Logger, or straight to the console under the Testing
 * environment or when the Logger throws.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using static DataDomain.Common.Constants;

namespace DataDomain.Common
{
	public static class Utils
	{
		public enum LogType
		{
			DomInfo,
			Info,
			Error
		}

		/// <summary>
		/// A callback that accepts every server certificate. It is held in one static field so the
		/// -= and += below refer to the same delegate instance.
		/// </summary>
		private static readonly RemoteCertificateValidationCallback AcceptAllCertificates =
			(sender, certificate, chain, sslPolicyErrors) => true;

		public static T ParseJson<T>(string json)
		{
			try
			{
				var _json = json;
				// Sometimes response string is a Json Encoded Escaped Json Object,
				// sometimes response is parsed and the string is just json string
				if (_json.StartsWith("\""))
				{
					_json = JsonConvert.DeserializeObject<string>(_json);
				}
				return JsonConvert.DeserializeObject<T>(_json);

			}
			catch (Exception ex)
			{
				// The log keeps the full raw input, while the thrown exception only points to the
				// logs.
				Log(LogType.Error, "Failed to deserialize JSON: " + json, ex.Message);
				throw new InvalidOperationException("Error deserializing JSON. See logs for details.", ex);
			}
		}

		public static void EnsureSecurityProtocolAndValidationBypass(SecurityProtocolEnum securityProtocol)
		{
			// Set the preferred protocol
			ServicePointManager.SecurityProtocol = GetSecurityProtocol(securityProtocol);
			// Removing before adding keeps exactly one registration, however many times this runs.
			ServicePointManager.ServerCertificateValidationCallback -= AcceptAllCertificates;
			ServicePointManager.ServerCertificateValidationCallback += AcceptAllCertificates;
		}

		public static SecurityProtocolType GetSecurityProtocol(SecurityProtocolEnum securityProtocol)
		{
			switch (securityProtocol)
			{
				case SecurityProtocolEnum.DefaultTLS_1_2:
					// The default choice also enables TLS 1.1 and 1.0. TLS_1_3 adds 1.3 on top of
					// that same set.
					return SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
				case SecurityProtocolEnum.TLS_1_3:
					return SecurityProtocolType.Tls13 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
				case SecurityProtocolEnum.TLS_1_1:
					return SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
				case SecurityProtocolEnum.TLS_1_0:
					return SecurityProtocolType.Tls;
			}

			// Reached for any value outside the four named members, such as an integer cast to the
			// enum.
			return SecurityProtocolType.SystemDefault;
		}

		public static void Log(LogType logType, string message, params object[] values)
		{
			// Directly log to the console if the Environment Variable is "Testing".
			if (Environment.GetEnvironmentVariable(Constants.EnvConstants.ASPNETCORE_ENVIRONMENT) == EnvConstants.TestingEnvironment)
			{
				LogToConsole(logType, message, values);
				return;
			}

			try
			{
				switch (logType)
				{
					case LogType.DomInfo:
						Logger.LogDomInfo(message, values);
						break;
					case LogType.Info:
						Logger.LogInfo(message, values);
						break;
					case LogType.Error:
						Logger.LogError(message, values);
						break;
				}
			}
			catch (Exception ex)
			{
				// If the Logger throws, the original message still reaches the console, followed
				// by the logging failure.
				LogToConsole(logType, message, values);
				LogToConsole(LogType.Error, "Error while trying to log message" + ex.Message);
			}
		}

		private static void LogToConsole(LogType logType, string message, params object[] values)
		{
			// Only Error entries with values are formatted. Other types print the raw template, so
			// a "{0}" stays literal.
			if (logType == LogType.Error && values.Length > 0)
			{
				Console.WriteLine(string.Format(message, values));
				return;
			}

			Console.WriteLine(message);
		}

		/// <summary>
		/// Sets the same protocol flags that DefaultTLS_1_2 maps to.
		/// </summary>
		public static void EnsureServerCertificateValidationBypass()
		{
			// Set the preferred protocol
			ServicePointManager.SecurityProtocol =
					SecurityProtocolType.Tls12 |
					SecurityProtocolType.Tls11 |
					SecurityProtocolType.Tls;

			// Accept all Certificates
			// Add only if not previously added.
			ServicePointManager.ServerCertificateValidationCallback -= AcceptAllCertificates;
			ServicePointManager.ServerCertificateValidationCallback += AcceptAllCertificates;
		}
	}
}
