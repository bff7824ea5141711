/*
 * Holds the daily plan inside PeriodSchedule: the day flags, the start hour and minute, repeat
 * intervals, and the backup type, retention and catalog flags.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RenveVel.Dto
{
    [XmlRoot(ElementName = "daySchedule")]
    public class DaySchedule
    {
        [XmlElement(ElementName = "generateCatalog")]
        public bool GenerateCatalog { get; set; }
        [XmlElement(ElementName = "retentionCount")]
        public int RetentionCount { get; set; }
        [XmlElement(ElementName = "dayTime")]
        public DayTime DayTime { get; set; }
        [XmlElement(ElementName = "bkpType")]
        public int BkpType { get; set; }
        [XmlElement(ElementName = "enabled")]
        public bool Enabled { get; set; }
        /// <summary>
        /// Each dayEnabled element adds one bool, in document order. This class does not fix how
        /// many there are.
        /// </summary>
        [XmlElement(ElementName = "dayEnabled")]
        public List<bool> DayEnabled { get; set; }
        [XmlElement(ElementName = "checkRecoveryPoint")]
        public bool CheckRecoveryPoint { get; set; }
        /// <summary>
        /// Elements that are missing leave these ints at 0 and the bools at false, because
        /// XmlSerializer only sets the elements it finds.
        /// </summary>
        [XmlElement(ElementName = "startHours")]
        public int StartHours { get; set; }
        [XmlElement(ElementName = "startMinute")]
        public int StartMinute { get; set; }
        [XmlElement(ElementName = "everyHours")]
        public int EveryHours { get; set; }
        [XmlElement(ElementName = "customHours")]
        public int CustomHours { get; set; }
        [XmlElement(ElementName = "everyMinutes")]
        public int EveryMinutes { get; set; }
        /// <summary>
        /// The tag customMinutess, with the doubled s, must match the XML exactly, or the value
        /// stays 0.
        /// </summary>
        [XmlElement(ElementName = "customMinutess")]
        public int CustomMinutess { get; set; }
    }
}
