/*
 * Maps one row of a zone DataTable into a flat Zone object, with one property per column, each
 * named like its column. Every column is read by name, so a row lacking any of the eighteen
 * columns throws ArgumentException. DBNull becomes null for string properties and 0 for integer
 * ones. Flag-like fields such as expanded, loaded, parent and isLeaf stay strings, exactly as
 * ToString renders them.
 */
using System;
using System.Data;

namespace Selrifen.WebApi.Dto
{
    public class Zone
    {
        public string? id { get; set; }
        public int zone_id { get; set; }
        public int leaf { get; set; }
        public int level { get; set; }
        public string? zonename { get; set; }
        public string? fqzonename { get; set; }
        public string? zonedesc { get; set; }
        public int zonetype_id { get; set; }
        public string? zonenamehide { get; set; }
        public int zoneparent_id { get; set; }
        public string? zonetypename { get; set; }
        public string? sfqzonename { get; set; }
        public int zonetypeCardinality { get; set; }
        public int clientcount { get; set; }
        public string? expanded { get; set; }
        public string? loaded { get; set; }
        public string? parent { get; set; }
        public string? isLeaf { get; set; }
        /// <summary>
        /// Integer columns go through Convert.ToInt32, which takes any IConvertible value: a
        /// decimal 2.5 rounds to 2 by banker's rounding, a string "12" parses to 12, and a value
        /// above Int32.MaxValue throws OverflowException. Because DBNull maps to 0, a null
        /// zoneparent_id cannot be told apart from a stored 0.
        /// </summary>
        public static Zone ConvertFromDataRow(DataRow row)
        {
            return new Zone
            {
                id = row["id"] is DBNull ? null : row["id"].ToString(),
                zone_id = row["zone_id"] is DBNull ? 0 : Convert.ToInt32(row["zone_id"]),
                leaf = row["leaf"] is DBNull ? 0 : Convert.ToInt32(row["leaf"]),
                level = row["level"] is DBNull ? 0 : Convert.ToInt32(row["level"]),
                zonename = row["zonename"] is DBNull ? null : row["zonename"].ToString(),
                fqzonename = row["fqzonename"] is DBNull ? null : row["fqzonename"].ToString(),
                zonedesc = row["zonedesc"] is DBNull ? null : row["zonedesc"].ToString(),
                zonetype_id = row["zonetype_id"] is DBNull ? 0 : Convert.ToInt32(row["zonetype_id"]),
                zonenamehide = row["zonenamehide"] is DBNull ? null : row["zonenamehide"].ToString(),
                zoneparent_id = row["zoneparent_id"] is DBNull ? 0 : Convert.ToInt32(row["zoneparent_id"]),
                zonetypename = row["zonetypename"] is DBNull ? null : row["zonetypename"].ToString(),
                sfqzonename = row["sfqzonename"] is DBNull ? null : row["sfqzonename"].ToString(),
                zonetypeCardinality = row["zonetypeCardinality"] is DBNull ? 0 : Convert.ToInt32(row["zonetypeCardinality"]),
                clientcount = row["clientcount"] is DBNull ? 0 : Convert.ToInt32(row["clientcount"]),
                expanded = row["expanded"] is DBNull ? null : row["expanded"].ToString(),
                loaded = row["loaded"] is DBNull ? null : row["loaded"].ToString(),
                parent = row["parent"] is DBNull ? null : row["parent"].ToString(),
                isLeaf = row["isLeaf"] is DBNull ? null : row["isLeaf"].ToString()
            };
        }
    }
}
