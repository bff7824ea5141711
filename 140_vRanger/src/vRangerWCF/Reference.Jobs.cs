namespace vRanger.vRangerWCF {
    using System;
    using System.Diagnostics;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="JobTemplate", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.JobService", IsReference=true)]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.RestoreJobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ReplicationJobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.BackupJobTemplate))]
    public class JobTemplate : Descriptor {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreateDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsCurrentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsDeletedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JobActionType JobActionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string JobNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JobType JobTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] NotificationListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Schedule ScheduleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid TemplateVersionIDField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CreateDate {
            get {
                return this.CreateDateField;
            }
            set {
                if ((this.CreateDateField.Equals(value) != true)) {
                    this.CreateDateField = value;
                    this.RaisePropertyChanged("CreateDate");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsCurrent {
            get {
                return this.IsCurrentField;
            }
            set {
                if ((this.IsCurrentField.Equals(value) != true)) {
                    this.IsCurrentField = value;
                    this.RaisePropertyChanged("IsCurrent");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDeleted {
            get {
                return this.IsDeletedField;
            }
            set {
                if ((this.IsDeletedField.Equals(value) != true)) {
                    this.IsDeletedField = value;
                    this.RaisePropertyChanged("IsDeleted");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsEnabled {
            get {
                return this.IsEnabledField;
            }
            set {
                if ((this.IsEnabledField.Equals(value) != true)) {
                    this.IsEnabledField = value;
                    this.RaisePropertyChanged("IsEnabled");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JobActionType JobAction {
            get {
                return this.JobActionField;
            }
            set {
                if ((this.JobActionField.Equals(value) != true)) {
                    this.JobActionField = value;
                    this.RaisePropertyChanged("JobAction");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string JobName {
            get {
                return this.JobNameField;
            }
            set {
                if ((object.ReferenceEquals(this.JobNameField, value) != true)) {
                    this.JobNameField = value;
                    this.RaisePropertyChanged("JobName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JobType JobType {
            get {
                return this.JobTypeField;
            }
            set {
                if ((this.JobTypeField.Equals(value) != true)) {
                    this.JobTypeField = value;
                    this.RaisePropertyChanged("JobType");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] NotificationList {
            get {
                return this.NotificationListField;
            }
            set {
                if ((object.ReferenceEquals(this.NotificationListField, value) != true)) {
                    this.NotificationListField = value;
                    this.RaisePropertyChanged("NotificationList");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Schedule Schedule {
            get {
                return this.ScheduleField;
            }
            set {
                if ((object.ReferenceEquals(this.ScheduleField, value) != true)) {
                    this.ScheduleField = value;
                    this.RaisePropertyChanged("Schedule");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid TemplateVersionID {
            get {
                return this.TemplateVersionIDField;
            }
            set {
                if ((this.TemplateVersionIDField.Equals(value) != true)) {
                    this.TemplateVersionIDField = value;
                    this.RaisePropertyChanged("TemplateVersionID");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RestoreJobTemplate", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.JobService" +
        ".Restore", IsReference=true)]
    public class RestoreJobTemplate : JobTemplate {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RestoreFlags RestoreFlagsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RestoreSavePoint[] SavePointListField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RestoreFlags RestoreFlags {
            get {
                return this.RestoreFlagsField;
            }
            set {
                if ((this.RestoreFlagsField.Equals(value) != true)) {
                    this.RestoreFlagsField = value;
                    this.RaisePropertyChanged("RestoreFlags");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RestoreSavePoint[] SavePointList {
            get {
                return this.SavePointListField;
            }
            set {
                if ((object.ReferenceEquals(this.SavePointListField, value) != true)) {
                    this.SavePointListField = value;
                    this.RaisePropertyChanged("SavePointList");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReplicationJobTemplate", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.JobService" +
        ".Replication", IsReference=true)]
    public class ReplicationJobTemplate : JobTemplate {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ReplicationDiskMapping[] DiskMappingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ReplicationFlags FlagsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InventoryNodeNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InventoryNodeVirtualizationObjectIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastSnapshotUuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ReplicationNetworkMapping[] NetworkMappingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PrimaryTargetDatastoreUuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReplicaTemplateNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ReplicationTypes ReplicationTechnologyTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SeededVirtualMachineUuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid SourceConnectionIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SourceVirtualMachineUuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid TargetHostConnectionIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid TargetVcConnectionIdField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ReplicationDiskMapping[] DiskMappings {
            get {
                return this.DiskMappingsField;
            }
            set {
                if ((object.ReferenceEquals(this.DiskMappingsField, value) != true)) {
                    this.DiskMappingsField = value;
                    this.RaisePropertyChanged("DiskMappings");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ReplicationFlags Flags {
            get {
                return this.FlagsField;
            }
            set {
                if ((this.FlagsField.Equals(value) != true)) {
                    this.FlagsField = value;
                    this.RaisePropertyChanged("Flags");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InventoryNodeName {
            get {
                return this.InventoryNodeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.InventoryNodeNameField, value) != true)) {
                    this.InventoryNodeNameField = value;
                    this.RaisePropertyChanged("InventoryNodeName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InventoryNodeVirtualizationObjectId {
            get {
                return this.InventoryNodeVirtualizationObjectIdField;
            }
            set {
                if ((object.ReferenceEquals(this.InventoryNodeVirtualizationObjectIdField, value) != true)) {
                    this.InventoryNodeVirtualizationObjectIdField = value;
                    this.RaisePropertyChanged("InventoryNodeVirtualizationObjectId");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastSnapshotUuid {
            get {
                return this.LastSnapshotUuidField;
            }
            set {
                if ((object.ReferenceEquals(this.LastSnapshotUuidField, value) != true)) {
                    this.LastSnapshotUuidField = value;
                    this.RaisePropertyChanged("LastSnapshotUuid");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ReplicationNetworkMapping[] NetworkMappings {
            get {
                return this.NetworkMappingsField;
            }
            set {
                if ((object.ReferenceEquals(this.NetworkMappingsField, value) != true)) {
                    this.NetworkMappingsField = value;
                    this.RaisePropertyChanged("NetworkMappings");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PrimaryTargetDatastoreUuid {
            get {
                return this.PrimaryTargetDatastoreUuidField;
            }
            set {
                if ((object.ReferenceEquals(this.PrimaryTargetDatastoreUuidField, value) != true)) {
                    this.PrimaryTargetDatastoreUuidField = value;
                    this.RaisePropertyChanged("PrimaryTargetDatastoreUuid");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReplicaTemplateName {
            get {
                return this.ReplicaTemplateNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ReplicaTemplateNameField, value) != true)) {
                    this.ReplicaTemplateNameField = value;
                    this.RaisePropertyChanged("ReplicaTemplateName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ReplicationTypes ReplicationTechnologyType {
            get {
                return this.ReplicationTechnologyTypeField;
            }
            set {
                if ((this.ReplicationTechnologyTypeField.Equals(value) != true)) {
                    this.ReplicationTechnologyTypeField = value;
                    this.RaisePropertyChanged("ReplicationTechnologyType");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SeededVirtualMachineUuid {
            get {
                return this.SeededVirtualMachineUuidField;
            }
            set {
                if ((object.ReferenceEquals(this.SeededVirtualMachineUuidField, value) != true)) {
                    this.SeededVirtualMachineUuidField = value;
                    this.RaisePropertyChanged("SeededVirtualMachineUuid");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid SourceConnectionId {
            get {
                return this.SourceConnectionIdField;
            }
            set {
                if ((this.SourceConnectionIdField.Equals(value) != true)) {
                    this.SourceConnectionIdField = value;
                    this.RaisePropertyChanged("SourceConnectionId");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SourceVirtualMachineUuid {
            get {
                return this.SourceVirtualMachineUuidField;
            }
            set {
                if ((object.ReferenceEquals(this.SourceVirtualMachineUuidField, value) != true)) {
                    this.SourceVirtualMachineUuidField = value;
                    this.RaisePropertyChanged("SourceVirtualMachineUuid");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid TargetHostConnectionId {
            get {
                return this.TargetHostConnectionIdField;
            }
            set {
                if ((this.TargetHostConnectionIdField.Equals(value) != true)) {
                    this.TargetHostConnectionIdField = value;
                    this.RaisePropertyChanged("TargetHostConnectionId");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid TargetVcConnectionId {
            get {
                return this.TargetVcConnectionIdField;
            }
            set {
                if ((this.TargetVcConnectionIdField.Equals(value) != true)) {
                    this.TargetVcConnectionIdField = value;
                    this.RaisePropertyChanged("TargetVcConnectionId");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupJobTemplate", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.JobService" +
        ".Backup", IsReference=true)]
    public class BackupJobTemplate : JobTemplate {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid BackupGroupIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] ExcludedVMsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BackupFlags FlagsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] IncludedDisksField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InventoryNodeNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InventoryNodeVirtualizationObjectIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid InventorySourceIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InventorySourceNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RetentionPolicySavePointsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SpaceSavingCountThreshholdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SpaceSavingPercentSizeThreshholdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SpaceSavingTechnologyType SpaceSavingTechnologyTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Repository[] TargetRepositoriesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] TargetVMIDsField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid BackupGroupID {
            get {
                return this.BackupGroupIDField;
            }
            set {
                if ((this.BackupGroupIDField.Equals(value) != true)) {
                    this.BackupGroupIDField = value;
                    this.RaisePropertyChanged("BackupGroupID");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] ExcludedVMs {
            get {
                return this.ExcludedVMsField;
            }
            set {
                if ((object.ReferenceEquals(this.ExcludedVMsField, value) != true)) {
                    this.ExcludedVMsField = value;
                    this.RaisePropertyChanged("ExcludedVMs");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BackupFlags Flags {
            get {
                return this.FlagsField;
            }
            set {
                if ((this.FlagsField.Equals(value) != true)) {
                    this.FlagsField = value;
                    this.RaisePropertyChanged("Flags");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] IncludedDisks {
            get {
                return this.IncludedDisksField;
            }
            set {
                if ((object.ReferenceEquals(this.IncludedDisksField, value) != true)) {
                    this.IncludedDisksField = value;
                    this.RaisePropertyChanged("IncludedDisks");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InventoryNodeName {
            get {
                return this.InventoryNodeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.InventoryNodeNameField, value) != true)) {
                    this.InventoryNodeNameField = value;
                    this.RaisePropertyChanged("InventoryNodeName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InventoryNodeVirtualizationObjectId {
            get {
                return this.InventoryNodeVirtualizationObjectIdField;
            }
            set {
                if ((object.ReferenceEquals(this.InventoryNodeVirtualizationObjectIdField, value) != true)) {
                    this.InventoryNodeVirtualizationObjectIdField = value;
                    this.RaisePropertyChanged("InventoryNodeVirtualizationObjectId");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid InventorySourceId {
            get {
                return this.InventorySourceIdField;
            }
            set {
                if ((this.InventorySourceIdField.Equals(value) != true)) {
                    this.InventorySourceIdField = value;
                    this.RaisePropertyChanged("InventorySourceId");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InventorySourceName {
            get {
                return this.InventorySourceNameField;
            }
            set {
                if ((object.ReferenceEquals(this.InventorySourceNameField, value) != true)) {
                    this.InventorySourceNameField = value;
                    this.RaisePropertyChanged("InventorySourceName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RetentionPolicySavePoints {
            get {
                return this.RetentionPolicySavePointsField;
            }
            set {
                if ((this.RetentionPolicySavePointsField.Equals(value) != true)) {
                    this.RetentionPolicySavePointsField = value;
                    this.RaisePropertyChanged("RetentionPolicySavePoints");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SpaceSavingCountThreshhold {
            get {
                return this.SpaceSavingCountThreshholdField;
            }
            set {
                if ((this.SpaceSavingCountThreshholdField.Equals(value) != true)) {
                    this.SpaceSavingCountThreshholdField = value;
                    this.RaisePropertyChanged("SpaceSavingCountThreshhold");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SpaceSavingPercentSizeThreshhold {
            get {
                return this.SpaceSavingPercentSizeThreshholdField;
            }
            set {
                if ((this.SpaceSavingPercentSizeThreshholdField.Equals(value) != true)) {
                    this.SpaceSavingPercentSizeThreshholdField = value;
                    this.RaisePropertyChanged("SpaceSavingPercentSizeThreshhold");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SpaceSavingTechnologyType SpaceSavingTechnologyType {
            get {
                return this.SpaceSavingTechnologyTypeField;
            }
            set {
                if ((this.SpaceSavingTechnologyTypeField.Equals(value) != true)) {
                    this.SpaceSavingTechnologyTypeField = value;
                    this.RaisePropertyChanged("SpaceSavingTechnologyType");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Repository[] TargetRepositories {
            get {
                return this.TargetRepositoriesField;
            }
            set {
                if ((object.ReferenceEquals(this.TargetRepositoriesField, value) != true)) {
                    this.TargetRepositoriesField = value;
                    this.RaisePropertyChanged("TargetRepositories");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] TargetVMIDs {
            get {
                return this.TargetVMIDsField;
            }
            set {
                if ((object.ReferenceEquals(this.TargetVMIDsField, value) != true)) {
                    this.TargetVMIDsField = value;
                    this.RaisePropertyChanged("TargetVMIDs");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Job", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.JobService", IsReference=true)]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.RestoreJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ReplicationJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.BackupJob))]
    public class Job : Descriptor {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CompletedOnField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string JobNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JobStateType JobStateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JobStatusType JobStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Task[] JobTasksField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JobType JobTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid ParentJobTemplateIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime StartedOnField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StepField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CompletedOn {
            get {
                return this.CompletedOnField;
            }
            set {
                if ((this.CompletedOnField.Equals(value) != true)) {
                    this.CompletedOnField = value;
                    this.RaisePropertyChanged("CompletedOn");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string JobName {
            get {
                return this.JobNameField;
            }
            set {
                if ((object.ReferenceEquals(this.JobNameField, value) != true)) {
                    this.JobNameField = value;
                    this.RaisePropertyChanged("JobName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JobStateType JobState {
            get {
                return this.JobStateField;
            }
            set {
                if ((this.JobStateField.Equals(value) != true)) {
                    this.JobStateField = value;
                    this.RaisePropertyChanged("JobState");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JobStatusType JobStatus {
            get {
                return this.JobStatusField;
            }
            set {
                if ((this.JobStatusField.Equals(value) != true)) {
                    this.JobStatusField = value;
                    this.RaisePropertyChanged("JobStatus");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Task[] JobTasks {
            get {
                return this.JobTasksField;
            }
            set {
                if ((object.ReferenceEquals(this.JobTasksField, value) != true)) {
                    this.JobTasksField = value;
                    this.RaisePropertyChanged("JobTasks");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JobType JobType {
            get {
                return this.JobTypeField;
            }
            set {
                if ((this.JobTypeField.Equals(value) != true)) {
                    this.JobTypeField = value;
                    this.RaisePropertyChanged("JobType");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentJobTemplateID {
            get {
                return this.ParentJobTemplateIDField;
            }
            set {
                if ((this.ParentJobTemplateIDField.Equals(value) != true)) {
                    this.ParentJobTemplateIDField = value;
                    this.RaisePropertyChanged("ParentJobTemplateID");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartedOn {
            get {
                return this.StartedOnField;
            }
            set {
                if ((this.StartedOnField.Equals(value) != true)) {
                    this.StartedOnField = value;
                    this.RaisePropertyChanged("StartedOn");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Step {
            get {
                return this.StepField;
            }
            set {
                if ((object.ReferenceEquals(this.StepField, value) != true)) {
                    this.StepField = value;
                    this.RaisePropertyChanged("Step");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Task", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.JobService", IsReference=true)]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.VMRestoreTask))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.VMReplicationTask))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.VMBackupTask))]
    public class Task : Descriptor {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FiberToLanFailOverField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime FinishedOnField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid ParentJobIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool RunImmediateIgnoreLocksField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime StartedOnField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TaskStatus StatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StepField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaskNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TaskPriorityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TaskType TaskTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VmNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VmUUIDField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FiberToLanFailOver {
            get {
                return this.FiberToLanFailOverField;
            }
            set {
                if ((this.FiberToLanFailOverField.Equals(value) != true)) {
                    this.FiberToLanFailOverField = value;
                    this.RaisePropertyChanged("FiberToLanFailOver");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime FinishedOn {
            get {
                return this.FinishedOnField;
            }
            set {
                if ((this.FinishedOnField.Equals(value) != true)) {
                    this.FinishedOnField = value;
                    this.RaisePropertyChanged("FinishedOn");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentJobID {
            get {
                return this.ParentJobIDField;
            }
            set {
                if ((this.ParentJobIDField.Equals(value) != true)) {
                    this.ParentJobIDField = value;
                    this.RaisePropertyChanged("ParentJobID");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RunImmediateIgnoreLocks {
            get {
                return this.RunImmediateIgnoreLocksField;
            }
            set {
                if ((this.RunImmediateIgnoreLocksField.Equals(value) != true)) {
                    this.RunImmediateIgnoreLocksField = value;
                    this.RaisePropertyChanged("RunImmediateIgnoreLocks");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartedOn {
            get {
                return this.StartedOnField;
            }
            set {
                if ((this.StartedOnField.Equals(value) != true)) {
                    this.StartedOnField = value;
                    this.RaisePropertyChanged("StartedOn");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TaskStatus Status {
            get {
                return this.StatusField;
            }
            set {
                if ((object.ReferenceEquals(this.StatusField, value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Step {
            get {
                return this.StepField;
            }
            set {
                if ((object.ReferenceEquals(this.StepField, value) != true)) {
                    this.StepField = value;
                    this.RaisePropertyChanged("Step");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TaskName {
            get {
                return this.TaskNameField;
            }
            set {
                if ((object.ReferenceEquals(this.TaskNameField, value) != true)) {
                    this.TaskNameField = value;
                    this.RaisePropertyChanged("TaskName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TaskPriority {
            get {
                return this.TaskPriorityField;
            }
            set {
                if ((this.TaskPriorityField.Equals(value) != true)) {
                    this.TaskPriorityField = value;
                    this.RaisePropertyChanged("TaskPriority");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TaskType TaskType {
            get {
                return this.TaskTypeField;
            }
            set {
                if ((this.TaskTypeField.Equals(value) != true)) {
                    this.TaskTypeField = value;
                    this.RaisePropertyChanged("TaskType");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VmName {
            get {
                return this.VmNameField;
            }
            set {
                if ((object.ReferenceEquals(this.VmNameField, value) != true)) {
                    this.VmNameField = value;
                    this.RaisePropertyChanged("VmName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VmUUID {
            get {
                return this.VmUUIDField;
            }
            set {
                if ((object.ReferenceEquals(this.VmUUIDField, value) != true)) {
                    this.VmUUIDField = value;
                    this.RaisePropertyChanged("VmUUID");
                }
            }
        }
    }
}
