/*
 * Abstract Alert subtype adding a collection id, an insertion time and a list of request ids.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Entities
{
    public abstract class AlertDataCollection : Alert
    {
        [FieldName("alerts_data_collection_id")]
        public int AlertDataCollectionId { get; set; }

        /// <summary>
        /// Hides Alert.AlertConfigId, so a value set through an Alert-typed reference lands in the
        /// base property, not this one.
        /// </summary>
        [FieldName("alertconfig_id")]
        public int AlertConfigId { get; set; }

        [FieldName("insertiontime_utc")]
        public DateTime InsertionTimeUtc { get; set; }

        public List<int> RequestIds { get; set; }
    }
}
