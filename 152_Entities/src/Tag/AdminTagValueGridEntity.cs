/*
 * Grid row that repeats AdminTagDetailEntity's eight values without FieldName attributes, plus a
 * reference to its AdminTagKeyEntity, which is null until set.
 */
using System;

namespace Entities.Tag
{
    public class AdminTagValueGridEntity
    {          
        public Int64 TagKeyID { get; set; }

        public String CombinedTag { get; set; }

        public String TagValue { get; set; }

        public String Source { get; set; }

        public int ManualTag { get; set; }

        public int ResourceClientCount { get; set; }

        public int ResourceCmdbClientCount { get; set; }

        public int ZonesAssigned { get; set; }

        public AdminTagKeyEntity Tag { get; set; }
    }
}
