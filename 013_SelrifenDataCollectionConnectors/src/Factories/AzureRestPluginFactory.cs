/*
 * Creates an AzureREST.AzureRestPlugin and fills it from server model properties. Most settings
 * are read as required strings and converted with Enum.Parse, int.Parse or ushort.Parse. Text that
 * is not an exact enum member name or a number in range throws, and GetPluginInstance then returns
 * no plugin. The client secret goes through DecryptUnknown, and the endpoint URLs and primary
 * domain are copied as optional values that may be null.
 */
using AzureREST.Helper;
using Selrifen.DataCollection.Common.Encryption;
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Helpers;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.Factories
{
    public class AzureRestPluginFactory : IAzureRestPluginFactory
    {
        public object GetPluginInstance(IEnumerable<IServerModelProperty> properties)
        {
            var plugin = new global::AzureREST.AzureRestPlugin();

            SetPluginProperties(properties, plugin);

            return plugin;
        }

        private void SetPluginProperties(IEnumerable<IServerModelProperty> properties, global::AzureREST.AzureRestPlugin plugin)
        {
            /// Required
            plugin.TenantId = ServerModelPropertyHelper.GetRequiredProperty(properties, "TenantId");
            plugin.ClientId = ServerModelPropertyHelper.GetRequiredProperty(properties, "ClientId");

            var secret = ServerModelPropertyHelper.GetRequiredProperty(properties, "ClientSecret");
            plugin.ClientSecret = Encryption.DecryptUnknown(secret);

            // CollectionMode is stored on the plugin before the subscription check below, because
            // that check reads it back from the plugin.
            plugin.CollectionMode = Enum.Parse<CollectionMode>(ServerModelPropertyHelper.GetRequiredProperty(properties, "CollectionMode"));

            // Only required when collection mode is not "AllSubscriptions"
            if (plugin.CollectionMode == CollectionMode.SingleSubscriptionCollection)
            {
                // In any other collection mode, SubscriptionId is not assigned here.
                plugin.SubscriptionId = ServerModelPropertyHelper.GetRequiredProperty(properties, "SubscriptionId");
            }

            plugin.CaptureMode = Enum.Parse<Capture.Capture>(ServerModelPropertyHelper.GetRequiredProperty(properties, "CaptureMode"));
            plugin.SecondsRetryWaitForCommon = int.Parse(ServerModelPropertyHelper.GetRequiredProperty(properties, "SecondsRetryWaitForCommon"));
            var secondsRetryWaitFor429 = ServerModelPropertyHelper.GetProperty(properties, "SecondsRetryWaitFor429");
            // The 429 wait is optional. TryParse fails for null, empty or non-numeric text, and
            // zero or negative values are also rejected, so a missing value or "0" gives 300 while
            // "60" gives 60.
            plugin.SecondsRetryWaitFor429 = int.TryParse(secondsRetryWaitFor429, out var seconds) && seconds > 0
                ? seconds
                : 300;
            plugin.RetryCount = int.Parse(ServerModelPropertyHelper.GetRequiredProperty(properties, "RetryCount"));
            // ushort.Parse limits backfill to 0 through 65535 hours, so "-1" or "70000" throws
            // OverflowException.
            plugin.BackfillHours = ushort.Parse(ServerModelPropertyHelper.GetRequiredProperty(properties, "BackfillHours"));
            plugin.LogAnalyticsCollectionFailure = Enum.Parse<LogAnalyticsCollectionFailure>(ServerModelPropertyHelper.GetRequiredProperty(properties, "LogAnalyticsCollectionFailure"));
            plugin.PrimaryDomain = ServerModelPropertyHelper.GetProperty(properties, "PrimaryDomain");
            plugin.CollectTags = Enum.Parse<YesNoSelection>(ServerModelPropertyHelper.GetRequiredProperty(properties, "CollectTags"));

            // Unlike the neighbouring Enum.Parse calls, backup cost collection is read as an
            // optional property and goes through ParseHelpers.ParseEnumFromString with
            // YesNoSelection.Yes as the default member.
            plugin.CollectBackupCosts = ParseHelpers.ParseEnumFromString(
                ServerModelPropertyHelper.GetProperty(properties, "CollectBackupCosts"),
                YesNoSelection.Yes
                );

            plugin.SkipFailedApiEndpointsWithWarnings = Enum.Parse<BoolWithDefaultNoEnum>(ServerModelPropertyHelper.GetRequiredProperty(properties, "SkipFailedApiEndpointsWithWarnings"));
            plugin.RsvDataSource = Enum.Parse<RsvDataSource>(ServerModelPropertyHelper.GetRequiredProperty(properties, "RsvDataSource"));
            // The time zone is resolved by GetTimezone from the whole property collection rather
            // than from one named key.
            plugin.TimeZone = ServerModelPropertyHelper.GetTimezone(properties);

            plugin.LoginUrl = ServerModelPropertyHelper.GetProperty(properties, "LoginUrl");
            plugin.AzureManagementUrl = ServerModelPropertyHelper.GetProperty(properties, "AzureManagementUrl");
            plugin.AzurePortalUrl = ServerModelPropertyHelper.GetProperty(properties, "AzurePortalUrl");
            plugin.LogAnalyticsUrl = ServerModelPropertyHelper.GetProperty(properties, "LogAnalyticsUrl");

            plugin.BlobUrl = ServerModelPropertyHelper.GetProperty(properties, "BlobUrl");
            plugin.FileUrl = ServerModelPropertyHelper.GetProperty(properties, "FileUrl");
            plugin.StorageContainerDetails = Enum.Parse<YesNoSelection>(ServerModelPropertyHelper.GetRequiredProperty(properties, "StorageContainerDetails"));
        }
    }
}
