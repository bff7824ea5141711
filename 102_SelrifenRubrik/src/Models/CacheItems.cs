/*
 * Keeps cached payloads as JSON strings and turns them back into objects only when asked.
 * JobCacheItem and HostCacheItem return null for a null or empty JsonData without calling
 * Json.NET; otherwise they deserialize into DataCacheItem or ClientHostData. DataCacheItem marks
 * each property with JsonProperty so that Json.NET fills its internal setters during that
 * deserialization.
 */
using System;
using Newtonsoft.Json;
using Selrifen.Rubrik.Persistence;
using EventRubrik = Selrifen.Rubrik.Mappers.Model;

namespace Selrifen.Rubrik.Models
{
    internal class DataCacheItem
    {
        [JsonProperty] public EventRubrik.FilesetEvent FileSetEvent { get; internal set; }
        [JsonProperty] public EventRubrik.ManagedVolumeEvent ManagedVolumeEvent { get; internal set; }
        [JsonProperty] public EventRubrik.MsSqlDbEvent MsSqlDbEvent { get; internal set; }
        [JsonProperty] public EventRubrik.VolumeGroupEvent VolumeGroupEvent { get; internal set; }
        [JsonProperty] public EventRubrik.VmEvent VmEvent { get; internal set; }
        [JsonProperty] public DateTime StartTime { get; internal set; }
        [JsonProperty] public DateTime EndTime { get; internal set; }
    }

    internal class HostCacheItem
    {
        public string Id { get; set; }
        public string JsonData { get; set; }

        internal EventRubrik.ClientHostData GetDataCacheItem()
        {
            if (JsonData == null || JsonData.Length == 0)
            {
                return null;
            }

            return JsonConvert.DeserializeObject<EventRubrik.ClientHostData>(JsonData);
        }

        /// <summary>
        /// Uses culture-sensitive String.CompareTo. A null argument compares as unequal, and a null
        /// Id throws NullReferenceException.
        /// </summary>
        internal bool IsEqualToHostId(string id)
        {
            return this.Id.CompareTo(id) == 0;
        }
    }

    public class JobCacheItem
    {
        public string Id { get; set; }
        public JobState JobState { get; set; }
        public string JsonData { get; set; }

        internal DataCacheItem GetDataCacheItem()
        {
            if (JsonData == null || JsonData.Length == 0)
            {
                return null;
            }

            return JsonConvert.DeserializeObject<DataCacheItem>(JsonData);            
        }
    }
}
