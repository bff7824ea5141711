using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using System.Xml;
using TormeVan.Reports;
using TormeVan.Controls.CriteriaControls;
using TormeVan.Controls.CriteriaFX;
using System.Text.RegularExpressions;
using System.Globalization;
using SharedCommon.Constants;

namespace TormeVan.Controls.DashboardFX
{
    /// <summary>
    /// Static helpers shared by dashboard tiles: locating the tile's controls, reading tile
    /// parameters, resolving drill-down targets and criteria from relation XML, sizing charts and
    /// round-tripping criteria as text.
    /// </summary>
    public static class DashboardFXHelper
    {
        /// <summary>
        /// Parameter names looked up on a tile's view by GetParameterByName.
        /// </summary>
        public const string ParamNameSavedReportGUID = "SavedReportGUID";
        public const string ParamNameReportTypeGUID = "ReportTypeGUID";
        /// <summary>
        /// Element names searched for in the relations XML; a drill-down picks one or the other by
        /// the isTabular flag.
        /// </summary>
        public const string ParamNameRelatedReport = "RelatedReport";
        public const string ParamNameTabularReport = "TabularReport";

        public const string SavedReportInstanceKey = "DashboardFXSavedReport"; 

        //Data lookup container, from the given section(slice)index(order) return the job status
        static Dictionary<int, string> jobStatusCellIndices = new Dictionary<int, string>
        {
            { 0, "Failure" },
            { 1, "Partial Success" },
            { 2, "Success" }
        };

        // default resolution when not sent
        static double DefaultWidth=800;
        static double DefaultHeight=600;

        /// <summary>
        /// Position of the clicked item in a tile: CellIndex is the slice or series, RowIndex the
        /// row in the band's table, BandIndex the table index in the DataSet.
        /// </summary>
        public class DrillDownParams
        {
            public int CellIndex { get; set; }

            public int RowIndex { get; set; }

            public int BandIndex { get; set; }

            public DrillDownParams(int cellIndex, int rowIndex, int bandIndex)
            {
                CellIndex = cellIndex;
                RowIndex = rowIndex;
                BandIndex = bandIndex;
            }
        }

        /// <summary>
        /// Parses the drill down parameters to get cellIndex, rowIndex and bandIndex.
        /// </summary>
        /// <param name="nonParsedParams">The non parsed params.</param>
        /// <returns></returns>
        public static DrillDownParams ParseDrillDownParams(string nonParsedParams)
        {
            // Expects exactly "name:int;name:int;name:int" in cell, row, band order, for example
            // "c:2;r:5;b:0" gives cell 2, row 5, band 0. Fewer than three parts or a part without
            // ':' throws IndexOutOfRangeException rather than the resource message, and a null
            // input throws NullReferenceException.
            int intResult;
            int[] paramValues = new int[3];
            string[] stringParams = nonParsedParams.Split(';');

            if (!int.TryParse(stringParams[0].Split(':')[1], out intResult))
                throw new Exception(Resources.Texts.Error_SliceIndexInteger);

            paramValues[0] = intResult;

            if (!int.TryParse(stringParams[1].Split(':')[1], out intResult))
                throw new Exception(Resources.Texts.Error_SliceIndexInteger);

            paramValues[1] = intResult;

            if (!int.TryParse(stringParams[2].Split(':')[1], out intResult))
                throw new Exception(Resources.Texts.Error_SliceIndexInteger);

            paramValues[2] = intResult;

            return new DrillDownParams(paramValues[0], paramValues[1], paramValues[2]);
        }
        /// <summary>
        /// Returns the control itself if it is a Dashboard, otherwise the nearest Dashboard
        /// ancestor, or null when none is found.
        /// </summary>
        public static Dashboard FindDashboard(System.Web.UI.Control strtCtrl)
        {
            Dashboard dashboard = null;
            System.Web.UI.Control ctrl = strtCtrl;
            if (strtCtrl is Dashboard)
                dashboard = ctrl as Dashboard;
            else
                while (ctrl.Parent != null)
                {
                    if (ctrl.Parent is Dashboard)
                    {
                        dashboard = ctrl.Parent as Dashboard;
                        break;
                    }

                    ctrl = ctrl.Parent;
                }

            return dashboard;
        }

