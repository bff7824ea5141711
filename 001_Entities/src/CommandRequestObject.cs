using Common;
using Common.Enums;

namespace Entities
{
    /// <summary>
    /// View: offers the ability to see requested objects
    /// </summary>
    public class CommandRequestObject
    {
        [FieldName("commandobject_id")]
        public int CommandObjectId { get; set; }

        [FieldName("commandobjecttype_id")]
        public int CommandObjectTypeId { get; set; }
    }
}
