/*
 * Shared helpers for logging, API URL normalization, and building the User-Agent and source header
 * values used by the HTTP client. Log sends each message to the console when
 * ASPNETCORE_ENVIRONMENT equals "Testing", and otherwise to the platform Logger by type. The other
 * helpers log through Log and catch their own failures instead of throwing. GenerateAlvizaSource
 * keeps a per-template call counter in a static dictionary guarded by a lock, shared by every
 * caller in the process.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;

namespace InfiniGuard.Common
{
    public static class Utils
    {
        public enum LogType
        {
            DomInfo,
            Info,
            Error
        }

        public static void Log(LogType logType, string message, object logger = null, params object[] values)
        {
            bool isTest = Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT") == "Testing";
            // Formatting happens here only for the console path; the Logger calls receive the raw
            // message and values.
            var finalMessage = values != null && values.Length > 0
                ? string.Format(message, values)
                : message;

            if (isTest)
            {
                Console.WriteLine(finalMessage);
                return;
            }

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


        public static string NormalizeApiUrl(string apiUrl, string server, int port, object logger = null)
        {
            try
            {
                string baseUrl = !string.IsNullOrWhiteSpace(apiUrl) ? apiUrl : (server ?? string.Empty);

                baseUrl = baseUrl.Trim().TrimEnd('/');

                string scheme = "https://";
                string hostPart = baseUrl;

                // An existing http or https prefix, matched case-insensitively, is kept and
                // stripped from the host so the scheme is not doubled. Anything else is treated as
                // a bare host and gets https.
                if (baseUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                {
                    scheme = "http://";
                    hostPart = baseUrl.Substring("http://".Length);
                }
                else if (baseUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    scheme = "https://";
                    hostPart = baseUrl.Substring("https://".Length);
                }

                string combined = scheme + hostPart;

                if (port > 0)
                    combined = scheme + hostPart + ":" + port.ToString();

                Uri normalized = new Uri(combined);
                string result = normalized.ToString().TrimEnd('/');

                Log(LogType.Info, "NormalizeApiUrl: Resolved API URL = " + result, logger);

                return result;
            }
            catch (Exception ex)
            {
                // Any input the Uri constructor rejects, such as empty text or a host that already
                // carries a port before another is appended, is logged and returns an empty
                // string.
                Log(LogType.Error, "NormalizeApiUrl failed: " + ex.Message, logger);
                return string.Empty;
            }
        }

        public static string BuildUserAgent(object logger = null, string explicitUserAgent = null)
        {
            if (!string.IsNullOrEmpty(explicitUserAgent))
                return explicitUserAgent;

            // This text is used only if reading Environment.OSVersion throws.
            string osVersion = "Windows 2019Server";
            try
            {
                osVersion = Environment.OSVersion.VersionString;
            }
            catch (Exception ex)
            {
                Log(LogType.Info, "BuildUserAgent: failed to get OS version: " + ex.Message, logger);
            }

            string agent = "InfiniSDK-Client/258.0.2 (" + osVersion + ")";
            return agent;
        }

        private static readonly object _xSourceLock = new object();
        private static readonly Dictionary<string, int> _ordinalMap = new Dictionary<string, int>();

        public static string GenerateAlvizaSource(string template = "InfiniSDK-{uuid}", object logger = null)
        {
            int ordinal;
            // The counter starts at 1 on a template's first call and rises by one on each later
            // call. The lock keeps concurrent calls from getting the same ordinal.
            lock (_xSourceLock)
            {
                if (!_ordinalMap.TryGetValue(template, out ordinal))
                    ordinal = 1;
                else
                    ordinal += 1;

                _ordinalMap[template] = ordinal;
            }
            DateTimeOffset now = DateTimeOffset.UtcNow;
            long epochMs = now.ToUnixTimeMilliseconds();

            Guid g = Guid.NewGuid();
            string uuid = g.ToString("N");
            string shortUuid = uuid.Substring(0, 12);

            DateTime utc = DateTime.UtcNow;
            string timeIso = utc.ToString("o");

            // Placeholders are replaced only where they appear. The default template uses just
            // {uuid}, so it yields "InfiniSDK-" followed by 32 hex digits and the ordinal does not
            // appear.
            string xsrc = template;
            xsrc = xsrc.Replace("{uuid}", uuid);
            xsrc = xsrc.Replace("{short_uuid}", shortUuid);
            xsrc = xsrc.Replace("{timestamp}", epochMs.ToString());
            xsrc = xsrc.Replace("{time}", timeIso);
            xsrc = xsrc.Replace("{ordinal}", ordinal.ToString());

            Log(LogType.Info, "GenerateAlvizaSource: " + xsrc, logger);

            return xsrc;
        }
    }
}