        /// <summary>
        /// Gets the report monitor of a dashboard tile.
        /// </summary>
        /// <param name="strtCtrl">The start control.</param>
        /// <returns></returns>
        public static TormeVan.Reports.ReportMonitor FindReportMonitor(System.Web.UI.Control strtCtrl)
        {
            // Only the first ReportMonitor directly under the first child of the dashboard layout
            // is returned. Null comes back when there is none, and a start control outside any
            // dashboard throws because the dashboard is not null-checked.
            Dashboard dashboard = FindDashboard(strtCtrl);
            Reports.ReportMonitor foundedControl = null;
            foreach (System.Web.UI.Control ctrl in dashboard.Layout.Controls[0].Controls)
            {
                if (ctrl is Reports.ReportMonitor)
                {
                    foundedControl = ctrl as Reports.ReportMonitor;
                    break;
                }
            }

            return foundedControl;
        }

        /// <summary>
        /// Gets the dashboard GUID.
        /// </summary>
        /// <param name="strtCtrl">The start control.</param>
        /// <returns></returns>
        public static Guid GetDashboardGUID(System.Web.UI.Control strtCtrl)
        {
            Dashboard dashboard = FindDashboard(strtCtrl);
            if (dashboard == null) return Guid.Empty;
            return dashboard.DerivedReportGUID_DashboardFX;
        }

        /// <summary>
        /// Finds the Parent TormeVan.Reports.TileMonitor of a control.
        /// </summary>
        /// <param name="strtCtrl">The cntrol start.</param>
        /// <returns></returns>
        public static TileMonitor FindParentTile(System.Web.UI.Control strtCtrl)
        {
            // Same upward walk as FindDashboard, but stopping at the nearest TileMonitor; null
            // when the control is not inside a tile.
            TileMonitor tile = null;
            System.Web.UI.Control ctrl = strtCtrl;
            if (ctrl is TileMonitor)
                tile = ctrl as TileMonitor;
            else
                while (ctrl.Parent != null)
                {
                    if (ctrl.Parent is TileMonitor)
                    {
                        tile = ctrl.Parent as TileMonitor;
                        break;
                    }

                    ctrl = ctrl.Parent;
                }

            return tile;
        }
        /// <summary>
        /// Finds the DFXCriteriaHolder control inside the dashboard tile.
        /// </summary>
        /// <param name="strtCtrl">The cntrol start.</param>
        /// <returns></returns>
        public static TormeVan.Controls.CriteriaFX.DFXCriteriaHolder FindDFXCriteriaHolder(TileMonitor strtCtrl)
        {
            TormeVan.Controls.CriteriaFX.DFXCriteriaHolder Holder;
            // Relies on a fixed control tree inside the tile. Changing the tile markup moves the
            // holder, which makes this null or throws ArgumentOutOfRangeException.
            Holder = strtCtrl.Controls[2].Controls[0].Controls[0].Controls[0].Controls[0] as TormeVan.Controls.CriteriaFX.DFXCriteriaHolder;
            return Holder;
        }

        /// <summary>
        /// Finds the parent tile, where the report is located and return the saved report Guid from it.
        /// </summary>
        /// <param name="strtCtrl">The cntrol start.</param>
        /// <returns></returns>
        public static Guid GetDashboardTileSavedReportID(System.Web.UI.Control strtCtrl)
        {
            // Throws if the control is not inside a tile. A parameter value that is not a GUID
            // makes the Guid constructor throw FormatException.
            TileMonitor tile = FindParentTile(strtCtrl);

            if (tile.GetParameterByName(ParamNameSavedReportGUID, tile.viewName) != null)
                return new Guid(tile.GetParameterByName(ParamNameSavedReportGUID, tile.viewName).Value);

            return Guid.Empty;
        }

        /// <summary>
        /// Finds the parent tile, where the report is located and return the report type Guid from it as string.
        /// </summary>
        /// <param name="strtCtrl">The cntrol start.</param>
        /// <returns></returns>
        public static string GetDashboardTileTypeGUIDAsString(System.Web.UI.Control strtCtrl)
        {
            TileMonitor tile = FindParentTile(strtCtrl);
            Param tileParam = tile.GetParameterByName(ParamNameReportTypeGUID, tile.viewName);
            string result = string.Empty;
            if (tileParam != null)
                result = tileParam.Value;

            return result;
        }

