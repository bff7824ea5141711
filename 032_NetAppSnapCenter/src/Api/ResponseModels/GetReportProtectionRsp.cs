/*
 * Wraps a protection report reply, mapping the JSON key protectionReports onto ProtectionReports.
 * Message binds by its own name.
 */
using Newtonsoft.Json;
using NetAppSnapCenter.Api.Dto;
using System.Collections.Generic;

namespace NetAppSnapCenter.Api.ResponseModels
{
    public class GetReportProtectionRsp
    {
        [JsonProperty("protectionReports")]
        public List<ReportProtectionDto> ProtectionReports { get; set; }

        public string Message { get; set; }
    }
}
