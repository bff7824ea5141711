/*
 * Newtonsoft model mapping a ServiceNow record's sys_id and name JSON fields.
 */
using Newtonsoft.Json;

namespace Cmdb.RestClient.Models
{
    public class ServiceNowCmdbClient
    {
        [JsonProperty("sys_id")]
        public string sys_id { get; set; }

        [JsonProperty("name")]
        public string name { get; set; }
    }
}
