/*
 * Row for one tag key, with its count of tags, zone type id and name, source, assignment type and
 * usage counts, each tied to a field by FieldName.
 */
using System;
using Common;

namespace Entities.Tag
{
    public class AdminTagKeyEntity
    {
        /// <summary>
        /// TagKeyID is Int64 and uses the same tag_id field name as AdminTagDetailEntity.TagKeyID.
        /// </summary>
        [FieldName("tag_id")]
        public Int64 TagKeyID { get; set; }

        [FieldName("tag_key")]
        public String TagKey { get; set; }

        [FieldName("tags")]
        public int TagCount { get; set; }

        [FieldName("zonetype_id")]
        public int ZoneType_Id { get; set; }

        [FieldName("zonetypename")]
        public String ZoneType_Name { get; set; }

        [FieldName("source")]
        public String Source { get; set; }

        [FieldName("manual_tag")]
        public int ManualTag { get; set; }

        [FieldName("assignment_type")]
        public int AssignmentType { get; set; }

        [FieldName("resources_client")]
        public int ResourceClientCount { get; set; }

        [FieldName("resources_cmdb_client")]
        public int ResourceCmdbClientCount { get; set; }

        [FieldName("zones_assigned")]
        public int ZonesAssigned { get; set; }
    }
}
