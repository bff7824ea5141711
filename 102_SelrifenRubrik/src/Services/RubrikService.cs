/*
 * Wraps two Rubrik API clients with helpers that turn event and snapshot data into the values
 * callers need. Lookup helpers catch RubrikException from the internal client and return a
 * fallback: the database's own Id, or null. The other helpers work only on the data they are
 * given. They pull related ids out of event JSON, build a paging marker from the latest event, and
 * pick a backup level from event type, transaction-log flag, cloud state and first-full flag.
 */
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using static Selrifen.ManagedAPI.SnappableDetail;

namespace Selrifen.Rubrik.Services
{
    /// <summary>
    /// Service class with all Rubrik specific logic
    /// </summary>
    internal class RubrikService
    {
        /// <summary>
        /// Event types that take precedence over every other input in GetBackupLevel.
        /// </summary>
        private const string RecoveryStatus = "Recovery";
        private const string ReplicationStatus = "Replication";
        private const string ArchiveStatus = "Archive";

        /// <summary>
        /// Names that GetBackupLevel places into the Level objects it returns.
        /// </summary>
        private const string FullLevel = "Full";
        private const string IncrementalLevel = "Incremental";
        private const string ArchiveLevel = "Archive";
        private const string RestoreLevel = "Restore";
        private const string ReplicationLevel = "Replication";
        private const string TransactionLog = "Transaction Log";
        private const string RemoteLevel = "Remote";
        private const string UnknownLevel = "Unknown";

        // Unknown Constants/ Values, when we can't determine value for it

        private const long UnknownProtectionJobId = -1;
        private const string UnknownProtectionJobName = "Unknown";
        private const string UnknownProtectionPolicyId = "Unknown";

        /// <summary>
        /// Rubrik API interface
        /// </summary>
        private readonly IRubrikApiClient _api;
        /// <summary>
        /// Rubrik internal API interface
        /// </summary>
        private readonly IRubrikInternalApiClient _apiInternal;


        /// <summary>
        /// Max number of records to return per requests
        /// </summary>
        public readonly int RecordLimit = 100;

        /// <summary>
        /// Support datasource
        /// </summary>
        public readonly string CurrentSessionPrimaryClusterId = "local";

        /// <summary>
        /// Number of microseconds in one millisecond, the factor for converting between the two
        /// units.
        /// </summary>
        public readonly int UsecsInMsec = 1000;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="api"></param>
        /// <param name="apiInternal"></param>
        public RubrikService(IRubrikApiClient api, IRubrikInternalApiClient apiInternal)
        {
            _api = api;
            _apiInternal = apiInternal;

        }

