namespace Selrifen.Rubrik.Api.Internal {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ManagedHierarchySearchObject 
    {
        /// <summary>Search text</summary>
        [Newtonsoft.Json.JsonProperty("searchText", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string SearchText { get; set; }
        
        /// <summary>Optional. The types of object to match for the search text. If not provided then all object types are matched.</summary>
        [Newtonsoft.Json.JsonProperty("objectTypes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, ItemConverterType=typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public System.Collections.Generic.ICollection<ObjectType> ObjectTypes { get; set; }
        
        /// <summary>Optional. A filter that limits the matching objects to the specified cluster. Use GET /cluster/me or GET /cluster to get the cluster UUID. Use &apos;ALL&apos; to match objects in all clusters.</summary>
        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PrimaryClusterId { get; set; }
        
        /// <summary>The properties of a hierarchy object to search on. Possible values: ID, NAME, and SLA_DOMAIN_ID.</summary>
        [Newtonsoft.Json.JsonProperty("searchProperties", Required = Newtonsoft.Json.Required.Always, ItemConverterType=typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<SearchProperty> SearchProperties { get; set; } = new System.Collections.ObjectModel.Collection<SearchProperty>();
        
        /// <summary>The index of all of the matching objects at which to start fetching. The range of valid values must be between 0 and the maximum allowed integer value.</summary>
        [Newtonsoft.Json.JsonProperty("offset", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Range(0, 0x7FFFFFFF)]
        public int Offset { get; set; }
        
        /// <summary>The maximum number of objects to fetch. The range of valid values must be between 0 and the maximum allowed integer value.</summary>
        [Newtonsoft.Json.JsonProperty("limit", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Range(0, 0x7FFFFFFF)]
        public int Limit { get; set; }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ManagedHierarchySearchObject FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedHierarchySearchObject>(data);
        }
    }
}
