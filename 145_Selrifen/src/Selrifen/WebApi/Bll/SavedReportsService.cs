/*
 * Serves saved reports in two ways: as a paged JSON result or as a gzip-compressed JSON stream
 * written straight to the HTTP response. Both paths first call GetCriteria, which loads the saved
 * report and adds date-range, zone and backup-client criteria to it. The paged path fetches every
 * row, returns the first page and stores the remaining pages in IMemoryCache as a chain of
 * compressed entries linked by next-tokens. The streaming path splits the date range into
 * hour-sized batches. It fetches each batch while the previous one is still being written, and
 * turns the returned XML dataset into JSON rows as it goes.
 */
using AppServerReference;
using Selrifen.WebApi.Dto;
using Selrifen.WebApi.Helpers;
using Selrifen.WebApi.Helpers.Exceptions;
using Selrifen.WebApi.Helpers.Extensions;
using Selrifen.WebApi.IoC.Repositories;
using Selrifen.WebApi.IoC.Services;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using System.Globalization;
using System.IO.Compression;
using System.Text.Json;
using System.Xml.Linq;

namespace Selrifen.WebApi.Bll
{
    /// <summary>
    /// Reads saved-report definitions and their data through the injected repositories and zone
    /// service, and keeps paged results in the shared memory cache between requests.
    /// </summary>
    public class SavedReportsService(
        IMemoryCache cache,
        ISavedReportsRepository savedReportsRepository,
        IReportsRepository reportsRepository,
        IZonesService zonesService,
        IClientRepository clientRepository) : ISavedReportsService
    {
        private readonly IMemoryCache _cache = cache;
        private readonly ISavedReportsRepository _savedReportsRepository = savedReportsRepository;
        private readonly IReportsRepository _reportsRepository = reportsRepository;
        private readonly IClientRepository _clientRepository = clientRepository;
        private readonly IZonesService _zonesService = zonesService;

        public async Task<SavedReportResponse[]> GetSavedReports()
        {
            var response = await _savedReportsRepository.GetSavedReports();

            // Template entries are left out, so only concrete saved reports are listed, each by
            // name and GUID.
            return [.. response.Where(r => !r.is_template).Select(r => new SavedReportResponse { Name = r.savedreport_name, ReportId = r.savedreport_guid })];
        }

        public async Task<SavedReportDataResponse> GetSavedReportData(
            Guid savedReportGuid,
            Guid? zoneCorrelationId,
            string zoneId,
            Guid? nextToken,
            int? pageSize,
            DateTime? fromDateTime,
            DateTime? toDateTime,
            int[] backupClientIds,
            string[] backupClientNames)
        {
            try
            {
                ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria;
                List<Dictionary<string, object>> reportData;

                // When a token is given, every other argument is ignored and the page stored
                // earlier by CacheReportSearch is returned as it is; a missing or expired token
                // throws SearchTokenNotFoundException.
                if (nextToken.HasValue)
                {
                    if (_cache.TryGetValue(nextToken, out byte[] serializableObject))
                    {
                        return serializableObject.Decompress<SavedReportDataResponse>();
                    }

                    throw new SearchTokenNotFoundException();
                }

                // A missing, zero or negative page size falls back to 5000 rows.
                if (!pageSize.HasValue || pageSize.Value <= 0)
                {
                    pageSize = 5000;
                }

                var (report, baseCriteria) = await GetCriteria(savedReportGuid, zoneCorrelationId, zoneId, fromDateTime, toDateTime, backupClientIds, backupClientNames);

                criteria = baseCriteria;

                var data = await _reportsRepository.GetReportData(report.reportderivedtype_guid, criteria);

                reportData = data.DataSet.ToListDictionary();
                var count = reportData.Count;

                // Paging starts only when the row count exceeds the page size; exactly 5000 rows
                // with the default page size come back in one response with no NextToken.
                if (count > pageSize)
                {
                    return CacheReportSearch(report, reportData, pageSize.Value);
                }

                return new SavedReportDataResponse { Name = report.savedreport_name, ReportId = report.savedreport_guid, Data = reportData };
            }
            finally
            {
                // Runs after a normal return and after an exception alike, so a full collection is
                // forced once the large row list goes out of scope.
                GC.Collect();
            }
        }

        private ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e? BuildBackupClientsCriteria(int[]? backupClientIds)
        {
            // Null or empty input yields null, which GetCriteria then filters out, so no
            // BackupClients criterion is sent.
            if (backupClientIds == null || backupClientIds.Length == 0)
            {
                return null;
            }

            return new ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e
            {
                Key = "BackupClients",
                Value = new QueryCriteriaItem
                {
                    Values = [.. (backupClientIds ?? []).Cast<object>()]
                }
            };
        }

        private SavedReportDataResponse CacheReportSearch(SavedReport report, List<Dictionary<string, object>> reportData, int pageSize)
        {
            // guid keys the page that the caller will request next, and nextGuid is the key that
            // page will point to, so the tokens form a chain through the cache.
            var guid = Guid.NewGuid();
            var nextGuid = Guid.NewGuid();
            var firstChunk = reportData.Take(pageSize).ToList();
            var firstResponse = new SavedReportDataResponse
            {
                Name = report.savedreport_name,
                ReportId = report.savedreport_guid,
                Data = firstChunk,
                NextToken = guid,
            };

            // Example with 12000 rows and a page size of 5000: rows 0 to 4999 are returned under
            // token A. Rows 5000 to 9999 are cached under A and point to B. Rows 10000 to 11999
            // are cached under B with a null NextToken, because i becomes 15000, which is at least
            // 12000.
            for (int i = pageSize; i < reportData.Count;)
            {
                var chunk = reportData.Skip(i).Take(pageSize).ToList();
                i += pageSize;
                // Each page is compressed before caching and expires 20 minutes after it is set. A
                // client that pauses longer than that between pages gets
                // SearchTokenNotFoundException.
                _cache.Set(guid, new SavedReportDataResponse
                {
                    Name = report.savedreport_name,
                    ReportId = report.savedreport_guid,
                    Data = chunk,
                    NextToken = i >= reportData.Count ? (Guid?)null : nextGuid,
                }.Compress(), TimeSpan.FromMinutes(20));

                guid = nextGuid;
                nextGuid = Guid.NewGuid();
            }

            return firstResponse;
        }

        private async Task<(SavedReport Report, ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] Criteria)>
            GetCriteria(Guid savedReportGuid, Guid? zoneCorrelationId, string? zoneId, DateTime? fromDateTime, DateTime? toDateTime, int[] backupClientIds, string[]? backupClientNames)
        {
            var savedReport = await _savedReportsRepository.GetSavedReport(savedReportGuid.ToString());

            // Client names are resolved to IDs and appended to any IDs passed in. If no names
            // match, the ID list stays as it was.
            if (backupClientNames != null && backupClientNames.Length > 0)
            {
                var clients = await _clientRepository.GetClientsByName(backupClientNames);
                if (clients.Count() > 0)
                {
                    backupClientIds ??= [];
                    backupClientIds = [.. backupClientIds, .. clients.Select(c => c.ID)];
                }
            }

            var clientsCriteria = BuildBackupClientsCriteria(backupClientIds);
            var zonesCriteria = await _zonesService.BuildZonesCriteria(zoneCorrelationId, zoneId);

            var savedReportValues = savedReport.criteria;

            // The requested from/to values are applied to a copy of the report's stored criteria.
            // The zone and client criteria are appended next, and any that came back null are
            // dropped.
            savedReportValues = DataChunkHelper.BuildCustomDateRangeCriteria(savedReportValues, fromDateTime, toDateTime);

            savedReportValues = [.. savedReportValues, zonesCriteria, clientsCriteria];
            savedReportValues = [.. savedReportValues.Where(c => c != null)];

            return (savedReport, savedReportValues);
        }

