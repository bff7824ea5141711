/*
 * Models one NFS export from the share configuration list: client lists, identity mapping rules
 * and transfer size settings, read from snake_case keys. Three Map objects (failure, non-root and
 * root) hold the user and group mapping details. List properties stay null when their key is
 * absent. Value-typed fields fall back to 0 or false on a missing key, so a missing value cannot
 * be told apart from an explicit zero.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PowerScaleOneFS.Dto
{
    public class Export
    {

        [JsonProperty("all_dirs")]
        public bool AllDirs { get; set; }

        [JsonProperty("block_size")]
        public int BlockSize { get; set; }

        [JsonProperty("can_set_time")]
        public bool CanSetTime { get; set; }

        [JsonProperty("case_insensitive")]
        public bool CaseInsensitive { get; set; }

        [JsonProperty("case_preserving")]
        public bool CasePreserving { get; set; }

        [JsonProperty("chown_restricted")]
        public bool ChownRestricted { get; set; }

        /// <summary>
        /// Clients, ReadOnlyClients, ReadWriteClients, RootClients and UnresolvedClients are
        /// separate lists, and nothing here merges them or checks them against each other.
        /// </summary>
        [JsonProperty("clients")]
        public List<string> Clients { get; set; }

        [JsonProperty("commit_asynchronous")]
        public bool CommitAsynchronous { get; set; }

        [JsonProperty("conflicting_paths")]
        public List<string> ConflictingPaths { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("directory_transfer_size")]
        public int DirectoryTransferSize { get; set; }

        [JsonProperty("encoding")]
        public string Encoding { get; set; }

        /// <summary>
        /// Id is an integer here, while Share.Id is a string.
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("link_max")]
        public int LinkMax { get; set; }

        /// <summary>
        /// MapFailure, MapNonRoot and MapRoot all use the Map type, and each is null if its key is
        /// absent.
        /// </summary>
        [JsonProperty("map_failure")]
        public Map MapFailure { get; set; }

        [JsonProperty("map_full")]
        public bool MapFull { get; set; }

        [JsonProperty("map_lookup_uid")]
        public bool MapLookupUid { get; set; }

        [JsonProperty("map_non_root")]
        public Map MapNonRoot { get; set; }

        [JsonProperty("map_retry")]
        public bool MapRetry { get; set; }

        [JsonProperty("map_root")]
        public Map MapRoot { get; set; }

        /// <summary>
        /// MaxFileSize is declared long, so values above the int limit of 2,147,483,647 deserialize
        /// without overflow.
        /// </summary>
        [JsonProperty("max_file_size")]
        public long MaxFileSize { get; set; }

        [JsonProperty("name_max_size")]
        public int NameMaxSize { get; set; }

        [JsonProperty("no_truncate")]
        public bool NoTruncate { get; set; }

        [JsonProperty("paths")]
        public List<string> Paths { get; set; }

        [JsonProperty("read_only")]
        public bool ReadOnly { get; set; }

        [JsonProperty("read_only_clients")]
        public List<string> ReadOnlyClients { get; set; }

        /// <summary>
        /// The read and write transfer fields are int, so a JSON number outside the int range makes
        /// Newtonsoft.Json throw during deserialization.
        /// </summary>
        [JsonProperty("read_transfer_max_size")]
        public int ReadTransferMaxSize { get; set; }

        [JsonProperty("read_transfer_multiple")]
        public int ReadTransferMultiple { get; set; }

        [JsonProperty("read_transfer_size")]
        public int ReadTransferSize { get; set; }

        [JsonProperty("read_write_clients")]
        public List<string> ReadWriteClients { get; set; }

        [JsonProperty("readdirplus")]
        public bool Readdirplus { get; set; }

        [JsonProperty("readdirplus_prefetch")]
        public int ReaddirplusPrefetch { get; set; }

        [JsonProperty("return_32bit_file_ids")]
        public bool Return32bitFileIds { get; set; }

        [JsonProperty("root_clients")]
        public List<string> RootClients { get; set; }

        [JsonProperty("security_flavors")]
        public List<string> SecurityFlavors { get; set; }

        [JsonProperty("setattr_asynchronous")]
        public bool SetattrAsynchronous { get; set; }

        /// <summary>
        /// Snapshot is kept as a raw string, and its format is not parsed here.
        /// </summary>
        [JsonProperty("snapshot")]
        public string Snapshot { get; set; }

        [JsonProperty("symlinks")]
        public bool Symlinks { get; set; }

        /// <summary>
        /// TimeDelta is the only floating-point field, so fractional values from the JSON are kept.
        /// </summary>
        [JsonProperty("time_delta")]
        public double TimeDelta { get; set; }

        [JsonProperty("unresolved_clients")]
        public List<string> UnresolvedClients { get; set; }

        /// <summary>
        /// The write action and reply settings are plain strings, so any value the API sends is
        /// accepted without validation.
        /// </summary>
        [JsonProperty("write_datasync_action")]
        public string WriteDatasyncAction { get; set; }

        [JsonProperty("write_datasync_reply")]
        public string WriteDatasyncReply { get; set; }

        [JsonProperty("write_filesync_action")]
        public string WriteFilesyncAction { get; set; }

        [JsonProperty("write_filesync_reply")]
        public string WriteFilesyncReply { get; set; }

        [JsonProperty("write_transfer_max_size")]
        public int WriteTransferMaxSize { get; set; }

        [JsonProperty("write_transfer_multiple")]
        public int WriteTransferMultiple { get; set; }

        [JsonProperty("write_transfer_size")]
        public int WriteTransferSize { get; set; }

        [JsonProperty("write_unstable_action")]
        public string WriteUnstableAction { get; set; }

        [JsonProperty("write_unstable_reply")]
        public string WriteUnstableReply { get; set; }

        /// <summary>
        /// The zone is named by a string here, while Share uses a numeric zid.
        /// </summary>
        [JsonProperty("zone")]
        public string Zone { get; set; }
    }
}
