/*
 * A plain pair of string properties, name and value, with no attribute tags.
 */
namespace Entities
{
    public class IncidentResolutionField
    {
        public string FieldName { get; set; }
        public string FieldValue { get; set; }

    }
}
