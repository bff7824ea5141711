/*
 * Holds one page of a directory listing deserialized with Newtonsoft.Json. FileSystemResponse
 * carries the child entries and a resume string, and each FileSystemItem maps one entry's JSON
 * keys to properties. Timestamps come both as strings and as numeric *_val fields.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;

public class FileSystemResponse
{
    /// <summary>
    /// Starts as an empty list, so a payload without a "children" key yields zero items rather than
    /// null.
    /// </summary>
    [JsonProperty("children")]
    public List<FileSystemItem> Children { get; set; } = [];
    /// <summary>
    /// Defaults to an empty string when the key is absent; nothing in these types interprets its
    /// contents.
    /// </summary>
    [JsonProperty("resume")]
    public string Resume { get; set; } = string.Empty;
}

public class FileSystemItem
{
    [JsonProperty("access_time")]
    public string AccessTime { get; set; } = string.Empty;

    /// <summary>
    /// The *_val fields are nullable longs, so an entry without them keeps null rather than 0,
    /// while the matching *_time strings default to empty.
    /// </summary>
    [JsonProperty("atime_val")]
    public long? AtimeVal { get; set; }

    [JsonProperty("block_size")]
    public long? BlockSize { get; set; }

    [JsonProperty("blocks")]
    public long? Blocks { get; set; }

    [JsonProperty("btime_val")]
    public long? BtimeVal { get; set; }

    [JsonProperty("change_time")]
    public string ChangeTime { get; set; } = string.Empty;

    [JsonProperty("container")]
    public string Container { get; set; } = string.Empty;

    [JsonProperty("container_path")]
    public string ContainerPath { get; set; } = string.Empty;

    [JsonProperty("create_time")]
    public string CreateTime { get; set; } = string.Empty;

    [JsonProperty("ctime_val")]
    public long? CtimeVal { get; set; }

    [JsonProperty("gid")]
    public long? Gid { get; set; }

    [JsonProperty("group")]
    public string Group { get; set; } = string.Empty;

    /// <summary>
    /// Id and Uid are non-nullable, so a missing key reads as 0; Gid, by contrast, stays null when
    /// absent.
    /// </summary>
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("is_hidden")]
    public bool? IsHidden { get; set; }

    [JsonProperty("last_modified")]
    public string LastModified { get; set; } = string.Empty;

    [JsonProperty("mode")]
    public string Mode { get; set; } = string.Empty;

    [JsonProperty("mtime_val")]
    public long? MtimeVal { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; } = string.Empty;

    [JsonProperty("nlink")]
    public long? Nlink { get; set; }

    [JsonProperty("owner")]
    public string Owner { get; set; } = string.Empty;

    /// <summary>
    /// Size is a double rather than a long like Blocks, so a JSON number with a fraction also binds
    /// here.
    /// </summary>
    [JsonProperty("size")]
    public double Size { get; set; }

    /// <summary>
    /// Non-nullable bool, so an entry without "stub" reads as false.
    /// </summary>
    [JsonProperty("stub")]
    public bool Stub { get; set; }

    [JsonProperty("type")]
    public string Type { get; set; } = string.Empty;

    [JsonProperty("uid")]
    public long Uid { get; set; }
}
