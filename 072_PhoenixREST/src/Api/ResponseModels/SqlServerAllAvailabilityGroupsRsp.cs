/*
 * Reads one page of SqlServerAvailabilityGroupDto items. The attribute binds the key exactly as it
 * is spelled, "availablityGroups", and the list starts empty, so an unmatched key leaves zero
 * groups rather than null.
 */
using Newtonsoft.Json;
using PhoenixREST.Api.Dto;
using System.Collections.Generic;
namespace PhoenixREST.Api.ResponseModels
{
    public class SqlServerAllAvailabilityGroupsRsp
    {
        [JsonProperty("availablityGroups")]

        public List<SqlServerAvailabilityGroupDto> AvailabilityGroups { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("nextPageToken")]

        public string NextPageToken { get; set; }

        public SqlServerAllAvailabilityGroupsRsp()
        {
            AvailabilityGroups = new List<SqlServerAvailabilityGroupDto>();
        }
    }
}