        public async Task<ActionResult<SavedReportDataResponse>> GetSavedReportBigData(HttpResponse httpResponse, int chunkSizeInHours, Guid savedReportGuid, Guid? zoneCorrelationId, CancellationToken ct, string? zoneId = null, DateTime? fromDateTime = null, DateTime? toDateTime = null, int[]? backupClientIds = null, string[]? backupClientNames = null)
        {
            var (report, criteria) = await GetCriteria(savedReportGuid, zoneCorrelationId, zoneId, fromDateTime, toDateTime, backupClientIds, backupClientNames);

            // These headers must be set before anything is written to the body. Once the
            // GZipStream starts writing, the response has begun.
            httpResponse.ContentType = "application/json";
            httpResponse.Headers.Append("Content-Encoding", "gzip");

            await using var gzipStream = new GZipStream(httpResponse.Body, CompressionLevel.Fastest);
            await using var writer = new Utf8JsonWriter(gzipStream);

            writer.WriteStartObject();
            writer.WriteString("ReportId", report.savedreport_guid);
            writer.WriteString("Name", report.savedreport_name);
            writer.WritePropertyName("Data");
            writer.WriteStartArray();

            Task writerTask = null;
            Dictionary<string, (string ColumnName, string DataType)> parsedColumnNames = null;
            // The loop overlaps work. The next batch's data request is started before waiting for
            // the previous batch's writer task, so fetching one batch runs while the last one is
            // serialized, but only one task writes to the writer at a time.
            foreach (var criteriaBatch in GetBatchedReportCriterias(criteria, chunkSizeInHours))
            {
                // Cancellation is checked only at the start of each batch. The waits below use
                // CancellationToken.None, so a batch already being written always finishes.
                ct.ThrowIfCancellationRequested();

                var valuesTask = _reportsRepository.GetReportData(report.reportderivedtype_guid, criteriaBatch);

                if (writerTask != null)
                {
                    await writerTask.WaitAsync(CancellationToken.None); // Wait for the last batch processing to finish before moving to the next
                }

                var values = await valuesTask;

                writerTask = Task.Run(async () =>
                {
                    var dataset = values.DataSet;
                    // The dataset's first node is read as the column schema and its second as the
                    // rows. The schema is parsed again for every batch, because each batch is a
                    // separate dataset.
                    parsedColumnNames = ParseColumnNames(dataset.Nodes[0]);
                    var rows = GetRows(dataset.Nodes[1]);

                    if (rows != null)
                    {
                        foreach (var rowElement in rows)
                        {
                            await WriteNodeElementsToStream(rowElement, writer, parsedColumnNames);
                        }
                    }
                });
            }

            // GetBatchedReportCriterias yields at least one batch on every path, so writerTask is
            // set by the time the loop ends.
            await writerTask.WaitAsync(CancellationToken.None);

            writer.WriteEndArray();
            // NextToken is written as JSON null, so the streamed object has the same four
            // properties as the paged response.
            writer.WriteString("NextToken", null as string);

            writer.WriteEndObject();
            await writer.FlushAsync();

            // The body has already been written and flushed through the gzip stream, so the action
            // result adds nothing to the response.
            return new EmptyResult() { };

        }

