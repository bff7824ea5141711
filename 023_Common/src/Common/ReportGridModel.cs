/*
 * Defines plain data holders for report grids: grouping parameters with per-column aggregate
 * settings keyed by column name, and column descriptions that can be filled from an XML node.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Data;
using Ionic.Zip;
using System.Web.Script.Serialization;
using Common.Extensions;
using System.Data.SQLite;

namespace Common
{
    /// <summary>
    /// Class holds column and groupby data 
    /// </summary>
    public class GroupByParams
    {
        public string groupCol { get; set; }
        public string groupBy { get; set; }

        /// <summary>
        /// Key is column name which the operation applies to
        /// </summary>
        public Dictionary<string, ColumnProperties> groupOps { get; set; }
    }

    public class ColumnProperties
    {
        public bool IsAggregatedField { get; set; }
        public string AggregateFunctionName { get; set; }
    }


    public class ColumnInfo
    {
        public int Ordinal { get; set; }
        public string Name { get; set; }
        public string DataType { get; set; }
        /// <summary>
        /// Stays null unless the XmlNode constructor runs; there it holds every attribute of the
        /// node except name, keyed by attribute name.
        /// </summary>
        public Dictionary<string, string> Attributes { get; private set; }
        public bool InUse { get; set; }

        public ColumnInfo()
        {
            Name = null;
            // Ordinal -1 and InUse false are the defaults when no name or position is given.
            Ordinal = -1;
            InUse = false;
            DataType = null;
        }

        public ColumnInfo(string name, int ordinal)
            : this()
        {
            Name = name;
            Ordinal = ordinal;
        }

        public ColumnInfo(string name, int ordinal, XmlNode node)
            : this(name, ordinal)
        {
            // For example, a node with name and type attributes gives a dictionary holding only
            // type, since the name is passed in separately.
            Attributes = node.Attributes
                .Cast<XmlNode>()
                .Where(at => at.Name != "name")
                .ToDictionary(at => at.Name, at => at.Value);
        }

    }



}
