/*
 * Holds one yearly schedule entry: its time of day, month, a day picked by number or by week, a
 * backup type, retention, and flags.
 */
using System.Xml.Serialization;

namespace RenveVel.Dto
{
    /// <summary>
    /// XmlRoot applies only when this type is the document root. When it is nested, the ElementName
    /// on PeriodSchedule's property gives the tag.
    /// </summary>
    [XmlRoot(ElementName = "annualSchedule")]
    public class AnnualSchedule
    {
        [XmlElement(ElementName = "dayTime")]
        public DayTime DayTime { get; set; }
        [XmlElement(ElementName = "dayOfMonth")]
        public int DayOfMonth { get; set; }
        /// <summary>
        /// The two ways of picking a day, by dayOfMonth or by weekDayOfMonth with weekNumOfMonth,
        /// each have their own enabled flag. This class does not check ranges or combinations.
        /// </summary>
        [XmlElement(ElementName = "dayOfMonthEnabled")]
        public bool DayOfMonthEnabled { get; set; }
        [XmlElement(ElementName = "weekDayOfMonth")]
        public int WeekDayOfMonth { get; set; }
        [XmlElement(ElementName = "weekNumOfMonth")]
        public int WeekNumOfMonth { get; set; }
        [XmlElement(ElementName = "weekOfMonthEnabled")]
        public bool WeekOfMonthEnabled { get; set; }
        [XmlElement(ElementName = "monthOfYear")]
        public int MonthOfYear { get; set; }
        [XmlElement(ElementName = "bkpType")]
        public int BkpType { get; set; }
        [XmlElement(ElementName = "generateCatalog")]
        public bool GenerateCatalog { get; set; }
        [XmlElement(ElementName = "retentionCount")]
        public int RetentionCount { get; set; }
        [XmlElement(ElementName = "checkRecoveryPoint")]
        public bool CheckRecoveryPoint { get; set; }
        [XmlElement(ElementName = "enabled")]
        public bool Enabled { get; set; }
    }
}
