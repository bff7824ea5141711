/*
 * Serves report export, annotation and feedback web methods. ExportDashboard validates a requested
 * file type, resolves one saved report per dashboard tile from the session container, then sends
 * the download headers through WriteHeadersToResponse. The WriteData helpers stream report bytes
 * into the same HTTP response, either raw or as Base64. The parse helpers copy report, criteria,
 * time-zone and lookup objects, property by property, from the global::Entities types into the
 * Entities types as they resolve inside this namespace, so that an AdditionalInfoExportReport can
 * be built from a contract object. GetAnnotationData and AddAnnotation both walk the grid's
 * selected rows: the first summarises them for the client, and the second sends a new annotation
 * with its client and backup ids to the client executor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.SessionState;
using TormeVan.PelroRix;
using TormeVan.Common;
using TormeVan.Common.SessionHelper;
using TormeVan.CommonUI;
using TormeVan.Reports;
using TormeVan.Security;
using Column = System.Data.DataColumn;
using ColumnCollection = System.Data.DataColumnCollection;
using Common;
using Row = System.Data.DataRow;
using Table = System.Data.DataTable;
using Xml = System.Xml.Linq;
namespace TormeVan
{
    public partial class SelrifenUI : ScriptingWebService, IReadOnlySessionState, IRequiresSessionState
    {
        [WebMethod]
        [HtmlMethod]
        public void ExportDashboard(Guid windowGuid,
                                    string derivedReportGuids, string fileType, string tileInstanceIDs
            )
        {

            // The type is lowercased once, so the map lookup, the prefix test and the file
            // extension all work on the same case-insensitive value.
            var lowerFileType = fileType.ToLowerInvariant();

            // An unknown type is logged and raised as an ApplicationException before any header is
            // written, so the response stays untouched.
            if (!IsSupportedFileType(lowerFileType))
            {
                Log.Error(string.Format("Error: " + Resources.Texts.Error_FileTypeNotSupported, lowerFileType));
                throw new ApplicationException(string.Format(Resources.Texts.Error_ReportNotExist, lowerFileType));
            }

            // The full lowercased type is kept for the content-type lookup in fileTypeMap, while
            // the prefix-stripped remainder becomes the attachment's file extension. A type
            // without the prefix is used unchanged for both.
            fileType = lowerFileType.StartsWith(binaryFileTypePrefix)
                    ? lowerFileType.Substring(binaryFileTypePrefix.Length)
                    : lowerFileType;

            // The two comma lists are matched by position: the i-th report GUID goes with the i-th
            // tile instance id. The tile list must therefore have at least as many entries as the
            // GUID list, or indexing it below throws.
            var derivedReportGuidStrings = derivedReportGuids.Split(',').ToArray();
            var tileInstanceIDsArray = tileInstanceIDs.Split(',').ToArray();
            var savedReports = new SavedReport[derivedReportGuidStrings.Length];

            for(int i = 0; i < derivedReportGuidStrings.Length; i++)
            {
                // The Guid constructor throws FormatException on a malformed entry, for example
                // one with stray spaces around a comma.
                var derivedReportGuid = new Guid(derivedReportGuidStrings[i]);
                var savedReport = SessionHelper.Container.GetSavedReport(windowGuid, derivedReportGuid, tileInstanceIDsArray[i]);
                savedReports[i] = savedReport;  
            }

            // The content type comes from the full type and the extension from the stripped type.
            // With no filename given, the attachment is named "report.<type>".
            WriteHeadersToResponse(lowerFileType, fileType);
        }
        /// <summary>
        /// Rewrites a saved report's FromDatetime and ToDatetime criteria in place, unless its date
        /// range type is Custom, so that relative ranges are worked out again against the current
        /// time.
        /// </summary>
        private void SetCorrectDatesCriteria(SavedReport sr, Guid derivedReportGuid)
        {
            // Refresh report values, i.e. Backups reported in the last 24 hours on each reload
            var dateRangeType = "";
            // The type stays as an empty string when the DateRangeType criterion is absent or has
            // no values. That empty value then takes the recompute path below, as any non-Custom
            // value does.
            QueryCriteriaItem currentDateRange = null;
            if (sr.criteria.ContainsKey("DateRangeType"))
            {
                currentDateRange = sr.criteria["DateRangeType"];
                if (currentDateRange.Values != null && currentDateRange.Values.Count > 0)
                {
                    dateRangeType = currentDateRange.Values[0].ToString();
                }
            }

            // Only the exact, case-sensitive string "Custom" keeps the stored dates. Any other
            // value, including the empty default, discards them.
            if (dateRangeType != "Custom")
            {
                //Remove previous dates values
                if (sr.criteria.ContainsKey("FromDatetime"))
                {
                    // Both keys are removed first because Dictionary.Add below throws
                    // ArgumentException on a duplicate key.
                    sr.criteria.Remove("FromDatetime");
                    }
                if (sr.criteria.ContainsKey("ToDatetime"))
                {
                    sr.criteria.Remove("ToDatetime");
                }

                //Insert new dates in the criteria
                if (sr.criteria.ContainsKey("DateRangeType"))
                {
                    // The new dates are requested only when DateRangeType is present. Without it,
                    // the old dates are removed and nothing replaces them.
                    Dictionary<string, QueryCriteriaItem> resultCriteria = new Dictionary<string, QueryCriteriaItem>();
                    // The client service computes the dates from the derived report and its
                    // remaining criteria. Each date is copied back only if the result contains it.
                    resultCriteria = ClientExecutorHolder.Holder.Client.GetReportCriteriaDates(derivedReportGuid, sr.criteria);

                    if (resultCriteria.ContainsKey("FromDatetime"))
                    {
                        sr.criteria.Add("FromDatetime", resultCriteria["FromDatetime"]);
                    }

                    if (resultCriteria.ContainsKey("ToDatetime"))
                    {
                        sr.criteria.Add("ToDatetime", resultCriteria["ToDatetime"]);
                    }
                }
            }
        }
        [WebMethod]
        public void UserDismissedFeedback(bool delayNextPrompt)
        {
            // Sends the current user's SID so the service can record the dismissal for that user.
            // delayNextPrompt is passed through unchanged.
            ClientExecutorHolder.Holder.Client.UserDismissedFeedback(SelrifenIdentity.GetUserSid(), delayNextPrompt);
        }


        [WebMethod]
        public void UserProvidedFeedback(int score, string feedback, bool delayNextPrompt)
        {
            // Forwards the score and free-text feedback as given, with no range check on the score
            // at this layer.
            ClientExecutorHolder.Holder.Client.UserProvidedFeedback(SelrifenIdentity.GetUserSid(), score, feedback, delayNextPrompt);
        }

        /// <summary>
        /// Builds an Entities AdditionalInfoExportReport from its global::Entities counterpart.
        /// Nested objects and lists are converted by the parse helpers, and scalar settings are
        /// copied as they are.
        /// </summary>
        private Entities.Reports.AdditionalInfoExportReport parseToAdditionalInfoExportReportEntities(global::Entities.Reports.AdditionalInfoExportReport c)
        {
            // The saved report is converted with parseToSavedReportEntities, which carries over
            // every stored field, rather than with the shorter WCF variant further down.
            Entities.Reports.SavedReport sr = parseToSavedReportEntities(c.sr);
            string fdt = c.formatterDatetimeValue;
            string fshdt = c.formatterShortDatetimeValue;
            string timestamp = c.timestamp;
            string tzn = c.timeZoneName;
            int tzid = c.timeZoneID;
            Entities.TimeZone tz = parseToTimeZoneEntities(c.timeZone);
            int? customFailureErrorCodeWithIcon = c.customFailureErrorCodeWithIcon;
            string critxml = c.criteriaXML;
            Entities.ProductMetrics.SavedReportCriteria savedReportCriteria = parseSavedReportCriteriaEntities(c.savedReportCriteria);
            // Each lookup list is turned into an array here so that parseToListLookupItemEntities
            // can take a Dictionary of arrays; a null list value stays null.
            Dictionary<string, List<Entities.LookupItem>> _critItems = parseToListLookupItemEntities(c.critItems?.ToDictionary(item => item.Key, item => item.Value?.ToArray()));
            global::Entities.Reports.CriteriaMetadata[] _lstCrm = c.lstCrm.ToArray();
            List<Entities.Reports.CriteriaMetadata> lstCrm = parseToListCriteriaMetadataEntities(_lstCrm != null ? _lstCrm.ToList() : null);
            var critItems = _critItems;
            Dictionary<int, string> errorSets = c.errorSets;
            // The fields set here to empty strings or null are not taken from the source object;
            // the new report always starts with these values.
            string errorMessages = string.Empty;
            string drillDownToRedirect = string.Empty;
            string obladexCachePath = c.ObladexCachePath;
            string obladexCacheRetention = c.obladexCacheRetention;
            Entities.Reports.Report rep = parseToReportEntities(c.rep);
            Entities.Reports.ReportBaseType repType = parseReportBaseTypeEntities(c.repType);
            bool isHighChartsExport = c.IsHighChartsExportEnabled;
            string highChartsPath = null;
            string highChartsLicense = null;
            bool use2020ReportIcons = c.Use2020ReportIcons;
            bool use2020ReportExportFormat = c.Use2020ReportExportFormat;
            bool use2020ReportExportPDF = c.Use2020ReportExportPDF;
            bool use2020ReportExportText = c.Use2020ReportExportText;
            string maxImagesInExportEmbeddedHtml = c.MaxImagesInExportEmbeddedHtml;
            global::Entities.Reports.Report[] _repsSupportedList = c.reports.ToArray();
            List<Entities.Reports.Report> repsSupportedList = parseToListReportEntities(_repsSupportedList != null ? _repsSupportedList.ToList() : null);
            global::Entities.Reports.ReportBaseType[] _repTypes = c.repTypes.ToArray();
            List<Entities.Reports.ReportBaseType> repTypes = parseToListReportBaseTypeEntities(_repTypes != null ? _repTypes.ToList() : null);
            System.IO.Stream reportDataStream = null;
            byte[] reportStream = c.reportStream;
            string outputFileName = c.outputFileName;
            AppServer.DataContracts.ReportData reportData = c.reportData;
            int reportDataMetricsId = c.reportDataMetricsId;
            string logoBase64 = c.logoBase64;
            string drilldownWindowURL = null;
            bool UseNewLookInEmailAndExports = c.UseNewLookInEmailAndExports;
            
            // The arguments are positional and must follow the constructor's parameter order
            // exactly. Several neighbours share a type, such as the string and bool runs, so a
            // swap would still compile.
            return new Entities.Reports.AdditionalInfoExportReport(sr, fdt, fshdt, timestamp, tzn, tzid, tz, customFailureErrorCodeWithIcon, critxml,
                savedReportCriteria, lstCrm, critItems, errorSets, errorMessages, drillDownToRedirect, obladexCachePath, obladexCacheRetention, rep, repType, isHighChartsExport,
                highChartsPath, highChartsLicense, use2020ReportIcons, use2020ReportExportFormat, use2020ReportExportPDF, use2020ReportExportText,
                maxImagesInExportEmbeddedHtml, repsSupportedList, repTypes, reportDataStream, reportStream, outputFileName, reportData,
                reportDataMetricsId, logoBase64, drilldownWindowURL, UseNewLookInEmailAndExports);
        }



        /// <summary>
        /// Copies the five criteria fields into a new object. The XML strings are copied as
        /// references, not parsed.
        /// </summary>
        private static Entities.ProductMetrics.SavedReportCriteria parseSavedReportCriteriaEntities(global::Entities.ProductMetrics.SavedReportCriteria src)
        {
            return new Entities.ProductMetrics.SavedReportCriteria()
            {
                CriteriaId = src.CriteriaId,
                CriteriaHash = src.CriteriaHash,
                CriteriaXML = src.CriteriaXML,
                CleanCriteriaXML = src.CleanCriteriaXML,
                SavedReportName = src.SavedReportName
            };
        }

        /// <summary>
        /// Maps a single report base type. parseToListReportBaseTypeEntities repeats the same field
        /// list for collections, so a new field has to be added in both.
        /// </summary>
        private static Entities.Reports.ReportBaseType parseReportBaseTypeEntities(global::Entities.Reports.ReportBaseType r)
        {
            return new Entities.Reports.ReportBaseType()
            {
                Id = r.Id,
                GUID = r.GUID,
                Name = r.Name,
                DataSchemaGUID = r.DataSchemaGUID,
                DataSchemaName = r.DataSchemaName,
                DataSchemaXML = r.DataSchemaXML
            };
        }

        /// <summary>
        /// The list must not be null, because Select over null throws ArgumentNullException. An
        /// empty list gives an empty result.
        /// </summary>
        private static List<Entities.Reports.CriteriaMetadata> parseToListCriteriaMetadataEntities(List<global::Entities.Reports.CriteriaMetadata> lstR)
        {

            List<Entities.Reports.CriteriaMetadata> lst = new List<Entities.Reports.CriteriaMetadata>();
            lst.AddRange(lstR.Select(r => new Entities.Reports.CriteriaMetadata
            {
                CriteriaId = r.CriteriaId,
                CriteriaName = r.CriteriaName,
                CriteriaType = r.CriteriaType,
                CriteriaXml = r.CriteriaXml
            }));
            return lst;
        }

        /// <summary>
        /// Keys are copied as they are, and a null array value stays a null list rather than
        /// becoming an empty one. The input must not be null, since the foreach runs over it
        /// directly.
        /// </summary>
        private static Dictionary<string, List<Entities.LookupItem>> parseToListLookupItemEntities(Dictionary<string, global::Entities.LookupItem[]> lstR)
        {
            Dictionary<string, List<Entities.LookupItem>> lst = new Dictionary<string, List<Entities.LookupItem>>();

            foreach (var itm in lstR)
            {
                // Each item is rebuilt with only Id and Name; any other LookupItem members are not
                // carried over.
                lst.Add(itm.Key, itm.Value?.ToList().Select(r => new Entities.LookupItem
                {
                    Id = r.Id,
                    Name = r.Name
                }).ToList());
            }

            return lst;
        }


        /// <summary>
        /// Same field mapping as parseReportBaseTypeEntities, applied to each element in order.
        /// </summary>
        private static List<Entities.Reports.ReportBaseType> parseToListReportBaseTypeEntities(List<global::Entities.Reports.ReportBaseType> lstRB)
        {
            List<Entities.Reports.ReportBaseType> lst = new List<Entities.Reports.ReportBaseType>();
            lst.AddRange(lstRB.Select(r => new Entities.Reports.ReportBaseType
            {
                Id = r.Id,
                GUID = r.GUID,
                Name = r.Name,
                DataSchemaGUID = r.DataSchemaGUID,
                DataSchemaName = r.DataSchemaName,
                DataSchemaXML = r.DataSchemaXML
            }));
            return lst;
        }


        /// <summary>
        /// StandardBias and DaylightBias are copied as they are, so time-zone offsets keep the
        /// source's units and signs.
        /// </summary>
        private static Entities.TimeZone parseToTimeZoneEntities(global::Entities.TimeZone tz)
        {
            return new Entities.TimeZone()
            {
                Id = tz.Id,
                FullName = tz.FullName,
                ShortName = tz.ShortName,
                DotNetName = tz.DotNetName,
                StandardBias = tz.StandardBias,
                DaylightBias = tz.DaylightBias
            };
        }
        /// <summary>
        /// Performs the full saved-report conversion. Unlike parseSavedReportWCFtoEntities, it also
        /// copies schedule, date-range, time-zone, user SQL, annotation and email fields.
        /// </summary>
        private static Entities.Reports.SavedReport parseToSavedReportEntities(global::Entities.Reports.SavedReport sr)
        {
            Dictionary<string, Entities.QueryCriteriaItem> critItems = new Dictionary<string, Entities.QueryCriteriaItem>();
            // Each criterion gets new Values and DisplayValues lists built by ToList, so editing a
            // list on the result leaves the source's lists alone. The elements themselves are
            // shared. The dictionary made here replaces the empty one created on the line above.
            critItems = sr.criteria.ToDictionary(item => item.Key, item => new Entities.QueryCriteriaItem
            {
                Name = item.Value.Name,
                Qualifier = item.Value.Qualifier,
                IsNegated = item.Value.IsNegated,
                IsTextFilter = item.Value.IsTextFilter,
                UseCsv = item.Value.UseCsv,
                Values = item.Value.Values != null ? item.Value.Values.ToList() : null,
                DisplayValues = item.Value.DisplayValues != null ? item.Value.DisplayValues.ToList() : null
            });

            Entities.Reports.SavedReport res = new Entities.Reports.SavedReport();
            res.savedreport_id = sr.savedreport_id;
            res.commandobject_id = sr.commandobject_id;
            res.reportderivedtype_id = sr.reportderivedtype_id;
            res.reportderivedtype_guid = sr.reportderivedtype_guid;
            res.savedreport_name = sr.savedreport_name;
            res.savedreport_guid = sr.savedreport_guid;
            res.datereportcreated = sr.datereportcreated;
            res.datereportupdated = sr.datereportupdated;
            res.ScheduleGroupId = sr.ScheduleGroupId;
            res.IsScheduleEnabled = sr.IsScheduleEnabled;
            res.isPrivateDefault = sr.isPrivateDefault;
            res.isGlobalDefault = sr.isGlobalDefault;
            res.isHidden = sr.isHidden;
            res.associatedAlerts = sr.associatedAlerts;
            res.AccessSettings = sr.AccessSettings;
            res.isTemplate = sr.isTemplate;
            res.savedreport_description = sr.savedreport_description;
            res.isDashboard = sr.isDashboard;
            res.isAutosavedReport = sr.isAutosavedReport;
            res.includeCriteria = sr.includeCriteria;
            res.reportqualifiertype_id = sr.reportqualifiertype_id;
            res.savedreport_start_datetime = sr.savedreport_start_datetime;
            res.savedreport_end_datetime = sr.savedreport_end_datetime;
            res.timezone_id = sr.timezone_id;
            res.savedreport_user_sql = sr.savedreport_user_sql;
            res.savedreport_date_range_type = sr.savedreport_date_range_type;
            res.cacheGuid = sr.cacheGuid;
            // The rebuilt criteria dictionary is assigned instead of sr.criteria, so key changes
            // on the result leave the source report unchanged.
            res.criteria = critItems;
            res.annotation = sr.annotation;
            res.email_addresses = sr.email_addresses;
            return res;
        }

        /// <summary>
        /// Copies the report's identity and its XML metadata strings. Every field is assigned
        /// directly from the source.
        /// </summary>
        private static Entities.Reports.Report parseToReportEntities(global::Entities.Reports.Report r)
        {
            return new Entities.Reports.Report()
            {
                Id = r.Id,
                GUID = r.GUID,
                Name = r.Name,
                ReportBaseTypeId = r.ReportBaseTypeId,
                ReportInterface = r.ReportInterface,
                ReportInterfaceMetadataXml = r.ReportInterfaceMetadataXml,
                SharedMetadataXml = r.SharedMetadataXml,
                FullViewMetadataXml = r.FullViewMetadataXml,
                DashboardViewMetadataXml = r.DashboardViewMetadataXml,
                RelationsXml = r.RelationsXml,
                ReportCacheInterface = r.ReportCacheInterface
            };
        }
        /// <summary>
        /// Uses the same eleven-field mapping as parseToReportEntities, applied to each element of
        /// the list in order.
        /// </summary>
        private static List<Entities.Reports.Report> parseToListReportEntities(List<global::Entities.Reports.Report> lstR)
        {
            List<Entities.Reports.Report> lst = new List<Entities.Reports.Report>();
            lst.AddRange(lstR.Select(r => new Entities.Reports.Report
            {
                Id = r.Id,
                GUID = r.GUID,
                Name = r.Name,
                ReportBaseTypeId = r.ReportBaseTypeId,
                ReportInterface = r.ReportInterface,
                ReportInterfaceMetadataXml = r.ReportInterfaceMetadataXml,
                SharedMetadataXml = r.SharedMetadataXml,
                FullViewMetadataXml = r.FullViewMetadataXml,
                DashboardViewMetadataXml = r.DashboardViewMetadataXml,
                RelationsXml = r.RelationsXml,
                ReportCacheInterface = r.ReportCacheInterface
            }));
            return lst;
        }
        /// <summary>
        /// A shorter conversion that copies identity, flags and criteria but no schedule,
        /// date-range, time-zone or email fields. It also works out includeReportDescription.
        /// </summary>
        private Entities.Reports.SavedReport parseSavedReportWCFtoEntities(global::Entities.Reports.SavedReport sr)
        {
            Dictionary<string, Entities.QueryCriteriaItem> critItems = new Dictionary<string, Entities.QueryCriteriaItem>();
            critItems = sr.criteria.ToDictionary(item => item.Key, item => new Entities.QueryCriteriaItem
            {
                Name = item.Value.Name,
                Qualifier = item.Value.Qualifier,
                IsNegated = item.Value.IsNegated,
                IsTextFilter = item.Value.IsTextFilter,
                UseCsv = item.Value.UseCsv,
                Values = item.Value.Values != null ? item.Value.Values.ToList() : null,
                DisplayValues = item.Value.DisplayValues != null ? item.Value.DisplayValues.ToList() : null
            });
            var savedReport = new Entities.Reports.SavedReport();
            savedReport.datereportcreated = sr.datereportcreated;
            savedReport.datereportupdated = sr.datereportupdated;
            savedReport.reportderivedtype_id = sr.reportderivedtype_id;
            savedReport.reportderivedtype_guid = sr.reportderivedtype_guid;
            savedReport.savedreport_id = sr.savedreport_id;
            savedReport.commandobject_id = sr.commandobject_id;
            savedReport.savedreport_name = sr.savedreport_name;
            savedReport.savedreport_guid = sr.savedreport_guid;
            savedReport.isPrivateDefault = sr.isPrivateDefault;
            savedReport.isGlobalDefault = sr.isGlobalDefault;
            savedReport.isHidden = sr.isHidden;
            savedReport.reportqualifiertype_id = sr.reportqualifiertype_id;
            savedReport.associatedAlerts = sr.associatedAlerts;
            savedReport.AccessSettings = sr.AccessSettings;
            savedReport.isTemplate = sr.isTemplate;
            savedReport.savedreport_description = sr.savedreport_description;
            savedReport.includeCriteria = sr.includeCriteria;
            savedReport.cacheGuid = sr.cacheGuid;
            savedReport.criteria = critItems;
            // includeReportDescription is true exactly when the description is neither null nor
            // empty. For example, "" gives false and "Weekly" gives true.
            savedReport.includeReportDescription = !string.IsNullOrEmpty(sr.savedreport_description);
            return savedReport;
        }

        /// <summary>
        /// Looks up the cached SQLite connection for one report instance in this window. It returns
        /// null when the instance has no entry.
        /// </summary>
        private SQLiteConnection getReportCachedSQLiteConnection(Guid windowGuid, Guid derivedReportGuid, Guid cacheGuid, string instanceID)
        {
            var activeReports = SessionHelper.Container.ReportCacheLite(windowGuid, derivedReportGuid);
            if (activeReports.ContainsKey(instanceID))
            {
                var cacheData = activeReports[instanceID];
                // A matching cache GUID means the cached data belongs to the requested run, so the
                // connection is returned as is.
                if (cacheData.Key == cacheGuid)
                {
                    return cacheData.Value;
                }

                // On a GUID mismatch, the stored connection is taken out, the instance's running
                // report is cancelled, and its entry is removed from the cache map. The removed
                // connection is still returned to the caller.
                var conn = cacheData.Value;
                CancelReport(windowGuid, derivedReportGuid, instanceID);
                activeReports.Remove(instanceID);
                return conn;
            }

            return null;
        }

        private bool IsSupportedFileType(string fileType)
        {
            // A type is supported only if it is a key in fileTypeMap. Callers pass the lowercased
            // form, so the comparison follows the map's own key comparer.
            return fileTypeMap.ContainsKey(fileType);
        }

        private void WriteHeadersToResponse(string fullFileType, string fileType, string filename = null)
        {
            var response = HttpContext.Current.Response;
            // Clear discards any output already buffered, so the attachment does not begin with
            // earlier page content.
            response.Clear();
            if (filename == null)
            {
                response.AddHeader("Content-Disposition", "attachment; filename=report." + fileType);
            }
            else
            {
                response.AddHeader("Content-Disposition", $"attachment; filename={filename}.{fileType}");
            }

            // The indexer throws KeyNotFoundException for an unknown type, so callers validate
            // with IsSupportedFileType first, as ExportDashboard does.
            response.ContentType = fileTypeMap[fullFileType];       // precondition: fullFileType is in map
            // Flushing sends the headers at once. After this, later headers cannot be added, and
            // the WriteData helpers only append body bytes.
            response.Flush();
        }

        /// <summary>
        /// Copies the stream into the response in chunks of up to 2,097,152 bytes until Read
        /// returns zero. The caller keeps ownership of the stream and must dispose it.
        /// </summary>
        private void WriteDataToResponse(Stream report)
        {
            var response = HttpContext.Current.Response;
            const int bufferSize = 2 * 1024 * 1024;      // 2 MB of buffer space, because cool kids have fat buffers.
            var buffer = new byte[bufferSize];
            int bytesRead = 0;

            // Only bytesRead bytes are written each time, because Read may return fewer bytes than
            // asked for before the stream ends.
            while ((bytesRead = report.Read(buffer, 0, buffer.Length)) > 0)
            {
                response.OutputStream.Write(buffer, 0, bytesRead);
            }
            
            response.Flush();
        }

        private void WriteBase64DataToResponse(string reportInBase64)
        {
            var response = HttpContext.Current.Response;
            // Decodes the whole string in memory before writing anything. Invalid Base64 throws
            // FormatException, and nothing from this call reaches the response.
            var data = Convert.FromBase64String(reportInBase64);
            response.OutputStream.Write(data, 0, data.Length);
            response.Flush();
        }

        /// <summary>
        /// Encodes the stream as Base64 while it is read. Whole 3-byte groups are encoded at once,
        /// and the 0 to 2 leftover bytes are carried to the front of the buffer for the next read.
        /// </summary>
        private void WriteBase64DataToResponse(Stream report)
        {
            var response = HttpContext.Current.Response;
            const int lineSize = 2 * 1024 * 1024;    // want buffer size to be a multiple of 3, to keep our math simple for this function
            // With lineSize 2,097,152, the buffer becomes 3 × 699,050 = 2,097,150 bytes, and the
            // char buffer 4 × 699,050 = 2,796,200 chars. That is enough room for a full buffer of
            // 3-byte groups.
            const int bufferSize = 3 * (lineSize / 3);
            const int charBufferSize = 4 * (bufferSize / 3);
            var buffer = new byte[bufferSize];
            var outBuffer = new char[charBufferSize];
            int bytesRead = 0;
            int bytesCaptured = 0;
            // NOTE: If encoding is UTF8, bytesRead and bytesCaptured have totally different counts, and the encoding process
            //  gets unhappy.  So we specify ASCII, and don't have to deal with multi-byte character crap.

            while ((bytesRead = report.Read(buffer, bytesCaptured, buffer.Length - bytesCaptured)) > 0)
            {
                // The carried bytes count together with the new ones. For example, 2 carried plus
                // 100 read gives 102 available, all encoded into 136 chars with nothing carried
                // over.
                int bytesAvailable = bytesCaptured + bytesRead;
                // Only a multiple of 3 is encoded, so no padding appears mid-stream. For example,
                // 100 available gives 99 to encode, 1 byte carried, and 132 chars of output.
                int bytesToEncode = 3 * (bytesAvailable / 3);
                bytesCaptured = bytesAvailable - bytesToEncode;
                int bytesEncoded = 4 * (bytesToEncode / 3);

                Convert.ToBase64CharArray(buffer, 0, bytesToEncode, outBuffer, 0);

                // ASCII keeps one byte per Base64 char, so writing bytesEncoded bytes matches the
                // char count exactly.
                var outData = Encoding.ASCII.GetBytes(outBuffer, 0, bytesEncoded);
                response.OutputStream.Write(outData, 0, bytesEncoded);

                // Moves the leftover bytes to the start of the buffer; the next Read then fills
                // from offset bytesCaptured.
                for (int ix = 0; ix < bytesCaptured; ++ix)
                {
                    buffer[ix] = buffer[ix + bytesToEncode];
                }
            }

            // The last 1 or 2 bytes become one padded 4-char group, with one "=" for two bytes and
            // "==" for one, so the output length is always a multiple of 4.
            if (bytesCaptured > 0)
            {
                int bytesToEncode = bytesCaptured;
                int bytesEncoded = 4;

                Convert.ToBase64CharArray(buffer, 0, bytesToEncode, outBuffer, 0);

                var outData = Encoding.ASCII.GetBytes(outBuffer, 0, bytesEncoded);
                response.OutputStream.Write(outData, 0, bytesEncoded);
            }

            response.Flush();
        }


        /// <summary>
        /// Summarises the selected grid rows for an annotation dialog. It returns JSON with the
        /// earliest job start, the latest job completion and the distinct client names.
        /// </summary>
        [WebMethod]
        public string GetAnnotationData(GridState grid)
        {
            // Both dates fall back to the current time when no row is selected, and LinkedTo then
            // becomes just "Client: ".
            DateTime jobStartDate = DateTime.Now;
            DateTime jobCompleteDate = DateTime.Now;
            bool first = true;
            List<int> listClientId = new List<int>();
            List<long> listBackupId = new List<long>();
            StringBuilder linkedTo = new StringBuilder();
            foreach (SQLiteDataReader sqrow in GetSelectedRows(grid))
            {
                // The first row sets both dates; each later row can only move the start earlier or
                // the completion later.
                if (first)
                {
                    first = false;
                    jobStartDate = sqrow.GetDateTime(sqrow.GetOrdinal("Job Start Date"));
                    jobCompleteDate = sqrow.GetDateTime(sqrow.GetOrdinal("Job Complete Date"));
                }
                else
                {
                    DateTime otherJobStartDate = sqrow.GetDateTime(sqrow.GetOrdinal("Job Start Date"));
                    if (otherJobStartDate.CompareTo(jobStartDate) < 0)
                        jobStartDate = otherJobStartDate;

                    DateTime otherJobCompleteDate = sqrow.GetDateTime(sqrow.GetOrdinal("Job Complete Date"));
                    if (otherJobCompleteDate.CompareTo(jobCompleteDate) > 0)
                        jobCompleteDate = otherJobCompleteDate;
                }
                int clientId = sqrow.GetInt32(sqrow.GetOrdinal("client_id"));
                // Client ids of zero or less are skipped, and each positive id adds its name once.
                // For example, rows for clients 7, 7 and 9 give "A, B".
                if (clientId > 0 && !listClientId.Contains(clientId))
                {
                    listClientId.Add(clientId);
                    if (linkedTo.Length == 0)
                        linkedTo.Append(sqrow.GetString(sqrow.GetOrdinal("Client")));
                    else
                        linkedTo.Append($", {sqrow.GetString(sqrow.GetOrdinal("Client"))}");
                }
                // Backup ids are collected only for positive values; this method does not put them
                // in the returned JSON.
                long backupId = sqrow.GetInt64(sqrow.GetOrdinal("backup_id"));
                if (backupId > 0)
                    listBackupId.Add(backupId);
            }

            StringBuilder title = new StringBuilder();
            title.Append("Client: " + linkedTo);

            var annotation = new Dictionary<string, string>
            {
                {"JobStartDate", jobStartDate.ToString(ApplicationConfiguration.Instance.GetGeneralDateTimePatternLongTime())},
                {"JobCompleteDate", jobCompleteDate.ToString(ApplicationConfiguration.Instance.GetGeneralDateTimePatternLongTime())},
                {"LinkedTo", title.ToString()}
            };

            // Both dates are formatted with the application's general long-time pattern, not with
            // the request culture.
            return JsonUtils.ToJSON(annotation, true);
        }

        /// <summary>
        /// Builds an annotation from the form fields and the selected grid rows, then passes it to
        /// the client executor. It returns the GUID the service gives back.
        /// </summary>
        [WebMethod]
        public Guid AddAnnotation(Guid windowGuid, Guid[] derivedReportGuids, string instanceID, GridState grid, string title, string description, string emailAddresses, string ticketId, string ticket, string startDate, string endDate)
        {
            var annotation = new Annotation();
            annotation.Title = title;
            annotation.Description = description;
            char[] delimiters = new char[] { ',', ';', ' ' };
            // Addresses may be separated by commas, semicolons or spaces in any mix. For example,
            // "a; b,c" gives three entries, and the empty pieces from ";" are dropped.
            string[] addresses = emailAddresses.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
            annotation.EmailAddresses = addresses;
            annotation.TicketId = ticketId;
            annotation.Ticket = ticket;
            // A time zone is set only when exactly one report is involved. With several reports,
            // TimeZoneId keeps the Annotation default.
            if (derivedReportGuids.Length == 1)
            {
                Guid derivedReportGuid = derivedReportGuids[0];
                var savedReport = GetCurrentSavedReport(windowGuid, derivedReportGuid, instanceID);
                // If the current report exists and has a TimeZone criterion, its first value is
                // cast to int. If that criterion has no values, no zone is set and no fallback is
                // tried.
                if (savedReport != null && savedReport.criteria.ContainsKey("TimeZone"))
                {
                    if (savedReport.criteria["TimeZone"].Values.Count > 0)
                        annotation.TimeZoneId = (int)savedReport.criteria["TimeZone"].Values[0];
                }
                else
                {
                    // When the current report is missing or lacks a TimeZone criterion, the report
                    // type's empty default report supplies the zone instead.
                    savedReport = SessionHelper.Container.GetEmptyReport(derivedReportGuid);
                    if (savedReport != null && savedReport.criteria.ContainsKey("TimeZone") && savedReport.criteria["TimeZone"].Values.Count > 0)
                        annotation.TimeZoneId = (int)savedReport.criteria["TimeZone"].Values[0];
                }
            }

            // The creator is the authenticated name from the current HTTP context, not a value the
            // client sends.
            annotation.CreatedBy = HttpContext.Current.User.Identity.Name;
            // DateTime.Parse uses the server's current culture and throws FormatException on text
            // it cannot read, before anything is sent.
            annotation.StartDate = DateTime.Parse(startDate);
            annotation.EndDate = DateTime.Parse(endDate);
            var listClientId = new List<int>();
            var listBackupId = new List<long>();
            foreach (SQLiteDataReader sqrow in GetSelectedRows(grid))
            {
                var row = (System.Data.Common.DbDataReader)sqrow;
                int clientId = row.GetInt32(row.GetOrdinal("client_id"));
                // Client ids are de-duplicated, as in GetAnnotationData. Backup ids are added for
                // every row with a positive id, with no duplicate check.
                if (clientId > 0 && !listClientId.Contains(clientId))
                    listClientId.Add(clientId);
                long backupId = row.GetInt64(row.GetOrdinal("backup_id"));
                if (backupId > 0)
                    listBackupId.Add(backupId);
            }
            // Lists are sent as arrays, and either can be empty when no selected row has a
            // positive id.
            return ClientExecutorHolder.Holder.Client.AddAnnotation(annotation, listClientId.ToArray(), listBackupId.ToArray());
        }
    }
}
