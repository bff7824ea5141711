/*
 * Wraps each NetBackup REST query in a record-and-replay layer, so a collection run can be served
 * from stored payloads instead of a live server. The constructor maps the collection type to a
 * capture name and builds the REST service. Every public getter then looks up the CaptureUtil for
 * that name and checks the caller's tag. If that tag is being played back, the stored payload is
 * deserialized and the server is not contacted. Otherwise the service is queried and, if the tag
 * is being captured, the result is serialized and written under the same tag. All getters on one
 * instance share one capture name, so only the tags keep their recordings apart.
 */
using Selrifen.Capture;
using Netbackup.Service;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NetbackupREST
{
    internal class BackupCaptureUtility
    {
        /// <summary>
        /// Fixed for the instance's lifetime; GetCaptureName reads this field rather than its own
        /// argument.
        /// </summary>
        private readonly CollectionType _collectionType;
        /// <summary>
        /// Name of the CaptureUtil store used by every getter; for example MediaInventory gives
        /// MediaInventoryCapture.
        /// </summary>
        private string _captureName;
        /// <summary>
        /// Live data source, called only when the tag is not being played back.
        /// </summary>
        private NetbackupRestService _netbackupRestService;

        /// <summary>
        /// jobsPageSize defaults to 0 and is passed unchanged to the service, which decides what 0
        /// means.
        /// </summary>
        public BackupCaptureUtility(CollectionType collectionType, RequestManager requestManager, long jobsPageSize = 0)
        {
            _collectionType = collectionType;
            // Must come after the assignment above, because GetCaptureName reads _collectionType
            // instead of its parameter; swapping the two lines would map the field's default enum
            // value instead of the given type.
            _captureName = GetCaptureName(_collectionType);
            _netbackupRestService = new NetbackupRestService(requestManager, collectionType, jobsPageSize);
        }

        /// <summary>
        /// Maps the four supported collection types to fixed capture names by comparing the field,
        /// not the argument.
        /// </summary>
        private string GetCaptureName(CollectionType collectionType)
        {
            if (_collectionType == CollectionType.BackupLog)
            {
                return "CompletedJobsCapture";
            }
            else if (_collectionType == CollectionType.InProgressJobs)
            {
                return "InProgressJobsCapture";
            }
            else if (_collectionType == CollectionType.MediaInventory)
            {
                return "MediaInventoryCapture";
            }
            else if (_collectionType == CollectionType.SystemEvents)
            {
                return "SystemEventsCapture";
            }
            // Any other collection type makes the constructor throw, so no instance exists for it.
            throw new System.ApplicationException("Could not get capture name, unknown collection type.");
        }

        /// <summary>
        /// Playback returns the recorded host list without touching the server. In the live path
        /// the list is written only when this tag is capturing, so one call never both replays and
        /// records.
        /// </summary>
        public List<HostData> GetHostsWithCapture(string tag)
        {
            List<HostData> list = null;
            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                // The recorded list is copied into a new List by ToList before being returned.
                list = CaptureUtil.Get(_captureName).DataContractDeserializeObject<List<HostData>>(CaptureUtil.Get(_captureName).ReadPlayback(tag)).ToList();
            }
            else
            {
                list = _netbackupRestService.GetHosts();
                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName).WriteCapture(tag, CaptureUtil.Get(_captureName).DataContractSerializeObject(list));
                }
            }

            return list;
        }

        /// <summary>
        /// Same replay-or-fetch pattern, but the CaptureUtil is looked up once and reused for every
        /// check.
        /// </summary>
        public List<StorageUnitDefinition> GetStorageUnitsWithCapture(string tag)
        {

            List<StorageUnitDefinition> storageUnits = new List<StorageUnitDefinition>();
            CaptureUtil captureUtil = CaptureUtil.Get(_captureName);
            if (captureUtil.PlayingBack(tag))
            {
                storageUnits = captureUtil.DataContractDeserializeObject<List<StorageUnitDefinition>>(captureUtil.ReadPlayback(tag)).ToList();
            }
            else
            {
                storageUnits = _netbackupRestService.GetStorageUnits();

                if (captureUtil.Capturing(tag))
                {
                    captureUtil.WriteCapture(tag, captureUtil.DataContractSerializeObject(storageUnits));
                }
            }

            return storageUnits;
        }

        /// <summary>
        /// Follows the capture pattern even though its name lacks WithCapture, so callers still
        /// need a distinct tag.
        /// </summary>
        public List<PolicyData> GetUniquePolicyClients(string tag)
        {
            List<PolicyData> clients = new List<PolicyData>();
            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                clients = CaptureUtil.Get(_captureName).DataContractDeserializeObject<List<PolicyData>>(CaptureUtil.Get(_captureName).ReadPlayback(tag)).ToList();
            }
            else
            {
                clients = _netbackupRestService.GetUniquePolicyClients();
                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName).WriteCapture(tag, CaptureUtil.Get(_captureName).DataContractSerializeObject(clients));
                }
            }

            return clients;
        }

        /// <summary>
        /// Starts as null, but both branches assign it before it is returned.
        /// </summary>
        public List<RetentionLevelData> GetRetentionLevelsWithCapture(string tag)
        {
            List<RetentionLevelData> retentionLevelData = null;

            CaptureUtil captureUtil = CaptureUtil.Get(_captureName);
            if (captureUtil.PlayingBack(tag))
            {
                retentionLevelData = captureUtil.DataContractDeserializeObject<List<RetentionLevelData>>(captureUtil.ReadPlayback(tag)).ToList();
            }
            else
            {
                retentionLevelData = _netbackupRestService.GetRetentionLevels();
                if (captureUtil.Capturing(tag))
                {
                    captureUtil.WriteCapture(tag, captureUtil.DataContractSerializeObject(retentionLevelData));
                }
            }

            return retentionLevelData;
        }

        /// <summary>
        /// Only forwards to the service, so it affects live requests alone; replayed payloads come
        /// back exactly as recorded, whatever the server version.
        /// </summary>
        internal void SetApiVersionBasedOnServerVersion(string serverVersion)
        {
            _netbackupRestService.SetApiVersionBasedOnServerVersion(serverVersion);
        }

        /// <summary>
        /// The date range is used only by the live query. During playback the recorded jobs return
        /// unchanged, so one tag reused for two different ranges would replay the first range's
        /// jobs for both.
        /// </summary>
        public List<BackupData> GetBackupDataWithCapture(string tag, DateTime startDateUtc, DateTime endDateUtc)
        {
            List<BackupData> jobs = new List<BackupData>();
            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                // The stored payload is read back as an array and turned into a List by ToList.
                jobs = CaptureUtil.Get(_captureName).DataContractDeserializeObject<BackupData[]>(CaptureUtil.Get(_captureName).ReadPlayback(tag)).ToList();
            }
            else
            {
                jobs = _netbackupRestService.GetJobs(startDateUtc, endDateUtc);
                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName).WriteCapture(tag, CaptureUtil.Get(_captureName).DataContractSerializeObject(jobs));
                }
            }

            return jobs;
        }

        /// <summary>
        /// backupId is ignored when replaying; the tag alone selects the payload, so each backup
        /// needs its own tag.
        /// </summary>
        public ImageData GetImageDataWithCapture(string tag, string backupId)
        {
            ImageData image = new ImageData();
            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                image = CaptureUtil.Get(_captureName).DataContractDeserializeObject<ImageData>(CaptureUtil.Get(_captureName).ReadPlayback(tag));
            }
            else
            {
                image = _netbackupRestService.GetImageData(backupId);
                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName).WriteCapture(tag, CaptureUtil.Get(_captureName).DataContractSerializeObject(image));
                }
            }

            return image;
        }

        /// <summary>
        /// Unlike the other getters, a playback failure here is not passed on to the caller.
        /// </summary>
        public List<ImageData> GetListImageDataWithCapture(string tag)
        {
            List<ImageData> images = new List<ImageData>();
            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                try
                {
                    images = CaptureUtil.Get(_captureName).DataContractDeserializeObject<ImageData[]>(CaptureUtil.Get(_captureName).ReadPlayback(tag)).ToList();
                }
                catch (Exception e)
                {
                    // Any read or deserialization error is logged with the tag and message, and an
                    // empty list is returned, so a bad recording looks the same as having no
                    // images.
                    Selrifen.ManagedAPI.Logger.LogDomInfo("GetListImageDataWithCapture " + tag + " - " + e.Message + " ");
                    images = new List<ImageData>();
                }
            }
            else
            {
                // The live path has no try block, so service errors still reach the caller.
                images = _netbackupRestService.GetListImageData();
                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName).WriteCapture(tag, CaptureUtil.Get(_captureName).DataContractSerializeObject(images));
                }
            }

            return images;
        }

        /// <summary>
        /// Same flow as GetImageDataWithCapture for the VM image type; it starts as null, but every
        /// path assigns it.
        /// </summary>
        public VMImageData GetWMwareImageDataWithCapture(string tag, string backupId)
        {
            VMImageData image = null;
            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                image = CaptureUtil.Get(_captureName).DataContractDeserializeObject<VMImageData>(CaptureUtil.Get(_captureName).ReadPlayback(tag));
            }
            else
            {
                image = _netbackupRestService.GetWMwareImageData(backupId);
                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName).WriteCapture(tag, CaptureUtil.Get(_captureName).DataContractSerializeObject(image));
                }
            }

            return image;
        }

        /// <summary>
        /// jobId matters only live; the playback branch uses just the tag.
        /// </summary>
        public FileListData GetFileListDataWithCapture(string tag, long jobId)
        {
            FileListData fileListData = new FileListData();
            CaptureUtil captureUtil = CaptureUtil.Get(_captureName);
            if (captureUtil.PlayingBack(tag))
            {
                fileListData = captureUtil.DataContractDeserializeObject<FileListData>(captureUtil.ReadPlayback(tag));
            }
            else
            {
                fileListData = _netbackupRestService.GetFileListDataWithCapture(jobId);
                if (captureUtil.Capturing(tag))
                {
                    captureUtil.WriteCapture(tag, captureUtil.DataContractSerializeObject(fileListData));
                }
            }

            return fileListData;
        }

        /// <summary>
        /// The V8 variant records a single object while V9 records a list, so a tag must be
        /// replayed by the same variant that captured it.
        /// </summary>
        public JobTryLogsDataV8 GetTryLogsDataWithCaptureV8(string tag, long jobId)
        {
            JobTryLogsDataV8 jobTryLogsData = new JobTryLogsDataV8();
            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                jobTryLogsData = CaptureUtil.Get(_captureName).DataContractDeserializeObject<JobTryLogsDataV8>(CaptureUtil.Get(_captureName).ReadPlayback(tag));
            }
            else
            {
                jobTryLogsData = _netbackupRestService.GetJobTryLogsResponseV8(jobId);
                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName).WriteCapture(tag, CaptureUtil.Get(_captureName).DataContractSerializeObject(jobTryLogsData));
                }
            }

            return jobTryLogsData;
        }

        public List<JobTryLogsDataV9> GetTryLogsDataWithCaptureV9(string tag, long jobId)
        {
            List<JobTryLogsDataV9> jobTryLogsData = new List<JobTryLogsDataV9>();
            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                // No ToList here, so the deserialized List is returned as it is.
                jobTryLogsData = CaptureUtil.Get(_captureName).DataContractDeserializeObject<List<JobTryLogsDataV9>>(CaptureUtil.Get(_captureName).ReadPlayback(tag));
            }
            else
            {
                jobTryLogsData = _netbackupRestService.GetJobTryLogsResponseV9(jobId);
                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName).WriteCapture(tag, CaptureUtil.Get(_captureName).DataContractSerializeObject(jobTryLogsData));
                }
            }

            return jobTryLogsData;
        }

        /// <summary>
        /// Starts as null; both branches replace it with the disk pool list from playback or from
        /// the service.
        /// </summary>
        public List<NetbackupDiskPoolDefinition> GetMediaPoolInventoryWithCapture(string tag)
        {
            List<NetbackupDiskPoolDefinition> diskPoolList = null;
            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                diskPoolList = CaptureUtil.Get(_captureName).DataContractDeserializeObject<List<NetbackupDiskPoolDefinition>>(CaptureUtil.Get(_captureName).ReadPlayback(tag)).ToList();
            }
            else
            {
                diskPoolList = _netbackupRestService.GetMediaDiskPools();
                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName).WriteCapture(tag, CaptureUtil.Get(_captureName).DataContractSerializeObject(diskPoolList));
                }
            }

            return diskPoolList;
        }

        /// <summary>
        /// Despite its name, the local diskPoolList holds SlpData items here.
        /// </summary>
        public List<SlpData> GetSlps(string tag)
        {
            List<SlpData> diskPoolList = new List<SlpData>();
            CaptureUtil captureUtil = CaptureUtil.Get(_captureName);
            if (captureUtil.PlayingBack(tag))
            {
                diskPoolList = captureUtil.DataContractDeserializeObject<List<SlpData>>(captureUtil.ReadPlayback(tag)).ToList();
            }
            else
            {
                diskPoolList = _netbackupRestService.GetSlps();
                if (captureUtil.Capturing(tag))
                {
                    captureUtil.WriteCapture(tag, captureUtil.DataContractSerializeObject(diskPoolList));
                }
            }

            return diskPoolList;
        }

        /// <summary>
        /// As with backup jobs, the date range only shapes the live query; a replayed tag returns
        /// whatever records it captured.
        /// </summary>
        public List<AuditRecord> GetAuditRecordsWithCapture(string tag, DateTime startDateUtc, DateTime endDateUtc)
        {
            List<AuditRecord> auditRecords;

            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                auditRecords = CaptureUtil.Get(_captureName).DataContractDeserializeObject<AuditRecord[]>(CaptureUtil.Get(_captureName).ReadPlayback(tag)).ToList();
            }
            else
            {
                auditRecords = _netbackupRestService.GetAuditRecords(startDateUtc, endDateUtc);
                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName).WriteCapture(tag, CaptureUtil.Get(_captureName).DataContractSerializeObject(auditRecords));
                }
            }

            return auditRecords;
        }
    }
}
