/*
 * One page of the device list: the total size, the next-page token and the devices themselves,
 * mapped by Json.NET.
 */
using System.Collections.Generic;
using ElbeTo.Api.Dto;
using Newtonsoft.Json;

namespace ElbeTo.Api.ResponseModels
{
    public class AllDevicesRsp
    {
        [JsonProperty("totalSize")]
        public int TotalSize { get; set; }

        [JsonProperty("nextPageToken")]
        public string NextPageToken { get; set; }

        [JsonProperty("devices")]
        public List<DeviceDto> Devices { get; set; }
    }
}
