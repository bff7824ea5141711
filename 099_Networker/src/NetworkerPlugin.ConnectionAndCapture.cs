using System;
using System.Collections.Generic;
using System.IO;
using Selrifen.ManagedAPI;
using Networker.RestApi.Models;

namespace Networker
{
    /// <summary>
    /// The ITestConnection members and the media inventory entry point, in the two modes of the other entry points
    /// (the REST API when NetWorkerVersion is "Rest API", else the classic sources: GST database, nsradmin, mminfo),
    /// and the work repository steps the classic collections share.
    /// </summary>
    public partial class NetworkerPlugin
    {
        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        /// <summary>
        /// REST API: an authenticated read of the pools. Classic sources: the GST database is opened when it is the
        /// activity source, else the server's NSR resource is read through nsradmin (or its playback file). Any
        /// failure is reported as a TestConnectionException.
        /// </summary>
        public void TestConnection()
        {
            try
            {
                if (NetWorkerVersion?.CompareTo("Rest API") == 0)
                {
                    InitializeCaptureUtil();
                    var api = new RestApi.Api.NetworkerApi(new RestApiProperties
                    {
                        BaseUrl = GetRestApiEndpoint(),
                        Username = ApiUsername,
                        Password = ApiPassword,
                        CaptureMode = ApiCaptureMode,
                        CaptureName = NetworkerConstants.CollectBackupLogCaptureName,
                        CapturePath = RestApi.Utils.StringUtils.FormatDefault(PlaybackPath, Repository.WorkingDir),
                        PluginVersion = "NetWorker"
                    });
                    var pools = new RestApi.Services.NetworkerService(api).GetPools();
                    Logger.LogDomInfo("NetWorker: REST API answered with {0} pools.", pools.Count);
                }
                else
                {
                    LoadConfiguration(null);
                    if (RequestedNetWorkerVersion.ActivityLogSource == RequestedVersionInfo.ActivityLogSources.GSTDatabase)
                    {
                        using (var db = GetServerGSTDatabase())
                        {
                            db.Open();
                        }
                    }
                    else
                    {
                        NsrRep = CreateWorkRepository();
                        NsrRep.NSRConfigOutput.BulkInsert(DumpNSRConfigOutput());
                        NsrRep.NSRConfigInfo.BulkInsert(DumpNSRConfigInfo());
                        foreach (var config in NsrRep.NSRConfigInfo)
                        {
                            Logger.LogDomInfo("NetWorker: server {0}, version {1}.", config.ServerName, config.Version);
                        }
                        Close();
                    }
                }
                Logger.LogDomInfo("Test connection successful.");
            }
            catch (Exception ex)
            {
                throw new TestConnectionException("Could not connect to the NetWorker server: " + ex.GetBaseException().Message, ex);
            }
        }

        /// <summary>
        /// REST API: pools, volumes, devices and save set images as the storage collection reads them. Classic
        /// sources: the server's resources through nsradmin, and the policy data they describe.
        /// </summary>
        public void CollectMediaInventory()
        {
            if (NetWorkerVersion?.CompareTo("Rest API") == 0)
            {
                InitializeCaptureUtil();
                var worker = new RestApi.Collectors.RestStorageDataCollector(Repository);
                worker.DoCollect(Server, new RestApiProperties
                {
                    BaseUrl = GetRestApiEndpoint(),
                    Username = ApiUsername,
                    Password = ApiPassword,
                    CaptureMode = ApiCaptureMode,
                    CaptureName = NetworkerConstants.CollectStorageCaptureName,
                    CapturePath = RestApi.Utils.StringUtils.FormatDefault(PlaybackPath, Repository.WorkingDir),
                    PluginVersion = "NetWorker"
                });
            }
            else
            {
                CollectionType = PluginCollectionTypes.CollectMediaInventory;
                LoadConfiguration(null);
                LogStartupInfo();

                TimeLogger.LogDuration("NetworkerPlugin.CollectMediaInventory", CollectMediaInventoryData);
            }
        }

