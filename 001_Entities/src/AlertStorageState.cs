/*
 * Records one storage entity's state within a storage alert, linked by AlertStorageId. It holds
 * nullable ids locating the entity, byte usage, percent and total, whether it signaled, and when
 * it was inserted.
 */
using System;
using Common;

namespace Entities
{
    public class AlertStorageState
    {
        [FieldName("alert_storage_state_id")]
        public int AlertStorageStateId { get; set; }

        [FieldName("alert_storage_id")]
        public int AlertStorageId { get; set; }

        [FieldName("server_id")]
        public int? ServerId { get; set; }

        [FieldName("client_id")]
        public int? ClientId { get; set; }

        [FieldName("zone_id")]
        public int? ZoneId { get; set; }

        [FieldName("mediapool_id")]
        public int? MediapoolId { get; set; }

        [FieldName("mediagroup_id")]
        public int? MediagroupId { get; set; }

        [FieldName("byteusage")]
        public decimal? Byteusage { get; set; }

        /// <summary>
        /// Percent is read from and written to the field named spike, not a name matching the
        /// property.
        /// </summary>
        [FieldName("spike")]
        public decimal? Percent { get; set; }

        [FieldName("total")]
        public decimal? Total { get; set; }

        [FieldName("signaled")]
        public bool Signaled { get; set; }

        [FieldName("insertiontime_utc")]
        public DateTime InsertionTimeUtc { get; set; }
    }
}
