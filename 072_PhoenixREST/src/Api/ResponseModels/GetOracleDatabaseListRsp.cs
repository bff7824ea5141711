/*
 * Reads one page of OracleDatabaseDto items. The JSON key is "databases" while the property is
 * named OracleDatabases, and the list starts empty, so an absent key yields zero databases rather
 * than null.
 */
using Newtonsoft.Json;
using PhoenixREST.Api.Dto;
using System.Collections.Generic;
namespace PhoenixREST.Api.ResponseModels
{
    public class GetOracleDatabaseListRsp
    {
        [Newtonsoft.Json.JsonPropertyAttribute("databases")]

        public List<OracleDatabaseDto> OracleDatabases { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("nextPageToken")]

        public string NextPageToken { get; set; }

        public GetOracleDatabaseListRsp()
        {
            OracleDatabases = new List<OracleDatabaseDto>();
        }
    }
}
