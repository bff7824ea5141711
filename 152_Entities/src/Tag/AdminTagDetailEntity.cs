/*
 * Detail row for one tag value, with its key id, combined tag, source, a manual flag held as an
 * int, and counts of resources and assigned zones.
 */
using Common;
using System;

namespace Entities.Tag
{
    public class AdminTagDetailEntity
    {
        [FieldName("tag_id")]
        public Int64 TagKeyID { get; set; }

        [FieldName("combined_tag")]
        public String CombinedTag { get; set; }

        [FieldName("tag_value")]
        public String TagValue { get; set; }

        [FieldName("source")]
        public String Source { get; set; }

        /// <summary>
        /// ManualTag is an int rather than a bool, and no range is enforced here.
        /// </summary>
        [FieldName("manual_tag")]
        public int ManualTag { get; set; }

        [FieldName("resources_client")]
        public int ResourceClientCount { get; set; }

        [FieldName("resources_cmdb_client")]
        public int ResourceCmdbClientCount { get; set; }

        [FieldName("zones_assigned")]
        public int ZonesAssigned { get; set; }
    }
}
