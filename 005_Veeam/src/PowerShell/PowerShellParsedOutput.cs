using System;
using System.Collections.Generic;

namespace Veeam.PowerShell
{
    // ── Repository metadata ─────────────────────────────────────────────────────
    internal readonly struct RepoInfo
    {
        public readonly string Name;
        public readonly int TypeCode;
        public readonly bool ImmutableEnabled;
        public readonly string Path;

        /// <summary>
        /// The default(RepoInfo) of a missing dictionary entry still has null Name and Path,
        /// because only this constructor normalises them.
        /// </summary>
        public RepoInfo (string name, int typeCode, bool immutableEnabled = false, string path = null)
        {
            // Null name and path become empty strings, so readers of a RepoInfo never need a null
            // check on either field.
            Name = name ?? string.Empty;
            TypeCode = typeCode;
            ImmutableEnabled = immutableEnabled;
            Path = path ?? string.Empty;
        }
    }

    // ── Typed job-classification snapshot ────────────────────────────────────────────────
    internal sealed class JobClassification
    {
        public string JobTypeName      { get; set; }   // e.g. EVirtualMachineMetaBackup
        public string JobSourceType    { get; set; }   // Partition.Type e.g. AllVirtualMachines
        public string BackupPlatform   { get; set; }   // e.g. VSphere
        public string JobTargetType    { get; set; }   // Partition.Platform e.g. VSphere
        public string TypeToString     { get; set; }   // human label e.g. VM Backup
        public string MetaFileName     { get; set; }   // FileName when nested in ViMetaSettings
        public string RepositoryType   { get; set; }   // e.g. WinLocal
    }

    // ── Typed session record ──────────────────────────────────────────────────────
    internal sealed class SessionRecord
    {
        public string    Id            { get; set; }
        public string    Name          { get; set; }
        public DateTime  CreationTime  { get; set; }
        public DateTime  EndTime       { get; set; }
        public string    State         { get; set; }   // EVmSessionState string e.g. "Stopped"
        /// <summary>
        /// Result is kept as a string holding the integer value, not as an int, so an absent or
        /// unexpected value survives parsing unchanged.
        /// </summary>
        public string    Result        { get; set; }   // typed integer e.g. "0" (Success) or "1" (Warning)
        public int       JobType       { get; set; }   // typed integer e.g. 0, 4, 119
        public int       Algorithm     { get; set; }   // typed integer e.g. 0
        /// <summary>
        /// The nullable sizes and ratios stay null when the export leaves them out, which keeps
        /// "not reported" apart from a real zero.
        /// </summary>
        public long?     InfoProcessed { get; set; }
        public long?     InfoTotal     { get; set; }
        public long?     InfoTransferred { get; set; }  // bytes transferred to repository
        public int       Progress      { get; set; }
        public int?      DedupRatio    { get; set; }
        public int?      CompressRatio { get; set; }
        public long?     AvgSpeed      { get; set; }    // Byte/s
        public int?      TotalObjects  { get; set; }    // Total VMs in the session
        /// <summary>
        /// The session's full-backup flag, set per session; TaskRecord.IsFullMode carries the same
        /// idea per task.
        /// </summary>
        public bool      IsActiveFull  { get; set; }
        public string    SessionRepoId  { get; set; }   // RepositoryId from the session output
        public long?     InfoRead       { get; set; }   // Bytes actually read from source (pre-dedup)
    }

    // ── Typed task record ───────────────────────────────────────────────────────
    internal sealed class TaskRecord
    {
        public string    SessionId     { get; set; }
        public string    Id            { get; set; }
        public string    Name          { get; set; }
        public string    VmDisplayName { get; set; }
        public string    ObjectName    { get; set; }
        public string    HostNameCandidate { get; set; }
        public DateTime  StartTime     { get; set; }
        public DateTime  StopTime      { get; set; }
        public string    Status        { get; set; }
        public bool      IsFullMode    { get; set; }
        public long?     ProcessedSize { get; set; }
        public long?     TotalSize     { get; set; }
        public long?     TransferredSize { get; set; }
        public string    Reason        { get; set; }
        public string    VmUuid        { get; set; }
    }

    // ── Typed log record ──────────────────────────────────────────────────────────
    internal sealed class LogRecord
    {
        public string    SessionId    { get; set; }
        public DateTime  Time         { get; set; }
        public string    Status       { get; set; }
        public string    Title        { get; set; }
        public string    Description  { get; set; }
    }

