/*
 * Maps one NIC entry of a VM, keeping only its IP address.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;

namespace Nutanix.Api.Dto
{
    public class NicDto
    {
        [JsonProperty("ip_address")]
        public string IpAddress { get; set; }
    }
}
