/*
 * Turns raw Cohesity API values into the text and StorageUnitAttribute records the connector
 * reports. A few translators do the interpreting: GetRatio computes a two-decimal ratio with -1
 * for unusable sizes, GetProtectionGroupType and GetPolicyImmutabilityMode turn "k"-prefixed API
 * codes into display text, and GetStorageDomainEncryption and GetPolicyImmutabilityStatus reduce
 * policy fields to Yes, No or a cipher name. The many GetStorageUnitAttrib_ builders then wrap one
 * value each in an attribute keyed by the storage unit's Guid, with Tier 1 for the cluster and
 * Tier 2 for protection groups and storage domains. The class holds no state, so calls can come in
 * any order.
 */
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
using Selrifen.DataCollection.Connectors.Cohesity.Infra.Consts;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.Common;

public static class ParseHelper
{
    /// <summary>
    /// Divides preComp by postComp and rounds to two places with the Round extension, so 1000 and
    /// 400 give 2.5. Either size being zero or negative yields the sentinel -1, which would reach
    /// the attribute builders below as the text "-1" if not screened.
    /// </summary>
    public static double GetRatio(long preComp, long postComp)
    {
        if (postComp <= 0 || preComp <= 0) return (-1);

        // The cast to double keeps the division fractional; with two long operands, 1000 / 400
        // would truncate to 2.
        return (preComp / (double)postComp).Round(2);
    }

    /// <summary>
    /// Maps the job's Environment code to a display name. A null job or a null Environment gives
    /// the empty string, which GetStorageUnitAttrib_ProtectionGroupStorageType would turn into
    /// "Protection Group: " with nothing after it if passed on.
    /// </summary>
    public static string GetProtectionGroupType(global::Cohesity.ProtectionJob? protectionGroup)
    {
        var s = string.Empty;

        if (protectionGroup?.Environment is null) return s;

        // The switch compares codes ordinally and case-sensitively, so "kvmware" misses the
        // "kVMware" case and falls to the default.
        switch (protectionGroup.Environment)
        {
            case "kVMware":
                s = "VMware";
                break;
            case "kHyperV":
                s = "HyperV";
                break;
            case "kSQL":
                s = "SQL";
                break;
            case "kView":
                s = "View";
                break;
            case "kPuppeteer":
                s = "Puppeteer (Remote Adapter)";
                break;
            case "kPhysical":
                s = "Physical";
                break;
            case "kPure":
                s = "Pure Storage";
                break;
            case "kNimble":
                s = "Nimble Storage";
                break;
            case "kAzure":
                s = "Azure";
                break;
            case "kNetapp":
                s = "NetApp";
                break;
            case "kAgent":
                s = "Agent";
                break;
            case "kGenericNas":
                s = "Generic NAS";
                break;
            case "kAcropolis":
                s = "Acropolis";
                break;
            case "kPhysicalFiles":
                s = "Physical Files";
                break;
            case "kIsilon":
                s = "Dell EMC Isilon";
                break;
            case "kGPFS":
                s = "IBM GPFS";
                break;
            case "kKVM":
                s = "KVM";
                break;
            case "kAWS":
                s = "AWS";
                break;
            case "kAwsS3":
                s = "AWS S3";
                break;
            case "kAWSSnapshotManager":
                s = "AWS Snapshot Manager";
                break;
            case "kExchange":
                s = "Exchange";
                break;
            case "kHyperVVSS":
                s = "HyperV VSS";
                break;
            case "kOracle":
                s = "Oracle";
                break;
            case "kGCP":
                s = "Google Cloud Platform (GCP)";
                break;
            case "kFlashBlade":
                s = "FlashBlade";
                break;
            case "kAWSNative":
                s = "AWS Native";
                break;
            case "kO365":
                s = "Office 365";
                break;
            case "kO365Outlook":
                s = "Office 365 Outlook";
                break;
            case "kO365Exchange":
                s = "Office 365 Exchange";
                break;
            case "kO365OneDrive":
                s = "Office 365 One Drive";
                break;
            case "kO365Sharepoint":
                s = "Office 365 Sharepoint";
                break;
            case "kO365Teams":
                s = "Office 365 Teams";
                break;
            case "kO365PublicFolders":
                s = "Office 365 Public Folders";
                break;
            case "kO365Group":
                s = "Office 365 Group";
                break;
            case "kHyperFlex":
                s = "HyperFlex";
                break;
            case "kGCPNative":
                s = "GCP Native";
                break;
            case "kAzureNative":
                s = "Azure Native";
                break;
            case "kKubernetes":
                s = "Kubernetes";
                break;
            case "kElastifile":
                s = "Elastifile";
                break;
            case "kAD":
                s = "Active Directory (AD)";
                break;
            case "kRDSSnapshotManager":
                s = "AWS RDS";
                break;
            case "kCassandra":
                s = "Cassandra";
                break;
            case "kMongoDB":
                s = "MongoDB";
                break;
            case "kCouchbase":
                s = "Couchbase";
                break;
            case "kHdfs":
                s = "HDFS";
                break;
            case "kHive":
                s = "Hive";
                break;
            case "kHBase":
                s = "HBase";
                break;
            case "kVCD":
                s = "VCD";
                break;
            case "kRemoteAdapter":
                s = "Remote Adapter";
                break;
            case "kIbmFlashSystem":
                s = "kIbmFlashSystem";
                break;
            case "kAuroraSnapshotManager":
                s = "Aurora Snapshot Manager";
                break;
            case "kUDA":
                s = "UDA";
                break;
            case "kSfdc":
                s = "Sfdc";
                break;
            default:
                // Codes not listed fall back to the code minus one leading lowercase 'k', so
                // "kNewThing" becomes "NewThing", while a code without that prefix, such as "Foo",
                // comes back unchanged. An explicit case is needed only when the stripped code is
                // not the wanted label.
                s = protectionGroup.Environment.StartsWith('k') ? protectionGroup.Environment.Substring(1) : protectionGroup.Environment;
                break;
        }

        return s;
    }

