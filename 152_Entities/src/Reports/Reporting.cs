/*
 * Holds the report-side records: criteria metadata, custom report types in raw and derived form,
 * chart data, derived report types, report sets, base types, cache entries, favorites and saved
 * reports in two raw shapes. Most properties carry FieldName attributes tying them to lower-case
 * field names, but CustomReportType and MSChartReportData carry none. The only behaviour is in two
 * constructors. CustomReportType can copy every property from a CustomReportTypeRaw, and
 * MSChartReportData wraps a DataSet and resets its dates, timezone and three counts.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entities.Reports
{
    /// <summary>
    /// One criteria definition; CriteriaType is a free string, and the definition body sits in
    /// CriteriaXml as text that nothing here parses.
    /// </summary>
    public class CriteriaMetadata
    {
        [FieldName("criteria_id")]
        public int CriteriaId { get; set; }

        [FieldName("criteria_name")]
        public string CriteriaName { get; set; }

        [FieldName("criteria_type")]
        public string CriteriaType { get; set; }

        [FieldName("criteria_xml")]
        public string CriteriaXml { get; set; }
    }

    /// <summary>
    /// Row shape for a custom report type; each property name repeats its FieldName value exactly,
    /// unlike the PascalCase entities elsewhere.
    /// </summary>
    public class CustomReportTypeRaw
    {
        [FieldName("customreporttype_id")]
        public int customreporttype_id { get; set; }

        [FieldName("customreporttype_name")]
        public string customreporttype_name { get; set; }

        [FieldName("datereportcreated")]
        public DateTime datereportcreated { get; set; }

        [FieldName("datereportupdated")]
        public DateTime datereportupdated { get; set; }

        /// <summary>
        /// The custom type's SQL is held as plain text; nothing in this type checks or runs it.
        /// </summary>
        [FieldName("customreporttype_sql")]
        public string customreporttype_sql { get; set; }

        /// <summary>
        /// Sum columns come as one string, not a list, so any splitting is left to whoever reads
        /// it.
        /// </summary>
        [FieldName("customreporttype_sum_columns")]
        public string customreporttype_sum_columns { get; set; }

        [FieldName("accessSettings")]
        public int accessSettings { get; set; }

        [FieldName("created_by")]
        public string created_by { get; set; }
    }

    /// <summary>
    /// Has the same eight properties as CustomReportTypeRaw, without FieldName attributes, plus a
    /// criteria dictionary keyed by string.
    /// </summary>
    public class CustomReportType // derived from raw
    {
        /// <summary>
        /// Public field rather than property; neither constructor assigns it, so it stays null
        /// until a caller sets it.
        /// </summary>
        public Dictionary<string, QueryCriteriaItem> criteria;

        public int customreporttype_id { get; set; }
        public string customreporttype_name { get; set; }
        public DateTime datereportcreated { get; set; }
        public DateTime datereportupdated { get; set; }
        public string customreporttype_sql { get; set; }
        public string customreporttype_sum_columns { get; set; }
        public int accessSettings { get; set; }
        public string created_by { get; set; }

        /// <summary>
        /// Leaves every member at its default: null strings and criteria, zero ints, and
        /// DateTime.MinValue for both dates.
        /// </summary>
        public CustomReportType()
        {
        }

        /// <summary>
        /// Copies all eight properties of the raw type one to one. A null crr throws
        /// NullReferenceException on the first read, and criteria is left null.
        /// </summary>
        public CustomReportType(CustomReportTypeRaw crr):base()
        {
            this.datereportcreated = crr.datereportcreated;
            this.datereportupdated = crr.datereportupdated;
            this.customreporttype_id = crr.customreporttype_id;
            this.customreporttype_name = crr.customreporttype_name;
            this.customreporttype_sql = crr.customreporttype_sql;
            this.customreporttype_sum_columns = crr.customreporttype_sum_columns;
            this.accessSettings = crr.accessSettings;
            this.created_by = crr.created_by;
        }
    }

    /// <summary>
    /// Chart input made of a DataSet plus an optional date window, an optional timezone, a bar
    /// style and three counts.
    /// </summary>
    public class MSChartReportData
    {
        public string BarStyle { get; set; }
        public System.Data.DataSet DataSet { get; set; }        
        public DateTime? FromDateTime { get; set; }
        public DateTime? ToDateTime { get; set; }
        public int? TimeZoneId { get; set; }
        public int CacheRowCount { get; set; }
        public int CacheAnnotationCount { get; set; }
        public int CacheSlaprofileCount { get; set; }

        /// <summary>
        /// Keeps the given DataSet reference as is, with no null check; BarStyle is left null.
        /// </summary>
        public MSChartReportData(System.Data.DataSet dataSet)
        {
            this.DataSet = dataSet;
            this.FromDateTime = null;
            this.ToDateTime = null;
            this.TimeZoneId = null;
            // All three counts start at -1, a value no real count of zero or more can take, so an
            // unset count stays distinguishable from an empty result.
            this.CacheRowCount = -1;
            this.CacheAnnotationCount = -1;
            this.CacheSlaprofileCount = -1;
        }
    }

    /// <summary>
    /// A derived report type. Name reads the reportdisplaytype field, and ReportBaseTypeId shares
    /// the reportbasetype_id field name with ReportBaseType.Id.
    /// </summary>
    public class Report
    {
        [FieldName("reportderivedtype_id")]
        public int Id { get;set;}

        [FieldName("reportderivedtype_guid")]
        public Guid GUID { get; set; }

        [FieldName("reportdisplaytype")]
        public string Name { get; set; }

        [FieldName("reportbasetype_id")]
        public int ReportBaseTypeId { get; set; }

        [FieldName("reportinterface")]
        public string ReportInterface { get; set; }

        /// <summary>
        /// The five metadata and relations properties ending in Xml hold raw XML text; nothing in
        /// this type parses them.
        /// </summary>
        [FieldName("reportinterface_metadata_xml")]
        public string ReportInterfaceMetadataXml { get; set; }

        [FieldName("shared_metadata_xml")]
        public string SharedMetadataXml { get; set; }

        [FieldName("fullview_metadata_xml")]
        public string FullViewMetadataXml { get; set; }

        [FieldName("dashview_metadata_xml")]
        public string DashboardViewMetadataXml { get; set; }

        [FieldName("relations_metadata_xml")]
        public string RelationsXml { get; set; }

        /// <summary>
        /// ReportCacheInterface is a plain string; CachedReport refers to the same report type by
        /// reportderivedtype_guid.
        /// </summary>
        [FieldName("reportcacheinterface")]
        public string ReportCacheInterface { get; set; }
    }

    /// <summary>
    /// Report set record whose Tag is a plain string.
    /// </summary>
    public class ReportSet
    {
        [FieldName("reportset_id")]
        public int ID { get; set; }

        [FieldName("reportsetname")]
        public string Name { get; set; }

        [FieldName("reportsettag")]
        public string Tag { get; set; }

        [FieldName("reportsetdesc")]
        public string Description { get; set; }
    }

    /// <summary>
    /// Base report type together with its data schema: two GUIDs, two names and the schema XML as
    /// text.
    /// </summary>
    public class ReportBaseType
    {
        [FieldName("reportbasetype_id")]
        public int Id { get; set; }

        [FieldName("reportbasetype_guid")]
        public Guid GUID { get; set; }

        [FieldName("reportbasetype_name")]
        public string Name {get; set;}

        [FieldName("reportdataschema_guid")]
        public Guid DataSchemaGUID { get; set; }

        [FieldName("reportdataschema_name")]
        public string DataSchemaName { get; set; }

        [FieldName("reportdataschema_xml")]
        public string DataSchemaXML { get; set; }
    }

    /// <summary>
    /// A cache entry for a saved report. Here reportderivedtype_guid is a string, while Report.GUID
    /// and SavedReportRaw.reportderivedtype_guid are Guid, so comparing them needs a conversion.
    /// </summary>
    public class CachedReport
    {
        [FieldName("savedreport_id")]
        public int savedreport_id { get; set; }

        [FieldName("reportderivedtype_guid")]
        public string reportderivedtype_guid { get; set; }

        /// <summary>
        /// cache_dateutc is a plain DateTime; no conversion or Kind check happens here.
        /// </summary>
        [FieldName("cache_dateutc")]
        public DateTime cache_dateutc { get; set; }

        [FieldName("cache_filename")]
        public string cache_filename { get; set; }

        [FieldName("cache_fullpath")]
        public string cache_fullpath { get; set; }
    }

    /// <summary>
    /// Minimal id and name pair for a favorite saved report.
    /// </summary>
    public class FavoriteSavedReportDto
    {
        [FieldName("savedreport_id")]
        public int savedreport_id { get; set; }
        [FieldName("savedreport_name")]
        public string savedreport_name { get; set; }
    }

    // raw entity
    public class SavedReportRaw
    {
        /// <summary>
        /// Saved report row. isAutosavedReport is its only property without a FieldName attribute
        /// and is nullable, so null stays distinct from false.
        /// </summary>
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
        public DateTime datereportupdated  { get; set; }

        /// <summary>
        /// savedreport_xml holds the saved report body as XML text.
        /// </summary>
        [FieldName("savedreport_xml")]
        public string savedreport_xml { get; set; }

        [FieldName("savedreport_guid")]
        public Guid savedreport_guid { get; set; }

        /// <summary>
        /// The two default flags and is_hidden are independent bools, with no check between them.
        /// </summary>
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

        /// <summary>
        /// Nullable and carries no FieldName attribute, unlike every other property of this class.
        /// </summary>
        public bool? isAutosavedReport { get; set; }

        [FieldName("reportqualifiertype_id")]
        public int reportqualifiertype_id { get; set; }
    }

    /// <summary>
    /// Has the nineteen properties of SavedReportRaw plus five more for the date window, timezone,
    /// user SQL and date range type.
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

        /// <summary>
        /// Start and end are non-nullable here, unlike BaseReport.StartDate and EndDate, so an
        /// unset value defaults to DateTime.MinValue rather than null.
        /// </summary>
        [FieldName("savedreport_start_datetime")]
        public DateTime savedreport_start_datetime { get; set; }

        [FieldName("savedreport_end_datetime")]
        public DateTime savedreport_end_datetime { get; set; }

        [FieldName("timezone_id")]
        public int timezone_id { get; set; }

        /// <summary>
        /// The property name differs from its field name usersql, which is the same field name
        /// BaseReport.UserSQL uses.
        /// </summary>
        [FieldName("usersql")]
        public string savedreport_user_sql { get; set; }

        /// <summary>
        /// The date range type is a string here, while BaseReport.DateRangeType is the EDateType
        /// enum.
        /// </summary>
        [FieldName("savedreport_date_range_type")]
        public string savedreport_date_range_type { get; set; }
    }
}
