/*
 * Builds a lookup key from a method URL and its request parameters, so identical calls with
 * identical parameters yield the same string.
 */
using System.Dynamic;
using Selrifen.Rubrik.Utils;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api
{

    internal class CaptureKey
    {
        public string MethodUrl { get; set; }
        public object RequestParams { get; set; }

        public string Key()
        {
            var jsonRequestParams = RequestParams != null ? JsonConvert.SerializeObject(RequestParams) : StringUtils.TOKEN_NULL;
            // Every space is removed, including those inside string values, so parameters that
            // differ only by spaces produce the same key.
            var jsonRequestParamsWithoutSpace = jsonRequestParams.Replace(" ", "");
            return StringUtils.FormatStringOrNull(MethodUrl) + "_" + jsonRequestParamsWithoutSpace;
        }
    }
}
