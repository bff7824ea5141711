/*
 * Builds a server-rendered chart control from a DataSet and picks one of four layouts from the
 * requested chart type. The constructor sets size, anti-aliasing and a DPI-scaled font size. It
 * then passes the data to the pie, bar, line or performance-metrics builder. Each builder checks
 * its input and falls back to SetNoData, which draws an empty area with a red message title. The
 * builders fill the control's ChartAreas, Series and Legends collections and then address the area
 * they just added as ChartAreas[0], so that area must be the first one. Bar and line charts read
 * column 0 as the X value and each later column as one series. Series colors come from a color map
 * keyed by name or index, or from the custom palette when no map is given. Bar, line and pie
 * charts can attach image-map handlers that call a client-side MSChartMouseClick function.
 */
namespace System
{
    #region Referenced DLLs

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web.UI.DataVisualization.Charting;

    #endregion

    public partial class MSChart : Chart
    {
        #region Enum

        /// <summary>
        /// Selects the builder in the constructor's switch; any value not named there (the three
        /// bar types) goes to DoBar.
        /// </summary>
        public enum ChartType
        {
            PerfMetrics,
            Pie,
            Bar2DStacked,
            Bar2DSide,
            Bar3DStacked,
            Line2D,
            Line3D
        }
        #endregion

        /// <summary>
        /// Fallback view for missing or malformed data: one empty area and series so the chart can
        /// still render, plus a centered red title.
        /// </summary>
        private void SetNoData(int fontSize)
        {
            // Create a empty default chart area
            ChartAreas.Add(new ChartArea());

            //Add a empty dummy series
            Series.Add(new Series());
            BackImageAlignment = ChartImageAlignmentStyle.Center;


            Title tt = new Title("There is no data for this report");
            // The title doubles the scaled font size, or uses 16 when no DPI was given; for
            // example, a fontSize of 21 gives a 42-point title.
            tt.Font = new System.Drawing.Font("Calibri", (fontSize == 0 ? 16 : (fontSize * 2)), System.Drawing.FontStyle.Bold);
            tt.ForeColor = System.Drawing.Color.Red;

            Titles.Add(tt);
        }


        /// <summary>
        /// Our Constructor is to draw the charts
        /// </summary>
        /// <param name="chartData"></param>
        /// <param name="type"></param>
        public MSChart(DataSet chartData, ChartType type, int height, int width, int dpi, string tooltipText,
            string yAxisFormat, string labelText, Dictionary<string, int> colorMapping, Dictionary<string, string> styleMapping, bool hasDrilldown, string measurementUnit = "", Guid reportGuid = default(Guid), bool showLegend = true)
        {
            Height = height;
            Width = width;
            AntiAliasing = AntiAliasingStyles.All;
            TextAntiAliasingQuality = TextAntiAliasingQuality.High;
            // Renders as an img tag with an image map, which is what the MapAreaAttributes click
            // handlers set further down attach to.
            RenderType = RenderType.ImageTag;

            int fontSize = 0;

            if (dpi > 0)
            {
                // Scales a 16-point base from 72 DPI using integer math, so dpi 96 gives 16*96/72
                // = 21 and dpi 144 gives 32; a dpi of 0 or less leaves fontSize at 0, which every
                // builder reads as "keep default fonts".
                fontSize = (int)(16 * dpi / 72);
            }
            if (fontSize > 0)
            {
                Font.Size = (System.Web.UI.WebControls.FontUnit)fontSize;
            }

            // Line2D and Line3D share one builder, and the 3D flag is decided inside it from the
            // type.
            switch (type)
            {
                case ChartType.PerfMetrics:
                    DoPerfMetrics(chartData, fontSize, hasDrilldown);
                    break;

                case ChartType.Pie:
                    DoPie(chartData, fontSize, tooltipText, labelText, hasDrilldown);
                    break;

                case ChartType.Line2D:
                case ChartType.Line3D:
                    DoLineWithStyle(chartData, type, fontSize, tooltipText, yAxisFormat, labelText, colorMapping, styleMapping, measurementUnit, hasDrilldown);
                    break;
                default:
                    DoBar(chartData, type, fontSize, tooltipText, yAxisFormat, labelText, colorMapping, hasDrilldown, measurementUnit, reportGuid, showLegend);
                    break;
            }
        }

