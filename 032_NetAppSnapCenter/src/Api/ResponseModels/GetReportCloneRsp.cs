/*
 * Wraps a clone report reply, mapping the JSON key cloneReports onto Clones. Message binds by its
 * own name.
 */
using Newtonsoft.Json;
using NetAppSnapCenter.Api.Dto;
using System.Collections.Generic;

namespace NetAppSnapCenter.Api.ResponseModels
{
    public class GetReportCloneRsp
    {
        [JsonProperty("cloneReports")]
        public List<ReportCloneDto> Clones { get; set; }
        
        public string Message { get; set; }
    }
}
