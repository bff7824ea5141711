/*
 * Builds a server-rendered chart control from a DataSet. The constructor sets size and rendering,
 * derives a font size from the DPI, then hands off to one builder by chart type: performance
 * metrics, pie, line, or bar for every remaining type. Each builder first checks the data's shape
 * and, when that check fails, calls SetNoData, which draws only a red "no data" title. The pie,
 * bar and line builders read X values from the first column of the first table, while the
 * performance builder reads a metadata table that describes each following table. The builders
 * share the chart's collections, the customPalette field, the ParseStackName helper and
 * MSChartMouseClick page script.
 */
using Common;
using SharedCommon.Constants;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Web.UI;
using System.Web.UI.DataVisualization.Charting;
using System.Web.UI.WebControls;

namespace System
{
    public class MSChart : System.Web.UI.DataVisualization.Charting.Chart
    {
        /// <summary>
        /// Draws an empty placeholder chart. An empty area and series are added, then a red bold
        /// Calibri title. With fontSize 0 the title uses 16 points; otherwise it is twice the
        /// scaled size, so 21 gives 42.
        /// </summary>
        private void SetNoData(int fontSize)
        {
            ChartAreas.Add(new ChartArea());
            Series.Add(new Series());
            BackImageAlignment = ChartImageAlignmentStyle.Center;
            Title title = new System.Web.UI.DataVisualization.Charting.Title("There is no data for this report");
            title.Font = new Font("Calibri", fontSize == 0 ? 16 : fontSize * 2, FontStyle.Bold);
            title.ForeColor = Color.Red;
            Titles.Add(title);
        }

        /// <summary>
        /// Fifteen colours used for series when no colour mapping is given, and for single-point
        /// line markers in DoLineWithStyle.
        /// </summary>
        public System.Drawing.Color[] customPalette = new Color[]
                                                      {
                                                          ColorTranslator.FromHtml("#418CF0"), ColorTranslator.FromHtml("#FCB441"), ColorTranslator.FromHtml("#DF3A02"),
                                                          ColorTranslator.FromHtml("#7B68EE"), ColorTranslator.FromHtml("#056492"), ColorTranslator.FromHtml("#1A3B69"),
                                                          ColorTranslator.FromHtml("#FFE382"), ColorTranslator.FromHtml("#129CDD"), ColorTranslator.FromHtml("#808000"),
                                                          ColorTranslator.FromHtml("#CA6B4B"), ColorTranslator.FromHtml("#005CDB"), ColorTranslator.FromHtml("#F3D288"),
                                                          ColorTranslator.FromHtml("#DDA0DD"), ColorTranslator.FromHtml("#F1B9A8"), ColorTranslator.FromHtml("#E0830A")
                                                      };

		/// <summary>
		/// Only chartData and type decide which builder runs. colorMapping, styleMapping,
		/// measurementUnit, reportGuid and showLegend are passed only to the builders that read
		/// them.
		/// </summary>
		public MSChart(DataSet chartData, ChartType type, int height, int width, int dpi, string tooltipText, string yAxisFormat, string labelText, Dictionary<string, int> colorMapping, Dictionary<string, string> styleMapping, bool hasDrilldown, string measurementUnit = "", Guid reportGuid = new Guid(), bool showLegend = true) : base()
        {
            Height = height;
            Width = width;
            AntiAliasing = AntiAliasingStyles.All;
            TextAntiAliasingQuality = TextAntiAliasingQuality.High;
            // Renders as an img tag. The drilldown script finds the chart image's ID with the
            // jQuery expression $(this).parent().prev('img').
            RenderType = RenderType.ImageTag;

            int __fontSize = 0;
            // Scales a 16-point size from 72 dpi with integer division. For example, dpi 96 gives
            // 1536 / 72 = 21 (21.33 truncated). With dpi 0 or less the size stays 0, and the
            // builders then leave their default fonts.
            if (dpi > 0) __fontSize = (int)((16 * dpi) / 72);
            if (__fontSize > 0) this.Font.Size = __fontSize;

            switch (type)
            {
                case ChartType.PerfMetrics:
                    this.DoPerfMetrics(chartData, __fontSize,hasDrilldown);
                    break;
                case ChartType.Pie:
                    this.DoPie(chartData, __fontSize, tooltipText, labelText,hasDrilldown);
                    break;
                case ChartType.Line2D:
                case ChartType.Line3D:
                    this.DoLineWithStyle(chartData, type, __fontSize, tooltipText, yAxisFormat, labelText, colorMapping, styleMapping, measurementUnit,hasDrilldown);
                    break;
                // Bar2DStacked, Bar2DSide, Bar3DStacked and any other value all reach DoBar, which
                // picks the bar style itself.
                default:
                    this.DoBar(chartData, type, __fontSize, tooltipText, yAxisFormat, labelText, colorMapping, hasDrilldown, measurementUnit, reportGuid, showLegend);
                    break;
            }
        }

