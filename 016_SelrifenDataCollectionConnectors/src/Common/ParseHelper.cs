/*
 * Turns raw storage-system API responses into capacity figures, compression ratios, encryption and
 * version strings, and then wraps those values in StorageUnitAttribute records for either the
 * appliance (Tier 1) or a single MTree (Tier 2). The capacity and ratio helpers return -1 when the
 * input is missing or unusable, so callers can tell "no data" apart from a real number. The Tier 1
 * and Tier 2 attribute factories hard-code the same display names that StorageUnitAttributeConsts
 * defines, so a rename has to be made in both places. The class holds no state, and its methods
 * can be called in any order.
 */
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using DataDomain.Dto;
using System.Text.RegularExpressions;
using Selrifen.DataCollection.Connectors.DataDomain.Domain;

namespace Selrifen.DataCollection.Connectors.DataDomain.Infra.Common;

public static class ParseHelper
{
    /// <summary>
    /// Prefers the tier whose name is "total" (case-insensitive) and applies the selector to that
    /// row alone. Only when there is no such row does it add the selector's result over every tier
    /// row. The double result is truncated to long in both cases.
    /// </summary>
    public static long GetFileSystemCapacity(FileSystemsResponse fileSystemResponse, Func<SystemTierSpaceInfo, double> selector)
    {
       // A null or empty tier list gives -1 rather than 0, which marks the capacity as
       // unavailable.
       if(fileSystemResponse?.FsDetailedSpaceInfo?.SystemTierSpaceInfo is null || fileSystemResponse?.FsDetailedSpaceInfo?.SystemTierSpaceInfo.Count == 0)
        {
            return -1;
        }
        var totalRow = fileSystemResponse.FsDetailedSpaceInfo.SystemTierSpaceInfo.FirstOrDefault(t => t.Tier.Equals("total", StringComparison.OrdinalIgnoreCase));
       
        if (totalRow != null)
        {
            return (long)selector(totalRow);
        }

        // Example: tiers "active" = 100.7 and "cloud" = 50.2 with no total row sum to 150.9, which
        // becomes 150.
        return (long)fileSystemResponse.FsDetailedSpaceInfo.SystemTierSpaceInfo.Sum(selector);
    }

    public static double GetCompRatio(long preComp, long postComp)
    {
        // A zero post-comp value would divide by zero, and a negative value on either side has no
        // meaning, so both cases fall back to -1.
        if (postComp <= 0 || preComp <= 0)
        {
            return -1;
        }
        // Pre-comp over post-comp. For example, 1000 and 250 give 4, which is then passed through
        // the Round(2) extension.
        return (preComp / (double)postComp).Round(2);
    }

    /// <summary>
    /// Works like GetFileSystemCapacity, but the selector may return null per row. A null or zero
    /// total also falls back to -1.
    /// </summary>
    public static long GetMTreeCapacity(MTreeCompressionStatsResponse mtreeCompressionStats, Func<MtreeCompressionInfo30, double?> selector)
    {
      
        if (mtreeCompressionStats?.MtreeCompressionInfo is null || mtreeCompressionStats.MtreeCompressionInfo.Count == 0)
        {
            return -1;
        }

        var totalRow = mtreeCompressionStats.MtreeCompressionInfo.FirstOrDefault(t => t.Tier.Equals("total", StringComparison.OrdinalIgnoreCase));
        if (totalRow != null)
        {
            // A total row whose selected value is null gives -1.
            return (long)selector(totalRow).GetValueOrDefault(-1);
        }

        // Without a total row, rows whose selector returns null are skipped and the rest are
        // added. For example, 10, null and 5 give 15. The selector runs twice on each row.
        var val = (long)mtreeCompressionStats.MtreeCompressionInfo.Where(t => selector(t) is not null)
           .Sum(t => selector(t).GetValueOrDefault());

        // An all-null or all-zero sum is reported as -1, so a genuine zero capacity cannot be told
        // apart from missing data.
        if (val == 0)
        {
            val = -1;
        }

        return val;
    }

    /// <summary>
    /// Looks only at the last two StatsCapacity entries, or at all of them when there are two or
    /// fewer. It picks a TierDataWritten row whose CompressionFactor is non-zero. Returns null when
    /// the list is null.
    /// </summary>
    public static TierDataWritten GetLastValidCapacityStats(List<StatsCapacity> statsCapacity)
    {
        TierDataWritten capacity = null;

        if(statsCapacity != null)
        {
            // Example: Count 5 gives statStart 3, so indices 4 and then 3 are scanned. Count 2
            // gives 0, so both entries are scanned.
            var statStart = statsCapacity.Count > 2 ? statsCapacity.Count - 2 : 0; ;
                
            for(int s= statsCapacity.Count-1; s>= statStart; s--)
            {
                var stats = statsCapacity[s];
                
                if(stats?.TierDataWritten != null)
                {
                    for (int j = stats.TierDataWritten.Count - 1; j >= 0; j--)
                    {
                        var retUsage = stats?.TierDataWritten?[j];
                        // Each match overwrites the previous one, and both loops run backwards.
                        // The result is therefore the match found last in the scan: the lowest
                        // inner index within the lowest stats index in the window.
                        if (retUsage != null && retUsage.CompressionFactor != 0)
                        {
                            capacity = retUsage;
                        }
                    }
                }
            }            
        }

        // When no row has a non-zero factor, falls back to the first row of the final entry, even
        // if its factor is zero. This can still be null.
        capacity ??= statsCapacity?.LastOrDefault()?.TierDataWritten?.FirstOrDefault();

        return capacity;
    }

