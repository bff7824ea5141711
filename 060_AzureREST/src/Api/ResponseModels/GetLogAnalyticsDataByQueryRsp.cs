/*
 * Log Analytics query result: named tables, each with column descriptions and rows of string
 * cells, and every list starts empty. A cell's declared type comes only from its column's type
 * text.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace AzureREST.Api.ResponseModels
{
    public class GetLogAnalyticsDataByQueryRsp
    {
        [JsonProperty("tables")]
        public List<Table> Tables { get; set; } = new List<Table>();
    }

    public class Table
    {
        public string name { get; set; }
        public List<LogAnalyticsDataColumn> columns { get; set; } = new List<LogAnalyticsDataColumn>();
        public List<List<string>> rows { get; set; } = new List<List<string>>();
    }

    public class LogAnalyticsDataColumn
    {
        public string name { get; set; }
        public string type { get; set; }
    }
}
