/*
 * Column-mapped raw rows for saved reports, and the SavedReport model built from them.
 * SavedReportRaw reads the base columns, and V54SavedReportRaw adds date range type, start and end
 * times, time zone and user SQL. Each SavedReport constructor copies one raw row and fixes
 * includeCriteria to true and includeReportDescription to false. Schedule, dashboard, cache and
 * criteria members stay at their defaults for callers to fill. GetReportsUpdateInfo goes the other
 * way, packing a list of SavedReports into a DataTable of the fields an update uses.
 */
namespace Entities.Reports {
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Common;
using Common.Enums;
using System.Data.SqlTypes;

	/// <summary>
	/// Mirrors the saved report columns one to one. isAutosavedReport is the only property here
	/// without a FieldName attribute.
	/// </summary>
	public class SavedReportRaw
    {
        [FieldName("savedreport_id")]
        public int savedreport_id { get; set; }

        [FieldName("commandobject_id")]
        public int commandobject_id { get; set; }

        [FieldName("reportderivedtype_id")]
        public int reportderivedtype_id { get; set; }

        [FieldName("reportderivedtype_guid")]
        public Guid reportderivedtype_guid { get; set; }

        [FieldName("reportdisplaytype")]
        public string reportdisplaytype { get; set; }

        [FieldName("savedreport_name")]
        public string savedreport_name { get; set; }

        [FieldName("datereportcreated")]
        public DateTime datereportcreated { get; set; }

        [FieldName("datereportupdated")]
        public DateTime datereportupdated { get; set; }

        [FieldName("savedreport_xml")]
        public string savedreport_xml { get; set; }

        [FieldName("savedreport_guid")]
        public Guid savedreport_guid { get; set; }

        [FieldName("is_private_default")]
        public bool is_private_default { get; set; }

        [FieldName("is_global_default")]
        public bool is_global_default { get; set; }

        [FieldName("is_hidden")]
        public bool is_hidden { get; set; }

        [FieldName("associated_alerts")]
        public int associated_alerts { get; set; }

        [FieldName("access_settings")]
        public int access_settings { get; set; }

        [FieldName("is_template")]
        public bool is_template { get; set; }

        [FieldName("savedreport_description")]
        public string savedreport_description { get; set; }

        public bool? isAutosavedReport { get; set; }

        [FieldName("reportqualifiertype_id")]
        public int reportqualifiertype_id { get; set; }

    }

    /// <summary>
    /// Repeats every SavedReportRaw column and adds five more describing the report's date range,
    /// time zone and user SQL.
    /// </summary>
    public class V54SavedReportRaw
    {
        [FieldName("savedreport_id")]
        public int savedreport_id { get; set; }

        [FieldName("commandobject_id")]
        public int commandobject_id { get; set; }

        [FieldName("reportderivedtype_id")]
        public int reportderivedtype_id { get; set; }

        [FieldName("reportderivedtype_guid")]
        public Guid reportderivedtype_guid { get; set; }

        [FieldName("reportdisplaytype")]
        public string reportdisplaytype { get; set; }

        [FieldName("savedreport_name")]
        public string savedreport_name { get; set; }

        [FieldName("datereportcreated")]
        public DateTime datereportcreated { get; set; }

        [FieldName("datereportupdated")]
        public DateTime datereportupdated { get; set; }

        [FieldName("savedreport_xml")]
        public string savedreport_xml { get; set; }

        [FieldName("savedreport_guid")]
        public Guid savedreport_guid { get; set; }

        [FieldName("is_private_default")]
        public bool is_private_default { get; set; }

        [FieldName("is_global_default")]
        public bool is_global_default { get; set; }

        [FieldName("is_hidden")]
        public bool is_hidden { get; set; }

        [FieldName("associated_alerts")]
        public int associated_alerts { get; set; }

        [FieldName("access_settings")]
        public int access_settings { get; set; }

        [FieldName("is_template")]
        public bool is_template { get; set; }

        [FieldName("savedreport_description")]
        public string savedreport_description { get; set; }

        public bool? isAutosavedReport { get; set; }

        [FieldName("reportqualifiertype_id")]
        public int reportqualifiertype_id { get; set; }