        /// <summary>
        /// Finds the parent tile, where the report is located and return the report type Guid from it.
        /// </summary>
        /// <param name="strtCtrl">The cntrol start.</param>
        /// <returns></returns>
        public static Guid GetDashboardTileTypeGUID(System.Web.UI.Control strtCtrl)
        {
            // Guid.Empty means the tile has no report type parameter or its value is empty; a
            // malformed value throws FormatException.
            Guid sr = Guid.Empty;

            string resultStrGUID = GetDashboardTileTypeGUIDAsString(strtCtrl);
            if (!string.IsNullOrEmpty(resultStrGUID))
                sr = new Guid(resultStrGUID);

            return sr;
        }

        /// <summary>
        /// Finds the the criteria of the related report for the drill down action.
        /// </summary>
        /// <param name="relatedReportGuid">The related report unique identity.</param>
        /// <param name="sourceCriteria">The source criteria.</param>
        /// <param name="relationsMetadata">The relations meta data.</param>
        /// <param name="ds">The ds.</param>
        /// <param name="ddParams">The dd parameters.</param>
        /// <param name="isTabular">Tabular report relation flag.</param>
        /// <returns></returns>
        public static Dictionary<string, global::Entities.QueryCriteriaItem> GetRelatedReportCriteria(Guid relatedReportGuid
            , Dictionary<string, global::Entities.QueryCriteriaItem> sourceCriteria, string relationsMetadata
            , DataSet ds, DrillDownParams ddParams, bool isTabular = false)
        {
            // Empty or missing metadata yields an empty criteria set instead of an error, so the
            // drill-down still opens, just unfiltered.
            QueryCriteriaWrapper relatedReportCriteria = new QueryCriteriaWrapper();

            //if error in relation : return empty criteria
            if (string.IsNullOrEmpty(relationsMetadata))
                return relatedReportCriteria;

            XmlDocument relationsMetadataXml = new XmlDocument();
            relationsMetadataXml.LoadXml(relationsMetadata);

            // The kind of the first child of each mapping decides where values come from: "Values"
            // uses literals from the XML, "SourceData" uses the clicked data, and anything else is
            // treated as a copy from the source report's criteria.
            foreach (XmlNode criteriaMappingNode in GetCriteriaNodes(relationsMetadataXml, relatedReportGuid, ds, ddParams, isTabular))
            {
                string criteriaName = criteriaMappingNode.Attributes["CriteriaName"].Value;
                XmlNode sourceNode = criteriaMappingNode.FirstChild;
                switch (sourceNode.Name)
                {
                    case "Values":
                        AddCriteriaValue(relatedReportCriteria, criteriaMappingNode, criteriaName);
                        break;
                    case "SourceData":
                        // The band index selects the table of the clicked chart. RowIndex must be
                        // a valid row in it for the ColumnName case.
                        DataTable dt = ds.Tables[ddParams.BandIndex];
                        switch (criteriaMappingNode.FirstChild.Attributes[0].Name)
                        {
                            case "ColumnName":
                                // This report has no status or grouped type columns, so graph
                                // values are expanded into the report's own values. Cell indices
                                // outside 0 to 2 add nothing for Status.
                                if (relatedReportGuid == ReportGUIDs.vCenterVMBackupActivity)
                                    // special case for the Status column from the dashboard tile graph.
                                    // vCenter VM Backup Activity report is by job and there's no status
                                    // so all we're doing here is to map the status on the graph due to the graph/tile row value
                                    // to a values from the report.
                                    if (criteriaMappingNode.FirstChild.Attributes["ColumnName"].Value == "Status")
                                        switch (ddParams.CellIndex)
                                        {
                                            case 0: // failure
                                                relatedReportCriteria.AddValue(criteriaName, "Failure");
                                                break;
                                            case 1: // partial success
                                                relatedReportCriteria.AddValue(criteriaName, "Partial Success");
                                                break;
                                            case 2: // success
                                                relatedReportCriteria.AddValue(criteriaName, "Success");
                                                break;
                                            default:
                                                break;
                                        }
                                    else if (criteriaMappingNode.FirstChild.Attributes["ColumnName"].Value == "Type")
                                    {
                                        // special case for job type, the "others" here corresponds to
                                        // other known job types that the graphs shows.
                                        if (dt.Rows[ddParams.RowIndex][dt.Columns[criteriaMappingNode.FirstChild.Attributes["ColumnName"].Value]].Equals("All Others"))
                                        {
                                            relatedReportCriteria.AddValue(criteriaName, "Archival");
                                            relatedReportCriteria.AddValue(criteriaName, "Differential");
                                            relatedReportCriteria.AddValue(criteriaName, "Manual");
                                            relatedReportCriteria.AddValue(criteriaName, "Other");
                                            relatedReportCriteria.AddValue(criteriaName, "Partial");
                                            relatedReportCriteria.AddValue(criteriaName, "Unknown");
                                            relatedReportCriteria.AddValue(criteriaName, "Severed");
                                            relatedReportCriteria.AddValue(criteriaName, "Duplicate");
                                            relatedReportCriteria.AddValue(criteriaName, "Skip");
                                        }
                                        else if (dt.Rows[ddParams.RowIndex][dt.Columns[criteriaMappingNode.FirstChild.Attributes["ColumnName"].Value]].Equals("Replication"))
                                        {
                                            // same as "all others" but for replication jobs.
                                            relatedReportCriteria.AddValue(criteriaName, "Replication Read");
                                            relatedReportCriteria.AddValue(criteriaName, "Replication Write");
                                        }
                                        else
                                            relatedReportCriteria.AddValue(criteriaName, dt.Rows[ddParams.RowIndex][dt.Columns[criteriaMappingNode.FirstChild.Attributes["ColumnName"].Value]]);
                                    }
                                    else
                                        relatedReportCriteria.AddValue(criteriaName, dt.Rows[ddParams.RowIndex][dt.Columns[criteriaMappingNode.FirstChild.Attributes["ColumnName"].Value]]);
                                else
                                    relatedReportCriteria.AddValue(criteriaName, dt.Rows[ddParams.RowIndex][dt.Columns[criteriaMappingNode.FirstChild.Attributes["ColumnName"].Value]]);
                                break;
                            case "ClickedItemXValue":
                                if (dt.Rows.Count > 0)
                                {
                                    // Uses the first column of the clicked row as the X value. An
                                    // empty table adds nothing instead of throwing.
                                    relatedReportCriteria.AddValue(criteriaName, dt.Rows[ddParams.RowIndex][0]);
                                }
                                break;
                            case "ClickedSeriesValue":
                                // A CellIndex outside 0 to 2 throws KeyNotFoundException.
                                relatedReportCriteria.AddValue(criteriaName, jobStatusCellIndices[ddParams.CellIndex]);
                                break;
                            case "Constant":
                                string constant = criteriaMappingNode.FirstChild.Attributes["Constant"].Value;
                                string type = criteriaMappingNode.FirstChild.Attributes["Type"].Value;
                                relatedReportCriteria.AddValue(criteriaName, constant, type);
                                break;
                            default:
                                throw new Exception("Wrong value for first SourceData attribute in related report metadata");
                        }
                        break;
                    default: // SourceCriteria
                        CopyCriteria(relatedReportCriteria, sourceNode, criteriaName, sourceCriteria);
                        break;
                }
            }
            return relatedReportCriteria;
        }

