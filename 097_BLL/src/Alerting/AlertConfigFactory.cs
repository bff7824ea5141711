using System;
using System.Collections.Generic;

using Entities;

using Common;
using Common.Enums;

using BLL.Reports;

namespace BLL.Alerting
{
    public class AlertConfigFactory
    {
        /// <summary>
        /// Types 3 to 6 get specialised configs; any other type gets a plain AlertConfig that
        /// ignores the original config and request id.
        /// </summary>
        public static AlertConfig CreateAlertConfig(int typeId, AlertConfig originalAlertConfig, int requestId)
        {
            switch (typeId)
            {
                case 4: //Storage % Used
                case 5: //Storage Free
                    return new StorageAlertConfig(originalAlertConfig);
                case 6: //Stor. Allocation
                    return new StorageUGAlertConfig(originalAlertConfig, requestId);
                case 3: //Data Collection Fails
                    return new DataCollectionFailuresAlertConfig(originalAlertConfig, requestId);
            }
            return new AlertConfig();
        }
    }

    public class AlertConfigImpl : AlertConfig
    {
        /// <summary>
        /// Callers set this to expected lower-case column names mapped to -1; FindColumnIndexes
        /// fills in the positions and CheckColumnIndexes rejects any left at -1.
        /// </summary>
        public Dictionary<string, int> ColumnIndexes { get; set; }
        public DateTime AlertStartUtc { get; set; }
        public DateTime AlertEndUtc { get; set; }

        public IAlert currentAlert;

        public AlertConfigImpl(AlertConfig originalAlertConfig) :
            base(originalAlertConfig)
        { }

        public override IAlert GetAlert()
        {
            return currentAlert;
        }

        public Entities.Reports.SavedReport getSavedReport()
        {
            Entities.Reports.SavedReport savedReport = SavedReportBLL.GetSavedReportById(this.SavedReportId);
            return savedReport;
        }

        /// <summary>
        /// Set criteria item by name
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        protected static void SetCriteria(Dictionary<string, QueryCriteriaItem> criteria, string name, object value)
        {
            // An existing item keeps its other values and only its first value is replaced.
            if (criteria.ContainsKey(name))
                criteria[name].Values[0] = value;
            else
            {
                var item = new QueryCriteriaItem();
                item.Values.Add(value);
                criteria.Add(name, item);
            }
        }

        protected static Dictionary<string, QueryCriteriaItem> GetAlertCriteria(Dictionary<string, QueryCriteriaItem> criteria)
        {
            QueryCriteriaItem viewStateCriteria;
            // When a stored ViewState holds grid filters, they are turned into SQL and added as
            // AlertFilter; no ViewState or no filter leaves the criteria unchanged.
            if (criteria.TryGetValue("ViewState", out viewStateCriteria))
            {
                //check if there are any criteria in viewstate
                string viewState = viewStateCriteria.Values[0].ToString();
                GridFilter filter = GridFilter.GetFiltersFromViewState(viewState);
                if (filter == null)
                {
                    return criteria;
                }
                string filterSql = filter.ToSqlSentece("AlertFilter");
                if (!string.IsNullOrEmpty(filterSql))
                    SetCriteria(criteria, "AlertFilter", filterSql);
            }
            return criteria;
        }

        public static Dictionary<string, QueryCriteriaItem> SetAdditionalAlertCriteria(Dictionary<string, QueryCriteriaItem> criteria, int alertConfigId)
        {
            DateTime utcNow = DateTime.UtcNow;
            // Alerts look back a fixed two days from now, e.g. run at 10:00 UTC covers two days
            // earlier at 10:00 to now.
            DateTime fromDate = utcNow.AddDays(-2);
            DateTime toDate = utcNow;
            SetCriteria(criteria, "DateRangeType", Common.Enums.EDateRangeType.Custom.ToString());
            SetCriteria(criteria, "FromDatetime", fromDate);
            SetCriteria(criteria, "ToDatetime", toDate);
            SetCriteria(criteria, "AlertConfigId", alertConfigId);
            SetCriteria(criteria, "TimeZone", 76); //use Unzoned timezone
            SetCriteria(criteria, "SkipIgnoredItemsForAlerting", true);
            // Runs last so the grid filter is added after the date and alert criteria have been
            // set.
            criteria = GetAlertCriteria(criteria);
            return criteria;
        }

        /// <summary>
        /// This function tries to find column indexes for mandatory fields that are used in filtering.
        /// </summary>
        /// <param name="reportData">The report data stream</param>
        /// <param name="report">The reader for the report</param>
        /// <param name="colCount">The number of columns in the report</param>
        public void FindColumnIndexes(System.IO.Stream reportData, System.IO.BinaryReader report, int colCount)
        {
            //try to get all column names
            for (int i = 0; i < colCount; i++)
            {
                string colName = report.ReadString();
                // A blank header becomes "column N", 1-based, and names are lower-cased, so the
                // ColumnIndexes keys must be lower case to match.
                colName = (colName == "" ? "Column " + (i + 1).ToString() : colName).ToLowerInvariant();
                // Only names already present as keys are recorded; with duplicate names the last
                // position wins.
                if (ColumnIndexes.ContainsKey(colName))
                {
                    ColumnIndexes[colName] = i;
                }
            }
        }

        /// <summary>
        /// This function checks if the report data is in correct format based on column names for
        /// mandatory fields. The caller should call the FindColumnIndexes function prior to this
        /// function.
        /// </summary>
        /// <returns>Report data is in valid format or not</returns>
        public bool CheckColumnIndexes()
        {
            foreach (KeyValuePair<string, int> pair in ColumnIndexes)
            {
                if (-1 == pair.Value)
                {
                    Log.Info("Invalid data set, some column(s) are missing from data set");
                    return false;
                }
            }
            return true;//seems like we found all columns
        }

        /// <summary>
        /// This is simple virtual function. Sub class should implement this function if they
        /// need to set up the alert start date
        /// </summary>
        public virtual void FindAlertStartDateUtc()
        {

        }

        /// <summary>
        /// This is possible required by forcast type of alert
        /// </summary>
        public void FindAlertEndDateUtc()
        {
            AlertEndUtc = DateTime.UtcNow;
        }

        /// <summary>
        /// Create a dataset from a saved report, using the alert config criteria
        /// </summary>
        /// <returns></returns>
        public System.IO.Stream getSavedReportData(Dictionary<string, QueryCriteriaItem> criteria)
        {
            Log.Info("Getting report data for: " + this.AlertName);
            
            Entities.Reports.Report report = ReportBLL.GetReportById(this.getSavedReport().reportderivedtype_id);
			
            // Blocks on the async call; the Guid gives each fetch a new id.
            System.IO.Stream readerData = ReportBLL.GetReportDataStreamAsync(report.GUID, criteria, Guid.NewGuid(), AlertGenerationBLL.UnzonedClientsVisible(this), AlertGenerationBLL.GetReportSecurityContext(this), null, default(EReportDataActionType), new string[] { "0", "" }, null).GetAwaiter().GetResult();
            return readerData;
        }
    }
}
