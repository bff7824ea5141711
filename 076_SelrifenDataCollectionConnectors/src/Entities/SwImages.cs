/*
 * Package names as a list, null rather than empty when absent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class SwImages
{
    [JsonProperty("package")]
    public List<string> Package { get; set; }
}
