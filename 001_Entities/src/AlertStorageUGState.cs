/*
 * Holds one storage's state for an alert. It covers server, product and tier ids, storage type and
 * name, last pull time, capacity and used bytes, utilization, growth figures, whether it signaled
 * and the trigger reason.
 */
using System;

namespace Entities
{
    public class AlertStorageUGState
    {
        public int ServerId { get; set; }
        public int ProductId { get; set; }
        public int TierId { get; set; }
        public string StorageType { get; set; }
        public string StorageName { get; set; }
        public DateTime? LastPulledDateUtc { get; set; }
        public long? CapacityBytes { get; set; }
        public long? UsedBytes { get; set; }
        public decimal? UtilizationPercent { get; set; }
        public long? GrowthBytes { get; set; }
        public int? GrowthDays { get; set; }
        public decimal? GrowthPercent { get; set; }
        public bool Signaled { get; set; }
        public string TriggerReason { get; set; }
        /// <summary>
        /// The state id and insertion time come last and, like every property here, carry no
        /// FieldName attribute.
        /// </summary>
        public int AlertStorageUGStateId { get; set; }
        public DateTime InsertionTimeUtc { get; set; }
    }
}
