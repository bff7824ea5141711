/*
 * Defines a snapshot window as a start time plus a length in hours, and both are mandatory in the
 * JSON form.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using global::System.Collections.ObjectModel;

    using global::System.ComponentModel.DataAnnotations;

    using global::System.Runtime.Serialization;

    /// <summary>
    /// A window of time in which snapshots are taken.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BackupWindow
    {

        /// <summary>
        /// Pre-created so that a new window never serialises a null start time. JSON that omits or
        /// nulls it makes FromJson throw.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("startTimeAttributes", Required = Newtonsoft.Json.Required.Always)]
        [Required]
        public SlaStartTimeAttributes StartTimeAttributes { get; set; } = new SlaStartTimeAttributes();

        /// <summary>
        /// An int, so a new window holds 0 until it is set; the JSON member must still be present
        /// on input.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("durationInHours", Required = Newtonsoft.Json.Required.Always)]
        public int DurationInHours { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static BackupWindow FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<BackupWindow>(data);
        }
    }
}