        /// <summary>
        /// Analyze event info and get the list of related Ids exsits if any
        /// </summary>
        /// <param name="eventInfo"></param>
        /// <returns></returns>
        public List<string> GetListOfRelId(string EventInfo)
        {
            // The same list object is returned on every path, so callers get an empty list rather
            // than null on blank input or errors.
            List<string> relatedIds = new List<string>();
            try
            {
                if (String.IsNullOrWhiteSpace(EventInfo))
                {
                    return relatedIds;
                }

                // A plain text check skips parsing events that cannot hold the property; text
                // containing relatedIds anywhere, even inside a value, is still parsed.
                if (EventInfo.Contains("relatedIds"))
                {
                    // Parsed dynamically, so a missing relatedIds property yields null and is
                    // skipped.
                    dynamic eventJsonObject = JsonConvert.DeserializeObject(EventInfo);

                    dynamic relIdsObj = eventJsonObject.relatedIds;
                    if (relIdsObj != null)
                    {
                        try
                        {
                            // Each element is turned into text, so {"relatedIds":["a","b"]} gives
                            // the list a, b; an error partway through keeps the ids added so far.
                            foreach (var relId in relIdsObj)
                            {
                                relatedIds.Add(relId.ToString());
                            }
                        }
                        catch (Exception e)
                        {
                            Selrifen.ManagedAPI.Logger.LogError("GetListOfRelId:  Rubrik EventInfo parsing issue:{0}, text:{1}", e.Message, EventInfo);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Malformed JSON ends up here: the error is logged and the empty or partial list
                // is returned.
                Selrifen.ManagedAPI.Logger.LogError("GetListOfRelId:  Rubrik event logic unknown error:{0}, eventInfo", e.Message, EventInfo);
            }
            return relatedIds;
        }

        /// <summary>
        /// Get snappable Id for the given database
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public string GetSnappableId(MssqlDbSummary db)
        {
            try
            {
                // Only RubrikException is caught; other errors reach the caller.
                return _apiInternal.MssqlDbSnappableIdByIdGet(db.Id).SnappableId;
            }
            catch (Api.Internal.RubrikException e)
            {
                Selrifen.ManagedAPI.Logger.LogInfo("Rubrik event logic issue:{0}", e.Message);
            }
            // Fallback when the internal API rejects the lookup: the database Id itself serves as
            // the snappable id.
            return db.Id;
        }

        /// <summary>
        /// Get snapshot storage stats information
        /// </summary>
        /// <param name="snapshotId"></param>
        /// <returns></returns>
        public SnapshotStorageStats GetSnapshotStats(string snapshotId, string snapshotTargetId)
        {
            try
            {
                // Callers must handle null, which is returned when the internal API throws
                // RubrikException.
                return _apiInternal.SnapshotStorageStatsByIdGet(snapshotId, snapshotTargetId);
            }
            catch (Api.Internal.RubrikException e)
            {
                Selrifen.ManagedAPI.Logger.LogWarn("Rubrik event logic issue:{0}", e.Message);
            }
            return null;
        }

        /// <summary>
        /// Get latest event ID from the given event summary
        /// </summary>
        /// <param name="eventLatestSum"></param>
        /// <returns></returns>
        public string GetAfterId(EventLatestSummary eventLatestSum)
        {
            // With no AfterId, a marker is built from the event itself: EventSeriesId when
            // present, otherwise Id, followed by Time; for series s1 it reads (s1,<Time as text>).
            if (string.IsNullOrEmpty(eventLatestSum.AfterId))
            {
                return $"({eventLatestSum.EventSummary.EventSeriesId ?? eventLatestSum.EventSummary.Id},{eventLatestSum.EventSummary.Time})";
            }

            return eventLatestSum.AfterId;
        }

        /// <summary>
        /// Get Backup Level
        /// </summary>
        public Level GetBackupLevel(EventSummary eventSummary, long? cloudState, bool? isFirstFullSnapshot, bool? isTransactionLog = null)
        {
            #region Check for special levels

            // Checks run in a fixed order with event type first, so a Recovery event with
            // isTransactionLog true still yields Restore.
            if (eventSummary.EventType == RecoveryStatus)
            {
                return new Level() { LevelCode = Level.backupLevel.Restore, CanonicalName = RestoreLevel, LevelName = RestoreLevel };
            }
            if (eventSummary.EventType == ReplicationStatus)
            {
                return new Level() { LevelCode = Level.backupLevel.ReplicationWrite, CanonicalName = "Replication Write", LevelName = ReplicationLevel };
            }
            if (eventSummary.EventType == ArchiveStatus)
            {
                return new Level() { LevelCode = Level.backupLevel.Archival, CanonicalName = "Archival", LevelName = ArchiveLevel };
            }

            // Only an explicit true counts; null and false go on to the cloud-state checks.
            if(isTransactionLog == true)
            {
                return new Level() { LevelCode = Level.backupLevel.TransactionLog, CanonicalName = TransactionLog, LevelName = TransactionLog }; 
            }
            #endregion

            #region Check snapshot info against dbObject Snappables snapshot info

            // A null cloudState is switched as 0 and lands in whichever case has that value, or
            // else in default.
            switch (cloudState ?? 0)
            {
                case SnapshotInfoForStatsSummary.CloudState.Local:
                case SnapshotInfoForStatsSummary.CloudState.ArchivalPending:
                case SnapshotInfoForStatsSummary.CloudState.Archived:
                case SnapshotInfoForStatsSummary.CloudState.SoftDeletedOrArchived:
                    // An unknown first-full flag counts as Full; for example, cloud state Archived
                    // with isFirstFullSnapshot false gives Incremental.
                    if (isFirstFullSnapshot == null ||  isFirstFullSnapshot == true)                        
                    {
                        return new Level() { LevelCode = Level.backupLevel.Full, CanonicalName = FullLevel, LevelName = FullLevel };
                    }
                    else
                    {
                        return new Level() { LevelCode = Level.backupLevel.Incremental, CanonicalName = IncrementalLevel, LevelName = IncrementalLevel };
                    }
                default:
                    // Any other cloud state gives the Other level code, with the level name
                    // Unknown.
                    return new Level() { LevelCode = Level.backupLevel.Other, CanonicalName = "Other", LevelName = UnknownLevel };
            }

            #endregion
        }

    }
}
