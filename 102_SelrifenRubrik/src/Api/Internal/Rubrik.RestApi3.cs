using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// The Object Store Location definition.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ObjectStoreLocationDefinition
    {
        /// <summary>
        /// The object store service provider.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("objectStoreType", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ObjectStoreType { get; set; }
    
        /// <summary>
        /// The name of the object store location.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        /// <summary>
        /// The access key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("accessKey", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string AccessKey { get; set; }
    
        /// <summary>
        /// The bucket name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bucket", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Bucket { get; set; }
    
        /// <summary>
        /// **Deprecated, instead use the &lsquo;callerDefaultProxyConfig&rsquo; field**   The content of CA certificate PEM file.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("pemFileContent", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PemFileContent { get; set; }
    
        /// <summary>
        /// The encryption key URL/ARN.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("kmsMasterKeyId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string KmsMasterKeyId { get; set; }
    
        /// <summary>
        /// The bucket&rsquo;s region.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("defaultRegion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DefaultRegion { get; set; }
    
        /// <summary>
        /// The S3 endpoint.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("endpoint", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Endpoint { get; set; }
    
        /// <summary>
        /// The number of buckets to be used with this location.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numBuckets", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? NumBuckets { get; set; }
    
        /// <summary>
        /// Should this location be used for compute operations.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isComputeEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsComputeEnabled { get; set; }
    
        /// <summary>
        /// Should this location be used for consolidation operations.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isConsolidationEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsConsolidationEnabled { get; set; }
    
        [Newtonsoft.Json.JsonProperty("defaultComputeNetworkConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DefaultComputeNetworkConfig DefaultComputeNetworkConfig { get; set; }

        /// <summary>
        /// **Deprecated, instead use the &lsquo;storageClassConfig&rsquo; field**   The storage class for storing snapshots.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("storageClass", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StorageClass { get; set; }
    
        [Newtonsoft.Json.JsonProperty("azureComputeSummary", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AzureComputeSummary AzureComputeSummary { get; set; }
    
        [Newtonsoft.Json.JsonProperty("archivalProxyConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LocationProxyConfig ArchivalProxyConfig { get; set; }
    
        [Newtonsoft.Json.JsonProperty("computeProxyConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LocationProxyConfig ComputeProxyConfig { get; set; }
    
        /// <summary>
        /// The secret key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("secretKey", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SecretKey { get; set; }
    
        /// <summary>
        /// Client-side encryption password.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("encryptionPassword", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EncryptionPassword { get; set; }
    
        [Newtonsoft.Json.JsonProperty("glacierConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public GlacierConfig GlacierConfig { get; set; }
    
        [Newtonsoft.Json.JsonProperty("azureComputeSecret", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AzureComputeSecret AzureComputeSecret { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ObjectStoreLocationDefinition FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ObjectStoreLocationDefinition>(data);
        }
    }

    /// <summary>
    /// Detailed object store location information.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ObjectStoreLocationDetail
    {
        [Newtonsoft.Json.JsonProperty("definition", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required]
        public ObjectStoreLocationSummary Definition { get; set; } = new ObjectStoreLocationSummary();
    
        /// <summary>
        /// The ID of the object store location.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("glacierStatus", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public GlacierSummary GlacierStatus { get; set; }
    
        [Newtonsoft.Json.JsonProperty("archivalProxySummary", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LocationProxySummary ArchivalProxySummary { get; set; }
    
        [Newtonsoft.Json.JsonProperty("computeProxySummary", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LocationProxySummary ComputeProxySummary { get; set; }
    
        [Newtonsoft.Json.JsonProperty("readerLocationSummary", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ReaderLocationSummary ReaderLocationSummary { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ObjectStoreLocationDetail FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ObjectStoreLocationDetail>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ObjectStoreLocationDetailListResponse
    {
        /// <summary>
        /// Indicates whether or not more data is available to fetch.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
    
        /// <summary>
        /// The list of object store locations.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ObjectStoreLocationDetail> Data { get; set; }
    
        /// <summary>
        /// The total number of ObjectStoreLocation objects.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ObjectStoreLocationDetailListResponse FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ObjectStoreLocationDetailListResponse>(data);
        }
    }

    /// <summary>
    /// Information about the object store location.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ObjectStoreLocationSummary
    {
        /// <summary>
        /// The object store service provider.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("objectStoreType", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ObjectStoreType { get; set; }
    
        /// <summary>
        /// The name of the object store location.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        /// <summary>
        /// The access key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("accessKey", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string AccessKey { get; set; }
    
        /// <summary>
        /// The bucket name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bucket", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Bucket { get; set; }

        /// <summary>
        /// **Deprecated, instead use the &lsquo;callerDefaultProxyConfig&rsquo; field**   The content of CA certificate PEM file.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("pemFileContent", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PemFileContent { get; set; }
    
        /// <summary>
        /// The encryption key URL/ARN.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("kmsMasterKeyId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string KmsMasterKeyId { get; set; }
    
        /// <summary>
        /// The bucket&rsquo;s region.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("defaultRegion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DefaultRegion { get; set; }
    
        /// <summary>
        /// The S3 endpoint.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("endpoint", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Endpoint { get; set; }
    
        /// <summary>
        /// The number of buckets to be used with this location.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numBuckets", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? NumBuckets { get; set; }
    
        /// <summary>
        /// Should this location be used for compute operations.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isComputeEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsComputeEnabled { get; set; }
    
        /// <summary>
        /// Should this location be used for consolidation operations.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isConsolidationEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsConsolidationEnabled { get; set; }
    
        [Newtonsoft.Json.JsonProperty("defaultComputeNetworkConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DefaultComputeNetworkConfig DefaultComputeNetworkConfig { get; set; }

        /// <summary>
        /// **Deprecated, instead use the &lsquo;storageClassConfig&rsquo; field**   The storage class for storing snapshots.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("storageClass", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StorageClass { get; set; }
    
        [Newtonsoft.Json.JsonProperty("azureComputeSummary", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AzureComputeSummary AzureComputeSummary { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ObjectStoreLocationSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ObjectStoreLocationSummary>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ObjectStoreReaderConnectDefinition
    {
        [Newtonsoft.Json.JsonProperty("archivalProxyConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LocationProxyConfig ArchivalProxyConfig { get; set; }
    
        [Newtonsoft.Json.JsonProperty("computeProxyConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LocationProxyConfig ComputeProxyConfig { get; set; }
    
        /// <summary>
        /// The object store service provider.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("objectStoreType", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ObjectStoreType { get; set; }
    
        /// <summary>
        /// The name of the object store location.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        /// <summary>
        /// The access key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("accessKey", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string AccessKey { get; set; }
    
        /// <summary>
        /// The secret key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("secretKey", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SecretKey { get; set; }
    
        /// <summary>
        /// The bucket name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bucket", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Bucket { get; set; }

        /// <summary>
        /// **Deprecated, instead use the &lsquo;callerDefaultProxyConfig&rsquo; field**   The content of CA certificate PEM file.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("pemFileContent", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PemFileContent { get; set; }
    
        /// <summary>
        /// The encryption key URL/ARN.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("kmsMasterKeyId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string KmsMasterKeyId { get; set; }
    
        /// <summary>
        /// **Deprecated, instead use the &lsquo;bucketRegion&rsquo; field**   The bucket&rsquo;s region.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("defaultRegion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DefaultRegion { get; set; }
    
        /// <summary>
        /// The bucket&rsquo;s region.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bucketRegion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BucketRegion { get; set; }
    
        /// <summary>
        /// The S3 endpoint.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("endpoint", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Endpoint { get; set; }
    
        /// <summary>
        /// Should this location be enabled for compute operations with the reader Rubrik cluster.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isComputeEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsComputeEnabled { get; set; }
    
        /// <summary>
        /// The encryption password.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("encryptionPassword", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EncryptionPassword { get; set; }
    
        /// <summary>
        /// The compute network to use for the default compute operation on the object store location.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("defaultComputeNetworkConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DefaultComputeNetworkConfig DefaultComputeNetworkConfig { get; set; }
    
        [Newtonsoft.Json.JsonProperty("glacierReaderConnectConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public GlacierReaderConnectConfig GlacierReaderConnectConfig { get; set; }
    
        [Newtonsoft.Json.JsonProperty("azureComputeSummary", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AzureComputeSummary AzureComputeSummary { get; set; }

        [Newtonsoft.Json.JsonProperty("azureComputeSecret", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AzureComputeSecret AzureComputeSecret { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ObjectStoreReaderConnectDefinition FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ObjectStoreReaderConnectDefinition>(data);
        }
    }

    /// <summary>
    /// The Object Store Location re-connect definition.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ObjectStoreReconnectDefinition
    {
        [Newtonsoft.Json.JsonProperty("archivalProxyConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LocationProxyConfig ArchivalProxyConfig { get; set; }
    
        [Newtonsoft.Json.JsonProperty("computeProxyConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LocationProxyConfig ComputeProxyConfig { get; set; }
    
        /// <summary>
        /// The object store service provider.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("objectStoreType", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ObjectStoreType { get; set; }
    
        /// <summary>
        /// The name of the object store location.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        /// <summary>
        /// The access key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("accessKey", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string AccessKey { get; set; }
    
        /// <summary>
        /// The secret key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("secretKey", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SecretKey { get; set; }
    
        /// <summary>
        /// The bucket name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bucket", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Bucket { get; set; }

        /// <summary>
        /// **Deprecated, instead use the &lsquo;callerDefaultProxyConfig&rsquo; field**   The content of CA certificate PEM file.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("pemFileContent", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PemFileContent { get; set; }
    
        /// <summary>
        /// The encryption key URL/ARN.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("kmsMasterKeyId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string KmsMasterKeyId { get; set; }
    
        /// <summary>
        /// **Deprecated, instead use the &lsquo;bucketRegion&rsquo; field**   The bucket&rsquo;s region.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("defaultRegion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DefaultRegion { get; set; }
    
        /// <summary>
        /// The bucket&rsquo;s region.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bucketRegion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BucketRegion { get; set; }
    
        /// <summary>
        /// The S3 endpoint.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("endpoint", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Endpoint { get; set; }
    
        /// <summary>
        /// Should this location be used for compute operations.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isComputeEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsComputeEnabled { get; set; }
    
        /// <summary>
        /// The encryption password.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("encryptionPassword", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EncryptionPassword { get; set; }
    
        /// <summary>
        /// The compute network to use for the default compute operation on the object store location.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("defaultComputeNetworkConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DefaultComputeNetworkConfig DefaultComputeNetworkConfig { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ObjectStoreReconnectDefinition FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ObjectStoreReconnectDefinition>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ObjectStoreUpdateDefinition
    {
        /// <summary>
        /// The name of the object store location.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    
        /// <summary>
        /// The access key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("accessKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AccessKey { get; set; }
    
        /// <summary>
        /// The secret key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("secretKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SecretKey { get; set; }
    
        /// <summary>
        /// The S3 endpoint.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("endpoint", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Endpoint { get; set; }
    
        /// <summary>
        /// The number of buckets to be used with this location.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numBuckets", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? NumBuckets { get; set; }
    
        /// <summary>
        /// Should this location be used for compute operations.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isComputeEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsComputeEnabled { get; set; }
    
        /// <summary>
        /// Should this location be used for consolidation operations.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isConsolidationEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsConsolidationEnabled { get; set; }
    
        [Newtonsoft.Json.JsonProperty("defaultComputeNetworkConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DefaultComputeNetworkConfig DefaultComputeNetworkConfig { get; set; }

        /// <summary>
        /// **Deprecated, instead use the &lsquo;storageClassConfig&rsquo; field**   The storage class for storing snapshots.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("storageClass", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StorageClass { get; set; }
    
        [Newtonsoft.Json.JsonProperty("glacierConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public GlacierConfig GlacierConfig { get; set; }
    
        [Newtonsoft.Json.JsonProperty("azureComputeSummary", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AzureComputeSummary AzureComputeSummary { get; set; }
    
        [Newtonsoft.Json.JsonProperty("azureComputeSecret", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AzureComputeSecret AzureComputeSecret { get; set; }
    
        [Newtonsoft.Json.JsonProperty("archivalProxyConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LocationProxyConfigPatch ArchivalProxyConfig { get; set; }
    
        [Newtonsoft.Json.JsonProperty("computeProxyConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LocationProxyConfigPatch ComputeProxyConfig { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ObjectStoreUpdateDefinition FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ObjectStoreUpdateDefinition>(data);
        }
    }

    /// <summary>
    /// Offline stat summary response
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OfflineStatSummary
    {
        /// <summary>
        /// Stat name
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        /// <summary>
        /// A vendor-specific property with customized information of the stat (such as a unit for a value).
        /// </summary>
        [Newtonsoft.Json.JsonProperty("key", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Key { get; set; }
    
        /// <summary>
        /// Value of the stat.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("value", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Value { get; set; }
    
        /// <summary>
        /// Frequency of updates on stat information, in minutes.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("frequencyInMin", Required = Newtonsoft.Json.Required.DisallowNull)]
        public int FrequencyInMin { get; set; }
    
        /// <summary>
        /// Last update time of the stat.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("lastUpdateTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? LastUpdateTime { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static OfflineStatSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<OfflineStatSummary>(data);
        }
    }

    /// <summary>
    /// Oracle Backup Job Configuration.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OracleBackupJobConfig
    {
        /// <summary>
        /// SLA ID for Oracle database. Default value is DONT_PROTECT.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("slaId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SlaId { get; set; }
    
        /// <summary>
        /// Force full backup if set to true.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("forceFullSnapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ForceFullSnapshot { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static OracleBackupJobConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<OracleBackupJobConfig>(data);
        }
    }
}
