/*
 * Pairs an integer id with a display name, with no FieldName tags.
 */
namespace Entities
{
    public class LookupItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
