using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrifen.CPMAws.Api.Model
{
    /// <summary>
    /// One page of results. Next and Previous hold the links to adjacent pages and are null at
    /// either end; Count holds the total across pages.
    /// </summary>
    public class PagedResult<T>
    {
        /// <summary>
        ///     Gets or Sets Count
        /// </summary>
        [JsonProperty("count")]
        public long Count { get; set; }

        /// <summary>
        ///     Gets or Sets Next
        /// </summary>
        [JsonProperty("next")]
        public string Next { get; set; }

        /// <summary>
        ///     Gets or Sets Previous
        /// </summary>
        [JsonProperty("previous")]
        public string Previous { get; set; }

        /// <summary>
        ///     Gets or Sets Results
        /// </summary>
        [JsonProperty("results")]
        public List<T> Results { get; set; }
    }
}
