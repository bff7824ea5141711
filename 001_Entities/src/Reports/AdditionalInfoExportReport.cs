/*
 * Gathers what an export of a saved report needs into one WCF data contract, so it can cross a
 * service boundary as a single object. The long constructor copies its arguments into the
 * DataMember properties, turns the saved report into an id and name string pair, and reads any
 * report Stream into a byte array, since only the byte[] property is a DataMember. GetReportStream
 * wraps those bytes in a new MemoryStream for the reading side. MSChartReportData is a separate
 * holder that pairs a DataSet with chart settings and starts its three cache counts at -1 rather
 * than 0.
 */
using AppServer.DataContracts;
using Entities.ProductMetrics;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
// ReSharper disable InconsistentNaming



namespace Entities.Reports
{
    /// <summary>
    /// DataContract opts the type into WCF serialization, and only members marked DataMember are
    /// written, so a new property needs the attribute to travel.
    /// </summary>
    [DataContract]
    public class AdditionalInfoExportReport
    {
        [DataMember]
        public Guid operationGuid { get; set; }
        /// <summary>
        /// Two elements, set by the long constructor from sr: the id as text at index 0 and the
        /// name at index 1; it stays null when sr is null.
        /// </summary>
        [DataMember]
        public string[] savedReport { get; set; }
        /// <summary>
        /// Report content as raw bytes, filled by SetReportStream or passed in directly, and read
        /// back through GetReportStream.
        /// </summary>
        [DataMember]
        public byte[] reportStream { get; set; }
        [DataMember]
        public bool Use2020ReportIcons { get; set; }
        [DataMember]
        public bool Use2020ReportExportFormat { get; set; }
        [DataMember]
        public bool Use2020ReportExportPDF { get; set; }
        [DataMember]
        public bool Use2020ReportExportText { get; set; }
        [DataMember]
        public string MaxImagesInExportEmbeddedHtml { get; set; }
        [DataMember]
        public Report rep { get; set; }
        [DataMember]
        public ReportBaseType repType { get; set; }
        [DataMember]
        public string formatterDatetimeValue { get; set; }
        [DataMember]
        public string formatterShortDatetimeValue { get; set; }

        [DataMember]
        public string timestamp { get; set; }
        [DataMember]
        public string timeZoneName { get; set; }
        [DataMember]
        public int timeZoneID { get; set; }
        /// <summary>
        /// Differs from MaxImagesInExportEmbeddedHtml only by case; the long constructor sets only
        /// the other one, so this stays null unless assigned directly.
        /// </summary>
        [DataMember]
        public string maxImagesInExportEmbeddedHtml { get; set; }
        [DataMember]
        public string dbVersion { get; set; }
        [DataMember]
        public string emailFromEmail { get; set; }
        [DataMember]
        public string emailFromName { get; set; }
        [DataMember]
        public string companyName { get; set; }

        [DataMember]
        public Dictionary<int, string> errorSets { get; set; }
        [DataMember]
        public string obladexCacheRetention { get; set; }
        [DataMember]
        public string ObladexCachePath { get; set; }
        [DataMember]
        public bool IsHighChartsExportEnabled { get; set; }
        [DataMember]
        public List<CriteriaMetadata> lstCrm { get; set; }
        [DataMember]
        public Dictionary<string, List<LookupItem>> critItems { get; set; }
        [DataMember]
        public string criteriaXML { get; set; }
        [DataMember]
        public SavedReportCriteria savedReportCriteria { get; set; }
        [DataMember]
        public TimeZone timeZone { get; set; }
        [DataMember]
        public string outputFileName { get; set; }
        [DataMember]
        public List<Report> reports { get; set; }
        [DataMember]
        public List<ReportBaseType> repTypes { get; set; }
        [DataMember]
        public ReportData reportData { get; set; }
        [DataMember]
        public int reportDataMetricsId {get;set;}
        [DataMember]
        public SavedReport sr {get;set;}
        [DataMember]
        public string logoBase64 { get; set; }
        [DataMember]
        public string customFailureIconBase64 { get; set; }
        [DataMember]
        public bool UseNewLookInEmailAndExports { get; set; }

        [DataMember]
        public int? customFailureErrorCodeWithIcon { get; set; }

        /// <summary>
        /// Leaves every property at its default, with operationGuid as Guid.Empty, unlike the other
        /// two constructors, which each assign a fresh Guid.
        /// </summary>
        public AdditionalInfoExportReport()
        {
        }

        /// <summary>
        /// Sets only the operation id, company name, database version and mail sender; the Use2020
        /// flags stay false and MaxImagesInExportEmbeddedHtml stays null, where the long
        /// constructor defaults them to true and "TRUE".
        /// </summary>
        public AdditionalInfoExportReport(string _companyName, string _dbVersion, string _emailFromEmail, string _emailFromName)
        {
            // Guid.NewGuid gives each instance its own random id, so two exports built from the
            // same arguments still have different operation ids.
            this.operationGuid = Guid.NewGuid();
            this.companyName = _companyName;
            this.dbVersion = _dbVersion;
            this.emailFromEmail = _emailFromEmail;
            this.emailFromName = _emailFromName;
        }


