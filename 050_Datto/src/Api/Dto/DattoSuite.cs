/*
 * Suite with its type name and app types; Application has no JSON attribute and is typed as
 * DattoApplication.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Datto.Api.Dto
{
    public class DattoSuite
    {
        [JsonProperty("appTypes")]
        public List<DattoAppType> AppTypes { get; set; }

        [JsonProperty("suiteType")]
        public string SuiteType { get; set; }

        public DattoApplication Application { get; set; }
    }
}
