/*
 * Client listing page with pagination from GeneralRsp.
 */
using Datto.Api.Dto;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Datto.Api.ResponseModels
{
    public class DattoClientRsp : GeneralRsp
    {
        [JsonProperty("items")]
        public List<DattoClient> Clients { get; set; }
    }
}