        [FieldName("savedreport_start_datetime")]
        public DateTime savedreport_start_datetime { get; set; }

        [FieldName("savedreport_end_datetime")]
        public DateTime savedreport_end_datetime { get; set; }

        [FieldName("timezone_id")]
        public int timezone_id { get; set; }

        /// <summary>
        /// The attribute names the column usersql, while the property is called
        /// savedreport_user_sql.
        /// </summary>
        [FieldName("usersql")]
        public string savedreport_user_sql { get; set; }

        [FieldName("savedreport_date_range_type")]
        public string savedreport_date_range_type { get; set; }
    }

    /// <summary>
    /// The working model of a saved report. None of its members carry FieldName, so it is filled by
    /// the constructors below or by callers rather than read straight from a row.
    /// </summary>
    public class SavedReport
	{
        // database columns
        public int savedreport_id { get; set; }
        public int commandobject_id { get; set; }
        public int reportderivedtype_id { get; set; }
        public Guid reportderivedtype_guid { get; set; }
        public string savedreport_name { get; set; }
        public Guid savedreport_guid { get; set; }
        public DateTime datereportcreated { get; set; }
        public DateTime datereportupdated { get; set; }

        /// <summary>
        /// Neither row constructor sets the schedule values, so they keep 0, false and the enum's
        /// default unless assigned later.
        /// </summary>
        public int ScheduleGroupId { get; set; }
        public bool IsScheduleEnabled { get; set; }
        public ESchedulePriority SchedulePriority { get; set; }

        public bool isPrivateDefault { get; set; }
        public bool isGlobalDefault { get; set; }
        public bool isHidden { get; set; }
        public int associatedAlerts { get; set; }
        public int AccessSettings { get; set; }
        public bool isTemplate { get; set; }
        public string savedreport_description { get; set; }
        /// <summary>
        /// These are public fields rather than properties, so anything that enumerates only
        /// properties skips them. Both start null.
        /// </summary>
        public string annotation;
        public string email_addresses;
        public bool isDashboard { get; set; }

        public bool? isAutosavedReport { get; set; }
        public bool includeCriteria { get; set; }
        public bool includeReportDescription { get; set; }

        public int reportqualifiertype_id { get; set; }
        public DateTime savedreport_start_datetime { get; set; }
        public DateTime savedreport_end_datetime { get; set; }
        public int timezone_id { get; set; }
        public string savedreport_user_sql { get; set; }

        public string savedreport_date_range_type { get; set; }

        public Guid cacheGuid { get; set; }
        /// <summary>
        /// Starts null, because neither constructor creates the dictionary.
        /// </summary>
        public Dictionary<string, QueryCriteriaItem> criteria;

        /// <summary>
        /// Leaves every member at its default, including includeCriteria as false, whereas both row
        /// constructors set it to true.
        /// </summary>
        public SavedReport()
        {
        }

        /// <summary>
        /// Instantiates a new instance from the saved report raw row
        /// </summary>
        public SavedReport(SavedReportRaw srr)
        {
            // Copies the fields shared by both raw row types, but not isAutosavedReport, which
            // stays null. The date-range fields, time zone and user SQL also keep their defaults
            // on this path. GetReportsUpdateInfo would therefore send the SqlDateTime minimum for
            // both dates and timezone 0 for such a report.
            this.datereportcreated = srr.datereportcreated;
            this.datereportupdated = srr.datereportupdated;
            this.reportderivedtype_id = srr.reportderivedtype_id;
            this.reportderivedtype_guid = srr.reportderivedtype_guid;
            this.savedreport_id = srr.savedreport_id;
            this.commandobject_id = srr.commandobject_id;
            this.savedreport_name = srr.savedreport_name;
            this.savedreport_guid = srr.savedreport_guid;
            this.isPrivateDefault = srr.is_private_default;
            this.isGlobalDefault = srr.is_global_default;
            this.isHidden = srr.is_hidden;
            this.reportqualifiertype_id = srr.reportqualifiertype_id;
            associatedAlerts = srr.associated_alerts;
            AccessSettings = srr.access_settings;
            isTemplate = srr.is_template;

            // These flags are fixed here rather than read from the row: criteria are included and
            // the report description is excluded.
            this.includeCriteria = true;
            this.includeReportDescription = false;
            this.savedreport_description = srr.savedreport_description;
        }

