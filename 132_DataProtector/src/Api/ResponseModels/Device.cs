/*
 * Shapes that Newtonsoft.Json fills from a device list: the wrapper maps the JSON array "items" to
 * Data, each entry giving a device's name, type and writer names.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DataProtector.Api.ResponseModels
{
    class GetIdbLibDev
    {
        [JsonProperty(PropertyName = "items")]
        public List<Device> Data { get; set; }
    }

    class Device
    {
        [JsonProperty(PropertyName = "deviceName")]
        public string DeviceName { get; set; }

        [JsonProperty(PropertyName = "deviceType")]
        public string DeviceType { get; set; }

        [JsonProperty(PropertyName = "deviceWriters")]
        public List<string> DeviceWriters { get; set; }
    }
}
