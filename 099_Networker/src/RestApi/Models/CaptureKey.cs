/*
 * Builds a single text key for a REST request from its method URL and its parameters.
 */
using Networker.RestApi.Utils;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Networker.RestApi.Models
{
    internal class CaptureKey
    {
        public string MethodUrl { get; set; }

        public Dictionary<string, string> RequestParams { get; set; }

        /// <summary>
        /// Parameters become JSON, or TOKEN_NULL when absent, and every space is stripped,
        /// including spaces inside values: {"q":"a b"} becomes {"q":"ab"}.
        /// </summary>
        public string Key()
        {
            string parameters = RequestParams != null ? JsonConvert.SerializeObject(RequestParams) : StringUtils.TOKEN_NULL;
            parameters = parameters.Replace(" ", "");
            return StringUtils.FormatStringOrNull(MethodUrl) + "_" + parameters;
        }
    }
}
