/*
 * Status text and error message of a single backup, read from "status" and "errorMessage".
 */
using Newtonsoft.Json;

namespace Datto.Api.Dto
{
    public class DattoBackupStatus
    {
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("errorMessage")]
        public string ErrorMessage { get; set; }
    }
}
