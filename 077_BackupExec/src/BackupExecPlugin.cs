/*
 * Collects backup job history from a backup server's SQL database and job logs, and submits it to
 * the repository as backup jobs, clients, virtual machines and media operations. CollectBackupLog
 * runs under impersonation and calls Initialize to open SQL and set up the capture utility. It
 * then loads job rows and media operations, reads the server version and opens the log share
 * before handing the rows to GetBackupJobs. GetBackupJobs maps each finished job to a BackupJob,
 * filling the shared BackupJobs, Clients and VirtualClients dictionaries, then attaches media
 * operations and submits all three. In playback mode no SQL connection or log share is opened, and
 * the capture helpers return recorded results instead of running their functions.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Xml;

using LogBackupLog = Selrifen.ManagedAPI.Logger;
using LogMethodHandler = Selrifen.ManagedAPI.Logger;
using LogDebug = Selrifen.ManagedAPI.Logger;
using System.Xml.XPath;

namespace BackupExec
{
  [Plugin("BackupExec2012", "14.24", "Symantec", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
  public partial class BackupExecPlugin : SelrifenPlugin, ITestConnection, IBackupCollector, IMediaActivityCollector, IMediaInventoryCollector, IPolicyCollector
  {
    #region Plugin Properties

    /// <summary>
    /// When true, TestConnection skips the log share check, and the flag is also passed on to
    /// BexLogAccesser.GetInstance.
    /// </summary>
    [PluginProperty(Description = "Ignore XML Log Files", Default = false)]
    public bool IgnoreXmlLogFiles { get; set; }

    [PluginProperty(Description = "User name for logs")]
    public string UserName { get; set; }

    [PluginProperty(Description = "Password for logs", IsPassword = true)]
    public string Password { get; set; }

    /// <summary>
    /// Used by TestConnection and CollectBackupLog to open the log share. A local path here is also
    /// turned into an administrative share path by LogShare.
    /// </summary>
    [PluginProperty(Description = "Log file path", Default = @"C:\Program Files\Symantec\Backup Exec\Data")]
    public string LogPath { get; set; }

    /// <summary>
    /// Values here help set the SQL connection target passed to SQLUtils as BexInstance.
    /// </summary>
    [PluginProperty(Description = "SQL Server Name", Default = "default")]
    public string SQLServerName { get; set; }

    [PluginProperty(Description = "SQL Instance", Default = "BKUPEXEC")]
    public string SQLInstance { get; set; }

    /// <summary>
    /// An empty or null value falls back to DefaultDatabaseName through GetSqlDatabaseName.
    /// </summary>
    [PluginProperty(Description = "SQL Database", Default = "BEDB")]
    public string SQLDatabase { get; set; }

    /// <summary>
    /// With Windows authentication the SQL user name and password are cleared inside the
    /// impersonated block before SQLUtils is built, so SQLUtils receives nulls.
    /// </summary>
    [PluginProperty(Description = "Database Authentication",
                      Default = Authentication.SQL)]
    public Authentication DatabaseAuthentication { get; set; }

    [PluginProperty(Description = "SQL Username", Default = "sa")]
    public string SQLUsername { get; set; }

    [PluginProperty(Description = "SQL Password", IsPassword = true)]
    public string SQLPassword { get; set; }

    /// <summary>
    /// Playback skips every SQL and log share access in this file and makes the capture utility
    /// replay recorded data.
    /// </summary>
    [PluginProperty(Description = "Capture Mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
    public Selrifen.Capture.Capture CaptureMode { get; set; }

    /// <summary>
    /// Age limit passed to FileUtils.DeleteExpiredCaptures for the cached update databases in the
    /// working directory.
    /// </summary>
    [PluginProperty(Description = "Prune cache after (days)", Default = 4, IsHidden = true)]
    public int PruneCacheAfter { get; set; }

    /// <summary>
    /// Read only by AddJobStatusMessage to decide whether status 16 is reported as aborted or as a
    /// bare code.
    /// </summary>
    [PluginProperty(Description = "Status 16 indicates failure", Default = true, IsHidden = true)]
    public bool Status16AsAborted { get; set; }

    [PluginProperty(Description = "ArchiveSelection", Default = ArchiveSelection.DefaultOff, IsHidden = true)]
    public ArchiveSelection ArchiveSelection { get; set; }

    [PluginProperty(Description = "ArchivePath", Default = "", DropDown = DropDown.Editable, IsHidden = true)]
    public string ArchivePath { get; set; }


    #endregion Plugin Properties

    #region Properties
    public string CapturePathActual
    {
      get { return Repository.WorkingDir; }
    }

    public string LogShare
    {
      get
      {
        // A UNC path is returned unchanged. A local path is reached through the drive's
        // administrative share, e.g. server "bex1" and "C:\Data" give "\\bex1\C$\Data".
        return LogPath.StartsWith("\\\\")
          ? LogPath
          : String.Format(@"\\{0}\{1}", Server, LogPath.Replace(':', '$'));
      }
    }
    #endregion

    #region private internal variables
    private const String DefaultDatabaseName = "BEDB";
    private const int TestConnectionTimeOut = 30;

    /// <summary>
    /// Built by TestConnection or Initialize. It stays null in playback mode, so every use of it is
    /// guarded by a playback check.
    /// </summary>
    private SQLUtils sql = null;
    private InProgressJobCache jobCache;
    #endregion

    #region initialize
    internal string GetSqlDatabaseName()
    {
      // Whitespace is not treated as empty here; only null or "" fall back to the default.
      return string.IsNullOrEmpty(SQLDatabase) ? DefaultDatabaseName : SQLDatabase;
    }

    /// <summary>
    /// Checks SQL first and throws at once if it fails, so the log share is only checked after SQL
    /// succeeds. Log share failures are collected and thrown together at the end. In playback mode
    /// nothing is checked.
    /// </summary>
    public void TestConnection()
    {
      int errCount = 0;
      StringBuilder strBuilder = new StringBuilder();
      if (this.CaptureMode == Selrifen.Capture.Capture.Playback)
      {
        return;
      }

      try
      {
        // The delegate runs as the SQL user only when Windows authentication is chosen; the third
        // argument carries that choice.
        new Impersonation(
          SQLUsername,
          SQLPassword,
          (DatabaseAuthentication == Authentication.Windows),
          delegate
          {
            if (DatabaseAuthentication == Authentication.Windows)
            {
              SQLUsername = null;
              SQLPassword = null;
            }

            // Unlike Initialize, this passes TestConnectionTimeOut so a test against an
            // unreachable server is bounded.
            sql = new SQLUtils(BexInstance, GetSqlDatabaseName(), SQLUsername, SQLPassword, TestConnectionTimeOut);
            strBuilder.Append("Sucessfully connected to sql");
            strBuilder.Append(Environment.NewLine);
          }
          );
      }
      catch (Exception e)
      {
        errCount++;
        // The inner exception's message is preferred because it usually carries the underlying
        // connection error.
        strBuilder.Append("Failed to connect to SQL server:" + (e.InnerException != null ? e.InnerException.Message : e.Message));
        strBuilder.Append(Environment.NewLine);
        strBuilder.Append(e.Message);
        throw new Exception(strBuilder.ToString());
      }
      try
      {
        // The share is only opened when log files are wanted and a path is set.
        if (!IgnoreXmlLogFiles && !string.IsNullOrWhiteSpace(LogPath))
        {
          // The accessor is disposed immediately; opening it is the whole test.
          using (BexLogAccesser bexLogs = BexLogAccesser.GetInstance(Server, LogPath, UserName, Password, IgnoreXmlLogFiles))
          {
            strBuilder.Append("Sucessfully connected to log file share");
            strBuilder.Append(Environment.NewLine);
          }
        }
      }
      catch (Exception e)
      {
        errCount++;
        strBuilder.Append("Failed to access log file share: " + e.Message);
        strBuilder.Append(Environment.NewLine);
      }

      if (errCount > 0)
      {
        throw new Exception(strBuilder.ToString());
      }

    }

    public string GetBuildFromManagedPlugin()
    {
      return "26E34708";
    }

    private void Initialize()
    {
      // SQL is skipped in playback because all data then comes from the capture files.
      if (this.CaptureMode != Selrifen.Capture.Capture.Playback)
      {
        this.sql = new SQLUtils(BexInstance, GetSqlDatabaseName(), SQLUsername, SQLPassword);
      }

      // Must run on every collection, as the summary below explains, so it is called from
      // Initialize, which each collector run calls.
      this.InitializeCaptureUtil();
    }

    /// <summary>
    /// The capture module functionality needs to be initialized every time a collector is run, not just the first, as the mcs process recreates the plugin instance per call.
    /// </summary>
    private void InitializeCaptureUtil()
    {
      String captureType = "";
      // Maps the mode to the flag string CaptureUtil expects. Any mode other than capture or
      // playback gives an empty flag.
      switch (this.CaptureMode)
      {
        case Selrifen.Capture.Capture.Capture:
          captureType = "capture";
          break;
        case Selrifen.Capture.Capture.Playback:
          captureType = "playback";
          break;
        default:
          captureType = String.Empty;
          break;
      }

      if (this.CaptureMode == Selrifen.Capture.Capture.Playback)
      {
        LogBackupLog.LogDebug("BackupExec 2012: setting Capture Flag to {0} based on PlaybackCapture setting", "playback");
        captureType = "playback";
      }
      Selrifen.Capture.CaptureUtil.SetPluginVersion("BackupExec 2012", GetBuildFromManagedPlugin());
      Selrifen.Capture.CaptureUtil.SetCaptureDirectory(this.CapturePathActual);
      Selrifen.Capture.CaptureUtil.SetCaptureFlag(captureType);
      // Configures version, directory and flag first, and only then asks the shared CaptureUtil
      // instance to group its writes into transactions.
      Selrifen.Capture.CaptureUtil.Get().GroupWritesInTransactions(true);
    }
    #endregion
    #region Get Capture Util and helper method
    private static Selrifen.Capture.CaptureUtil GetCaptureUtil(string captureType)
    {
      return Selrifen.Capture.CaptureUtil.Get(captureType);
    }

    /// <summary>
    /// In playback the recorded value for the tag is deserialized and mapperFunc is never called.
    /// Otherwise mapperFunc runs, and its result is serialized and recorded when the tag is being
    /// captured. The result is returned either way.
    /// </summary>
    private T ExecuteCapturedMethod<T>(Func<T> mapperFunc, string tag, string captureType)
    {
      var captureUtil = GetCaptureUtil(captureType);
      if (captureUtil.PlayingBack(tag))
      {
        return captureUtil.DataContractDeserializeObject<T>(captureUtil.ReadPlayback(tag));
      }
      else
      {
        var result = mapperFunc();
        if (captureUtil.Capturing(tag))
        {
          captureUtil.WriteCapture(tag, captureUtil.DataContractSerializeObject(result));
        }
        return result;
      }
    }

    /// <summary>
    /// Each wrapper fixes the capture type name so one collector's recordings are kept apart from
    /// the others.
    /// </summary>
    private T ExecuteJobCapturedMethod<T>(Func<T> mapperFunc, string tag)
    {
      return this.ExecuteCapturedMethod(mapperFunc, tag, "JobsCapture");
    }
    private T ExecuteMediaActivityCapturedMethod<T>(Func<T> mapperFunc, string tag)
    {
      return this.ExecuteCapturedMethod(mapperFunc, tag, "MediaActivityCapture");
    }
    private T ExecuteMediaInventoryCapturedMethod<T>(Func<T> mapperFunc, string tag)
    {
      return this.ExecuteCapturedMethod(mapperFunc, tag, "MediaInventoryCapture");
    }
    private T ExecutePolicyCapturedMethod<T>(Func<T> mapperFunc, string tag)
    {
      return this.ExecuteCapturedMethod(mapperFunc, tag, "PolicyCapture");
    }
    #endregion

    #region CollectBackupLogs
    /// <summary>
    /// The entry point for collecting backup logs. The function will contain the logic for obtaining backup log information.
    /// </summary>
    public void CollectBackupLog()
    {

      LogMethodHandler.LogDomInfo("BackupExec 2012: Managed Plugin Build 26E34708");
      // Everything, including Initialize, runs inside the impersonation so SQL and file access use
      // the configured account.
      new Impersonation(
       SQLUsername,
       SQLPassword,
       (DatabaseAuthentication == Authentication.Windows),
       delegate
       {
         if (DatabaseAuthentication == Authentication.Windows)
         {
           SQLUsername = null;
           SQLPassword = null;
         }

         Initialize();
         LogBackupLog.LogDomInfo("BackupExec: Collecting Backup Logs on {0}", Server);

         // Removes cached update databases older than PruneCacheAfter days before new data is
         // gathered.
         FileUtils.DeleteExpiredCaptures(Repository.WorkingDir, "beupdate-*.db", PruneCacheAfter);
         IEnumerable<JobMediaOperations> jobMediaOperations;
         // GetBackupData also returns the media operations through its out parameter; both are
         // consumed by GetBackupJobs.
         var bexJobs = GetBackupData(out jobMediaOperations);

         BexLogAccesser bexLogAccesser = null;
         if (this.CaptureMode != Selrifen.Capture.Capture.Playback)
         {
           var versionNumbCommand = this.sql.CreateCommand();
           // Two version rows may exist. BE_MP is preferred below and BESERVER is used only when
           // BE_MP is absent.
           versionNumbCommand.CommandText = @"SELECT VersionName, VersionNumber FROM Version WHERE VersionName = 'BE_MP' or VersionName = 'BESERVER'";
           SqlDataReader reader = versionNumbCommand.ExecuteReader();
           Dictionary<string, Double> keyValuePairs = new Dictionary<string, Double> { };
           while (reader.Read())
           {
             string versionName = reader.GetString(0);
             double versionNumb = reader.GetDouble(1);
             keyValuePairs[versionName] = versionNumb;
           }
           var versionNum = "";
           if (keyValuePairs.ContainsKey("BE_MP"))
           {
             // Convert.ToString formats the double with the current culture, e.g. 14.0 gives "14".
             versionNum = Convert.ToString(keyValuePairs["BE_MP"]);
           }
           else if (keyValuePairs.ContainsKey("BESERVER"))
           {
             versionNum = Convert.ToString(keyValuePairs["BESERVER"]);
           }

           if (string.IsNullOrWhiteSpace(versionNum))
           {
             LogDebug.LogDebug("Server version could not be found");
           }
           else
           {
             Repository.SetServerVersion(versionNum);
             LogBackupLog.LogDomInfo("Server version is: " + versionNum);
           }
           // Opened only outside playback; in playback bexLogAccesser stays null, which the using
           // statement below accepts without disposing anything.
           bexLogAccesser = BexLogAccesser.GetInstance(Server, LogPath, UserName, Password, IgnoreXmlLogFiles);
         }

         using (bexLogAccesser)
         {
           var unknownErrorJobs = GetBackupJobs(bexJobs, jobMediaOperations);
           // The job IDs skipped as still running feed the in-progress cache so they can be picked
           // up on a later run.
           UpdateInProgressJobCache(unknownErrorJobs);
         }
       });
    }
    #endregion
    #region Mapping methods
    /// <summary>
    /// Fallback used when the numeric codes give level code 0. Matching is case-insensitive, and
    /// null is treated as an empty name, which maps to UnknownLevel.
    /// </summary>
    private static Level GetBackupLevelFromTaskDefinition(string definitionName)
    {
      switch ((definitionName ?? "").ToLowerInvariant())
      {
        case "incremental":
          return IncrementalLevel;
        case "full":
          return FullLevel;
        case "duplicate":
          return DuplicateLevel;
        case "archive":
          return ArchivalLevel;
        case "convert backup to virtual":
          return VMConversionLevel;
        default:
          return UnknownLevel;
      }
    }

    /// <summary>
    /// Only task type 200 looks further at job type, and only job type 200 looks at the backup
    /// method. E.g. (200, 200, 3) gives DifferentialLevel, and (300, any, any) gives
    /// DuplicateLevel.
    /// </summary>
    private static Level GetBackupLevel(long taskType, long jobType, long backupMethod)
    {
      switch (taskType)
      {
        case 200:
          switch (jobType)
          {
            case 200:
              switch (backupMethod)
              {
                case 0: return UnknownLevel;
                case 1: return FullLevel;
                case 2: return CopyLevel;
                case 3: return DifferentialLevel;
                case 4: return IncrementalLevel;
                default: return UnknownLevel;
              }
            case 1000: return VerifyLevel;
            case 1100: return VMConversionLevel;
          }
          // Offsetting by 3011 maps the consecutive job types 3011 to 3016 to the archival
          // sub-levels, e.g. 3013 gives ArchivalRetentionLevel.
          switch (jobType - 3011)
          {
            case 0: return ArchivalVaultLevel;
            case 1: return ArchivalSettingLevel;
            case 2: return ArchivalRetentionLevel;
            case 3: return ArchivalRuleLevel;
            case 4: return ArchivalMailBoxLevel;
            case 5: return ArchivalVaultPartitionLevel;
          }
          return UnknownLevel;

        case 150: return ArchivalLevel;
        case 300: return DuplicateLevel;
        case 600: return RestoreLevel;
        case 620: return RestoreArchiveLevel;
      }
      return UnknownLevel;
    }

    /// <summary>
    /// Takes the host from a UNC-style resource name, otherwise keeps userDefineName. E.g.
    /// "\\srv\C:" gives "srv", "\\srv" gives "srv", and "\\\x" (empty host) keeps userDefineName.
    /// The result is never null.
    /// </summary>
    private string GetClientName(string userDefineName, string resourceName)
    {
      string clientName = userDefineName;
      if (!string.IsNullOrEmpty(resourceName))
      {
        int clientNameStartIndex = resourceName.IndexOf(@"\\");
        if (clientNameStartIndex == 0)
        {
          clientNameStartIndex = resourceName.IndexOf('\\', 2);
          var len = 0;
          if (clientNameStartIndex > -1)
          {
            // An index of exactly 2 means the host segment is empty, so len stays 0 and
            // userDefineName is kept.
            if (clientNameStartIndex > 2)
            {
              len = clientNameStartIndex - 2;
            }
          }
          else
          {
            len = resourceName.Length - 2;
          }
          if (len > 0)
          {
            clientName = resourceName.Substring(2, len);
            if (string.IsNullOrEmpty(clientName))
            {
              clientName = userDefineName;
            }
          }
        }
      }
      return clientName ?? string.Empty;
    }

    /// <summary>
    /// A null job counts as not in progress.
    /// </summary>
    private bool JobInProgress(BexJob job)
    {
      var isJobInProgress = false;
      if (job != null && job.FinalJobStatus == this.ActiveJobCode)
      {
        isJobInProgress = true;
      }
      return isJobInProgress;
    }

    private List<string> GetBackupJobs(IEnumerable<BexJob> bexJobs, IEnumerable<JobMediaOperations> jobMediaOperations)
    {
      var jobsToSkip = new List<string>();
      if (bexJobs == null)
      {
        return jobsToSkip;
      }

      var redundantFiles = new HashSet<string>();

      // Jobs are processed in start order, so when two jobs share a client name the later job's
      // Client entry overwrites the earlier one.
      foreach (var job in bexJobs.OrderBy(jb => jb.StartTime))
      {
        // Only task types listed in JobTypes are reported; all other rows are dropped without a
        // message.
        if (BackupExecPlugin.JobTypes.Contains(job.TaskTypeID) == false)
        {
          continue;
        }

        // BytesBackedUp is at least DataSizeBytes. The scanned count is used when the stored count
        // is below the data size, e.g. data 100, stored 40, scanned 120 gives 120, and stored 150
        // gives 150.
        BackupJob b = new BackupJob
        {
          Key = job.JobHistoryDetailID,
          ByteCount = job.DataSizeBytes,
          BytesBackedUp = Math.Max(job.DDupStoredByte < job.DataSizeBytes ? job.DDupScannedByte : job.DDupStoredByte, job.DataSizeBytes)
        };
        // BytesProtected is the larger of TotalDataSizeBytes and BytesBackedUp, e.g. total 80 and
        // backed up 120 gives 120.
        b.BytesProtected = job.TotalDataSizeBytes < (b.BytesBackedUp ?? 0) && b.BytesBackedUp != null ? b.BytesBackedUp : job.TotalDataSizeBytes;

        var clientType = this.getClientTypeFromJob(job);
        var vm_uuid = "";
        // Virtual machine jobs take the client name from the last path segment of the resource
        // name and keep the full resource name as the target.
        if (ClientType.Type.VMWARE == clientType || clientType == ClientType.Type.HYPERV)
        {
          b.ClientName = this.getVMNameFromJobDisplayName(job.ResourceName);
          b.TargetName = job.ResourceName;
          try
          {
            // A failed UUID lookup is logged and the VM is still recorded with an empty UUID.
            vm_uuid = this.getVmInstanceUUIDFromVmMachineNameWithCapture(b.ClientName);
          }
          catch (Exception e)
          {
            LogBackupLog.LogInfo("Failure during retrieval of vm instance uuid: {0}, {1} ", e.GetType().Name, e.Message);
          }
          this.VirtualClients[b.ClientName] = new VMachine() { VMName = b.ClientName, InstanceUUID = vm_uuid };
        }
        else
        {
          b.ClientName = this.GetClientName(job.UserDefinedName, job.ResourceName);
          // Strips the client name from the resource name and trims leading spaces and
          // backslashes, e.g. "\\srv\C:" with client "srv" gives "C:".
          b.TargetName = (String.IsNullOrEmpty(b.ClientName) ? (job.ResourceName ?? "") : (job.ResourceName ?? "").Replace(b.ClientName, "")).TrimStart(new char[] { ' ', '\\' });
        }

        // Ensures the target is never blank, falling back to "Unknown" when no other name is set.
        if (string.IsNullOrWhiteSpace(b.TargetName))
        {
          b.TargetName =
            (string.IsNullOrWhiteSpace(b.GroupName)
              ? (string.IsNullOrWhiteSpace(b.ClientName)
                 ? "Unknown"
                 : b.ClientName)
              : b.GroupName);
        }

        this.Clients[b.ClientName] = new Client() { ClientName = b.ClientName, Vm_Uuid = vm_uuid };

        b.Description = job.JobHistoryID;
        b.FileCount = job.NumberOfFiles;

        b.GroupDate = SelrifenUtils.ToSelrifenDate(job.GroupStartTime.Value);
        b.GroupDuration = SelrifenUtils.ToSelrifenDate(job.GroupEndTime.Value) - b.GroupDate;
        b.GroupName = job.JobName;
        b.GroupSession = job.UserDefinedName ?? b.ClientName;

        b.StartDate = SelrifenUtils.ToSelrifenDate(job.StartTime.Value);
        b.QueuedDate = b.StartDate;

        // A negative duration (end before start) is clamped to 0.
        b.JobDuration = Math.Max(0, SelrifenUtils.ToSelrifenDate(job.EndTime.Value) - b.StartDate.Value);
        // Expiration is the job end time plus the retention period in hours.
        b.ExpirationDate = SelrifenUtils.ToSelrifenDate(job.EndTime.Value.AddHours(job.DataRetentionHours));

        var level = GetBackupLevel(job.TaskTypeID, job.JobType, job.ResourceBackupMethod);
        // Level code 0 means the numeric codes were not recognized, so the task definition name is
        // tried instead.
        if (level.LevelCode == 0)
        {
          level = GetBackupLevelFromTaskDefinition(job.DefinitionName);
        }

        b.LevelCode = level.LevelCode;
        b.LevelName = level.LevelName;
        b.CanonicalLevel = level.CanonicalName;

        b.PolicyName = job.PolicyName;
        b.ScheduleName = job.ScheduleName;

        b.ProprietaryType = job.ProprietaryType;
        b.CanonicalType = job.CanonicalType;

        // Ignore the messages of jobs that are still running
        if (!this.JobInProgress(job))
        {
          try
          {
            if (job.JobLogText != null)
            {
              var x = XElement.Parse(job.JobLogText);
              AddJobMessages(b, x, job.ResourceName);
              // Several job rows can share one log file; the set makes sure VM conversion jobs are
              // added from each file only once.
              if (redundantFiles.Add(job.JobLogFileName))
              {
                this.AddVmConversionJob(x, job);
              }
            }
          }
          catch (XmlException xE)
          {
            // A log that fails to parse loses only its log messages; the job still gets its final
            // error and status messages and is stored.
            LogMethodHandler.LogError(xE.ToString());
          }


          // Add the final error message when an error code is set; it may repeat a message already in the log.
          this.AddFinalErrorMessage(b, job.FinalErrorDescription, job.ErrorCode, job.ErrorCategory);
          // The status message is added after all log and error messages, so it is the last
          // message of the job.
          this.AddJobStatusMessage(b, job.JobStatus.Value);
          this.BackupJobs[b.Key] = b;

        }
        else
        {
          // Skipped jobs are not added to BackupJobs, so their media operations are later reported
          // as having no job.
          if (!string.IsNullOrWhiteSpace(job.JobHistoryDetailID))
          {
            jobsToSkip.Add(job.JobHistoryDetailID);
          }
          LogMethodHandler.LogDomInfo(string.Format("Skipping job in progress with start time:{0}, end time:{1}, client:{2}, target:{3}, jobName:{4}, Error:{5}", job.StartTime.Value.ToString(), job.EndTime.Value.ToString(), b.ClientName, b.TargetName, b.GroupName, job.FinalErrorDescription));
        }
      }

      // Add any media operations to the jobs.
      this.AddMediaOperations(jobMediaOperations);

      // Submit our jobs to the repository.
      Repository.SubmitBackupJobs(this.BackupJobs.Values);
      // Submission happens only after media operations are attached, because AddMediaOperations
      // changes the jobs already held in BackupJobs.
      Repository.SetComputedLatestCompletionDate(StartDate, EndDate);
      Repository.Client.BulkInsert(this.Clients.Values);
      Repository.VMachine.BulkInsert(this.VirtualClients.Values);
      return jobsToSkip;
    }

    /// <summary>
    /// Resource type 41 with subtype 6 is treated as VMware, 40 with 7 as Hyper-V, and everything
    /// else as physical.
    /// </summary>
    private ClientType.Type getClientTypeFromJob(BexJob j)
    {
      if (j.ResourceTypeID == 41 && j.ResourceSubType == 6)
      {
        return ClientType.Type.VMWARE;
      }
      if (j.ResourceTypeID == 40 && j.ResourceSubType == 7)
      {
        return ClientType.Type.HYPERV;
      }
      return ClientType.Type.PHYSICAL;
    }

    /// <summary>
    /// Returns the text after the last backslash, e.g. "host\vm1" gives "vm1". Null or blank input
    /// is returned unchanged.
    /// </summary>
    private string getVMNameFromJobDisplayName(string jobDisplayName)
    {
      if (string.IsNullOrWhiteSpace(jobDisplayName))
      {
        return jobDisplayName;
      }
      var arr = jobDisplayName.Split('\\');
      if (arr.Length > 0)
      {
        return arr[arr.Length - 1];
      }
      return jobDisplayName;
    }

    /// <summary>
    /// Builds one extra conversion job per machine element in the parsed log. Each gets a new GUID
    /// key, so separate runs never merge these jobs.
    /// </summary>
    private void AddVmConversionJob(XElement jobXml, BexJob job)
    {
      XElement logFooter = jobXml.XPathSelectElement("footer");

      // What is actually logged for a convert-backup-job is potentially n machines, so log per machine to be as accurate as possible.
      foreach (var logData in jobXml.XPathSelectElements("//machine"))
      {
        // Only machine elements with a conversion type child are reported.
        if (logData.Element(XName.Get("p2v_conversion_type")) != null)
        {
          BackupJob b = new BackupJob();
          b.Key = Guid.NewGuid().ToString();
          // Start and end times are supplied by the outer job.
          b.StartDate = SelrifenUtils.ToSelrifenDate(job.GroupStartTime.Value);
          b.JobDuration = SelrifenUtils.ToSelrifenDate(job.GroupEndTime.Value) - b.StartDate;

          b.GroupName = job.JobName;
          b.GroupDate = b.StartDate;
          b.GroupDuration = b.JobDuration;

          b.LevelCode = VMConversionLevel.LevelCode;
          b.LevelName = VMConversionLevel.LevelName;
          b.CanonicalLevel = VMConversionLevel.CanonicalName;

          // There isn't a good way to figure out what these should be (other than in the log) and none are supplied(so far).
          b.ClientName = job.UserDefinedName;
          b.TargetName = b.ClientName;
          b.Description = Path.GetFileName(job.JobLogFileName);
          b.FileCount = -1;
          b.ByteCount = -1;

          // Add all the relevant elements of the log.
          foreach (XElement e in logData.Elements())
          {
            // Only element names listed in p2vElements are kept, each prefixed with its text from
            // that dictionary.
            if (p2vElements.ContainsKey(e.Name.LocalName) == true)
            {
              // For some reason storage space info is repeatedly grouped after this terminating element so don't keep adding the same info, its not informative.
              if (e.Name.LocalName == "NewLine")
              {
                break;
              }

              AddJobMessage(b, p2vElements[e.Name.LocalName] + e.Value);
            }
          }
          // Add any error elements for the job.
          if (logFooter != null)
          {
            foreach (XElement e in logFooter.XPathSelectElements(".//*"))
            {
              AddJobMessage(b, e);  // Includes the edge case where there is a final log message but no source error in the log.
            }

            this.AddJobStatusMessage(b, job.JobStatus.Value);
            this.BackupJobs[b.Key] = b;
          }
        }
      }
    }

    /// <summary>
    /// Runs after all jobs are built because each operation is attached to the job with the same
    /// JobHistoryDetailID in BackupJobs.
    /// </summary>
    private void AddMediaOperations(IEnumerable<JobMediaOperations> mediaOperations)
    {
      if (mediaOperations == null)
      {
        return;
      }
      foreach (var mTransaction in mediaOperations)
      {
        // Unfortunately seeing a scenario where there isn't a 1:1 mapping to backup job and jobmedia operation.
        if (!this.BackupJobs.ContainsKey(mTransaction.JobHistoryDetailID))
        {

          LogMethodHandler.LogWarn("BackupExec: Media Operation without job detected: (Id={0}, Target={1}, Start Time={2}). ", mTransaction.JobHistoryDetailID, mTransaction.ResourceName, mTransaction.StartTime);
          continue;
        }

        var b = this.BackupJobs[mTransaction.JobHistoryDetailID];

        MediaOperation op = new MediaOperation
        {
          ByteCount = mTransaction.FragDataSize,
          StartDate = SelrifenUtils.ToSelrifenDate(mTransaction.StartTime.Value),
          Duration = (SelrifenUtils.ToSelrifenDate(mTransaction.EndTime.Value) - SelrifenUtils.ToSelrifenDate(mTransaction.StartTime.Value)),
          DeviceName = mTransaction.DeviceName,
          MediaServerName = mTransaction.EngineName,
          LibraryName = mTransaction.LibraryName,
          VolumeName = mTransaction.CartridgeLabel,
          Operation = "Write" // Regardless of job type (backup/restore/candidate), all operations were writes from backup exec's perspective. 
        };

        // Each operation gets a fresh GUID key, so repeated operations for one job are all kept.
        b.MediaOps[Guid.NewGuid().ToString()] = op;

        this.AddJobMessage(b, string.Format("{0} bytes written to media '{1}' (device = '{2}', library='{3}')", op.ByteCount, op.VolumeName, op.DeviceName, op.LibraryName));
      }
    }

    /// <summary>
    /// Categories -1, 8, 9 map to unknown, 0 and 2 to not-an-error, 3 to 5 to permissions, 6 and 7
    /// to media I/O, and any other value to a software error.
    /// </summary>
    private ErrorSet GetErrorSet(long errorCategory)
    {
      switch (errorCategory)
      {
        case -1:
        case 8:
        case 9: return ErrorSet.BACKUP_UNKNOWN_ERROR;
        case 0: return ErrorSet.BACKUP_NOT_AN_ERROR;
        case 2: return ErrorSet.BACKUP_NOT_AN_ERROR;
        case 3:
        case 4:
        case 5: return ErrorSet.BACKUP_FILE_PERMISSION_ERROR;
        case 6:
        case 7: return ErrorSet.BACKUP_MEDIA_IO_ERROR;
      }
      return ErrorSet.BACKUP_SOFTWARE_ERROR;
    }

    /// <summary>
    /// Non-negative codes are printed in decimal. Negative codes that fit in 32 bits are printed as
    /// 32-bit hex, e.g. -1 gives "FFFFFFFF". Smaller values use 64-bit hex.
    /// </summary>
    private String FormatErrorCode(long errorCode)
    {
      if (errorCode > -1)
      {
        return errorCode.ToString();
      }
      if (errorCode > Int32.MinValue)
      {
        return ((int)errorCode).ToString("X");
      }
      return errorCode.ToString("X");
    }

    private ErrorTab GetError(string errorMessage, long errorCode, long errorCategory)
    {
      // A match found from the message text alone wins. A new ErrorTab is built from the code and
      // category only when none matched, the message is non-empty and the code is non-zero;
      // otherwise null is returned.
      ErrorTab err = GetError(errorMessage);
      if (err == null && !string.IsNullOrEmpty(errorMessage) && errorCode != 0)
      {
        err = new ErrorTab(FormatErrorCode(errorCode), string.Empty, GetErrorSet(errorCategory));
      }
      return err;
    }

    private void AddFinalErrorMessage(BackupJob j, string errorMessage, long errorCode, long errorCategory)
    {
      // No event is added when either the message is empty or the code is 0.
      if (string.IsNullOrEmpty(errorMessage) || errorCode == 0)
      {
        return;
      }

      this.AddBackupEvent(j, errorMessage, this.GetError(errorMessage, errorCode, errorCategory));
    }

    private void AddJobStatusMessage(BackupJob j, long status)
    {
      // Status 1, 2 and 6 get named outcomes, 16 depends on Status16AsAborted, and any other value
      // is reported as a bare code.
      switch (status)
      {
        case 1:
          this.AddJobMessage(j, "Job completion status: Canceled");
          break;
        case 2:
          this.AddJobMessage(j, "Job completion status: Success");
          break;
        case 6:
          this.AddJobMessage(j, "Job completion status: Failed");
          break;
        case 16:
          if (this.Status16AsAborted == true)
          {
            this.AddJobMessage(j, "Job completion status: Aborted");
          }
          else
          {
            this.AddJobMessage(j, "Job completion status: Code " + status);
          }
          break;
        default:
          this.AddJobMessage(j, "Job completion status: Code " + status);
          break;

      }
    }
    #endregion
  }
}