    /// <summary>
    /// Chooses which encryption entry applies from the tiers present in the MTree's capacity usage.
    /// The result is "Yes", "No", or "Unavailable" when the encryption response has no info list.
    /// </summary>
    public static string GetMtreeEncryption(Mtree mtree, FileSystemsEncryptionsResponse fileSystemEncryptionResponse)
    {
        var encryptionEnabled = false;

        if (fileSystemEncryptionResponse?.EncryptionInfo == null)
        {
            return "Unavailable";
        }

        // "active" is checked first, so an MTree with both active and cloud usage reports the
        // active tier's setting. Tier names here are compared case-sensitively, unlike the "total"
        // lookups above.
        if (mtree?.CapacityUsageDetails?.Exists(d => d.Tier == "active") ?? false)
        {
            encryptionEnabled = fileSystemEncryptionResponse?.EncryptionInfo?.Where(en => en.Tier == "active")?.FirstOrDefault()?.Enabled ?? false;
        }
        else if (mtree?.CapacityUsageDetails?.Exists(d => d.Tier == "cloud") ?? false)
        {
            // A cloud usage row is matched to the encryption entry named "cloud_unit", not
            // "cloud".
            encryptionEnabled = fileSystemEncryptionResponse?.EncryptionInfo?.Where(en => en.Tier == "cloud_unit")?.FirstOrDefault()?.Enabled ?? false;
        }
        else
        {
            // An MTree with neither tier, or with no usage details at all, takes the first
            // encryption entry. An empty list gives "No".
            encryptionEnabled = fileSystemEncryptionResponse?.EncryptionInfo?.FirstOrDefault()?.Enabled ?? false;
        }

        return encryptionEnabled ? "Yes" : "No";
    }

    public static string GetApplianceEncryption(FileSystemsEncryptionsResponse fileSystemEncryptionResponse)
    {
        if (fileSystemEncryptionResponse?.EncryptionInfo != null)
        {
            // Uses the "active" entry's Enabled value. The first entry is used only when that
            // lookup yields null, for example when no active entry exists.
            var encryptionEnabled = fileSystemEncryptionResponse?.EncryptionInfo
                     ?.Where(en => en.Tier == "active")?.FirstOrDefault()?.Enabled ??
                     fileSystemEncryptionResponse?.EncryptionInfo?.FirstOrDefault()?.Enabled;

            return (encryptionEnabled ?? false) ? "Yes" : "No";
        }

        return "Unavailable";
    }

    /// <summary>
    /// Returns just the version number. A null version gives an empty string.
    /// </summary>
    public static string GetApplianceVersion(SystemResponse systemResponse)
    {
        var text = systemResponse?.Version ?? string.Empty;
        var cleanText = text;
        var pref = "Data Domain OS ";
        // The fixed OS prefix is removed first so that the remaining text starts at the version.
        if (text.StartsWith(pref))
        {
            cleanText = text[pref.Length..];
        }

        Regex regex = new Regex(@"\b\d+(\.\d+)+(-\d+)?\b");
        Match match = regex.Match(cleanText);

        if (match.Success)
            return match.Value;

        return cleanText;
    }

