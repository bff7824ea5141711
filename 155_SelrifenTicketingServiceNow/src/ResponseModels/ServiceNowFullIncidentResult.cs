/*
 * Deserialization target for a complete incident record fetched with both raw and display values,
 * so every mapped column is a ServiceNowDisplayValueField rather than a plain string.
 * Newtonsoft.Json matches each JSON key to the property named in its JsonProperty attribute. A
 * column missing from the payload leaves its property null, so callers must check the wrapper
 * before reading Value or DisplayValue. Every value, including numbers, flags and timestamps,
 * stays text here and must be parsed by the caller. ServiceNowFullIncidentRoot reaches this class
 * through its "result" key, and shared code sees it as ITicketingSystemCanonicalIncidentReponse.
 */
namespace Selrifen.Ticketing.ServiceNow.ResponseModels
{
    using Selrifen.Ticketing.Common;
    using Newtonsoft.Json;
    using System.Collections.Generic;
    
    /// <summary>
    /// Full incident record; each field carries its value and display value.
    /// Fields not mapped below are kept in AdditionalData.
    /// </summary>
    public class ServiceNowFullIncidentResult : ITicketingSystemCanonicalIncidentReponse
    {
        /// <summary>
        /// Reference column: Value carries the parent record's sys_id, Link its API address and
        /// DisplayValue the readable name; Link is left null when the API omits it.
        /// </summary>
        [JsonProperty("parent")]
        public ServiceNowDisplayValueField Parent { get; set; }
        /// <summary>
        /// Flag column held as text; no bool conversion happens in this class, so test the string
        /// content of Value.
        /// </summary>
        [JsonProperty("made_sla")]
        public ServiceNowDisplayValueField MadeSla { get; set; }
        [JsonProperty("caused_by")]
        public ServiceNowDisplayValueField CausedBy { get; set; }
        /// <summary>
        /// List column: Value is one comma-separated string of entries, not a collection, so split
        /// it before iterating.
        /// </summary>
        [JsonProperty("watch_list")]
        public ServiceNowDisplayValueField WatchList { get; set; }
        [JsonProperty("upon_reject")]
        public ServiceNowDisplayValueField UponReject { get; set; }
        /// <summary>
        /// Timestamp kept as two strings; DisplayValue follows the requesting user's format and
        /// time zone while Value is in UTC, so parse Value for comparisons.
        /// </summary>
        [JsonProperty("sys_updated_on")]
        public ServiceNowDisplayValueField SysUpdatedOn { get; set; }
        [JsonProperty("child_incidents")]
        public ServiceNowDisplayValueField ChildIncidents { get; set; }
        [JsonProperty("hold_reason")]
        public ServiceNowDisplayValueField HoldReason { get; set; }
        [JsonProperty("origin_table")]
        public ServiceNowDisplayValueField OriginTable { get; set; }
        [JsonProperty("task_effective_number")]
        public ServiceNowDisplayValueField TaskEffectiveNumber { get; set; }
        [JsonProperty("approval_history")]
        public ServiceNowDisplayValueField ApprovalHistory { get; set; }
        [JsonProperty("skills")]
        public ServiceNowDisplayValueField Skills { get; set; }
        /// <summary>
        /// Human-readable incident number such as INC0010001; distinct from SysId, which is the key
        /// used to address the record.
        /// </summary>
        [JsonProperty("number")]
        public ServiceNowDisplayValueField Number { get; set; }
        [JsonProperty("resolved_by")]
        public ServiceNowDisplayValueField ResolvedBy { get; set; }
        [JsonProperty("sys_updated_by")]
        public ServiceNowDisplayValueField SysUpdatedBy { get; set; }
        [JsonProperty("opened_by")]
        public ServiceNowDisplayValueField OpenedBy { get; set; }
        [JsonProperty("user_input")]
        public ServiceNowDisplayValueField UserInput { get; set; }
        [JsonProperty("sys_created_on")]
        public ServiceNowDisplayValueField SysCreatedOn { get; set; }
        [JsonProperty("sys_domain")]
        public ServiceNowDisplayValueField SysDomain { get; set; }
        /// <summary>
        /// Choice column: Value holds the choice code as text and DisplayValue its label, the same
        /// value/label pairing that Sys_choice models.
        /// </summary>
        [JsonProperty("state")]
        public ServiceNowDisplayValueField State { get; set; }
        [JsonProperty("route_reason")]
        public ServiceNowDisplayValueField RouteReason { get; set; }
        [JsonProperty("sys_created_by")]
        public ServiceNowDisplayValueField SysCreatedBy { get; set; }
        [JsonProperty("knowledge")]
        public ServiceNowDisplayValueField Knowledge { get; set; }
        [JsonProperty("order")]
        public ServiceNowDisplayValueField Order { get; set; }
        [JsonProperty("calendar_stc")]
        public ServiceNowDisplayValueField CalendarStc { get; set; }
        [JsonProperty("closed_at")]
        public ServiceNowDisplayValueField ClosedAt { get; set; }
        /// <summary>
        /// Configuration item reference; compare on Value (a sys_id), because DisplayValue names
        /// need not be unique.
        /// </summary>
        [JsonProperty("cmdb_ci")]
        public ServiceNowDisplayValueField CmdbCi { get; set; }
        [JsonProperty("delivery_plan")]
        public ServiceNowDisplayValueField DeliveryPlan { get; set; }
        [JsonProperty("contract")]
        public ServiceNowDisplayValueField Contract { get; set; }
        [JsonProperty("impact")]
        public ServiceNowDisplayValueField Impact { get; set; }
        /// <summary>
        /// Record-active flag as text; no conversion to bool is done here.
        /// </summary>
        [JsonProperty("active")]
        public ServiceNowDisplayValueField Active { get; set; }
        /// <summary>
        /// List column; Value is a single comma-separated string of sys_ids.
        /// </summary>
        [JsonProperty("work_notes_list")]
        public ServiceNowDisplayValueField WorkNotesList { get; set; }
        [JsonProperty("business_service")]
        public ServiceNowDisplayValueField BusinessService { get; set; }
        [JsonProperty("business_impact")]
        public ServiceNowDisplayValueField BusinessImpact { get; set; }
        /// <summary>
        /// Choice column; Value is its code as text and DisplayValue the label, so sort or compare
        /// on the parsed Value.
        /// </summary>
        [JsonProperty("priority")]
        public ServiceNowDisplayValueField Priority { get; set; }
        [JsonProperty("sys_domain_path")]
        public ServiceNowDisplayValueField SysDomainPath { get; set; }
        [JsonProperty("rfc")]
        public ServiceNowDisplayValueField Rfc { get; set; }
        /// <summary>
        /// Duration column kept as text; convert Value before any arithmetic on worked time.
        /// </summary>
        [JsonProperty("time_worked")]
        public ServiceNowDisplayValueField TimeWorked { get; set; }
        [JsonProperty("expected_start")]
        public ServiceNowDisplayValueField ExpectedStart { get; set; }
        [JsonProperty("opened_at")]
        public ServiceNowDisplayValueField OpenedAt { get; set; }
        [JsonProperty("business_duration")]
        public ServiceNowDisplayValueField BusinessDuration { get; set; }
        /// <summary>
        /// List column; Value is a single comma-separated string of group sys_ids.
        /// </summary>
        [JsonProperty("group_list")]
        public ServiceNowDisplayValueField GroupList { get; set; }
        [JsonProperty("work_end")]
        public ServiceNowDisplayValueField WorkEnd { get; set; }
        [JsonProperty("caller_id")]
        public ServiceNowDisplayValueField CallerId { get; set; }
        [JsonProperty("reopened_time")]
        public ServiceNowDisplayValueField ReopenedTime { get; set; }
        [JsonProperty("resolved_at")]
        public ServiceNowDisplayValueField ResolvedAt { get; set; }
        [JsonProperty("approval_set")]
        public ServiceNowDisplayValueField ApprovalSet { get; set; }
        [JsonProperty("subcategory")]
        public ServiceNowDisplayValueField Subcategory { get; set; }
        /// <summary>
        /// Journal column; separate journal entries are stored as sys_journal_field rows, the table
        /// JournalField models.
        /// </summary>
        [JsonProperty("work_notes")]
        public ServiceNowDisplayValueField WorkNotes { get; set; }
        [JsonProperty("universal_request")]
        public ServiceNowDisplayValueField UniversalRequest { get; set; }
        [JsonProperty("short_description")]
        public ServiceNowDisplayValueField ShortDescription { get; set; }
        [JsonProperty("close_code")]
        public ServiceNowDisplayValueField CloseCode { get; set; }
        [JsonProperty("correlation_display")]
        public ServiceNowDisplayValueField CorrelationDisplay { get; set; }
        [JsonProperty("delivery_task")]
        public ServiceNowDisplayValueField DeliveryTask { get; set; }
        [JsonProperty("work_start")]
        public ServiceNowDisplayValueField WorkStart { get; set; }
        [JsonProperty("assignment_group")]
        public ServiceNowDisplayValueField AssignmentGroup { get; set; }
        /// <summary>
        /// List column; split the comma-separated Value before use.
        /// </summary>
        [JsonProperty("additional_assignee_list")]
        public ServiceNowDisplayValueField AdditionalAssigneeList { get; set; }
        [JsonProperty("business_stc")]
        public ServiceNowDisplayValueField BusinessStc { get; set; }
        [JsonProperty("cause")]
        public ServiceNowDisplayValueField Cause { get; set; }
        [JsonProperty("description")]
        public ServiceNowDisplayValueField Description { get; set; }
        [JsonProperty("origin_id")]
        public ServiceNowDisplayValueField OriginId { get; set; }
        [JsonProperty("calendar_duration")]
        public ServiceNowDisplayValueField CalendarDuration { get; set; }
        [JsonProperty("close_notes")]
        public ServiceNowDisplayValueField CloseNotes { get; set; }
        [JsonProperty("notify")]
        public ServiceNowDisplayValueField Notify { get; set; }
        [JsonProperty("service_offering")]
        public ServiceNowDisplayValueField ServiceOffering { get; set; }
        [JsonProperty("sys_class_name")]
        public ServiceNowDisplayValueField SysClassName { get; set; }
        [JsonProperty("closed_by")]
        public ServiceNowDisplayValueField ClosedBy { get; set; }
        [JsonProperty("follow_up")]
        public ServiceNowDisplayValueField FollowUp { get; set; }
        [JsonProperty("parent_incident")]
        public ServiceNowDisplayValueField ParentIncident { get; set; }
        /// <summary>
        /// Unique record key; use Value, the sys_id string, to address this incident in later API
        /// calls.
        /// </summary>
        [JsonProperty("sys_id")]
        public ServiceNowDisplayValueField SysId { get; set; }
        [JsonProperty("contact_type")]
        public ServiceNowDisplayValueField ContactType { get; set; }
        [JsonProperty("reopened_by")]
        public ServiceNowDisplayValueField ReopenedBy { get; set; }
        /// <summary>
        /// Incident-specific choice column kept apart from State; the two columns can hold
        /// different codes.
        /// </summary>
        [JsonProperty("incident_state")]
        public ServiceNowDisplayValueField IncidentState { get; set; }
        [JsonProperty("urgency")]
        public ServiceNowDisplayValueField Urgency { get; set; }
        [JsonProperty("problem_id")]
        public ServiceNowDisplayValueField ProblemId { get; set; }
        [JsonProperty("company")]
        public ServiceNowDisplayValueField Company { get; set; }
        /// <summary>
        /// Counter delivered as text; parse Value to an integer before incrementing or comparing.
        /// </summary>
        [JsonProperty("reassignment_count")]
        public ServiceNowDisplayValueField ReassignmentCount { get; set; }
        [JsonProperty("activity_due")]
        public ServiceNowDisplayValueField ActivityDue { get; set; }
        [JsonProperty("assigned_to")]
        public ServiceNowDisplayValueField AssignedTo { get; set; }
        [JsonProperty("severity")]
        public ServiceNowDisplayValueField Severity { get; set; }
        [JsonProperty("comments")]
        public ServiceNowDisplayValueField Comments { get; set; }
        [JsonProperty("approval")]
        public ServiceNowDisplayValueField Approval { get; set; }
        [JsonProperty("sla_due")]
        public ServiceNowDisplayValueField SlaDue { get; set; }
        [JsonProperty("comments_and_work_notes")]
        public ServiceNowDisplayValueField CommentsAndWorkNotes { get; set; }
        [JsonProperty("due_date")]
        public ServiceNowDisplayValueField DueDate { get; set; }
        /// <summary>
        /// Update counter as text; parse Value before any numeric comparison.
        /// </summary>
        [JsonProperty("sys_mod_count")]
        public ServiceNowDisplayValueField SysModCount { get; set; }
        [JsonProperty("reopen_count")]
        public ServiceNowDisplayValueField ReopenCount { get; set; }
        /// <summary>
        /// Tags arrive through the same value/display wrapper and are left exactly as the API
        /// returned them.
        /// </summary>
        [JsonProperty("sys_tags")]
        public ServiceNowDisplayValueField SysTags { get; set; }
        [JsonProperty("escalation")]
        public ServiceNowDisplayValueField Escalation { get; set; }
        [JsonProperty("upon_approval")]
        public ServiceNowDisplayValueField UponApproval { get; set; }
        [JsonProperty("correlation_id")]
        public ServiceNowDisplayValueField CorrelationId { get; set; }
        [JsonProperty("location")]
        public ServiceNowDisplayValueField Location { get; set; }
        /// <summary>
        /// Category choice; Subcategory is a separate column whose valid choices depend on this
        /// one.
        /// </summary>
        [JsonProperty("category")]
        public ServiceNowDisplayValueField Category { get; set; }

        /// <summary>
        /// JsonExtensionData target: Newtonsoft creates the dictionary only when an unmapped key
        /// arrives, leaving it null otherwise, and writes its entries back as top-level keys when
        /// serializing.
        /// </summary>
        [JsonExtensionData]
        public Dictionary<string, object> AdditionalData { get; set; }
    }
}
