/*
 * Plain data holders for the parsed output of a media inventory script.
 * PowerShellMediaInventoryRawParser fills MediaInventoryRawData one line at a time, adding one row
 * object per record line to the matching list. Each row class mirrors the pipe-separated fields of
 * one record tag. Text is kept as read, numbers are long? and stay null when a field is blank or
 * won't parse, and flags are bools. The lists start empty and are never replaced, so output with
 * no matching lines gives empty lists, not nulls.
 */
using System;
using System.Collections.Generic;

namespace Veeam.PowerShell
{
    internal sealed class MediaInventoryRawData
    {
        /// <summary>
        /// Set from the second field of an MVER line, and a later MVER line overwrites an earlier
        /// one. It stays null when no MVER line has a second field.
        /// </summary>
        public string ProductVersion { get; set; }
        /// <summary>
        /// Filled from MRDISK, MRSOBR, MROBJ and MRCLOUD lines alike. The tag itself is not stored;
        /// SourceKind comes from field 18.
        /// </summary>
        public List<MediaRepositoryRaw> Repositories { get; } = new List<MediaRepositoryRaw>();
        public List<MediaRepositoryDebugRaw> RepositoryDebugObjects { get; } = new List<MediaRepositoryDebugRaw>();
        public List<MediaObjectStorageDebugRaw> ObjectStorageDebugObjects { get; } = new List<MediaObjectStorageDebugRaw>();
        public List<MediaFootprintDebugRaw> FootprintDebugObjects { get; } = new List<MediaFootprintDebugRaw>();
        public List<MediaTapeLibraryRaw> TapeLibraries { get; } = new List<MediaTapeLibraryRaw>();
        public List<MediaTapePoolRaw> TapePools { get; } = new List<MediaTapePoolRaw>();
        public List<MediaTapeMediumRaw> TapeMedia { get; } = new List<MediaTapeMediumRaw>();
        public List<MediaBackupRaw> Backups { get; } = new List<MediaBackupRaw>();
        public List<MediaRestorePointRaw> RestorePoints { get; } = new List<MediaRestorePointRaw>();
        /// <summary>
        /// Receives every MSOBREXT row whose ExtentKind is not "archive", blank kinds included.
        /// </summary>
        public List<MediaSobrExtentRaw> SobrCapacityExtents { get; } = new List<MediaSobrExtentRaw>();
        /// <summary>
        /// Receives only MSOBREXT rows whose ExtentKind equals "archive" in any letter case.
        /// </summary>
        public List<MediaSobrExtentRaw> SobrArchiveExtents { get; } = new List<MediaSobrExtentRaw>();
        public List<MediaObjectStorageBackupRaw> ObjectStorageBackups { get; } = new List<MediaObjectStorageBackupRaw>();
        public List<MediaObjectStorageRestorePointRaw> ObjectStorageRestorePoints { get; } = new List<MediaObjectStorageRestorePointRaw>();
        /// <summary>
        /// Each entry is "field1: field2" from an MIERR line, with later fields dropped. An MIERR
        /// line with fewer than three fields is stored whole.
        /// </summary>
        public List<string> Errors { get; } = new List<string>();
        /// <summary>
        /// Each entry is the whole trimmed MIDIAG line, tag included.
        /// </summary>
        public List<string> Diagnostics { get; } = new List<string>();
    }

    /// <summary>
    /// TypeCode becomes 0 when its field is blank or not a number, so a stored 0 can't be told
    /// apart from a missing code. The byte counts, Status and Created are null in that case
    /// instead.
    /// </summary>
    internal sealed class MediaRepositoryRaw
    {
        public string SourceKind { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public int TypeCode { get; set; }
        public string TypeName { get; set; }
        public string Path { get; set; }
        public string MediaServerName { get; set; }
        public string HostName { get; set; }
        public long? TotalBytes { get; set; }
        public long? FreeBytes { get; set; }
        public long? UsedBytes { get; set; }
        public long? Status { get; set; }
        public long? Created { get; set; }
        public string DeviceType { get; set; }
        public string Description { get; set; }
        public string Membership { get; set; }
        /// <summary>
        /// IsObjectStorage and GatewayAuto are true only when the field is "1" or "true" in any
        /// letter case.
        /// </summary>
        public bool IsObjectStorage { get; set; }
        public bool GatewayAuto { get; set; }
        /// <summary>
        /// GatewayHost and LicensedDnsName are empty strings when the line ends after field 18.
        /// </summary>
        public string GatewayHost { get; set; }
        public string LicensedDnsName { get; set; }
    }

