/*
 * Model for rows of the sys_journal_field table, whose name is exposed through SnowTableName.
 * Newtonsoft.Json maps each snake_case JSON key onto its property.
 */
namespace Selrifen.Ticketing.ServiceNow.InputModels
{
    using Selrifen.Ticketing.Common.ResponseModels;
    using Newtonsoft.Json;
    using System;

    public class JournalField : Record

    {
        public static string SnowTableName = "sys_journal_field";

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// The type is not nullable, so an absent key leaves DateTime.MinValue rather than null.
        /// </summary>
        [JsonProperty("sys_created_on")]
        public DateTime SysCreatedOn { get; set; }

        [JsonProperty("element_id")]
        public string ElementId { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("element")]
        public string Element { get; set; }

        [JsonProperty("sys_created_by")]
        public string SysCreatedBy { get; set; }
    }
}