        #region DoPie

        /// <summary>
        /// Draws one exploded 3D pie slice per row of table 0, with the label in column 0, the
        /// value in column 1 and an integer ARGB color in column 2.
        /// </summary>
        private void DoPie(DataSet chartData, int fontSize, string tooltipText, string labelText, bool hasDrilldown)
        {
            // Needs at least one row with three columns, because every row reads a color from
            // column 2.
            if (chartData == null || chartData.Tables == null || chartData.Tables.Count < 1 || chartData.Tables[0] == null || chartData.Tables[0].Rows == null || chartData.Tables[0].Rows.Count <= 0 || chartData.Tables[0].Rows[0].ItemArray.Length < 3)
            {
                SetNoData(fontSize);
                return;

            }

            // The legend is docked under the pie and may take up to 40 percent of the chart to fit
            // wrapped text.
            Legend pieLegend = new Legend();
            pieLegend.Docking = Docking.Bottom;
            pieLegend.Alignment = System.Drawing.StringAlignment.Center;
            pieLegend.TextWrapThreshold = 100;    // To auto fit the legend text
            pieLegend.IsTextAutoFit = true;
            pieLegend.MaximumAutoSize = 40;

            Series series = new Series("Data");

            series.ChartType = SeriesChartType.Pie;

            // Connecting Lines Between Labels and Data Points 
            series["PieLabelStyle"] = "Disabled";
            series["PieLineColor"] = "Black";

            DataTable dt = chartData.Tables[0];

            // Add data into the Series
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The label from column 0 becomes the slice's X value and column 1 its size; AddXY
                // appends, so Points[i] on the next lines is the point just added.
                series.Points.AddXY(dt.Rows[i][0], dt.Rows[i][1]);

                // Explode the point
                series.Points[i]["Exploded"] = "True";
                // The color column is read through its string form, so it must hold an integer
                // text such as "-16776961"; the next line rebuilds the color from R, G and B only,
                // which forces it fully opaque.
                System.Drawing.Color c = System.Drawing.Color.FromArgb(Convert.ToInt32(dt.Rows[i][2].ToString()));
                series.Points[i].Color = System.Drawing.Color.FromArgb(c.R, c.G, c.B);

                if (hasDrilldown)
                {
                    // Passes the image ID of the img element just before the map's parent, the
                    // slice index i and a status of 0 to the client-side handler.
                    series.Points[i].MapAreaAttributes = "onclick=\"javascript:MSChartMouseClick($(this).parent().prev('img').attr('ID'), " + i.ToString() + ", 0);document.body.style.cursor='default';\"";
                    series.Points[i].MapAreaAttributes += "onmouseover=\"document.body.style.cursor='pointer';\"";
                    series.Points[i].MapAreaAttributes += "onmouseout=\"document.body.style.cursor='default';\"";
                }

            }

            // One tooltip and one legend text apply to the whole series, not to each slice.
            series.ToolTip = tooltipText;
            series.LegendText = labelText;

            // Create a default chart area
            ChartAreas.Add(new ChartArea());

            // Put the chart in 3D
            ChartAreas[0].Area3DStyle.Enable3D = true;
            // Tilts the 3D pie 45 degrees so the exploded slices are visible.
            ChartAreas[0].Area3DStyle.Inclination = 45;

            // Fonts are replaced only when a DPI was supplied; otherwise the chart defaults stay.
            if (fontSize > 0)
            {
                System.Drawing.Font f = new System.Drawing.Font("Calibri", fontSize, System.Drawing.FontStyle.Regular);
                series.Font = f;
                pieLegend.Font = f;

                ChartAreas[0].AxisX.LabelStyle.Font = f;
                ChartAreas[0].AxisY.LabelStyle.Font = f;
            }

            // Add Legend
            Legends.Add(pieLegend);

            // Add Series
            Series.Add(series);
        }

        #endregion DoPie

        #region DoBar

