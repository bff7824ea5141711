/*
 * Fetches SnapCenter report data through the REST client and maps it into Selrifen clients and
 * jobs. Every REST call goes through ExecuteCapturedMethod. Depending on the CaptureUtil instance
 * named after the update type, it either replays a stored response or calls the API and may record
 * the result. The plugin calls GetBackupClients first and passes the result to
 * GetReportBackupJobs, which uses those clients to name the client of each backup job. Both
 * methods remove duplicates before returning.
 */
using NetAppSnapCenter.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;
using NetAppSnapCenter.Api;
using NetAppSnapCenter.Api.Dto;
using NetAppSnapCenter.Mappers;
using System.Linq.Expressions;
using Selrifen.Capture;
using Selrifen.ManagedAPI.Extensions;
using Common.Extensions;

namespace NetAppSnapCenter.Services
{
    internal class SnapCenterToPelroRix
    {
        #region <Class Fields>
        private readonly global::NetAppSnapCenter.Common.Constants.NetAppSnapCenterBackupUpdateType _backupUpdateType;
        private readonly SnapCenterRestApiClient _snapCenterRestApiClient;
        private readonly SnapCenterToSelrifenMapper _snapCenterToSelrifenMapper;
        /// <summary>
        /// Names the CaptureUtil instance used for every call; it is set once in the constructor
        /// from the update type.
        /// </summary>
        private string CaptureName { get; set; }
        private string ServerName {get;set;}

        private static class Constants
        {
            public const string CompletedJobsCapture = "CompletedJobsCapture";
            public const string InProgressJobsCapture = "InProgressJobsCapture";
            public const string MediaInventoryCapture = "MediaInventoryCapture";
        }
        #endregion

        public SnapCenterToPelroRix(SnapCenterRestApiClient snapCenterRestApiClient, global::NetAppSnapCenter.Common.Constants.NetAppSnapCenterBackupUpdateType backupUpdateType)
        {
            _snapCenterRestApiClient = snapCenterRestApiClient;
            _snapCenterToSelrifenMapper = new SnapCenterToSelrifenMapper();
            _backupUpdateType = backupUpdateType;
            // An update type outside the three cases leaves CaptureName null.
            switch (backupUpdateType)
            {
                case global::NetAppSnapCenter.Common.Constants.NetAppSnapCenterBackupUpdateType.BackupLog:
                    CaptureName = Constants.CompletedJobsCapture;
                    break;
                case global::NetAppSnapCenter.Common.Constants.NetAppSnapCenterBackupUpdateType.InProgressJobs:
                    CaptureName = Constants.InProgressJobsCapture;
                    break;
                case global::NetAppSnapCenter.Common.Constants.NetAppSnapCenterBackupUpdateType.MediaInventory:
                    CaptureName = Constants.MediaInventoryCapture;
                    break;
            }
        }

        public IList<BackupJob> GetReportBackupJobs(DateTime fromDate, DateTime toDate, List<Client> backupClients)
        {
            // Backup Jobs
            var combinedBackupJobs = new List<BackupJob>();
            foreach (var backup in ExecuteCapturedMethod(() => _snapCenterRestApiClient.GetReportBackupsList(fromDate, toDate)))
            {
                BackupJob internalBackupJob = null;
                // Match backup objects parsed from the log, with the registered backup clients, so Selrifen has a defined client in job reports
                var registeredBackupClient = backupClients.FirstOrDefault(x => backup.BackupName.Contains(x.ClientName));
                if (registeredBackupClient != null)
                {
                    internalBackupJob = _snapCenterToSelrifenMapper.MapSnapCenterJobToSelrifenJob(backup, registeredBackupClient.ClientName);
                }
                else if (!String.IsNullOrEmpty(backup.JobHost))
                {
                    // Without a matching client, the job host reported by SnapCenter is used as
                    // the client name.
                    internalBackupJob = _snapCenterToSelrifenMapper.MapSnapCenterJobToSelrifenJob(backup, backup.JobHost);
                }
                else
                {
                    // Such backups are logged and left out of the result.
                    Logger.LogDomWarn("Unable to find registered Backup Client for Backup with the name " + backup.BackupName + ".");
                }

                if (internalBackupJob != null)
                {
                    combinedBackupJobs.Add(internalBackupJob);
                }
            }

            // Restore Jobs
            var restoreJobs = ExecuteCapturedMethod(() => _snapCenterRestApiClient.GetReportRestoresList(fromDate, toDate));
            // Restores and clones are mapped in bulk, without the client lookup used for backups.
            if (restoreJobs.Any())
            {
                combinedBackupJobs.AddRange(_snapCenterToSelrifenMapper.MapSnapCenterJobsToSelrifenJobs(restoreJobs));
            }

            // Clone Jobs
            var cloneJobs = ExecuteCapturedMethod(() => _snapCenterRestApiClient.GetReportClonesList(fromDate, toDate));
            if (cloneJobs.Any())
            {
                combinedBackupJobs.AddRange(_snapCenterToSelrifenMapper.MapSnapCenterJobsToSelrifenJobs(cloneJobs));
            }

            // Jobs sharing a Key across backups, restores and clones collapse to one entry.
            combinedBackupJobs = combinedBackupJobs.DistinctBy(x => x.Key).ToList();

            return combinedBackupJobs;
        }

