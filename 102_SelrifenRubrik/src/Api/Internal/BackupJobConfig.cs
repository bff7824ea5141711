/*
 * Describes an on-demand backup job for one VM as JSON. The VM id is mandatory, while the
 * preferred replicas, the on-demand flag and a nested snapshot config naming an SLA are optional.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System.Collections.Generic;

    using global::System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Request settings for creating a backup job that leverage SLAs on-demand to run a snapshot.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BackupJobConfig
    {

        /// <summary>
        /// FromJson throws when vmId is absent or null, and ToJson throws while VmId is null.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vmId", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string VmId { get; set; }

        /// <summary>
        /// Null and omitted from the output when not given; an empty collection is still written as
        /// an empty JSON array.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("preferredReplicas", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ICollection<string> PreferredReplicas { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("isOnDemandSnapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsOnDemandSnapshot { get; set; }

        /// <summary>
        /// When null, the whole config member is dropped from the JSON.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("config", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public BaseOnDemandSnapshotConfig Config { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static BackupJobConfig FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<BackupJobConfig>(data);
        }
    }
}
