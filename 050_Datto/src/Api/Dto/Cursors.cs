/*
 * Holds the "after" cursor string from a paged response's "cursors" object.
 */
using Newtonsoft.Json;

namespace Datto.Api.Dto
{
    internal class Cursors
    {
        [JsonProperty("after")]
        public string After { get; set; }
    }
}