        /// <summary>
        /// Needs at least one row, and at least three columns in the first row: column 0 is the
        /// slice label, column 1 is its value, and column 2 is a colour held as an ARGB integer.
        /// Builds one pie series with one exploded point per row.
        /// </summary>
        private void DoPie(DataSet chartData, int fontSize, string tooltipText, string labelText, bool hasDrilldown)
        {
            if (chartData == null ||
                chartData.Tables == null ||
                chartData.Tables.Count < 1 ||
                chartData.Tables[0] == null ||
                chartData.Tables[0].Rows == null ||
                chartData.Tables[0].Rows.Count <= 0 ||
                chartData.Tables[0].Rows[0].ItemArray.Length < 3)
            {
                this.SetNoData(fontSize);
                return;
            }

            Legend legend = new Legend();
            legend.Docking = Docking.Bottom;
            legend.Alignment = StringAlignment.Center;
            legend.TextWrapThreshold = 100;
            legend.IsTextAutoFit = true;
            legend.MaximumAutoSize = (float)40.0;

            Series series = new Series("Data");
            series.ChartType = SeriesChartType.Pie;

            series["PieLabelStyle"] = "Disabled";
            series["PieLineColor"] = "Black";
            DataTable data = chartData.Tables[0];
            for (int x = 0; x < data.Rows.Count; ++x)
            {
                series.Points.AddXY(data.Rows[x][0], data.Rows[x][1]);
                series.Points[x]["Exploded"] = "True";
                // The colour column is read through ToString and Convert.ToInt32, so text such as
                // "-16776961" also works. A value that cannot be parsed throws.
                System.Drawing.Color _color = Color.FromArgb(Convert.ToInt32(data.Rows[x][2].ToString()));
                // Rebuilds the colour from R, G and B only, so every slice is fully opaque
                // whatever alpha the stored integer held.
                series.Points[x].Color = Color.FromArgb(_color.R, _color.G, _color.B);

                // Added code to add the Drilldown
                if (hasDrilldown)
                {
                    // The click handler passes the chart image ID, the slice index x and a fixed
                    // status code of 0 to MSChartMouseClick.
                    series.Points[x].MapAreaAttributes = "onclick=\"javascript:MSChartMouseClick($(this).parent().prev('img').attr('ID'), " + x + ", 0);document.body.style.cursor='default';\"";
                    series.Points[x].MapAreaAttributes += "onmouseover=\"document.body.style.cursor='pointer';\"";
                    series.Points[x].MapAreaAttributes += "onmouseout=\"document.body.style.cursor='default';\"";
                }
            }
            series.ToolTip = tooltipText;
            series.LegendText = labelText;

            this.ChartAreas.Add(new ChartArea());
            // The pie is drawn in 3D, tilted 45 degrees.
            this.ChartAreas[0].Area3DStyle.Enable3D = true;
            this.ChartAreas[0].Area3DStyle.Inclination = 45;

            if (fontSize > 0)
            {
                Font font = new Font("Calibri", fontSize, FontStyle.Regular);
                series.Font = font;
                legend.Font = font;
                this.ChartAreas[0].AxisX.LabelStyle.Font = font;
                this.ChartAreas[0].AxisY.LabelStyle.Font = font;
            }

            this.Legends.Add(legend);
            this.Series.Add(series);
        }

