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

        public static T FromJSON<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
