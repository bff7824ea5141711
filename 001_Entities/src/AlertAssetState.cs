/*
 * Describes one asset's alert state under an alert configuration. It holds the server, client,
 * asset and level it covers, counters of consecutive failures, successes and events, the latest
 * insertion and job times, and whether it was signaled.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Entities
{
    /// <summary>
    /// Thesee are alerted assets based ON the information in the active alert configuraion
    /// </summary>
    public class AlertAssetState
    {
        [FieldName("alertstate_id")]
        public int AlertStateId { get; set; }

        [FieldName("alertconfig_id")]
        public int AlertConfigId { get; set; }

        [FieldName("server_id")]
        public int ServerId { get; set; }

        [FieldName("client_id")]
        public int ClientId { get; set; }

        [FieldName("asset_id")]
        public int AssetId { get; set; }

        [FieldName("level_id")]
        public int LevelId { get; set; }

        [FieldName("consecutive_failures")]
        public int ConsecutiveFailures { get; set; }

        [FieldName("consecutive_successes")]
        public int ConsecutiveSuccesses { get; set; }

        [FieldName("consecutive_events")]
        public int ConsecutiveEvents { get; set; }

        [FieldName("latest_insertiontime")]
        public DateTime LatestInsertionTime { get; set; }

        [FieldName("last_jobdatetimelocal")]
        public DateTime LastJobDateTimeLocal { get; set; }

        [FieldName("signaled")]
        public bool Signaled { get; set; }

        /// <summary>
        /// BackupJob and Worknotes carry no FieldName attribute, unlike the fields above. BackupJob
        /// starts null, so code that reads it must check before use.
        /// </summary>
        public List<AlertAssetStateBackupDetail> BackupJob { get; set; }
        public string Worknotes { get; set; }
    }
}
