/*
 * Data model for one backup run and its per-source outcomes. BackupRun carries the run type,
 * environment, run id, group stats and a list of SourceBackupStatus entries. Each entry pairs a
 * BackupSource with its status text, error, warnings, restart count and BackupRunStats.
 * BackupSource keeps an id and name plus one property per kind of source, and each of these is a
 * separate reference that stays null unless set. No member holds logic, so every rule on these
 * values lives with the code that fills or reads them.
 */
using System.Collections.Generic;

namespace Cohesity
{
    /// <summary>
    /// Times and byte counts for one source in a run; as long values they read zero when never set.
    /// </summary>
    public class BackupRunStats
    {
        public long StartTimeUsecs { get; set; }
        public long AdmittedTimeUsecs { get; set; }
        public long EndTimeUsecs { get; set; }
        /// <summary>
        /// Stored on its own, not derived here from EndTimeUsecs minus StartTimeUsecs, so the two
        /// can disagree.
        /// </summary>
        public long TimeTakenUsecs { get; set; }
        public long TotalSourceSizeBytes { get; set; }
        public long TotalBytesReadFromSource { get; set; }
        public long TotalLogicalBackupSizeBytes { get; set; }
        public long TotalPhysicalBackupSizeBytes { get; set; }
    }

    public class BackupSource
    {
        public long Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Each of these typed properties is independent; nothing here enforces that just one is
        /// set for a given source.
        /// </summary>
        public AcropolisProtectionSource AcropolisProtectionSource { get; set; }
        public AdProtectionSource AdProtectionSource { get; set; }
        public AwsProtectionSource AwsProtectionSource { get; set; }
        public AzureProtectionSource AzureProtectionSource { get; set; }
        public CassandraProtectionSource CassandraProtectionSource { get; set; }
        public CouchbaseProtectionSource CouchbaseProtectionSource { get; set; }
        public ElastifileProtectionSource ElastifileProtectionSource { get; set; }
        public ExchangeProtectionSource ExchangeProtectionSource { get; set; }
        public FlashBladeProtectionSource FlashBladeProtectionSource { get; set; }
        public GcpProtectionSource GcpProtectionSource { get; set; }
        public GpfsProtectionSource GpfsProtectionSource { get; set; }
        public HbaseProtectionSource HbaseProtectionSource { get; set; }
        public HdfsProtectionSource HdfsProtectionSource { get; set; }
        public HiveProtectionSource HiveProtectionSource { get; set; }
        public HyperFlexProtectionSource HyperFlexProtectionSource { get; set; }
        public HypervProtectionSource HypervProtectionSource { get; set; }
        public IbmFlashSystemProtectionSource IbmFlashSystemProtectionSource { get; set; }
        public IsilonProtectionSource IsilonProtectionSource { get; set; }
        public KubernetesProtectionSource KubernetesProtectionSource { get; set; }
        public KvmProtectionSource KvmProtectionSource { get; set; }
        public MongodbProtectionSource MongodbProtectionSource { get; set; }
        public NasProtectionSource NasProtectionSource { get; set; }
        public NetappProtectionSource NetappProtectionSource { get; set; }
        public NimbleProtectionSource NimbleProtectionSource { get; set; }
        public Office365ProtectionSource Office365ProtectionSource { get; set; }
        public OracleProtectionSource OracleProtectionSource { get; set; }
        public PhysicalProtectionSource PhysicalProtectionSource { get; set; }
        public PureProtectionSource PureProtectionSource { get; set; }
        public SfdcProtectionSource SfdcProtectionSource { get; set; }
        public SqlProtectionSource SqlProtectionSource { get; set; }
        public UdaProtectionSource UdaProtectionSource { get; set; }
        public ViewProtectionSource ViewProtectionSource { get; set; }
        public VmWareProtectionSource VmWareProtectionSource { get; set; }
    }

    public class SourceBackupStatus
    {
        public int NumRestarts { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Error and Warnings here are plain strings, unlike the typed error items used for entity
        /// state in BackupJobRuns.
        /// </summary>
        public string Error { get; set; }
        public List<string> Warnings { get; set; }
        public BackupSource Source { get; set; }
        public BackupRunStats Stats { get; set; }
    }

    public class BackupRun
    {
        /// <summary>
        /// RunType and Environment are plain strings, so this type accepts any text and checks
        /// nothing.
        /// </summary>
        public string RunType { get; set; }
        public string Environment { get; set; }
        public long JobRunId { get; set; }
        public GroupRunStats Stats { get; set; }
        public List<SourceBackupStatus> SourceBackupStatus { get; set; }
    }
}
