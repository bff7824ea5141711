/*
 * Holds one owner record, its id, name and description, each tagged with a FieldName string.
 */
namespace Entities
{
    using Common;

    public class Owner
    {
        [FieldName("owner_id")]
        public int ID { get; set; }

        [FieldName("ownername")]
        public string Name { get; set; }

        [FieldName("ownerdesc")]
        public string Description { get; set; }
    }
}
