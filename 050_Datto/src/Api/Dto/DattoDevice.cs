/*
 * Device identity read from JSON: serial number, name and client company name.
 */
using Newtonsoft.Json;

namespace Datto.Api.Dto
{
    public class DattoDevice
    {
        [JsonProperty("serialNumber")]
        public string SerialNumber { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("clientCompanyName")]
        public string ClientCompanyName { get; set; }
    } 
}
