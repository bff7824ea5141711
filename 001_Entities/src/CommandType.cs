/*
 * Names one command type by id, name and short description, each under a FieldName attribute.
 */
using Common;

namespace Entities
{
    public class CommandType
    {
        [FieldName("commandtype_id")]
        public int Id { get; set; }

        [FieldName("commandtype")]
        public string Name { get; set; }

        [FieldName("description_short")]
        public string DescriptionShort { get; set; }
    }
}