        private IEnumerable<ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[]> GetBatchedReportCriterias(ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria, int chunkSizeInHours)
        {
            // A chunk size of zero turns off splitting, and the whole query runs as one batch.
            if (chunkSizeInHours == 0)
            {
                yield return criteria;
                yield break;
            }

            var _criteria = criteria;

            // The DateRangeType criterion must be present when splitting is on, because First
            // throws otherwise. The other range values are optional and read as null when absent.
            var dateRangeType = _criteria.First(c => c.Key == "DateRangeType");
            var durangeRangeTypeValue = (string)dateRangeType.Value.Values.First();
            var fromDateTime = (DateTime?)GetValue("FromDatetime");
            var toDateTime = (DateTime?)GetValue("ToDatetime");
            var durationInDays = (int?)GetValue("DurationDays");
            var durationInHours = (int?)GetValue("DurationHours");

            var chunkDates = DataChunkHelper.GetChunkDates(durangeRangeTypeValue, fromDateTime, toDateTime, durationInDays, durationInHours, chunkSizeInHours);

            // If the helper returns no chunk ranges, the unsplit criteria are used as a single
            // batch.
            if (chunkDates.Length == 0)
            {
                yield return criteria;
                yield break;
            }

            foreach (var chunkDate in chunkDates)
            {
                // Each chunk is built from the original criteria, held in _criteria, not from the
                // previous chunk, so every batch carries exactly one chunk's date range.
                criteria = DataChunkHelper.BuildCustomDateRangeCriteria(_criteria, chunkDate.Item1, chunkDate.Item2);
                yield return criteria;
            }

            object? GetValue(string key)
            {
                var item = _criteria.FirstOrDefault(c => c.Key == key);
                return item?.Value?.Values?.FirstOrDefault();
            }
        }

