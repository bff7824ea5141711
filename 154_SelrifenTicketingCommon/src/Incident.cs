/*
 * Incident record shape whose properties are mapped to JSON keys such as caller_id and
 * short_description, with sys_id inherited from Record. Reference fields are ResourceLink objects.
 * Dotted names such as assigned_to.first_name are flat properties matched by that literal key, not
 * nested objects. Date fields differ in type: Opened_at is kept as raw text, Resolved_at and
 * Closed_at may be null, and Sys_updated_on is a plain DateTime.
 */
using Selrifen.Ticketing.Common.ResponseModels;
using Newtonsoft.Json;
using System;

namespace Selrifen.Ticketing.Common
{
    public class Incident : Record
    {
        [JsonProperty("caller_id")]
        public ResourceLink Caller_id { get; set; }

        [JsonProperty("opened_by")]
        public ResourceLink Opened_by { get; set; }

        [JsonProperty("number")]
        public string Number { get; set; }

        [JsonProperty("short_description")]
        public string Short_description { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("category")]
        public string Category { get; set; }

        [JsonProperty("opened_at")]
        public string Opened_at { get; set; }

        [JsonProperty("resolved_at")]
        public DateTime? Resolved_at { get; set; }

        [JsonProperty("resolution_code")]
        public string Resolution_code { get; set; }

        [JsonProperty("closed_at")]
        public DateTime? Closed_at { get; set; }

        [JsonProperty("close_code")]
        public string Close_code { get; set; }

        [JsonProperty("close_notes")]
        public string Close_notes { get; set; }

        [JsonProperty("active")]
        public bool Active { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        /// <summary>
        /// On reading, a JSON null for impact is skipped, so the property keeps 0. An int is never
        /// null, so the setting has no effect when writing. The same holds for severity, urgency
        /// and priority below.
        /// </summary>
        [JsonProperty("impact", NullValueHandling = NullValueHandling.Ignore)]
        public int Impact { get; set; }

        [JsonProperty("severity", NullValueHandling = NullValueHandling.Ignore)]
        public int Severity { get; set; }

        [JsonProperty("urgency", NullValueHandling = NullValueHandling.Ignore)]
        public int Urgency { get; set; }

        [JsonProperty("priority", NullValueHandling = NullValueHandling.Ignore)]
        public int Priority { get; set; }

        [JsonProperty("sys_updated_on")]
        public DateTime Sys_updated_on { get; set; }

        [JsonProperty("assigned_to")]
        public ResourceLink Assigned_to { get; set; }

        [JsonProperty("assigned_to.first_name")]
        public string Assigned_to_first_name { get; set; }

        [JsonProperty("assigned_to.last_name")]
        public string Assigned_to_last_name { get; set; }

        [JsonProperty("assignment_group")]
        public ResourceLink Assignment_group { get; set; }

        [JsonProperty("assignment_group.name")]
        public string Assignment_group_name { get; set; }

        /// <summary>
        /// Maps to work_notes, the same key text as Constants.WorkNotes.
        /// </summary>
        [JsonProperty("work_notes")]
        public string Worknotes { get; set; }

        /// <summary>
        /// Has no JsonProperty, so under default settings it is matched by its own name,
        /// SelrifenId, in both directions.
        /// </summary>
        public int? SelrifenId { get; set; }
    }
}
