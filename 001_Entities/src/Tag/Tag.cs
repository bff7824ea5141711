/*
 * Nests TagKeyEntity inside an otherwise empty Tag class, so callers name it Tag.TagKeyEntity; it
 * maps a tag key row with its product, zone type and assignment type ids.
 */
using System;
using Common;

namespace Entities.Tag
{
    public class Tag
    {

        public class TagKeyEntity
        {
            [FieldName("tag_id")]
            public Int64 TagKeyID { get; set; }
            [FieldName("tag_key")]
            public String TagKey { get; set; }
            [FieldName("product_id")]
            public int Product_Id { get; set; }
            [FieldName("zonetype_id")]
            public int ZoneType_Id { get; set; }
            [FieldName("assignment_type")]
            public int AssignmentType { get; set; }
        }
    }
}
