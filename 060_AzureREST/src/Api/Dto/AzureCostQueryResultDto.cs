/*
 * Holds a cost query response: a properties object with column descriptions and rows of untyped
 * object cells. Nothing in these types ties a cell to a column except its position in the row.
 */
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using Newtonsoft.Json;

namespace AzureREST.Api.Dto
{
    public class AzureCostQueryResultDto
    {
        [JsonProperty("properties")]
        public AzureCostQueryPropertiesDto Properties {
            get;
            set;
        }
    }

    public class AzureCostQueryPropertiesDto
    {
        [JsonProperty("columns")]
        public List<AzureCostColumn> Columns {
            get;
            set;
        }

        [JsonProperty("rows")]
        public List<List<object>> Rows {
            get;
            set;
        }
    }
}
