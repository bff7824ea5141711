/*
 * Defines the row shapes for shared reports, custom report types and criteria metadata, each raw
 * property tagged with its FieldName column name. CustomReportType copies every field of a
 * CustomReportTypeRaw through its constructor and adds a criteria dictionary that this copy never
 * fills, so the dictionary stays null until it is assigned.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Entities.Reports
{
    /// <summary>
    /// Links a parameter value string to a shared report by SharedReportId.
    /// </summary>
    public class SharedReportParamRaw
    {
        [FieldName("sharedreport_id")]
        public int SharedReportId { get; set; }

        [FieldName("paramvalue")]
        public string Paramvalue { get; set; }

    }

    public class SharedReportRaw
    {
        [FieldName("sharedreport_id")]
        public int SharedReportId { get; set; }

        [FieldName("reportname")]
        public string ReportName { get; set; }

        [FieldName("reportstartdatetime")]
        public DateTime reportstartdatetime { get; set; }

        [FieldName("reportenddatetime")]
        public DateTime reportenddatetime { get; set; }

        [FieldName("user_id")]
        public int UserId { get; set; }

        [FieldName("daterangetype")]
        public string DaterangeType { get; set; }

    }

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
        /// The query is held as a plain string, and these classes only carry it; nothing here runs
        /// or checks it.
        /// </summary>
        [FieldName("customreporttype_sql")]
        public string customreporttype_sql { get; set; }

        [FieldName("customreporttype_sum_columns")]
        public string customreporttype_sum_columns { get; set; }

        [FieldName("accessSettings")]
        public int accessSettings { get; set; }

        [FieldName("created_by")]
        public string created_by { get; set; }
    }

    /// <summary>
    /// Has the same eight members as CustomReportTypeRaw but with no FieldName tags, plus the
    /// criteria map.
    /// </summary>
    public class CustomReportType
    {
        public int customreporttype_id { get; set; }

        public string customreporttype_name { get; set; }

        public DateTime datereportcreated { get; set; }

        public DateTime datereportupdated { get; set; }

        public string customreporttype_sql { get; set; }

        public string customreporttype_sum_columns { get; set; }

        public int accessSettings { get; set; }

        public string created_by { get; set; }

        /// <summary>
        /// A public field, not a property; no constructor here sets it, so it is null until a
        /// caller assigns it.
        /// </summary>
        public Dictionary<string, QueryCriteriaItem> criteria;

        /// <summary>
        /// Leaves every member at its default, including a null criteria map.
        /// </summary>
        public CustomReportType()
        {
            
        }

        /// <summary>
        /// Copies all eight fields one by one, so a new column in the Raw class needs a matching
        /// line here. A null crr throws NullReferenceException on the first read.
        /// </summary>
        public CustomReportType(CustomReportTypeRaw crr)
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
    /// One criteria definition with its XML kept as raw text; AdditionalInfoExportReport carries a
    /// list of these as lstCrm.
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
}
