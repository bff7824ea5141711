/*
 * Deserialized pools response; IsNotEmpty is true only when the pools list is present and has at
 * least one entry, whatever Count says.
 */
using System.Collections.Generic;

namespace Networker.RestApi.Models
{
  internal class GetPools
  {

    [Newtonsoft.Json.JsonProperty("count")]
    public long Count { get; set; }


    [Newtonsoft.Json.JsonProperty("pools")]
    public List<Pool> Pools { get; set; }

    public bool IsNotEmpty ()
    {
      return Pools?.Count > 0;
    }
   
  }
}