        /// <summary>
        /// Adds the criteria value to destinition criteria.
        /// </summary>
        /// <param name="destCriteria">The destination criteria.</param>
        /// <param name="criteriaMappingNode">The criteria mapping node.</param>
        /// <param name="criteriaName">Name of the criteria.</param>
        public static void AddCriteriaValue(QueryCriteriaWrapper destCriteria, XmlNode criteriaMappingNode, string criteriaName)
        {
            foreach (XmlNode valueNode in criteriaMappingNode.SelectNodes("Values/Value"))
            {
                // The Type attribute is read from the first child, so each "Values" element must
                // carry it; all values share that type.
                destCriteria.AddValue(criteriaName, valueNode.InnerText, criteriaMappingNode.FirstChild.Attributes["Type"].Value);
            }
        }

        /// <summary>
        /// Copies the criteria to destinition criteria.
        /// </summary>
        /// <param name="destCriteria">The destination criteria.</param>
        /// <param name="source">The source.</param>
        /// <param name="criteriaName">Name of the criteria.</param>
        /// <param name="sourceCriteria">The source criteria.</param>
        public static void CopyCriteria(QueryCriteriaWrapper destCriteria, XmlNode source, string criteriaName, Dictionary<string, global::Entities.QueryCriteriaItem> sourceCriteria)
        {
            List<KeyValuePair<string, global::Entities.QueryCriteriaItem>> dicValues = sourceCriteria.ToList();

            // The source criteria name defaults to the target name when the mapping gives none.
            // Every source item with a matching Name is copied under the target name, and the key
            // includes the qualifier, so qualified variants stay distinct and the first one wins
            // on a duplicate key.
            string sourceCriteriaName = (source.Attributes["CriteriaName"] != null) ? source.Attributes["CriteriaName"].Value : criteriaName;
            List<KeyValuePair<string, global::Entities.QueryCriteriaItem>> fitNodes = dicValues.FindAll(item => item.Value.Name == sourceCriteriaName);

            if (fitNodes != null && fitNodes.Count > 0)
            {
                foreach (KeyValuePair<string, global::Entities.QueryCriteriaItem> itm in fitNodes)
                {
                    global::Entities.QueryCriteriaItem srcItm = new global::Entities.QueryCriteriaItem();
                    srcItm.Name = criteriaName;
                    srcItm.Qualifier = itm.Value.Qualifier;
                    srcItm.IsNegated = itm.Value.IsNegated;
                    // The Values and DisplayValues arrays are shared with the source item, not
                    // cloned.
                    srcItm.Values = itm.Value.Values;
                    srcItm.DisplayValues = itm.Value.DisplayValues;
                    string name = BaseCriteriaControl.GetFullCriteriaName(srcItm.Name, srcItm.Qualifier);
                    if (!destCriteria.ContainsKey(name))
                        destCriteria.Add(name, srcItm);
                }
            }
        }

