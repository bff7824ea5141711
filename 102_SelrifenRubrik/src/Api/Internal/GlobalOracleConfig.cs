namespace Selrifen.Rubrik.Api.Internal {
    #nullable enable

    using System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalOracleConfig
    {
        /// <summary>
        /// An in-memory semaphore limiting number of C_JOB_v2 calls for creating oracle logs/snapshots.
        /// The number of shares in this sempahore represent the fraction of this capability that can
        /// be used at any point in time. E.g. if there are 5 shares in this semaphor, then there can be
        /// at most 5 C_JOB_v2 Oracle create requests outstanding.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleCreateJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OracleCreateJobInMemorySemShares { get; set; }
    
        /// <summary>
        /// Mount path for those Oracle databases into which Rubrik takes local snapshots on a per-file
        /// basis. This mount path is made available on the host, and the recovery catalog of that
        /// database is pointed to this location with the backup datafiles on this location.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleMountPath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? OracleMountPath { get; set; }
    
        /// <summary>
        /// ConfigValue mountPath -- Mount path for those Oracle databases into which Rubrik takes
        /// local snapshots on a per-file basis. This mount path is made available on the host, and
        /// the recovery catalog of that database is pointed to this location with the backup
        /// datafiles on this location. Type: String
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleSdfsMountPath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? OracleSdfsMountPath { get; set; }
    
        /// <summary>
        /// Whether ingest uses Reed-Solomon encoding or not.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleIngestUseReedSolomon", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? OracleIngestUseReedSolomon { get; set; }
    
        /// <summary>
        /// Max retries for snapshot jobs covering backup failures, script preperation failures, and
        /// and timeouts.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleSnapshotJobRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OracleSnapshotJobRetries { get; set; }
    
        /// <summary>
        /// Max retries for restore jobs (failover, direct export)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleRestoreJobRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OracleRestoreJobRetries { get; set; }
    
        /// <summary>
        /// A script generation timeout in seconds in order to fail or retry the associated job.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleScriptGenerationTimeoutInSec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OracleScriptGenerationTimeoutInSec { get; set; }
    
        /// <summary>
        /// Script file name to be used for Oracle database backup. We append this to
        /// the directory of oracle base directory under which Rubrik creates scripts and places
        /// them for the database.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleDatabaseBackupScriptName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? OracleDatabaseBackupScriptName { get; set; }
    
        /// <summary>
        /// Script template file to be used for Oracle database backup. We will read this file from
        /// the repository directory (we append this file name to the base dir of repo where Oracle
        /// scripts are kept), and substitute values from config and fill up to generate an auto
        /// script for Oracle database backup.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleDatabaseBackupScriptTemplate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? OracleDatabaseBackupScriptTemplate { get; set; }
    
        /// <summary>
        /// Script file name to be used for Oracle database archived log backup. We append this to
        /// the directory of oracle base directory under which Rubrik creates scripts and places
        /// them for the database.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleLogBackupScriptName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? OracleLogBackupScriptName { get; set; }
    
        /// <summary>
        /// Script template file to be used for Oracle database archived log backup. We will read
        /// this file from the repository directory (we append this file name to the base dir of
        /// repo where Oracle scripts are kept), and substitute values from config and fill up to
        /// generate an auto script for Oracle archived log backup.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleLogBackupScriptTemplate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? OracleLogBackupScriptTemplate { get; set; }
    
        /// <summary>
        /// Extra options for mount command on the host for the mount that is the backup source for
        /// SDFS NFS mounts of Oracle backups on host. Options are specified in comma sepperated
        /// format as in mount(8) -o options
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleHostMountOptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? OracleHostMountOptions { get; set; }
    
        /// <summary>
        /// Mount RPC timeout config parameter for SDFS NFS mounts of Oracle backups on host, in
        /// seconds.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleHostMountTimeoutInSec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OracleHostMountTimeoutInSec { get; set; }
    
        /// <summary>
        /// Extra options for unmount command on the host for SDFS NFS mounts of Oracle backups on
        /// host Options are specified in -o format as in umount(8). See 'man umount' for possible
        /// NFS unmount options.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleHostUnmountOptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? OracleHostUnmountOptions { get; set; }
    
        /// <summary>
        /// Unmount RPC timeout config parameter for SDFS NFS mounts of Oracle backups on host, in
        /// seconds.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleHostUnmountTimeoutInSec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OracleHostUnmountTimeoutInSec { get; set; }
    
        /// <summary>
        /// Base to be used for Oracle database backup script file name, appended with base SLA id.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleDbBackupScriptName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? OracleDbBackupScriptName { get; set; }
    
        /// <summary>
        /// Minimum log backup frequency.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleMinLogBackupFrequencyInMins", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OracleMinLogBackupFrequencyInMins { get; set; }
    
        /// <summary>
        /// Default number of backup channels to use during Oracle database and archived log backup.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleDefaultNumBackupChannels", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OracleDefaultNumBackupChannels { get; set; }
    
        /// <summary>
        /// Default nfs-export mount options.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleDefaultNfsExportMountOptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? OracleDefaultNfsExportMountOptions { get; set; }
    
        /// <summary>
        /// Max retries for create jobs covering backup failures.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleCreateJobRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OracleCreateJobRetries { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static GlobalOracleConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalOracleConfig>(data);
        }
    
    }
}
