/*
 * Holds one ticketing incident: its number, sys id, state, category, priority, urgency, impact,
 * close and resolve details, assignment, failure count and the alert asset state it belongs to.
 * The constructor gives every property except AlertAssetState a starting value. After construction
 * no string property is null: strings are empty, numbers are zero, dates are SqlDateTime.MinValue
 * and Active is the text "false".
 */
using Common;
using System;
using System.Data.SqlTypes;

namespace Entities
{
    public class TicketingIncident
    {
        public TicketingIncident()
        {
            Id = 0;
            InstanceId = 0;
            SysId = "";
            Number = "";
            State = "";
            TableName = "";
            // Active is a string, so its default is the text "false", not a bool.
            Active = "false";
            // SqlDateTime.MinValue.Value is the smallest value SqlDateTime allows, which is later
            // than DateTime.MinValue. All four date properties start at it rather than at the
            // DateTime default.
            CreatedDateTime = SqlDateTime.MinValue.Value;
            LastChangeTime = SqlDateTime.MinValue.Value;
            Category = "";
            Priority = 0;
            Urgency = 0;
            Impact = 0;
            CloseCode = "";
            CloseNotes = "";
            ClosedDateTime = SqlDateTime.MinValue.Value;
            ResolvedDateTime = SqlDateTime.MinValue.Value;
            Description = "";
            ShortDescription = "";
            AssignmentGroup = "";
            AssignedTo = "";
            AlertassetstateId = 0;
            AlertConfigId = 0;
            // NumberOfFailures starts at 1, not 0, so a newly built incident already counts one
            // failure; every other number starts at 0.
            NumberOfFailures = 1;
        }

        [FieldNameAttribute("snow_incident_id")]
        public int Id { get; set; }

        [FieldNameAttribute("snow_instance_id")]
        public int InstanceId { get; set; }

        [FieldNameAttribute("sys_id")]
        public string SysId { get; set; }

        [FieldNameAttribute("number")]
        public string Number { get; set; }

        [FieldNameAttribute("state")]
        public string State { get; set; }

        [FieldNameAttribute("active")]
        public string Active { get; set; }

        [FieldNameAttribute("created_time")]
        public DateTime CreatedDateTime { get; set; }

        [FieldNameAttribute("last_snow_update_time")]
        public DateTime LastChangeTime { get; set; }

        [FieldNameAttribute("category")]
        public string Category { get; set; }

        [FieldNameAttribute("priority")]
        public int Priority { get; set; }

        [FieldNameAttribute("urgency")]
        public int Urgency { get; set; }

        /// <summary>
        /// The Impact property is tagged with the name severity, so its attribute name differs from
        /// the property name.
        /// </summary>
        [FieldNameAttribute("severity")]
        public int Impact { get; set; }

        [FieldNameAttribute("close_code")]
        public string CloseCode { get; set; }

        [FieldNameAttribute("closed_date")]
        public DateTime ClosedDateTime { get; set; }

        [FieldNameAttribute("resolved_date")]
        public DateTime ResolvedDateTime { get; set; }

        [FieldNameAttribute("description")]
        public string Description { get; set; }

        [FieldNameAttribute("short_description")]
        public string ShortDescription { get; set; }

        [FieldNameAttribute("assignment_group")]
        public string AssignmentGroup { get; set; }

        [FieldNameAttribute("assigned_to")]
        public string AssignedTo { get; set; }

        [FieldNameAttribute("alertassetstate_id")]
        public int AlertassetstateId { get; set; }

        [FieldNameAttribute("close_notes")]
        public string CloseNotes { get; set; }

        [FieldNameAttribute("alertconfig_id")]
        public int AlertConfigId { get; set; }

        [FieldNameAttribute("sn_table_name")]
        public string TableName { get; set; }

        [FieldNameAttribute("number_of_failures")]
        public int NumberOfFailures { get; set; }

        /// <summary>
        /// AlertAssetState has no FieldNameAttribute and is not set by the constructor, so it stays
        /// null until assigned.
        /// </summary>
        public AlertAssetState AlertAssetState { get; set; }
    }
}
