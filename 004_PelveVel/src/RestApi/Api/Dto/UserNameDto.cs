/*
 * Identifies the user on a job summary by name and nullable id, read from JSON.
 */
using Newtonsoft.Json;

namespace PelveVel.RestApi.Api.Dto {
    public class UserNameDto {
        [JsonProperty( "userName" )]
        public string UserName {
            get;
            set;
        }

        [JsonProperty( "userId" )]
        public long? UserId {
            get;
            set;
        }
    }
}
