/*
 * Device listing page with pagination from GeneralRsp.
 */
using Datto.Api.Dto;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Datto.Api.ResponseModels
{
    public class DattoDeviceRsp : GeneralRsp
    {
        [JsonProperty("items")]
        public List<DattoDevice> Devices { get; set; }
    }
}