        /// <summary>
        /// The work repository of the window: the server's sources (nsradmin configuration and clients, the activity
        /// source of the requested version, mminfo) are read into it, as Dump reads them, unless it is a played-back
        /// work database, and then parsed. Dates are UTC. When the GST database is being captured, it stops once the
        /// sources are read.
        /// </summary>
        private void CreateCapture(DateTime startDate, DateTime endDate)
        {
            NsrRep = CreateWorkRepository();
            bool readSources = PlaybackCaptureType != PlaybackCaptureTypes.WorkDatabase;
            if (readSources)
            {
                TimeLogger.LogDuration("get server configuration", () =>
                {
                    NsrRep.NSRConfigOutput.BulkInsert(DumpNSRConfigOutput());
                    NsrRep.NSRConfigInfo.BulkInsert(DumpNSRConfigInfo());
                });
                NsrRep.TimeZoneOffset.BulkInsert(new[]
                {
                    new TimeZoneOffset
                    {
                        ServerType = "Local",
                        GMTOffsetInMinutes = (long)NsrRep.LocalZone.BaseUtcOffset.TotalMinutes,
                        DisplayName = NsrRep.LocalZone.Id,
                    },
                    new TimeZoneOffset
                    {
                        ServerType = "Server",
                        GMTOffsetInMinutes = (long)NsrRep.ServerZone.BaseUtcOffset.TotalMinutes,
                        DisplayName = NsrRep.ServerZone.Id,
                    },
                });
            }

            AcquirePlaybackData();

            if (readSources)
            {
                var startDateServer = TimeZoneInfo.ConvertTimeFromUtc(startDate, NsrRep.ServerZone);
                var endDateServer = TimeZoneInfo.ConvertTimeFromUtc(endDate, NsrRep.ServerZone);
                var startDateLocal = TimeZoneInfo.ConvertTimeFromUtc(startDate, NsrRep.LocalZone);
                var endDateLocal = TimeZoneInfo.ConvertTimeFromUtc(endDate, NsrRep.LocalZone);

                if (UsePolicyTargets)
                {
                    TimeLogger.LogDuration("get client information", () => NsrRep.NSRClientOutput.BulkInsert(DumpNSRClientOutput()));
                }

                switch (NsrRep.VersionInfo.ActivityLogSource)
                {
                    case RequestedVersionInfo.ActivityLogSources.SavegroupLog:
                        TimeLogger.LogDuration("load save group log", () => NsrRep.SaveGroupLog.BulkInsert(DumpSaveGroupLog(startDateServer, endDateServer)));
                        break;
                    case RequestedVersionInfo.ActivityLogSources.GSTDatabase:
                        TimeLogger.LogDuration("load GST database", () => NsrRep.GSTActionView.BulkInsert(DumpGSTActionView(startDateServer, endDateServer)));
                        break;
                }

                if (NsrRep.VersionInfo.ProcessMMInfo)
                {
                    TimeLogger.LogDuration("load media data", () => NsrRep.MMInfoOutput.BulkInsert(DumpMMInfoOutput(startDateLocal, endDateLocal)));
                }
            }

            if (CaptureGSTDatabase)
            {
                return;
            }

            TimeLogger.LogDuration("parse the sources", () => NsrRep.Initialize(this, startDate, endDate));
        }

        /// <summary>
        /// Applies the configuration the work repository holds (time zones, server name, OS type, version).
        /// </summary>
        private void AcquirePlaybackData()
        {
            NsrRep.AcquirePlaybackData();
        }

        /// <summary>The file a command's output is captured to.</summary>
        private string GetCaptureFileName(string fileName)
        {
            return Path.Combine(CapturePath, fileName);
        }

        /// <summary>The file a command's output is played back from: in the playback folder, else the capture folder.</summary>
        private string GetPlaybackFileName(string fileName)
        {
            string folder = string.IsNullOrWhiteSpace(PlaybackPath) || PlaybackPath == "default" ? CapturePath : PlaybackPath;
            return Path.Combine(folder, fileName);
        }

        private IEnumerable<MediaImageInventory> GetMediaImageInventory()
        {
            yield return new MediaImageInventory { InventoryID = 1, ServerName = Server, InventoryDate = DateTime.UtcNow.ToSelrifenDate() };
        }

        private IEnumerable<MediaPoolInventory> GetMediaPoolInventory()
        {
            yield return new MediaPoolInventory { InventoryID = 1, ServerName = Server, InventoryDate = DateTime.UtcNow.ToSelrifenDate() };
        }

        private IEnumerable<MediaVolumeInventory> GetMediaVolumeInventory()
        {
            yield return new MediaVolumeInventory { InventoryID = 1, ServerName = Server, InventoryDate = DateTime.UtcNow.ToSelrifenDate() };
        }
    }
}
