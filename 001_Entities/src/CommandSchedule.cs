/*
 * Describes one scheduled command: the schedule group and command object it links, an enabled
 * flag, an ESchedulePriority value, and the command's type, arguments and short description as
 * strings.
 */
using Common;
using Common.Enums;

namespace Entities
{
    public class CommandSchedule
    {
        /// <summary>
        /// ScheduleGroupId carries the FieldName schedule_id, not a name with "group" in it.
        /// </summary>
        [FieldName("schedule_id")]
        public int ScheduleGroupId { get; set; }

        [FieldName("commandobject_id")]
        public int СommandObjectId { get; set; }

        [FieldName("scheduledyesno")]
        public bool IsScheduleEnabled { get; set; }

        [FieldName("priority")]
        public ESchedulePriority SchedulePriority { get; set; }

        [FieldName("commandtype")]
        public string CommandType { get; set; }

        [FieldName("commandargs")]
        public string CommandArgs { get; set; }

        [FieldName("description_short")]
        public string CommandDescription { get; set; }
    }
}