        /// <summary>
        /// Treats column 0 of the first table as X values and each later column as one series, with
        /// one point per row. Columns whose names share the text after the last '~' feed a single
        /// series. Requires at least one row. The axis format set from yAxisFormat is replaced
        /// later by the measurementUnit switch, so yAxisFormat only affects the 100 cap and the {D}
        /// check.
        /// </summary>
        private void DoBar(DataSet chartData, ChartType barType, int fontSize, string tooltipText, string yAxisFormat, string labelText, Dictionary<string, int> colorMapping, bool hasDrilldown, string measurementUnit, Guid reportGuid, bool showLegend)
        {
            if (chartData == null ||
                chartData.Tables == null ||
                chartData.Tables.Count < 1 ||
                chartData.Tables[0] == null ||
                chartData.Tables[0].Rows == null ||
                !(chartData.Tables[0].Rows.Count > 0))
            {
                this.SetNoData(fontSize);
                return;
            }

            Legend legend = new Legend();
            legend.Docking = Docking.Bottom;
            legend.Alignment = StringAlignment.Center;
            legend.IsTextAutoFit = true;
            legend.MaximumAutoSize = (float)40.0;
            this.Legends.Add(legend);

            System.Web.UI.DataVisualization.Charting.Series series = new System.Web.UI.DataVisualization.Charting.Series("Data");

            // Clean up the series names if they contain your stack name.
            DataTable data = chartData.Tables[0];
            {
                // Renames columns to the text after the last '~' where that name is still free,
                // then drops the id columns. The loop steps back after a removal so the next
                // column is not skipped.
                for (int col = 0; col < data.Columns.Count; col++)
                {
                    System.Data.DataColumn column = data.Columns[col];
                    if (column.ColumnName.Contains("~"))
                    {
                        // For example, "Nightly~Success" becomes "Success". If a column already
                        // has that name, this column keeps its full name but still gets the short
                        // caption.
                        string _name = ParseStackName(column.ColumnName);
                        if (!data.Columns.Contains(_name)) column.ColumnName = _name;
                        column.Caption = _name;
                    }

                    if (column.ColumnName == "DrilldownId" || column.ColumnName == "LabelId")
                    {
                        data.Columns.Remove(column);
                        // After a removal the following columns shift down by one, so the index
                        // steps back to check the column that moved into this slot.
                        col--;
                    }
                }
            }

            this.ChartAreas.Add(new ChartArea());
            this.ChartAreas[0].AxisX.Interval = 1;
            this.ChartAreas[0].AxisX.LabelStyle.Angle = -45;
            this.ChartAreas[0].AxisY.LabelStyle.Format = yAxisFormat;
            if (yAxisFormat.Contains("%"))
            {
                // A percentage format caps the Y axis at 100.
                this.ChartAreas[0].AxisY.Maximum = 100;
            }

            if (fontSize > 0)
            {
                Font font = new Font("Calibri", fontSize, FontStyle.Regular);
                series.Font = font;
                legend.Font = font;
                this.ChartAreas[0].AxisX.LabelStyle.Font = font;
                this.ChartAreas[0].AxisY.LabelStyle.Font = font;
            }

            //determine Series Chart Type
            SeriesChartType seriesType = SeriesChartType.StackedColumn;

            switch (barType)
            {
                case ChartType.Bar2DSide:
                    seriesType = SeriesChartType.Column;
                    this.ChartAreas[0].Area3DStyle.Enable3D = false;
                    break;
                case ChartType.Bar2DStacked:
                    seriesType = SeriesChartType.StackedColumn;
                    this.ChartAreas[0].Area3DStyle.Enable3D = false;
                    break;
                case ChartType.Bar3DStacked:
                default:
                    seriesType = SeriesChartType.StackedColumn;
                    this.ChartAreas[0].Area3DStyle.Enable3D = true;
                    break;
            }

            // Starts at 1 because column 0 supplies the X value of each point.
            for (int x = 1; x < data.Columns.Count; ++x)
            {
                System.Data.DataColumn column = data.Columns[x];
                // The name has already been shortened above, except for columns left with a '~'
                // because the short name was taken. Those columns map into the existing series of
                // that short name.
                string _seriesName = ParseStackName(column.ColumnName);

                #region Drilldown Status Code
                // for now, we will hardcode the status codes here
                int _statusCode = 0;
                // The status code passed on click: "Success" gives 2, "Partial Success" gives 1,
                // and every other name gives 0.
                switch (_seriesName)
                {
                    case "Success":
                        _statusCode = 2;
                        break;
                    case "Partial Success":
                        _statusCode = 1;
                        break;
                    case "Failure":
                        _statusCode = 0;
                        break;
                    default:
                        _statusCode = 0;
                        break;
                }
                #endregion                

                // A series is created and styled only the first time its name is met. A later
                // column with the same parsed name only adds points to it.
                if (this.Series.FindByName(_seriesName) == null)
                {
                    this.Series.Add(new System.Web.UI.DataVisualization.Charting.Series(_seriesName));
                    this.Series[_seriesName].ChartType = seriesType;
                    this.Series[_seriesName].ToolTip = tooltipText;
                    this.Series[_seriesName].LegendText = labelText;
                    this.Series[_seriesName].XValueType = ChartValueType.Auto;
                    try
                    {
                        if (colorMapping != null && colorMapping.Count > 0)
                        {
                            System.Drawing.Color _color = new Color();
                            // When the series name is not a key, a key is made from the column
                            // index modulo the map size. For example, with 3 entries column 4
                            // looks up "1". A missing fallback key throws KeyNotFoundException,
                            // which is caught below, and the series keeps its default colour.
                            _color = !(colorMapping.ContainsKey(_seriesName)) ? Color.FromArgb(colorMapping[(x % colorMapping.Count).ToString()]) : Color.FromArgb(colorMapping[_seriesName]);
                            // Dropping alpha makes the mapped colour fully opaque.
                            this.Series[_seriesName].Color = Color.FromArgb(_color.R, _color.G, _color.B);
                        }
                        else
                        {
                            // With no mapping, the custom palette is reapplied each time a series
                            // is added, so every series created so far takes palette colours in
                            // order.
                            this.Palette = ChartColorPalette.None;
                            this.PaletteCustomColors = this.customPalette;
                            this.ApplyPaletteColors();
                        }
                    }
                    catch (KeyNotFoundException ex)
                    {
                        Log.Error(String.Format("MSChart DoBar: Color Mapping failed: {0}", ex.Message));
                    }
                }

                for (int y = 0; y < data.Rows.Count; ++y)
                {
                    // Every bar point gets a click handler, whether or not hasDrilldown is set. It
                    // passes the row index y and the series status code.
                    this.Series[_seriesName].Points.AddXY(data.Rows[y][0], data.Rows[y][x]);
                    // Added code to add the Drilldown, passes the parent id, point index, and status code
                    this.Series[_seriesName].Points[y].MapAreaAttributes = "onclick=\"javascript:MSChartMouseClick($(this).parent().prev('img').attr('ID'), " + y + ", " + _statusCode + ");document.body.style.cursor='default';\"";
                    this.Series[_seriesName].Points[y].MapAreaAttributes += "onmouseover=\"document.body.style.cursor='pointer';\"";
                    this.Series[_seriesName].Points[y].MapAreaAttributes += "onmouseout=\"document.body.style.cursor='default';\"";
                }
            }

            // Picks the number of decimals on the Y labels by unit. Counts and seconds get none,
            // KB one, MB and time units two, TB four, and GB, Days and any unlisted unit three.
            switch (measurementUnit)
            {
                case "Seconds":
                case "Bytes":
                case "Errors":
                case "Volumes":
                case "Media Volumes":
                case "Jobs":
                case "Clients":
                case "":
                    this.ChartAreas[0].AxisY.LabelStyle.Format = "{F0}";
                    break;
                case "KB":
                    this.ChartAreas[0].AxisY.LabelStyle.Format = "{F1}";
                    break;
                case "MB":
                case "Minutes":
                case "Hours":
                    this.ChartAreas[0].AxisY.LabelStyle.Format = "{F2}";
                    break;
                case "TB":
                    this.ChartAreas[0].AxisY.LabelStyle.Format = "{F4}";
                    break;
                case "Days":
                case "GB":
                default:
                    this.ChartAreas[0].AxisY.LabelStyle.Format = "{F3}";
                    break;
            };

            // Appends the unit, so "MB" gives "{F2} MB". An empty unit leaves a trailing space
            // after "{F0}".
            this.ChartAreas[0].AxisY.LabelStyle.Format += " " + measurementUnit;
            // X labels show month and day only.
            this.ChartAreas[0].AxisX.LabelStyle.Format = "{M/d}";
            if (yAxisFormat.Contains("{D}"))
            {
                // Update Y Axis to an interval of 1 for small totals (Dev006397)
                double MaxOfMaximumYDataPoints = 0;
                foreach (System.Web.UI.DataVisualization.Charting.Series SeriesMax in this.Series)
                {
                    // Adds each series' largest Y value to a running total. With series maxima of
                    // 1 and 2 the total is 3, so the axis below runs to 3 in steps of 1. Every
                    // series has at least one point here, because rows were required above.
                    MaxOfMaximumYDataPoints += SeriesMax.Points.ToArray().Select(x => x.YValues[0]).ToArray().Max();
                }
                if (MaxOfMaximumYDataPoints < 5)
                {
                    this.ChartAreas[0].AxisY.Interval = 1; this.ChartAreas[0].AxisY.Maximum = MaxOfMaximumYDataPoints;
                }
            }

            // Remove the legend section if it is not to be shown and the chart is of largest targets or has more than 50 series
            if ((reportGuid == ReportGUIDs.LargestTargets || this.Series.Count > 50) && !showLegend) this.Legends.Remove(legend);
        }