        /// <summary>
        /// Gets list of XmlNodes with CriteriaMapping nodes of the Related Report.
        /// </summary>
        /// <param name="relationsMetadataXml">The relations xml.</param>
        /// <param name="reportGuid">The report unique identity.</param>
        /// <param name="ds">The ds.</param>
        /// <param name="ddParams">The dd parameters.</param>
        /// <param name="isTabular">Tabular report relation flag.</param>
        /// <returns></returns>
        public static XmlNodeList GetCriteriaNodes(XmlDocument relationsMetadataXml, Guid reportGuid, DataSet ds, DrillDownParams ddParams, bool isTabular = false)
        {
            if (relationsMetadataXml == null)
                return null;

            // Throws NullReferenceException when no report node matches the GUID, because
            // SelectNodes is then called on null.
            return GetRelatedReportNodeFromGuid(relationsMetadataXml, reportGuid, ds, ddParams, isTabular).SelectNodes("CriteriaMapping");
        }

        /// <summary>
        /// Gets list of XmlNodes with Report nodes.
        /// </summary>
        /// <param name="relationsMetadataXml">The relations XML.</param>
        /// <param name="reportGuid">The report unique identity.</param>
        /// <param name="ds">The ds.</param>
        /// <param name="ddParams">The dd parameters.</param>
        /// <param name="isTabular">Tabular report relation flag.</param>
        /// <returns></returns>
        private static XmlNode GetRelatedReportNodeFromGuid(XmlDocument relationsMetadataXml, Guid reportGuid, DataSet ds, DrillDownParams ddParams, bool isTabular = false)
        {
            // The GUID is matched case-insensitively. A conditional node whose condition holds is
            // returned at once. Otherwise the last unconditional match is kept as the fallback, so
            // a satisfied condition always beats an unconditional node.
            XmlNodeList reports = relationsMetadataXml.SelectNodes(string.Format("//{0}", isTabular ? ParamNameTabularReport : ParamNameRelatedReport));
            XmlNode needed = null;
            foreach (XmlNode report in reports)
            { 
                if (report.Attributes["GUID"] != null && string.Compare(report.Attributes["GUID"].Value, reportGuid.ToString(), true) == 0)
                {
                    if (!ConditionExist(report))
                    {
                        needed = report;
                    }
                    else
                    {
                        string cellValue = null;
                        string columnName = ConditionGetColumnName(report);
                        if (!string.IsNullOrEmpty(columnName))
                            cellValue = ds.Tables[ddParams.BandIndex].Rows[ddParams.RowIndex][columnName].ToString();
                        if (ConditionIsSuitable(report,cellValue))
                        {
                            return report;
                        }
                    }
                }
            }
            return needed;
        }

        /// <summary>
        /// Conditions Get Column Name.
        /// </summary>
        /// <param name="node">XmlNode.</param>
        /// <returns></returns>
        static private string ConditionGetColumnName(XmlNode node)
        {
            XmlNode colNode = node.SelectSingleNode("Conditions/Condition/@ColumnName");
            if (colNode == null) return null;
            return colNode.Value;
        }

