/*
 * Maps XML schedule and merge settings through XmlSerializer attributes. The attributes bind
 * lower-camel element names to the properties. ScheduleDetailItems and MergeDetailItems reuse
 * StartTime and EndTime, which have the same hour and minute shape. Each class also has its own
 * root name, so it can be read as a document by itself. Hour and minute are plain integers, and
 * nothing here checks their range.
 */
using System.Xml.Serialization;

namespace RenveVel.Dto
{
    [XmlRoot(ElementName = "startTime")]
    public class StartTime
    {
        [XmlElement(ElementName = "hour")]
        public int Hour { get; set; }
        [XmlElement(ElementName = "minute")]
        public int Minute { get; set; }
    }

    [XmlRoot(ElementName = "endTime")]
    public class EndTime
    {
        [XmlElement(ElementName = "hour")]
        public int Hour { get; set; }
        [XmlElement(ElementName = "minute")]
        public int Minute { get; set; }
    }

    [XmlRoot(ElementName = "scheduleDetailItems")]
    public class ScheduleDetailItems
    {
        [XmlElement(ElementName = "jobType")]
        public int JobType { get; set; }
        [XmlElement(ElementName = "startTime")]
        public StartTime StartTime { get; set; }
        [XmlElement(ElementName = "endTime")]
        public EndTime EndTime { get; set; }
        [XmlElement(ElementName = "interval")]
        public int Interval { get; set; }
        [XmlElement(ElementName = "intervalUnit")]
        public int IntervalUnit { get; set; }
        [XmlElement(ElementName = "repeatEnabled")]
        public bool RepeatEnabled { get; set; }
        [XmlElement(ElementName = "advanceScheduleType")]
        public int AdvanceScheduleType { get; set; }
    }

    [XmlRoot(ElementName = "mergeDetailItems")]
    public class MergeDetailItems
    {
        [XmlElement(ElementName = "startTime")]
        public StartTime StartTime { get; set; }
        [XmlElement(ElementName = "endTime")]
        public EndTime EndTime { get; set; }
    }
}
