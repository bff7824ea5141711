/*
 * Carries a dashboard's emailing schedule: command object and schedule group ids, enabled flag,
 * priority, dashboard name and recipient addresses, with no FieldName tags.
 */
using Common.Enums;

namespace Entities
{
    public class DashboardEmailingSchedule
    {
        public int СommandObjectId { get; set; }
        public int ScheduleGroupId { get; set; }
        public bool IsScheduleEnabled { get; set; }
        public ESchedulePriority SchedulePriority { get; set; }
        public string DashboardName { get; set; }
        public string[] Addresses { get; set; }
    }
}
