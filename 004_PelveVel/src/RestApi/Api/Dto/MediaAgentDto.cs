/*
 * Holds one media agent read from JSON; StoragePoolDto reaches it through CopyInfo for the agent
 * name. MediaAgentId is a plain long, so a missing key gives 0. LibraryName has no JsonProperty,
 * so Newtonsoft binds it only from a key of that name, matched case-insensitively.
 */
using Newtonsoft.Json;

namespace PelveVel.RestApi.Api.Dto {
    public class MediaAgentDto {
        [JsonProperty( "MediaAgentId" )]
        public long MediaAgentId {
            get;
            set;
        }
        [JsonProperty( "osVersion" )]
        public string OsVersion {
            get;
            set;
        }

        [JsonProperty( "description" )]
        public string Description {
            get;
            set;
        }

        [JsonProperty( "libraryType" )]
        public int? LibraryType {
            get;
            set;
        }

        [JsonProperty( "mediaAgentName" )]
        public string MediaAgentName {
            get;
            set;
        }

        [JsonProperty( "platform" )]
        public string Platform {
            get;
            set;
        }

        [JsonProperty( "status" )]
        public string Status {
            get;
            set;
        }

        //this is not from cloud key /api/MediaAgent
        public string LibraryName {
            get;
            set;
        }
    }
}