        /// <summary>
        /// The optional parameters supply the defaults: the Use2020 flags and
        /// IsHighChartsExportEnabled are true, MaxImagesInExportEmbeddedHtml is the string "TRUE",
        /// UseNewLookInEmailAndExports is false, reportDataMetricsId is 0 and every reference is
        /// null.
        /// </summary>
        public AdditionalInfoExportReport(SavedReport _savedReport, string _formatterDatetimeValue,  
            string _formatterShortDatetimeValue,
            string _timestamp, string _timeZoneName, int _timeZoneID, TimeZone _timeZone,
            int? _customFailureErrorCodeWithIcon, string _criteriaXML, SavedReportCriteria _savedReportCriteria,
            List<CriteriaMetadata> _lstCrm,
            Dictionary<string, List<LookupItem>> _critItems,
            Dictionary<int, string> _errorSets,
            string _companyName = null, string _dbVersion = null, string _obladexCachePath = null, string _obladexCacheRetention = null, 
            Report _rep = null, ReportBaseType _repType = null, bool _IsHighChartsExportEnabled = true, string _emailFromEmail = null, string _emailFromName = null, 
            bool _Use2020ReportIcons = true, bool _Use2020ReportExportFormat = true,
            bool _Use2020ReportExportPDF = true, bool _Use2020ReportExportText = true, string _MaxImagesInExportEmbeddedHtml= "TRUE",
            List<Report> _reports = null, List<ReportBaseType> _repTypes = null,
            Stream _reportStream = null,  byte[] _reportStreamArray = null, string _outputFileName = null, ReportData _reportData = null, int _reportDataMetricsId = 0,
            string _logoBase64 = null, string _customFailureIconBase64 = null, bool _UseNewLookInEmailAndExports = false)
        {
            this.operationGuid = Guid.NewGuid();

            this.sr = _savedReport;
            // With a null saved report, savedReport stays null instead of throwing on the id and
            // name reads.
            if (sr != null)
            {
                // For example, id 42 named "Daily" gives {"42", "Daily"}.
                this.savedReport = new[] { sr.savedreport_id.ToString(), sr.savedreport_name };
            }

            this.formatterDatetimeValue = _formatterDatetimeValue;
            
            this.formatterShortDatetimeValue = _formatterShortDatetimeValue;

            this.timestamp = _timestamp;
            this.timeZoneName = _timeZoneName;
            this.timeZoneID = _timeZoneID;
            this.timeZone = _timeZone;
            this.criteriaXML = _criteriaXML;
            this.savedReportCriteria = _savedReportCriteria;

            this.lstCrm = _lstCrm;
            this.critItems = _critItems;
            this.errorSets = _errorSets;

            this.companyName = _companyName;
            this.dbVersion = _dbVersion;
            this.emailFromEmail = _emailFromEmail;
            this.emailFromName = _emailFromName;
            this.customFailureErrorCodeWithIcon = _customFailureErrorCodeWithIcon;
            this.ObladexCachePath = _obladexCachePath;
            this.obladexCacheRetention = _obladexCacheRetention;
            this.rep = _rep;
            this.repType = _repType;
            this.IsHighChartsExportEnabled = _IsHighChartsExportEnabled;
            this.Use2020ReportIcons = _Use2020ReportIcons;
            this.Use2020ReportExportFormat = _Use2020ReportExportFormat;
            this.Use2020ReportExportPDF = _Use2020ReportExportPDF;
            this.Use2020ReportExportText = _Use2020ReportExportText;
            this.MaxImagesInExportEmbeddedHtml = _MaxImagesInExportEmbeddedHtml;
            this.reports = _reports;
            this.repTypes = _repTypes;
            // A Stream argument wins over _reportStreamArray, and the array is ignored when both
            // are given; with no stream the array is stored as it is, even when it is null.
            if (_reportStream != null)
            {
                this.SetReportStream(_reportStream);
            }
            else
            {
                this.reportStream = _reportStreamArray;
            }
            this.outputFileName = _outputFileName;
            this.reportData = _reportData;
            this.reportDataMetricsId = _reportDataMetricsId;

            this.logoBase64 = _logoBase64;
            this.customFailureIconBase64 = _customFailureIconBase64;
            this.UseNewLookInEmailAndExports = _UseNewLookInEmailAndExports;
        }

        /// <summary>
        /// Each call returns a new stream that starts at position 0 over the stored bytes, so
        /// callers never share a read position; it returns null when no bytes are stored.
        /// </summary>
        public Stream GetReportStream()
        {
            if (this.reportStream != null)
                return new MemoryStream(this.reportStream);
            
            return null;
        }

        /// <summary>
        /// Copies from the stream's current position to its end, so a stream that was already read
        /// needs rewinding first. A null stream leaves the stored bytes unchanged, and the caller
        /// still owns the source stream and must dispose it.
        /// </summary>
        public void SetReportStream(Stream stream)
        {
            if (stream != null)
            {
                using (var memoryStream = new MemoryStream())
                {
                    stream.CopyTo(memoryStream);
                    // ToArray copies only the bytes written, not the MemoryStream's larger
                    // internal buffer.
                    this.reportStream = memoryStream.ToArray();
                }
            }
        }
    }

    /// <summary>
    /// Provides a strongly typed object to export profiler metrics to the MSChart. Contains additional properties about the
    /// reports data such as FromDateTime, ToDateTime, BarStyle, etc.
    /// </summary>
    public class MSChartReportData
    {
        public string BarStyle { get; set; }
        public DataSet DataSet { get; set; }
        public DateTime? FromDateTime { get; set; }
        public DateTime? ToDateTime { get; set; }
        public int? TimeZoneId { get; set; }
        public int CacheRowCount { get; set; }
        public int CacheAnnotationCount { get; set; }
        public int CacheSlaprofileCount { get; set; }

        /// <summary>
        /// Only the DataSet is required; the dates and the time zone id start null.
        /// </summary>
        public MSChartReportData(DataSet dataSet)
        {
            DataSet = dataSet;
            FromDateTime = null;
            ToDateTime = null;
            TimeZoneId = null;
            // Starting the cache counts at -1 keeps an unset count apart from a real count of
            // zero.
            CacheRowCount = -1;
            CacheAnnotationCount = -1;
            CacheSlaprofileCount = -1;
        }
    }
}