        /// <summary>
        /// Table 0 holds metadata with one row per data table. Row i describes table i + 1, so the
        /// table count must be exactly the row count plus one, and table 1 must have rows. Rows
        /// flagged NewArea start a new chart area stacked vertically. Other rows add their series
        /// to the most recently added area.
        /// </summary>
        private void DoPerfMetrics(DataSet chartData, int fontSize, bool hasDrilldown)
        {
            if (chartData == null || chartData.Tables == null ||
                chartData.Tables.Count < 2 || chartData.Tables[0] == null ||
                chartData.Tables[0].Rows == null ||
                chartData.Tables[0].Rows.Count + 1 != chartData.Tables.Count ||
                chartData.Tables[1].Rows == null ||
                !(chartData.Tables[1].Rows.Count > 0))
            {
                this.SetNoData(fontSize);
                return;
            }

            // Under the check above the table count is always one more than the row count, so this
            // equals the number of metadata rows.
            int loopCount = Math.Min(chartData.Tables.Count, chartData.Tables[0].Rows.Count);
            for (int i = 0; i < loopCount; i++)
            {
                DataRow metaData = chartData.Tables[0].Rows[i];
                DataTable data = chartData.Tables[i + 1];

                //add a chart area for new charts
                if ((int)metaData["NewArea"] == 1 || i == 0)
                {
                    System.Web.UI.DataVisualization.Charting.ChartArea area = new ChartArea();
                    area.Name = i.ToString();
                    area.Position.Width = 100;
                    // Each area gets an equal share of the height, in percent. For example, 3 rows
                    // give 33 each. Y uses the row index, so an area sits in the slot of the row
                    // that created it.
                    area.Position.Height = (int)(100.0 / loopCount);
                    area.Position.X = 0;
                    area.Position.Y = i * area.Position.Height;
                    if (i != 0)
                    {
                        // Later areas are aligned with area "0", the first one, which is named
                        // from index 0.
                        area.AlignWithChartArea = "0"; //align it with the first chart area
                    }

                    this.ChartAreas.Add(area);

                    area.AxisX.Title = (string)metaData["AxisXTitle"];
                    area.AxisY.Title = (string)metaData["AxisYTitle"];

                    if (fontSize > 0)
                    {
                        Font font = new Font("Calibri", fontSize, FontStyle.Regular);
                        area.AxisX.LabelAutoFitMinFontSize = fontSize;
                        area.AxisY.LabelAutoFitMinFontSize = fontSize;
                        area.AxisX.TitleFont = font;
                        area.AxisY.TitleFont = font;
                    }

                    area.AxisX.LabelStyle.Format = "MM/dd/yy H:mm";

                    // The Is3D and NewArea columns are unboxed as int, so they must hold Int32
                    // values. Other numeric types throw an InvalidCastException.
                    if ((int)metaData["Is3D"] == 1)
                    {
                        area.Area3DStyle.Enable3D = true;
                        area.Area3DStyle.Rotation = 9;
                        area.Area3DStyle.Perspective = 10;
                        area.Area3DStyle.LightStyle = LightStyle.Realistic;
                        area.Area3DStyle.Inclination = 38;
                        area.Area3DStyle.PointDepth = 200;
                        area.Area3DStyle.IsRightAngleAxes = false;
                        area.Area3DStyle.WallWidth = 0;
                        area.Area3DStyle.IsClustered = false;
                    }

                    //we really need a much skinnier series, but I can't figure out how to do this
                    //  without messing up the drawing of subsequent series in this area
                    System.Web.UI.DataVisualization.Charting.Series blankSeries = new System.Web.UI.DataVisualization.Charting.Series();
                    // A black series with two zero-valued points at StartTime and EndTime. It
                    // makes the area's X range cover that time span even where the data does not.
                    blankSeries.ChartArea = this.ChartAreas[this.ChartAreas.Count - 1].Name;
                    blankSeries.Points.AddXY(metaData["StartTime"], 0);
                    blankSeries.Points.AddXY(metaData["EndTime"], 0);
                    blankSeries.Color = Color.Black;
                    this.Series.Add(blankSeries);
                }

                //add series
                System.Web.UI.DataVisualization.Charting.Series series = new System.Web.UI.DataVisualization.Charting.Series();
                // Goes into the most recent area, so a row with NewArea 0 draws over the previous
                // row's area.
                series.ChartArea = this.ChartAreas[this.ChartAreas.Count - 1].Name;
                this.Series.Add(series);

                // The ChartType metadata value is unboxed and cast straight to the charting
                // library's SeriesChartType enumeration.
                series.ChartType = (SeriesChartType)metaData["ChartType"];
                series.XValueMember = (string)metaData["XValueMember"];
                series.XValueType = ChartValueType.Auto;
                series.YValueMembers = (string)metaData["YValueMembers"];
                series.YValueType = ChartValueType.Auto;
                for (int x = 0; x < data.Rows.Count; ++x)
                {
                    // Each Y value is unboxed as int and multiplied by the row's ScaleFactor,
                    // which must be a float. For example, 2048 with factor 0.5 plots as 1024.
                    series.Points.AddXY(data.Rows[x][(string)metaData["XValueMember"]],
                        (int)data.Rows[x][(string)metaData["YValueMembers"]] * (float)metaData["ScaleFactor"]);
                }
            }
        }