        /// <summary>
        /// Instantiates a new instance from a 5.4 saved report raw row
        /// </summary>
        public SavedReport(V54SavedReportRaw srr)
        {
            // Performs the same copy as the SavedReportRaw constructor, then fills the five extra
            // V54 row fields below.
            this.datereportcreated = srr.datereportcreated;
            this.datereportupdated = srr.datereportupdated;
            this.reportderivedtype_id = srr.reportderivedtype_id;
            this.reportderivedtype_guid = srr.reportderivedtype_guid;
            this.savedreport_id = srr.savedreport_id;
            this.commandobject_id = srr.commandobject_id;
            this.savedreport_name = srr.savedreport_name;
            this.savedreport_guid = srr.savedreport_guid;
            this.isPrivateDefault = srr.is_private_default;
            this.isGlobalDefault = srr.is_global_default;
            this.isHidden = srr.is_hidden;
            this.reportqualifiertype_id = srr.reportqualifiertype_id;
            associatedAlerts = srr.associated_alerts;
            AccessSettings = srr.access_settings;
            isTemplate = srr.is_template;

            this.includeCriteria = true;
            this.includeReportDescription = false;
            this.savedreport_description = srr.savedreport_description;
            // With these set, GetReportsUpdateInfo sends the report's own dates, time zone and SQL
            // instead of defaults.
            this.savedreport_date_range_type = srr.savedreport_date_range_type;
            this.savedreport_start_datetime = srr.savedreport_start_datetime;
            this.savedreport_end_datetime = srr.savedreport_end_datetime;
            this.savedreport_user_sql = srr.savedreport_user_sql;
            this.timezone_id = srr.timezone_id;
        }


        /// <summary>
        /// Builds an in-memory table whose column order must match the Rows.Add argument order
        /// below, because Rows.Add fills columns by position. Adding, removing or reordering a
        /// column means changing both together. An empty list yields a table with columns and no
        /// rows, and a null list throws when the loop starts.
        /// </summary>
        public static DataTable GetReportsUpdateInfo(List<SavedReport> SavedReports)
        {
            DataTable reports = new DataTable();

            reports.Columns.Add("savedreport_id", typeof(int));
            reports.Columns.Add("reportqualifiertype_id", typeof(int));
            reports.Columns.Add("savedreport_description", typeof(string));
            reports.Columns.Add("savedreport_user_sql", typeof(string));
            reports.Columns.Add("savedreport_date_range_type", typeof(string));

            // https://learn.microsoft.com/en-us/sql/t-sql/data-types/datetime-transact-sql?view=sql-server-ver17
            // The accuracy is rounded to increments of .000, .003, or .007 seconds
            SqlDateTime minSqlDateTime = SqlDateTime.MinValue;
            // DateTime.MinValue lies below the range of a SQL Server DATETIME column. Unset dates
            // are therefore replaced below by SqlDateTime.MinValue, the earliest value SqlDateTime
            // allows.
            reports.Columns.Add("savedreport_start_datetime", typeof(DateTime)); // DATETIME
            reports.Columns.Add("savedreport_end_datetime", typeof(DateTime)); // DATETIME
            reports.Columns.Add("timezone_id", typeof(int));

            foreach (var report in SavedReports)
            {
                // For example, a report with its start unset and its end set keeps its own end
                // time but sends the SqlDateTime minimum as its start. A timezone_id of 0 is sent
                // unchanged.
                reports.Rows.Add(report.savedreport_id,
                    report.reportqualifiertype_id,
                    report.savedreport_description,
                    report.savedreport_user_sql,
                    report.savedreport_date_range_type,
                    report.savedreport_start_datetime == DateTime.MinValue ? minSqlDateTime.Value : report.savedreport_start_datetime,
                    report.savedreport_end_datetime == DateTime.MinValue ? minSqlDateTime.Value : report.savedreport_end_datetime,
                    report.timezone_id
                    );
            }

            // Only builds the table; nothing in this method touches the database.
            return reports;
        }

	}
}
