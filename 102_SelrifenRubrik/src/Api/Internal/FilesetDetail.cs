namespace Selrifen.Rubrik.Api.Internal {
    using System;
    using System.Collections.Generic;
    

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FilesetDetail
    {
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }

        [Newtonsoft.Json.JsonProperty("allowBackupNetworkMounts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AllowBackupNetworkMounts { get; set; }

        [Newtonsoft.Json.JsonProperty("allowBackupHiddenFoldersInNetworkMounts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AllowBackupHiddenFoldersInNetworkMounts { get; set; }

        [Newtonsoft.Json.JsonProperty("useWindowsVss", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseWindowsVss { get; set; }

        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }

        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }

        [Newtonsoft.Json.JsonProperty("hostId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HostId { get; set; }

        [Newtonsoft.Json.JsonProperty("shareId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShareId { get; set; }

        [Newtonsoft.Json.JsonProperty("hostName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string HostName { get; set; }

        [Newtonsoft.Json.JsonProperty("templateId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string TemplateId { get; set; }

        [Newtonsoft.Json.JsonProperty("templateName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string TemplateName { get; set; }

        [Newtonsoft.Json.JsonProperty("operatingSystemType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OperatingSystemType { get; set; }

        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaDomainId { get; set; }

        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaDomainName { get; set; }

        [Newtonsoft.Json.JsonProperty("excludes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ICollection<string> Excludes { get; set; }

        [Newtonsoft.Json.JsonProperty("exceptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ICollection<string> Exceptions { get; set; }

        [Newtonsoft.Json.JsonProperty("isRelic", Required = Newtonsoft.Json.Required.Always)]
        public bool IsRelic { get; set; }

        [Newtonsoft.Json.JsonProperty("protectionDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? ProtectionDate { get; set; }

        [Newtonsoft.Json.JsonProperty("snapshotCount", Required = Newtonsoft.Json.Required.Always)]
        public int SnapshotCount { get; set; }

        [Newtonsoft.Json.JsonProperty("archivedSnapshotCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivedSnapshotCount { get; set; }

        [Newtonsoft.Json.JsonProperty("snapshots", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ICollection<FilesetSnapshotSummary> Snapshots { get; set; }

        [Newtonsoft.Json.JsonProperty("localStorage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? LocalStorage { get; set; }

        [Newtonsoft.Json.JsonProperty("archiveStorage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? ArchiveStorage { get; set; }

        [Newtonsoft.Json.JsonProperty("preBackupScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PreBackupScript { get; set; }

        [Newtonsoft.Json.JsonProperty("postBackupScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PostBackupScript { get; set; }

        [Newtonsoft.Json.JsonProperty("backupScriptTimeout", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? BackupScriptTimeout { get; set; }

        [Newtonsoft.Json.JsonProperty("backupScriptErrorHandling", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BackupScriptErrorHandling { get; set; }

        [Newtonsoft.Json.JsonProperty("includes", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public ICollection<string> Includes { get; set; } = new System.Collections.ObjectModel.Collection<string>();


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static FilesetDetail FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetDetail>(data);
        }

    }
}