    /// <summary>
    /// Reduces a storage domain's storage policy to an encryption label. The result is "No" when
    /// details are null or the policy is kEncryptionNone. It is an AES key size and mode such as
    /// "AES-256-GCM" for kEncryptionStrong or "AES-128-CBC" for kEncryptionWeak. It is "Yes" when
    /// encryption is on but the mode is missing or unrecognised.
    /// </summary>
    public static string GetStorageDomainEncryption(StorageDomainDetailsResponse? details)
    {
        string encryption = TextConstants.No;

        if (details is not null)
        {
            // A non-null details whose StoragePolicy or EncryptionPolicy is null becomes "" here,
            // which matches no case and reaches the default branch, so it reports "Yes", not "No".
            switch (details?.StoragePolicy?.EncryptionPolicy ?? "")
            {
                // Leaves the initial "No" in place.
                case "kEncryptionNone":
                    break;
                case "kEncryptionStrong":
                    // Strong maps to 256-bit labels; kGCM and kCBC are the only modes spelled out,
                    // and any other or missing mode yields the generic "Yes".
                    switch (details?.StoragePolicy?.AESEncryptionMode ?? "")
                    {
                        case "kGCM":
                            encryption = "AES-256-GCM";
                            break;
                        case "kCBC":
                            encryption = "AES-256-CBC";
                            break;
                        default:
                            encryption = TextConstants.Yes;
                            break;
                    }

                    break;
                case "kEncryptionWeak":
                    // Weak mirrors the strong branch with 128-bit labels.
                    switch (details.StoragePolicy?.AESEncryptionMode ?? "")
                    {
                        case "kGCM":
                            encryption = "AES-128-GCM";
                            break;
                        case "kCBC":
                            encryption = "AES-128-CBC";
                            break;
                        default:
                            encryption = TextConstants.Yes;
                            break;
                    }

                    break;
                // Any unlisted policy code is counted as encrypted and reported as "Yes".
                default:
                    encryption = TextConstants.Yes;
                    break;
            }
        }

        return encryption;
    }

    /// <summary>
    /// Answers "No" only when the WORM retention type is exactly kNone, or when policy,
    /// DatalockConfig or WormRetentionType is null. kCompliance, kAdministrative or any other
    /// string gives "Yes". The comparison is exact, so a differently cased "knone" also counts as
    /// "Yes".
    /// </summary>
    public static string GetPolicyImmutabilityStatus(PolicyResponse? policy)
    {
        return (policy?.DatalockConfig?.WormRetentionType ?? WormRetentionTypeConstants.None) == WormRetentionTypeConstants.None
            ? TextConstants.No
            : TextConstants.Yes;
    }

    /// <summary>
    /// Returns the retention type with one leading 'k' removed, so "kCompliance" becomes
    /// "Compliance". A null anywhere in the chain falls back to kNone and so yields "None". Unlike
    /// GetPolicyImmutabilityStatus this keeps the distinct values, so the two can be paired on one
    /// policy as a status and its mode.
    /// </summary>
    public static string GetPolicyImmutabilityMode(PolicyResponse? policy)
    {
        var s = (policy?.DatalockConfig?.WormRetentionType ?? WormRetentionTypeConstants.None);
        if (s.StartsWith('k')) s = s.Substring(1);
        return s;
    }

    #region Storage Unit Attributes

