/*
 * Serves report grids, charts and row selections from per-report SQLite caches as session-enabled
 * web methods on one part of the SelrifenUI partial class. Each grid-facing method follows a
 * similar path. It resolves the window's criteria and saved-report info, gets a SQLite connection
 * from ObtainReportDataSet, and queries the reportData, reportDataIndex, reportDataSummary and
 * reportDataGroups tables. Charts build a DataSet from reportData and keep it in the session
 * container, keyed by window, instance and derived report, so a resize can redraw without querying
 * again. Saved reports and list criteria are looked up under the window's GUID first and then
 * under Guid.Empty, which acts as the shared default slot.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Linq;
using System.Diagnostics;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Text;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.Script.Services;
using System.Web.Script.Serialization;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.UI;
using System.Web.UI.DataVisualization.Charting;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Xml.Schema;
using SharedCommon;
using SharedCommon.Constants;
using TormeVan.DTO;
using System.Text.RegularExpressions;
using log4net;
using Common;
using Common.Extensions;
using ChartType = System.MSChart.ChartType;

namespace TormeVan
{
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public partial class SelrifenUI : ScriptingWebService, IReadOnlySessionState, IRequiresSessionState
    {
        /// <summary>
        /// Builds the chart control from the cached report data. On a resize with a cached DataSet
        /// for this window, instance and report, it reuses that DataSet. Otherwise it queries
        /// reportData again, reshapes bar-chart data, and replaces the cache. It then applies
        /// colour and style maps, pie drilldown, and date-axis settings for trend grouping units.
        /// </summary>
        private static MSChart RenderChart(Guid windowGuid, string instanceID, Guid derivedReportGuid, SQLiteConnection sqliteConn,
                                           Dictionary<string, global::Entities.QueryCriteriaItem> criteria,
                                           ChartType type, int height, int width,
                                           int dpi, String tooltipText, String yAxisFormat,
                                           String labelText, String colorMapping,
                                           string styleMapping, bool hasDrilldown, string chartContainerID, 
                                           bool isResizeEvent, string measurementUnit)
        {
            var dataSet = new DataSet();
            // Resize events reuse the cached DataSet so dragging a chart's size does not run the
            // SQLite query again.
            if (isResizeEvent &&
                Common.SessionHelper.SessionHelper.Container.HasCachedChartDataSet(windowGuid, instanceID, derivedReportGuid))
                dataSet = Common.SessionHelper.SessionHelper.Container.GetCachedChartDataSet(windowGuid, instanceID, derivedReportGuid);

            // A non-resize call, or a resize with nothing cached, always rebuilds. If sqliteConn
            // is null here, an empty DataSet is still cached and drawn.
            if (!isResizeEvent ||
                !Common.SessionHelper.SessionHelper.Container.HasCachedChartDataSet(windowGuid, instanceID, derivedReportGuid))
            {
                // The cache is cleared by window and instance only, without the derived report
                // GUID, before the new DataSet is added for this report.
                Common.SessionHelper.SessionHelper.Container.ClearCachedChartDataSet(windowGuid, instanceID);
                if (sqliteConn != null)
                {
                    // Selects every column except the primary key, so the key column never becomes
                    // a chart series or value.
                    var fieldsWithoutPK = global::Common.Utils.GetCsvColumnsMinusPK(sqliteConn, null);
                    var cmd = sqliteConn.CreateCommand();
                    cmd.CommandText = "SELECT " + fieldsWithoutPK + " FROM reportData";
                    var dataAdapter = new SQLiteDataAdapter(cmd);
                    dataSet.Reset();
                    dataAdapter.Fill(dataSet);
                    // SQLiteDataAdapter.Fill names its first result table "Table". Renaming it to
                    // "Data" gives MSChart the table name it receives here for every chart.
                    dataSet.Tables["Table"].TableName = "Data";
                    // The connection is closed once the data is in memory, so later statements in
                    // this method never touch SQLite.
                    sqliteConn.Close();
                }

                // Only the three bar variants are passed to the remote transform. Every other
                // chart type uses the reportData columns as queried.
                if (type == ChartType.Bar2DSide || type == ChartType.Bar2DStacked || type == ChartType.Bar3DStacked)
                {
                    // If the transform throws, dataSet keeps the untransformed query result, and
                    // that result is what gets cached and drawn.
                    try
                    {
                        dataSet = TransformBarDataSet(windowGuid, dataSet, derivedReportGuid, instanceID, criteria);
                    }
                    catch
                    {
                    }
                }
                // Caching happens after the bar transform, so a later resize reuses the already
                // reshaped data.
                Common.SessionHelper.SessionHelper.Container.AddCachedChartDataSet(windowGuid, instanceID, derivedReportGuid, dataSet);
            }

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // colorMapping and styleMapping arrive as JSON object strings. They are turned into
            // name-to-int and name-to-string dictionaries for MSChart.
            var colorMapDictionary = (Dictionary<string, int>)serializer.Deserialize(colorMapping, typeof(Dictionary<string, int>));
            var styleMapDictionary = (Dictionary<string, string>)serializer.Deserialize(styleMapping, typeof(Dictionary<string, string>));
            var chart = new MSChart(dataSet, type, height, width, dpi, tooltipText, yAxisFormat, labelText, colorMapDictionary, styleMapDictionary, hasDrilldown, measurementUnit, derivedReportGuid, false);
            // A pie with drilldown and no titles gets a click handler on the whole chart. It calls
            // DoGotoDrillDown with the container ID and three zeros, and shows a pointer cursor.
            if (type == ChartType.Pie && hasDrilldown && chart.Titles.Count <= 0)
            {
                chart.Attributes["onclick"] = "DoGotoDrillDown('" + chartContainerID + "', " + "0, 0, 0)";
                chart.Style.Add(HtmlTextWriterStyle.Cursor, "pointer");
            }

            // BackupTrendsUnits holds the trend grouping unit as the first value of its criteria
            // item, cast to ETrendsGroupingUnits. Days keeps the chart's own axis settings.
            if (criteria != null && criteria.ContainsKey("BackupTrendsUnits"))
            {
                TrendsGroupingUnits.ETrendsGroupingUnits formatter = (TrendsGroupingUnits.ETrendsGroupingUnits)criteria["BackupTrendsUnits"].Values.First();
                if (formatter != TrendsGroupingUnits.ETrendsGroupingUnits.Days)
                {
                    if (formatter == TrendsGroupingUnits.ETrendsGroupingUnits.Weeks)
                    {
                        chart.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Weeks;
                    }
                    else if (formatter == TrendsGroupingUnits.ETrendsGroupingUnits.Months)
                    {
                        // For monthly grouping the code scans all series to find the smallest and
                        // largest X value, which MSChart holds as OLE Automation dates.
                        chart.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Months;

                        // minX starts at Double.MaxValue and maxX at 0. If no series has points,
                        // both stay at these seeds, their integer parts differ, and no axis range
                        // is set.
                        double minX = Double.MaxValue;
                        double maxX = 0.0;
                        foreach (Series s in chart.Series)
                        {
                            if (s.Points != null && s.Points.Count > 0)
                            {
                                double max = s.Points.Select(d => d.XValue).ToArray().Max();
                                if (max > maxX)
                                {
                                    maxX = max;
                                }

                                double min = s.Points.Select(d => d.XValue).ToArray().Min();
                                if (min < minX)
                                {
                                    minX = min;
                                }
                            }
                        }

                        // When all points fall on the same whole OA day, a month axis would have
                        // no span. The range is widened by one month on each side. For example, if
                        // minX = maxX = 45000.5, the axis runs from one calendar month before that
                        // date to one month after it.
                        if ((int)minX == (int)maxX)
                        {
                            DateTime min = DateTime.FromOADate(minX).AddMonths(-1);
                            DateTime max = DateTime.FromOADate(maxX).AddMonths(1);
                            chart.ChartAreas[0].AxisX.Minimum = min.ToOADate();
                            chart.ChartAreas[0].AxisX.Maximum = max.ToOADate();
                        }
                    }
                    // Weeks, Months and any other non-Days unit all get an interval of 1, so one
                    // label or gridline appears per week or month.
                    chart.ChartAreas[0].AxisX.Interval = 1;
                }
            }
            return chart;
        }

        /// <summary>
        /// Renders the chart control to an HTML string through a StringWriter-backed
        /// HtmlTextWriter. The returned markup is the control's rendered output.
        /// </summary>
        private static string RenderChartHtml(MSChart chart)
        {
            var sb = new StringBuilder();

            // GenerateId gives a hex string used as the image-map name passed to the usemap
            // attribute.
            var ID = GenerateId();

            var sw = new StringWriter();


            using (var htw = new HtmlTextWriter(sw))
            {
                // Static client IDs make the rendered element ID exactly the string set below. The
                // GUID in "N" format gives each rendered chart its own element ID, with no
                // hyphens.
                chart.ClientIDMode = ClientIDMode.Static;
                chart.ID = "Chart" + Guid.NewGuid().ToString("N");
                chart.RenderControl(htw);
                htw.AddAttribute("usemap", "#" + ID);
                sb.Append(sw.ToString());
            }

            return sb.ToString();
        }

        /// <summary>
        /// Renders a placeholder chart with a null DataSet and the final flag set, using pie type,
        /// zero dpi, no mappings and an empty report GUID.
        /// </summary>
        private static string RenderNoDataChart(int height, int width)
        {
            var ms = new MSChart(null, ChartType.Pie, height, width, 0, null, null, null, null, null, false, "", default(Guid), true);

            return RenderChartHtml(ms);
        }

       /// <summary>
       /// Multiplies (byte + 1) over the 16 bytes of a new GUID into a long, subtracts the current
       /// tick count, and formats the result as lowercase hex. The product grows past long's range,
       /// so the result depends on how the project handles integer overflow.
       /// </summary>
       private static string GenerateId()
        {
            long i = 1;
            foreach (byte b in Guid.NewGuid().ToByteArray())
                i *= (b + 1);
            return string.Format("{0:x}", i - DateTime.Now.Ticks);
        }
        /// <summary>
        /// Passes the raw bar-chart DataSet, report GUID and criteria to the remote client's
        /// TransformBarDataSet and returns its result. windowGuid and instanceID are accepted but
        /// not used here.
        /// </summary>
        private static DataSet TransformBarDataSet(Guid windowGuid, DataSet unprocessedData,
                                                    Guid reportGuid, string instanceID,
                                                    Dictionary<string, global::Entities.QueryCriteriaItem> criteria)
        {
            var transformedDS = CommonUI.ClientExecutorHolder.Holder.Client.TransformBarDataSet(unprocessedData, reportGuid, criteria);
            return transformedDS;
        }

        /// <summary>
        /// Picks the unit label from the criteria in a fixed priority: DurationUnits, then
        /// LargestXCount, then MeasurementUnit, then ByteUnit, then the MeasurementUnit default in
        /// the shared metadata XML. The first match wins, and each uses only the first value of its
        /// item. If nothing matches, it returns a single space. criteria must not be null.
        /// </summary>
        private static string GetMeasurementUnit(Dictionary<string, global::Entities.QueryCriteriaItem> criteria, XmlDocument sharedMetadataXML = null)
        {
            if (criteria.ContainsKey("DurationUnits"))
            {
                return criteria["DurationUnits"].Values[0].ToString();
            }
            else if (criteria.ContainsKey("LargestXCount"))
            {
                // LargestXCount maps to a unit rather than being returned as is. A value of "Media
                // Volumes" yields "Volumes", and any other value yields "TB".
                if (criteria["LargestXCount"].Values[0].ToString() == "Media Volumes") return "Volumes";
                else return "TB";                
            }
            else if (criteria.ContainsKey("MeasurementUnit"))
            {
                return criteria["MeasurementUnit"].Values[0].ToString();
            }
            else if (criteria.ContainsKey("ByteUnit"))
            {
                return criteria["ByteUnit"].Values[0].ToString();
            }
            else if (sharedMetadataXML != null)
            {
                // The XPath follows the metadata's element names exactly, including
                // "CriteriaShema". The first Criteria node whose CriteriaName is MeasurementUnit
                // and that has a DefaultValue attribute supplies the result.
                foreach (XmlNode node in sharedMetadataXML.SelectNodes("root/CriteriaShema/CriteriaControl/Criteria"))
                {
                    if (node != null
                        && node.Attributes != null
                        && node.Attributes["CriteriaName"] != null
                        && node.Attributes["DefaultValue"] != null
                        && node.Attributes["CriteriaName"].InnerText == "MeasurementUnit")
                    {
                        return node.Attributes["DefaultValue"].InnerText;
                    }
                }
            }
            return " ";
        }

        #region [Multi instance web methods]

        /// <summary>
        /// Returns the distinct SLA profiles of impacted rows as a string of &lt;li&gt; items
        /// sorted by profile name. It returns null when there is no data connection or on
        /// InvalidOperationException, "None" when the cache has no such column, and an empty string
        /// when no rows match.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public string GetSLAImpacts(Guid windowGuid, Guid reportGuid, string instanceID, Guid cacheGuid)
        {
            Dictionary<string, global::Entities.QueryCriteriaItem> reportCriteria =
                GetWindowReportCriteria(windowGuid, reportGuid, instanceID, false);
            // Placeholder saved-report info with id "0" and an empty name. No saved-report lookup
            // is done for this query.
            string[] savedReportInfo = new[] {"0", ""};

            var sqliteConn = ObtainReportDataSet(windowGuid, reportGuid, instanceID, cacheGuid, reportCriteria, false, savedReportInfo);
            if (sqliteConn == null)
            {
                return null;
            }

            var command = sqliteConn.CreateCommand();
            command.CommandText = "SELECT DISTINCT [SLA Profile] FROM reportdata WHERE [SLA Impacted] = 'Yes' ORDER BY [SLA Profile]";

            string results = "";
            try
            {
                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Each profile name is wrapped in <li> tags and added to the result in query
                    // order.
                    results += string.Format("<li>{0}</li>", reader.GetString(reader.GetOrdinal("SLA Profile")));
                }
                reader.Close();
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            catch (SQLiteException ex)
            {
                global::Common.Log.Warn(string.Format("GetSLAImpacts: SQLiteException exception: {0}", ex.Message));
                // An older cache without the SLA columns fails with "no such column". This is
                // reported as "None" rather than as an error; any other SQLite error is logged and
                // rethrown.
                if (ex.Message.Contains("no such column"))
                {
                    return "None";
                }
                throw;
            }
            catch (Exception ex)
            {
                global::Common.Log.Error(string.Format("GetSLAImpacts: Fatal exception: {0}", ex.Message));
                throw;
            }

           return results;
        }

        /// <summary>
        /// This method is for use by the getchartdata (for activereportchart) so that if the assets
        /// reports are on the workspace the chart queries such as "expired media" still aggregates
        /// assets properly (T8344)
        /// </summary>
        private void AddAssetZoneModuleToCriteria(Dictionary<string, global::Entities.QueryCriteriaItem> criteria)
        {
            // The item is added only if absent, so an AssetZoneModule value already in the
            // criteria is kept. The added value is the integer 1, not negated.
            if (criteria != null)
            {
                string AssetModuleCriteriaName = "AssetZoneModule";
                if (!criteria.ContainsKey(AssetModuleCriteriaName))
                {
                    global::Entities.QueryCriteriaItem criteriaItem = new global::Entities.QueryCriteriaItem
                    {
                        Name = AssetModuleCriteriaName,
                        IsNegated = false,
                        Values = new List<object> { 1 }
                    };
                    criteria.Add(AssetModuleCriteriaName, criteriaItem);
                }
            }
        }

        /// <summary>
        /// Returns report metadata for a derived report. Any running load for this window, report
        /// and instance is cancelled first. With an empty cacheGuid, the fetched report is returned
        /// as is. Otherwise the cache is loaded and a copy of the report is returned whose
        /// SharedMetadataXml has dynamic columns filled from the cached table's columns and the
        /// criteria.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public global::Entities.Reports.Report GetReport(Guid windowGuid, Guid derivedReportGuid, string instanceID, Guid cacheGuid, string lastQueued)
        {
            CancelReport(windowGuid, derivedReportGuid, instanceID);
            var report = CommonUI.ClientExecutorHolder.Holder.Client.GetReportByGUID(derivedReportGuid, false);

            if (cacheGuid != Guid.Empty)
            {
                // Stays {"0", ""} when the window has no saved reports for this derived report, so
                // an empty saved-report list is allowed.
                string[] savedReportInfo = new[] {"0", ""};
                var savedReports = Common.SessionHelper.SessionHelper.Container.GetSavedReports(windowGuid, derivedReportGuid);
                if (savedReports.Count > 0)
                {
                    // The saved report for this instance is preferred over the one stored under
                    // the empty-string key. If the list is non-empty and neither key is present,
                    // the method throws.
                    if (savedReports.ContainsKey(instanceID))
                    {
                        savedReportInfo[0] = savedReports[instanceID].savedreport_id.ToString();
                        savedReportInfo[1] = savedReports[instanceID].savedreport_name;
                    }
                    else if (savedReports.ContainsKey(string.Empty))
                    {
                        savedReportInfo[0] = savedReports[string.Empty].savedreport_id.ToString();
                        savedReportInfo[1] = savedReports[string.Empty].savedreport_name;
                    }
                    else
                    {
                        // not initialized as it should be, abend
                        global::Common.Log.Error("GetReport: No cached saved reports found, criteria cache will not have an associated saved report id.");
                        throw new Exception("Saved report not found");
                    }
                }

                Dictionary<string, global::Entities.QueryCriteriaItem> reportCriteria;
                if (derivedReportGuid == new Guid("729AA741-FA31-4488-8A3A-5DB6FBA864C7"))  // annotated report
                    reportCriteria = CreatedAnnotatedReportCriteria(instanceID);
                else
                    reportCriteria = GetWindowReportCriteria(windowGuid, derivedReportGuid, instanceID);
                // LastQueuedDateTime is added with Dictionary.Add, so a criteria set that already
                // holds that key throws ArgumentException. lastQueued must be a string
                // Convert.ToDateTime can parse.
                if (reportCriteria != null && lastQueued != null && lastQueued != "")
                {
                    var criteriaItem = new global::Entities.QueryCriteriaItem();
                    criteriaItem.Values = new List<object> { Convert.ToDateTime(lastQueued) };
                    reportCriteria.Add("LastQueuedDateTime", criteriaItem);
                }
                if (reportCriteria == null)
                {
                    global::Common.Log.Error(string.Format("Error: GetReport got null criteria for {0}", derivedReportGuid.ToString()));
                    return null;
                }

                // Note: The call to the GetReportCriteria above should cause the
                // file in the cache file directory to be created if it is missing.
                // This lets us recover from a cache file that was manually deleted.

                if (CommonUI.ModuleLicenseUtil.AssetZoneModuleEnabled)
                {
                    // notify (retrospectively) the DB layer that we are also showing asset zone reports
                    AddAssetZoneModuleToCriteria(reportCriteria);
                }
                
                // Unlike RenderChart, this passes the saved-report id and name into the data load.
                var sqliteConn = ObtainReportDataSet(windowGuid, derivedReportGuid, instanceID, cacheGuid, reportCriteria, false, savedReportInfo);
                if (sqliteConn == null)
                {
                    global::Common.Log.Warn(string.Format("Warning: GetReport got null dataset for {0}", derivedReportGuid.ToString()));
                    return null;
                }

                // A new Report object is built from the fetched one, so only the copy's
                // SharedMetadataXml is replaced below.
                var extendedReport = new global::Entities.Reports.Report
                {
                    FullViewMetadataXml = report.FullViewMetadataXml,
                    DashboardViewMetadataXml = report.DashboardViewMetadataXml,
                    GUID = report.GUID,
                    Id = report.Id,
                    Name = report.Name,
                    RelationsXml = report.RelationsXml,
                    ReportBaseTypeId = report.ReportBaseTypeId,
                    ReportCacheInterface = report.ReportCacheInterface,
                    ReportInterface = report.ReportInterface,                    
                    ReportInterfaceMetadataXml = report.ReportInterfaceMetadataXml,
                    SharedMetadataXml = report.SharedMetadataXml
                };

                //get metric summary from session cache
                string meetingSLAsMetrics = null;
                // ViewState's first value is passed to PopulateDynamicColumns as the metric
                // summary. Job trends, DPM trends and policy compliance trends are excluded and
                // receive null.
                if (reportCriteria.ContainsKey("ViewState") && report.ReportInterface != "UmpGetReportDataForJobTrends" && report.ReportInterface != "UmpGetReportDataForDPMTrends" && report.ReportInterface != "GetBackupPolicyComplianceTrends")
                    meetingSLAsMetrics = reportCriteria["ViewState"].Values[0].ToString();

                string groupingCriteriaValues = "";
                // GroupBy values are joined with commas, and "None" becomes an empty entry. For
                // example, ["Client", "None"] gives "Client,".
                if (reportCriteria.ContainsKey("GroupBy"))
                    groupingCriteriaValues = string.Join(",",
                                                     reportCriteria["GroupBy"].Values.Select(
                                                         v => v.ToString() == "None" ? "" : v.ToString()).ToArray());

                // Column order comes from the loaded SQLite table together with the shared
                // metadata, so the dynamic columns match what the cache actually holds.
                var columns = global::Common.Utils.GetOrderedColumns(sqliteConn, report.SharedMetadataXml);
                extendedReport.SharedMetadataXml = CommonUI.ClientExecutorHolder.Holder.Client.PopulateDynamicColumns(report.SharedMetadataXml, meetingSLAsMetrics, groupingCriteriaValues, columns, reportCriteria);

                return extendedReport;
            }

            return report;
        }

        /// <summary>
        /// Makes sure the window has list-criteria info for the report, then points the criteria
        /// selector at it. If the window has none, the Guid.Empty default entry is copied under the
        /// window's GUID first.
        /// </summary>
        public static void CopyCriteriaSelectorData(Guid windowGuid, Guid reportGuid)
        {
            var containerItems = Common.SessionHelper.SessionHelper.Container.GetListCriteriaInfoForWindowAndReport(windowGuid, reportGuid);
            var defaultGuid = Guid.Empty;
            if (containerItems.Data.Count == 0)
            {
                containerItems = Common.SessionHelper.SessionHelper.Container.GetListCriteriaInfoForWindowAndReport(defaultGuid, reportGuid);
                Common.SessionHelper.SessionHelper.Container.SetListCriteriaInfoForWindowAndReport(windowGuid, reportGuid, containerItems);
            }
            Common.SessionHelper.SessionHelper.Container.SetListCriteriaInfoForCriteriaSelector(windowGuid, containerItems);
        }

        /// <summary>
        /// Main grid endpoint. It forces a filter for one drilldown report, refreshes
        /// criteria-selector state, and resolves criteria and the current saved report, creating
        /// and storing one if needed. It links the saved report to the running operation, then
        /// returns a page of rows through GetSqlLiteReportData.
        /// </summary>
        [WebMethod(true)]
        [RequestObject()]
        public GridResult GetReportData(ReportGridRequest request, string jsonRequest)
        {
            var timer = new Stopwatch();
            timer.Start();
            Guid derivedReportGuid = request.reportGuid;

            // For the ignored-clients drilldown, any client-sent filters are replaced by one rule:
            // todelete equals "No".
            if (derivedReportGuid.Equals(ReportGUIDs.IgnoredClientsDrilldown))
            {
                request.filters = new GridFilterWebUi
                {
                    rules = new[]
                    {
                        new GridFilterRule
                        {
                            data="No", 
                            field="todelete", 
                            op="eq"
                        }
                    }
                };
            }

            CopyCriteriaSelectorData(request.windowGuid, derivedReportGuid);
            // The Rules report clears the rules criteria container before its criteria are read.
            if (derivedReportGuid == ReportGUIDs.Rules)
            {
                Common.SessionHelper.SessionHelper.Container.ClearRulesCriteriaContainer();
            }

            Dictionary<string, global::Entities.QueryCriteriaItem> reportCriteria =
               GetWindowReportCriteria(request.windowGuid, derivedReportGuid, request.instanceID);

            // if the current saved report has not been created, then create an empty one
            // and use it for the GetReport call 

            var currentSavedReport = GetCurrentSavedReport(request.windowGuid, derivedReportGuid, request.instanceID);
            // Saved-report lookup falls back from the window, to the shared Guid.Empty slot, to
            // the server's default template. If all three are missing, the call fails, because
            // savedReportInfo below needs an id and name.
            if (currentSavedReport == null)
            {
                // first try the common container
                currentSavedReport = GetCurrentSavedReport(Guid.Empty, derivedReportGuid, request.instanceID);
                // then go dig out the default
                if (currentSavedReport == null)
                    currentSavedReport = CommonUI.ClientExecutorHolder.Holder.Client.GetDefaultTemplateByDerivedTypeGUID(derivedReportGuid);
                if (currentSavedReport == null)
                    throw new ApplicationException("Internal Error in GetReportData: Could not find a default template but a default template is required " + derivedReportGuid.ToString());
                // put the current criteria into the saved report object if we have any criteria..
                if (reportCriteria != null)
                    currentSavedReport.criteria = reportCriteria;
                // and add it to the container
                Common.SessionHelper.SessionHelper.Container.AddUpdateSavedReport(request.windowGuid, derivedReportGuid, currentSavedReport, "MasterTable");
            }
            // Id and name are passed to the cache load as strings, in that order.
            string[] savedReportInfo = new[] { currentSavedReport.savedreport_id.ToString(), currentSavedReport.savedreport_name };

            #region [Record Operation Partly Relocated from GetReport of BISuiteController]

            // The first operation recorded for this instance is taken as the active master. If the
            // call that links the saved report to it fails, only a warning is logged and the grid
            // data is still returned.
            var opsIndex = Common.SessionHelper.SessionHelper.Container.ReportOperationsLite(request.windowGuid, request.reportGuid);
            if (opsIndex.ContainsKey(request.instanceID) && opsIndex[request.instanceID].Count > 0)
            {
                var activeMasterID = opsIndex[request.instanceID].First();
                try
                {

                    CommonUI.ClientExecutorHolder.Holder.Client.SetReportDataCriteriaSavedReport(currentSavedReport.savedreport_id, currentSavedReport.reportderivedtype_guid, activeMasterID);
                }
                catch (Exception ex)
                {
                    global::Common.Log.Warn(string.Format("Failed to update criteria saved report information with exception: {0}", ex.Message));
                }
            }
            #endregion

            return GetSqlLiteReportData(request, derivedReportGuid, reportCriteria, savedReportInfo, timer);
        }


        /// <summary>
        /// Loads the cache, lets the request update its paging state and build the select query,
        /// then runs that query for one page. UserData is filled with status, totals, summary
        /// footers and grouping state. It returns null when there is no connection, on
        /// InvalidOperationException, or when SQLite reports a missing column. Other errors are
        /// logged and rethrown. timer is only stopped, never read here.
        /// </summary>
        private GridResult GetSqlLiteReportData(ReportGridRequest request, Guid derivedReportGuid,
            Dictionary<string, global::Entities.QueryCriteriaItem> reportCriteria,
            String[] savedReportInfo, Stopwatch timer = null)
        {            
            var sqliteConn = ObtainReportDataSet(request.windowGuid, derivedReportGuid, request.instanceID, request.cacheGuid, reportCriteria, false, savedReportInfo);
            if (sqliteConn == null)
            {
                return null;
            }

            try
            {
                var report = CommonUI.ClientExecutorHolder.Holder.Client.GetReportByGUID(derivedReportGuid, false); 
                // UpdatePageIndex returns the load status, record counts and the SELECT text. That
                // text expects @minRow and @maxRow parameters.
                var LoadStatus = request.UpdatePageIndex(sqliteConn, report);
                var returnSet = new GridResult();
                returnSet.UserData["__reportStatus"] = (int)LoadStatus.LoadCacheStatus;
                returnSet.UserData["__totalRecords"] = LoadStatus.TotalRecords;
                returnSet.UserData["__selectQuery"] = LoadStatus.SelectQuery;

                // Rows are numbered from 1. For page 3 with 20 rows per page, minrow is 41 and
                // maxrow is 60.
                var minrow = ((request.page - 1L) * request.rows) + 1L;
                var maxrow = minrow + request.rows - 1;

                // Page count by rounding up. 45 records at 20 rows per page give (45 + 19) / 20 =
                // 3. request.rows must be positive.
                returnSet.Total = (LoadStatus.NumRecords + request.rows - 1) / request.rows;
                returnSet.Page = request.page;
                returnSet.Records = LoadStatus.NumRecords;

                using (var queryCommand = sqliteConn.CreateCommand())
                {
                    //I am not sure why, but it is necessary to explicitly set the 
                    //configuration params here.
                    queryCommand.CommandType = System.Data.CommandType.Text;
                    queryCommand.CommandText = LoadStatus.SelectQuery;
                    queryCommand.Parameters.Add(new SQLiteParameter("@minRow", minrow));
                    queryCommand.Parameters.Add(new SQLiteParameter("@maxRow", maxrow));


                    // Rows are read before the parameters are cleared. Any formatter failure
                    // surfaces here as a SQLiteException and goes to the catch blocks below.
                    returnSet.Rows = GetGridRows(minrow, queryCommand).ToArray();

                    //Formatters exception handling: If a formatter fails to apply the data
                    //a SQLiteException is thrown at this point.
                    queryCommand.Parameters.Clear();

                    // When nothing matches, Records is reset to the row count of reportDataIndex
                    // rather than the value NumRecords gave.
                    if (LoadStatus.LoadCacheStatus == global::Common.ReportStatus.LoadStatuses.NoMatchRecords)
                    {
                        queryCommand.CommandText = "SELECT COUNT(*) FROM reportDataIndex";
                        returnSet.Records = Convert.ToInt64(queryCommand.ExecuteScalar());
                    }
                    else
                    {
                        // Summary footers are read only when the request asks for at least one.
                        if (request.summary.IsNotNullAndAny())
                        {
                            // NOTE: this could stand to be moved back up to ReportStatus
                            queryCommand.CommandText = "SELECT * FROM reportDataSummary;";
                            //and update the summary info to 
                            var summaryDataTable = queryCommand.ExecuteDataTable("Summary");
                            var requestSummaries = request.summary.ToDictionary(item => item.colName, item => item);
                            if (summaryDataTable.Rows.Count > 0)
                                //the summary row should be only one row, otherwise it is a grouping query
                                //grouping and summary query are built together, so the summary data will come along with group data.
                                foreach (DataColumn column in summaryDataTable.Columns)
                                {
                                    // Only columns named with the "_agg:" prefix are footer
                                    // values. The grid column is the text after the second colon,
                                    // so "_agg:sum:Size" fills UserData["Size"].
                                    if (column.ColumnName.StartsWith("_agg:"))
                                    {
                                        var columnName = column.ColumnName.AfterFirst(":").AfterFirst(":");
                                        var footerText = summaryDataTable.Rows[0][column];
                                        var text = footerText.ToString();
                                        // A footerFormat from the matching request summary is
                                        // applied with string.Format, for example "{0:N0}".
                                        // Otherwise the value's ToString text is used.
                                        if (requestSummaries.ContainsKey(columnName) && requestSummaries[columnName].footerFormat != null)
                                        {
                                            text = string.Format(requestSummaries[columnName].footerFormat, footerText);
                                        }
                                        returnSet.UserData[columnName] = text;
                                    }
                                }
                        }
                        // Grouping state is built only when grouping views are requested and a
                        // sort column is set. It uses the rows of reportDataGroups together with
                        // the requested views and summaries.
                        if (request.groupingViews.IsNotNullAndAny() && !string.IsNullOrEmpty(request.sidx))
                        {
                            queryCommand.CommandText = "SELECT * FROM reportDataGroups";
                            var groupTable = queryCommand.ExecuteDataTable("Groups");
                            var groupingStatus = new GridResult.GroupingStatus(request.groupingViews, request.summary, groupTable.Rows.Cast<DataRow>());
                            returnSet.UserData["__groupingStatus"] = groupingStatus;
                        }
                    }

                }
                if (timer != null)
                    timer.Stop();
                return returnSet;
            }            
            catch (InvalidOperationException)
            {
                return null;
            }
            catch (SQLiteException ex)
            {
                global::Common.Log.Warn(string.Format("GetReportData: SQLiteException exception: {0}", ex.Message));
                if (ex.Message.Contains("has no column named"))
                {
                    return null;
                }
                throw;
            }
            catch (Exception ex)
            {
                global::Common.Log.Error(string.Format("GetReportData: Fatal exception: {0}", ex.Message));
                throw;
            }
        }
        #region Get Tooltip Data
        /// <summary>
        /// Loads a page of tooltip or drilldown rows. It maps the master grid's selection, sort,
        /// filters, group and parent row into the detail criteria first. It then follows
        /// GetReportData's saved-report fallback under the tooltip cache GUID, without storing a
        /// new saved report in the session.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [RequestObject()]
        public GridResult GetTooltipData(GetTooltipDataRequest request)
        {

            //this method will include all the loading of the master and detail report data
            //should have user added, user removed criteria, whenever it is adding a detail
            //criteria,  it is adding user added criteria whatever user added criteria is 
            //applied in the next select query, it should be set to off when it is then 
            //saved it will be moved into the master criteria
            MapCriteria(request.WindowGuid,
                            request.MasterGuid, request.MasterInstanceId, request.CacheGuid,
                            request.DetailGuid, request.DetailInstanceId, request.Selection,
                            request.Mastersidx, request.Mastersord, request.Masterfilters,
                            request.Group, request.DrilldownCol, request.ParentRow, false);

            //refer to GetReportData for guts of this...
            var gridRequest = new ReportGridRequest
            {
                reportGuid = request.ReportGuid,
                cacheGuid = request.TooltipCacheGuid,
                windowGuid = request.WindowGuid,
                instanceID = request.InstanceId,
                page = request.Page,
                rows = request.Rows
            };

            // The grid request carries only report, cache, window, instance and paging, so no
            // filters, summaries or grouping apply to tooltip pages.
            Guid derivedReportGuid = gridRequest.reportGuid;

            var reportCriteria =
               GetWindowReportCriteria(gridRequest.windowGuid,
               derivedReportGuid, gridRequest.instanceID);

            // if the current saved report has not been created, then create an empty one
            // and use it for the GetReport call 
            var currentSavedReport = GetCurrentSavedReport(gridRequest.windowGuid, 
                derivedReportGuid, gridRequest.instanceID);
            if (currentSavedReport == null)
            {
                // first try the common container
                currentSavedReport = GetCurrentSavedReport(Guid.Empty, 
                    derivedReportGuid, gridRequest.instanceID);
                // then go dig out the default
                if (currentSavedReport == null)
                    currentSavedReport =
                        CommonUI.ClientExecutorHolder.Holder.Client.
                        GetDefaultTemplateByDerivedTypeGUID(derivedReportGuid);
                if (currentSavedReport == null)
                    throw new ApplicationException(
                    "Internal Error in GetReportData: Could not find a default template but a default template is required " +
                    derivedReportGuid.ToString());
                // put the current criteria into the saved report object if we have any criteria..
                if (reportCriteria != null)
                    currentSavedReport.criteria = reportCriteria;
                // skipping save to the session container because tooltips and drilldowns
                // are different
            }
            // When a saved report was found in the session, this uses it as is. Only a report
            // taken from the fallback path has its criteria replaced.
            string[] savedReportInfo = { currentSavedReport.savedreport_id.ToString(), 
                currentSavedReport.savedreport_name};
                                 
            // No timer is passed, so timing is skipped for tooltips.
            var gridresult = GetSqlLiteReportData(gridRequest, derivedReportGuid, reportCriteria, 
                savedReportInfo);
            return gridresult;
        }
        #endregion

        /// <summary>
        /// Updates the __sel flag in reportData for select-all, deselect-all or explicit ids and
        /// ranges. It returns how many selected rows are also present in reportDataIndex. A null
        /// request or selection, a missing connection, or a failed count all give 0.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [RequestObject()]
        public int SetSelection(ReportGridRequest request, string jsonRequest)
        {
            int selectCount = 0;
            if (request == null || request.selection == null)
            {
                return selectCount;
            }
            var selectionRequest = request.selection;
            Guid derivedReportGuid = request.reportGuid;

            CopyCriteriaSelectorData(request.windowGuid, derivedReportGuid);

            // Criteria and saved-report info are passed as null, so this works on the cache
            // already identified by cacheGuid.
            var sqliteConn = ObtainReportDataSet(request.windowGuid, derivedReportGuid, request.instanceID, request.cacheGuid, null, false, null);
            if (sqliteConn == null)
            {
                return selectCount;
            }

            var queryCommand = sqliteConn.CreateCommand();
            queryCommand.CommandType = System.Data.CommandType.Text;

            int selectVal = selectionRequest.selectAll ? 1 : 0;
            if (selectionRequest.selectAll)
            {
                // With grouping views, select-all sets __sel only on rows whose group columns
                // match a row in expandedGroups. Without them, every row is set to 1.
                if (request.groupingViews != null && selectionRequest.selectAll)
                {
                    var joinQuery = GenerateJoinQuery(request.groupingViews);
                    queryCommand.CommandText = string.Format("UPDATE reportData SET {0} = 1 WHERE {1} IN ( SELECT {1} FROM reportData " + joinQuery + ")", "__sel", "__reportdataId");
                }
                else
                {
                    queryCommand.CommandText = string.Format("UPDATE reportData SET {0} = {1};",
                        "__sel", selectVal);
                }

            }
            else if (!selectionRequest.deSelectAll || (selectionRequest.deSelectAll && request.selection.selRecordIds != null && request.selection.selRecordIds.Count() > 0))
            {
                // Deselect-all with explicit ids first clears every flag. The explicit select and
                // deselect statements are then appended to the same command text and run in one
                // call.
                if (selectionRequest.deSelectAll)
                {
                    queryCommand.CommandText = string.Format("UPDATE reportData SET {0} = {1};",
                        "__sel", selectVal);
                }
                var sqlString = CreateExplicitSelectionsUpdateQuery(request);
                queryCommand.CommandText += sqlString;
            }
            else
            {
                // Reached by deselect-all with no explicit ids. selectVal is 0 here, so every row
                // is cleared.
                queryCommand.CommandText = string.Format("UPDATE reportData SET {0} = {1};",
                    "__sel", selectVal);
            }

            queryCommand.ExecuteNonQuery();

            queryCommand = sqliteConn.CreateCommand();
            // Counts selected rows joined to reportDataIndex on __reportdataId, so rows missing
            // from the index are not counted.
            queryCommand.CommandText = string.Format("select count(rd.{0}) from reportData rd join reportDataIndex ri on rd.{0} = ri.{0} where rd.{1} = 1", "__reportdataId", "__sel");

            try
            {
                // ExecuteScalar returns the SQLite count as a long. It is unboxed as long and then
                // narrowed to int.
                selectCount = (int)(long)queryCommand.ExecuteScalar();
            }
            catch
            {
            }

            return selectCount;
        }

        #endregion

        /// <summary>
        /// Builds a JOIN clause matching each grouping column between reportData and
        /// expandedGroups. Names are single-quoted with embedded quotes doubled, and a null
        /// groupCol becomes ''. For columns Client and Policy the result is "JOIN expandedGroups ON
        /// reportData.'Client' = expandedGroups.'Client' AND reportData.'Policy' =
        /// expandedGroups.'Policy' ".
        /// </summary>
        private string GenerateJoinQuery(ReportGridRequest.GroupingView[] groupCols)
        {
            var sqlString = "JOIN expandedGroups ON ";
            var expression = "reportData.'{0}' = expandedGroups.'{0}' ";
            for (int x = 0; x < groupCols.Length; x++)
            {
                if (x > 0)
                {
                    sqlString += "AND ";
                }
                sqlString += string.Format(expression, (groupCols[x].groupCol ?? string.Empty).Replace("'", "''"));
            }
            return sqlString;
        }

        /// <summary>
        /// Collects ids to select, from explicit ids plus expanded ranges, and ids to deselect. It
        /// returns the select update text followed by the deselect update text, each built with
        /// request.selectQuery. It returns an empty string when both lists are empty.
        /// </summary>
        private string CreateExplicitSelectionsUpdateQuery(ReportGridRequest request)
        {
            var deselectIds = new List<string>();
            var selectIds = new List<string>();
            if (request.selection.unselRecordIds != null)
            {
                deselectIds = request.selection.unselRecordIds.ToList();
            }
            if (request.selection.selRecordIds != null)
            {
                selectIds = request.selection.selRecordIds.ToList();
            }
            if (request.selection.selectedRanges != null)
            {
                foreach (var item in request.selection.selectedRanges)
                {
                    // Each range key is a start id and its value a count, so key "10" with value 3
                    // adds ids 10, 11 and 12. A key that is not an integer makes Int32.Parse
                    // throw.
                    var start = Int32.Parse(item.Key);
                    var offset = start + item.Value;
                    for (var x = start; x < offset; x++)
                    {
                        selectIds.Add(x.ToString());
                    }
                }
            }

            var results = "";
            if (selectIds.Count > 0)
            {
                results += GenerateSingleSelectionUpdateQuery(request.selectQuery, selectIds, 1);
            }
            if (deselectIds.Count > 0)
            {
                // The deselect text comes after the select text, so an id in both lists is handled
                // by the deselect statement last.
                results += GenerateSingleSelectionUpdateQuery(request.selectQuery, deselectIds, 0);
            }

            return results;
        }
    }
}
