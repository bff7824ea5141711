/*
 * Describes an export's identity mapping: an enabled flag, a user, a primary group and secondary
 * groups. Because Group is empty, group entries keep no field values.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PowerScaleOneFS.Dto
{
    public class Map
    {
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        [JsonProperty("primary_group")]
        public Group PrimaryGroup { get; set; }

        [JsonProperty("secondary_groups")]
        public List<Group> SecondaryGroups { get; set; }

        [JsonProperty("user")]
        public User User { get; set; }
    }
}
