/*
 * Builds the column configuration for a report grid by combining three inputs: the report's shared
 * metadata XML, the data columns actually returned, and a saved view state XML.
 * PopulateDynamicColumns turns the templates in ColumnsSettings (a date-pattern column and
 * '@'-prefixed regex columns) into concrete columns, then overlays them onto the view state, where
 * saved attributes take precedence over generated ones. When columns are marked preserveorder,
 * MergeColumns first reorders the view state, and FixFilter trims its saved filter rules to the
 * existing data columns. The result replaces ColumnsSettings in the metadata and carries a
 * remapColumns list that maps view-state order back to generated order.
 */
using Common;
using Common.Constants;
using Entities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Selrifen.Reporting.ReportExporting
{
    public class ReportUtil
    {
        /// <summary>
        /// Reads the first value of the PessimisticRollup criterion as a bool. A missing key, a
        /// null or empty value list, or text that bool.TryParse rejects all give false; accepted
        /// text is "true" or "false" in any case. The result forces the groupop of date columns to
        /// MIN.
        /// </summary>
        private static bool IsPessimisticRollupEnabled(Dictionary<string, QueryCriteriaItem> criteria)
        {
            bool isPessimisticRollupEnable = false;
            var keyName = "PessimisticRollup";
            if (criteria != null && criteria.ContainsKey(keyName) &&
                        criteria[keyName].Values != null && criteria[keyName].Values.Count > 0)
            {
                if (!Boolean.TryParse(criteria[keyName].Values[0].ToString(), out isPessimisticRollupEnable))
                {
                    isPessimisticRollupEnable = false;
                }
            }
            return isPessimisticRollupEnable;
        }

        /// <summary>
        /// Collects the Column elements whose preserveorder attribute parses as true, keyed by
        /// their name attribute in document order. Blank names are skipped, and for a repeated name
        /// only the first element is kept. The result sets the column order that MergeColumns
        /// imposes.
        /// </summary>
        private static IDictionary<string, XElement> GetColumnsWithPreserveOrder(XElement columnsSettings)
        {
            IDictionary<string, XElement> filters = new Dictionary<string, XElement>();
            if (columnsSettings != null)
            {
                // The leading // starts the search at the root of the tree that contains
                // columnsSettings, not below it. The caller must therefore run this while
                // ColumnsSettings is still attached to the metadata.
                XElement[] targetNodes = columnsSettings.XPathSelectElements("//AdditionalSettings/ColumnsSettings/Column[@preserveorder]").ToArray();
                if (targetNodes != null)
                {
                    foreach (XElement el in targetNodes)
                    {
                        XAttribute name = el.Attribute("name"),
                            preserveOrder = el.Attribute("preserveorder");

                        if (name != null && preserveOrder != null)
                        {
                            bool valueResult = false;
                            if (!bool.TryParse(preserveOrder.Value, out valueResult))
                            {
                                valueResult = false;
                            }
                            if (valueResult)
                            {
                                string columnName = name.Value;
                                if (!string.IsNullOrWhiteSpace(columnName) && !filters.ContainsKey(columnName))
                                {
                                    filters.Add(columnName, el);
                                }
                            }
                        }
                    }
                }
            }
            return filters;
        }
        /// <summary>
        /// Splits the last rule piece at its first ']'. The text from the bracket on is returned as
        /// the closing suffix, and the ref argument is cut to what comes before it. Example:
        /// B","op":"eq"}]}&lt;/Filters&gt; gives the suffix ]}&lt;/Filters&gt; and leaves
        /// B","op":"eq"}. Blank input or no ']' gives an empty suffix and leaves the argument
        /// unchanged.
        /// </summary>
        private static string FindSuffix(ref string lastFieldInFilter)
        {
            if (string.IsNullOrWhiteSpace(lastFieldInFilter))
            {
                return string.Empty;
            }
            string suffix = string.Empty;
            int indexOfClosingBracket = lastFieldInFilter.IndexOf(']');
            if (indexOfClosingBracket > -1)
            {
                suffix = lastFieldInFilter.Substring(indexOfClosingBracket);
                lastFieldInFilter = lastFieldInFilter.Substring(0, indexOfClosingBracket);
            }
            return suffix;
        }
        /// <summary>
        /// Rebuilds a serialized Filters element, keeping only the rules whose field is in
        /// columnNames. The text is split on the {"field":" marker: piece 0 is the prefix before
        /// the first rule, and each later piece starts with a field name. Returns the input
        /// unchanged when it holds no rule, and an empty string when no rule survives.
        /// </summary>
        private static string FixFilterString(string data, HashSet<string> columnNames)
        {
            if (string.IsNullOrWhiteSpace(data)) { return data; }
            string separator = "{\"field\":\"";
            string[] items = data.Split(new string[] { separator }, System.StringSplitOptions.None);
            if (items == null || items.Length < 2) { return data; }

            // Example with columnNames {B}:
            // <Filters>{"rules":[{"field":"A","op":"eq"},{"field":"B","op":"ne"}]}</Filters> gives
            // the prefix <Filters>{"rules":[ and the pieces A","op":"eq"}, and
            // B","op":"ne"}]}</Filters>. Only B is kept, so the result is
            // <Filters>{"rules":[{"field":"B","op":"ne"}]}</Filters>.
            string prefix = items[0];
            // Passed by ref so the last array entry itself loses its suffix before the loop reads
            // it.
            string suffix = FindSuffix(ref items[items.Length - 1]);

            List<string> columnFilters = new List<string>();
            for (int i = 1; i < items.Length; i++)
            {
                string columnName = null;
                // The field name runs up to the first "," pair in the piece. A piece without one
                // gets no name and is dropped.
                int closingQuoteIndex = items[i].IndexOf("\",");
                if (closingQuoteIndex > -1)
                {
                    columnName = items[i].Substring(0, closingQuoteIndex);
                }

                if (!string.IsNullOrWhiteSpace(columnName) && columnNames.Contains(columnName))
                {
                    // Cuts the rule after its last }, keeping the brace but not the comma that
                    // separated it from the next rule. After FindSuffix, the last piece has no
                    // such comma and is kept whole.
                    closingQuoteIndex = items[i].LastIndexOf("},");
                    string condition = null;
                    if (closingQuoteIndex > -1)
                    {
                        condition = items[i].Substring(0, closingQuoteIndex + 1);
                    }
                    else
                    {
                        condition = items[i];
                    }

                    // Split removed the marker, so it is put back to make each kept rule complete
                    // again.
                    columnFilters.Add(string.Format("{0}{1}", separator, condition));
                }
            }
            string result = string.Empty;
            // Kept rules are joined with commas between the original prefix and suffix. When none
            // remain, the empty result tells FixFilter to drop the element.
            if (columnFilters.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(prefix);
                for (int i = 0; i < columnFilters.Count; i++)
                {
                    if (i != 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append(columnFilters[i]);
                }
                sb.Append(suffix);
                result = sb.ToString();
            }
            return result;
        }
        /// <summary>
        /// Rewrites each saved Filters element in place so its rules refer only to columns in
        /// columnList, and removes elements left with no rules. With no columns at all, every
        /// filter is dropped. The list is walked backwards so that RemoveAt does not shift entries
        /// not yet visited.
        /// </summary>
        private static void FixFilter(List<XElement> filterList, ColumnInfo[] columnList)
        {
            if (filterList == null || filterList.Count == 0) { return; }
            if (columnList == null || columnList.Length == 0)
            {
                filterList.Clear();
                return;
            }
            HashSet<string> columnNames = new HashSet<string>(columnList.Select(x => x.Name));
            for (int i = filterList.Count - 1; i >= 0; i--)
            {
                string newFilter = FixFilterString(filterList[i].ToString(), columnNames);
                if (string.IsNullOrWhiteSpace(newFilter))
                {
                    filterList.RemoveAt(i);
                }
                else
                {
                    filterList[i] = XElement.Parse(newFilter);
                }
            }
        }
        /// <summary>
        /// Rebuilds the view state in a fixed order. First come the preserveorder columns in the
        /// map's enumeration order, each taken from the view state when saved there and from the
        /// metadata otherwise. Then come the other saved columns in saved order, then the trimmed
        /// Filters elements, then any other children. The view state's root attributes are copied
        /// onto the new ColumnsSettings node. columnMap is extended with the appended column names,
        /// so the caller's dictionary changes.
        /// </summary>
        private static XElement MergeColumns(IDictionary<string, XElement> columnMap, XElement viewStateColumns, ColumnInfo[] columnList)
        {
            if (columnMap == null || columnMap.Count == 0)
            {
                return viewStateColumns;
            }

            IDictionary<string, XElement> viewStateColumnMap = new Dictionary<string, XElement>();
            XName attributeName = XName.Get("name");
            XName columnName = XName.Get("Column"),
                filterName = XName.Get("Filters");
            List<XElement> filters = new List<XElement>(),
                otherElements = new List<XElement>();
            // Sorts the view state children into three groups: columns (first element per name
            // wins), Filters elements, and everything else. This lets each group be added back in
            // a fixed order.
            foreach (XElement child in viewStateColumns.Elements().ToArray())
            {
                if (child.Name == columnName)
                {
                    string columnID = child.Attribute(attributeName).Value;
                    if (!string.IsNullOrWhiteSpace(columnID) && !viewStateColumnMap.ContainsKey(columnID))
                    {
                        viewStateColumnMap.Add(columnID, child);
                    }
                }
                else if (child.Name == filterName)
                {
                    filters.Add(child);
                }
                else
                {
                    otherElements.Add(child);
                }
            }
            XElement columnsSettingsNode = XElement.Parse("<ColumnsSettings/>");
            foreach (XAttribute attribute in viewStateColumns.Attributes())
            {
                columnsSettingsNode.SetAttributeValue(attribute.Name, attribute.Value);
            }
            // LINQ to XML clones elements that already have a parent when they are added. The new
            // node therefore receives copies, and the source view state and metadata elements stay
            // where they are.
            foreach (string key in columnMap.Keys)
            {
                if (viewStateColumnMap.ContainsKey(key))
                {
                    columnsSettingsNode.Add(viewStateColumnMap[key]);
                }
                else
                {
                    columnsSettingsNode.Add(columnMap[key]);
                }
            }
            // Columns outside the preserve-order set follow in saved order. Recording each name in
            // columnMap also stops a repeated name from being added twice.
            foreach (XElement child in viewStateColumns.Elements(columnName).ToArray())
            {
                string id = child.Attribute(attributeName).Value;
                if (!string.IsNullOrWhiteSpace(id) && !columnMap.ContainsKey(id))
                {
                    columnMap.Add(id, child);
                    columnsSettingsNode.Add(child);
                }
            }
            // Filters are trimmed against the data columns and then appended after all columns.
            FixFilter(filters, columnList);
            foreach (XElement filter in filters)
            {
                columnsSettingsNode.Add(filter);
            }
            foreach (XElement element in otherElements)
            {
                columnsSettingsNode.Add(element);
            }
            return columnsSettingsNode;
        }

        /// <summary>
        /// Returns the metadata XML with a ColumnsSettings built for the given data columns and
        /// view state. isCsvOrTxtExport and DateFormat only affect the labels of date-template
        /// columns in group-by reports. sharedMetadataXml must be valid XML; a null or empty
        /// viewState is treated as an empty ColumnsSettings.
        /// </summary>
        public static string PopulateDynamicColumns(string sharedMetadataXml,
                    string viewState,
                    string groupBy,
                    ColumnInfo[] columnList,
                    Dictionary<string, QueryCriteriaItem> reportCriteria,
                    bool isCsvOrTxtExport = false,
                    string DateFormat = "MM/dd")

        {
            XElement sharedMetadataXmlNode = XElement.Parse(sharedMetadataXml);
            XElement columnSettings = sharedMetadataXmlNode.XPathSelectElement("//AdditionalSettings/ColumnsSettings");
            // special kind of column for status report in the date pivot tables
            XElement dynamicDateColumnTemplate = null;
            if (columnSettings != null)
            {
                // The template's name attribute is both the match key and the parse format. For
                // example, a data column named 20240115 parses against yyyyMMdd to 15 January 2024
                // and is built from this template. Removing the template keeps it out of the
                // output and out of the lookup by name.
                dynamicDateColumnTemplate = columnSettings.XPathSelectElement("//AdditionalSettings/ColumnsSettings/Column[@name='yyyyMMdd']");
            }
            if (dynamicDateColumnTemplate != null)
            {
                dynamicDateColumnTemplate.Remove();
            }
            // special kind of columns who must be set as hidden by default and any non-existing column for non-date pivot tables
            XElement[] pivotNoDataColumnTemplateSet;
            if (columnSettings != null)
            {
                // Columns whose name starts with '@' are regex templates: the rest of the name is
                // the pattern, and a data column matching it copies that template. They are
                // removed so the templates themselves do not appear in the output.
                pivotNoDataColumnTemplateSet = columnSettings.XPathSelectElements("//AdditionalSettings/ColumnsSettings/Column[substring(@name, 1, 1)='@']").ToArray();
            }
            else
            {
                pivotNoDataColumnTemplateSet = new XElement[] { };
            }
            Dictionary<Regex, XElement> pivotRegFormatToTemplateColumn = new Dictionary<Regex, XElement>();
            foreach (XElement col in pivotNoDataColumnTemplateSet)
            {
                col.Remove();
                // Matching is case-insensitive and not anchored unless the pattern anchors itself.
                // So @Job matches any column name containing job, such as JobCount_1 or MyJobs.
                Regex regex = new Regex(col.Attribute(XName.Get("name")).Value.Substring(1), RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                pivotRegFormatToTemplateColumn[regex] = col;
            }
            // getting the template for dynamic columns images report columns
            XElement imagesSettings = sharedMetadataXmlNode.XPathSelectElement("//AdditionalSettings/ImageMapping");
            XElement dynamicDateImgTemplate = null;
            if (imagesSettings != null)
            {
                // Image mapping template for the same date columns. Each date column gets a copy
                // of it with Name set to the column name.
                dynamicDateImgTemplate = imagesSettings.XPathSelectElement("MappingColumn[@Name='yyyyMMdd']");
            }
            if (dynamicDateImgTemplate != null)
            {
                dynamicDateImgTemplate.Remove();
            }
            XElement columnsSettingsNode = new XElement(XName.Get("ColumnsSettings"));
            bool isDynamic = false,
                 isDynamicColumnOrderOverride = false;
            if (columnSettings != null)
            {
                // Root attributes are copied to the generated node, and two of them are read as
                // flags. Dynamic decides whether columns with no configuration or template are
                // shown. DynamicColumnOrderOverride discards the saved column order. Values that
                // do not parse as bool count as false.
                foreach (XAttribute attr in columnSettings.Attributes())
                {
                    if (attr.Name == "Dynamic" && !bool.TryParse(attr.Value, out isDynamic))
                    {
                        isDynamic = false;
                    }
                    if (attr.Name == "DynamicColumnOrderOverride" && !bool.TryParse(attr.Value, out isDynamicColumnOrderOverride))
                    {
                        isDynamicColumnOrderOverride = false;
                    }
                    columnsSettingsNode.SetAttributeValue(attr.Name, attr.Value);
                }
            }

            if (!string.IsNullOrEmpty(groupBy))
            {
                columnsSettingsNode.SetAttributeValue("groupBy", groupBy);
            }
            // The report GUID comes from the DefaultValue of the ReportGuid criterion. The ?.
            // chain gives null when either is absent.
            string reportIdStr = sharedMetadataXmlNode.XPathSelectElement("//Criteria[@ControlPropertyName='ReportGuid']")?.Attribute("DefaultValue")?.Value;
            // Group-by reports are sorted ascending on the group-by column.
            if (ReportGuids.GroupByReports.Contains(reportIdStr))
            {
                columnsSettingsNode.SetAttributeValue("sortname", groupBy);
                // The sort order needs to be ascending for group by reports
                columnsSettingsNode.SetAttributeValue("sortorder", "asc");
            }

            bool isPessimisticRollupEnabled = IsPessimisticRollupEnabled(reportCriteria); ;

            if (columnList != null)
            {
                foreach (ColumnInfo column in columnList)
                {
                    string dataType = column.DataType;
                    string columnIndex = column.Name;
                    XElement createdColumn = null;
                    if (columnSettings != null)
                    {
                        // Looks up the configured column whose name matches the data column name.
                        createdColumn = columnSettings.Elements("Column").FirstOrDefault(e => (string)e.Attribute("name") == columnIndex);
                    }

                    // With no configured column of that name, the date template is tried first,
                    // then the regex templates, then a plain fallback column.
                    if (createdColumn == null)
                    {
                        DateTime createdDate;
                        // TryParseExact with the invariant culture needs the whole name to fit the
                        // format exactly. So 2024011 or 2024-01-15 fall through to the regex
                        // templates.
                        if (dynamicDateColumnTemplate != null && DateTime.TryParseExact(columnIndex, dynamicDateColumnTemplate.Attribute(XName.Get("name")).Value, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None, out createdDate))
                        {
                            string userDateFormat = DateFormat;
                            createdColumn = XElement.Parse("<Column/>");
                            foreach (XAttribute attr in dynamicDateColumnTemplate.Attributes())
                            {
                                // handle date based columns in repo specific manner
                                string attributeValue;
                                switch (attr.Name.LocalName.ToLowerInvariant())
                                {
                                    case "name":
                                    case "index":
                                        // Formatted with the template's own value. For a name of
                                        // yyyyMMdd this reproduces the column name, such as
                                        // 20240115.
                                        attributeValue = createdDate.ToString(attr.Value);
                                        break;
                                    case "label":
                                        // Outside group-by reports, labels use the template's
                                        // format. In group-by reports, CSV/TXT exports get
                                        // yyyy/MM/dd (2024/01/15), and other exports get
                                        // DateFormat, falling back to the template value when
                                        // DateFormat is empty. With the default MM/dd the label is
                                        // 01/15. In these formats '/' is the current culture's
                                        // date separator.
                                        if (!ReportGuids.GroupByReports.Contains(reportIdStr))
                                        {
                                            attributeValue = createdDate.ToString(attr.Value);
                                        }
                                        else
                                        {
                                            if (isCsvOrTxtExport)
                                            {
                                                // User format is converted to cover utilization by day report csv export in grid side.
                                                string format = "yyyy/MM/dd";
                                                // Set the format for date column in groupBy
                                                attributeValue = createdDate.ToString(format);
                                            }
                                            else
                                            {
                                                attributeValue = createdDate.ToString(!string.IsNullOrEmpty(userDateFormat) ? userDateFormat : attr.Value);
                                            }
                                        }
                                        break;
                                    case "groupop":
                                        // With pessimistic rollup on, every date column's groupop
                                        // becomes MIN, whatever the template says.
                                        if (!isPessimisticRollupEnabled)
                                        {
                                            attributeValue = attr.Value;
                                        }
                                        else
                                        {
                                            attributeValue = "MIN";
                                        }
                                        break;
                                    default:
                                        attributeValue = attr.Value;
                                        break;
                                }
                                createdColumn.SetAttributeValue(attr.Name, attributeValue);
                            }
                            // The copy is added to the ImageMapping element inside the metadata
                            // tree, so it is part of the returned XML.
                            if (dynamicDateImgTemplate != null)
                            {
                                XElement newCol = new XElement(dynamicDateImgTemplate);
                                newCol.SetAttributeValue(XName.Get("Name"), columnIndex);
                                imagesSettings.Add(newCol);
                            }
                        }
                        else
                        {
                            // The first pattern found to match while enumerating the dictionary
                            // wins. The template is copied and renamed to the data column.
                            foreach (Regex colRegex in pivotRegFormatToTemplateColumn.Keys)
                            {
                                if (colRegex.IsMatch(columnIndex))
                                {
                                    createdColumn = new XElement(pivotRegFormatToTemplateColumn[colRegex]);
                                    createdColumn.SetAttributeValue(XName.Get("name"), columnIndex);
                                    break;
                                }
                            }
                            if (createdColumn == null)
                            {
                                // Fallback column: hidden and hidedlg are the negation of Dynamic.
                                // Dynamic=true gives false for both; otherwise both are true.
                                createdColumn = new XElement("Column", new XAttribute("name", columnIndex), new XAttribute("hidden", (!isDynamic).ToString().ToLowerInvariant()), new XAttribute("hidedlg", (!isDynamic).ToString().ToLowerInvariant()));
                            }
                        }
                    }

                    // Defaults are added only when absent. Search options come from
                    // Utils.GenerateSearchOptions for the data type, and types that
                    // Utils.IsNumeric accepts are aligned right.
                    if (createdColumn.Attribute(XName.Get("searchoptions")) == null)
                    {
                        createdColumn.SetAttributeValue(XName.Get("searchoptions"), Utils.GenerateSearchOptions(dataType));
                    }
                    if (createdColumn.Attribute(XName.Get("align")) == null)
                    {
                        createdColumn.SetAttributeValue(XName.Get("align"), Utils.IsNumeric(dataType) ? "right" : "left");
                    }
                    // The order of columnsSettingsNode follows columnList, and that order defines
                    // the indexes used in remapColumns.
                    columnsSettingsNode.Add(createdColumn);
                }
            }
            XElement viewStateColumns = null;
            if (string.IsNullOrEmpty(viewState))
            {
                viewState = "<ColumnsSettings/>";
            }
            XElement viewStateNode = XElement.Parse(viewState);
            IDictionary<string, XElement> columnMap = GetColumnsWithPreserveOrder(columnSettings);
            // When any column is marked preserveorder, the view state is rebuilt in that order;
            // otherwise it is used as parsed.
            if (columnMap != null && columnMap.Count > 0)
            {
                viewStateColumns = MergeColumns(columnMap, viewStateNode, columnList);
            }
            else
            {
                viewStateColumns = viewStateNode;
            }

            // With the override on, all saved columns are dropped so the loop below re-adds them
            // in data column order. Saved filters and root attributes stay.
            if (isDynamicColumnOrderOverride == true)
            {
                XName columnName = XName.Get("Column");
                foreach (XElement child in viewStateColumns.Elements(columnName).ToArray())
                {
                    child.Remove();
                }
            }
            // Generated root attributes only fill gaps, so values saved in the view state take
            // precedence.
            foreach (XAttribute attribute in columnsSettingsNode.Attributes())
            {
                if (viewStateColumns.Attribute(attribute.Name) == null)
                {
                    viewStateColumns.SetAttributeValue(attribute.Name, attribute.Value);
                }
            }

            XName attributeName = XName.Get("name");
            XName columnElementName = XName.Get("Column");
            // Saved columns that no longer exist among the data columns are removed. This ensures
            // every remaining view-state column has an entry in varColumnIDToIndex below.
            foreach (XElement child in viewStateColumns.Elements(columnElementName).ToArray())
            {
                string id = child.Attribute(attributeName).Value;
                XElement existingElement = columnsSettingsNode.Elements("Column").FirstOrDefault(e => (string)e.Attribute("name") == id);
                if (existingElement == null)
                {
                    child.Remove();
                }
            }
            Dictionary<string, int> varColumnIDToIndex = new Dictionary<string, int>();
            int varColumnID = 0;
            // Each generated column gets its position in generation order. A saved column of that
            // name is reused where it stands; a missing one is appended at the end. Attributes the
            // saved column lacks are taken from the generated column.
            foreach (XElement child in columnsSettingsNode.Elements(columnElementName))
            {
                string id = child.Attribute(attributeName).Value;
                varColumnIDToIndex[id] = varColumnID;
                varColumnID++;

                XElement childNode = viewStateColumns.Elements("Column").FirstOrDefault(e => (string)e.Attribute("name") == id);
                if (childNode == null)
                {
                    childNode = new XElement("Column", new XAttribute("name", id));
                    viewStateColumns.Add(childNode);
                }

                foreach (XAttribute attribute in child.Attributes())
                {
                    if (childNode.Attribute(attribute.Name) == null)
                    {
                        childNode.SetAttributeValue(attribute.Name, attribute.Value);
                    }
                }

                // dimmed columns needs to be hidden by default
                if (id.Contains("Mouseover") || id.Contains("Errorset") || id.Contains("OrangeBit") || id.Contains("JobCount_") || id.Contains("ByteCount_"))
                {
                    // Set after the attribute merge, so these columns are hidden even when the
                    // view state had them visible.
                    childNode.SetAttributeValue("hidden", true);
                }
            }
            // The first two grid positions, or three when multiselect is true, are fixed and map
            // to themselves. Column indexes are shifted past them.
            int rowIdCount = 2;
            XAttribute multiSelectInfo = viewStateColumns.Attribute(XName.Get("multiselect"));
            if (multiSelectInfo != null && multiSelectInfo.Value.ToLowerInvariant() == "true")
            {
                rowIdCount++;
            }

            List<int> finalIndex = new List<int>();
            for (int z = 0; z < rowIdCount; z++)
            {
                finalIndex.Add(z);
            }

            // remapColumns lists, in view-state order, each column's generated index plus that
            // offset. Example: generated A, B, C and view state C, A, B without multiselect give
            // [0,1,4,2,3].
            foreach (XElement child in viewStateColumns.Elements(columnElementName))
            {
                string id = child.Attribute(attributeName).Value;
                finalIndex.Add(varColumnIDToIndex[id] + rowIdCount);
            }

            viewStateColumns.SetAttributeValue(XName.Get("remapColumns"), $"[{string.Join(",", finalIndex.Select((x) => { return x.ToString(); }).ToArray())}]");

            // The finished view-state node replaces ColumnsSettings under its parent. When the
            // metadata had none, a new AdditionalSettings element is appended to the root to hold
            // it.
            XElement parentElement = null;
            if (columnSettings != null)
            {
                parentElement = columnSettings.Parent;
                columnSettings.Remove();
            }
            else
            {
                parentElement = XElement.Parse("<AdditionalSettings />");
                sharedMetadataXmlNode.Add(parentElement);
            }
            parentElement.Add(viewStateColumns);
            return sharedMetadataXmlNode.ToString(SaveOptions.None);
        }
    }
}