        /// <summary>
        /// Check if Condition node exist in given node.
        /// </summary>
        /// <param name="node">XmlNode.</param>
        /// <returns></returns>
        static private bool ConditionExist(XmlNode node)
        {
            if (node.SelectSingleNode("Conditions") == null) return false;
            return true;
        }

        /// <summary>
        /// Check if value is suitable for operator and values in given node.
        /// </summary>
        /// <param name="node">XmlNode.</param>
        /// <param name="value">String to compare.</param>
        /// <returns></returns>
        static private bool ConditionIsSuitable(XmlNode node,string value)
        {
            if (node.SelectSingleNode("Conditions") == null) return true;
            XmlNode conditionNode = node.SelectSingleNode("Conditions/Condition");
            // An explicit AllowsToDrillDown flag overrides any value comparison; only the exact
            // lowercase text "true" allows the drill-down.
            if (conditionNode.Attributes["AllowsToDrillDown"] != null)
            {
                return (conditionNode.Attributes["AllowsToDrillDown"].Value == "true");
            }
            XmlNode opNode = node.SelectSingleNode("Conditions/Condition/@Operator");
            if (opNode != null)
            {
                // opNode is known to be non-null here, so the "=" default is never taken; a
                // condition without an Operator attribute passes.
                string voperator = opNode == null ? "=" : opNode.Value;
                return IsConditionSuited(node.SelectSingleNode("Conditions"), voperator, value);
            }
            return true;
        }

        /// <summary>
        /// Gets Related report unique identity.
        /// </summary>
        /// <param name="report">Related report.</param>
        /// <param name="ds">The data set.</param>
        /// <param name="ddParams">The dd parameters.</param>
        /// <param name="isTabular">if set to <c>true</c> [is tabular].</param>
        /// <returns></returns>
        public static Guid GetRelatedReportGuid(global::Entities.Reports.Report report
                                        , DataSet ds, DrillDownParams ddParams, bool isTabular = false)
        {
            Guid sr;
            sr = new Guid();
            // Returns Guid.Empty when there is no relation XML or no node passes. Otherwise the
            // first node, in document order, whose condition passes and which has a GUID wins.
            if (!string.IsNullOrEmpty(report.RelationsXml))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(report.RelationsXml);

                // the report cannot relate to both tabular and windowed report, so IsTabular selects the node type
                XmlNodeList reports = xmlDoc.SelectNodes(string.Format("//{0}", isTabular ? ParamNameTabularReport : ParamNameRelatedReport));
                foreach (XmlNode node in reports)
                {
                    string value = String.Empty;
                    string voperator = String.Empty;
                    bool isSuitable = true;
                    if (node.SelectSingleNode("Conditions") != null)
                    {
                        XmlNode conditionNode = node.SelectSingleNode("Conditions/Condition");
                        if (conditionNode.Attributes["AllowsToDrillDown"] != null)
                        {
                            isSuitable = (conditionNode.Attributes["AllowsToDrillDown"].Value == "true");
                        }
                        else
                        {
                            // A condition without ColumnName or AllowsToDrillDown throws here.
                            // Unlike the node lookup, a missing Operator defaults to "=".
                            string columnName = node.SelectSingleNode("Conditions/Condition/@ColumnName").Value;
                            value = ds.Tables[ddParams.BandIndex].Rows[ddParams.RowIndex][columnName].ToString();

                            XmlNode opNode = node.SelectSingleNode("Conditions/Condition/@Operator");
                            voperator = opNode == null ? "=" : opNode.Value;

                            isSuitable = IsConditionSuited(node.SelectSingleNode("Conditions"), voperator, value);
                        }
                    }

                    if (node.Attributes["GUID"] != null & isSuitable)
                    {
                        sr = new Guid(node.Attributes["GUID"].InnerText);
                        break;
                    }
                }
            }
            return sr;
        }

