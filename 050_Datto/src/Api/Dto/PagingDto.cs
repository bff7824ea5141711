/*
 * Holds the "cursors" object of an activity page.
 */
using Newtonsoft.Json;

namespace Datto.Api.Dto
{
    internal class PagingDto
    {
        [JsonProperty("cursors")]
        public Cursors Cursor { get; set; }
    }
}
