/*
 * Application listing page; inherits "pagination" from GeneralRsp.
 */
using Datto.Api.Dto;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Datto.Api.ResponseModels
{
    public class DattoApplicationRsp : GeneralRsp
    {
        [JsonProperty("items")]
        public List<DattoApplication> Applications { get; set; }
    }
}
