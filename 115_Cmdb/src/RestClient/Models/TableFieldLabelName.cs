/*
 * Pairs a field's display label with its technical name; the constructor sets both together.
 */
namespace Cmdb.RestClient.Models
{
    public struct TableFieldLabelName
    {
        // Friendly name
        public string FieldLabel;

        // Technical name
        public string FieldName;

        public TableFieldLabelName(string label, string name)
        {
            this.FieldLabel = label;
            this.FieldName = name;
        }
    }
}
