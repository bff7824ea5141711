/*
 * An item in a parent-child list: an id, an optional parent id, a name and an ECheckedState value.
 * A null ParentId means it has no parent id.
 */
using Common;
using Common.Enums;

namespace Entities
{
    public class AssignedItem
    {
        [FieldName("id")]
        public int Id { get; set; }

        [FieldName("parent_id")]
        public int? ParentId { get; set; }

        [FieldName("name")]
        public string Name { get; set; }

        [FieldName("checked_state")]
        public ECheckedState checkedState { get; set; }
    }
}
