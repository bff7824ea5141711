/*
 * Wraps GraphQL traffic: GraphQlRequest is serialized as the query, variables and operationName
 * body, and GraphQlResponse<T> reads back the data typed as T together with any errors array.
 */
using Newtonsoft.Json;

namespace RubrikSecurityCloud.Dto
{
    public sealed class GraphQlRequest
    {
        [JsonProperty("query")]
        public string Query { get; set; }

        /// <summary>
        /// Typed as object, so an anonymous object or a dictionary is serialized as-is under the
        /// variables key.
        /// </summary>
        [JsonProperty("variables")]
        public object Variables { get; set; }

        [JsonProperty("operationName")]
        public string OperationName { get; set; }
    }

    public sealed class GraphQlResponse<T>
    {
        [JsonProperty("data")]
        public T Data { get; set; }

        /// <summary>
        /// A reply can carry data and errors at once, and Errors stays null when the key is absent,
        /// so both have to be checked.
        /// </summary>
        [JsonProperty("errors")]
        public GraphQlError[] Errors { get; set; }
    }

    public sealed class GraphQlError
    {
        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
