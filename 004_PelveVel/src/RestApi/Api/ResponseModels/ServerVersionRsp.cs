namespace PelveVel.RestApi.Api.ResponseModels
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    /// <summary>
    /// Tabular reply. Each inner list of Records is one row whose cells line up by index with
    /// Columns. RecordsCount is the total the server reports.
    /// </summary>
    public class ServerVersionRsp
    {
        /// <summary>
        /// List of records
        /// </summary>
        [JsonProperty("records")]
        public List<List<string>> Records;

        /// <summary>
        /// List of Columns
        /// </summary>
        [JsonProperty("columns")]
        public List<ServerVersionColumnsRsp> Columns { get; set; }

        /// <summary>
        /// Total records count
        /// </summary>
        [JsonProperty("recordsCount")]
        public int RecordsCount { get; set; }
    }

    /// <summary>
    /// One column header. Its position in Columns gives the index of the matching cell in each
    /// record row.
    /// </summary>
    public class ServerVersionColumnsRsp
    {
        /// <summary>
        /// Name of the field
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
