/*
 * One row of storage report data. It holds optional server, client, media group, media pool and
 * zone ids, client and server names, product, pulled and inserted dates, and byte usage, capacity
 * and utilization as decimals.
 */
using Common;
using System;

namespace Entities
{
    public class AlertStorageReportData
    {
        public AlertStorageReportData() { }

        [FieldName("server_id")]
        public int? ServerId { get; set; }

        [FieldName("client_id")]
        public int? ClientId { get; set; }

        [FieldName("mediagroup_id")]
        public int? MediagroupId { get; set; }

        [FieldName("mediapool_id")]
        public int? MediapoolId { get; set; }

        [FieldName("zone_id")]
        public int? ZoneId { get; set; }

        [FieldName("clientfqname")]
        public string ClientName { get; set; }

        [FieldName("serverfqname")]
        public string ServerName { get; set; }

        [FieldName("product")]
        public string Product { get; set; }

        [FieldName("pulleddate")]
        public DateTime PulledDate { get; set; }

        [FieldName("inserteddate")]
        public DateTime InsertedDate { get; set; }

        [FieldName("byteusage")]
        public decimal Byteusage { get; set; }

        /// <summary>
        /// Capacity is the only nullable decimal here, so Byteusage and Utilization read as zero
        /// when unset while a missing capacity stays null.
        /// </summary>
        [FieldName("capacity")]
        public decimal? Capacity { get; set; }

        [FieldName("utilization")]
        public decimal Utilization { get; set; }
    }
}
