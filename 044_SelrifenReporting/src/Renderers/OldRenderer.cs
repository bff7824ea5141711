      /*
       * Holds the column layout and running footer state that a report renderer subclass works
       * from. Initialize reads the saved report and the metadata's ColumnsSettings element, then
       * calls PopulateWidthsAndCaptions to build the column names, widths, captions and visible
       * sets, and to bind one formatter delegate per column by reflection. After that it fills the
       * option dictionaries and one footer descriptor per Column element. RenderRow feeds each
       * row's values into those descriptors and counts rows, and RenderSummaryRow passes FooterOps
       * itself as the last row. Initialize must run before either of them, because FooterOps and
       * GroupByArr are built there.
       */
      using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Collections;
using System.Reflection;
using Common;

namespace Selrifen.Reporting.Renderers{

	[Obsolete("To be retired")]
    internal abstract class OldRenderer : IRenderer, IDisposable
    {
        
	public abstract void RenderCriteriaExport(string dateString, Dictionary<string, string> criteria);

    /// <summary>
    /// Incremented once per RenderRow call, so the summary row is counted too.
    /// </summary>
    public int TableRowCount { get; set; }
        
        public string Title { get; private set; }
        
        public string ReportDescription { get; set; }

        public string TimeZone { get; private set; }

        public int TimeZoneID { get; private set; }
		
        /// <summary>
        /// Set from the last argument of Initialize.
        /// </summary>
        public Entities.Reports.AdditionalInfoExportReport additionalInfo { get; set; }
		
        /// <summary>
        /// Holds one width per non-group column in document order, with group-by columns prepended
        /// when PopulateWidthsAndCaptions decides so; NewSection can replace it.
        /// </summary>
        public float[] Widths { get; private set; }
        
        /// <summary>
        /// Stays parallel to Widths: one caption per entry, including any combined or separate
        /// group-by captions placed first.
        /// </summary>
        public string[] Captions { get; private set; }

        /// <summary>
        /// Lists the caption of every kept column in document order, group-by columns included,
        /// with any byte or duration unit suffix.
        /// </summary>
        public string[] CaptionsFull { get; private set; }
        
        /// <summary>
        /// Holds the kept column names in document order, group-by columns included, but never
        /// grouplevel.
        /// </summary>
        public string[] ColumnsNames { get; private set;}
        
        /// <summary>
        /// Keyed by column name, and filled only when a nested Formatters class is found on the
        /// runtime type or its direct base type.
        /// </summary>
        public Dictionary<string, Delegate> CellFormatters { get; private set; }
        
        public Stream Output { get; private set; }
        
        public string ByteCalculationType { get; set; }
		
		public string OutputBase64 { get; set; }
		
        /// <summary>
        /// Built from gridGroupBy, or from groupBy when gridGroupBy is missing or empty.
        /// </summary>
        public HashSet<string> GroupBy { get; private set; }


        public string[] GroupByArr { get; private set; }

        /// <summary>
        /// Starts true in the constructor. When a subclass sets it false, group-by columns get
        /// their own leading width and caption entries.
        /// </summary>
        public bool GroupRollup { get; protected set; }

        public HashSet<string> VisibleCols { get; private set; }

        public HashSet<string> ExportHiddenCols { get; private set; }

		/// <summary>
		/// csv only option is the file separator.
		/// </summary>
        public string FileTypeSeparator { get; internal set; }

        public HashSet<string> GroupVisibleCols { get; private set; }
        
        /// <summary>
        /// Every attribute of ColumnsSettings, keyed by its local name.
        /// </summary>
        public Dictionary<string, string> Options { get; private set; }

        /// <summary>
        /// Holds one IColumnDescriptor per Column element, keyed by ColName. Dictionary.Add throws
        /// when two Column elements give the same ColName.
        /// </summary>
        public Dictionary<string, object> FooterOps { get; private set; }

        /// <summary>
        /// Keyed by each Column's name attribute; a later element with the same name replaces the
        /// earlier options.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> ColOptions { get; private set; }

        public bool UseCommonHeader { get; private set; }

