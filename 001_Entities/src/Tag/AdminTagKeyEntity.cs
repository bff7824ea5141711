/*
 * Maps one tag key row with its zone type id and name, source, manual and assignment flags held as
 * ints, and counts of client resources, CMDB client resources and assigned zones that use it.
 * AdminTagValueGridEntity refers to an instance through its Tag property.
 */
using System;
using Common;

namespace Entities.Tag
{
    public class AdminTagKeyEntity
    {
        [FieldName("tag_id")]
        public Int64 TagKeyID { get; set; }

        [FieldName("tag_key")]
        public String TagKey { get; set; }

        [FieldName("tags")]
        public int TagCount { get; set; }

        /// <summary>
        /// The zone type comes both as an id and as a display name, which is read from the
        /// zonetypename column.
        /// </summary>
        [FieldName("zonetype_id")]
        public int ZoneType_Id { get; set; }

        [FieldName("zonetypename")]
        public string ZoneType_Name { get; set; }

        [FieldName("source")]
        public string Source { get; set; }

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
