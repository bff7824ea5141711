/*
 * Base response types: Record holds sys_id, ResourceLink holds a link/value pair, and RESTResponse
 * holds the raw JSON, the error text and the HTTP status, with subclasses for a collection result
 * or a single result.
 */
using Newtonsoft.Json;
using System.Net;

namespace Selrifen.Ticketing.Common.ResponseModels
{
    public abstract class Record
    {
        [JsonProperty("sys_id")]
        public string Sys_id { get; set; }

        public bool ShouldSerializesys_id()
        {
            return false;
        }
    }

    public class ResourceLink
    {
        [JsonProperty("link")]
        public string link { get; set; }

        [JsonProperty("value")]
        public string value { get; set; }

        /// <summary>
        /// Printing a link yields only its value part, or null when value is unset.
        /// </summary>
        public override string ToString()
        {
            return value;
        }
    }

    public abstract class RESTResponse
    {
        public string RawJSON { get; set; }
        public string ErrorMsg { get; set; }
        public int CodeError { get; set; }
        public HttpStatusCode StatusCode { get; set; }

        public RESTResponse()
        {
            RawJSON = "";
            ErrorMsg = "";
            CodeError = 0;
            StatusCode = HttpStatusCode.OK;
        }

        /// <summary>
        /// Only status 200 counts as success, so 201 or 204 reads as an error. CodeError and
        /// ErrorMsg are not consulted.
        /// </summary>
        public bool IsError => StatusCode != HttpStatusCode.OK;
    }
    public class RESTQueryResponse<T> : RESTResponse, IRestQueryResponse<T>
    {
        public RESTQueryResponse()
        {
            // Starts with an empty list, so ResultCount is 0 rather than null-guarded until Result
            // is replaced.
            Result = new System.Collections.Generic.List<T>();
        }

        public System.Collections.Generic.ICollection<T> Result { get; set; }

        public int ResultCount => Result == null ? 0 : Result.Count;
    }
    public class RESTSingleResponse<T> : RESTResponse, IRestSingleResponse<T>
    {
        public RESTSingleResponse()
        {

        }
        public T Result { get; set; }
        public string[] Messages { get; set; }
        public int ReturnCode { get; set; }
        /// <summary>
        /// For a value-type T, Result is never null, so the count is always 1.
        /// </summary>
        public int ResultCount => Result == null ? 0 : 1;
    }

}
