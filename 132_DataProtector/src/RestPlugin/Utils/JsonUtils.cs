using Newtonsoft.Json;

namespace DataProtector.RestPlugin.Utils
{
    /// <summary>
    /// JSON text of the objects kept in captures (the session cache items).
    /// </summary>
    internal class JsonUtils
    {
        public string ToJson(object value) => JsonConvert.SerializeObject(value);

        public T ParseJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }
}
