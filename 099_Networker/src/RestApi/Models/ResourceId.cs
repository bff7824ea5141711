/*
 * Resource identifier whose SuffixId keeps only the last five dot-separated parts of Id.
 */
using System;
namespace Networker.RestApi.Models
{
  public class ResourceId
  {
    [Newtonsoft.Json.JsonProperty("id")]
    public string Id { get; set; }

    [Newtonsoft.Json.JsonProperty("sequence")]
    public int sequence { get; set; }

    public string SuffixId()
    {

      var paths = Id.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
      string suffix_id = "";

      // Empty parts are dropped before counting, and five or fewer parts give an empty result;
      // "a.b.c.d.e.f" gives "b.c.d.e.f". Id must be non-null.
      if (paths.Length > 5)
      {

        for (var i = paths.Length - 5; i < paths.Length; i++)
        {

          if (suffix_id.Length > 0)
            suffix_id += ".";
          suffix_id += paths[i];
        }


      }
      return suffix_id;
    }
  }
}
