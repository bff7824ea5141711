using System.Xml.Serialization;

namespace Common.Models
{
    /// <summary>
    /// The ColumnsSettings element of a report's metadata, read with XmlSerializer: the unit
    /// settings and each column's name and formatter. Other attributes are ignored.
    /// </summary>
    [XmlRoot("ColumnsSettings")]
    public class ColumnsSettings
    {
        [XmlAttribute]
        public string byteCountUnit { get; set; }

        [XmlAttribute]
        public string byteCountUnitCalculation { get; set; }

        [XmlAttribute]
        public string durationUnit { get; set; }

        [XmlElement("Column")]
        public ColumnsSettingsColumn[] Column { get; set; }
    }

    public class ColumnsSettingsColumn
    {
        [XmlAttribute]
        public string name { get; set; }

        [XmlAttribute]
        public string formatter { get; set; }
    }
}
