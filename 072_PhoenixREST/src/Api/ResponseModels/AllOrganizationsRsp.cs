/*
 * Reads one page of organizations, mapping the "orgs" key to Organizations and "nextPageToken" to
 * NextPageToken; Organizations starts as an empty list, so a missing key yields no items rather
 * than null.
 */
using Newtonsoft.Json;
using PhoenixREST.Api.Dto;
using System.Collections.Generic;
namespace PhoenixREST.Api.ResponseModels
{
    public class AllOrganizationsRsp
    {
        [JsonProperty("orgs")]
        public List<OrganizationDto> Organizations { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("nextPageToken")]
        public string NextPageToken { get; set; }

        public AllOrganizationsRsp()
        {
            Organizations = new List<OrganizationDto>();
        }
    }
}
