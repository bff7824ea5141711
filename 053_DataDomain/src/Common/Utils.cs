using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;

namespace DataDomain.Common
{
    public static class Utils
    {
        /// <summary>
        /// Deserializes JSON strings into the specified type, including handling double-encoded JSON.
        /// </summary>
        public static T ParseJson<T>(string json)
        {
            try
            {
                string cleanedJson = json;
                // Handle double-encoded JSON string (e.g. "\"{ ... }\"")
                if (cleanedJson.StartsWith("\""))
                {
                    cleanedJson = JsonConvert.DeserializeObject<string>(cleanedJson);
                }

                return JsonConvert.DeserializeObject<T>(cleanedJson);
            }
            catch (Exception ex)
            {
                Log(LogType.Error, "Failed to deserialize JSON: " + json, ex.Message);
                throw new InvalidOperationException("Error deserializing JSON. See logs for details.", ex);
            }
        }

        /// <summary>
        /// Temporarily disables TLS certificate validation for the current .NET Framework AppDomain.
        ///
        /// This method is intended for development, testing, or environments that require HTTPS communication with servers
        /// using self-signed, internal CA, or otherwise untrusted certificates. It should NOT be used in production
        /// environments where certificate validation is required to prevent man-in-the-middle (MitM) attacks.
        /// </summary>
        public static void EnsureSecurityProtocolAndValidationBypass(Constants.SecurityProtocolEnum securityProtocol)
        {
            ServicePointManager.SecurityProtocol = GetSecurityProtocol(securityProtocol);
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => true; // Not recommended in production environment
        }

        /// <summary>
        /// Converts application-specific security protocol enum to one or more Windows TLS protocol enums.
        /// </summary>
        /// <param name="securityProtocol">The desired security protocol enum value.</param>
        /// <returns>The corresponding Windows API TLS backend protocol.</returns>
        public static SecurityProtocolType GetSecurityProtocol(Constants.SecurityProtocolEnum securityProtocol)
        {
            switch (securityProtocol)
            {
                case Constants.SecurityProtocolEnum.DefaultTLS_1_2:
                    return SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                case Constants.SecurityProtocolEnum.TLS_1_3:
                    return SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
                case Constants.SecurityProtocolEnum.TLS_1_1:
                    return SecurityProtocolType.Tls | SecurityProtocolType.Tls11;
                case Constants.SecurityProtocolEnum.TLS_1_0:
                    return SecurityProtocolType.Tls;
                default:
                    return SecurityProtocolType.SystemDefault;
            }
        }

        public static void Log(LogType logType, string message, params object[] values)
        {
            if (System.Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT") == "Testing")
            {
                LogToConsole(logType, message, values);
                return;
            }

            try
            {
                switch (logType)
                {
                    case LogType.DomInfo:
                        Selrifen.ManagedAPI.Logger.LogDomInfo(message, values);
                        break;
                    case LogType.Info:
                        Selrifen.ManagedAPI.Logger.LogInfo(message, values);
                        break;
                    case LogType.Error:
                        Selrifen.ManagedAPI.Logger.LogError(message, values);
                        break;
                }
            }
            catch (Exception Ex)
            {
                LogToConsole(logType, message, values);
                LogToConsole(LogType.Error, "Error while trying to log message" + Ex.Message);
            }
        }

        private static void LogToConsole(LogType logType, string message, params object[] values)
        {
            if (logType == LogType.Error && values.Length != 0)
            {
                Console.WriteLine(string.Format(message, values));
                return;
            }

            Console.WriteLine(message);
        }
        public static void EnsureServerCertificateValidationBypass()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => true;
        }
        public enum LogType
        {
            DomInfo,
            Info,
            Error
        }
    }
}
