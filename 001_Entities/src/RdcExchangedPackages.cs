/*
 * Tracks one package sent between two host nodes: package id, source and destination host node
 * ids, file name, status, created and last update times, a notification value and an attempt
 * count.
 */
using Common;
using System;

namespace Entities
{
    public class RdcExchangedPackages
    {
        [Common.FieldName("exchanged_package_id")]
        public int Id { get; set; }

        [Common.FieldName("package_id")]
        public int PackageId { get; set; }

        [Common.FieldName("source_hostnode_id")]
        public int SourceHostnodeId { get; set; }

        [Common.FieldName("destination_hostnode_id")]
        public int DestinationHostnodeId { get; set; }

        [Common.FieldName("filename")]
        public string Filename { get; set; }

        /// <summary>
        /// Status is a byte and DusNotification a short; their allowed values are not defined in
        /// this class.
        /// </summary>
        [Common.FieldName("status")]
        public byte Status { get; set; }

        [Common.FieldName("created_utcdatetime")]
        public DateTime CreatedUtcDatetime { get; set; }

        [Common.FieldName("lastupdate_utcdatetime")]
        public DateTime LastupdateUtcDatetime { get; set; }

        [Common.FieldName("dusnotification")]
        public short DusNotification { get; set; }

        [Common.FieldName("attempts_count")]
        public int AttemptsCount { get; set; }
    }
}
