/*
 * Describes one throttle window: start and end times, a throttle value, and its unit, which is
 * kept as a raw int.
 */
using System.Xml.Serialization;

namespace RenveVel.Dto
{
    [XmlRoot(ElementName = "throttleItems")]
    public class ThrottleItems
    {
        [XmlElement(ElementName = "startTime")]
        public StartTime StartTime { get; set; }
        [XmlElement(ElementName = "endTime")]
        public EndTime EndTime { get; set; }
        [XmlElement(ElementName = "throttleValue")]
        public int ThrottleValue { get; set; }
        /// <summary>
        /// Unit is stored as a bare number, and this class gives no meaning to it.
        /// </summary>
        [XmlElement(ElementName = "unit")]
        public int Unit { get; set; }
    }
}
