/*
 * Model for sys_choice value/label pairs, tagged with FieldName attributes instead of
 * JsonProperty; the constructor starts both at empty strings, never null.
 */
namespace Selrifen.Ticketing.ServiceNow.InputModels
{
    using global::Common;
    public class Sys_choice
    {
        public static string SnowTableName = "sys_choice";

        [FieldName("value")]
        public string value { get; set; }

        [FieldName("label")]
        public string Label { get; set; }

        public Sys_choice()
        {
            value = "";
            Label = "";
        }
    }
}