    // ── Typed restore-point-bytes record ────────────────────────────────────────
    internal sealed class RpBytesRecord
    {
        /// <summary>
        /// All members are get-only and set once in the constructor, so a record cannot change
        /// after it has been added to RpBytesByJobId.
        /// </summary>
        public string   JobId        { get; }
        public string   Name         { get; }
        public DateTime CreationTime { get; }
        public long     BackupSize   { get; }
        public long     DataSize     { get; }
        public long     StoredSize   { get; }
        public int      CompressRatio { get; }
        public int      DedupRatio   { get; }
        public string   RpType       { get; }

        public RpBytesRecord(
            string jobId, string name, DateTime ct,
            long backupSize, long dataSize, long storedSize,
            int compressRatio, int dedupRatio, string rpType)
        {
            JobId         = jobId;
            Name          = name;
            CreationTime  = ct;
            BackupSize    = backupSize;
            DataSize      = dataSize;
            StoredSize    = storedSize;
            CompressRatio = compressRatio;
            DedupRatio    = dedupRatio;
            // Only RpType is normalised to empty on null; JobId and Name are stored exactly as
            // passed.
            RpType        = rpType ?? string.Empty;
        }
    }

    // ── JSON output PowerShellParsedOutput ───────────────────────────────────────────────────

    internal sealed class PowerShellParsedOutput
    {
        public string ProductVersion { get; set; }

        /// <summary>
        /// Every map here compares keys ignoring case, so job names, repo ids and session ids that
        /// differ only in letter case share one entry.
        /// </summary>
        public Dictionary<string, RepoInfo> RepoById { get; } =
            new Dictionary<string, RepoInfo>(StringComparer.OrdinalIgnoreCase);  // id → { Name, TypeCode, ImmutableEnabled }

        /// <summary>
        /// Keyed by job name, not job id; two jobs with the same name but different case would
        /// overwrite each other.
        /// </summary>
        public Dictionary<string, string> JobToRepoId { get; } =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);   // job name → repo id

        public Dictionary<string, string> JobScheduleMap { get; } =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);   // job name → schedule text

        public Dictionary<string, bool> JobScheduleEnabledMap { get; } =
            new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);     // job name → schedule enabled

        public Dictionary<string, bool> JobEncryptedMap { get; } =
            new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);     // job name → encrypted

        public Dictionary<string, string> JobIdMap { get; } =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);   // job name → Id GUID string

        public Dictionary<string, string> JobTypeIntMap { get; } =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);   // job name → integer type string

        /// <summary>
        /// A job missing from this map has no retention value; indexing it directly throws, so
        /// readers should use TryGetValue.
        /// </summary>
        public Dictionary<string, int> JobRetainDaysMap { get; } =
            new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);      // job name → RetentionPeriod days

        public Dictionary<string, string> JobCompressionMap { get; } =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);   // job name → compression level string

        public Dictionary<string, string> JobDedupMap { get; } =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);   // job name → deduplication setting

        public Dictionary<string, string> JobAlgoMap { get; } =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);   // job name → BackupMode as string

        public Dictionary<string, JobClassification> JobClassificationMap { get; } =
            new Dictionary<string, JobClassification>(StringComparer.OrdinalIgnoreCase);  // job name → typed classification

        /// <summary>
        /// Sessions is a flat list, while tasks and logs hang off session ids in the maps below, so
        /// links between them depend on matching Id strings.
        /// </summary>
        public List<SessionRecord> Sessions { get; } = new List<SessionRecord>();

        /// <summary>Typed task records keyed by session ID.</summary>
        public Dictionary<string, List<TaskRecord>> TasksBySession { get; } =
            new Dictionary<string, List<TaskRecord>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Typed log records keyed by session ID.</summary>
        public Dictionary<string, List<LogRecord>> LogsBySession { get; } =
            new Dictionary<string, List<LogRecord>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Restore-point bytes records keyed by job ID.</summary>
        public Dictionary<string, List<RpBytesRecord>> RpBytesByJobId { get; } =
            new Dictionary<string, List<RpBytesRecord>>(StringComparer.OrdinalIgnoreCase);

        // Raw per-item JSON captured during parsing.
        // Key = job name / repo Id / session Id; Value = JSON of that sub-object.
        public Dictionary<string, string> DebugJobJsons     { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Kept only for diagnostics; nothing in these models reads the debug maps back.
        /// </summary>
        public Dictionary<string, string> DebugRepoJsons    { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, string> DebugSessionJsons { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// One session can own several task JSON fragments, hence a list per session id where the
        /// job, repo and session maps hold a single string.
        /// </summary>
        public Dictionary<string, List<string>> DebugTaskJsonsBySession { get; } = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
    }
}
