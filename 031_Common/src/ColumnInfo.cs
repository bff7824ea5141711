/*
 * Holds one column's name, position, data type, in-use flag and extra XML attributes. The
 * constructors chain, so every instance starts from the defaults below before the name, ordinal
 * and attributes are set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Common
{
    /// <summary>
    ///     <para>Container for getting header columns information contained in XML template.</para>
    /// </summary>     
    public class ColumnInfo
    {
        public int Ordinal { get; set; }

        public string Name { get; set; }

        public string DataType { get; set; }

        public bool InUse { get; set; }

        public Dictionary<string, string> Attributes { get; private set; }

        public ColumnInfo()
        {
            Name = null;
            // -1 marks an ordinal that has not been assigned yet.
            Ordinal = -1;
            InUse = false;
            DataType = null;
        }

        public ColumnInfo(string name, int ordinal) : this()
        {
            Name = name;
            Ordinal = ordinal;
        }

        public ColumnInfo(string name, int ordinal, XmlNode node) : this(name, ordinal)
        {
            // Copies every attribute of the node except "name" into Attributes. Attributes stays
            // null when either of the other two constructors is used.
            Attributes = node.Attributes.Cast<XmlNode>()
                    .Where(at => at.Name != "name")
                    .ToDictionary(at => at.Name, at => at.Value);
        }
    }
}
