namespace Selrifen.Ticketing.ServiceNow.ResponseModels
{
    using Newtonsoft.Json;
    
    /// <summary>
    /// Pairs the stored value of one field with its display value.
    /// </summary>
    public class ServiceNowDisplayValueField
    {
        /// <summary>
        /// Display value can be a string or a date (string)
        /// </summary>
        [JsonProperty("display_value")]
        public string DisplayValue { get; set; }
        
        [JsonProperty("value")]
        public string Value { get; set; }
        
        /// <summary>
        /// On writing, a null Link is left out; on reading, a null or missing link leaves it null.
        /// </summary>
        [JsonProperty("link", NullValueHandling = NullValueHandling.Ignore)]
        public string Link { get; set; }
    }
}