        public List<Client> GetBackupClients()
        {
            var backupClients = new List<Client>();
            // Only the first element of the protection report is read; an empty report gives an
            // empty client list.
            var clientObjects = ExecuteCapturedMethod(() => _snapCenterRestApiClient.GetReportProtectionList()).FirstOrDefault();
            if (clientObjects != null)
            {
                SnapCenterToSelrifenMapper snapCenterToSelrifenMapper = new SnapCenterToSelrifenMapper();
                // Add Protected and Unprotected objects to Client List
                backupClients.AddRange(snapCenterToSelrifenMapper.MapProtectionObjectsToClients(clientObjects.ProtectedObjects));
                backupClients.AddRange(snapCenterToSelrifenMapper.MapProtectionObjectsToClients(clientObjects.UnprotectedObjects));
                backupClients.AddRange(snapCenterToSelrifenMapper.MapProtectionObjectsToClients(clientObjects.UnprotectedBackupObjects));
                backupClients.AddRange(snapCenterToSelrifenMapper.MapProtectionObjectsToClients(clientObjects.FailedBackupObjects));
                backupClients.AddRange(snapCenterToSelrifenMapper.MapProtectionObjectsToClients(clientObjects.NotBackedUpObjects));
                // A client listed in several categories, such as both protected and failed, is
                // kept once by ClientName.
                backupClients = backupClients.DistinctBy(x => x.ClientName).ToList();
            }

            return backupClients;
        }

        /// <summary>
        /// Method for handling playback and capture scenarios.
        /// Possible actions:
        /// Playback mode - Deserialize REST API response and return the output.
        /// Capture mode - Get the REST API response, write to capture file and return the output.
        /// </summary>
        /// <typeparam name="T">REST API Response DTO structure.</typeparam>
        /// <param name="targetMethod">REST API Response query in Linq expression.</param>
        /// <returns>REST API response within DTO structure.</returns>
        private T ExecuteCapturedMethod<T>(Expression<Func<T>> targetMethod)
        {
            string captureKey = string.Empty;
            // The key is the method name alone, so arguments such as the date range are not part
            // of it: GetReportBackupsList with one range and with another range use the same key
            // within one capture.
            if (targetMethod.Body is MethodCallExpression targetCallExpression)
            {
                // Stripping the parameters out of the expression as they are not required to be captured
                captureKey = targetCallExpression.Method.Name;
            }

            // Looked up by CaptureName, so the completed-job, in-progress and media-inventory
            // captures are stored separately.
            var captureUtilInstance = CaptureUtil.Get(CaptureName);
           
            // Playback never touches the REST client, so the null check appears only on the live
            // path.
            if (captureUtilInstance.PlayingBack(captureKey))
            {
                // Deserialize response structure
               return captureUtilInstance.DataContractDeserializeObject<T>(captureUtilInstance.ReadPlayback(captureKey));
            }
            else
            {
                if (_snapCenterRestApiClient == null)
                {
                    throw new CollectBackupException("SnapCenter REST Api Client was not provided!");
                }

                // Get response from API
                var result = targetMethod.Compile().Invoke();

                // Write captured response to file if capturing is enabled
                if (captureUtilInstance.Capturing(captureKey))
                {
                    // The result is returned whether or not it was recorded, and it is recorded in
                    // the same data-contract form that playback deserializes.
                    captureUtilInstance.WriteCapture(captureKey, captureUtilInstance.DataContractSerializeObject(result));
                }

                return result;
            }
        }
    }
}