        /// <summary>
        /// Draws a column chart from table 0: column 0 is the X label, and each remaining column
        /// becomes a series whose legend order follows column order.
        /// </summary>
        private void DoBar(DataSet chartData, ChartType barType, int fontSize, string tooltipText, string yAxisFormat, string labelText, Dictionary<string, int> colorMapping, bool hasDrilldown, string measurementUnit, Guid reportGuid, bool showLegend)
        {
            // Unlike the pie, any row count above zero is enough; the column count is not checked,
            // so a table with only a label column yields no series.
            if (chartData == null || chartData.Tables == null || chartData.Tables.Count < 1 || chartData.Tables[0] == null || chartData.Tables[0].Rows == null || chartData.Tables[0].Rows.Count <= 0)
            {
                SetNoData(fontSize);
                return;
            }

            // Create a bar chart legend
            Legend barLegend = new Legend();
            barLegend.Docking = Docking.Bottom;
            barLegend.Alignment = System.Drawing.StringAlignment.Center;
            barLegend.IsTextAutoFit = true;
            barLegend.MaximumAutoSize = 40;


            // The legend is added before any series, and it may be removed again at the end when
            // there are many series.
            Legends.Add(barLegend);
            Series barSeries = new Series("Data");
            DataTable dt = chartData.Tables[0];

            // Clean up the column names and drop the drilldown columns
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                System.Data.DataColumn dc = dt.Columns[i];
                // A name like "a~b" becomes "b", the part after the last '~'. Two columns that end
                // in the same part collide: the later one keeps its full column name, and the
                // FindByName test below then merges their points into one series.
                if (dc.ColumnName.Contains("~"))
                {
                    string stackName = ParseStackName(dc.ColumnName);
                    if (!dt.Columns.Contains(stackName))
                        dc.ColumnName = stackName;
                    dc.Caption = stackName;
                }

                // Drilldown and label ID columns are helper data and must not be drawn; i-- keeps
                // the loop from skipping the column that shifts into the removed slot.
                if (dc.ColumnName == SharedCommon.Constants.ChartColumns.DrilldownId || dc.ColumnName == SharedCommon.Constants.ChartColumns.LabelId)
                {
                    dt.Columns.Remove(dc);
                    i--;
                }
            }

            // Every axis setting below refers to ChartAreas[0], which is this area.
            ChartAreas.Add(new ChartArea());

            // Set the labels angle
            ChartAreas[0].AxisX.Interval = 1;
            ChartAreas[0].AxisX.LabelStyle.Angle = -45;

            ChartAreas[0].AxisY.LabelStyle.Format = yAxisFormat;

            // A percent format caps the Y axis at 100. The check uses the caller's yAxisFormat,
            // even though the Y label format is overwritten later from the measurement unit.
            if (yAxisFormat.Contains("%"))
            {
                ChartAreas[0].AxisY.Maximum = 100;
            }

            if (fontSize > 0)
            {
                System.Drawing.Font f = new System.Drawing.Font("Calibri", fontSize, System.Drawing.FontStyle.Regular);
                barSeries.Font = f;
                barLegend.Font = f;

                ChartAreas[0].AxisX.LabelStyle.Font = f;
                ChartAreas[0].AxisY.LabelStyle.Font = f;
            }
            // The three cases differ only in the 2D/3D flag and in side-by-side columns for
            // Bar2DSide; both stacked types use StackedColumn.
            SeriesChartType barSeriesChartType = SeriesChartType.StackedColumn;
            if (barType == ChartType.Bar2DSide)
            {
                barSeriesChartType = SeriesChartType.Column;
                ChartAreas[0].Area3DStyle.Enable3D = false;
            }
            else if (barType == ChartType.Bar2DStacked)
            {
                barSeriesChartType = SeriesChartType.StackedColumn;
                ChartAreas[0].Area3DStyle.Enable3D = false;
            }
            else
            {
                barSeriesChartType = SeriesChartType.StackedColumn;
                ChartAreas[0].Area3DStyle.Enable3D = true;
            }

