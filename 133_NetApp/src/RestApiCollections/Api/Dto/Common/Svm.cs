/*
 * Maps the name key of an SVM object in JSON.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Common
{
    public class Svm
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
