/*
 * Groups the four period plans, day, week, month and year, together with the maximum counts for
 * weekly, monthly and annual entries.
 */
using System.Xml.Serialization;

namespace RenveVel.Dto
{
    [XmlRoot(ElementName = "periodSchedule")]
    public class PeriodSchedule
    {
        [XmlElement(ElementName = "daySchedule")]
        public DaySchedule DaySchedule { get; set; }
        [XmlElement(ElementName = "weekSchedule")]
        public WeekSchedule WeekSchedule { get; set; }
        [XmlElement(ElementName = "monthSchedule")]
        public MonthSchedule MonthSchedule { get; set; }
        [XmlElement(ElementName = "annualSchedule")]
        public AnnualSchedule AnnualSchedule { get; set; }
        /// <summary>
        /// These three tags start with capital letters, unlike the other elements, and XML matching
        /// is case-sensitive.
        /// </summary>
        [XmlElement(ElementName = "MaxWeeklyCount")]
        public int MaxWeeklyCount { get; set; }
        [XmlElement(ElementName = "MaxMonthlyCount")]
        public int MaxMonthlyCount { get; set; }
        [XmlElement(ElementName = "MaxAnnuallyCount")]
        public int MaxAnnuallyCount { get; set; }
    }
}