            // Create a series for each data range (starting at 1, 0 is the label)
            for (int i = 1; i < dt.Columns.Count; i++)
            {
                // In stack bar, the order for legend would follow the series add  
                //default
                string s = dt.Columns[i].ColumnName.Contains("~") ? ParseStackName(dt.Columns[i].ColumnName) : dt.Columns[i].ColumnName;

                // The click status comes from the series name. Success, "Partial Success" and
                // Failure map to their drilldown codes, and any other name keeps 0.
                int drilldownStatus = 0;
                switch (s)
                {
                    case SharedCommon.Constants.ReportStatus.Success:
                        drilldownStatus = (int)SharedCommon.Constants.DrilldownStatus.Success;
                        break;
                    case "Partial Success":
                        drilldownStatus = (int)SharedCommon.Constants.DrilldownStatus.Partial;
                        break;
                    case SharedCommon.Constants.ReportStatus.Failure:
                        drilldownStatus = (int)SharedCommon.Constants.DrilldownStatus.Failure;
                        break;
                }

                // A series is created only for a name not yet seen, so columns that share a name
                // after ParseStackName add their points to the existing series.
                if (Series.FindByName(s) == null)
                {
                    Series.Add(new Series(s));
                    Series[s].ChartType = barSeriesChartType;
                    Series[s].ToolTip = tooltipText;
                    Series[s].LegendText = labelText;
                    Series[s].XValueType = ChartValueType.Auto;

                    try
                    {
                        if (colorMapping != null && colorMapping.Count > 0)
                        {
                            // Uses the color for the series name, or else the entry keyed by the
                            // column index modulo the map size as a string; for example, with 15
                            // entries, column 17 looks up key "2". A missing key throws
                            // KeyNotFoundException, which is caught below.
                            System.Drawing.Color c = new System.Drawing.Color();
                            //force custom colors
                            //only populate the colors in the series that correspond to the words in our xml file
                            //we need to cover the case where that series doesnt exist (e.g. no partial successes exist)
                            //we are using index to jump between the colors


                            // set the initial value for the color; the extra logic is there to make VS happy.
                            c = colorMapping.ContainsKey(s) ?
                                // use what is in our color mapping
                                System.Drawing.Color.FromArgb(colorMapping[s]) :
                                // revert to “regular” 15-color mapping
                                System.Drawing.Color.FromArgb(colorMapping[(i % colorMapping.Count).ToString()]);

                            //if we have a color for this data series, use it, otherwise we just passthru the original series color
                            Series[s].Color = System.Drawing.Color.FromArgb(c.R, c.G, c.B);
                        }
                        else
                        {
                            // apparently no color mapping is available
                            Palette = ChartColorPalette.None;
                            // Without a color map, switches to the 15-color customPalette;
                            // ApplyPaletteColors then assigns palette colors to the series present
                            // so far, and it runs again for each new series.
                            PaletteCustomColors = customPalette;
                            ApplyPaletteColors();
                        }
                    }
                    catch (KeyNotFoundException ex)
                    {
                        // A failed color lookup is only logged, and the series keeps whatever
                        // color it already has.
                        Common.Log.Error(string.Format("MSChart DoBar: Color Mapping failed: {0}", ex.Message));
                    }
                }

                // add in each column in turn
                for (int r = 0; r < dt.Rows.Count; r++)
                {
                    // We cannot use DateTime object as first argument for X value because
                    // we would like to keep 'DisplayString' columns for data we use on tooltip
                    // or any other use. Therefore AddXY has hardcoded 'object' type for first
                    // argument X value.
                    Series[s].Points.AddXY(dt.Rows[r][0], dt.Rows[r][i]);
                    // Every bar point gets a click handler with its row index r and the status
                    // derived above, whether or not hasDrilldown is set.
                    Series[s].Points[r].MapAreaAttributes = "onclick=\"javascript:MSChartMouseClick($(this).parent().prev('img').attr('ID'), " + r.ToString() + ", " + drilldownStatus.ToString() + ");document.body.style.cursor='default';\"";
                    Series[s].Points[r].MapAreaAttributes += "onmouseover=\"document.body.style.cursor='pointer';\"";
                    Series[s].Points[r].MapAreaAttributes += "onmouseout=\"document.body.style.cursor='default';\"";
                }
            }

