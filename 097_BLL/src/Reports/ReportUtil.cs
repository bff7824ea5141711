/*
 * Rebuilds a report's column settings from three inputs: the report metadata XML, the caller's
 * saved view-state column XML and the list of columns the data actually has. It returns the whole
 * metadata as a string. PopulateDynamicColumns drives the work. It builds one settings column per
 * data column from a static definition, a date-format template, an '@' regex template or a
 * default. It can reorder the view-state columns through MergeColumns, and then overlays the
 * computed settings onto the view state. MergeColumns takes its fixed ordering from
 * GetColumnsWithPreserveOrder and uses FixFilter and FixFilterString to drop filter rules on
 * columns the data no longer has. The metadata tree is edited in place: templates are removed and
 * the settings element is replaced by the merged one.
 */
using Selrifen.Reporting;
using Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.XPath;
namespace BLL.Reports
{
    public class ReportUtil
    {
        /// <summary>
        /// Reads the first value of the "PessimisticRollup" criterion as a boolean; a null
        /// dictionary, a missing key, an empty value list or text other than true/false
        /// (case-insensitive) all give false.
        /// </summary>
        private static bool IsPessimisticRollupEnabled(Dictionary<string, Entities.QueryCriteriaItem> criteria)
        {
            bool result = false;

            string criteriaName = "PessimisticRollup";

            if (criteria != null)
            {
                if (criteria.ContainsKey(criteriaName) && criteria[criteriaName].Values != null && criteria[criteriaName].Values.Count > 0)
                {
                    if (!bool.TryParse(criteria[criteriaName].Values[0].ToString(), out result))
                    {
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Collects Column elements whose preserveorder attribute parses as true, keyed by
        /// non-blank name in document order, with the first element of a given name winning; a null
        /// input gives an empty map. The leading // makes the XPath search the whole tree the
        /// element belongs to, not only its own children.
        /// </summary>
        private static IDictionary<string, XElement> GetColumnsWithPreserveOrder(XElement columnsSettings)
        {
            IDictionary<string, XElement> result = new Dictionary<string, XElement>();

            if (columnsSettings != null)
            {
                var xcolumns = columnsSettings.XPathSelectElements("//AdditionalSettings/ColumnsSettings/Column[@preserveorder]").ToArray();
                if (xcolumns != null)
                {
                    foreach (var xcolumn in xcolumns)
                    {
                        var xt_name = xcolumn.Attribute("name");
                        var xt_preserve = xcolumn.Attribute("preserveorder");

                        if (xt_name != null && xt_preserve != null)
                        {
                            bool preserve = false;
                            if (!bool.TryParse(xt_preserve.Value, out preserve))
                            {
                                preserve = false;
                            }

                            if (preserve)
                            {
                                var columnName = xt_name.Value;
                                if (!string.IsNullOrWhiteSpace(columnName))
                                {
                                    if (!result.ContainsKey(columnName))
                                    {
                                        result.Add(columnName, xcolumn);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Splits the last filter part at its first ']': the text from ']' onward is returned as
        /// the closing suffix and the argument is cut back to what precedes it, so B","op":"eq"}]}
        /// yields ]} and leaves B","op":"eq"}. Without a ']' the argument is untouched and the
        /// suffix is empty.
        /// </summary>
        private static string FindSuffix(ref string lastFieldInFilter)
        {
            if (string.IsNullOrWhiteSpace(lastFieldInFilter))
                return string.Empty;

            string result = string.Empty;

            int idx = lastFieldInFilter.IndexOf(']');
            if (idx > -1)
            {
                result = lastFieldInFilter.Substring(idx);
                lastFieldInFilter = lastFieldInFilter.Substring(0, idx);
            }

            return result;
        }

        /// <summary>
        /// Keeps only the rules of a serialized filter whose field is in columnNames: the text is
        /// split on each {"field":" marker, a part's key is the text before its first ", sequence,
        /// kept parts are trimmed, and prefix, comma-joined kept parts and suffix are reassembled.
        /// </summary>
        private static string FixFilterString(string data, HashSet<string> columnNames)
        {
            if (string.IsNullOrWhiteSpace(data))
                return data;

            string manifest = "{\"field\":\"";
            string[] parts = data.Split(new string[] { manifest }, StringSplitOptions.None);
            // No field marker means there are no rules to check, so the text comes back unchanged.
            if (parts == null || parts.Length < 2)
                return data;

            // 1st part is prefix, last part is suffix
            string prefix = parts[0];
            // The suffix is detached before the loop so the closing brackets survive even when the
            // last rule is dropped, and are not duplicated when it is kept.
            string suffix = FindSuffix(ref parts[parts.Length - 1]);

            List<string> fixedParts = new List<string>();
            for (int i = 1; i < parts.Length; i++)
            {
                string key = null;
                int idx = parts[i].IndexOf("\",");
                if (idx > -1)
                {
                    key = parts[i].Substring(0, idx);
                }

                // For columns {A} and text P{"field":"A","op":"eq"},{"field":"B","op":"eq"}]} the
                // parts are P, A","op":"eq"}, and B","op":"eq"}]}; ]} is split off, A is kept as
                // {"field":"A","op":"eq"} and B is dropped, giving P{"field":"A","op":"eq"}]}.
                if (!string.IsNullOrWhiteSpace(key) && columnNames.Contains(key))
                {
                   
                    // Cutting just after the last "}," brace keeps the closing brace but drops the
                    // separating comma, because the join below inserts its own commas.
                    idx = parts[i].LastIndexOf("},");
                    string rest;
                    if (idx > -1)
                    {
                        rest = parts[i].Substring(0, idx+1);
                    }
                    else
                    {
                        rest = parts[i];
                    }
                    
                    fixedParts.Add(string.Format("{0}{1}", manifest, rest));
                }
            }

            // An empty result, produced when no rule survived, tells FixFilter to remove the whole
            // filter element.
            string result = string.Empty;
            if (fixedParts.Count > 0)
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(prefix);

                for (int i = 0; i < fixedParts.Count; i++)
                {
                    if (i != 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append(fixedParts[i]);
                }

                sb.Append(suffix);

                result = sb.ToString();
            }

            return result;
        }

        /// <summary>
        /// Rewrites each filter element so it refers only to fields in columnList; filters left
        /// with no rules are removed, and with no columns at all every filter is dropped.
        /// </summary>
        private static void FixFilter(List<XElement> filterList, Common.ColumnInfo[] columnList)
        {
            if (filterList == null || filterList.Count == 0)
                return;

            if (columnList == null || columnList.Length == 0)
            {
                filterList.Clear();
                return;
            }

            HashSet<string> columnNames = new HashSet<string>(columnList.Select(x => x.Name));

            // Walking backwards keeps RemoveAt from shifting entries that have not been visited
            // yet.
            for (int i = filterList.Count - 1; i >= 0; i--)
            {
                string fixedFilter = FixFilterString(filterList[i].ToString(), columnNames);
                if (string.IsNullOrWhiteSpace(fixedFilter))
                {
                    filterList.RemoveAt(i);
                }
                else
                {
                    // assume that newly created string is "fine"
                    filterList[i] = XElement.Parse(fixedFilter);
                }
            }
        }

        /// <summary>
        /// Builds a new ColumnsSettings element from the view state. Preserved columns come first
        /// in columnMap's enumeration order, then the remaining view-state columns, then the
        /// cleaned Filters elements and any other children. A preserved column uses its view-state
        /// version when one exists and its metadata definition otherwise. columnMap is modified,
        /// because each appended view-state column name is added to it. An empty map returns the
        /// view state unchanged.
        /// </summary>
        private static XElement MergeColumns(IDictionary<string, XElement> columnMap, XElement viewStateColumns, Common.ColumnInfo[] columnList)
        {
            if (columnMap == null || columnMap.Count == 0)
                return viewStateColumns;

            IDictionary<string, XElement> columns = new Dictionary<string, XElement>();
            XName x_name = XName.Get("name");
            XName x_column = XName.Get("Column");
            XName x_filter = XName.Get("Filters");

            List<XElement> filters = new List<XElement>();
            List<XElement> others = new List<XElement>();

            // Materialize list because we need to delete/move elements from it
            foreach (var column in viewStateColumns.Elements().ToArray())
            {
                // Children are sorted into three buckets: Column elements by name, keeping the
                // first of duplicate names, Filters elements, and everything else.
                if (column.Name == x_column)
                {
                    var name = column.Attribute(x_name).Value;
                    if (!string.IsNullOrWhiteSpace(name))
                    {
                        if (!columns.ContainsKey(name))
                        {
                            columns.Add(name, column);
                        }
                    }
                }
                else
                {
                    if (column.Name == x_filter)
                    {
                        filters.Add(column);
                    }
                    else
                    {
                        others.Add(column);
                    }
                }
            }

            XElement result = XElement.Parse("<ColumnsSettings/>");

            // Copy all attributes from viewstate element to newly created element
            foreach (var attr in viewStateColumns.Attributes())
            {
                result.SetAttributeValue(attr.Name, attr.Value);
            }

            // add preserved columns in the proper order
            foreach (var key in columnMap.Keys)
            {
                if (columns.ContainsKey(key))
                {
                    // The element still belongs to viewStateColumns, so LINQ to XML adds a copy
                    // and the original stays in place for the loop over view-state columns below.
                    result.Add(columns[key]);
                }
                else
                {
                    result.Add(columnMap[key]);
                }
            }

            // add dynamic columns at the end
            foreach (var column in viewStateColumns.Elements(x_column).ToArray())
            {
                var name = column.Attribute(x_name).Value;
                if (!string.IsNullOrWhiteSpace(name))
                {
                    // Adding each name to columnMap as it is appended stops a second column with
                    // the same name from being appended again.
                    if (!columnMap.ContainsKey(name))
                    {
                        columnMap.Add(name, column);
                        result.Add(column);
                    }
                }
            }

            // Filters are cleaned against columnList, not the merged columns, so a rule survives
            // only if the data still has its field.
            FixFilter(filters, columnList);
            foreach (var item in filters)
            {
                result.Add(item);
            }

            foreach (var item in others)
            {
                result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// Returns the metadata XML with AdditionalSettings/ColumnsSettings replaced by the
        /// view-state settings merged with one computed column per entry in columnList. Attributes
        /// already present in the view state win over computed ones, except that the hidden flag is
        /// forced on for some column names.
        /// </summary>
        public static string PopulateDynamicColumns(string sharedMetadataXml,string  viewState, string groupBy, Common.ColumnInfo[] columnList, Dictionary<string, Entities.QueryCriteriaItem> reportCriteria, bool isCsvOrTxtExport = false)
        {
            // Columns with no definition or template start hidden unless the report title is
            // exactly "Custom Report"; a HiddenColumnsByDefault settings attribute overrides both,
            // and an unparsable value means true.
            bool HiddenColumnsByDefault = true;//Hide columns - we don't want a impact on all Other reports.
            XElement xmetadata = XElement.Parse(sharedMetadataXml);

            var xtitle = xmetadata.XPathSelectElement("//ReportTitle");
            if (xtitle != null)
            {
                var xt_title = xtitle.Attribute(XName.Get("Title"));
                if (xt_title != null)
                {
                    var value = xt_title?.Value;
                    if (!string.IsNullOrWhiteSpace(value) && value.Equals("Custom Report"))
                    {
                        HiddenColumnsByDefault = false;
                    }
                }
            }

            XElement xcolumnsSettings = xmetadata.XPathSelectElement("//AdditionalSettings/ColumnsSettings");
            XElement xdynamicHiddenColumnTemplate = null;//Dynamic date-wise data
            // The column named yyyyMMdd is a template for date columns: its name doubles as the
            // exact format data column names are parsed with, and it is removed so it never
            // appears as a real column.
            if (xcolumnsSettings != null) xdynamicHiddenColumnTemplate = xcolumnsSettings.XPathSelectElement("//AdditionalSettings/ColumnsSettings/Column[@name='yyyyMMdd']");
            if (xdynamicHiddenColumnTemplate != null)
                xdynamicHiddenColumnTemplate.Remove();
            XElement[] tmpColumns;
            if (xcolumnsSettings != null)
            {
                // Columns whose name starts with '@' are regex templates whose pattern is the rest
                // of the name, matched case-insensitively; a template named @^Total would shape
                // data columns such as TotalSales. They are removed so only their copies appear.
                tmpColumns = xcolumnsSettings.XPathSelectElements("//AdditionalSettings/ColumnsSettings/Column[substring(@name, 1, 1)='@']").ToArray();
            }else
            {
                tmpColumns = new XElement[0];
            }
            Dictionary<Regex, XElement> tmpCoulmMap = new Dictionary<Regex, XElement>();
                       
            foreach (XElement tmpColumn in tmpColumns)
            {
                tmpColumn.Remove();
                Regex regex = new Regex(tmpColumn.Attribute(XName.Get("name")).Value.Substring(1), RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                // Each Regex object is its own key, so two templates with the same pattern still
                // get separate entries.
                tmpCoulmMap[regex] = tmpColumn;
            }
            XElement ximageMapping = xmetadata.XPathSelectElement("//AdditionalSettings/ImageMapping");
            XElement ximageMappingTemplate = null;
            // The image mapping template is likewise removed and then cloned once for each date
            // column generated below.
            if (ximageMapping != null) ximageMappingTemplate = ximageMapping.XPathSelectElement("MappingColumn[@Name='yyyyMMdd']");//Dynamic date-wise data used while mapping requested images
            if (ximageMappingTemplate != null)
                ximageMappingTemplate.Remove();
            // xnew gathers the computed columns in columnList order plus a copy of every settings
            // attribute; it is later overlaid onto the view state rather than inserted itself.
            XElement xnew = new XElement(XName.Get("ColumnsSettings"));//adding the column settings to both viewstate and xml
            bool isDynamic = false;
            bool isDynamicColumnOrderOverriden = false;
            // Dynamic, DynamicColumnOrderOverride and HiddenColumnsByDefault are read here, with
            // unparsable values falling back to false, false and true respectively.
            if (xcolumnsSettings != null)
            {
                foreach (XAttribute attr in xcolumnsSettings.Attributes())
                {
                    if (attr.Name == "Dynamic")
                    {
                        if (!bool.TryParse(attr.Value, out isDynamic)) isDynamic = false;
                    }
                    if (attr.Name == "DynamicColumnOrderOverride")
                    {
                        if (!bool.TryParse(attr.Value, out isDynamicColumnOrderOverriden))
                            isDynamicColumnOrderOverriden = false;
                    }
                    if (attr.Name == "HiddenColumnsByDefault")
                    {
                        if (!bool.TryParse(attr.Value, out HiddenColumnsByDefault))
                            HiddenColumnsByDefault = true;
                    }
                    xnew.SetAttributeValue(attr.Name, attr.Value);
                }
            }

            if (!string.IsNullOrEmpty(groupBy)) xnew.SetAttributeValue("groupBy", groupBy);

            string guid = xmetadata.XPathSelectElement("//Criteria[@ControlPropertyName='ReportGuid']")?.Attribute("DefaultValue")?.Value;

            // Group-by reports get an ascending sort on the group-by column, and a different label
            // format for date columns below.
            if (Common.Constants.ReportGuids.GroupByReports.Contains(guid))
            {
                xnew.SetAttributeValue("sortname", groupBy);
                xnew.SetAttributeValue("sortorder", "asc");
            }

            bool pessimisticRollupEnabled = IsPessimisticRollupEnabled(reportCriteria);

            //groupOp falls back to SUM if not provided => should be MIN if PessimisticRollup == true (See #28194)

            if (columnList != null)
            {
                foreach (var columninfo in columnList)
                {
                    var columnDataType = columninfo.DataType;
                    var columnName = columninfo.Name;
                    XElement xnewcolumn = null;//Stores created element
                    if (xcolumnsSettings != null)
                    {
                        // A column defined in the settings is reused as is; since it still belongs
                        // to the settings, adding it to xnew stores a copy, while searchoptions
                        // and align are first set on the original.
                        xnewcolumn = xcolumnsSettings.Elements("Column").FirstOrDefault(e => (string)e.Attribute("name") == columnName);//Get column
                    }
                    if (xnewcolumn == null)
                    {
                        //Try to Populate Dynamic columns.

                        DateTime dt;
                        // Only columns without a definition are tried as dates; a name that parses
                        // exactly with the template's format becomes a date column built from the
                        // template's attributes.
                        if (xdynamicHiddenColumnTemplate != null && DateTime.TryParseExact(columnName, xdynamicHiddenColumnTemplate.Attribute(XName.Get("name")).Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                        {
                            #region Check for match on column name and populate dynamic columns
                            string dateFormat = ConfigParamBLL.GetConfigParam("DateFormat", false);
                            xnewcolumn = XElement.Parse("<Column/>");
                            foreach (XAttribute attr in xdynamicHiddenColumnTemplate.Attributes())
                            {

                                // name and index are regenerated from the parsed date using the
                                // template's value as the format, groupop becomes MIN under
                                // pessimistic rollup, and every other attribute is copied
                                // verbatim.
                                switch (attr.Name.LocalName.ToLowerInvariant())
                                {
                                    case "name":
                                    case "index":
                                        xnewcolumn.SetAttributeValue(attr.Name, dt.ToString(attr.Value));
                                        break;

                                    case "label":
                                        // Group-by reports label date columns with yyyy/MM/dd in
                                        // CSV or TXT exports; otherwise they use the configured
                                        // DateFormat, falling back to the template's label format
                                        // only when that setting is empty.
                                        if (Common.Constants.ReportGuids.GroupByReports.Contains(guid))
                                        {
                                            string labelformat = string.Empty;
                                            if (isCsvOrTxtExport)
                                            {
                                                labelformat = "yyyy/MM/dd";
                                            }
                                            else
                                            {
                                                labelformat = !string.IsNullOrEmpty(dateFormat) ? dateFormat : attr.Value;
                                            }
                                            xnewcolumn.SetAttributeValue(attr.Name, dt.ToString(labelformat));
                                        }
                                        else
                                        {
                                            xnewcolumn.SetAttributeValue(attr.Name, dt.ToString(attr.Value));
                                        }
                                        break;
                                    case "groupop":
                                        if (pessimisticRollupEnabled)//ticket 28194
                                        {
                                            xnewcolumn.SetAttributeValue(attr.Name, "MIN");
                                        }
                                        else
                                        {
                                            xnewcolumn.SetAttributeValue(attr.Name, attr.Value);
                                        }
                                        break;
                                    default:
                                        xnewcolumn.SetAttributeValue(attr.Name, attr.Value);
                                        break;
                                }
                            }
                            if (ximageMappingTemplate != null)
                            {
                                XElement newMappingColumn = new XElement(ximageMappingTemplate);
                                newMappingColumn.SetAttributeValue(XName.Get("Name"), columnName);
                                ximageMapping.Add(newMappingColumn);
                            }
                            #endregion
                        }
                        else
                        {
                            #region Reg Ex Matching
                            // The first regex in the map's enumeration order that matches wins;
                            // the copy keeps the template's attributes but takes the real column
                            // name.
                            foreach (Regex regex in tmpCoulmMap.Keys)
                            {
                                if (regex.IsMatch(columnName))
                                {
                                    xnewcolumn = new XElement(tmpCoulmMap[regex]);
                                    xnewcolumn.SetAttributeValue(XName.Get("name"), columnName);
                                    break;
                                }
                            }
                            //For new columns which do not match with some regular expression
                            if (xnewcolumn == null)
                            {
                                // Fallback column: hidden follows HiddenColumnsByDefault and
                                // hidedlg is the inverse of Dynamic, so with Dynamic false the
                                // column gets hidedlg="true".
                                xnewcolumn = new XElement("Column", new XAttribute("name", columnName), new XAttribute("hidden", HiddenColumnsByDefault.ToString().ToLowerInvariant()), new XAttribute("hidedlg", (!isDynamic).ToString().ToLowerInvariant()));
                            }
                            #endregion
                        }
                    }
                    // Missing searchoptions and align are derived from the data type, whichever
                    // path produced the column; numeric types align right and all others left.
                    if (xnewcolumn.Attribute(XName.Get("searchoptions")) == null)
                    {
                        xnewcolumn.SetAttributeValue(XName.Get("searchoptions"), Common.Utils.GenerateSearchOptions(columnDataType));
                    }
                    if (xnewcolumn.Attribute(XName.Get("align")) == null)
                    {
                        var alignment = Common.Utils.IsNumeric(columnDataType) ? "right" : "left";
                        xnewcolumn.SetAttributeValue(XName.Get("align"), alignment);
                    }

                    xnew.Add(xnewcolumn);//Add element to both ViewState and Xml
                }
            }

            XElement xvsSettings = null;
            // An empty view state is treated as an empty ColumnsSettings so parsing and merging
            // still work.
            if (String.IsNullOrEmpty(viewState)) viewState = "<ColumnsSettings/>";
            XElement xday = XElement.Parse(viewState);

            // When the metadata marks columns with preserveorder, the view state is reordered by
            // MergeColumns before the overlay; otherwise the parsed view state is used directly.
            IDictionary<string, XElement> cols = GetColumnsWithPreserveOrder(xcolumnsSettings);
            if (cols != null && cols.Count > 0)
            {
                xvsSettings = MergeColumns(cols, xday, columnList);
            }
            else
            {
                xvsSettings = xday;
            }

            // With DynamicColumnOrderOverride the view-state columns are all dropped, so column
            // order and per-column attributes come entirely from xnew.
            if (isDynamicColumnOrderOverriden)
            {
                XName xn_col = XName.Get("Column");
                foreach (XElement xcol in xvsSettings.Elements(xn_col).ToArray())
                {
                    xcol.Remove();
                }
            }

            // Settings attributes are copied only where the view state lacks them, so values
            // already saved in the view state are kept.
            foreach (XAttribute attr in xnew.Attributes())
            {
                if (xvsSettings.Attribute(attr.Name) == null)
                    xvsSettings.SetAttributeValue(attr.Name, attr.Value);
            }

            XName xname = XName.Get("name");
            XName xcolumn = XName.Get("Column");

            // View-state columns with no computed counterpart are removed, so the result lists
            // only columns the data still has.
            foreach (var ca in xvsSettings.Elements(xcolumn).ToArray())
            {
                string caName = ca.Attribute(xname).Value;
                XElement cs = xnew.Elements(xcolumn).FirstOrDefault(e => (string)e.Attribute(xname) == caName);
                if (cs == null) ca.Remove();
            }

            // Create map for all items from ColumnSettings
            IDictionary<string, int> colMap = new Dictionary<string, int>();
            int colIdx = 0;
            // colMap records each column's position in xnew. Missing view-state columns are
            // appended at the end, and each view-state column receives the computed attributes it
            // lacks.
            foreach (XElement xNewCol in xnew.Elements(xcolumn))
            {
                string columnName = xNewCol.Attribute(xname).Value;
                colMap[columnName] = colIdx++;

                XElement corresponding_vs_column = xvsSettings.Elements(xcolumn).FirstOrDefault(e => (string)e.Attribute(xname) == columnName);
                if (corresponding_vs_column == null)
                {
                    corresponding_vs_column = new XElement(xcolumn, new XAttribute(xname, columnName));
                    xvsSettings.Add(corresponding_vs_column);
                }
                foreach (XAttribute attr in xNewCol.Attributes())
                {
                    if (corresponding_vs_column.Attribute(attr.Name) == null)
                        corresponding_vs_column.SetAttributeValue(attr.Name, attr.Value);
                }
                // Columns whose names contain these markers are hidden regardless of the view
                // state or the template.
                if (columnName.Contains("Mouseover") ||
                    columnName.Contains("Errorset") ||
                    columnName.Contains("OrangeBit") ||
                    columnName.Contains("JobCount_") ||
                    columnName.Contains("ByteCount_"))
                {
                    corresponding_vs_column.SetAttributeValue("hidden", true);
                }
            }

            // Report checks if column should be multi-selectable by multiselect=true attribute A bit weird but not overembelishing
            int columnOffset = 2;
            // remapColumns starts with 2 fixed leading positions, or 3 when multiselect is "true",
            // then lists each view-state column's xnew index shifted by that offset; for xnew
            // columns A, B, C in view-state order C, A, B this gives [0,1,4,2,3].
            var x_multiselect = xvsSettings.Attribute(XName.Get("multiselect"));
            if (x_multiselect != null && x_multiselect.Value.ToLowerInvariant() == "true")
                columnOffset++;

            List<int> remapColumns = new List<int>();
            for (int i = 0; i < columnOffset; i++)
                remapColumns.Add(i);

            foreach (var xVsColumn in xvsSettings.Elements(xcolumn))
            {
                string columnName = xVsColumn.Attribute(xname).Value;
                // Each remaining view-state column either matched an xnew column during pruning or
                // was added from one, so the lookup finds the name.
                remapColumns.Add(colMap[columnName] + columnOffset);
            }

            xvsSettings.SetAttributeValue(XName.Get("remapColumns"), string.Format("[{0}]", string.Join(",", remapColumns.Select(x => x.ToString()).ToArray())));

            // Add (or replace) <AdditionalSettings><ColumnsSettings/></AdditionalSettings>
            XElement xadd;
            // The original settings element is detached and the merged one is appended under the
            // same AdditionalSettings parent; without settings, a new AdditionalSettings is added
            // under the metadata root.
            if (xcolumnsSettings != null)
            {
                xadd = xcolumnsSettings.Parent;
                xcolumnsSettings.Remove();
            }
            else
            {
                xadd = XElement.Parse("<AdditionalSettings />");
                xmetadata.Add(xadd);
            }

            xadd.Add(xvsSettings);

            string xml = xmetadata.ToString(SaveOptions.None);
            return xml;
        }
    }
}
