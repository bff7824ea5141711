/*
 * Converts Renvinex OData views (backup accounts, restores, backups and analysis records) into
 * Selrifen clients and backup jobs. Each public list method walks its input and finds the owning
 * account or tenant by id with FirstOrDefault. Items with no match are skipped, and the rest go to
 * a private per-item mapper. Per-item mappers fill a BackupJob with dates from
 * SelrifenUtils.ToSelrifenDate, "n/a" and -1 placeholders, a level from the static
 * BackupLevelNameMap, and start and finish events. AddJobMessages must run after StartDate and
 * JobDuration are set, because it derives the end time from them.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using Renvinex.RenvinexOdataService;
using static Renvinex.Mappers.RenvinexToSelrifenMapper.Const;

namespace Renvinex.Mappers
{
  internal class RenvinexToSelrifenMapper
  {
    private string BackupServerName { get; set; }
    private string RecoveryServicesVaultName { get; set; }

    /// <summary>
    /// Returns an empty list if either input is null. Otherwise it builds one Client for each
    /// account whose BackupGroupId equals some tenant's Id; accounts with no match are dropped. The
    /// tenant lookup is linear, so the work grows with accounts times tenants.
    /// </summary>
    public List<Client> MapBackupAccountsToClients(List<BackupAccountView> backupAccounts, List<BackupGroupView> renvinexSelectedTenants)
    {
      List<Client> clients = new List<Client>();

      if (backupAccounts == null || renvinexSelectedTenants == null)
      {
        return clients;
      }

      foreach (BackupAccountView accountDto in backupAccounts)
      {
        BackupGroupView accountTenant = renvinexSelectedTenants.FirstOrDefault(x => x.Id == accountDto.BackupGroupId);

        if (accountTenant == null)
        {
          continue;
        }

        Client client = MapBackupAccountToClient(accountDto, accountTenant);
        if (client != null)
        {
          clients.Add(client);
        }
      }

      return clients;
    }

    /// <summary>
    /// Each restore is matched to an account whose Id equals the restore's AccountId. Unmatched
    /// restores are dropped, and the output keeps the input order.
    /// </summary>
    public List<BackupJob> MapRestoresToSelrifenJobs(List<Restores> inputCollection, List<BackupAccountView> backupAccountDtos)
    {
      List<BackupJob> backupJobs = new List<BackupJob>();

      foreach (Restores restoreDto in inputCollection)
      {
        BackupAccountView backupAccountDto = backupAccountDtos.FirstOrDefault(x => x.Id == restoreDto.AccountId);

        if (backupAccountDto == null)
        {
          continue;
        }

        BackupJob backupJob = MapRestoresToSelrifenJob(restoreDto, backupAccountDto);
        if (backupJob != null)
        {
          backupJobs.Add(backupJob);
        }
      }

      return backupJobs;
    }

    /// <summary>
    /// The Backups overload matches on AccountId, and overload resolution picks the Backups
    /// per-item mapper.
    /// </summary>
    public List<BackupJob> MapRenvinexJobsToSelrifenJobs(List<Backups> inputCollection, List<BackupAccountView> backupAccountDtos)
    {
      List<BackupJob> backupJobs = new List<BackupJob>();

      foreach (var backupDto in inputCollection)
      {
        BackupAccountView backupAccountDto = backupAccountDtos.FirstOrDefault(x => x.Id == backupDto.AccountId);
        if (backupAccountDto == null)
        {
          continue;
        }

        BackupJob backupJob = MapRenvinexJobToSelrifenJob(backupDto, backupAccountDto);
        if (backupJob != null)
        {
          backupJobs.Add(backupJob);
        }
      }

      return backupJobs;
    }

    /// <summary>
    /// The Analysis overload matches on BackupAccountId instead of AccountId and goes to the
    /// Analysis per-item mapper.
    /// </summary>
    public List<BackupJob> MapRenvinexJobsToSelrifenJobs(List<Analysis> inputCollection, List<BackupAccountView> backupAccountDtos)
    {
      List<BackupJob> backupJobs = new List<BackupJob>();

      foreach (var backupDto in inputCollection)
      {
        BackupAccountView backupAccountDto = backupAccountDtos.FirstOrDefault(x => x.Id == backupDto.BackupAccountId);
        if (backupAccountDto == null)
        {
          continue;
        }

        BackupJob backupJob = MapRenvinexJobToSelrifenJob(backupDto, backupAccountDto);
        if (backupJob != null)
        {
          backupJobs.Add(backupJob);
        }
      }

      return backupJobs;
    }

    private BackupJob MapRestoresToSelrifenJob(Restores restoresDto, BackupAccountView backupAccountDto)
    {
      if (restoresDto == null || backupAccountDto == null)
      {
        return null;
      }

      // When RestoreDate is null, the start falls back to LogDateTime, the same value used for the
      // end, so the duration comes out as zero.
      var startDate = SelrifenUtils.ToSelrifenDate((restoresDto.RestoreDate ?? restoresDto.LogDateTime).UtcDateTime);
      var endDate = SelrifenUtils.ToSelrifenDate(restoresDto.LogDateTime.UtcDateTime);

      // A null RestoreDate interpolates as an empty string, so the key then ends in a trailing
      // underscore, such as "T1_42_".
      var backupJob = new BackupJob()
      {
        Key = $"{restoresDto.RestoreTraceId}_{restoresDto.AccountId}_{restoresDto.RestoreDate}",
        ClientName = backupAccountDto.AccountName,
        TargetName = backupAccountDto.AccountName,
        CanonicalType = "Restore",
        ProprietaryType = "Restore",
        ScheduleName = "n/a",
        PolicyName = "n/a",
        StartDate = startDate
      };
      // Description and Comment both reuse the key text.
      backupJob.Description = backupJob.Comment = backupJob.Key;
      backupJob.QueuedDate = backupJob.StartDate;

      if (endDate != null)
      {
        // The duration is end minus start in ToSelrifenDate units; for example, start 1000 and end
        // 1600 give 600.
        backupJob.JobDuration = endDate - backupJob.StartDate;
      }

      // This writes -1 back into the caller's DTO when the size is null. All three byte fields
      // then carry the same value, so a missing size shows as -1 in each.
      restoresDto.SizeSending = restoresDto.SizeSending ?? -1;
      backupJob.ByteCount = (long)restoresDto.SizeSending;
      backupJob.BytesBackedUp = (long)restoresDto.SizeSending;
      backupJob.BytesProtected = (long)restoresDto.SizeSending;
      backupJob.FileCount = restoresDto.FilesSending ?? -1;

      // A null or empty group becomes "n/a". The backup and analysis mappers apply the same rule.
      backupJob.GroupName = string.IsNullOrEmpty(backupAccountDto.BackupGroup) ? "n/a" : backupAccountDto.BackupGroup;
      backupJob.GroupDate = backupJob.StartDate;
      backupJob.GroupDuration = backupJob.JobDuration;
      // The session comes from the restore's GroupId, whereas both backup mappers reuse GroupName.
      backupJob.GroupSession = restoresDto.GroupId.ToString();

      if (!BackupLevelNameMap.TryGetValue("Restore", out Level currentLevel))
      {
        currentLevel = BackupLevelNameMap["Restore"];
      }

      PopulateLevelInfo(backupJob, currentLevel);
      // AddJobExtension copies job.Key into the extension, so the key must be set first. Empty
      // values are not added.
      AddJobExtension(ref backupJob, "Backup Type", "Restore");
      // The restore counts as successful only when RestoreCompleted is true. Null or false passes
      // "Restore failed", which produces an error event.
      AddJobMessages(backupJob, restoresDto.RestoreCompleted.HasValue && restoresDto.RestoreCompleted.Value == true ? string.Empty : "Restore failed");

      return backupJob;
    }

    private void AddJobExtension(ref BackupJob job, string columnName, string columnValue)
    {
      if (!string.IsNullOrEmpty(columnValue))
      {
        var jobExtension = new BackupJobExtension()
        {
          JobKey = job.Key,
          ColumnName = columnName,
          ColumnValue = columnValue
        };

        job.BackupJobExtension.Add(jobExtension);
      }
    }

    private BackupJob MapRenvinexJobToSelrifenJob(Backups backupDto, BackupAccountView backupAccountDto)
    {
      if (backupDto == null || backupAccountDto == null)
      {
        return null;
      }

      // The start comes from BackupTime and the end from LogDateTime, which is always present on
      // this type.
      var startDate = SelrifenUtils.ToSelrifenDate(backupDto.BackupTime.UtcDateTime);
      var endDate = SelrifenUtils.ToSelrifenDate(backupDto.LogDateTime.UtcDateTime);

      var backupJob = new BackupJob()
      {
        Key = $"{backupDto.BackupTraceId}_{backupDto.AccountId}_{backupDto.BackupTime}",
        ClientName = backupAccountDto.AccountName,
        TargetName = backupAccountDto.AccountName,
        CanonicalType = "Backup",
        ProprietaryType = "Backup",
        ScheduleName = "n/a",
        PolicyName = "n/a",
        StartDate = startDate
      };
      // Produces text such as "VM:P_OS: W_V:1" from the client VM provider, OS and version.
      backupJob.Description = backupJob.Comment = $"VM:{backupDto.ClientVmInfoProvider}_OS: {backupDto.ClientVmInfoOS}_V:{backupDto.ClientVmInfoVersion}";
      backupJob.QueuedDate = backupJob.StartDate;

      if (endDate != null)
      {
        backupJob.JobDuration = endDate - backupJob.StartDate;
      }

      // Both byte counters use the on-disk size, while the protected figure uses ProtectedSizeLB.
      // No file count exists, so it is -1.
      backupJob.ByteCount = backupDto.OnDiskSize;
      backupJob.BytesBackedUp = backupDto.OnDiskSize;
      backupJob.BytesProtected = backupDto.ProtectedSizeLB;
      backupJob.FileCount = -1;

      backupJob.GroupName = string.IsNullOrEmpty(backupAccountDto.BackupGroup) ? "n/a" : backupAccountDto.BackupGroup;
      backupJob.GroupDate = backupJob.StartDate;
      backupJob.GroupDuration = backupJob.JobDuration;
      backupJob.GroupSession = backupJob.GroupName;

      if (!BackupLevelNameMap.TryGetValue("Backup", out Level currentLevel))
      {
        // Use generic "Other" level by default.
        currentLevel = BackupLevelNameMap["Other"];
      }

      PopulateLevelInfo(backupJob, currentLevel);
      // No error text is passed, so every mapped backup gets a start event and a success event.
      AddJobMessages(backupJob);

      return backupJob;
    }

    private BackupJob MapRenvinexJobToSelrifenJob(Analysis backupDto, BackupAccountView backupAccountDto)
    {
      if (backupDto == null || backupAccountDto == null)
      {
        return null;
      }

      var startDate = SelrifenUtils.ToSelrifenDate(backupDto.BackupDate.UtcDateTime);
      // LogDateTime is optional here. When it is absent, endDate stays null and JobDuration is
      // never assigned.
      long? endDate = null;
      if (backupDto.LogDateTime.HasValue)
      {
        endDate = SelrifenUtils.ToSelrifenDate(backupDto.LogDateTime.Value.UtcDateTime);
      }

      var backupJob = new BackupJob()
      {
        Key = $"{backupDto.Id}_{backupDto.BackupAccountId}_{backupDto.BackupDate}",
        ClientName = backupAccountDto.AccountName,
        TargetName = backupAccountDto.AccountName,
        CanonicalType = "Backup",
        ProprietaryType = "Backup",
        ScheduleName = "n/a",
        PolicyName = "n/a",
        StartDate = startDate
      };
      backupJob.Description = backupJob.Comment = $"{backupDto.Message} Id: {backupDto.Id}";
      backupJob.QueuedDate = backupJob.StartDate;

      if (endDate != null)
      {
        backupJob.JobDuration = endDate - backupJob.StartDate;
      }

      // Analysis records carry no size or file data, so every counter is -1.
      backupJob.ByteCount = -1;
      backupJob.BytesBackedUp =-1;
      backupJob.BytesProtected = -1;
      backupJob.FileCount = -1;

      backupJob.GroupName = string.IsNullOrEmpty(backupAccountDto.BackupGroup) ? "n/a" : backupAccountDto.BackupGroup;
      backupJob.GroupDate = backupJob.StartDate;
      backupJob.GroupDuration = backupJob.JobDuration;
      backupJob.GroupSession = backupJob.GroupName;

      Level currentLevel;
      // The match is ordinal and case-sensitive. A null Message falls through to the Backup level.
      if (backupDto.Message?.Contains("Restore") ?? false)
      {
        currentLevel = BackupLevelNameMap["Restore"];
      }
      else
      {
        if (!BackupLevelNameMap.TryGetValue("Backup", out currentLevel))
        {
          // Use generic "Other" level by default.
          currentLevel = BackupLevelNameMap["Other"];
        }
      }

      PopulateLevelInfo(backupJob, currentLevel);
      // The message itself is passed as error text. Any non-empty Message therefore yields an
      // error event, and only a null or empty one yields success. For example, "Restore done" gets
      // the Restore level plus an error event.
      AddJobMessages(backupJob, backupDto.Message);

      return backupJob;
    }

    /// <summary>
    /// The tenant's Name becomes the client's Contact. A null dto returns null, and the caller
    /// filters that out.
    /// </summary>
    private Client MapBackupAccountToClient(BackupAccountView dto, BackupGroupView accountTenant)
    {
      if (dto == null)
      {
        return null;
      }

      var retVal = new Client()
      {
        ClientName = dto.AccountName,
        ClientDescription = dto.InfoString,
        Contact = accountTenant.Name
      };
      return retVal;
    }

    private void PopulateLevelInfo(BackupJob backupJob, Level level)
    {
      backupJob.LevelCode = level.LevelCode;
      backupJob.LevelName = level.LevelName;
      backupJob.CanonicalLevel = level.CanonicalName;
    }

    private void AddJobMessages(BackupJob backupJob, string renvinexErrorMessage = null)
    {
      // JobDuration is nullable, so lifted addition gives null when no duration was set; that null
      // end date is then passed on to the events.
      long? jobEndDate = backupJob.StartDate + backupJob.JobDuration;

      AddJobMessage(backupJob, "Job " + backupJob.Key + " started.", backupJob.StartDate);

      if (string.IsNullOrEmpty(renvinexErrorMessage))
      {
        AddJobMessage(backupJob, "The job operation finished with status Successful.", jobEndDate);
      }
      else
      {
        // The error event carries error count 1 and the BACKUP_MEDIA_UNAVAILABLE_ERROR set. A null
        // end date is stored as 0.
        AddJobMessage(backupJob, renvinexErrorMessage, jobEndDate, ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR);

        // A Failed status line is added only when the duration is known and non-zero. A restore
        // with a null RestoreDate has duration 0, so it gets only the error event.
        if(backupJob.JobDuration != null && backupJob.JobDuration != 0)
        {
          AddJobMessage(backupJob, "The job operation finished with status Failed.", jobEndDate);
        }
      }
    }

    private void AddJobMessage(BackupJob backupJob, string message, long? eventDate)
    {
      // Plain events have error count 0 and the default not-an-error set, and a null date is kept
      // as null.
      backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate, 0));
    }

    private void AddJobMessage(BackupJob backupJob, string message, long? eventDate, ErrorSet proprietaryError)
    {
      // The error set goes to the errorSet parameter, and the proprietary code stays an empty
      // string.
      backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate ?? 0, 1, "", proprietaryError));
    }

    /// <summary>
    /// Creates an event for the job specified.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="eventDate">The event date.</param>
    /// <param name="errorCount">The number of errors to include in job summary.</param>
    /// <param name="proprietaryErrorCode">The proprietary error code.</param>
    /// <param name="errorSet">The error severity level.</param>
    private BackupEvent CreateBackupEvent(string message, long? eventDate, long? errorCount, string proprietaryErrorCode = "", ErrorSet errorSet = ErrorSet.BACKUP_NOT_AN_ERROR)
    {
      // The enum is stored as its long value in ErrorSet.
      return new BackupEvent()
      {
        MessageText = message,
        EventDate = eventDate,
        ErrorCount = errorCount,
        ProprietaryErrorCode = proprietaryErrorCode,
        ErrorSet = (long)errorSet
      };
    }

    /// <summary>
    /// This static map is shared by all instances. Backup and Restore both use LevelCode 0 and
    /// differ only in LevelName and CanonicalName, while Other uses -1.
    /// </summary>
    public static readonly Dictionary<string, Level> BackupLevelNameMap = new Dictionary<string, Level>
    {
      ["Backup"] = new Level()
      {
        LevelCode = 0,
        LevelName = "Backup",
        CanonicalName = "Full"
      },
      ["Restore"] = new Level()
      {
        LevelCode = 0,
        LevelName = "Restore",
        CanonicalName = "Restore"
      },
      ["Other"] = new Level()
      {
        LevelCode = -1,
        LevelName = "Other",
        CanonicalName = "Other"
      }
    };

    /// <summary>
    /// These constants are imported with a static using. The mapper methods write matching literal
    /// values rather than referring to these names.
    /// </summary>
    public static class Const
    {
      public const string NotAvailableString = "n/a";
      public const int SizeNotAvailable = -1;
      public const int FileCountNotAvailable = -1;
      public const string RestoreFailedMessage = "Restore failed";
    }
  }
}
