/*
 * Builds a text key from a method URL and its request parameters serialized to JSON.
 */
using DataProtector.RestPlugin.Utils;
using Newtonsoft.Json;

namespace DataProtector.RestPlugin.Api
{
    internal class CaptureKey 
    {
        public string MethodUrl { get; set; }

        public  object RequestParams { get; set; }
  
        public string Key()
        {
            string serializedParams = RequestParams != null ? JsonConvert.SerializeObject(RequestParams) : StringUtils.TOKEN_NULL;
            // Removes every space, including any inside string values of the JSON, before the key
            // is joined.
            serializedParams = serializedParams.Replace(" ", "");
            return StringUtils.FormatStringOrNull(MethodUrl) + "_" + serializedParams;
        }
    }
}
