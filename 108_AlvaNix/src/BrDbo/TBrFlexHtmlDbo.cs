/*
 * Renders flex report data as one HTML page into a string list. ExportToStrings drives the whole
 * sequence in a fixed order: header, style block, an optional sorting script, title and date
 * range, the data table, then the criteria, logo and footer blocks. Every emitted line goes
 * through WriteLines, and the table helpers each append their own rows in turn: column group,
 * caption row, message rows, data rows and totals row. The only shared state is the file-export
 * flag, which ExportToStrings sets first and which later decides the title and IsSharedReport. The
 * embedded script sorts the rendered rows in the browser, using the sort keys and extype markers
 * the row writers place on each cell.
 */
namespace AlvaNix.BrDbo
{
    using System;
    using System.Collections.Generic;
    using System.Data.Linq.Mapping;

    using AlvaNix.BrData;
    using AlvaNix.BrGlobals;

    using AlvaNix.Common;

    /// <summary>
    /// Implements IFlexExport through ExportToStrings. It relies on the inherited header, criteria,
    /// logo and footer writers and on the inherited report name for the page around its own table.
    /// </summary>
    public class TBrFlexHtmlDbo : TBrHtmlDbo, IFlexExport
    {
        /// <summary>
        /// Writes its page through its own methods; it is never updated as a model.
        /// </summary>
        public override bool WaitUpdate() { throw new System.NotSupportedException(); }

        #region Fields

        /// <summary>
        /// Holds the isFileExport argument of the most recent ExportToStrings call. It is read
        /// later in the same call for the title decision and by IsSharedReport, so it is only
        /// meaningful during or after an export.
        /// </summary>
        protected bool _isFileExport = false;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Asks every column to establish its sort orders. This must happen before any data row is
        /// written, because WriteCell emits each cell's PrimarySortIndex as the exsortkey attribute
        /// used by the browser-side sort.
        /// </summary>
        private void EstablishColumnSortOrder(IBrFlexData data)
        {
            foreach(var c in data.GetColumns())
            {
                c.EstablishSortOrders();
            }
        }

        /// <summary>
        /// Appends the complete page for flexData to strings, in a fixed order. The style, script
        /// and main table are produced here, while the header, criteria, logo and footer blocks
        /// come from inherited writers. The flag is stored first because later steps in this call
        /// read it.
        /// </summary>
        public void ExportToStrings(IBrFlexData flexData, IStringList strings, bool isFileExport)
        {
            // Must be set before anything else, since both the title condition below and
            // IsSharedReport, which inherited writers may consult, depend on it.
            _isFileExport = isFileExport;

            // Runs ahead of the row loop so the per-cell sort indices written into exsortkey
            // reflect the current column data.
            EstablishColumnSortOrder(flexData);

            //
            // Write the header block
            //
            WriteHeaderBlock(strings);

            //
            // Write the <style> block
            if (BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.FlexUseCustomCss))
            {
                // The custom CSS option text is written verbatim as a single line in place of the
                // built-in style block, so it must supply its own style tags.
                WriteLines(strings, new string[] { BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.FlexCustomCssTxt) });
            }
            else
            {
                // The built-in stylesheet targets the classes this class emits: first on the
                // leftmost cell of each row, numeric on col elements, caption, warning, totals and
                // even-row on rows. All other data cells keep the grey #e5e5e5 background, so rows
                // alternate white and grey.
                WriteLines(
                    strings,
                    @"
<style type=""text/css"">
  #exported p {
    font-size: 9pt;
    font-weight: normal;
    text-align: left;
  }
  body#exported {
    margin: 0;
    font-family: Tahoma, Arial, Helvetica, sans-serif;
  }
  #exported div.generationtext {
    font-size: 9pt;
  }
  #exported h2.reporttitle {
    padding-left: 0;
    font-size: 14pt;
    font-weight: normal;
  }
  #exported h3 {
    font-size:10pt;
    font-weight: bold;
  }
  table.sql-table {
    /*margin: 8px;*/
    border-collapse: collapse;
    width: 95%;
    font-family: sans-serif;
    border: 1px solid gray;
    /*clear: both;*/
  }
  table.sql-table col {
    text-align: left;
  }
  table.sql-table col.numeric {
    text-align: right;
  }
  table.sql-table td {
    background-color: #e5e5e5;
    /*padding: 2px 5px 2px 10px;*/
    font-weight: normal;
    font-size: 9pt;
    border-top: 1px solid #d7d7d7;
    border-left: 1px solid #d7d7d7;
  }
  table.sql-table td.first {
    border-left: 1px solid gray;
  }
  table.sql-table td.ditto {
    font-weight: normal;
  }
  table.sql-table tr.caption td {
    background-color: #5387b7;
    color: white;
    cursor: pointer;
    font-weight: bold;
    font-size: 9pt;
    text-align: center;
    padding-top: 2px;
    padding-bottom: 2px;
  }
  table.sql-table tr.warning td {
    text-align: left;
    background-color: white;
    border: solid red 2px;
    color: red;
    font-weight: bold;
  }
  table.sql-table tr.totals td {
    background-color: lightgrey;
    font-weight:bold;
  }
  table.sql-table tr.caption td.ditto {
    font-weight: normal;
  }
  table.sql-table tr.even-row td {
    background-color: white;
  }
