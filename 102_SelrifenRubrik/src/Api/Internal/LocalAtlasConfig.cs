namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class LocalAtlasConfig
    {
        [Newtonsoft.Json.JsonProperty("uuid_to_header_cache_size", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Uuid_to_header_cache_size { get; set; }

        [Newtonsoft.Json.JsonProperty("uuid_to_parent_cache_size", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Uuid_to_parent_cache_size { get; set; }

        [Newtonsoft.Json.JsonProperty("path_util_header_cache_size", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Path_util_header_cache_size { get; set; }

        [Newtonsoft.Json.JsonProperty("two_level_kvstore_in_mem_index_block_cache_size_hi", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Two_level_kvstore_in_mem_index_block_cache_size_hi { get; set; }

        [Newtonsoft.Json.JsonProperty("open_files_memory_consumption_soft_limit", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Open_files_memory_consumption_soft_limit { get; set; }

        [Newtonsoft.Json.JsonProperty("open_files_target_memory_consumption", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Open_files_target_memory_consumption { get; set; }

        [Newtonsoft.Json.JsonProperty("open_files_memory_consumption_hard_limit", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Open_files_memory_consumption_hard_limit { get; set; }

        [Newtonsoft.Json.JsonProperty("append_only_file_max_unflushed_bytes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Append_only_file_max_unflushed_bytes { get; set; }

        [Newtonsoft.Json.JsonProperty("inplace_max_buffered_bytes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Inplace_max_buffered_bytes { get; set; }

        [Newtonsoft.Json.JsonProperty("inplace_buffered_bytes_low_wm", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Inplace_buffered_bytes_low_wm { get; set; }

        [Newtonsoft.Json.JsonProperty("num_concurrent_mjf_conversions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Num_concurrent_mjf_conversions { get; set; }

        [Newtonsoft.Json.JsonProperty("global_chunk_cache_size", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Global_chunk_cache_size { get; set; }

        [Newtonsoft.Json.JsonProperty("fileserver_max_inflight_write_bytes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Fileserver_max_inflight_write_bytes { get; set; }


        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static LocalAtlasConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LocalAtlasConfig>(data);
        }
    
    }
}
