/*
 * Maps an organization's id and name, with Newtonsoft attributes fixing their JSON names.
 */
namespace PhoenixREST.Api.Dto
{
    public class OrganizationDto
    {
        /// <summary>
        /// Id is a string here, while other types hold organizationID as a long.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("organizationName")]
        public string OrganizationName { get; set; }
    }
}
