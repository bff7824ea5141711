/*
 * Holds the monthly plan inside PeriodSchedule: a day picked either by day number or by week
 * number and weekday, its time, an end time, and retention flags.
 */
using System.Xml.Serialization;

namespace RenveVel.Dto
{
    [XmlRoot(ElementName = "monthSchedule")]
    public class MonthSchedule
    {
        [XmlElement(ElementName = "weekDayOfMonth")]
        public int WeekDayOfMonth { get; set; }
        [XmlElement(ElementName = "weekNumOfMonth")]
        public int WeekNumOfMonth { get; set; }
        /// <summary>
        /// dayOfMonth and the weekNumOfMonth/weekDayOfMonth pair each have their own enabled flag.
        /// Both are read as they stand, and nothing here makes them exclusive.
        /// </summary>
        [XmlElement(ElementName = "dayOfMonth")]
        public int DayOfMonth { get; set; }
        [XmlElement(ElementName = "dayOfMonthEnabled")]
        public bool DayOfMonthEnabled { get; set; }
        [XmlElement(ElementName = "weekOfMonthEnabled")]
        public bool WeekOfMonthEnabled { get; set; }
        [XmlElement(ElementName = "bkpType")]
        public int BkpType { get; set; }
        [XmlElement(ElementName = "enabled")]
        public bool Enabled { get; set; }
        [XmlElement(ElementName = "dayTime")]
        public DayTime DayTime { get; set; }
        [XmlElement(ElementName = "generateCatalog")]
        public bool GenerateCatalog { get; set; }
        [XmlElement(ElementName = "retentionCount")]
        public int RetentionCount { get; set; }
        [XmlElement(ElementName = "checkRecoveryPoint")]
        public bool CheckRecoveryPoint { get; set; }
        /// <summary>
        /// The extra endTime element is what sets this apart from the annual and weekly classes,
        /// which carry no end time.
        /// </summary>
        [XmlElement(ElementName = "endTime")]
        public EndTime EndTime { get; set; }
    }
}
