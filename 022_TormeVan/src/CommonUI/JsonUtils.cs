using Newtonsoft.Json;

namespace TormeVan.CommonUI
{
    /// <summary>
    /// JSON for the pages' scripts and the values kept in hidden fields.
    /// </summary>
    public static class JsonUtils
    {
        public static string ToJSON(object value, bool ignoreNulls = false)
        {
            var settings = new JsonSerializerSettings
            {
                NullValueHandling = ignoreNulls ? NullValueHandling.Ignore : NullValueHandling.Include
            };
            return JsonConvert.SerializeObject(value, settings);
        }

        /// <summary>
        /// Read with the page scripts' serializer, which gives whole numbers as int (a list criterion's ids, which its
        /// callers read as int) where Json.NET gives long.
        /// </summary>
        public static T FromJSON<T>(string json)
        {
            return new System.Web.Script.Serialization.JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Deserialize<T>(json);
        }
    }
}
