namespace Selrifen.Ticketing.ServiceNow.ResponseModels
{
    using Newtonsoft.Json;
    
    /// <summary>
    /// Wraps the full incident result returned by the API.
    /// </summary>
    public class ServiceNowFullIncidentRoot
    {
        /// <summary>
        /// The record sits under "result"; without that key Result stays null.
        /// </summary>
        [JsonProperty("result")]
        public ServiceNowFullIncidentResult Result { get; set; }
    }
}