            // Chooses decimal places from the measurement unit: counts and byte or second totals
            // get 0, KB gets 1, Hours, Minutes and MB get 2, TB gets 4, and any other unit or null
            // gets 3.
            if (measurementUnit == null)
            {
                ChartAreas[0].AxisY.LabelStyle.Format = "{F3}";
            }
            else
            {
                switch (measurementUnit)
                {
                    case "":
                    case "Volumes":
                    case "Clients":
                    case "Bytes":
                    case "Media Volumes":
                    case "Jobs":
                    case "Seconds":
                    case "Errors":
                        ChartAreas[0].AxisY.LabelStyle.Format = "{F0}";
                        break;
                    case "Hours":
                    case "Minutes":
                        ChartAreas[0].AxisY.LabelStyle.Format = "{F2}";
                        break;
                    case "KB":
                        ChartAreas[0].AxisY.LabelStyle.Format = "{F1}";
                        break;
                    case "MB":
                        ChartAreas[0].AxisY.LabelStyle.Format = "{F2}";
                        break;
                    case "TB":
                        ChartAreas[0].AxisY.LabelStyle.Format = "{F4}";
                        break;
                    default:
                        ChartAreas[0].AxisY.LabelStyle.Format = "{F3}";
                        break;
                }
            }

            // Appends the unit after a space, so "MB" becomes "{F2} MB" and an empty unit leaves
            // "{F0} " with a trailing space.
            ChartAreas[0].AxisY.LabelStyle.Format = string.Format("{0} {1}", 
                ChartAreas[0].AxisY.LabelStyle.Format, measurementUnit);

            //bug: for hourly data, the date is displayed twice - modified here for consitency
            ChartAreas[0].AxisX.LabelStyle.Format = "{M/d}";

            //if we are charting days and there are fewer than 5 days of data, only show 1 day intervals
            if (yAxisFormat.Contains("{D}"))
            {
                // Adds up the largest Y value of each series; for example, series peaking at 1 and
                // 2 give 3, so the axis runs 0 to 3 in steps of 1.
                double max = 0;
                foreach (Series ser in Series)
                {
                    max += (ser.Points.Select(x => x.YValues[0])).ToArray().Max();
                }
                if (max < 5)
                {
                    ChartAreas[0].AxisY.Interval = 1;
                    ChartAreas[0].AxisY.Maximum = max;
                }
            }