    #region Cluster
    /// <summary>
    /// Cluster-level (Tier 1) name attribute. The name builders set IsVisible but leave IsAttribute
    /// at the type's default, whereas the type and metric builders set IsAttribute to true.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_StorageName(Guid id, string storageName)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.StorageName,
            Value = storageName,
            Tier = 1,
            IsVisible = true
        };
    }

    /// <summary>
    /// Marks the unit as a cluster through the Storage Type attribute, which is visible and flagged
    /// as an attribute.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_StorageTypeCluster(Guid id)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.StorageType,
            Value = StorageUnitTypes.Cluster,
            Tier = 1,
            IsVisible = true,
            IsAttribute = true
        };
    }

    /// <summary>
    /// Carries the cluster id as given, visible at Tier 1 and, like the name, without IsAttribute
    /// set.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_ClusterId(Guid id, string clusterId)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.ClusterId,
            Value = clusterId,
            Tier = 1,
            IsVisible = true
        };
    }

    /// <summary>
    /// Raw sizes are written with long.ToString, so 1048576 becomes "1048576" with no unit or
    /// grouping. The hidden metric builders that follow share this shape and differ only in Name
    /// and value.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_PreDedup(Guid id, long preDedup)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.PreDedup,
            Value = preDedup.ToString(),
            Tier = 1,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    
    public static StorageUnitAttribute GetStorageUnitAttrib_PostDedup(Guid id, long postDedup)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.PostDedup,
            Value = postDedup.ToString(),
            Tier = 1,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    
    /// <summary>
    /// Doubles use double.ToString, which follows the current culture: 2.5 prints as "2.5" or "2,5"
    /// depending on the thread's culture, and a -1 from GetRatio prints as "-1".
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_DedupFactor(Guid id, double dedupRatio)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.DedupFactor,
            Value = dedupRatio.ToString(),
            Tier = 1,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    public static StorageUnitAttribute GetStorageUnitAttrib_PreComp(Guid id, long preComp)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.PreComp,
            Value = preComp.ToString(),
            Tier = 1,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    
    public static StorageUnitAttribute GetStorageUnitAttrib_PostComp(Guid id, long postComp)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.PostComp,
            Value = postComp.ToString(),
            Tier = 1,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    
    /// <summary>
    /// Same shape as the dedup ratio, stored under the Comp Ratio label.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_CompressionFactor(Guid id, double compRatio)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.CompressionFactor,
            Value = compRatio.ToString(),
            Tier = 1,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    /// <summary>
    /// The cluster-level flag gives only Yes or No, whereas the storage domain builder can report a
    /// cipher name.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_Encryption(Guid id, bool encryption)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.Encryption,
            Value = encryption ? TextConstants.Yes : TextConstants.No,
            Tier = 1,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    /// <summary>
    /// Model, serial and version strings pass through unchanged, so a null input stays null in
    /// Value.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_Model(Guid id, string model)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.Model,
            Value = model,
            Tier = 1,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    public static StorageUnitAttribute GetStorageUnitAttrib_Serial(Guid id, string serial)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.Serial,
            Value = serial,
            Tier = 1,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    public static StorageUnitAttribute GetStorageUnitAttrib_Version(Guid id, string version)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.Version,
            Value = version,
            Tier = 1,
            IsVisible = false,
            IsAttribute = true
        };
    }

    #endregion
    
    #region Protection Groups
    
    #region Protection Group
    
    /// <summary>
    /// The name is the literal "Cluster" because StorageUnitAttributeConsts holds no such key, so
    /// renaming it means editing this builder and GetStorageUnitAttrib_StorageDomainCluster alike.
    /// It stores the given cluster name on a Tier 2 unit, hidden from view.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_ProtectionGroupCluster(Guid id, string clusterName)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = "Cluster",
            Value = clusterName,
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    /// <summary>
    /// Same label as the cluster name attribute but at Tier 2, so the label alone does not tell a
    /// cluster's name from a group's.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_ProtectionGroupStorageName(Guid id, string protectionGroupName)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.StorageName,
            Value = protectionGroupName,
            Tier = 2,
            IsVisible = true
        };
    }
    
    /// <summary>
    /// Fills the "Protection Group: {0}" template, so a type of "VMware" yields "Protection Group:
    /// VMware". Braces are read only from the template, never from protectionGroupType.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_ProtectionGroupStorageType(Guid id, string protectionGroupType)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.StorageType,
            Value = string.Format(StorageUnitTypes.ProtectionGroup, protectionGroupType),
            Tier = 2,
            IsAttribute = true,
            IsVisible = true
        };
    }
    
    /// <summary>
    /// Group-level metrics repeat the cluster builders at Tier 2. Because the labels are shared,
    /// consumers must use Tier and StorageUnitKey to tell the levels apart.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_ProtectionGroupPreDedup(Guid id, long preDedup)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.PreDedup,
            Value = preDedup.ToString(),
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    public static StorageUnitAttribute GetStorageUnitAttrib_ProtectionGroupPostDedup(Guid id, long postDedup)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.PostDedup,
            Value = postDedup.ToString(),
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    public static StorageUnitAttribute GetStorageUnitAttrib_ProtectionGroupDedupFactor(Guid id, double dedupRatio)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.DedupFactor,
            Value = dedupRatio.ToString(),
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    public static StorageUnitAttribute GetStorageUnitAttrib_ProtectionGroupPreComp(Guid id, long preComp)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.PreComp,
            Value = preComp.ToString(),
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    public static StorageUnitAttribute GetStorageUnitAttrib_ProtectionGroupPostComp(Guid id, long postComp)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.PostComp,
            Value = postComp.ToString(),
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    public static StorageUnitAttribute GetStorageUnitAttrib_ProtectionGroupCompressionFactor(Guid id, double compFactor)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.CompressionFactor,
            Value = compFactor.ToString(),
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    
    /// <summary>
    /// Expects the "Yes"/"No" text from GetPolicyImmutabilityStatus, though any string is stored as
    /// given.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_ProtectionGroupImmutabilityStatus(Guid id, string status)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.ImmutabilityStatus,
            Value = status,
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    
    /// <summary>
    /// Pairs with GetPolicyImmutabilityMode, whose output, such as "Compliance" or "None", is
    /// stored unchanged.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_ProtectionGroupImmutabilityMode(Guid id, string mode)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.ImmutabilityMode,
            Value = mode,
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    /// <summary>
    /// The count goes out through int.ToString under a label that reads in days, so callers should
    /// pass a day count.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_ProtectionGroupMaximumLock(Guid id, int qty)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.MaximumLock,
            Value = qty.ToString(),
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    /// <summary>
    /// Same as the maximum, under the Min Lock Days label.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_ProtectionGroupMinimumLock(Guid id, int qty)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.MinimumLock,
            Value = qty.ToString(),
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    #endregion
    
    #region Storage Domain (ViewBox)
    
    /// <summary>
    /// Twin of the protection group cluster attribute, also using the literal "Cluster" name at
    /// Tier 2.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_StorageDomainCluster(Guid id, string clusterName)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = "Cluster",
            Value = clusterName,
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    public static StorageUnitAttribute GetStorageUnitAttrib_StorageDomainStorageName(Guid id, string StorageDomainName)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.StorageName,
            Value = StorageDomainName,
            Tier = 2,
            IsVisible = true
        };
    }
    
    /// <summary>
    /// Storage domains get the fixed "Storage Domain" type; unlike protection groups, the label
    /// carries no per-domain detail.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_StorageDomainStorageType(Guid id)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.StorageType,
            Value = StorageUnitTypes.StorageDomain,
            Tier = 2,
            IsAttribute = true,
            IsVisible = true
        };
    }
    
    /// <summary>
    /// Storage domain sizes and ratios follow the same hidden Tier 2 pattern as the protection
    /// group ones.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_StorageDomainPreDedup(Guid id, long preDedup)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.PreDedup,
            Value = preDedup.ToString(),
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    public static StorageUnitAttribute GetStorageUnitAttrib_StorageDomainPostDedup(Guid id, long postDedup)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.PostDedup,
            Value = postDedup.ToString(),
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    public static StorageUnitAttribute GetStorageUnitAttrib_StorageDomainDedupFactor(Guid id, double dedupRatio)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.DedupFactor,
            Value = dedupRatio.ToString(),
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    public static StorageUnitAttribute GetStorageUnitAttrib_StorageDomainPreComp(Guid id, long preComp)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.PreComp,
            Value = preComp.ToString(),
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    public static StorageUnitAttribute GetStorageUnitAttrib_StorageDomainPostComp(Guid id, long postComp)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.PostComp,
            Value = postComp.ToString(),
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    public static StorageUnitAttribute GetStorageUnitAttrib_StorageDomainCompressionFactor(Guid id, double compFactor)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.CompressionFactor,
            Value = compFactor.ToString(),
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    /// <summary>
    /// The only builder that interprets its input. It delegates to GetStorageDomainEncryption, so
    /// null details store "No" while details without a storage policy store "Yes".
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_StorageDomainEncryption(Guid id, StorageDomainDetailsResponse? details)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = StorageUnitAttributeConsts.Encryption,
            Value = GetStorageDomainEncryption(details),
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
    
    #endregion
    
    #endregion
    #endregion
}
