/*
 * Wraps the API mapper with record and replay. Each fetch goes through a named capture and a tag,
 * so a run either returns previously saved results or calls the live API and, when capturing,
 * saves what it got. The capture name is chosen once from the backup update type, and events and
 * clients are stored under separate tags within it. After fetching backup sets, GetBackupClients
 * turns each workload's list into generic Client entries. It then folds SQL availability-group
 * members in with their organization as contact and reduces the result to one entry per client
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using PhoenixREST.Api.Dto;
using PhoenixREST.Mappers.Dto;

namespace PhoenixREST.Mappers
{

    internal class PhoenixBackupMapperForCapture
    {
        private readonly BackupUpdateType _backupUpdateType;
        private readonly string _captureName;
        public string GetCaptureName() { return _captureName; }

        /// <summary>
        /// May be null. ExecuteCapturedMethod can then only serve played-back data and throws for
        /// any tag that has none.
        /// </summary>
        private readonly PhoenixMapperForApi _apiMapper;

        /// <summary>
        /// Tags name separate entries inside one capture, while the two Capture values select the
        /// capture itself.
        /// </summary>
        private static class CaptureData
        {
            public const string BackupEventsDataTag = "BackupEventsTag";
            public const string BackupClientsDataTag = "BackupClientsDataTag";
            public const string PhoenixInformationTag = "PhoenixInformationTag";
            public const string CompletedJobsCapture = "CompletedJobsCapture";
            public const string InProgressJobsCapture = "InProgressJobsCapture";
        }

        public PhoenixBackupMapperForCapture(BackupUpdateType backupUpdateType, PhoenixMapperForApi apiMapper)
        {
            _backupUpdateType = backupUpdateType;

            // Only BackupLog and InProgressJobs set a name. Any other update type leaves
            // _captureName null, and that null is what CaptureUtil.Get later receives.
            switch (backupUpdateType)
            {
                case BackupUpdateType.BackupLog:
                    _captureName = CaptureData.CompletedJobsCapture;
                    break;

                case BackupUpdateType.InProgressJobs:
                    _captureName = CaptureData.InProgressJobsCapture;
                    break;
            }

            _apiMapper = apiMapper;
        }

        public PhoenixJobEventsDto GetBackupEvents()
        {
            return ExecuteCapturedMethod(() => _apiMapper.GetBackupEvents(), CaptureData.BackupEventsDataTag);
        }

        public PhoenixBackupClientsDto GetBackupClients()
        {
            var phoenixBackupClientsDto = ExecuteCapturedMethod(() => _apiMapper.GetBackupClients(), CaptureData.BackupClientsDataTag);
            // A playback payload that deserializes to null, or a live call returning null, yields
            // an empty DTO and skips the conversion below.
            if (phoenixBackupClientsDto == null)
            {
                return new PhoenixBackupClientsDto();
            }

            // Rebuilt on every call, so any played-back SelrifenBackupClients content is discarded
            // and derived again from the workload lists.
            phoenixBackupClientsDto.SelrifenBackupClients = new List<Client>();

            // The ?.Any() == true check treats both a null list and an empty one as nothing to
            // add.
            if (phoenixBackupClientsDto.FileServerClients?.Any() == true)
            {
                phoenixBackupClientsDto.SelrifenBackupClients.AddRange(phoenixBackupClientsDto.FileServerClients.Select(x => new Client()
                {
                    ClientName = x.serverName,
                    CanonicalClientType = "File Server",
                    ProprietaryClientType = "File Server",
                }).ToList());
            }

            // NAS clients are named by hostName rather than by share.
            if (phoenixBackupClientsDto.NasClients?.Any() == true)
            {
                phoenixBackupClientsDto.SelrifenBackupClients.AddRange(phoenixBackupClientsDto.NasClients.Select(x => new Client()
                {
                    ClientName = x.hostName,
                    CanonicalClientType = "NAS",
                    ProprietaryClientType = "NAS",
                }).ToList());
            }

            // VMware and HyperV share the canonical type VM and differ only in
            // ProprietaryClientType.
            if (phoenixBackupClientsDto.VmWareClients?.Any() == true)
            {
                phoenixBackupClientsDto.SelrifenBackupClients.AddRange(phoenixBackupClientsDto.VmWareClients.Select(x => new Client()
                {
                    ClientName = x.name,
                    CanonicalClientType = "VM",
                    ProprietaryClientType = "VMware",
                }).ToList());
            }

            if (phoenixBackupClientsDto.HyperVClients?.Any() == true)
            {
                phoenixBackupClientsDto.SelrifenBackupClients.AddRange(phoenixBackupClientsDto.HyperVClients.Select(x => new Client()
                {
                    ClientName = x.name,
                    CanonicalClientType = "VM",
                    ProprietaryClientType = "HyperV",
                }).ToList());
            }

            // SQL Server clients use resourceName, which is what the availability-group names
            // below are compared against.
            if (phoenixBackupClientsDto.SqlServerClients?.Any() == true)
            {
                phoenixBackupClientsDto.SelrifenBackupClients.AddRange(phoenixBackupClientsDto.SqlServerClients.Select(x => new Client()
                {
                    ClientName = x.resourceName,
                    CanonicalClientType = "Database",
                    ProprietaryClientType = "SQLServer",
                }).ToList());
            }

            if (phoenixBackupClientsDto.OracleCloudClients?.Any() == true)
            {
                phoenixBackupClientsDto.SelrifenBackupClients.AddRange(phoenixBackupClientsDto.OracleCloudClients.Select(x => new Client()
                {
                    ClientName = x.dbName,
                    CanonicalClientType = "Database",
                    ProprietaryClientType = "Oracle Direct To Cloud",
                }).ToList());
            }

            if (phoenixBackupClientsDto.OracleStoreClients?.Any() == true)
            {
                // Server and mount are joined with a backslash; server db01 with mount arch gives
                // db01\arch.
                phoenixBackupClientsDto.SelrifenBackupClients.AddRange(phoenixBackupClientsDto.OracleStoreClients.Select(x => new Client()
                {
                    ClientName = x.serverName + "\\" + x.backupMountName,
                    CanonicalClientType = "Database",
                    ProprietaryClientType = "Oracle Phoenix Backup Store",
                }).ToList());
            }

            // specific scenario for SQL Always On availability groups
            if (phoenixBackupClientsDto.SqlServerAvailabilityGroups?.Any() == true)
            {
                // Groups whose serverName has no elements are skipped, because the name is built
                // from its first element. Only that first server is used, even when a group lists
                // several.
                var sqlServerAvailabilityGroupClients = phoenixBackupClientsDto.SqlServerAvailabilityGroups.Where(x => x.serverName?.Any() == true).Select(x =>
                    new Client()
                    {
                        ClientName = x.resourceName + "_" + x.serverName[0], // combine unique database name with unique server
                        Contact = x.organizationName, // department name comes from Organization name
                        CanonicalClientType = "Database",
                        ProprietaryClientType = "SQLServer",
                    }).ToList();
                // An availability-group entry whose name matches an existing client only sets
                // Contact on every matching entry; otherwise it is added. Names are compared with
                // ==, so names differing only in case count as separate clients. Contact is
                // written to every match, so whichever duplicate the DistinctBy on ClientName
                // keeps carries the contact.
                foreach (var sqlServerAvailabilityGroupClient in sqlServerAvailabilityGroupClients)
                {
                    // get the client in available list
                    if (phoenixBackupClientsDto.SelrifenBackupClients.Any(x => x.ClientName == sqlServerAvailabilityGroupClient.ClientName))
                    {
                        // add/overwrite the additonal contact properties
                        phoenixBackupClientsDto.SelrifenBackupClients.Where(x => x.ClientName == sqlServerAvailabilityGroupClient.ClientName).ForEach(x => x.Contact = sqlServerAvailabilityGroupClient.Contact);
                    }
                    else
                    {
                        phoenixBackupClientsDto.SelrifenBackupClients.Add(sqlServerAvailabilityGroupClient);
                    }
                }
            }

            // select distinct is not combining objects so trying to get unique clients with distinct by client name and add contact info for SqlServer AG scenario
            phoenixBackupClientsDto.SelrifenBackupClients = phoenixBackupClientsDto.SelrifenBackupClients.DistinctBy(x => x.ClientName).ToList();

            return phoenixBackupClientsDto;
        }

        #region Execute Capture Method 
        /// <summary>
        /// Playback takes priority: when the capture holds data for the tag, that data is
        /// deserialized and returned and mapperFunc never runs. Otherwise the live call runs, which
        /// needs _apiMapper. Its result is serialized under the same tag when capturing is on, so a
        /// later playback of that tag returns the same object graph. If mapperFunc throws, nothing
        /// is written.
        /// </summary>
        private T ExecuteCapturedMethod<T>(Func<T> mapperFunc, string tag)
        {
            var capture = CaptureUtil.Get(_captureName);

            if (capture.PlayingBack(tag))
            {
                return capture.DataContractDeserializeObject<T>(capture.ReadPlayback(tag));
            }
            else
            {
                if (_apiMapper == null)
                {
                    throw new CollectBackupException($"Capture {_captureName} does not have saved data with tag {tag}");
                }

                var returnItem = mapperFunc();

                if (capture.Capturing(tag))
                {
                    capture.WriteCapture(tag, capture.DataContractSerializeObject(returnItem));
                }

                return returnItem;
            }
        }
        #endregion
    }
}
