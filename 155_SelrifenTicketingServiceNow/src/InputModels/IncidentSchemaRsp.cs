/*
 * Deserialization model that binds the JSON "label" and "name" keys to properties on top of
 * Record.
 */
namespace Selrifen.Ticketing.ServiceNow.InputModels
{
    using Selrifen.Ticketing.Common.ResponseModels;
    using Newtonsoft.Json;
    
    public class IncidentSchemaRsp : Record
    {
        [JsonProperty("label")]
        public string Label { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
