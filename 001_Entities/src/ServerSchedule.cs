using Common;
using Common.Enums;

namespace Entities
{
    /// <summary>
    /// Assignment of one schedule group to a server, with its priority and command.
    /// </summary>
    public class ServerSchedule
    {
        /// <summary>
        /// Corresponds to ServerSchedule.ServerId
        /// </summary>
        [FieldNameAttribute("server_id")]
        public int? ServerId { get; set; }

        /// <summary>
        /// Corresponds to ServerSchedule.ScheduleGroupId
        /// </summary>
        [FieldNameAttribute("schedule_id")]
        public int ScheduleGroupId { get; set; }

        /// <summary>
        /// Corresponds to ServerSchedule.IsScheduleEnabled
        /// </summary>
        [FieldNameAttribute("scheduledyesno")]
        public bool IsScheduleEnabled { get; set; }

        /// <summary>
        /// Corresponds to ServerSchedule.SchedulePriority
        /// </summary>
        [FieldNameAttribute("priority")]
        public ESchedulePriority SchedulePriority { get; set; }

        /// <summary>
        /// Corresponds to ServerSchedule.CommandType
        /// </summary>
        [FieldNameAttribute("commandtype")]
        public string CommandType { get; set; }

        /// <summary>
        /// Corresponds to ServerSchedule.CommandDescription
        /// </summary>
        [FieldNameAttribute("description_short")]
        public string CommandDescription { get; set; }
    }
}