</style>
");
            }

            //
            // Write the <script> block with sorting UI code
            //

            if (flexData.CountColumns() * flexData.CountRows() <= 10000)
                WriteInteractiveSortingJavaScript(strings);

            //
            // Write the heading block
            //
            if (flexData.DoShowTitle || _isFileExport)
            {
                // The title appears when the data asks for it or whenever this is a file export.
                // The report name passes through TBrFileUtils.FilterTags before it is placed in
                // the h2.
                WriteLines(strings, string.Format(@"<h2 class=""reporttitle"">{0}</h2>", AlvaNix.Imports.TBrFileUtils.FilterTags(_reportName)));

                // The date line is only written when a range is present; without one, the title
                // stands alone.
                if (flexData.ReportDateRange != null)
                {
                    // The day count decides between the plural and single-day wording below.
                    int nDays = flexData.ReportDateRange.GetDayCount();

                    string sFromDateTime, sToDateTime;
                    // EmitDateOnly uses the culture's short date format; otherwise the full date
                    // and time come from ToSelrifenString.
                    if(flexData.EmitDateOnly)
                    {
                        sFromDateTime = flexData.ReportDateRange.GetFromDateTime().ToShortDateString();
                        sToDateTime = flexData.ReportDateRange.GetToDateTime().ToShortDateString();
                    }
                    else
                    {
                        sFromDateTime = flexData.ReportDateRange.GetFromDateTime().ToSelrifenString();
                        sToDateTime = flexData.ReportDateRange.GetToDateTime().ToSelrifenString();
                    }

                    string sText;
                    // Example: a 7-day range renders as "from - to (7 days)". Any count of 1 or
                    // less, including 0, falls to the single-day wording in the else branch.
                    if (nDays > 1)
                    {
                        sText = string.Format(
                            "{0} - {1} ({2} days)",
                            sFromDateTime,
                            sToDateTime,
                            nDays);
                    }
                    else
                    {
                        sText = string.Format(
                            "{0} to {1} - (1 day)",
                            sFromDateTime,
                            sToDateTime);
                    }

                    WriteLines(
                        strings,
                        string.Format(@"<div class=""generationtext"">{0}</div>", sText)
                        );
                }
            }

            //
            // Write the main table
            //
            WriteLines(
                strings,
                @"<div style=""letter-spacing: 0em; zoom=100%"">",
                @"<table id=""sqlTable"" class=""sql-table"">");

            // The colgroup comes before tbody so each col element lines up, by position, with the
            // cells of every row that follows.
            WriteColumnGroup(strings, flexData);

            WriteLines(
                strings,
                @"",
                @"   <tbody>");

            // The caption row is written inside tbody ahead of the data rows. Its cells are tagged
            // column-title, which the script uses to attach the sort click handlers.
            WriteCaptionRow(strings, flexData);

            // The row count is read once and reused for the message text, the loop bound and the
            // totals condition.
            int rowCount = flexData.CountRows();

            // An empty result still yields a table, with a single warning row spanning all
            // columns.
            if (rowCount == 0)
            {
                WriteMessageRow(strings, flexData, "* * * no records * * *");
            }

            // This can follow the empty-data message when both hold. The message reports the row
            // count actually rendered.
            if (flexData.WasTruncated)
            {
                WriteMessageRow(strings, flexData, String.Format("* * * results truncated to {0} rows * * *", rowCount));
            }

            // Rows are written in data order, and this order is what the script restores when a
            // column returns to sort mode 0.
            for (int i = 0; i < rowCount; ++i)
                WriteRow(strings, flexData, i);

            // No totals row is attempted for an empty table. WriteTotalsRow may still write
            // nothing.
            if (rowCount > 0)
                WriteTotalsRow(strings, flexData);

            WriteLines(
                strings,
                @"   </tbody>",
                @"</table>",
                @"</div>",
                ""
                );

            //
            // Write the criteria description block
            //
            WriteCriteriaDescription(strings);

            //
            // Write the logo block
            //
            WriteLogoBlock(strings);

            //
            // Write the footer block
            //
            WriteFooterBlock(strings);
        }

        /// <summary>
        /// Returns no CSS header text, because ExportToStrings writes its own style block into the
        /// page body stream.
        /// </summary>
        protected override string GetCssHeader()
        {
            return string.Empty;
        }

        /// <summary>
        /// Treats the report as shared exactly when the latest ExportToStrings call was not a file
        /// export.
        /// </summary>
        protected override bool IsSharedReport()
        {
            return !_isFileExport;
        }

        /// <summary>
        /// Writes one data cell across three lines. The cell body is whatever column.FormatCell
        /// returns, exsortkey carries the cell's PrimarySortIndex for the browser sort, and only
        /// the leftmost cell gets class first, which draws the gray left border.
        /// </summary>
        private void WriteCell(IStringList strings, TFlexColumn column, TFlexCell cell, bool firstColumn)
        {
            // Formatting is delegated to the column, so per-column display rules live there rather
            // than here.
            string cellHtml = column.FormatCell(cell);
            WriteLines(
                strings,
                string.Format(
                    @"            <td extype=""data-cell"" exsortkey=""{0}""{1}>",
                    cell.PrimarySortIndex,
                    firstColumn ? " class=\"first\"" : string.Empty),
                string.Format(@"                {0}", cellHtml),
                @"            </td>");

        }

        /// <summary>
        /// Writes the header row with id tableHead, the id the script looks up on page load,
        /// holding one column-title cell per column in GetColumns order. That order must match the
        /// data rows, since the script pairs the title at position i with data cell i.
        /// </summary>
        private void WriteCaptionRow(IStringList strings, IBrFlexData data)
        {
            WriteLines(
                strings,
                @"       <tr id=""tableHead"" class=""caption"">");

            // Only the first title cell gets class first, matching the left border used on data
            // rows.
            bool isFirstCell = true;
            foreach (TFlexColumn c in data.GetColumns())
            {
                WriteLines(
                    strings,
                    string.Format(@"            <td extype=""column-title"" {0}>", isFirstCell ? " class=\"first\"" : string.Empty),
                    string.Format(@"               {0}", c.Title),
                    @"            </td>");

                isFirstCell = false;
            }

            WriteLines(
                strings,
                @"       </tr>");
        }

        /// <summary>
        /// Emits one col element per column, in the same order as the cells. Numeric columns get
        /// class numeric, which the stylesheet maps to right alignment.
        /// </summary>
        private void WriteColumnGroup(IStringList strings, IBrFlexData data)
        {
            WriteLines(
                strings,
                @"   <colgroup>");

            foreach (TFlexColumn c in data.GetColumns())
            {
                string sClass = string.Empty;
                if(c.GetIsNumeric())
                {
                    sClass = @" class=""numeric""";
                }

                WriteLines(
                    strings,
                    string.Format(@"      <col{0}>", sClass)
                );
            }

            WriteLines(
                strings,
                @"   </colgroup>"
            );
        }

        /// <summary>
        /// Every line of output passes through here as one Add call per group, so the lines of a
        /// group stay together in the order given.
        /// </summary>
        private void WriteLines(IStringList strings, params string[] lines)
        {
            strings.Add(lines);
        }

        /// <summary>
        /// Emits a browser-side sorter that works only on markup written by this class. It finds
        /// the table by id sqlTable, titles by extype column-title, rows by extype data-row and
        /// cells by extype data-cell, and reads each cell's exsortkey. On load, only light click
        /// handlers go on the tableHead titles. The first click runs AttachSortUI, which builds the
        /// row model and replaces those handlers, then calls the element's new onclick, so the
        /// table is snapshotted once, on first use.
        /// </summary>
        private void WriteInteractiveSortingJavaScript(IStringList strings)
        {
            // Sorting copies each data row's cell HTML into an array, sorts the array and writes
            // the HTML back into the existing rows. The tr elements and their even-row striping
            // stay in place, and the message and totals rows, which lack the data-row marker, are
            // never moved. A title click resets every other column and advances its own mode
            // modulo three: 1 ascending, 2 descending, 0 original order. Keys are compared by
            // subtraction, with ties broken by original position: keys 3,1,3 on rows 0,1,2 sort
            // ascending to 1,0,2 and descending to 2,0,1.
            WriteLines(
                strings,
                @"",
                @"<script>",
                @"",
                @"    /* ---------------------------------------- browser compatibility */",
                @"",
                @"    // IE 5 arrays don't support push(), so add it to the prototype.",
                @"    if (Array.prototype.push == null)",
                @"    {",
                @"        Array.prototype.push = function (item)",
                @"        {",
                @"            this[this.length] = item;",
                @"        }",
                @"    }",
                @"",
                @"    /* ---------------------------------------- attach point functions */",
                @"",
                @"    // The DHTML sorting UI needs to be able to attach itself to the HTML DOM",
                @"    // structure at particular points.  These functions are used by the",
                @"    // sorting UI to figure out which elements constitute those points.",
                @"",
                @"    function GetSortableTable()         { return document.getElementById('sqlTable'); }",
                @"",
                @"    function IsColumnTitleElement(elem) { return elem.getAttribute('extype') == 'column-title'; }",
                @"    function IsDataRowElement(elem)     { return elem.getAttribute('extype') == 'data-row'; }",
                @"    function IsDataCellElement(elem)    { return elem.getAttribute('extype') == 'data-cell'; }",
                @"",
                @"    /* ---------------------------------------- GetDataCellSortKey */",
                @"",
                @"    function GetDataCellSortKey(dataCellElem)",
                @"    {",
                @"        return dataCellElem.getAttribute('exsortkey');",
                @"    }",
                @"",
                @"    /* ---------------------------------------- SetColumnTitleDefaultOrderStyle */",
                @"",
                @"    function SetColumnTitleDefaultOrderStyle(columnTitleElem)",
                @"    {",
                @"        columnTitleElem.style.borderTopColor = '';",
                @"        columnTitleElem.style.backgroundColor = '';",
                @"        columnTitleElem.style.borderBottomColor = '';",
                @"    }",
                @"",
                @"    /* ---------------------------------------- SetColumnTitleAscendingOrderStyle */",
                @"",
                @"    function SetColumnTitleAscendingOrderStyle(columnTitleElem)",
                @"    {",
                @"        columnTitleElem.style.borderTopColor = 'slategray';",
                @"        columnTitleElem.style.backgroundColor = 'slategray';",
                @"        columnTitleElem.style.borderBottomColor = 'white';",
                @"    }",
                @"",
                @"    /* ---------------------------------------- SetColumnTitleDescendingOrderStyle */",
                @"",
                @"    function SetColumnTitleDescendingOrderStyle(columnTitleElem)",
                @"    {",
                @"        columnTitleElem.style.borderTopColor = 'white';",
                @"        columnTitleElem.style.backgroundColor = 'slategray';",
                @"        columnTitleElem.style.borderBottomColor = 'slategray';",
                @"    }",
                @"",
                @"    /* ---------------------------------------- GetSubElements */",
                @"",
                @"    function GetSubElements(elem, shouldSelectFunction)",
                @"    {",
                @"        var subElemList = [];",
                @"        for (var i = 0; i < elem.childNodes.length; i++)",
                @"        {",
                @"            var child = elem.childNodes[i];",
                @"",
                @"            // Add the child to the list if it's the kind we're looking for.",
                @"            if (child.nodeType == 1 /* element */ && shouldSelectFunction(child))",
                @"            {",
                @"                // Add the child, but *don't* recurse.",
                @"                subElemList.push(child);",
                @"            }",
                @"",
                @"            // Otherwise, recursively search the child's children.",
                @"            else ",
                @"            {",
                @"                var childSubElemList = GetSubElements(child, shouldSelectFunction);",
                @"                subElemList = subElemList.concat(childSubElemList);",
                @"            }",
                @"        }",
                @"",
                @"        return subElemList;",
                @"    }",
                @"",
                @"    /* ---------------------------------------- RowDisplay (constructor) */",
                @"",
                @"    function RowDisplay(elem)",
                @"    {",
                @"        this.dataCellElemList = GetSubElements(elem, IsDataCellElement);",
                @"    }",
                @"",
                @"    /* ---------------------------------------- TableDisplay (constructor) */",
                @"",
                @"    function TableDisplay(tableElem)",
                @"    {",
                @"        this.rowDisplayList = [];",
                @"        var dataRowElemList = GetSubElements(tableElem, IsDataRowElement);",
                @"        for (var i = 0; i < dataRowElemList.length; i++)",
                @"        {",
                @"            var dataRowElem = dataRowElemList[i];",
                @"            var rowDisplay = new RowDisplay(dataRowElem);",
                @"            this.rowDisplayList.push(rowDisplay);",
                @"        }",
                @"    }",
                @"",
                @"    /* ---------------------------------------- CellData (constructor) */",
                @"",
                @"    function CellData(dataCellElem)",
                @"    {",
                @"        this.cellHtml = dataCellElem.innerHTML;    ",
                @"        this.sortKey = GetDataCellSortKey(dataCellElem);",
                @"    }",
                @"",
                @"    /* ---------------------------------------- RowData (constructor) */",
                @"",
                @"    function RowData(rowDisplay, defaultSortIndex)",
                @"    {",
                @"        this.cellDataList = [];",
                @"        for (var i = 0; i < rowDisplay.dataCellElemList.length; i++)",
                @"        {",
                @"            var cellData = new CellData(rowDisplay.dataCellElemList[i]);",
                @"            this.cellDataList.push(cellData);",
                @"        }",
                @"",
                @"        this.defaultSortIndex = defaultSortIndex;",
                @"    }",
                @"",
                @"    /* ---------------------------------------- ShowRowData */",
                @"",
                @"    function ShowRowData(rowData, rowDisplay)",
                @"    {",
                @"        for (var i = 0; i < rowData.cellDataList.length; i++)",
                @"        {",
                @"            rowDisplay.dataCellElemList[i].innerHTML = rowData.cellDataList[i].cellHtml;",
                @"        }",
                @"",
                @"    }",
                @"",
                @"    /* ---------------------------------------- CompareRowData */",
                @"",
                @"    function CompareRowData(rowData1, rowData2, columnIndex, ascendingFlag)",
                @"    {",
                @"        // Compare the rows by the column, if one is specified. ",
                @"        var columnComparison = 0;",
                @"        if (columnIndex != null)",
                @"        {",
                @"            var sortKey1 = rowData1.cellDataList[columnIndex].sortKey;",
                @"            var sortKey2 = rowData2.cellDataList[columnIndex].sortKey;",
                @"            columnComparison = sortKey1 - sortKey2;",
                @"        }",
                @"",
                @"        // If the two rows compared by column are equal, or if",
                @"        // no column was specified, then compare the two rows",
                @"        // by their default sort indices.",
                @"        var comparison = columnComparison;",
                @"        if (comparison == 0)",
                @"        {",
                @"            comparison = rowData1.defaultSortIndex - rowData2.defaultSortIndex;        ",
                @"        }",
                @"",
                @"        // If we're doing descending rather than ascending, then flip",
                @"        // the sign of the result to flip the sense of the comparison.",
                @"        if (!ascendingFlag) ",
                @"        {",
                @"            comparison = -comparison;",
                @"        }",
                @"",
                @"        return comparison;",
                @"    }",
                @"",
                @"    /* ---------------------------------------- TableData (constructor) */",
                @"",
                @"    function TableData(tableDisplay)",
                @"    {        ",
                @"        this.rowDataList = [];",
                @"        for (var i = 0; i < tableDisplay.rowDisplayList.length; i++)",
                @"        {",
                @"            var rowDisplay = tableDisplay.rowDisplayList[i];",
                @"            var rowData = new RowData(rowDisplay, i);",
                @"            this.rowDataList.push(rowData);",
                @"        }",
                @"",
                @"    }",
                @"",
                @"    /* ---------------------------------------- ShowTableData */",
                @"",
                @"    function ShowTableData(tableData, tableDisplay)",
                @"    {",
                @"        for (var i = 0; i < tableData.rowDataList.length; i++)",
                @"        {",
                @"            var rowData = tableData.rowDataList[i];",
                @"            var rowDisplay = tableDisplay.rowDisplayList[i];",
                @"            ShowRowData(rowData, rowDisplay);",
                @"        }",
                @"    }",
                @"",
                @"    /* ---------------------------------------- SortTableData */",
                @"",
                @"    function SortTableData(tableData, compareFun)",
                @"    {",
                @"        tableData.rowDataList = tableData.rowDataList.sort(compareFun);",
                @"    }",
                @"",
                @"    /* ---------------------------------------- ShowWaitCursorWhileDoing */",
                @"",
                @"    function ShowWaitCursorWhileDoing(fun)",
                @"    {",
                @"        // Save the current cursor and show the wait cursor.",
                @"        var oldCursor = document.body.style.cursor;",
                @"        document.body.style.cursor = 'wait';",
                @"",
                @"        // Define a function to run the do-function and restore the cursor.",
                @"        function DeferredDoAndRestoreCursor()",
                @"        {",
                @"            try",
                @"            {",
                @"                fun();",
                @"            }",
                @"            finally",
                @"            {",
                @"                document.body.style.cursor = oldCursor;",
                @"            }",
                @"",
                @"        }",
                @"",
                @"        // In IE, if we just set the cursor and do our operation and then",
                @"        // restore the cursor, we never see the wait cursor at all.  I'm",
                @"        // surmising that this has something to do with how IE groups ",
                @"        // DOM changes for display.  The work-around is to set the wait",
                @"        // cursor now, and request that the do-function (and the cursor",
                @"        // restore) be done at some point in the (very near) future.  This",
                @"        // seems to work in IE, and should work OK in other browsers, even",
                @"        // if it's not necessary for those other browsers.",
                @"        setTimeout(DeferredDoAndRestoreCursor, 1);",
                @"    }",
                @"",
                @"    /* ------------------------------------------------------------ */",
                @"    /* ------------------- class SortableColumn ------------------- */",
                @"    /* ------------------------------------------------------------ */",
                @"",
                @"    SortableColumn.prototype = new Object();",
                @"",
                @"    /* ---------------------------------------- SortableColumn class variables */",
                @"",
                @"    SortableColumn.columnList = [];",
                @"",
                @"    /* ---------------------------------------- SortableColumn (constructor) */",
                @"",
                @"    function SortableColumn(elemColumnTitle, tableData, tableDisplay, columnIndex)",
                @"    {",
                @"        // Add this object to the list of all SortableColumn objects.",
                @"        SortableColumn.columnList.push(this);",
                @"",
                @"        // Initialize member variables.",
                @"        this.elemColumnTitle = elemColumnTitle;",
                @"        this.tableData = tableData;",
                @"        this.tableDisplay = tableDisplay;",
                @"        this.columnIndex = columnIndex;",
                @"        this.sortMode = 0;",
                @"",
                @"        // We can't use 'this' inside the event handler since it will ",
                @"        // refer to the HTML element, not the object we're constructing!",
                @"        var outerThis = this;",
                @"        elemColumnTitle.onclick = function() ",
                @"        {",
                @"            outerThis.ResetOtherColumns();",
                @"            outerThis.SetSortMode(outerThis.sortMode + 1);",
                @"        }",
                @"    }",
                @"",
                @"    /* ---------------------------------------- SortableColumn SortTable */",
                @"",
                @"    SortableColumn.prototype.SortTable = function(compareFun)",
                @"    {",
                @"        var tableData = this.tableData;",
                @"        var tableDisplay = this.tableDisplay;",
                @"        ShowWaitCursorWhileDoing( function () {",
                @"            SortTableData(tableData, compareFun);    ",
                @"            ShowTableData(tableData, tableDisplay);",
                @"        });",
                @"    }",
                @"",
                @"    /* ---------------------------------------- SortableColumn CurryCompareRowData */",
                @"",
                @"    SortableColumn.prototype.CurryCompareRowData = function (columnIndex, ascendingFlag)",
                @"    {",
                @"        return function (rowData1, rowData2)",
                @"        {",
                @"            return CompareRowData(rowData1, rowData2, columnIndex, ascendingFlag);",
                @"        }",
                @"    }",
                @"",
                @"    /* ---------------------------------------- SortableColumn SetSortMode */",
                @"",
                @"    SortableColumn.prototype.SetSortMode = function (sortMode)",
                @"    {",
                @"        this.sortMode = sortMode % 3;",
                @"        switch (this.sortMode)",
                @"        {",
                @"            case 0:",
                @"                SetColumnTitleDefaultOrderStyle(this.elemColumnTitle);",
                @"                this.SortTable(this.CurryCompareRowData(null, true)); ",
                @"                break;",
                @"            case 1:",
                @"                SetColumnTitleAscendingOrderStyle(this.elemColumnTitle);",
                @"                this.SortTable(this.CurryCompareRowData(this.columnIndex, true));",
                @"                break;",
                @"            case 2:",
                @"                SetColumnTitleDescendingOrderStyle(this.elemColumnTitle);",
                @"                this.SortTable(this.CurryCompareRowData(this.columnIndex, false));",
                @"                break;",
                @"        }",
                @"",
                @"    }",
                @"",
                @"    /* ---------------------------------------- SortableColumn ResetOtherColumns */",
                @"",
                @"    SortableColumn.prototype.ResetOtherColumns = function ()",
                @"    {",
                @"        for (var i = 0; i < SortableColumn.columnList.length; i++)",
                @"        {",
                @"            var column = SortableColumn.columnList[i];",
                @"            if (column != this)",
                @"            {",
                @"                column.sortMode = 0;",
                @"                SetColumnTitleDefaultOrderStyle(column.elemColumnTitle);",
                @"            }",
                @"        }",
                @"    }",
                @"",
                @"    /* ---------------------------------------- AttachSortUI */",
                @"",
                @"    function AttachSortUI()",
                @"    {",
                @"        var tableElem = GetSortableTable();",
                @"",
                @"        // Attach to the various parts of the table.",
                @"        var columnTitleElemList = GetSubElements(tableElem, IsColumnTitleElement);",
                @"        var tableDisplay = new TableDisplay(tableElem);",
                @"        var tableData = new TableData(tableDisplay);",
                @"",
                @"        // Attach peer objects to the column title elements.",
                @"        for (var i = 0; i < columnTitleElemList.length; i++)",
                @"        {",
                @"            var columnTitleElem = columnTitleElemList[i];",
                @"            new SortableColumn(columnTitleElem, tableData, tableDisplay, i); ",
                @"        }",
                @"    }",
                @"",
                @"    function CreateHeaderEvents(){",
                @"       var header = document.getElementById('tableHead');",
                @"       var columnTitleElemList = GetSubElements(header, IsColumnTitleElement);",
                @"       for (var i = 0; i < columnTitleElemList.length; i++){",
                @"           var columnTitleElem = columnTitleElemList[i];",
                @"           columnTitleElem.onclick = function(){",
                @"               AttachSortUI();",
                @"               this.onclick();",
                @"           }",
                @"       }",
                @"   }",
                @"",
                @"    /* ---------------------------------------- initialization code */",
                @"",
                @"    window.onload=CreateHeaderEvents;",
                @"",
                @"</script>",
                @""
                );
        }

        /// <summary>
        /// Writes a warning-styled row whose single cell spans every column, so the message sits
        /// across the full table width. The message is inserted as given, without formatting.
        /// </summary>
        private void WriteMessageRow(IStringList strings, IBrFlexData data, string msg)
        {
            // The colspan equals the column count; with 5 columns the cell gets colspan="5".
            int nColumns = data.CountColumns();

            WriteLines(
                strings,
                @"       <tr class=""warning"">",
                string.Format(@"           <td colspan=""{0}"">{1}</td>", nColumns, msg),
                @"       </tr>");
        }

        /// <summary>
        /// Writes the data row at rowIndex by taking that index from each column's Cells. Every
        /// column must therefore hold at least CountRows cells. The row carries the data-row marker
        /// the script uses to find sortable rows.
        /// </summary>
        private void WriteRow(IStringList strings, IBrFlexData data, int rowIndex)
        {
            // Index 0, the first data row, gets even-row with a white background, and odd indices
            // keep the grey cell background. Because sorting only moves cell contents, the
            // striping stays tied to position after a sort.
            WriteLines(
                strings,
                string.Format(
                    @"        <tr{0} extype=""data-row"">", 
                    (rowIndex % 2) == 0 ? " class=\"even-row\"" : ""));

            // Only the leftmost cell is flagged first, giving it the darker left border.
            bool isFirstCell = true;
            foreach(TFlexColumn c in data.GetColumns())
            {
                WriteCell(strings, c, c.Cells[rowIndex], isFirstCell);
                isFirstCell = false;
            }

            WriteLines(
                strings,
                @"       </tr>");
        }

        /// <summary>
        /// Writes a totals row only when results were not truncated and at least one column
        /// qualifies for a total. Cell HTML is collected first so the decision to emit anything can
        /// be made before any markup is written.
        /// </summary>
        private void WriteTotalsRow(IStringList strings, IBrFlexData data)
        {
            // A truncated result gets no totals at all, so no row is written even if columns would
            // qualify.
            if( !data.WasTruncated)
            {
                bool atLeastOneCellProducedTotal = false;
                List<string> cellHtmlList = new List<string>();
                foreach(var c in data.GetColumns())
                {
                    // A column is totaled only if it is numeric, auto-total was requested for the
                    // data, and the column does not suppress totals. If auto-total is off, no
                    // column qualifies and the whole row is skipped.
                    bool shouldWriteTotal = (
                        c.GetIsNumeric()
                        && data.WasAutoTotalRequested
                        && !c.GetSuppressTotalRequest()
                        );
                    // The flag records whether any column qualified, so a row made only of blank
                    // cells is never written.
                    atLeastOneCellProducedTotal |= shouldWriteTotal;
                    cellHtmlList.Add(
                        shouldWriteTotal
                        ? c.ComputeAndFormatTotal()
                        : string.Empty);
                }

                // Example: columns Name (text) and Qty (numeric, not suppressed) with auto-total
                // on. The list is ["", Qty total], so the row is written and Name's blank cell
                // becomes the Total label.
                if(atLeastOneCellProducedTotal)
                {
                    WriteLines(
                        strings,
                        @"       <tr class=""totals"">");

                    bool isFirstCell = true;
                    foreach(var cellHtml in cellHtmlList)
                    {
                        // The Total label fills the first cell only when that cell has no total of
                        // its own. If the first column is itself totaled, its value shows and no
                        // label appears.
                        string cellHtmlActual = isFirstCell && string.IsNullOrEmpty(cellHtml) ? "Total" : cellHtml;
                        WriteLines(
                            strings,
                            string.Format(@"            <td{0}>", isFirstCell ? " class=\"first\"" : ""),
                            string.Format(@"               {0}", cellHtmlActual),
                            @"            </td>");

                        isFirstCell = false;
                    }

                    WriteLines(
                        strings,
                        @"       </tr>");
                }
            }
        }

        #endregion Methods

        #region Constructors

        /// <summary>
        /// A parameterless constructor. Export settings arrive per call through ExportToStrings,
        /// not through construction.
        /// </summary>
        public TBrFlexHtmlDbo() { }

        #endregion Constructors
    }
}
