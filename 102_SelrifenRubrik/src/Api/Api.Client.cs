using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ExportMssqlDbJobConfig 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("recoveryPoint", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public MssqlRecoveryPoint RecoveryPoint { get; set; } = new MssqlRecoveryPoint();
    
        [Newtonsoft.Json.JsonPropertyAttribute("targetInstanceId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string TargetInstanceId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("targetDatabaseName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string TargetDatabaseName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("targetDataFilePath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TargetDataFilePath { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("targetLogFilePath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TargetLogFilePath { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("targetFilePaths", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<MssqlDbFileExportPath> TargetFilePaths { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("finishRecovery", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? FinishRecovery { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("maxDataStreams", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxDataStreams { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ExportMssqlDbJobConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ExportMssqlDbJobConfig>(data);
        }
    
    }
    
}

namespace Selrifen.Rubrik.Api
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ExportSnapshotJobConfig 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("vmName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string VmName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("disableNetwork", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? DisableNetwork { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("removeNetworkDevices", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? RemoveNetworkDevices { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("powerOn", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? PowerOn { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("keepMacAddresses", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? KeepMacAddresses { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("hostId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HostId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("datastoreId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string DatastoreId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("unregisterVm", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UnregisterVm { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ExportSnapshotJobConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ExportSnapshotJobConfig>(data);
        }
    
    }
    
}

namespace Selrifen.Rubrik.Api
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FileVersion 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("lastModified", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LastModified { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("size", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Size { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("snapshotId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SnapshotId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("fileMode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FileMode { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("source", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Source { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static FileVersion FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FileVersion>(data);
        }
    
    }
    
}

namespace Selrifen.Rubrik.Api
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FilesetDetail 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("allowBackupNetworkMounts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AllowBackupNetworkMounts { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("allowBackupHiddenFoldersInNetworkMounts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AllowBackupHiddenFoldersInNetworkMounts { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("useWindowsVss", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseWindowsVss { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("includes", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> Includes { get; set; } = new System.Collections.ObjectModel.Collection<string>();
    
        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("hostId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HostId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("shareId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShareId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("hostName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string HostName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("templateId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string TemplateId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("templateName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string TemplateName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("operatingSystemType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OperatingSystemType { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaDomainId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaDomainName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("excludes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> Excludes { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("exceptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> Exceptions { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("isRelic", Required = Newtonsoft.Json.Required.Always)]
        public bool IsRelic { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("protectionDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? ProtectionDate { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("snapshotCount", Required = Newtonsoft.Json.Required.Always)]
        public int SnapshotCount { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("archivedSnapshotCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivedSnapshotCount { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("snapshots", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<FilesetSnapshotSummary> Snapshots { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("localStorage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? LocalStorage { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("archiveStorage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? ArchiveStorage { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("preBackupScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PreBackupScript { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("postBackupScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PostBackupScript { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("backupScriptTimeout", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? BackupScriptTimeout { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("backupScriptErrorHandling", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BackupScriptErrorHandling { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static FilesetDetail FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetDetail>(data);
        }
    
    }
    
}

namespace Selrifen.Rubrik.Api
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FilesetDownloadFileJobConfig 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("sourceDir", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SourceDir { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static FilesetDownloadFileJobConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetDownloadFileJobConfig>(data);
        }
    
    }
    
}

namespace Selrifen.Rubrik.Api
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FilesetExportFileJobConfig 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("sourceDir", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SourceDir { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("destinationDir", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string DestinationDir { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("ignoreErrors", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IgnoreErrors { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("hostId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string HostId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("shareId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShareId { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static FilesetExportFileJobConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetExportFileJobConfig>(data);
        }
    
    }
    
}

namespace Selrifen.Rubrik.Api
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FilesetOptions 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("allowBackupNetworkMounts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AllowBackupNetworkMounts { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("allowBackupHiddenFoldersInNetworkMounts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AllowBackupHiddenFoldersInNetworkMounts { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("useWindowsVss", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseWindowsVss { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static FilesetOptions FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetOptions>(data);
        }
    
    }
    
}

namespace Selrifen.Rubrik.Api
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FilesetRestoreFileJobConfig 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("sourceDir", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SourceDir { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("destinationDir", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string DestinationDir { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("ignoreErrors", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IgnoreErrors { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static FilesetRestoreFileJobConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetRestoreFileJobConfig>(data);
        }
    
    }
    
}

namespace Selrifen.Rubrik.Api
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FilesetSnapshotDetail 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("date", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Date { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("expirationDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? ExpirationDate { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("sourceObjectType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SourceObjectType { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("isOnDemandSnapshot", Required = Newtonsoft.Json.Required.Always)]
        public bool IsOnDemandSnapshot { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("cloudState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CloudState { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("consistencyLevel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConsistencyLevel { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("indexState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? IndexState { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("archivalLocationIds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ArchivalLocationIds { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("replicationLocationIds", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> ReplicationLocationIds { get; set; } = new System.Collections.ObjectModel.Collection<string>();
    
        [Newtonsoft.Json.JsonPropertyAttribute("slaId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SlaId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("slaName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SlaName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("filesetName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string FilesetName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("fileCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? FileCount { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("lastModified", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string LastModified { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("size", Required = Newtonsoft.Json.Required.Always)]
        public long Size { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("verbose", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public FilesetSnapshotVerbose Verbose { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static FilesetSnapshotDetail FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetSnapshotDetail>(data);
        }
    
    }
    
}

namespace Selrifen.Rubrik.Api
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FilesetSnapshotSummary 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("date", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Date { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("expirationDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? ExpirationDate { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("sourceObjectType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SourceObjectType { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("isOnDemandSnapshot", Required = Newtonsoft.Json.Required.Always)]
        public bool IsOnDemandSnapshot { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("cloudState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CloudState { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("consistencyLevel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConsistencyLevel { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("indexState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? IndexState { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("archivalLocationIds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ArchivalLocationIds { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("replicationLocationIds", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> ReplicationLocationIds { get; set; } = new System.Collections.ObjectModel.Collection<string>();
    
        [Newtonsoft.Json.JsonPropertyAttribute("slaId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SlaId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("slaName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SlaName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("filesetName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string FilesetName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("fileCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? FileCount { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("lastModified", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LastModified { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("size", Required = Newtonsoft.Json.Required.Default)]
        public long Size { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("verbose", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public FilesetSnapshotVerbose Verbose { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static FilesetSnapshotSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetSnapshotSummary>(data);
        }
    
    }
    
}
