/*
 * Models one SMB share from the share configuration list: path, name, access options, create
 * masks, file filtering and continuous availability settings, read from snake_case keys. Each
 * Permissions entry nests a Trustee, and RunAsRoot lists Trustee objects directly, so both use the
 * same identity shape. Missing booleans and integers default to false and 0, and missing lists
 * stay null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PowerScaleOneFS.Dto
{
    public class Share
    {

        [JsonProperty("access_based_enumeration")]
        public bool AccessBasedEnumeration { get; set; }

        [JsonProperty("access_based_enumeration_root_only")]
        public bool AccessBasedEnumerationRootOnly { get; set; }

        [JsonProperty("allow_delete_readonly")]
        public bool AllowDeleteReadonly { get; set; }

        [JsonProperty("allow_execute_always")]
        public bool AllowExecuteAlways { get; set; }

        [JsonProperty("allow_variable_expansion")]
        public bool AllowVariableExpansion { get; set; }

        [JsonProperty("auto_create_directory")]
        public bool AutoCreateDirectory { get; set; }

        [JsonProperty("browsable")]
        public bool Browsable { get; set; }

        /// <summary>
        /// CaTimeout is an int while CaWriteIntegrity is a string, so the two continuous
        /// availability settings are read differently.
        /// </summary>
        [JsonProperty("ca_timeout")]
        public int CaTimeout { get; set; }

        [JsonProperty("ca_write_integrity")]
        public string CaWriteIntegrity { get; set; }

        [JsonProperty("change_notify")]
        public string ChangeNotify { get; set; }

        [JsonProperty("continuously_available")]
        public bool ContinuouslyAvailable { get; set; }

        [JsonProperty("create_permissions")]
        public string CreatePermissions { get; set; }

        [JsonProperty("csc_policy")]
        public string CscPolicy { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// The create masks and modes are stored exactly as the JSON integer, with no base
        /// conversion applied.
        /// </summary>
        [JsonProperty("directory_create_mask")]
        public int DirectoryCreateMask { get; set; }

        [JsonProperty("directory_create_mode")]
        public int DirectoryCreateMode { get; set; }

        [JsonProperty("file_create_mask")]
        public int FileCreateMask { get; set; }

        [JsonProperty("file_create_mode")]
        public int FileCreateMode { get; set; }

        /// <summary>
        /// FileFilterExtensions is a List&lt;object&gt;, so Newtonsoft.Json stores primitive
        /// elements as CLR values and object elements as JObject.
        /// </summary>
        [JsonProperty("file_filter_extensions")]
        public List<object> FileFilterExtensions { get; set; }

        [JsonProperty("file_filter_type")]
        public string FileFilterType { get; set; }

        [JsonProperty("file_filtering_enabled")]
        public bool FileFilteringEnabled { get; set; }

        [JsonProperty("hide_dot_files")]
        public bool HideDotFiles { get; set; }

        /// <summary>
        /// HostAcl is also a List&lt;object&gt;, so its entries stay untyped.
        /// </summary>
        [JsonProperty("host_acl")]
        public List<object> HostAcl { get; set; }

        /// <summary>
        /// Id is a string here, while Export.Id is an int.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("impersonate_guest")]
        public string ImpersonateGuest { get; set; }

        [JsonProperty("impersonate_user")]
        public string ImpersonateUser { get; set; }

        [JsonProperty("inheritable_path_acl")]
        public bool InheritablePathAcl { get; set; }

        [JsonProperty("mangle_byte_start")]
        public int MangleByteStart { get; set; }

        /// <summary>
        /// The mangle map entries are kept as plain strings and are not parsed here.
        /// </summary>
        [JsonProperty("mangle_map")]
        public List<string> MangleMap { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("ntfs_acl_support")]
        public bool NtfsAclSupport { get; set; }

        [JsonProperty("oplocks")]
        public bool Oplocks { get; set; }

        /// <summary>
        /// A share has a single Path string, whereas Export carries a Paths list.
        /// </summary>
        [JsonProperty("path")]
        public string Path { get; set; }

        /// <summary>
        /// Each permission entry pairs a permission and its type with a Trustee. The list is null
        /// if its key is absent.
        /// </summary>
        [JsonProperty("permissions")]
        public List<Permission> Permissions { get; set; }

        [JsonProperty("run_as_root")]
        public List<Trustee> RunAsRoot { get; set; }

        [JsonProperty("smb3_encryption_enabled")]
        public bool Smb3EncryptionEnabled { get; set; }

        [JsonProperty("sparse_file")]
        public bool SparseFile { get; set; }

        [JsonProperty("strict_ca_lockout")]
        public bool StrictCaLockout { get; set; }

        [JsonProperty("strict_flush")]
        public bool StrictFlush { get; set; }

        [JsonProperty("strict_locking")]
        public bool StrictLocking { get; set; }

        /// <summary>
        /// The zone is given by a numeric id here, while Export names its zone with a string.
        /// </summary>
        [JsonProperty("zid")]
        public int Zid { get; set; }
    }

}
