/*
 * Maps the advanceSchedule XML tree: a start value, a list of per-day detail items, and a period
 * schedule that holds the day, week, month and year plans.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RenveVel.Dto
{
    /// <summary>
    /// The empty Namespace makes the root element carry no XML namespace.
    /// </summary>
    [XmlRoot(ElementName = "advanceSchedule", Namespace = "")]
    public class AdvanceSchedule
    {
        [XmlElement(ElementName = "scheduleStartTime")]
        public double ScheduleStartTime { get; set; }
        /// <summary>
        /// Because a List has XmlElement, each item is read from a repeated sibling element, with
        /// no wrapper element around them.
        /// </summary>
        [XmlElement(ElementName = "dailyScheduleDetailItems")]
        public List<DailyScheduleDetailItems> DailyScheduleDetailItems { get; set; }
        [XmlElement(ElementName = "periodSchedule")]
        public PeriodSchedule PeriodSchedule { get; set; }
        [XmlElement(ElementName = "MaxCustomizedCount")]
        public int MaxCustomizedCount { get; set; }
    }
}