        /// <summary>
        /// Like DoBar, takes column 0 as X values and each later column as a series, but uses the
        /// raw column names without '~' parsing. styleMapping can turn a series into labelled
        /// columns ("Text") or stacked columns ("Bar"); any other series is a line. Requires at
        /// least one row.
        /// </summary>
        private void DoLineWithStyle(DataSet chartData, ChartType lineChartType, int fontSize, string tooltipText, string yAxisFormat, string labelText, Dictionary<string, int> colorMapping, Dictionary<string, string> styleMapping, string measurementUnit, bool hasDrilldown)
        {
            if (chartData == null || chartData.Tables == null || chartData.Tables.Count < 1 || chartData.Tables[0] == null || chartData.Tables[0].Rows == null || !(chartData.Tables[0].Rows.Count > 0))
            {
                this.SetNoData(fontSize);
                return;
            }

            Legend legend = new Legend();
            legend.Docking = Docking.Bottom;
            legend.Alignment = StringAlignment.Center;
            legend.IsTextAutoFit = true;
            legend.MaximumAutoSize = (float)40.0;
            this.Legends.Add(legend);

            this.ChartAreas.Add(new ChartArea());
            this.ChartAreas[0].AxisX.Interval = 1;
            this.ChartAreas[0].AxisX.LabelStyle.Angle = -45;
            this.ChartAreas[0].AxisY.LabelStyle.Format = yAxisFormat;

            if (fontSize > 0)
            {
                Font font = new Font("Calibri", fontSize, FontStyle.Regular);
                legend.Font = font;
                this.ChartAreas[0].AxisX.LabelStyle.Font = font;
                this.ChartAreas[0].AxisY.LabelStyle.Font = font;
            }

            if (lineChartType == ChartType.Line2D)
            {
                this.ChartAreas[0].Area3DStyle.Enable3D = false;
            }
            else
            {
                this.ChartAreas[0].Area3DStyle.Enable3D = true;
            }

            DataTable data = chartData.Tables[0];
            for (int x = 1; x < data.Columns.Count; ++x)
            {
                System.Data.DataColumn column = data.Columns[x];
                string _columnName = column.ColumnName;
                if (this.Series.FindByName(_columnName) == null)
                {
                    this.Series.Add(new System.Web.UI.DataVisualization.Charting.Series(_columnName));
                    this.Series[_columnName].ChartType = SeriesChartType.Line;
                    if (styleMapping != null && styleMapping.Count > 0)
                    {
                        if (styleMapping.ContainsKey(_columnName))
                        {
                            //default style to Line, then override for Text and Bar styles
                            if (styleMapping[_columnName] == "Text")
                            {
                                // "Text" series are drawn as columns that show each value as a
                                // label, formatted to two decimals with an "x" suffix, for example
                                // "1.50x".
                                this.Series[_columnName].ChartType = SeriesChartType.Column;
                                this.Series[_columnName].IsValueShownAsLabel = true;
                                this.Series[_columnName].LabelBackColor = Color.White;
                                this.Series[_columnName].LabelFormat = "{F2}x";
                            }
                            else if (styleMapping[_columnName] == "Bar") this.Series[_columnName].ChartType = SeriesChartType.StackedColumn;
                        }
                    }
                    this.Series[_columnName].ToolTip = tooltipText;
                    this.Series[_columnName].LegendText = labelText;
                    this.Series[_columnName].XValueType = ChartValueType.Auto;
                    // Sets a 5-pixel border width for every series.
                    this.Series[_columnName].BorderWidth = 5;
                    try
                    {
                        if (colorMapping != null && colorMapping.Count > 0)
                        {
                            System.Drawing.Color _color = new Color();
                            // Uses the same fallback key rule as DoBar: column index modulo map
                            // size. The mapped colour sets only the border colour, which is the
                            // line colour for line series.
                            _color = !(colorMapping.ContainsKey(_columnName)) ? Color.FromArgb(colorMapping[(x % colorMapping.Count).ToString()]) : Color.FromArgb(colorMapping[_columnName]);
                            this.Series[_columnName].BorderColor = Color.FromArgb(_color.R, _color.G, _color.B);
                        }
                        else
                        {
                            // With no colour mapping, "Text" series get a transparent fill so only
                            // their labels show. Any other series triggers a reapply of the custom
                            // palette to all series.
                            if (styleMapping != null && styleMapping.ContainsKey(_columnName) && styleMapping[_columnName] == "Text") this.Series[_columnName].Color = System.Drawing.Color.Transparent;
                            else
                            {
                                this.Palette = ChartColorPalette.None;
                                this.PaletteCustomColors = this.customPalette;
                                this.ApplyPaletteColors();
                            }
                        }
                    }
                    catch (KeyNotFoundException ex)
                    {
                        Log.Error(String.Format("MSChart DoLine: Color Mapping failed: {0}", ex.Message));
                    }
                }

                for (int y = 0; y < data.Rows.Count; ++y)
                {
                    this.Series[_columnName].Points.AddXY(data.Rows[y][0], data.Rows[y][x]);
                }

                // Show a single-point line as a large coloured marker
                if (this.Series[_columnName].ChartType == SeriesChartType.Line && data.Rows.Count == 1)
                {
                    // A line with a single point would show nothing, so the point gets a size-22
                    // circle marker instead. Its colour is taken from the palette by column, so
                    // column 1 uses the first entry and column 16 wraps back to it.
                    this.Series[_columnName].Points[0].MarkerStyle = MarkerStyle.Circle;
                    this.Series[_columnName].Points[0].MarkerSize = 22;
                    this.Series[_columnName].Points[0].MarkerColor = customPalette[(x - 1) % customPalette.Length];
                }

                // Added code to add the Drilldown
                if (hasDrilldown)
                {
                    // Set at series level, with the column index x and a fixed status 0, rather
                    // than per point as in DoBar.
                    this.Series[_columnName].MapAreaAttributes = "onclick=\"javascript:MSChartMouseClick($(this).parent().prev('img').attr('ID'), " + x + ", 0);document.body.style.cursor='default';\"";
                    this.Series[_columnName].MapAreaAttributes += "onmouseover=\"document.body.style.cursor='pointer';\"";
                    this.Series[_columnName].MapAreaAttributes += "onmouseout=\"document.body.style.cursor='default';\"";
                }
            }

            // Known data-size units get a fixed number of decimals, from KB with one to PB with
            // five. Any other unit keeps the format set from yAxisFormat, and uses "{F3}" only
            // when that is blank.
            switch (measurementUnit)
            {
                case "KB":
                    this.ChartAreas[0].AxisY.LabelStyle.Format = "{F1}";
                    break;
                case "MB":
                    this.ChartAreas[0].AxisY.LabelStyle.Format = "{F2}";
                    break;
                case "GB":
                    this.ChartAreas[0].AxisY.LabelStyle.Format = "{F3}";
                    break;
                case "TB":
                    this.ChartAreas[0].AxisY.LabelStyle.Format = "{F4}";
                    break;
                case "PB":
                    this.ChartAreas[0].AxisY.LabelStyle.Format = "{F5}";
                    break;
                default:
                    if (string.IsNullOrWhiteSpace(this.ChartAreas[0].AxisY.LabelStyle.Format))
                    {
                        this.ChartAreas[0].AxisY.LabelStyle.Format = "{F3}";
                    }
                    break;
            }
            // Appends the unit, so "GB" gives "{F3} GB".
            this.ChartAreas[0].AxisY.LabelStyle.Format += " " + measurementUnit;
            this.ChartAreas[0].AxisX.LabelStyle.Format = "{M/d}";

            if (yAxisFormat.Contains("{D}"))
            {
                // Update Y Axis to an interval of 1 for small totals (Dev006397)
                double MaxOfMaximumYDataPoints = 0;
                foreach (System.Web.UI.DataVisualization.Charting.Series SeriesMax in this.Series)
                {
                    // Uses the same small-total rule as DoBar: the sum of each series' maximum,
                    // when below 5, becomes the axis maximum with an interval of 1.
                    MaxOfMaximumYDataPoints += SeriesMax.Points.ToArray().Select(x => x.YValues[0]).ToArray().Max();
                }
                if (MaxOfMaximumYDataPoints < 5)
                {
                    this.ChartAreas[0].AxisY.Interval = 1; this.ChartAreas[0].AxisY.Maximum = MaxOfMaximumYDataPoints;
                }
            }
        }

        // Strips off the stack name from the column
        public static String ParseStackName(String colName)
        {
            String[] _parts = colName.Split('~');
            return _parts[_parts.Length - 1];
        }

        /// <summary>
        /// PerfMetrics, Pie and the two line kinds each have their own builder. The three bar kinds
        /// all go to DoBar, which also handles any other value.
        /// </summary>
        public enum ChartType { PerfMetrics, Pie, Bar2DStacked, Bar2DSide, Bar3DStacked, Line2D, Line3D }
    }
}
