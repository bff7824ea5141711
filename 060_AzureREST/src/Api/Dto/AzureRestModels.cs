/*
 * Deserialization shapes for Azure REST responses: backup retention policies, storage accounts,
 * tenants and virtual machines. Only Retentionpolicy has logic: it turns a policy's retention
 * duration into days, adds them to a job start time and converts the result with ToSelrifenDate.
 * Both expiration methods go through the private GetRetention converter and differ only in which
 * duration they try first. The other classes are plain property bags whose names match the JSON
 * fields, except TenantDto, which maps its names with attributes.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;

namespace AzureREST.Api.Dto;

public class Retentionpolicy
{
    public string retentionPolicyType { get; set; }
    public PolicyRetentionduration retentionDuration { get; set; }
    /// <summary>
    /// The four schedule slots share one type, and each may be null; the expiration methods read
    /// only its retentionDuration.
    /// </summary>
    public PolicyDailyschedule dailySchedule { get; set; }
    public PolicyDailyschedule weeklySchedule { get; set; }
    public PolicyDailyschedule monthlySchedule { get; set; }
    public PolicyDailyschedule yearlySchedule { get; set; }

  /// <summary>
  /// Converts a count in a unit to whole days, taking a month as 30 days and a year as 365, and
  /// matches the unit ignoring case. A null count, a null or empty unit or an unknown unit gives 0,
  /// which callers treat as no retention. Example: count 4 with "Weeks" gives 28.
  /// </summary>
  private int GetRetention(string frequency, int? duration)
  {
    if (!duration.HasValue || string.IsNullOrEmpty(frequency))
    {
      return 0;
    }
    switch (frequency.ToLower())
    {
      case "days":
        return duration!.Value;
      case "weeks":
        return (duration * 7) ?? 0;
      case "months":
        return (duration * 30) ?? 0;
      case "years":
        return (duration * 365) ?? 0;
      default:
        return 0;
    }
  }

  /// <summary>
  /// Uses the first duration that yields a nonzero day count, checked in this order: daily, weekly,
  /// monthly, yearly, then the top-level retentionDuration. Returns null for an empty start time,
  /// when no duration yields days, or when parsing or conversion throws.
  /// </summary>
  public long? GetExpirationTime(string jobStartTime)
  {
    if (string.IsNullOrEmpty(jobStartTime))
    {
      return null;
    }
    
    try
    {
      long? expireDate = null;
      var retDays = 0;
      if (dailySchedule?.retentionDuration != null)
      {
        retDays = GetRetention(dailySchedule?.retentionDuration?.durationType,
                               dailySchedule?.retentionDuration?.count);
      }
      // Each later check runs only while retDays is still 0, so an earlier schedule wins even if a
      // later one is longer.
      if (retDays == 0)
      {
        if (weeklySchedule?.retentionDuration != null)
        {
          retDays = GetRetention(weeklySchedule?.retentionDuration?.durationType,
                               weeklySchedule?.retentionDuration?.count);
        }
      }
      if (retDays == 0)
      {
        if (monthlySchedule?.retentionDuration != null)
        {
          retDays = GetRetention(monthlySchedule?.retentionDuration?.durationType,
                               monthlySchedule?.retentionDuration?.count);
        }
      }
      if (retDays == 0)
      {
        if (yearlySchedule?.retentionDuration != null)
        {
          retDays = GetRetention(yearlySchedule?.retentionDuration?.durationType,
                               yearlySchedule?.retentionDuration?.count);
        }
      }
      if(retDays == 0 && retentionDuration != null)
      {
        retDays = GetRetention(retentionDuration.durationType,
                               retentionDuration.count);
      }
      
      if (retDays > 0)
      {
        // DateTime.Parse follows current culture rules and throws on unparseable input; the catch
        // below logs that and returns null.
        DateTime expire = DateTime.Parse(jobStartTime);
        
        expire = expire.AddDays(retDays);
        expireDate = expire.ToSelrifenDate();
      }

      return expireDate;
    }
    catch (Exception ex)
    {
      Logger.LogError("Error Getting Expiration Time ", ex);
      return null;
    }
  }

  /// <summary>
  /// Works like GetExpirationTime but in the opposite order: the top-level retentionDuration is
  /// tried first, and only if it gives 0 is the one schedule named by frequencySchedule used.
  /// Example: top-level 30 days and daily 7 days gives 30 here but 7 from GetExpirationTime.
  /// </summary>
  public long? GetVaultExpirationTime(string jobStartTime, string frequencySchedule)
  {
    if (string.IsNullOrEmpty(jobStartTime) || string.IsNullOrEmpty(frequencySchedule))
    {
      return null;
    }

    long? expireDate = null;
    var retDays = 0;

    try
    {
      if (retentionDuration != null)
      {
        retDays = GetRetention(retentionDuration.durationType,
                               retentionDuration.count);
      }

      if (retDays == 0)
      {
        // Matching ignores case. Any value other than daily, weekly, monthly or yearly leaves
        // retDays at 0, so the result is null. A named schedule that is null also gives 0 through
        // the null-conditional chain.
        switch (frequencySchedule.ToLower())
        {
          case "daily":
            retDays = GetRetention(dailySchedule?.retentionDuration?.durationType,
                                   dailySchedule?.retentionDuration?.count);
            break;
          case "weekly":
            retDays = GetRetention(weeklySchedule?.retentionDuration?.durationType,
                                   weeklySchedule?.retentionDuration?.count);
            break;
          case "monthly":
            retDays = GetRetention(monthlySchedule?.retentionDuration?.durationType,
                                   monthlySchedule?.retentionDuration?.count);
            break;
          case "yearly":
            retDays = GetRetention(yearlySchedule?.retentionDuration?.durationType,
                                   yearlySchedule?.retentionDuration?.count);
            break;
        }
      }

      if (retDays > 0)
      {
        DateTime expire = DateTime.Parse(jobStartTime);

        expire = expire.AddDays(retDays);
        expireDate = expire.ToSelrifenDate();
      }

      return expireDate;
    }
    catch (Exception ex)
    {
      Logger.LogError("Error Getting Vault Expiration Time ", ex);
      // expireDate is assigned only as the last step inside the try, so here it is still null.
      return expireDate;

    }
  }
}

public class PolicyDailyschedule
{
    public List<DateTime> retentionTimes { get; set; }
    public PolicyRetentionduration retentionDuration { get; set; }
}

public class PolicyRetentionduration
{
    /// <summary>
    /// Nullable, so a count missing from the JSON stays null, and GetRetention maps that to 0 days.
    /// </summary>
    public int? count { get; set; }
    public string durationType { get; set; }
}

public class VaultRetentionPolicy
{
    public int? snapshotRetentionInDays { get; set; }
    /// <summary>
    /// A full Retentionpolicy, so its expiration methods can be called on it directly.
    /// </summary>
    public Retentionpolicy vaultRetention { get; set; }
}

public class StorageAccountDto : BaseAzureResourceDto
{
  public StorageAccountPropertiesDto properties { get; set; }

}

public class StorageAccountPropertiesDto
{
  public DateTime creationTime { get; set; }
  public StorageAccountEncryptionDto encryption { get; set; }
}

public class StorageAccountEncryptionDto
{
  public string keySource { get; set; }
  public StorageAccountEncryptionServicesDto services { get; set; }
  /// <summary>
  /// These nullable bools, like those in the service entries, stay null when the response leaves
  /// the field out, which keeps "absent" apart from false.
  /// </summary>
  public bool? requireInfrastructureEncryption { get; set; }
}

public class StorageAccountEncryptionServicesDto
{
  public StorageAccountEncryptionServiceDto blob { get; set; }
  public StorageAccountEncryptionServiceDto file { get; set; }
  public StorageAccountEncryptionServiceDto table { get; set; }
  public StorageAccountEncryptionServiceDto queue { get; set; }
}

public class StorageAccountEncryptionServiceDto
{
  public bool? enabled { get; set; }
  public string keyType { get; set; }
  public DateTime? lastEnabledTime { get; set; }
}

public class TenantDto
{
    /// <summary>
    /// The attributes bind the camel-case JSON names to these Pascal-case properties for
    /// Newtonsoft.Json, while the other classes rely on their property names matching the JSON.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("tenantId")]
    public string TenantId { get; set; }
    
    [Newtonsoft.Json.JsonProperty("defaultDomain")]
    public string DefaultDomain { get; set; }
    
}

public class VirtualMachineDto: BaseAzureResourceDto
{
  public VmProperties properties { get; set; }
}

public class VmProperties
{
    public string vmId { get; set; }
    public Hardwareprofile hardwareProfile { get; set; }
    public Storageprofile storageProfile { get; set; }
    public Osprofile osProfile { get; set; }
    public Networkprofile networkProfile { get; set; }
    public Diagnosticsprofile diagnosticsProfile { get; set; }
    public string provisioningState { get; set; }
}


public class Hardwareprofile
{
    public string vmSize { get; set; }

}

public class Storageprofile
{
    public Imagereference imageReference { get; set; }
    public Osdisk osDisk { get; set; }
}

public class Imagereference
{
    public string publisher { get; set; }
    public string offer { get; set; }
    public string sku { get; set; }
    public string version { get; set; }
    public string exactVersion { get; set; }
}

public class Osdisk
{
    public string osType { get; set; }
    public string name { get; set; }
    public string createOption { get; set; }
    public string caching { get; set; }
    public Manageddisk managedDisk { get; set; }
}

public class Manageddisk
{
    public string id { get; set; }
}

public class Osprofile
{
    public string computerName { get; set; }
    public string adminUsername { get; set; }
    public Windowsconfiguration windowsConfiguration { get; set; }
    /// <summary>
    /// A plain bool, so a missing field reads as false rather than null.
    /// </summary>
    public bool allowExtensionOperations { get; set; }
    public bool requireGuestProvisionSignal { get; set; }
}

public class Windowsconfiguration
{
    public bool provisionVMAgent { get; set; }
    public bool enableAutomaticUpdates { get; set; }
}

public class Networkprofile
{
    public Networkinterface[] networkInterfaces { get; set; }
}

public class Networkinterface
{
    public string id { get; set; }
}

public class Diagnosticsprofile
{
    public Bootdiagnostics bootDiagnostics { get; set; }
}

public class Bootdiagnostics
{
    public bool enabled { get; set; }
    public string storageUri { get; set; }
}
