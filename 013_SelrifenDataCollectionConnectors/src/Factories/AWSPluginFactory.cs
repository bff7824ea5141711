/*
 * Builds an AwsNative.Plugin from a collection of server model properties and returns it as
 * object. GetPluginInstance creates the plugin and hands it to SetPluginProperties, which copies
 * each named setting onto it. Credentials are decrypted when present, and selection texts become
 * enum values through ParseEnumFromString, each with its own default member. Several optional text
 * settings get fixed fallbacks when absent.
 */
using AwsNative;

using Selrifen.DataCollection.Common.Encryption;
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.ManagedAPI;
using Selrifen.DataCollection.Connectors.Helpers;
using static Selrifen.DataCollection.Connectors.Helpers.ParseHelpers;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.DataCollection.Connectors.Factories
{
    public class AWSPluginFactory : IAWSPluginFactory
    {
        public object GetPluginInstance(IEnumerable<IServerModelProperty> properties)
        {
            AwsNative.Plugin plugin = new AwsNative.Plugin();

            SetPluginProperties(properties, plugin);

            return plugin;
        }

        private void SetPluginProperties(IEnumerable<IServerModelProperty> properties, AwsNative.Plugin plugin)
        {
            plugin.AccessType = ParseEnumFromString(ServerModelPropertyHelper.GetRequiredProperty(properties, "AccessType"), ACCESS_TYPE.STANDARD);
            // The access key ID and the secret access key are optional. Each goes through
            // DecryptUnknown only when GetProperty returns a value, so decryption never sees null
            // and a missing credential leaves the plugin field null.
            string? accessKeyID = ServerModelPropertyHelper.GetProperty(properties, "AccessKeyID");
            plugin.AccessKeyID = accessKeyID != null ?
                Encryption.DecryptUnknown(accessKeyID) :
                null;
            string? secretAccessKey = ServerModelPropertyHelper.GetProperty(properties, "SecretAccessKey");
            plugin.SecretAccessKey = secretAccessKey != null ?
                Encryption.DecryptUnknown(secretAccessKey) :
                null;
            plugin.PolicyArn = ServerModelPropertyHelper.GetProperty(properties, "PolicyArn");
            // A missing organization access role becomes an empty string, while a missing
            // OrganizationOrOUs below falls back to "root".
            plugin.OrganizationAccessRole = ServerModelPropertyHelper.GetProperty(properties, "OrganizationAccessRole") ?? "";
            plugin.OrganizationUnitListType = ParseEnumFromString(
                ServerModelPropertyHelper.GetRequiredProperty(properties, "OrganizationUnitListType"),
                OUListType.RAW_ORGS
                );
            plugin.OrganizationOrOUs = ServerModelPropertyHelper.GetProperty(properties, "OrganizationOrOUs") ?? "root";

            // Unlike the other yes/no settings, CollectCurrentAccount is read through
            // GetYesNoSelection over a list copy of the properties. It is stored as a bool that is
            // true only for YesNoSelection.Yes.
            bool collectCurrentAccount =
                ServerModelPropertyHelper.GetYesNoSelection(properties.ToList(), "CollectCurrentAccount") == YesNoSelection.Yes ?
                true :
                false;

            plugin.CollectCurrentAccount = collectCurrentAccount;
            plugin.QuickEvaluationEnabled = ParseEnumFromString(
                ServerModelPropertyHelper.GetRequiredProperty(properties, "QuickEvaluationEnabled"),
                YesNoSelection.Yes
                );
            plugin.CommitSnapshot = ParseEnumFromString(
                ServerModelPropertyHelper.GetRequiredProperty(properties, "CommitSnapshot"),
                YesNoSelection.Yes
                );
            plugin.CollectTags = ParseEnumFromString(
                ServerModelPropertyHelper.GetRequiredProperty(properties, "CollectTags"),
                YesNoSelection.Yes
                );
            plugin.CollectInAllRegions = ParseEnumFromString(
                ServerModelPropertyHelper.GetRequiredProperty(properties, "CollectInAllRegions"),
                YesNoSelection.Yes
                );
            // Without a configured RegionsToCollect, the plugin gets one string holding the
            // fallback region names separated by newline characters, one name per line. A
            // configured value is passed through unchanged, with no splitting or checking here.
            plugin.RegionsToCollect = ServerModelPropertyHelper.GetProperty(properties, "RegionsToCollect") ??
"af-south-1\nap-east-1\nap-northeast-1\nap-northeast-2\nap-northeast-3\nap-south-1\nap-southeast-1\nap-southeast-2\nca-central-1\neu-central-1\neu-north-1\neu-south-1\neu-west-1\neu-west-2\neu-west-3\nme-south-1\nsa-east-1\nus-east-1\nus-east-2\nus-west-1\nus-west-2\ncn-north-1\ncn-northwest-1\nus-gov-east-1\nus-gov-west-1\nus-iso-east-1\nus-isob-east-1";
            plugin.CollectBuckets = ParseEnumFromString(
                ServerModelPropertyHelper.GetRequiredProperty(properties, "CollectBuckets"),
                YesNoSelection.Yes
                );
            plugin.CreateDataCollectionSummary = ParseEnumFromString(
                ServerModelPropertyHelper.GetRequiredProperty(properties, "CreateDataCollectionSummary"),
                YesNoSelection.Yes
                );
            plugin.NewDataMappingEnabled = ParseEnumFromString(
                ServerModelPropertyHelper.GetRequiredProperty(properties, "NewDataMappingEnabled"),
                YesNoSelection.Yes
                );
            plugin.OrgAccountsValidationMode = ParseEnumFromString(
                ServerModelPropertyHelper.GetRequiredProperty(properties, "OrgAccountsValidationMode"),
                ORGS_ACCOUNT_VALIDATION_MODE.NONE
                );
            plugin.CollectCosts = ParseEnumFromString(
                ServerModelPropertyHelper.GetRequiredProperty(properties, "CollectCosts"),
                NoYesOption.NO
                );
            // The cost look-back setting passes LookBackDays._3 as its default member, and
            // CollectCosts above passes NoYesOption.NO.
            plugin.CollectCostsLookBack = ParseEnumFromString(
                ServerModelPropertyHelper.GetRequiredProperty(properties, "CollectCostsLookBack"),
                LookBackDays._3
                );

            // CaptureMode is resolved by ParseCaptureMode from the whole property collection and
            // the key, rather than from a string read here. A missing PlaybackPath becomes
            // "default".
            plugin.CaptureMode = ParseCaptureMode(properties, "CaptureMode");
            plugin.PlaybackPath = ServerModelPropertyHelper.GetProperty(properties, "PlaybackPath") ?? "default";
            plugin.ArchiveSelection = ParseEnumFromString(
                ServerModelPropertyHelper.GetRequiredProperty(properties, "ArchiveSelection"),
                ArchiveSelection.DefaultOff
                );
            plugin.ArchivePath = ServerModelPropertyHelper.GetRequiredProperty(properties, "ArchivePath") ?? "";
        }
    }
}
