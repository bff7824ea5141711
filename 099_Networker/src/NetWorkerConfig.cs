/*
 * Describes an XML settings tree rooted at a NetWorker element, in which nested Execution, Parser
 * and File elements each hold boolean flags as attributes that XmlSerializer can read and write.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Networker
{
    [XmlRoot("NetWorker")]
    public class NetWorkerConfig
    {
        public class ExecutionConfig
        {
            [XmlAttribute] public bool LogMemoryUsage { get; set; }
        }

        /// <summary>
        /// If an element is absent from the XML, XmlSerializer leaves the matching property null,
        /// so callers must check before reading its flags.
        /// </summary>
        [XmlElement] public ExecutionConfig Execution { get; set; }
        public class ParserConfig
        {
            [XmlAttribute] public bool LogPatternMatch { get; set; }
            [XmlAttribute] public bool LogParserPatterns { get; set; }

            /// <summary>
            /// Setting false here matches the bool default, so a flag whose attribute is missing
            /// also reads as false.
            /// </summary>
            public ParserConfig()
            {
                LogPatternMatch = false;
                LogParserPatterns = false;
            }
        }

        [XmlElement] public ParserConfig Parser { get; set; }

        public class FileConfig
        {
            [XmlAttribute] public bool UseFileStream { get; set; }

            public FileConfig()
            {
                UseFileStream = false;
            }
        }

        [XmlElement] public FileConfig File { get; set; }

    }

    /// <summary>
    /// A marker attribute with no members, allowed at most once on each property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
        public class ConfigPropertyAttribute : Attribute
        {

        }
}
