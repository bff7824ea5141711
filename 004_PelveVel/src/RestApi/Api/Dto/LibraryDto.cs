/*
 * A library record read from JSON exposes only entityInfo, which LibaryEntityInfo maps to a
 * nullable id and a name.
 */
using Newtonsoft.Json;

namespace PelveVel.RestApi.Api.Dto {
    public class LibaryEntityInfo {
        [JsonProperty( "id" )]
        public long? Id {
            get;
            set;
        }
        [JsonProperty( "name" )]
        public string Name {
            get;
            set;
        }
    }

    public class LibraryDto {
        [JsonProperty( "entityInfo" )]
        public LibaryEntityInfo EntityInfo {
            get;
            set;
        }
    }
}
