/*
 * Wraps the records array that list endpoints return, so one generic type serves every collection
 * request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto
{
    [DataContract]
    public class RootObject<T>
    {
        [DataMember]
        [JsonProperty("records")]
        public List<T> Records { get; set; }
    }
}
