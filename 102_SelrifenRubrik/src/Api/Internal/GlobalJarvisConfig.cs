namespace Selrifen.Rubrik.Api.Internal
{
    using Newtonsoft.Json;
    
    /// <summary>
    /// This object is used to manage the global Jarvis configuration
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalJarvisConfig
    {
        /// <summary>
        /// The clusterwide stats updater frequency in minutes.
        /// </summary>
        [JsonProperty("clusterwideStatsUpdaterFrequencyInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ClusterwideStatsUpdaterFrequencyInMinutes { get; set; }

        /// <summary>
        /// The clusterwide stats updater run count per job.
        /// </summary>
        [JsonProperty("clusterwideStatsUpdaterRunCountPerJob", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ClusterwideStatsUpdaterRunCountPerJob { get; set; }

        /// <summary>
        /// The clusterwide stats updater job in memory sem shares.
        /// </summary>
        [JsonProperty("clusterwideStatsUpdaterJobInMemorySemShares", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ClusterwideStatsUpdaterJobInMemorySemShares { get; set; }
    
    
        /// <returns>A json string representation of the object.</returns>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        /// <returns>An instance of GlobalJarvisConfig.</returns>
        public static GlobalJarvisConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalJarvisConfig>(data);
        }
    }
}