        private static Dictionary<string, (string, string)> ParseColumnNames(XElement xElement)
        {
            // Follows the first child downward until it reaches an element with no children, and
            // treats that element and its siblings as the column definitions.
            var childrenElements = xElement.Elements();
            while (childrenElements.ElementAt(0).HasElements)
            {
                childrenElements = childrenElements.ElementAt(0).Elements();
            }

            var dictionary = new Dictionary<string, (string, string)>();

            foreach (var element in childrenElements)
            {
                var columnName = element.Attribute("name").Value;
                // The key is the raw encoded name, which is how row elements are named, and the
                // value pairs the readable name with the XML type. A repeated name makes
                // Dictionary.Add throw.
                dictionary.Add(columnName, (DecodeXmlString(columnName), element.Attribute("type").Value));
            }

            return dictionary;

        }

        private static string DecodeXmlString(string encoded)
        {
            // Replaces every _xHHHH_ escape with the character it encodes; for example,
            // "Client_x0020_Name" becomes "Client Name".
            return System.Text.RegularExpressions.Regex.Replace(encoded, @"_x([0-9A-Fa-f]{4})_", match =>
            {
                var hexValue = match.Groups[1].Value;
                var unicodeValue = Convert.ToInt32(hexValue, 16);
                return ((char)unicodeValue).ToString();
            });
        }

        private IEnumerable<XElement> GetRows(XElement xElement)
        {
            // Returns the children of the node's first child, or an empty sequence when the node
            // has no children, so an empty batch writes no rows.
            return xElement.Elements().ElementAtOrDefault(0)?.Elements() ?? [];
        }

        private async Task WriteNodeElementsToStream(XElement element, Utf8JsonWriter writer, Dictionary<string, (string ColumnName, string DataType)> parsedColumnNames)
        {
            writer.WriteStartObject();

            foreach (var column in element.Elements())
            {
                // Each cell element is looked up by its local name. A cell whose name is missing
                // from the schema throws KeyNotFoundException and fails the writer task.
                writer.WritePropertyName(parsedColumnNames[column.Name.LocalName].ColumnName);

                var type = parsedColumnNames[column.Name.LocalName].DataType;
                var value = ParseValue(type, column.Value);

                switch (value)
                {
                    case int intValue:
                        writer.WriteNumberValue(intValue);
                        break;
                    case long longValue:
                        writer.WriteNumberValue(longValue);
                        break;
                    case double doubleValue:
                        writer.WriteNumberValue(doubleValue);
                        break;
                    case string stringValue:
                        writer.WriteStringValue(stringValue);
                        break;
                    default:
                        writer.WriteStringValue(element.Value);
                        break;
                }
            }

            writer.WriteEndObject();
            // Flushing after every row pushes the output into the gzip stream row by row, so the
            // writer's buffer does not grow to hold a whole batch.
            await writer.FlushAsync();
        }

        /// <summary>
        /// Numeric types are parsed with the invariant culture and throw on malformed text. Any other
        /// type is passed through as a string.
        /// </summary>
        private static object ParseValue(string type, string value)
        {
            // The type is matched against the schema's type attribute exactly as written, so
            // values of any other XML Schema type, such as dates or booleans, are written as JSON
            // strings.
            return type switch
            {
                "xs:int" => int.Parse(value, CultureInfo.InvariantCulture),
                "xs:long" => long.Parse(value, CultureInfo.InvariantCulture),
                "xs:double" => double.Parse(value, CultureInfo.InvariantCulture),
                _ => value
            };
        }
    }
}
