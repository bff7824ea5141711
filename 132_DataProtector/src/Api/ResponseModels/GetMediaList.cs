/*
 * Types that Newtonsoft.Json fills from a media list response: the "data" array becomes Media
 * entries carrying a medium's id, label, location, condition, protection, space, pool and type.
 * IsFromPool links a medium to a Pool by name.
 */
using DataProtector.RestPlugin.Models.ApiResponse;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DataProtector.Api.ResponseModels
{
    public class GetMediaList
    {
        [JsonProperty(PropertyName = "data")]
        public List<Media> Data { get; set; }
    }

    public class Media
    {
        [JsonProperty(PropertyName = "cellManagerName")]
        public string CellManagerName { get; set; }

        [JsonProperty(PropertyName = "mediumId")]
        public string MediumId { get; set; }

        [JsonProperty(PropertyName = "mediumLabel")]
        public string MediumLabel { get; set; }

        [JsonProperty(PropertyName = "mediaLocation")]
        public string MediaLocation { get; set; }

        [JsonProperty(PropertyName = "mediaCondition")]
        public string MediaCondition { get; set; }

        [JsonProperty(PropertyName = "mediaProtection")]
        public string MediaProtection { get; set; }

        /// <summary>
        /// Nullable, so a null or missing value stays null instead of becoming 0.
        /// </summary>
        [JsonProperty(PropertyName = "usedSpace")]
        public double? UsedSpace { get; set; }

        [JsonProperty(PropertyName = "totalSpace")]
        public double? TotalSpace { get; set; }

        [JsonProperty(PropertyName = "lastAccessTime")]
        public string LastAccessTime { get; set; }

        [JsonProperty(PropertyName = "mediaPool")]
        public string MediaPool { get; set; }

        [JsonProperty(PropertyName = "mediaType")]
        public string MediaType { get; set; }

        /// <summary>
        /// False for a null pool or a null PoolName; otherwise the culture-sensitive CompareTo must
        /// give 0, with a null MediaPool treated as empty, so a pool with a non-empty name never
        /// matches a medium that has no pool.
        /// </summary>
        internal bool IsFromPool(Pool pool)
        {
            if (pool == null)
            {
                return false;
            }

            return pool.PoolName?.CompareTo(this.MediaPool ?? "") == 0;
        }
    }

}
