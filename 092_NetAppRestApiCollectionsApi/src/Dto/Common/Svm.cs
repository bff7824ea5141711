/*
 * Reference holding only the name of an Svm, read from the "name" key.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Common;

public class Svm
{
    [JsonProperty("name")]
    public string Name { get; set; }
}
