/*
 * Collects backup jobs, media inventory and policy clients from a cloud backup source and writes
 * them to the host's Repository, and offers a connection test. The backup and media entry points
 * pick one of three paths from CaptureMode: playback reads earlier captured data from a directory,
 * capture writes raw collected data to a new directory and returns without submitting, and any
 * other mode collects live. Live collectors are built from ServiceAccountKey only after
 * CheckServerProperties has accepted it. Failures are logged and rethrown, mostly as
 * CollectBackupException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Capture;
using Common.Extensions;
using Newtonsoft.Json;
using SelrifenUtils = Selrifen.ManagedAPI.SelrifenUtils;

namespace GoogleCloud
{
  /// <summary>
  /// The revision descriptor gives 55 as both minimum and maximum supported revision, so only that
  /// one revision is declared.
  /// </summary>
  [Plugin("GcpNative", "1.0.0", "Google", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
  public class GoogleCloudPlugin : SelrifenPlugin, ITestConnection, IBackupCollector, IMediaInventoryCollector, IPolicyCollector
  {
    /// <summary>
    /// Must name an existing file or directory, as checked by CheckServerProperties, and is handed
    /// to every live collector's constructor.
    /// </summary>
    [PluginProperty(Description = "Service Account Key", Default = @"D:\GCP\KEY_Project_ID.json")] public string ServiceAccountKey { get; set; }
    [PluginProperty(Description = "Capture mode", Default = global::Selrifen.Capture.Capture.None, IsHidden = true)] public global::Selrifen.Capture.Capture CaptureMode { get; set; }
    /// <summary>
    /// The literal "default" means use Repository.WorkingDir; any other value is trimmed and used
    /// as the playback directory.
    /// </summary>
    [PluginProperty(Description = "Playback path", Default = "default", IsHidden = true)] public string PlaybackPath { get; set; }
    [PluginProperty(Description = "ArchiveSelection", Default = ArchiveSelection.DefaultOff, IsHidden = true)] public ArchiveSelection ArchiveSelection { get; set; }
    [PluginProperty(Description = "ArchivePath", Default = "", DropDown = DropDown.Editable, IsHidden = true)] public string ArchivePath { get; set; }
    /// <summary>
    /// The live backup window starts this many hours before StartDate; a value of 0 falls back to
    /// 6, so a StartDate of 12:00 gives a window start of 06:00.
    /// </summary>
    [PluginProperty(Description = "Backfill hours", Default = (ushort)6, IsHidden = true)] public ushort BackfillHours { get; set; }

    /// <summary>
    /// Builds a directory name from Server and both window ends (date and time each), then appends
    /// _1, _2 and so on until the name is unused, so an earlier capture with the same window is not
    /// overwritten.
    /// </summary>
    private string GetCapturePath()
    {
      var capturePath = string.Format("{0}_{1:yyyyMMdd}_{1:HHmmss}_{2:yyyyMMdd}_{2:HHmmss}", Server, StartDate, EndDate);

      var captureDir = Path.Combine(Repository.WorkingDir, capturePath);

      var i = 0;
      var targetDir = captureDir;

      while (Directory.Exists(targetDir))
      {
        i++;
        targetDir = string.Format("{0}_{1}", captureDir, i);
      }

      Directory.CreateDirectory(targetDir);

      return targetDir;
    }
    /// <summary>
    /// The connection counts as working when the key check passes and the collector can be
    /// constructed; any exception from either step becomes one generic TestConnectionException,
    /// without the original message.
    /// </summary>
    public void TestConnection()
    {
      try
      {
        CheckServerProperties();
        new BackupDataCollector(ServiceAccountKey);

        Logger.LogDomInfo("Test connection successful");
      }
      catch
      {
        throw new TestConnectionException("Could not connect to backup server. Check network and credentials.");
      }
    }

    public void CollectBackupLog()
    {
      // Same build marker as GetBuildFromManagedPlugin and the media entry point.
      Logger.LogDomInfo("GcpNative: Managed Plugin build 26E34708");

      Logger.LogInfo("CollectBackupLog managed plugin entry point...");
      try
      {
        BackupDataCollector backupDataCollector = null;
        Dictionary<string, BackupJob> backupjobs = null;

        if (CaptureMode == global::Selrifen.Capture.Capture.Playback)
        {
          var playbackPath = Repository.WorkingDir;
          if (PlaybackPath != "default") playbackPath = PlaybackPath.Trim();          
          // Playback builds the collector without a key and skips CheckServerProperties, so it
          // works without a valid ServiceAccountKey.
          backupDataCollector = new BackupDataCollector();
          backupjobs = backupDataCollector.PlaybackCapture(playbackPath);
        }
        else
        {
          CheckServerProperties();
          backupDataCollector = new BackupDataCollector(ServiceAccountKey)
          {
            EndTime = EndDate,
            StartTimeMinusBackfill = StartDate.AddHours((BackfillHours <= 0 ? 6 : BackfillHours) * -1)
          };          

          if (CaptureMode == global::Selrifen.Capture.Capture.Capture)
          {
            // Capture mode only writes the raw collected data to disk and returns, so nothing is
            // submitted to the repository in this run.
            backupDataCollector.WriteCapture(GetCapturePath());
            return;
          }

          // Only reached in live mode; capture mode has already returned above.
          backupjobs = backupDataCollector.CollectBackupData();
        }

        // The server version is recorded only when the collector reports a non-blank one.
        if (!string.IsNullOrWhiteSpace(backupDataCollector.Version))
        {
          Logger.LogDomInfo("GcpNative: Server version is {0}", backupDataCollector.Version);
          Repository.SetServerVersion(backupDataCollector.Version);
        }

        var clients = backupDataCollector.GetClients();

        if (clients.Any() && backupjobs.Any())
        {
          // Keeps only clients that own at least one collected job; if either list is empty, no
          // clients are inserted at all.
          clients = clients.Where(x => backupjobs.Any(y => y.Value.ClientName == x.ClientName)).ToList();

          Logger.LogInfo("Inserting clients to repository...");
          Repository.Client.BulkInsert(clients);
        }

        if(backupDataCollector.GetVMachines().Count>0)
        {
          Logger.LogInfo("Inserting VMachines to repository...");
          Repository.VMachine.BulkInsert(backupDataCollector.GetVMachines());
        }

        // The count is taken before submission so the completion date below is updated only when
        // jobs were found.
        var rowCount = backupjobs.Count;

        Logger.LogInfo("Inserting (submitting) backup jobs to repository...");
        // Submitted even when the dictionary is empty.
        Repository.SubmitBackupJobs(backupjobs.Values);

        if (rowCount > 0)
        {
          // Setting the latest completion date only for a non-empty run leaves the stored value
          // unchanged after a run that found nothing.
          var lastCompletion = backupDataCollector.GetLatestCompletionDate();
          Repository.SetLatestCompletionDate(lastCompletion, null);
        }
      }
      catch (Exception ex)
      {
        Logger.LogDomError(ex.Message);
        throw new CollectBackupException(ex.Message);
      }
    }

    public void CollectMediaInventory()
    {
      Logger.LogDomInfo("GcpNative: Managed Plugin build 26E34708");
      
      Logger.LogInfo("CollectMediaActivity managed plugin entry point...");
      try
      {
        OccupancyDataCollector occupancyDataCollector = null;
        // All four collections start empty and are filled through ref arguments, so an unfilled
        // one is inserted as an empty list rather than null.
        Dictionary<string, MediaPoolInventoryRecord> mediaPoolInventoryRecords = new  Dictionary<string, MediaPoolInventoryRecord>();
        List<MediaVolumeInventoryRecord> mediaVolumeInventoryRecords = new List<MediaVolumeInventoryRecord>();
        List<MediaImageInventoryRecord> mediaImageInventoryRecords = new List<MediaImageInventoryRecord>();
        List<MediaBucketInventory> mediaBucketInventories = new List<MediaBucketInventory>();

        if (CaptureMode == global::Selrifen.Capture.Capture.Playback)
        {
          var playbackPath = Repository.WorkingDir;
          if (PlaybackPath != "default") playbackPath = PlaybackPath.Trim();
          occupancyDataCollector = new OccupancyDataCollector();
          // Playback fills pools, volumes and images only, so the bucket list stays empty in this
          // mode.
          occupancyDataCollector.PlaybackCapture(playbackPath, ref mediaPoolInventoryRecords, ref mediaVolumeInventoryRecords, ref mediaImageInventoryRecords);
        }
        else
        {
          CheckServerProperties();
          occupancyDataCollector = new OccupancyDataCollector(ServiceAccountKey);
          if (CaptureMode == global::Selrifen.Capture.Capture.Capture)
          {
            occupancyDataCollector.WriteCapture(GetCapturePath());
            return;
          }

          occupancyDataCollector.CollectOccupancyData(ref mediaPoolInventoryRecords, ref mediaVolumeInventoryRecords, ref mediaImageInventoryRecords, ref mediaBucketInventories);
        }
       
        // Download Mediainventory
        Repository.MediaPoolInventory.BulkInsert(new[] {
                new MediaPoolInventory {
                    InventoryID = 1,
                    InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime()),
                    ServerName = Server
                }
            });
        Repository.MediaVolumeInventory.BulkInsert(new[] {
                new MediaVolumeInventory {
                    InventoryID = 1,
                    InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime()),
                    ServerName = Server
                }
            });
        Repository.MediaImageInventory.BulkInsert(new[] {
                new MediaImageInventory {
                    InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime()),
                    InventoryID = 1,
                    ServerName = Server
                }
            });

        if(mediaImageInventoryRecords.Count > 0)
        {
          // Removes duplicate client names from the image records so each client is inserted once.
          var clientInventories = new Dictionary<string, Client>();
          foreach (var inventoryItem in mediaImageInventoryRecords)
          {
            if (!clientInventories.ContainsKey(inventoryItem.ClientName))
            {
              var newInventory = new Client();
              newInventory.ClientName = inventoryItem.ClientName;
              clientInventories[inventoryItem.ClientName] = newInventory;
            }
          }
          Repository.Client.BulkInsert(clientInventories.Values);
        }

        Repository.MediaPoolInventoryRecord.BulkInsert(mediaPoolInventoryRecords.Values);
        Repository.MediaVolumeInventoryRecord.BulkInsert(mediaVolumeInventoryRecords);
        Repository.MediaImageInventoryRecord.BulkInsert(mediaImageInventoryRecords);
        Logger.LogInfo("Inserting buckets to media inventory ...");
        // Buckets are inserted last, after the pool, volume and image records.
        Repository.MediaBucketInventory.BulkInsert(mediaBucketInventories);
      }
      catch (Exception ex)
      {
        Logger.LogDomError(ex.Message);
        // Media collection failures are wrapped in the same exception type as backup collection
        // failures.
        throw new CollectBackupException(ex.Message);
      }
    }

    public void CollectPolicy()
    {
      Logger.LogInfo("CollectPolicy managed plugin entry point...");
      try
      {
        DoCollectPolicy();
      }
      catch (Exception ex)
      {
        var exceptionMessage = string.Format("Policy Collection Error:{0}{1}: {2}. Please review log for details.", Environment.NewLine, 
          DateTime.UtcNow.ToString("o"), ex is AggregateException ? SelrifenUtils.GetAggregateExceptionMessage(ex as AggregateException) : ex.Message);
        // A bare throw rethrows the original exception with its stack trace.
        throw;
      }
    }

    /// <summary>
    /// Policy collection has no capture or playback path; it always needs a valid key and a live
    /// collector.
    /// </summary>
    void DoCollectPolicy()
    {
      var clients = new Dictionary<string, Client>();
      CheckServerProperties();
      var policyCollector = new PolicyDataCollector(ServiceAccountKey);

      clients = policyCollector.CollectBackupClients();

      //GDP Policy Inventory
      if (clients.Count > 0)
      {
        IList<CmdbClient> records = SelrifenEntityMapper.AsCmdbClients(clients.Select(x => x.Value).ToList());
        // Keeps the first record for each CmdbClientRecordId, so clients that map to the same id
        // are submitted once.
        records = records.DistinctBy(x => x.CmdbClientRecordId).ToList();
        Logger.LogDomInfo($"Submitting {records.Count} Inventory Clients to repository...");
        Repository.CmdbClient.BulkInsert(records);
      }
    }

    /// <summary>
    /// Accepts a path that is either an existing file or an existing directory; an empty value and
    /// a path that is neither both throw.
    /// </summary>
    private void CheckServerProperties() {
      if (string.IsNullOrEmpty(ServiceAccountKey)) throw new CollectBackupException("'ServiceAccountKey' server property is empty");
      if (!File.Exists(ServiceAccountKey)) {
        if (!Directory.Exists(ServiceAccountKey)) {
          throw new CollectBackupException($"Directory or file {ServiceAccountKey} doesn't exist.");
        }
      }
    }

    /// <summary>
    /// Returns the same build marker that the collection entry points log.
    /// </summary>
    public string GetBuildFromManagedPlugin() { return "26E34708"; }
  }
}
