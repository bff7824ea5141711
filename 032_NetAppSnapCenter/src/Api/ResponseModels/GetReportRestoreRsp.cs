/*
 * Wraps a restore report reply. The singular JSON key restoreReport still fills a list, Restores.
 */
using Newtonsoft.Json;
using NetAppSnapCenter.Api.Dto;
using System.Collections.Generic;

namespace NetAppSnapCenter.Api.ResponseModels
{
    public class GetReportRestoreRsp
    {
        [JsonProperty("restoreReport")]
        public List<ReportRestoreDto> Restores { get; set; }
        
        public string Message { get; set; }
    }
}