    /// <summary>
    /// Json holds the text decoded from the Base64 field of a DBREPO line. When decoding fails it
    /// holds the raw field text instead.
    /// </summary>
    internal sealed class MediaRepositoryDebugRaw
    {
        public string Id { get; set; }
        public string Json { get; set; }
    }

    /// <summary>
    /// Built from MSOBRDBG lines. Json is decoded from Base64 the same way as in
    /// MediaRepositoryDebugRaw.
    /// </summary>
    internal sealed class MediaObjectStorageDebugRaw
    {
        public string Kind { get; set; }
        public string TierKind { get; set; }
        public string Id { get; set; }
        public string Json { get; set; }
    }

    /// <summary>
    /// Built from both MRPDBG and MBKPDBG lines. Kind comes from field 1, so the tag that produced
    /// the row is not kept.
    /// </summary>
    internal sealed class MediaFootprintDebugRaw
    {
        public string Kind { get; set; }
        public string Id { get; set; }
        public string Json { get; set; }
    }

    internal sealed class MediaTapeLibraryRaw
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string TapeServerId { get; set; }
        public string TapeServerName { get; set; }
        public string Status { get; set; }
        public string TypeName { get; set; }
    }

    internal sealed class MediaTapePoolRaw
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string TypeName { get; set; }
    }

    /// <summary>
    /// Retired follows the same "1" or "true" rule as the repository flags. TypeName is empty when
    /// the line ends after field 15.
    /// </summary>
    internal sealed class MediaTapeMediumRaw
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string PoolId { get; set; }
        public string PoolName { get; set; }
        public string LibraryId { get; set; }
        public string LibraryName { get; set; }
        public string TapeServerId { get; set; }
        public string TapeServerName { get; set; }
        public long? Capacity { get; set; }
        public long? Remaining { get; set; }
        public long? MediaTime { get; set; }
        public long? OriginalSlot { get; set; }
        public bool Retired { get; set; }
        public long? LocationType { get; set; }
        public long? Status { get; set; }
        public string TypeName { get; set; }
    }

    internal sealed class MediaBackupRaw
    {
        public string Id { get; set; }
        public string JobId { get; set; }
        public string JobName { get; set; }
        public string ClientName { get; set; }
        public string RepositoryId { get; set; }
        public string RepositoryName { get; set; }
        public string MediaServerName { get; set; }
    }

    /// <summary>
    /// The ratio fields are parsed as whole numbers, so a value such as "1.5" is stored as null.
    /// </summary>
    internal sealed class MediaRestorePointRaw
    {
        public string BackupId { get; set; }
        public string BackupJobId { get; set; }
        public string ObjectId { get; set; }
        public string ObjectName { get; set; }
        public long? FinalSize { get; set; }
        public long? PreCompressedSize { get; set; }
        public long? StoredSize { get; set; }
        public long? DedupRatio { get; set; }
        public long? CompressRatio { get; set; }
        public string RepositoryId { get; set; }
        public string RepositoryName { get; set; }
    }

    /// <summary>
    /// One shape serves both extent lists; ExtentKind decides which list a row lands in.
    /// </summary>
    internal sealed class MediaSobrExtentRaw
    {
        public string SobrId { get; set; }
        public string SobrName { get; set; }
        public string ExtentKind { get; set; }
        public string ExtentId { get; set; }
        public string ExtentName { get; set; }
    }

    internal sealed class MediaObjectStorageRestorePointRaw
    {
        public string TierKind { get; set; }
        public string SobrId { get; set; }
        public string SobrName { get; set; }
        public string ExtentId { get; set; }
        public string ExtentName { get; set; }
        public string BackupId { get; set; }
        public string BackupName { get; set; }
        public string ObjectId { get; set; }
        public string ObjectName { get; set; }
        /// <summary>
        /// Null when the MOSRP line ends after field 9, as well as when the field won't parse.
        /// </summary>
        public long? SizeBytes { get; set; }
    }

    internal sealed class MediaObjectStorageBackupRaw
    {
        public string TierKind { get; set; }
        public string SobrId { get; set; }
        public string SobrName { get; set; }
        public string BackupId { get; set; }
        public string BackupName { get; set; }
        public string RepositoryId { get; set; }
        public string RepositoryName { get; set; }
    }
}
