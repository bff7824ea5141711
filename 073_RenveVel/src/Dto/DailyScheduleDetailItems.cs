/*
 * Holds one day's settings inside AdvanceSchedule: its schedule items, throttle and merge
 * settings, and the day they apply to.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RenveVel.Dto
{
    [XmlRoot(ElementName = "dailyScheduleDetailItems")]
    public class DailyScheduleDetailItems
    {
        /// <summary>
        /// Repeated scheduleDetailItems elements fill this list directly, with no wrapper element.
        /// </summary>
        [XmlElement(ElementName = "scheduleDetailItems")]
        public List<ScheduleDetailItems> ScheduleDetailItems { get; set; }
        [XmlElement(ElementName = "throttleItems")]
        public ThrottleItems ThrottleItems { get; set; }
        [XmlElement(ElementName = "throttleForBackup")]
        public int ThrottleForBackup { get; set; }
        /// <summary>
        /// XML names are case-sensitive, so this tag must stay dayofWeek. WeekSchedule reads a
        /// different tag, dayOfWeek.
        /// </summary>
        [XmlElement(ElementName = "dayofWeek")]
        public int DayofWeek { get; set; }
        [XmlElement(ElementName = "mergeDetailItems")]
        public MergeDetailItems MergeDetailItems { get; set; }
    }
}
