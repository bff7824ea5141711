/*
 * Builds a Cohesity Plugin from server model properties, decrypting the password and mapping text
 * settings to enum values. CaptureMode is parsed by Enum.Parse on the member name. Authentication
 * and security protocol go through the class's own ParseEnumFromString, which compares the text
 * against the StringValueAttribute text of each enum member and returns the supplied default when
 * nothing matches.
 */
using Selrifen.DataCollection.Common.Encryption;
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Helpers;
using Selrifen.ManagedAPI;
using Cohesity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Selrifen.DataCollection.Connectors.Factories
{
    public class CohesityPluginFactory : ICohesityPluginFactory
    {
        public object GetPluginInstance(IEnumerable<IServerModelProperty> properties)
        {
            var plugin = new Plugin();

            SetPluginProperties(properties, plugin);

            return plugin;
        }

        private void SetPluginProperties(IEnumerable<IServerModelProperty> properties, Plugin plugin)
        {
            /// Required
            plugin.Server = ServerModelPropertyHelper.GetRequiredProperty(properties, "Server");
            plugin.UserName = ServerModelPropertyHelper.GetRequiredProperty(properties, "UserName");
            
            var password = ServerModelPropertyHelper.GetRequiredProperty(properties, "Password");
            plugin.Password = Encryption.DecryptUnknown(password);

            plugin.Domain = ServerModelPropertyHelper.GetRequiredProperty(properties, "Domain");
            // An Authentication text that matches no attribute string yields
            // AuthenticationType.Session, and an unmatched SecurityProtocol yields DefaultTLS_1_2.
            plugin.Authentication = ParseEnumFromString(ServerModelPropertyHelper.GetRequiredProperty(properties, "Authentication"), AuthenticationType.Session);
            plugin.ApiKey = ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiKey");
            plugin.ApiHostName = ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiHostName");
            plugin.CaptureMode = Enum.Parse<Selrifen.Capture.Capture>(ServerModelPropertyHelper.GetRequiredProperty(properties, "CaptureMode"));
            plugin.ArchivePath = ServerModelPropertyHelper.GetRequiredProperty(properties, "ArchivePath");
            plugin.SecurityProtocol = ParseEnumFromString(ServerModelPropertyHelper.GetRequiredProperty(properties, "SecurityProtocol"), SecurityProtocolEnum.DefaultTLS_1_2);
            plugin.TimeZone = ServerModelPropertyHelper.GetTimezone(properties);
        }

        /// <summary>
        /// Members without a StringValueAttribute are never matched, even when the text equals the
        /// member name. The comparison with == is exact and case-sensitive.
        /// </summary>
        public static TEnum ParseEnumFromString<TEnum>(string value, TEnum defaultValue) where TEnum : System.Enum
        {
            var fields = typeof(TEnum).GetFields();
            foreach (FieldInfo field in fields)
            {
                if (field.GetCustomAttributes(typeof(StringValueAttribute), false).FirstOrDefault() is StringValueAttribute attribute
                    && attribute.StringValue == value)
                {
                    // Enum members are static fields, so GetValue takes null as the target, and
                    // the boxed value is cast back to TEnum.
                    return (TEnum)field.GetValue(null);
                }
            }
            return defaultValue;
        }
    }
}
