/*
 * Tag has no members of its own and only nests TagKeyEntity, so code refers to it as
 * Tag.TagKeyEntity.
 */
using System;
using Common;

namespace Entities.Tag
{
    public class Tag
    {
        /// <summary>
        /// Key record with an Int64 id, the key text, a product id, a zone type id and an
        /// assignment type.
        /// </summary>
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
