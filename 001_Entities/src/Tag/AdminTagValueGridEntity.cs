/*
 * Grid row form of AdminTagDetailEntity: the same eight fields without FieldName tags, plus Tag,
 * an AdminTagKeyEntity reference that stays null unless set.
 */
using System;

namespace Entities.Tag
{
    public class AdminTagValueGridEntity
    {
        public Int64 TagKeyID { get; set; }
        public String CombinedTag { get; set; }
        public String TagValue { get; set; }
        public string Source { get; set; }
        public int ManualTag { get; set; }
        public int ResourceClientCount { get; set; }
        public int ResourceCmdbClientCount { get; set; }
        public int ZonesAssigned { get; set; }
        public AdminTagKeyEntity Tag { get; set; }
    }
}
