/*
 * Generic wrapper for list responses, whose items sit under the "records" key and deserialize as
 * T.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto;

[DataContract]
public class RootObject<T>
{
    [JsonProperty("records")]
    [DataMember]
    public List<T> Records { get; set; }
}
