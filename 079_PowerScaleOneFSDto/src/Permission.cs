/*
 * Holds one SMB share permission entry: the JSON key "permission" maps to Perm, alongside its type
 * and a nested Trustee.
 */
using Newtonsoft.Json;

namespace PowerScaleOneFS.Dto
{
    public class Permission
    {

        [JsonProperty("permission")]
        public string Perm { get; set; }

        [JsonProperty("permission_type")]
        public string PermissionType { get; set; }

        [JsonProperty("trustee")]
        public Trustee Trustee { get; set; }
    }
}