            // The legend is dropped only when showLegend is false and either the report is the
            // largest-targets report or more than 50 series were created; otherwise it stays.
            if (reportGuid == SharedCommon.Constants.ReportGUIDs.LargestTargets || Series.Count > 50)
            {
                if (!showLegend)
                    Legends.Remove(barLegend);
            }
        }

        #endregion DoBar

        #region DoPerfMetrics

        /// <summary>
        /// Builds stacked time-based panels. Row g of table 0 configures one graph, and its points
        /// come from table g+1. The config columns are read by name with exact-type casts, so
        /// NewArea and Is3D must hold Int32 values, ChartType must hold an Int32 SeriesChartType
        /// value, and ScaleFactor must hold a Single.
        /// </summary>
        private void DoPerfMetrics(DataSet chartData, int fontSize, bool hasDrilldown)
        {
            // Requires exactly one data table per config row, so three config rows need four
            // tables, and the first data table must have rows.
            if (chartData == null || chartData.Tables == null || chartData.Tables.Count < 2 || chartData.Tables[0] == null || chartData.Tables[0].Rows == null || (chartData.Tables[0].Rows.Count) + 1 != chartData.Tables.Count || chartData.Tables[1].Rows.Count <= 0)
            {
                SetNoData(fontSize);
                return;
            }

            // Loop through the graph config to determine how many chart sections there are (tables one through n)
            int graphCount = Math.Min(chartData.Tables.Count, chartData.Tables[0].Rows.Count);
            // After the check above, graphCount equals the config row count, so each row is
            // visited once.
            for (int g = 0; g < graphCount; g++)
            {
                // This contains the configuration for that graph section
                DataRow drGraph = chartData.Tables[0].Rows[g];

                // This contains the chart data for that graph section
                DataTable dtGraph = chartData.Tables[g + 1];

                // The first graph always opens an area; later graphs open a new area only when
                // NewArea is 1, otherwise they draw into the last area added.
                if ((int)drGraph["NewArea"] == 1 || g == 0)
                {
                    // Add a new chart area (divide space with one line chart area plus one for every column type)

                    // Create Chart areas
                    ChartArea area = new ChartArea();
                    area.Name = g.ToString();
                    area.Position.Width = 100;
                    // Each area takes an equal integer share of the height: with 3 graphs, 100/3 =
                    // 33, placed at Y offsets 0, 33 and 66. Rows that share an area still count
                    // toward graphCount, which leaves blank bands.
                    area.Position.Height = (int)(100 / graphCount);
                    area.Position.X = 0;
                    area.Position.Y = g * area.Position.Height;

                    if (g != 0)
                    {
                        // Areas are named by their row index, so later areas line up their axes
                        // with the first area, which is named "0".
                        area.AlignWithChartArea = "0";
                    }

                    ChartAreas.Add(area);
                    area.AxisX.Title = (string)drGraph["AxisXTitle"];
                    area.AxisY.Title = (string)drGraph["AxisYTitle"];

                    if (fontSize > 0)
                    {
                        System.Drawing.Font f = new System.Drawing.Font("Calibri", fontSize, System.Drawing.FontStyle.Regular);

                        area.AxisX.LabelAutoFitMinFontSize = fontSize;
                        area.AxisY.LabelAutoFitMinFontSize = fontSize;
                        area.AxisX.TitleFont = f;
                        area.AxisY.TitleFont = f;
                    }

                    area.AxisX.LabelStyle.Format = "MM/dd/yy H:mm";

                    if ((int)drGraph["Is3D"] == 1)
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

                    // Add a usuable chart series for the grid
                    Series gridSeries = new Series();
                    {
                        gridSeries.ChartArea = ChartAreas[ChartAreas.Count - 1].Name;

                        //use DataPoints since we know how many we will have
                        gridSeries.Points.AddXY(drGraph["StartTime"], 0);
                        // Two zero-valued points at the configured start and end times make the
                        // area's X axis span the full time window even where data is sparse.
                        gridSeries.Points.AddXY(drGraph["EndTime"], 0);

                        gridSeries.Color = System.Drawing.Color.Black;
                        Series.Add(gridSeries);
                    }
                }

                // Create a chart series for each configuration
                Series series = new Series();
                {
                    // The series goes into the most recently added area, which is either the area
                    // opened for this row or an earlier one it shares.
                    series.ChartArea = ChartAreas[ChartAreas.Count - 1].Name;
                    Series.Add(series);

                    // Casts the stored integer straight to the chart type enum, so the config
                    // holds numeric SeriesChartType values.
                    series.ChartType = (SeriesChartType)drGraph["ChartType"];
                    series.XValueMember = (string)drGraph["XValueMember"];
                    series.XValueType = ChartValueType.Auto;
                    series.YValueMembers = (string)drGraph["YValueMembers"];
                    series.YValueType = ChartValueType.Auto;

                    // Add data into the Series
                    for (int i = 0; i < dtGraph.Rows.Count; i++)
                    {
                        // The X value is read from the column named by XValueMember. The Y value
                        // is unboxed as Int32 and scaled, so a value of 250 with a ScaleFactor of
                        // 0.5 plots 125.
                        series.Points.AddXY(dtGraph.Rows[i][(string)drGraph["XValueMember"]], (int)(dtGraph.Rows[i][(string)drGraph["YValueMembers"]]) * (float)(drGraph["ScaleFactor"]));
                    }
                }
            }
        }
        #endregion DoPerfMetrics

        #region DoLineWithStyle

        /// <summary>
        /// Draws one series per data column of table 0 against the column 0 X values. Lines are the
        /// default, and styleMapping can turn a series into labeled columns ("Text") or stacked
        /// columns ("Bar").
        /// </summary>
        private void DoLineWithStyle(DataSet chartData, ChartType lineChartType, int fontSize, string tooltipText, string yAxisFormat, string labelText, Dictionary<string, int> colorMapping, Dictionary<string, string> styleMapping, string measurementUnit, bool hasDrilldown)
        {
            // Any non-empty table 0 passes the check; with no column after the X column, the chart
            // shows only an empty area and legend.
            if (chartData == null || chartData.Tables == null || chartData.Tables.Count < 1 || chartData.Tables[0] == null || chartData.Tables[0].Rows == null || chartData.Tables[0].Rows.Count <= 0)
            {
                SetNoData(fontSize);
                return;
            }

            // Same legend placement as the bar chart; this legend is never removed.
            Legend lineLegend = new Legend();
            lineLegend.Docking = Docking.Bottom;
            lineLegend.Alignment = System.Drawing.StringAlignment.Center;
            lineLegend.IsTextAutoFit = true;
            lineLegend.MaximumAutoSize = 40;
            Legends.Add(lineLegend);

            ChartAreas.Add(new ChartArea());

            // Set the labels angle
            ChartAreas[0].AxisX.Interval = 1;
            ChartAreas[0].AxisX.LabelStyle.Angle = -45;
            ChartAreas[0].AxisY.LabelStyle.Format = yAxisFormat;

            if (fontSize > 0)
            {
                System.Drawing.Font f = new System.Drawing.Font("Calibri", fontSize, System.Drawing.FontStyle.Regular);

                lineLegend.Font = f;
                ChartAreas[0].AxisX.LabelStyle.Font = f;
                ChartAreas[0].AxisY.LabelStyle.Font = f;
            }

            // Only Line2D turns 3D off, so any other type reaching this method draws in 3D.
            if (lineChartType == ChartType.Line2D)
            {
                ChartAreas[0].Area3DStyle.Enable3D = false;
            }
            else
            {
                ChartAreas[0].Area3DStyle.Enable3D = true;
            }

            DataTable dt = chartData.Tables[0];

            // Create a series for each Y value column (starting at 1, 0 is the X value)
            for (int c = 1; c < dt.Columns.Count; c++)
            {
                // Column names are used unchanged here; unlike DoBar, '~' parts are not stripped.
                string s = dt.Columns[c].ColumnName;

                if (Series.FindByName(s) == null)
                {
                    Series.Add(new Series(s));

                    Series[s].ChartType = SeriesChartType.Line;

                    // A "Text" series becomes columns labeled with their value to two decimals
                    // followed by "x", such as "1.50x". Unknown style values leave the series as a
                    // line.
                    if (styleMapping != null && styleMapping.Count > 0 && styleMapping.ContainsKey(s))
                    {
                        if (styleMapping[s] == "Text")
                        {
                            Series[s].ChartType = SeriesChartType.Column;
                            Series[s].IsValueShownAsLabel = true;
                            Series[s].LabelBackColor = System.Drawing.Color.White;
                            Series[s].LabelFormat = "{F2}x";
                        }
                        else if (styleMapping[s] == "Bar")
                        {
                            Series[s].ChartType = SeriesChartType.StackedColumn;
                        }
                    }

                    Series[s].ToolTip = tooltipText;
                    Series[s].LegendText = labelText;
                    Series[s].XValueType = ChartValueType.Auto;
                    // A width of 5 sets a thick border, or line, on every series.
                    Series[s].BorderWidth = 5;

                    try
                    {
                        // Color lookup works as in DoBar, with the column index c as the fallback
                        // key, but the result sets BorderColor. A "Text" series without a color
                        // map instead gets a transparent fill so only its border shows.
                        if (colorMapping != null && colorMapping.Count > 0)
                        {
                            System.Drawing.Color color = new System.Drawing.Color();
                            color = colorMapping.ContainsKey(s) ?
                                // use what is in our color mapping
                                System.Drawing.Color.FromArgb(colorMapping[s]) :
                                // revert to “regular” 15-color mapping
                                System.Drawing.Color.FromArgb(colorMapping[(c % colorMapping.Count).ToString()]);

                            //if we have a color for this data series, use it, otherwise we just passthru the original series color
                            Series[s].BorderColor = System.Drawing.Color.FromArgb(color.R, color.G, color.B);
                        }
                        else if (styleMapping != null && styleMapping.ContainsKey(s) && styleMapping[s] == "Text")
                        {
                            //if we are using style mapping with Text, it is the Border that counts
                            Series[s].Color = System.Drawing.Color.Transparent;
                        }
                        else
                        {
                            // No color map and no "Text" style: palette colors are applied to the
                            // series present so far.
                            Palette = ChartColorPalette.None;
                            PaletteCustomColors = customPalette;
                            ApplyPaletteColors();
                        }
                    }
                    catch (KeyNotFoundException ex)
                    {
                        Common.Log.Error(string.Format("MSChart DoLine: Color Mapping failed: {0}", ex.Message));
                    }
                }

                // Add in each value in turn
                for (int r = 0; r < dt.Rows.Count; r++)
                {
                    // Appends one point per row, so Points[0] below is the value from the first
                    // row.
                    Series[s].Points.AddXY(dt.Rows[r][0], dt.Rows[r][c]);
                }

                // A line series with a single row has nothing to connect, so its only point is
                // drawn as a size-22 circle. The color comes from the palette by column; for
                // example, c = 16 wraps to palette entry 0.
                if (Series[s].ChartType == SeriesChartType.Line && dt.Rows.Count == 1)
                {
                    Series[s].Points[0].MarkerStyle = MarkerStyle.Circle;
                    Series[s].Points[0].MarkerSize = 22;
                    Series[s].Points[0].MarkerColor = customPalette[(c - 1) % customPalette.Length];
                }

                // Add the drilldown handlers for the series
                if (hasDrilldown)
                {
                    // Unlike bars, the handler is set on the whole series and passes the column
                    // index c with status 0, and only when hasDrilldown is true.
                    Series[s].MapAreaAttributes = "onclick=\"javascript:MSChartMouseClick($(this).parent().prev('img').attr('ID'), " + c.ToString() + ", 0);document.body.style.cursor='default';\"";
                    Series[s].MapAreaAttributes += "onmouseover=\"document.body.style.cursor='pointer';\"";
                    Series[s].MapAreaAttributes += "onmouseout=\"document.body.style.cursor='default';\"";
                }
            }

            // Byte units from KB to PB get one more decimal place per step, KB 1 through PB 5.
            // Other units keep the caller's yAxisFormat unless it is blank, in which case they
            // fall back to "{F3}".
            switch (measurementUnit)
            {
                case "KB":
                    ChartAreas[0].AxisY.LabelStyle.Format = "{F1}";
                    break;
                case "MB":
                    ChartAreas[0].AxisY.LabelStyle.Format = "{F2}";
                    break;
                case "GB":
                    ChartAreas[0].AxisY.LabelStyle.Format = "{F3}";
                    break;
                case "TB":
                    ChartAreas[0].AxisY.LabelStyle.Format = "{F4}";
                    break;
                case "PB":
                    ChartAreas[0].AxisY.LabelStyle.Format = "{F5}";
                    break;
                default:
                    if (String.IsNullOrWhiteSpace(ChartAreas[0].AxisY.LabelStyle.Format))
                    {
                        ChartAreas[0].AxisY.LabelStyle.Format = "{F3}";
                    }
                    break;
            }
            
            // Appends the unit after a space; for example, "GB" gives "{F3} GB".
            ChartAreas[0].AxisY.LabelStyle.Format = string.Format("{0} {1}", ChartAreas[0].AxisY.LabelStyle.Format, measurementUnit);

            //bug: for hourly data, the date is displayed twice- modified here for consitency
            ChartAreas[0].AxisX.LabelStyle.Format = "{M/d}";

            //if we are charting days and there are fewer than 5 days of data, only show 1 day intervals
            if (yAxisFormat.Contains("{D}"))
            {
                // As in DoBar, the per-series maxima are summed, and a total below 5 sets the Y
                // axis to steps of 1 ending at that total.
                double max = 0;
                foreach (Series ser in Series)
                {
                    max += (ser.Points.Select(x => x.YValues[0])).ToArray().Max();
                }
                if (max < 5)
                {
                    ChartAreas[0].AxisY.Interval = 1;
                    ChartAreas[0].AxisY.Maximum = max;
                }
            }
        }

        #endregion DoLineWithStyle
    }
}
