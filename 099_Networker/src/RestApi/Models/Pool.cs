/*
 * Deserialized pool record; SuffixId delegates to the resource id and yields an empty string when
 * the pool has no ResourceId.
 */
namespace Networker.RestApi.Models
{
  public class Pool
  {

    [Newtonsoft.Json.JsonProperty("name")]
    public string Name { get; set; }

    [Newtonsoft.Json.JsonProperty("mediaTypeRequired")]
    public string MediaTypeRequired { get; set; }

    [Newtonsoft.Json.JsonProperty("resourceId")]
    public ResourceId ResourceId { get ; set ;}

    internal string SuffixId()
    {
      return (ResourceId?.SuffixId() ?? "");
    }

  }
}
