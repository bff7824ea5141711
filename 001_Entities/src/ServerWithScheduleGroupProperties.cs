using Common;
using Common.Enums;
using System;

namespace Entities
{
    /// <summary>
    /// Flat row joining a server to one of its schedule assignments, for display; one server with
    /// several schedules yields several rows.
    /// </summary>
    public class ServerWithScheduleGroupProperties
    {
        /// <summary>
        /// Corresponds to Server.ServerId
        /// </summary>
        [FieldNameAttribute("server_id")]
        public int? Id { get; set; }

        /// <summary>
        /// Corresponds to Server.FQName
        /// </summary>
        [FieldNameAttribute("serverfqname")]
        [FieldForDisplayAttribute("Name")]
        public string FqName { get; set; }

        /// <summary>
        /// Corresponds to ServerSchedule.CommandType
        /// </summary>
        [FieldNameAttribute("commandtype")]
        public string CommandType { get; set; }

        /// <summary>
        /// Corresponds to ServerSchedule.CommandDescription
        /// </summary>
        [FieldNameAttribute("description_short")]
        [FieldForDisplayAttribute("Command Type")]
        public string CommandDescription { get; set; }

        /// <summary>
        /// Corresponds to ServerSchedule.ScheduleGroup
        /// </summary>
        [FieldNameAttribute("schedulegroup")]
        [FieldForDisplayAttribute("Schedule Group")]
        public string ScheduleGroupName { get; set; }

        /// <summary>
        /// Corresponds to ServerSchedule.ScheduleGroupId
        /// </summary>
        [FieldNameAttribute("schedulegroup_id")]
        public int ScheduleGroupId { get; set; }

        /// <summary>
        /// Corresponds to ServerSchedule.IsScheduled
        /// </summary>
        [FieldNameAttribute("scheduledyesno")]
        [FieldForDisplayAttribute("Enabled")]
        public bool IsScheduled { get; set; }
    }
}
