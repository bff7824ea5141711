/*
 * Deserialization shapes for a paged resource listing. ResourceRsp holds the item list, a paging
 * block with the after cursor and total, and rel/href links. Each ResourceDto can print a short
 * bracketed summary.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace AcronisCyberProtect.Api.Dto
{
    public class ResourceDto
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Non-nullable DateTime that Newtonsoft parses from the JSON value; a missing key leaves
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty("createdAt")]
        public DateTime CreatedAt { get; set; }

        [JsonProperty("updatedAt")]
        public DateTime UpdatedAt { get; set; }

        /// <summary>
        /// Typed as object, so it holds whatever arrives: null, a primitive value, or a JToken for
        /// objects and arrays.
        /// </summary>
        [JsonProperty("deletedAt")]
        public object DeletedAt { get; set; }

        [JsonProperty("tenantId")]
        public string TenantId { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("agentId")]
        public string AgentId { get; set; }

        [JsonProperty("hasMembers")]
        public bool HasMembers { get; set; }

        [JsonProperty("parentGroupIds")]
        public object ParentGroupIds { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("userDefinedName")]
        public string UserDefinedName { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        /// <summary>
        /// Prints only id, name and agentId inside square brackets; null values print as empty.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append($"Activity:{Environment.NewLine}[{Environment.NewLine}");
            builder.Append($"id:{this.Id},{Environment.NewLine}");
            builder.Append($"name:{this.Name},{Environment.NewLine}");
            builder.Append($"agentId:{this.AgentId},{Environment.NewLine}");
            builder.Append($"]{Environment.NewLine}");
            return builder.ToString();
        }

    }


    public class ResourceLink
    {
        [JsonProperty("rel")]
        public string Rel { get; set; }

        [JsonProperty("href")]
        public string Href { get; set; }
    }

    public class ResourceCursors
    {
        [JsonProperty("after")]
        public string After { get; set; }

        /// <summary>
        /// An int that stays 0 when "total" is absent.
        /// </summary>
        [JsonProperty("total")]
        public int Total { get; set; }
    }

    public class ResourcePaging
    {
        [JsonProperty("cursors")]
        public ResourceCursors Cursors { get; set; }
    }

    public class ResourceRsp
    {
        [JsonProperty("items")]
        public List<ResourceDto> Items { get; set; }

        [JsonProperty("paging")]
        public ResourcePaging Paging { get; set; }

        [JsonProperty("_links")]
        public List<ResourceLink> Links { get; set; }
    }
}
