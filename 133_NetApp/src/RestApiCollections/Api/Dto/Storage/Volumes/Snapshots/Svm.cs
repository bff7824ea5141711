/*
 * Holds an SVM name read from the JSON name key.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Storage.Volumes.Snapshots
{
    public class Svm
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
