/*
 * Builds a DataDomain DataDomainPlugin from server model properties. Both the main and the REST
 * password go through DecryptUnknown, numeric settings are converted with int.Parse, and yes/no
 * texts become booleans by exact string comparison. The security protocol text is matched by a
 * local ParseEnumFromString against each member's StringValueAttribute text, with DefaultTLS_1_2
 * as the fallback.
 */
using Selrifen.DataCollection.Common.Encryption;
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Helpers;
using Selrifen.ManagedAPI;
using static DataDomain.Common.Constants;
using DD = DataDomain;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Constants = DataDomain.Common.Constants;

namespace Selrifen.DataCollection.Connectors.Factories
{
    public class DataDomainPluginFactory : IDataDomainPluginFactory
    {
        public object GetPluginInstance(IEnumerable<IServerModelProperty> properties)
        {
            DD.DataDomainPlugin? plugin;
            // The plugin is created inline and stored in the local, so the instance configured
            // here is the one returned.
            SetPluginProperties(properties, plugin = new DD.DataDomainPlugin());

            return plugin;
        }

        private void SetPluginProperties(IEnumerable<IServerModelProperty> properties, DD.DataDomainPlugin plugin)
        {
            /// Required
            plugin.Server = ServerModelPropertyHelper.GetRequiredProperty(properties, "Server");
            plugin.Username = ServerModelPropertyHelper.GetRequiredProperty(properties, "Username");

            var password = ServerModelPropertyHelper.GetRequiredProperty(properties, "Password");
            plugin.Password = Encryption.DecryptUnknown(password);

            plugin.REST_Username = ServerModelPropertyHelper.GetRequiredProperty(properties, "REST_Username");

            var restPassword = ServerModelPropertyHelper.GetRequiredProperty(properties, "REST_Password");
            plugin.REST_Password = Encryption.DecryptUnknown(restPassword);

            plugin.ApiHostnameOrIp = ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiHostnameOrIp");
            // Only the exact text "no" gives false; "No", "" or "yes" all give true. This is the
            // opposite bias to the "yes" checks below.
            plugin.SSLCertificateInstalled = ServerModelPropertyHelper.GetRequiredProperty(properties, "SSLCertificateInstalled") != "no";
            // int.Parse throws on non-numeric or out-of-range text. The exception leaves
            // GetPluginInstance before any plugin is returned.
            plugin.ApiUrlPort = int.Parse(ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiUrlPort"));
            plugin.ApiRetryTimeOutSeconds = int.Parse(ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiRetryTimeOutSeconds"));
            plugin.ApiMaxRetry = int.Parse(ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiMaxRetry"));
            plugin.ApiPageSize = int.Parse(ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiPageSize"));
            plugin.ApiMaxParallelism = int.Parse(ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiMaxParallelism"));
            // PlaybackCapture and CaptureSourceData are true only for exactly "yes"; "Yes" or any
            // other text gives false.
            plugin.PlaybackCapture = ServerModelPropertyHelper.GetRequiredProperty(properties, "PlaybackCapture") == "yes";
            plugin.PlaybackPath = ServerModelPropertyHelper.GetRequiredProperty(properties, "PlaybackPath");
            plugin.CaptureSourceData = ServerModelPropertyHelper.GetRequiredProperty(properties, "CaptureSourceData") == "yes";
            plugin.PruneCacheAfter = int.Parse(ServerModelPropertyHelper.GetRequiredProperty(properties, "PruneCacheAfter"));
            plugin.SecurityProtocol = ParseEnumFromString(ServerModelPropertyHelper.GetRequiredProperty(properties, "SecurityProtocol"), DD.Common.Constants.SecurityProtocolEnum.DefaultTLS_1_2);
            plugin.TimeZone = ServerModelPropertyHelper.GetTimezone(properties);
        }

        /// <summary>
        /// Works like the Cohesity factory's version. A member whose StringValueAttribute text
        /// equals value is returned, otherwise the default, so an unrecognised protocol text yields
        /// DefaultTLS_1_2.
        /// </summary>
        public static TEnum ParseEnumFromString<TEnum>(string value, TEnum defaultValue) where TEnum : System.Enum
        {
            var fields = typeof(TEnum).GetFields();
            foreach (FieldInfo field in fields)
            {
                if (field.GetCustomAttributes(typeof(StringValueAttribute), false).FirstOrDefault() is StringValueAttribute attribute
                    && attribute.StringValue == value)
                {
                    return (TEnum)field.GetValue(null);
                }
            }
            return defaultValue;
        }
    }
}
