/*
 * Models the session-objects JSON reply, recording for each object of a specification and client
 * its last full, incremental, copy and consolidation times. SessionObjectKey joins the object name
 * with StringUtils.GetLastWord of the specification name, the same pairing SessionAdv and
 * SessionFlow use, so a record here can be found from either of those.
 */
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Models.ApiResponse;
using DataProtector.RestPlugin.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DataProtector.Api.ResponseModels
{
    public class GetSessionObjectsResponse
    {
        public string Status { get; set; }
        public long Start { get; set; }
        public long Count { get; set; }

        [JsonProperty("data")]
        public List<SessionObject> SessionObjects { get; set; }
    }
    public class SessionObject
    {
        [JsonProperty("cellManagerName")]
        public string CellManagerName { get; set; }
        [JsonProperty("specificationName")]
        public string SpecificationName { get; set; }
        [JsonProperty("objectType")]
        public string ObjectType { get; set; }
        [JsonProperty("client")]
        public string Client { get; set; }
        [JsonProperty("objectName")]
        public string ObjectName { get; set; }
        /// <summary>
        /// Each of these dates stays null when the reply omits it or sends null, so callers must
        /// check HasValue before use.
        /// </summary>
        [JsonProperty("lastFullBackup")]
        public DateTime? LastFullBackup { get; set; }
        [JsonProperty("lastIncrBackup")]
        public DateTime? LastIncrBackup { get; set; }
        [JsonProperty("lastFullCopy")]
        public DateTime? LastFullCopy { get; set; }
        [JsonProperty("lastIncrCopy")]
        public DateTime? LastIncrCopy { get; set; }
        [JsonProperty("lastConsolidation")]
        public DateTime? LastConsolidation { get; set; }

        public string SessionObjectKey() => new SessionObjectKey() { SimplifiedSpecificationName = SimplifiedSpecificationName(), ObjectName = this.ObjectName }.Id();

        public string SimplifiedSpecificationName() => StringUtils.GetLastWord(SpecificationName);
    }
}
