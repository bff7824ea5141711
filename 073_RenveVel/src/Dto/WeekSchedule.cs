/*
 * Holds the weekly plan inside PeriodSchedule: one weekday and time of day, plus the backup type,
 * retention and catalog flags.
 */
using System;
using System.Xml.Serialization;

namespace RenveVel.Dto
{
    [XmlRoot(ElementName = "weekSchedule")]
    public class WeekSchedule
    {
        [XmlElement(ElementName = "bkpType")]
        public int BkpType { get; set; }
        /// <summary>
        /// The tag here is dayOfWeek, with a capital O. DailyScheduleDetailItems reads dayofWeek,
        /// so the two names cannot be swapped.
        /// </summary>
        [XmlElement(ElementName = "dayOfWeek")]
        public int DayOfWeek { get; set; }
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
    }
}