        /// <summary>
        /// Set true by readFooterTags as soon as any descriptor has HasRefName. RenderRow then
        /// takes every column, null or not, through the footer path.
        /// </summary>
        public bool HasReferencedColumn { get; set; }
        /// <summary>
        /// Becomes true the first time RenderRow meets a descriptor with a non-empty Op.
        /// </summary>
        public bool HasFooterOps { get; set; }
        
        public bool HasDrillDownMouseOver { get; set; }

        internal OldRenderer()
        {
            GroupRollup = true;
        }
        
        /// <summary>
        /// Accumulates footer operations: for each column with a descriptor in FooterOps, it parses
        /// a value as DateTime or decimal and passes it to ApplyOp. Values that fail to parse are
        /// skipped without error.
        /// </summary>
        public virtual void RenderRow(int paddingLeft, Dictionary<string, object> row, bool isLastRecord)
        {
            foreach (var colName in row.Keys)
            {
                // The grouplevel column is matched case-insensitively and never takes part in
                // footer operations.
                if (!colName.ToLower().Equals("grouplevel"))
                {
                    bool notNull = (row[colName] != null);
                    // The test reads as (non-null and not itself a descriptor) or
                    // HasReferencedColumn. Without referenced columns, this skips the descriptor
                    // values that RenderSummaryRow passes in.
                    if (notNull && typeof(IColumnDescriptor).IsAssignableFrom(row[colName].GetType()) == false || HasReferencedColumn) {
                        object op;
                        if (FooterOps.TryGetValue(colName, out op)) {
                            var refDef = op as IColumnDescriptor;
                            // An empty Op means the column has no footer operation.
                            if (refDef != null && refDef.Op != "") {
                                HasFooterOps = true;
                                // Only the exact type string "datetime" selects date parsing;
                                // every other type is parsed as decimal.
                                bool isDateTime = !string.IsNullOrEmpty(refDef.Type) && refDef.Type == "datetime"; 
                                if (HasReferencedColumn) {
                                    bool foo = false;
                                    // With a RefName, the value is read from the referenced
                                    // column. For example, a descriptor for "Total" with RefName
                                    // "Size" accumulates this row's Size value.
                                    foreach (var rowKey in row.Keys) {
                                        if (refDef.RefName == rowKey) {
                                            if (isDateTime) {
                                                DateTime dt;
                                                if (DateTime.TryParse(row[rowKey]?.ToString(), out dt)) {
                                                    refDef.ApplyOp(dt);
                                                }
                                            } else {
                                                decimal dec;
                                                if (decimal.TryParse(row[rowKey]?.ToString(), out dec)) {
                                                    refDef.ApplyOp(dec);
                                                }
                                            }
                                            foo = true;
                                        }
                                    } 
                                    // The referenced column is absent from this row, so the
                                    // column's own value is used instead.
                                    if (!foo) {
                                        if (isDateTime) {
                                            DateTime dt;
                                            if (DateTime.TryParse(row[colName]?.ToString(), out dt)) {
                                                refDef.ApplyOp(dt);
                                            }
                                        } else {
                                            decimal dec;
                                            if (decimal.TryParse(row[colName]?.ToString(), out dec)) {
                                                refDef.ApplyOp(dec);
                                            }
                                        }
                                    }
                                } else if (notNull) {
                                    if (isDateTime) {
                                        DateTime dt;
                                        if (DateTime.TryParse(row[colName].ToString(), out dt)) {
                                            refDef.ApplyOp(dt);
                                        }
                                    } else {
                                        decimal dec;
                                        if (decimal.TryParse(row[colName]?.ToString(), out dec)) {
                                            refDef.ApplyOp(dec);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
		
			TableRowCount++;
        }

        public void RenderSummaryRow() {
            // The summary row is FooterOps itself, padded one past the group count; with two
            // group-by columns, paddingLeft is 3.
            RenderRow(GroupByArr.Length + 1, FooterOps, true);
        }

        /// <summary>
        /// Maps decimal unit names to binary ones only for the "iec" calculation. "MB" with "iec"
        /// gives "MiB". "MB" with an empty or other type, and "BYTE" in any case, come back
        /// unchanged.
        /// </summary>
        private static string GetByteUnitBasedOnByteCalculation(string byteUnit, string byteUnitCalculationType)
        {
            if (byteUnit == "BYTE" || string.IsNullOrWhiteSpace(byteUnitCalculationType))
            {
                return byteUnit;
            }

            if (byteUnitCalculationType == "iec")
            {
                switch (byteUnit)
                {
                    case "KB":
                        return "KiB";
                    case "MB":
                        return "MiB";
                    case "GB":
                        return "GiB";
                    case "TB":
                        return "TiB";
                    case "PB":
                        return "PiB";
                }
            }

            return byteUnit;
        }

        /// <summary>
        /// Reads each Column element of ColumnsSettings. Hidden columns are dropped unless exported
        /// or grouped. Group-by columns are split from ordinary ones, and the resulting arrays are
        /// stored on the instance.
        /// </summary>
        private void PopulateWidthsAndCaptions(XElement columnsSettings)
        {
            var groupByStr = columnsSettings.GetAttrValue("gridGroupBy") ?? "";
            if (String.IsNullOrEmpty(groupByStr))
            {
                groupByStr = columnsSettings.GetAttrValue("groupBy") ?? "";
            }
            // Empty entries are dropped, so "Site,,Host" gives ["Site","Host"] and an empty string
            // gives an empty array.
            GroupByArr = groupByStr.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            GroupBy = new HashSet<string>(GroupByArr);
            // Creates an empty dictionary whose value type is the anonymous {Caption, Width}
            // shape, so the later Add with that same shape compiles. A group-by name that appears
            // twice among the columns makes that Add throw.
            var groupColCaptionDict = new List<Tuple<string, string, float>>().ToDictionary(tpl => tpl.Item1, tpl => new { Caption = tpl.Item2, Width = tpl.Item3 });

            CellFormatters = new Dictionary<string, Delegate>();
            VisibleCols = new HashSet<string>();
            GroupVisibleCols = new HashSet<string>();
            ExportHiddenCols = new HashSet<string>();

            var widths = new List<float>();
            var captions = new List<string>();
            var captionsFull = new List<string>();
            var columnNames = new List<string>();
            var commonGrouopHeader = columnsSettings.GetAttrValue("commonGroupHeader") ?? "false";
            UseCommonHeader = (commonGrouopHeader).ToLowerInvariant() == "true";
            var commonGroupWidth = 0f;
            // The default "byte" uppercases to "BYTE", which means no unit suffix is added to byte
            // captions.
            var byteUnit = (columnsSettings.GetAttrValue("byteCountUnit") ?? "byte");
            byteUnit = byteUnit.ToUpperInvariant();
            string byteCalculationType = columnsSettings.GetAttrValue("byteCountUnitCalculation") ?? string.Empty;
            var durationUnit = columnsSettings.GetAttrValue("durationUnit") ?? "minutes";

			#region get the report formatter
			// GetType returns the runtime subclass. The lookup falls back only one level, to its
			// direct base type, for both the Formatters class and the Formatter delegate.
			var type = GetType();
			// first, look in this renderer's nested Formatters class
			var formattersType = type.GetNestedType("Formatters", BindingFlags.NonPublic);
			// and formatter's nested delegate
			var delegateType = type.GetNestedType("Formatter", BindingFlags.NonPublic);

			// didn't find a nested Formatters class; maybe the base class has one?
			if (formattersType == null)
			{
				formattersType = type.BaseType.GetNestedType("Formatters", BindingFlags.NonPublic);
			}

			// didn't find a nested Formatter delegate; maybe the base class has one?
			if (delegateType == null)
			{
				delegateType = type.BaseType.GetNestedType("Formatter", BindingFlags.NonPublic);
			}
			#endregion

            foreach (var col in columnsSettings.XPathSelectElements("Column"))
            {
                var exportHiddenCol = (col.GetAttrValue("exportHiddenColumn") ?? "false");
                var hidden = (col.GetAttrValue("hidden") ?? "false");
                if (exportHiddenCol.ToLowerInvariant() == "true")
                {
                    // A column marked exportHiddenColumn is recorded here whether or not it is
                    // hidden.
                    ExportHiddenCols.Add(col.GetAttrValue("name"));
                }

                // A group-by column is kept even when hidden, as its values head the groups.
                if ((hidden.ToLowerInvariant() == "true") && (exportHiddenCol.ToLowerInvariant() == "false") && !GroupBy.Contains(col.GetAttrValue("name")))
                {
                    continue;
                }

                float w;
                // A missing or unparseable width falls back to 130.
                if (!float.TryParse(col.GetAttrValue("width") ?? "130", out w)) w = 130;
                var name = col.GetAttrValue("name");
                // grouplevel is skipped before it is added to any list, so it never gets a width,
                // caption or formatter.
                if ( name.ToLower() == "grouplevel" )
                    continue;
                columnNames.Add(name);
                VisibleCols.Add(name);
                var formatterName = col.GetAttrValue("formatter") ?? "Selrifen.Formatters.Default";
                // Formatter names outside the Selrifen.Formatters namespace are replaced by
                // Default; an unknown method name inside it also falls back to Default.
                if (!formatterName.StartsWith("Selrifen.Formatters.")) formatterName = "Selrifen.Formatters.Default";
                // Strips the namespace prefix to get the method name;
                // "Selrifen.Formatters.ByteCount" becomes "ByteCount".
                var formatter = formatterName.Replace("Selrifen.Formatters.", "");
                if (formattersType != null)
                {
                    // GetMethod with only a name searches public methods and throws
                    // AmbiguousMatchException on overloads.
                    var methodInfo = formattersType.GetMethod(formatter);
                    if (methodInfo == null)
                    {
                        methodInfo = formattersType.GetMethod("Default");
                    }
                    // CreateDelegate needs the Formatter delegate type found above and a static
                    // method whose signature matches it.
                    CellFormatters[name] = Delegate.CreateDelegate(delegateType, methodInfo);
                }
                var colCaption = (col.GetAttrValue("label") ?? name);
                // Compares against the raw attribute rather than the normalized name, so only
                // these exact strings get a unit suffix. With byteCountUnit "mb" and "iec",
                // caption "Size" becomes "Size(MiB)".
                if (
                    col.GetAttrValue("formatter") == "Selrifen.Formatters.ByteCount" ||
                    col.GetAttrValue("formatter") == "Selrifen.Formatters.ByteCountNullBlank" ||
                    col.GetAttrValue("formatter") == "Selrifen.Formatters.ByteCountUnlimited" ||
                    col.GetAttrValue("formatter") == "Selrifen.Formatters.ByteCountUnavailable" ||
                    col.GetAttrValue("formatter") == "Selrifen.Formatters.MegaByteCount")
                {
                    if (byteUnit != "BYTE") colCaption += $"({GetByteUnitBasedOnByteCalculation(byteUnit, byteCalculationType)})";
                }
                if (col.GetAttrValue("formatter") == "Selrifen.Formatters.DurationNumber")
                {
                    // Unlike the byte suffix, this one has a leading space: "Time (minutes)".
                    colCaption += $" ({durationUnit})";
                }
                captionsFull.Add(colCaption);

                // Group-by columns stay out of widths and captions here. Their caption and width
                // are kept aside, and the widest group width is tracked for a shared header.
                if (GroupBy.Contains(name))
                {
                    GroupVisibleCols.Add(name);
                    groupColCaptionDict.Add(name, new { Caption = colCaption, Width = w });
                    if (w > commonGroupWidth)
                    {
                        commonGroupWidth = w;
                    }
                }
                else
                {
                    widths.Add(w);
                    captions.Add(colCaption);
					// A non-group column with a groupOp attribute also counts as visible in group
					// rows.
					if (! String.IsNullOrEmpty( col.GetAttrValue( "groupOp")))
						GroupVisibleCols.Add( name);
                }

            }
            if (GroupByArr.Length > 0)
            {
                // With rollup on and no common header, group-by columns get no leading width or
                // caption entry at all.
                if (UseCommonHeader || !GroupRollup)
                {
                    // Throws KeyNotFoundException if a group-by name has no column.
                    var groupCaptions = GroupByArr.Select(col => groupColCaptionDict[col]).ToList();
                    if (UseCommonHeader)
                    {
                        widths.Insert(0, commonGroupWidth);
                        // Joins group captions in GroupByArr order; "Site" and "Host" give
                        // "/Site/Host", and Substring(1) trims it to "Site/Host", shown at the
                        // widest group width.
                        var combinedHeader = groupCaptions.Aggregate(new StringBuilder(""), (sb, cc) => sb.Append("/").Append(cc.Caption)).ToString();
                        captions.Insert(0, combinedHeader.Substring(1));
                    }
                    else
                    {
                        // Separate group columns are placed first in GroupByArr order, not in
                        // document order.
                        widths = groupCaptions.Select(cc => cc.Width).Concat(widths).ToList();
                        captions = groupCaptions.Select(cc => cc.Caption).Concat(captions).ToList();
                    }
                }
            }
            Widths = widths.ToArray();
            Captions = captions.ToArray();
            CaptionsFull = captionsFull.ToArray();
            ColumnsNames = columnNames.ToArray();
        }

        /// <summary>
        /// The title comes from the saved report name, or else from the Title attribute of the
        /// first ReportTitle element. The description is used only when includeReportDescription is
        /// set and the text is non-empty.
        /// </summary>
        public virtual void Initialize(Stream output, Entities.Reports.SavedReport savedReport, XElement metadata, Entities.Reports.AdditionalInfoExportReport _additionalInfo)
        {			
	        this.additionalInfo = _additionalInfo;
            this.Output = output;
            var title = !String.IsNullOrEmpty(savedReport.savedreport_name)
                ? savedReport.savedreport_name
                : metadata.XPathSelectElement("//ReportTitle").Attribute("Title").Value;
            Title = title;
            ReportDescription = (savedReport.includeReportDescription && ( ! String.IsNullOrEmpty( savedReport.savedreport_description)))
                ? savedReport.savedreport_description
                : String.Empty;

			this.TimeZone = _additionalInfo.timeZoneName;
			this.TimeZoneID = _additionalInfo.timeZoneID;

            var columnsSettings = metadata.XPathSelectElement("//AdditionalSettings/ColumnsSettings");
			ByteCalculationType = string.IsNullOrEmpty(columnsSettings.GetAttrValue("byteCountUnitCalculation"))
				? string.Empty
				:columnsSettings.GetAttrValue("byteCountUnitCalculation");

			// Runs before Options and FooterOps are built; the column layout does not depend on
			// them.
			PopulateWidthsAndCaptions(columnsSettings);
           
            Options = new Dictionary<string, string>();
            foreach (var option in columnsSettings.Attributes())
            {
                Options[option.Name.LocalName] = option.Value;
            }

            ColOptions = new Dictionary<string, Dictionary<string, string>>();
            FooterOps = new Dictionary<string, object>();
            // Walks every Column element, including hidden ones and grouplevel, so FooterOps and
            // ColOptions cover columns that have no width or caption.
            foreach (var col in columnsSettings.XPathSelectElements("Column"))
            {
                readFooterTags(col);
                var options = new Dictionary<string, string>();
                ColOptions[col.GetAttrValue("name")] = options;

                foreach (var option in col.Attributes())
                {
                    options[option.Name.LocalName] = option.Value;
                }
            }
        }

        /// <summary>
        /// Wraps a Column element in a ColumnDescriptor and registers it under its ColName.
        /// </summary>
        private void readFooterTags(XElement col)
        {
            IColumnDescriptor refDef = new ColumnDescriptor(col);
            FooterOps.Add(refDef.ColName, refDef);
            if (refDef.HasRefName) {
                HasReferencedColumn = true;
            }
        }

        /// <summary>
        /// A null widths or captions argument keeps the current array, while the title is always
        /// replaced.
        /// </summary>
        public virtual void NewSection(string title, IEnumerable<float> widths, IEnumerable<string> captions)
        {
            if(widths != null)
                Widths = widths.ToArray();
            
            if (captions != null)
                Captions = captions.ToArray();

            Title = title;
        }

        /// <summary>
        /// No-op hooks for subclasses to override.
        /// </summary>
        public virtual void Dispose() { }

        public virtual void CleanUp() { }
    }
}
