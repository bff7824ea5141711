/*
 * Wraps one page of GuestCredentialDetail items with an optional more-pages flag and total count.
 * Conversion to and from JSON is done with Newtonsoft.Json.
 */
#pragma warning disable // Disable all warnings

namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class GuestCredentialDetailListResponse 
    {
        /// <summary>
        /// Null omits the key on output, which is different from false.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }

        /// <summary>
        /// Newtonsoft fills this interface-typed collection with a List. If any element lacks
        /// username or id, reading the whole response throws.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<GuestCredentialDetail> Data { get; set; }

        /// <summary>
        /// Total is independent of Data's size; nothing here checks that Total is at least the
        /// number of items in Data.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static GuestCredentialDetailListResponse FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GuestCredentialDetailListResponse>(data);
        }
    
    }
    
}

#pragma warning restore  // Restore warnings
