/*
 * Runs the storage utilization and growth alert for one configuration and prepares the criteria
 * for its email report. The run loads the saved report and stops unless it is the storage
 * utilization details report. It then reads thresholds from the alert's property XML, injects them
 * into the report criteria, runs the report and reads its binary result stream into states. Those
 * states are rendered as XML and handed to AlertStorageUGImpl for saving, and the run yields the
 * saved id, or -1 when nothing was stored. The email criteria pair a column layout and a
 * highlighted column with the calculation type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;


using Common;
using Entities;

using SharedCommon.Constants;


namespace BLL.Alerting
{
    public class StorageUGAlertConfig : AlertConfigImpl
    {
        // Storage report column names
        private const string COL_SERVER_ID = "server_id";
        private const string COL_PRODUCT_ID = "product_id";
        private const string COL_TIER_ID = "tier_id";

        private const string COL_STORAGE_TYPE = "Storage Type";
        private const string COL_STORAGE_NAME = "Storage Name";

        private const string COL_UTILIZATION_PCT = "Utilization (%)";
        private const string COL_GROWTH_PCT = "Growth (%)";
        private const string COL_GROWTH_DAYS = "Growth (days)";
        private const string COL_USED_BYTES = "Used";
        private const string COL_CAPACITY_BYTES = "Capacity";
        private const string COL_LAST_PULLED_UTC = "Last Pulled Date";

        // XML Settings
        private const string PROP_THRESHOLDPRC = "thresholdPercent";
        /// <summary>
        /// Element names read under the root of the alert property XML; unit is an attribute on the
        /// threshold element.
        /// </summary>
        private const string PROP_GROWTHPRC = "growthPercent";
        private const string PROP_THRESHOLD = "threshold";
        private const string PROP_UNIT = "unit";

        // Used Files and Folders units
        private const string UNIT_GB = "GB";
        /// <summary>
        /// ToBytes recognises only these three units, after trimming and upper-casing the input.
        /// </summary>
        private const string UNIT_TB = "TB";
        private const string UNIT_PB = "PB";


        public StorageUGAlertConfig(AlertConfig baseConfig, int requestId) : base(baseConfig)
        {
        }


        /// <summary>
        /// Returns -1 when the saved report is another report type, when it produces no rows, or
        /// when the save inserts nothing; otherwise it returns the id of the saved run.
        /// </summary>
        public int CalculateAlertForStoragUtilizationAndGrowth()
        {
            Log.Info("Starting Storage Utilization & Growth calc for: " + AlertName);
            Log.Info("Calculation type = " + CalculationType);

            var report = Reports.SavedReportBLL.GetSavedReportById(SavedReportId);
            var rpt = Reports.ReportBLL.GetReportById(report.reportderivedtype_id);
            if (rpt.GUID != ReportGUIDs.StorageUtilizationDetails) return -1;

            StorageUtilGrowthProps parameters = ParseStorageDeviceCloudProps(AlertPropertiesXml);

            var criteria = report.criteria;

            // The thresholds go into the saved report's own criteria dictionary, which is then
            // used to run the report.
            InjectCriteriaForStorageDeviceCloudUsageAlert(criteria, CalculationType, parameters);

            var reportData = getSavedReportData(criteria);

            var states = GetStorageAlertUtilizationStates(reportData);

            // GetStorageAlertUtilizationStates never returns null, so this catches an empty
            // report.
            if (states?.Count <= 0)
                return -1;

            var alertXmlPresentation = BuildXmlPresentation(states);

            Log.Info("Alert XML presentation: " + alertXmlPresentation);

            int rowsInserted;
            // The XML is built from every decoded state, while SaveFiredAlertRun keeps only
            // today's latest state per resource, so the stored XML can list more items than rows
            // inserted.
            var alertId = new AlertStorageUGImpl().SaveFiredAlertRun(AlertConfigId, alertXmlPresentation, states, out rowsInserted);

            // A run with no state from today comes back with rowsInserted 0, so it also ends as
            // -1.
            return (rowsInserted > 0) ? alertId : -1;

        }


        /// <summary>
        /// Reads the stream in this order: a 32-bit column count, one mask byte per column, one
        /// length-prefixed header string per column, then records decoded by
        /// ReportStream.ReadRecord until the stream ends. Disposing the BinaryReader also closes
        /// the report stream.
        /// </summary>
        private List<AlertStorageUGState> GetStorageAlertUtilizationStates(Stream reportData)
        {
            var result = new List<AlertStorageUGState>();

            using (var br = new BinaryReader(reportData))
            {
                var colCount = br.ReadInt32();
                if (colCount <= 0)
                    throw new ApplicationException("colCount is zero");

                var mask = br.ReadBytes(colCount);
                var headers = new string[colCount];

                var idx = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

                for (var i = 0; i < colCount; i++)
                {
                    var header = br.ReadString();
                    // Blank headers get a 1-based name, e.g. the third column becomes Column 3,
                    // and the lookup key is the trimmed, lower-cased text.
                    var dec = string.IsNullOrEmpty(header) ? ("Column " + (i + 1)) : header;
                    var key = dec.Trim().ToLowerInvariant();

                    headers[i] = dec;

                    // On duplicate headers the first column keeps the name.
                    if (!idx.ContainsKey(key))
                    {
                        idx.Add(key, i);
                    }
                }


                Func<string, int> getIndex = name =>
                {
                    int index;
                    return idx.TryGetValue(name, out index) ? index : -1;
                };

                // Each of these columns must exist, because a missing one gives -1 and every
                // record is indexed with these values directly.
                var serverIdx = getIndex(COL_SERVER_ID);
                var productIdx = getIndex(COL_PRODUCT_ID);
                var tierIdx = getIndex(COL_TIER_ID);
                var storageTypeIdx = getIndex(COL_STORAGE_TYPE);
                var storageNameIdx = getIndex(COL_STORAGE_NAME);
                var utilizationPctIdx = getIndex(COL_UTILIZATION_PCT);
                var growthPctIdx = getIndex(COL_GROWTH_PCT);
                var growthDaysIdx = getIndex(COL_GROWTH_DAYS);
                var usedBytesIdx = getIndex(COL_USED_BYTES);
                var capacityBytesIdx = getIndex(COL_CAPACITY_BYTES);
                var lastPulledIdx = getIndex(COL_LAST_PULLED_UTC);

                while (true)
                {
                    object[] record;
                    try
                    {
                        // End of data is signalled only by EndOfStreamException, which ends the
                        // loop.
                        record = ReportStream.ReadRecord(br, mask);
                    }
                    catch (EndOfStreamException)
                    {
                        break;
                    }

                    var state = new AlertStorageUGState();

                    // This time later becomes the alert_date_utc of the row in BuildStatesTvp.
                    state.InsertionTimeUtc = DateTime.UtcNow; // set UTC insertion time here (kept separate from last_pulled)

                    // Id columns must hold boxed ints and name columns strings or null, since they
                    // are cast directly; the metric columns go through the tolerant readers below,
                    // which turn bad values into null.
                    state.ServerId = (int)record[serverIdx];
                    state.ProductId = (int)record[productIdx];
                    state.TierId = (int)record[tierIdx];

                    state.StorageType = (string)record[storageTypeIdx];
                    state.StorageName = (string)record[storageNameIdx];

                    state.UtilizationPercent = ReadNullableDecimal(record[utilizationPctIdx]);
                    state.GrowthPercent = ReadNullableDecimal(record[growthPctIdx]);
                    state.GrowthDays = ReadNullableInt(record[growthDaysIdx]);
                    state.UsedBytes = ReadNullableLong(record[usedBytesIdx]);
                    state.CapacityBytes = ReadNullableLong(record[capacityBytesIdx]);
                    state.LastPulledDateUtc = ReadNullableDateTime(record[lastPulledIdx]);

                    result.Add(state);
                }
            }

            return result;
        }


        /// <summary>
        /// A null list gives a root element with only its generated_utc attribute. Numbers are
        /// written in invariant culture, decimals with up to four places, e.g. 87.50 becomes 87.5
        /// and 12.34567 becomes 12.3457. Missing values become empty text, and times use the
        /// round-trip o format.
        /// </summary>
        public string BuildXmlPresentation(List<AlertStorageUGState> states)
        {
            if (states == null)
                states = new List<AlertStorageUGState>();

            var xml = new XElement("StorageUtilizationGrowthAlert",
                new XAttribute("generated_utc", DateTime.UtcNow.ToString("o"))
            );

            foreach (var state in states)
            {
                var item = new XElement("StorageItem",
                    new XAttribute(COL_SERVER_ID, state.ServerId),
                    new XAttribute(COL_PRODUCT_ID, state.ProductId),
                    new XAttribute(COL_TIER_ID, state.TierId),
                    new XAttribute("storage_type", state.StorageType ?? string.Empty),
                    new XAttribute("storage_name", state.StorageName ?? string.Empty),
                    new XAttribute("last_pulled_utc", state.LastPulledDateUtc.HasValue ? state.LastPulledDateUtc.Value.ToString("o") : ""),
                    new XElement("UtilizationPercent", state.UtilizationPercent.HasValue ? state.UtilizationPercent.Value.ToString("0.####", CultureInfo.InvariantCulture) : ""),
                    new XElement("GrowthPercent", state.GrowthPercent.HasValue ? state.GrowthPercent.Value.ToString("0.####", CultureInfo.InvariantCulture) : ""),
                    new XElement("GrowthDays", state.GrowthDays.HasValue ? state.GrowthDays.Value.ToString(CultureInfo.InvariantCulture) : ""),
                    new XElement("UsedBytes", state.UsedBytes.HasValue ? state.UsedBytes.Value.ToString(CultureInfo.InvariantCulture) : ""),
                    new XElement("CapacityBytes", state.CapacityBytes.HasValue ? state.CapacityBytes.Value.ToString(CultureInfo.InvariantCulture) : "")
                );

                xml.Add(item);
            }

            var doc = new XDocument(
                new XDeclaration("1.0", "utf-8", "yes"),
                xml
            );

            // DisableFormatting keeps the whole document on one line.
            return doc.ToString(SaveOptions.DisableFormatting);
        }

        public Dictionary<string, QueryCriteriaItem> BuildCriteriaForAlertEmailReport(
            Dictionary<string, QueryCriteriaItem> oldCriteria,
            int alertId)
        {
            // The caller's dictionary itself is changed and returned, since newCriteria is the
            // same object as oldCriteria.
            var newCriteria = oldCriteria;

            SetCriteria(newCriteria, "alert_id", alertId);

            var viewStateValue = BuildColumnsSettingsXml(CalculationType);
            SetCriteria(newCriteria, "ViewState", viewStateValue);

            // Perc full highlights Utilization (%), perc growth Growth (%) and used capacity Used;
            // any other calculation type falls back to Growth (%).
            var highlightColumn = (CalculationType == "storage_utilization_threshold_perc_full")
                ? COL_UTILIZATION_PCT
                : (CalculationType == "storage_utilization_threshold_perc_growth")
                    ? COL_GROWTH_PCT
                    : (CalculationType == "storage_utilization_threshold_used_capacity")
                        ? COL_USED_BYTES   
                        : COL_GROWTH_PCT;

            SetCriteria(newCriteria, "HighlightColumn", highlightColumn);
            SetCriteria(newCriteria, "HighlightCssClass", "over-threshold");

            return newCriteria;
        }


        /// <summary>
        /// Null or DBNull gives null, and so does any value that cannot be converted. For example,
        /// the string 12.5 gives 12.5, while abc gives null instead of throwing.
        /// </summary>
        private static decimal? ReadNullableDecimal(object value)
        {
            if (value == null || value == DBNull.Value)
                return null;

            try
            {
                // If backend sends a string, parse using invariant culture to preserve '.' decimals
                if (value is string s)
                    return decimal.Parse(s, CultureInfo.InvariantCulture);

                // Otherwise convert with invariant culture
                return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Non-string values convert with Convert rounding, e.g. decimal 1536.6 gives 1537. Strings
        /// parse in the current culture, and failures give null.
        /// </summary>
        private static long? ReadNullableLong(object value)
        {
            if (value == null || value == DBNull.Value)
                return null;
            try
            {
                return Convert.ToInt64(value);
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Only the Kind is set to Utc and the clock value is not shifted, so a time read without
        /// an offset keeps its hour. Unparseable values give null.
        /// </summary>
        private static DateTime? ReadNullableDateTime(object value)
        {
            if (value == null || value == DBNull.Value)
                return null;
            try
            {
                // Prefer conversion by type so strings are parsed correctly.
                DateTime localized = (value is DateTime) ? (DateTime)value : Convert.ToDateTime(value);

                // Assume report dates are UTC and mark as Utc.
                return DateTime.SpecifyKind(localized, DateTimeKind.Utc);
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Follows the same conversion rules as ReadNullableLong but within int range, so a value
        /// outside int range fails and gives null.
        /// </summary>
        private static int? ReadNullableInt(object value)
        {
            if (value == null || value == DBNull.Value)
                return null;
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Missing or blank XML, or XML that fails to parse, gives a props object with every value
        /// null, and a parse failure is logged with the raw XML. An example of the expected shape
        /// is a root holding thresholdPercent 80, growthPercent 10 and threshold 5 with unit TB.
        /// </summary>
        private static StorageUtilGrowthProps ParseStorageDeviceCloudProps(string xml)
        {
            var props = new StorageUtilGrowthProps();

            if (string.IsNullOrWhiteSpace(xml))
                return props;

            try
            {
                var doc = XDocument.Parse(xml);
                var root = doc.Root;

                // Values must be whole numbers: 80 parses, while 80.5 or text gives null, and the
                // matching threshold is then not injected.
                props.ThresholdPercent = ParseInt(root?.Element(PROP_THRESHOLDPRC)?.Value);
                props.GrowthPercent = ParseInt(root?.Element(PROP_GROWTHPRC)?.Value);

                // Used Files and Folders
                var used = root?.Element(PROP_THRESHOLD);
                if (used != null)
                {
                    // A threshold without a unit attribute gets an empty unit, which ToBytes turns
                    // into null, so no capacity threshold is injected.
                    props.UsedCapacityUnit = (string)used.Attribute(PROP_UNIT) ?? string.Empty;
                    props.UsedCapacityValue = ParseLong(used.Value);
                }
            }
            catch
            {
                Log.Error("Error parsing Storage Cloud Props. XML: " + xml);
                // leave properties null on parse failure
            }

            return props;
        }


        /// <summary>
        /// TryParse returns false for null input, so a missing element becomes null.
        /// </summary>
        private static int? ParseInt(string s)
        {
            int value;
            if (!int.TryParse(s, out value))
                return null;

            return value;
        }


        private static long? ParseLong(string s)
        {
            long value;
            if (!long.TryParse(s, out value))
                return null;

            return value;
        }


        /// <summary>
        /// Holds the thresholds read from the alert property XML; any of them can be null when
        /// absent or unparseable.
        /// </summary>
        private class StorageUtilGrowthProps
        {
            public int? ThresholdPercent { get; set; }
            public int? GrowthPercent { get; set; }
            public long? UsedCapacityValue { get; set; }    // raw numeric value
            public string UsedCapacityUnit { get; set; }    // "GB" | "TB" | "PB"
        }


        /// <summary>
        /// Uses binary multiples in decimal arithmetic, e.g. 5 TB is 5 × 1024^4 = 5,497,558,138,880
        /// bytes. A missing value, a blank unit or a unit other than GB, TB or PB gives null.
        /// </summary>
        private static decimal? ToBytes(long? value, string unit)
        {
            if (!value.HasValue || string.IsNullOrWhiteSpace(unit))
                return null;

            var u = unit.Trim().ToUpperInvariant();

            if (u == UNIT_GB)
                return value.Value * 1024m * 1024m * 1024;

            if (u == UNIT_TB)
                return value.Value * 1024m * 1024m * 1024m * 1024;

            if (u == UNIT_PB)
                return value.Value * 1024m * 1024m * 1024m * 1024m * 1024m;

            return null;
        }


        /// <summary>
        /// Always marks the criteria as an alert, then adds at most one threshold, keyed by the
        /// calculation type and only when the matching setting is present; a calculation type
        /// outside the three known ones gets only IsAlert.
        /// </summary>
        private static void InjectCriteriaForStorageDeviceCloudUsageAlert(
            Dictionary<string, QueryCriteriaItem> criteria, string calcType, StorageUtilGrowthProps parameters)
        {
            // Mark report as an alert
            SetCriteria(criteria, "IsAlert", true);

            // Inject only what this alert type needs
            if (calcType == "storage_utilization_threshold_perc_full" && parameters.ThresholdPercent.HasValue)
                SetCriteria(criteria,
                            "storage_utilization_threshold_perc_full",
                            parameters.ThresholdPercent.Value);

            if (calcType == "storage_utilization_threshold_perc_growth" && parameters.GrowthPercent.HasValue)
                SetCriteria(criteria,
                            "storage_utilization_threshold_perc_growth",
                            parameters.GrowthPercent.Value);

            // Used Files and Folders: convert GB/TB/PB to bytes before injection
            if (calcType == "storage_utilization_threshold_used_capacity" &&
                parameters.UsedCapacityValue.HasValue)
            {
                var bytes = ToBytes(parameters.UsedCapacityValue,
                                    parameters.UsedCapacityUnit);

                // The long cast throws for results beyond long range, that is above 8191 PB.
                if (bytes.HasValue)
                    SetCriteria(criteria,
                                "storage_utilization_threshold_used_capacity",
                                (long)bytes.Value);
            }
        }


        /// <summary>
        /// Each known type lists the same three identifying columns, then its threshold column with
        /// the measured column first, with byte counts in TB and a descending sort; unknown types
        /// get only the three identifying columns.
        /// </summary>
        private string BuildColumnsSettingsXml(string calculationType)
        {
            var columnsSettings = string.Empty;
            switch (calculationType)
            {
                case "storage_utilization_threshold_perc_full":
                    columnsSettings = "<ColumnsSettings byteCountUnit=\"tb\" sortorder=\"desc\"><Column name=\"Product Name\" width=\"160\" hidden=\"false\" /><Column name=\"Storage Type\" width=\"180\" hidden=\"false\" /><Column name=\"Storage Name\" width=\"180\" hidden=\"false\" /><Column name=\"Threshold (%)\" width=\"130\" hidden=\"false\" /><Column name=\"Utilization (%)\" width=\"130\" hidden=\"false\" /><Column name=\"Capacity\" width=\"130\" hidden=\"false\" /><Column name=\"Used\" width=\"110\" hidden=\"false\" /><Column name=\"Growth (%)\" width=\"110\" hidden=\"false\" /><Column name=\"Growth (Days)\" width=\"130\" hidden=\"false\" /></ColumnsSettings>";
                    break;
                case "storage_utilization_threshold_perc_growth":
                    columnsSettings = "<ColumnsSettings byteCountUnit=\"tb\" sortorder=\"desc\"><Column name=\"Product Name\" width=\"160\" hidden=\"false\" /><Column name=\"Storage Type\" width=\"180\" hidden=\"false\" /><Column name=\"Storage Name\" width=\"180\" hidden=\"false\" /><Column name=\"Threshold (%)\" width=\"130\" hidden=\"false\" /><Column name=\"Growth (%)\" width=\"110\" hidden=\"false\" /><Column name=\"Growth (Days)\" width=\"130\" hidden=\"false\" /><Column name=\"Utilization (%)\" width=\"130\" hidden=\"false\" /><Column name=\"Used\" width=\"110\" hidden=\"false\" /><Column name=\"Capacity\" width=\"130\" hidden=\"false\" /></ColumnsSettings>";
                    break;
                case "storage_utilization_threshold_used_capacity":
                    columnsSettings = "<ColumnsSettings byteCountUnit=\"tb\" sortorder=\"desc\"><Column name=\"Product Name\" width=\"160\" hidden=\"false\" /><Column name=\"Storage Type\" width=\"180\" hidden=\"false\" /><Column name=\"Storage Name\" width=\"180\" hidden=\"false\" /><Column name=\"Threshold (TB)\" width=\"130\" hidden=\"false\" /><Column name=\"Used\" width=\"110\" hidden=\"false\" /><Column name=\"Utilization (%)\" width=\"130\" hidden=\"false\" /><Column name=\"Capacity\" width=\"130\" hidden=\"false\" /><Column name=\"Growth (%)\" width=\"110\" hidden=\"false\" /><Column name=\"Growth (Days)\" width=\"130\" hidden=\"false\" /></ColumnsSettings>";
                    break;
                default:
                    columnsSettings = "<ColumnsSettings byteCountUnit=\"tb\" sortorder=\"desc\"><Column name=\"Product Name\" width=\"160\" hidden=\"false\" /><Column name=\"Storage Type\" width=\"180\" hidden=\"false\" /><Column name=\"Storage Name\" width=\"180\" hidden=\"false\" /></ColumnsSettings>";
                    break;
            }

            return columnsSettings;
        }
    }
}
