/*
 * Virtual machine page: the value array maps onto VirtualMachines, which stays empty when the key
 * is absent, and nextLink points to the next page.
 */
using System.Collections.Generic;
using AzureREST.Api.Dto;
using Newtonsoft.Json;

namespace AzureREST.Api.ResponseModels
{
    public class GetVirtualMachinesRsp
    {
        [JsonProperty("value")]
        public List<VirtualMachineDto> VirtualMachines { get; set; } = new List<VirtualMachineDto>();

        public string nextLink { get; set; }
    }
}
