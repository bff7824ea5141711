/*
 * Top-level shape of a drive-item listing; JsonProperty maps the '@odata.context' key, which no C#
 * identifier can spell.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrifen.SharePointAPI.ApiObjects.SiteDriverFiles
{
    public class SiteDriverFilesResponse
    {
        [JsonProperty("@odata.context")]
        public string odatacontext { get; set; }
        public List<Value> value { get; set; }
    }
}
