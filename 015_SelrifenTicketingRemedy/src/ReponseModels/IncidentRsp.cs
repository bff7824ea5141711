/*
 * Models a Remedy incident query reply for Json.NET. IncidentRsp holds an array of entries, each
 * wrapping a Values object whose properties bind to Remedy field names through JsonProperty
 * attributes. RemedyTicketingSystem reads Entries after filter and by-number queries and maps each
 * Values into TicketingIncident or Incident. Dates are nullable so absent ones deserialize as
 * null, and LastResolvedDate decides whether a mapped incident counts as active.
 */
using Newtonsoft.Json;
using System;

namespace Selrifen.Ticketing.Remedy.ReponseModels
{
    public class IncidentRsp
    {
        public IncidenEntryRsp[] Entries { get; set; }
    }
    public class IncidenEntryRsp
    {
        public IncidentEntrValuesRsp Values { get; set; }
    }
    public class IncidentEntrValuesRsp
    {
        [JsonProperty(PropertyName = "Incident Number")]
        public string IncidentNumber { get; set; }
        [JsonProperty(PropertyName = "Request ID")]
        public string RequestID { get; set; }
        [JsonProperty(PropertyName = "Status")]
        public string Status { get; set; }
        [JsonProperty(PropertyName = "Last Modified Date")]
        public DateTime? LastModifiedDate { get; set; }
        [JsonProperty(PropertyName = "Submit Date")]
        public DateTime? SubmitDate { get; set; }
        /// <summary>
        /// Copied into close and resolution codes, with null replaced by an empty string.
        /// </summary>
        [JsonProperty(PropertyName = "Status_Reason")]
        public string Status_Reason { get; set; }
        [JsonProperty(PropertyName = "Resolution")]
        public string Resolution { get; set; }
        [JsonProperty(PropertyName = "Urgency")]
        public string Urgency { get; set; }
        [JsonProperty(PropertyName = "Impact")]
        public string Impact { get; set; }
        [JsonProperty(PropertyName = "Priority")]
        public string Priority { get; set; }
        [JsonProperty(PropertyName = "Last Resolved Date")]
        public DateTime? LastResolvedDate { get; set; }
        [JsonProperty(PropertyName = "Closed Date")]
        public DateTime? ClosedDate { get; set; }
        [JsonProperty(PropertyName = "Service Type")]
        public string ServiceType { get; set; }
        [JsonProperty(PropertyName = "Assigned Group")]
        public string AssignedGroup { get; set; }
        [JsonProperty(PropertyName = "Assignee")]
        public string Assignee { get; set; }
        [JsonProperty(PropertyName = "Description")]
        public string Description { get; set; }
        /// <summary>
        /// The JSON name is spelled "Detailed Decription" with a space; the field list requested in
        /// RemedyTicketingSystem uses the same spelling.
        /// </summary>
        [JsonProperty(PropertyName = "Detailed Decription")]
        public string DetailedDecription { get; set; }
    }
}
