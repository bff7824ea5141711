/*
 * An IAlert holding a storage alert's id, configuration id, insertion time and its list of
 * AlertStorageState entries.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Entities
{
    public class AlertStorage : IAlert
    {
        [FieldName("alerts_storage_id")]
        public int AlertStorageId { get; set; }

        [FieldName("alertconfig_id")]
        public int AlertConfigId { get; set; }

        [FieldName("insertiontime_utc")]
        public DateTime InsertionTimeUtc { get; set; }

        public List<AlertStorageState> States { get; set; }

        /// <summary>
        /// Read-only alias of AlertStorageId, so IAlert callers get the storage id as the alert id.
        /// </summary>
        public int AlertId
        {
            get { return AlertStorageId; }
        }
    }
}