    /// <summary>
    /// The appliance-level factories all build hidden Tier 1 attributes keyed by the storage unit
    /// id. Only the storage name and storage type are visible.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_Model(Guid id, string model)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Model", Value = model, Tier = 1, IsVisible = false, IsAttribute = true };
    }

    public static StorageUnitAttribute GetStorageUnitAttrib_Serial(Guid id, string serial)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Serial Number", Value = serial, Tier = 1, IsVisible = false, IsAttribute = true };
    }

    public static StorageUnitAttribute GetStorageUnitAttrib_Version(Guid id, string version)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Software Version", Value = version, Tier = 1, IsVisible = false, IsAttribute = true };
    }
    public static StorageUnitAttribute GetStorageUnitAttrib_EOSL(Guid id, string eosl)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "EOSL", Value = eosl, Tier = 1, IsVisible = false, IsAttribute = true };
    }
    public static StorageUnitAttribute GetStorageUnitAttrib_Encryption(Guid id, string encryption)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Encryption", Value = encryption, Tier = 1, IsVisible = false, IsAttribute = true };
    }

    public static StorageUnitAttribute GetStorageUnitAttrib_Clenable(Guid id, long cleanable)
    {
        // Numbers are turned into strings with the current culture, so the decimal separator in
        // Value follows the host's settings.
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Cleanable", Value = cleanable.ToString(), Tier = 1, IsVisible = false, IsAttribute = true };
    }

    public static StorageUnitAttribute GetStorageUnitAttrib_CompressionFactor(Guid id, double compRatio)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Comp Ratio", Value = compRatio.ToString(), Tier = 1, IsVisible = false, IsAttribute = true };
    }

    public static StorageUnitAttribute GetStorageUnitAttrib_PostComp(Guid id, long used)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Post-Comp", Value = used.ToString(), Tier = 1, IsVisible = false, IsAttribute = true };
    }

    public static StorageUnitAttribute GetStorageUnitAttrib_PreComp(Guid id, long preComp)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Pre-Comp", Value = preComp.ToString(), Tier = 1, IsVisible = false, IsAttribute = true };
    }

    /// <summary>
    /// The systemResponse is dereferenced without a null check here, unlike
    /// GetStorageUnitAttrib_MtreeAppliance. IsAttribute is not set, so it keeps its default.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_StorageName(Guid id, SystemResponse systemResponse)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Storage Name", Value = systemResponse.Name ?? string.Empty, Tier = 1, IsVisible = true };
    }

    public static StorageUnitAttribute GetStorageUnitAttrib_StorageTypeAppliance(Guid id)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Storage Type", Value = "Appliance", Tier = 1, IsVisible = true, IsAttribute = true };
    }

    /// <summary>
    /// The MTree-level factories build the same kind of records at Tier 2, keyed by the MTree's
    /// storage unit id.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_MtreeImmutabilityStatus(Guid id, string status)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Immutability Status (Lock Enabled)", Value = status, Tier = 2, IsVisible = false, IsAttribute = true };
    }
    public static StorageUnitAttribute GetStorageUnitAttrib_MtreeImmutabilityMode(Guid id, string mode)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Immutability Mode", Value = mode, Tier = 2, IsVisible = false, IsAttribute = true };
    }
    public static StorageUnitAttribute GetStorageUnitAttrib_MtreeMaximumLock(Guid id, int qty)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Max Lock Days", Value = qty.ToString(), Tier = 2, IsVisible = false, IsAttribute = true };
    }
    public static StorageUnitAttribute GetStorageUnitAttrib_MtreeMinimumLock(Guid id, int qty)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Min Lock Days", Value = qty.ToString(), Tier = 2, IsVisible = false, IsAttribute = true };
    }

    public static StorageUnitAttribute GetStorageUnitAttrib_MtreeEncryption(Guid id, string encryption)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Encryption", Value = encryption, Tier = 2, IsVisible = false, IsAttribute = true };
    }

    public static StorageUnitAttribute GetStorageUnitAttrib_MtreeCompressionFactor(Guid id, double compFactor)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Comp Ratio", Value = compFactor.ToString(), Tier = 2, IsVisible = false, IsAttribute = true };
    }

    public static StorageUnitAttribute GetStorageUnitAttrib_MtreePostComp(Guid id, long postComp)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Post-Comp", Value = postComp.ToString(), Tier = 2, IsVisible = false, IsAttribute = true };
    }

    public static StorageUnitAttribute GetStorageUnitAttrib_MtreePreComp(Guid id, long preComp)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Pre-Comp", Value = preComp.ToString(), Tier = 2, IsVisible = false, IsAttribute = true };
    }

    /// <summary>
    /// Links the MTree to its appliance by name. A missing response or name gives an empty string.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_MtreeAppliance(Guid id, SystemResponse systemResponse)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Appliance", Value = systemResponse?.Name ?? "", Tier = 2, IsVisible = false, IsAttribute = true };
    }

    /// <summary>
    /// The visible Tier 2 name row. Like the appliance name row, it leaves IsAttribute at its
    /// default, and mtree must not be null.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_MTreeStorageName(Mtree mtree, Guid id)
    {
        return new StorageUnitAttribute
        {
            StorageUnitKey = id,
            Name = "Storage Name",
            Value = mtree.Name ?? "",
            Tier = 2,
            IsVisible = true
        };
    }

    /// <summary>
    /// Marks the unit as an MTree, the Tier 2 counterpart of the "Appliance" type row.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_MTreeStorageType(Guid id)
    {
        return new StorageUnitAttribute { StorageUnitKey = id, Name = "Storage Type", Value = "MTree", Tier = 2, IsAttribute = true, IsVisible = true };
    }

}
