/*
 * Holds three optional lists of ManagedObjectAncestor entries, keyed folder, infrastructure and
 * physical, and converts the whole object to and from JSON with Newtonsoft's default settings.
 * Each list stays null when its key is absent, and a null list is dropped on output, so a fresh
 * instance serializes to {}.
 */
#pragma warning disable

namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ManagedObjectLocations
    {
        [Newtonsoft.Json.JsonProperty("folder", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ManagedObjectAncestor> Folder { get; set; }

        [Newtonsoft.Json.JsonProperty("infrastructure", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ManagedObjectAncestor> Infrastructure { get; set; }

        [Newtonsoft.Json.JsonProperty("physical", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ManagedObjectAncestor> Physical { get; set; }
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static ManagedObjectLocations FromJson(string data)
        {
            // Unknown JSON keys are skipped under the default settings, while malformed text makes
            // DeserializeObject throw.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedObjectLocations>(data);
        }
    }
}
