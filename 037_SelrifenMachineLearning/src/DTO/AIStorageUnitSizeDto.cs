/*
 * Binds one storage-unit size reading: path, the lastpulleddate timestamp as SizeDate, and the
 * used amount as Size.
 */
using System;
using Newtonsoft.Json;

namespace Selrifen.MachineLearning.DTO
{
    public class AIStorageUnitSizeDto
    {
        [JsonProperty("path")]
        public string Path { get; set; }

        [JsonProperty("lastpulleddate")]
        public DateTime SizeDate { get; set; }

        [JsonProperty("used")]
        public float Size { get; set; }

    }
}