        /// <summary>
        /// Determines whether [is condition suited] [the specified par node].
        /// </summary>
        /// <param name="parNode">Parent node.</param>
        /// <param name="voperator">The operator to use.</param>
        /// <param name="value">The value to check condition for.</param>
        /// <returns></returns>
        private static bool IsConditionSuited(XmlNode parNode, string voperator, string value)
        {
            bool isSuitable = false;
            foreach (XmlNode condNode in parNode.ChildNodes)
            {
                // When both sides parse as numbers they are compared numerically; otherwise the
                // comparison is a lowercase, culture-sensitive string comparison. Only the last child
                // condition decides the result, and an operator other than >, < or = leaves it false.
                double numValue, numCond;
                int res = double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out numValue)
                    && double.TryParse(condNode.Attributes["Value"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out numCond)
                    ? numValue.CompareTo(numCond)
                    : value.ToLower().CompareTo(condNode.Attributes["Value"].Value.ToLower());
                switch (voperator)
                {
                    case ">":
                        isSuitable = res > 0;
                        break;
                    case "<":
                        isSuitable = res < 0;
                        break;
                    case "=":
                        isSuitable = res == 0;
                        break;
                }
            }
            return isSuitable;
        }

        public enum ChartAreaAvailable
        {
            Small,
            Medium,
            Large
        }

        public static void SetChartSizeByScreenResolution(string screenResolution, Reports.SelrifenBaseReportControl graphControl
            , ChartAreaAvailable chartArea)
        {
            if (!string.IsNullOrEmpty(screenResolution))
            {
                // Expects text like "1920x1080" (case-insensitive 'x'). A part that fails to parse
                // falls back to 800 or 600 and is logged.
                string[] resolution = screenResolution.ToUpper().Split('X');

                // set SORT OF default width and height.
                double width = DefaultWidth;
                double height = DefaultHeight;

                if(resolution!=null && resolution.Length>=2)
                {
                    // try parsing sent resolution.
                    try
                    {
                        width = Convert.ToDouble(resolution[0].Trim());
                    }
                    catch(Exception pe)
                    {
                        width = DefaultWidth;
                        global::Common.Log.Error("Invalid screen resolution:"+screenResolution+", width:" + resolution[0].Trim() + ", error:"+pe.Message);
                    }
                    try
                    {
                        height = Convert.ToDouble(resolution[1].Trim());
                    }
                    catch(Exception pe)
                    {
                        height = DefaultHeight;
                        global::Common.Log.Error("Invalid screen resolution:"+screenResolution+", height:" + resolution[1].Trim() + ", error:"+pe.Message);
                    }
                }
                else
                {
                    global::Common.Log.Error("Invalid screen resolution:" + screenResolution);
                }

                if (chartArea == ChartAreaAvailable.Large)
                {
                    // For a large area, 1920x1080 gives 1706x864.
                    graphControl.RenderOptionWidth = (int)Math.Floor(width / 1.125);
                    graphControl.RenderOptionHeight = (int)Math.Floor(height / 1.25);
                }
                else
                {
                    // if there is no resolution sent, we must freeze sizes of narrower graphs, since 
                    // they (the graph) is set to shrink, when rendering and when no resolution, we set 
                    // incorrect sizes, numbers could be negative
                    if (width < 800 || height < 600)
                    {
                        width = 800;
                        height = 600;
                    }
                    graphControl.RenderOptionWidth = (int)Math.Floor(width / 2.5);
                    graphControl.RenderOptionHeight = (int)Math.Floor(height / 2.75);
                }
            }
            else
            {
                // Without any resolution a 10x10 placeholder size is used.
                graphControl.RenderOptionWidth = 10;
                graphControl.RenderOptionHeight = 10;
            }
        }

        public static string SerializeCriteria(Dictionary<string, global::Entities.QueryCriteriaItem> dicCriteria)
        {
            string strCriteria = string.Empty;

            foreach (KeyValuePair<string, global::Entities.QueryCriteriaItem> value in dicCriteria)
            {
                if (value.Value != null)
                {
                    // Each entry is written as "Name==v1|v2~~System.Type~~Qualifier~~IsNegated;".
                    // The type comes from the first value only, and dates use the invariant format
                    // so they read back the same everywhere. Values containing '|', ';' or
                    // characters outside the DeserializeCriteria pattern do not survive a round
                    // trip.
                    if (value.Value.Values[0] != null)
                    {
                        string type = value.Value.Values[0].GetType().ToString();
                        string strValues;
                        if (type == "System.DateTime" && (value.Value.Values[0] as DateTime?).HasValue)
                            strValues = string.Join("|", value.Value.Values.Select(v => (v as DateTime?).Value.ToString(DateTimeFormatInfo.InvariantInfo)).ToArray());
                        else
                            strValues = string.Join("|", value.Value.Values.Select(v => v.ToString()).ToArray());
                        strCriteria += string.Format("{0}=={1}~~{2}~~{3}~~{4};", value.Value.Name, strValues, type, value.Value.Qualifier, value.Value.IsNegated);
                    }
                }
            }
            return strCriteria;
        }

