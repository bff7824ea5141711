/*
 * Hour and minute pair, shared by the day, week, month and annual schedules.
 */
using System.Xml.Serialization;

namespace RenveVel.Dto
{
    [XmlRoot(ElementName = "dayTime")]
    public class DayTime
    {
        [XmlElement(ElementName = "hour")]
        public int Hour { get; set; }
        [XmlElement(ElementName = "minute")]
        public int Minute { get; set; }
    }
}
