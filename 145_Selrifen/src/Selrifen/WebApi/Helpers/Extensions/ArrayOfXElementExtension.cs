/*
 * Converts an XML fragment from the application server into rows for the API. The nodes are
 * wrapped in one Root element and loaded into a DataSet, then the first table's rows become
 * dictionaries keyed by cleaned column names. Keys keep only lower-cased ASCII letters and digits,
 * with underscores appended to keep them unique.
 */
using AppServerReference;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Linq;

namespace Selrifen.WebApi.Helpers.Extensions
{
    public static class ArrayOfXElementExtension
    {
        public static DataSet ToDataSet(this ArrayOfXElement value)
        {
            DataSet dataSet = new();

            using StringReader stringReader = new(new XElement("Root", value.Nodes).ToString());
            dataSet.ReadXml(stringReader);
            return dataSet;
        }

        public static List<Dictionary<string, object>> ToListDictionary(this ArrayOfXElement value)
        {
            List<Dictionary<string, object>> listDictionary = [];

            // Only the first inferred table is read; any further tables are ignored.
            DataTable dataTable = value.ToDataSet().Tables[0];

            if (dataTable.Rows.Count > 0)
            {
                Dictionary<string, string> columnNames = ParseColumnNames(dataTable.Columns);
                foreach (DataRow row in dataTable.Rows)
                {
                    Dictionary<string, object> dictionary = [];
                    foreach (KeyValuePair<string, string> item in columnNames)
                    {
                        // Cells are stored exactly as DataRow returns them, so empty cells arrive
                        // as DBNull.Value rather than null.
                        dictionary.Add(item.Key, row[item.Value]);
                    }
                    listDictionary.Add(dictionary);
                }
            }

            return listDictionary;
        }

        /// <summary>
        /// Maps each cleaned key to its original column name. Columns "Zone Name" and "zone_name"
        /// both clean to "zonename", so the second becomes "zonename_"; a column with no letters or
        /// digits is dropped.
        /// </summary>
        internal static Dictionary<string, string> ParseColumnNames(DataColumnCollection columns)
        {
            Dictionary<string, string> dictionary = [];
            foreach (DataColumn column in columns)
            {
                string columnName = column.ColumnName.RemoveSpecialCharacters().ToLower();
                if(string.IsNullOrWhiteSpace(columnName))
                {
                    continue;
                }
    
                while (dictionary.ContainsKey(columnName))
                {
                    columnName += "_";
                }

                dictionary.Add(columnName, column.ColumnName);
            }
            return dictionary;
        }

    }
}