        public static Dictionary<string, global::Entities.QueryCriteriaItem> DeserializeCriteria(string strCriteria)
        {
            Dictionary<string, global::Entities.QueryCriteriaItem> dicCriteria
                = new Dictionary<string, global::Entities.QueryCriteriaItem>();

            global::Entities.QueryCriteriaItem qCItem;
            // Entries whose name or values contain characters outside these classes, such as
            // commas or '=', are skipped silently, not reported. The dictionary key is the name
            // with its qualifier, so a repeated name and qualifier throws ArgumentException.
            foreach (Match m in Regex.Matches(strCriteria, @"([A-Za-z_\040]*)==([A-Za-z0-9|_\-\.\/\:\040]*)~~([A-Za-z0-9_\.]*)(?:~~([A-Za-z0-9_\-\.\/\:\040]*)~~(True|False))?;"))
            {
                if (m.Groups[1].Success && m.Groups[2].Success && m.Groups[3].Success)
                {
                    string type = m.Groups[3].Value;
                    qCItem = new global::Entities.QueryCriteriaItem();
                    qCItem.Name = m.Groups[1].Value;
                    qCItem.Qualifier = m.Groups[4].Value;
                    qCItem.IsNegated = m.Groups[5].Value == "True";
                    FillInType(type, m.Groups[2].Value, ref qCItem);
                    dicCriteria.Add(BaseCriteriaControl.GetFullCriteriaName(qCItem.Name, qCItem.Qualifier), qCItem);
                }
            }
            return dicCriteria;
        }

        public static void FillInType(string strType, string value, ref global::Entities.QueryCriteriaItem qCItem)
        {
            List<object> list = new List<object>();
            string[] values = value.Split('|');
            foreach (string val in values)
            {
                list.Add(FillInType(strType, val));
            }
            qCItem.Values = new List<object>(list.ToArray());
        }

        public static object FillInType(string strType, string value)
        {
            // Accepts either "System.Int32" or a bare "int32"; matching is case-insensitive only
            // after the prefix is stripped.
            if (strType.Contains("System."))
            {
                strType = strType.Replace("System.", "").ToLower();
            }
            if (value == null) throw new ArgumentNullException("Criteria parsing error - criterial value is null");

            switch (strType)
            {
                case "int32": //System.Int32
                    int intResult;
                    if (!int.TryParse(value, out intResult)) throw new FormatException("Criteria parsing error - System.Int32 expected");
                    else return intResult;
                case "int64": //System.Int64
                    long longResult;
                    if (!long.TryParse(value, out longResult)) throw new FormatException("Criteria parsing error - System.Int64 expected");
                    else return longResult;
                case "datetime": //System.DateTime

                    DateTime dtResult;
                    //User enter and DS XMLs use this implicit format always  -
                    if (!DateTime.TryParse(value, DateTimeFormatInfo.InvariantInfo
                        , DateTimeStyles.None
                        , out dtResult))
                    {
                        //WCF .NET 3.0 JSON serializer specific format for DatTimes
                        if (value.StartsWith("/Date("))
                        {
                            // The number inside "/Date(n)/" is read as milliseconds since
                            // 1970-01-01 UTC.
                            value = value.Replace("/Date(", "").Replace(")/", "");
                            long ftValue;
                            if (long.TryParse(value, out ftValue))
                            {
                                DateTime jsonDtResult = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(ftValue);
                                return jsonDtResult;
                            }
                        }
                        throw new FormatException("Criteria parsing error - System.DateTime expected");
                    }
                    return dtResult;
                case "boolean": //System.Boolean
                    bool boolResult;
                    if (!bool.TryParse(value, out boolResult)) throw new FormatException("Criteria parsing error - System.Boolean expected");
                    else return boolResult;
                default:
                    // An unknown type name still turns date-like text into a DateTime, using the
                    // current culture; anything else stays a string.
                    DateTime dt;
                    //User enter and DS XMLs use this implicit format always  -
                    if (!DateTime.TryParse(value, out dt))
                        return value;
                    return dt;
            }
        }
    }
}
