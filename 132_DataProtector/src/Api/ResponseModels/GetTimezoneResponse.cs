/*
 * Carries the time zone name a JSON reply returns, as plain text.
 */
using Newtonsoft.Json;

namespace DataProtector.Api.ResponseModels
{
    public class GetTimezoneResponse
    {
        [JsonProperty("timeZone")]
        public string Timezone { get; set; }
    }
}
