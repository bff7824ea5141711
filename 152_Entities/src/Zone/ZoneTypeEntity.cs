/*
 * Zone type record with a max depth, cardinality, name, description and child count.
 */
using Common;

namespace Entities.Zone
{
    public class ZoneTypeEntity
    {
        [FieldName("zonetype_id")]
        public int ID { get; set; }

        [FieldName("maxdepth")]
        public int MaxDepth { get; set; }

        [FieldName("cardinality")]
        public int Cardinality { get; set; }

        [FieldName("zonetypename")]
        public string Name { get; set; }

        [FieldName("zonetypedesc")]
        public string Description { get; set; }

        /// <summary>
        /// childrenCount is the only camel-case field name in this type.
        /// </summary>
        [FieldName("childrenCount")]
        public int ChildrenCount { get; set; }
    }
}
