/*
 * Carries the common facts about one snapshot, such as identity, timing, SLA, replication and
 * archival locations, state codes and flags, as a JSON object read and written with
 * Newtonsoft.Json. The id, date, on-demand flag, replication location ids, SLA id and SLA name are
 * mandatory, so FromJson throws when any of them is missing or null. The rest are nullable and are
 * dropped from the output when unset.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System;
    using System.Collections.Generic;

    using global::System.Collections.ObjectModel;

    using global::System.ComponentModel.DataAnnotations;

    using global::System.Runtime.Serialization;

    /// <summary>
    /// Common data about a snapshot.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BaseSnapshotDetail
    {

        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        /// <summary>
        /// DateTimeOffset is a value type, so the data-annotation Required check here can never
        /// fail. The JSON member must still be present on input.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("date", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public DateTimeOffset Date { get; set; }

        /// <summary>
        /// Null when the member is absent, which is distinct from any real expiration date.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("expirationDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DateTimeOffset? ExpirationDate { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("sourceObjectType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SourceObjectType { get; set; }

        /// <summary>
        /// A plain bool, so a new instance serialises false until this is set, and input must
        /// include the member.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("isOnDemandSnapshot", Required = Newtonsoft.Json.Required.Always)]
        public bool IsOnDemandSnapshot { get; set; }

        /// <summary>
        /// A nullable long, so an absent cloudState stays distinct from 0.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("cloudState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CloudState { get; set; }

        /// <summary>
        /// Pre-set to an empty collection, so a new instance writes an empty array. Input may send
        /// an empty array, but not null and not a missing member.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("replicationLocationIds", Required = Newtonsoft.Json.Required.Always)]
        [Required]
        public ICollection<string> ReplicationLocationIds { get; set; } = new Collection<string>();

        [Newtonsoft.Json.JsonPropertyAttribute("consistencyLevel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConsistencyLevel { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("indexState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? IndexState { get; set; }

        /// <summary>
        /// Unlike ReplicationLocationIds, this one is optional and stays null, not empty, when
        /// absent.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("archivalLocationIds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ICollection<string> ArchivalLocationIds { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("slaId", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string SlaId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("slaName", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string SlaName { get; set; }

        /// <summary>
        /// Typed as a string, so input must give a JSON string here; an object value fails to
        /// deserialise.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("config", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Config { get; set; }

        /// <summary>
        /// Null when the input omits it, which is distinct from an explicit false.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("isCorrupt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsCorrupt { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static BaseSnapshotDetail FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<BaseSnapshotDetail>(data);
        }
    }
}
