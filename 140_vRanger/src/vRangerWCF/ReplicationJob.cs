using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace vRanger.vRangerWCF
{


    /// <summary>
    /// Replication Job
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "ReplicationJob", Namespace = "http://schemas.datacontract.org/2004/07/vRanger.API.Services.JobService.Replication", IsReference = true)]
    [SerializableAttribute()]
    public class ReplicationJob : vRanger.vRangerWCF.Job
    {

        [OptionalFieldAttribute()]
        private string CIDXmlField;

        [OptionalFieldAttribute()]
        private vRanger.vRangerWCF.ReplicationDiskMapping[] DiskMappingsField;

        [OptionalFieldAttribute()]
        private string InventoryNodeNameField;

        [OptionalFieldAttribute()]
        private string InventoryNodeVirtualizationObjectIdField;

        [OptionalFieldAttribute()]
        private vRanger.vRangerWCF.ReplicationNetworkMapping[] NetworkMappingsField;

        [OptionalFieldAttribute()]
        private string PrimaryTargetDatastoreUuidField;

        [OptionalFieldAttribute()]
        private string ReplicaTemplateNameField;

        [OptionalFieldAttribute()]
        private vRanger.vRangerWCF.ReplicationFlags ReplicationFlagTypeField;

        [OptionalFieldAttribute()]
        private vRanger.vRangerWCF.ReplicationTypes ReplicationTechnologyTypeField;

        [OptionalFieldAttribute()]
        private string SeededVirtualMachineUuidField;

        [OptionalFieldAttribute()]
        private System.Guid SourceConnectionIdField;

        [OptionalFieldAttribute()]
        private string SourceVirtualMachineUuidField;

        [OptionalFieldAttribute()]
        private System.Guid TargetHostConnectionIdField;

        [OptionalFieldAttribute()]
        private System.Guid TargetVcConnectionIdField;

        [OptionalFieldAttribute()]
        private string TargetVirtualMachineUuidField;

        /// <summary>
        /// CID Xml
        /// </summary>
        [DataMemberAttribute()]
        public string CIDXml
        {
            get
            {
                return this.CIDXmlField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CIDXmlField, value) != true))
                {
                    this.CIDXmlField = value;
                    this.RaisePropertyChanged("CIDXml");
                }
            }
        }

        /// <summary>
        /// Disk Mapping
        /// </summary>
        [DataMemberAttribute()]
        public vRanger.vRangerWCF.ReplicationDiskMapping[] DiskMappings
        {
            get
            {
                return this.DiskMappingsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.DiskMappingsField, value) != true))
                {
                    this.DiskMappingsField = value;
                    this.RaisePropertyChanged("DiskMappings");
                }
            }
        }

        /// <summary>
        /// Inventory Node Name
        /// </summary>
        [DataMemberAttribute()]
        public string InventoryNodeName
        {
            get
            {
                return this.InventoryNodeNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.InventoryNodeNameField, value) != true))
                {
                    this.InventoryNodeNameField = value;
                    this.RaisePropertyChanged("InventoryNodeName");
                }
            }
        }

        /// <summary>
        /// Inventory node virtualization object id
        /// </summary>
        [DataMemberAttribute()]
        public string InventoryNodeVirtualizationObjectId
        {
            get
            {
                return this.InventoryNodeVirtualizationObjectIdField;
            }
            set
            {
                if ((object.ReferenceEquals(this.InventoryNodeVirtualizationObjectIdField, value) != true))
                {
                    this.InventoryNodeVirtualizationObjectIdField = value;
                    this.RaisePropertyChanged("InventoryNodeVirtualizationObjectId");
                }
            }
        }

        /// <summary>
        /// Network Mapping
        /// </summary>
        [DataMemberAttribute()]
        public vRanger.vRangerWCF.ReplicationNetworkMapping[] NetworkMappings
        {
            get
            {
                return this.NetworkMappingsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.NetworkMappingsField, value) != true))
                {
                    this.NetworkMappingsField = value;
                    this.RaisePropertyChanged("NetworkMappings");
                }
            }
        }

        /// <summary>
        /// Primary target datastore UUID
        /// </summary>
        [DataMemberAttribute()]
        public string PrimaryTargetDatastoreUuid
        {
            get
            {
                return this.PrimaryTargetDatastoreUuidField;
            }
            set
            {
                if ((object.ReferenceEquals(this.PrimaryTargetDatastoreUuidField, value) != true))
                {
                    this.PrimaryTargetDatastoreUuidField = value;
                    this.RaisePropertyChanged("PrimaryTargetDatastoreUuid");
                }
            }
        }

        /// <summary>
        /// Replica Template Name
        /// </summary>
        [DataMemberAttribute()]
        public string ReplicaTemplateName
        {
            get
            {
                return this.ReplicaTemplateNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReplicaTemplateNameField, value) != true))
                {
                    this.ReplicaTemplateNameField = value;
                    this.RaisePropertyChanged("ReplicaTemplateName");
                }
            }
        }

        /// <summary>
        /// Replication Flag Type
        /// </summary>
        [DataMemberAttribute()]
        public vRanger.vRangerWCF.ReplicationFlags ReplicationFlagType
        {
            get
            {
                return this.ReplicationFlagTypeField;
            }
            set
            {
                if ((this.ReplicationFlagTypeField.Equals(value) != true))
                {
                    this.ReplicationFlagTypeField = value;
                    this.RaisePropertyChanged("ReplicationFlagType");
                }
            }
        }

        /// <summary>
        /// Replication Technology Type
        /// </summary>
        [DataMemberAttribute()]
        public vRanger.vRangerWCF.ReplicationTypes ReplicationTechnologyType
        {
            get
            {
                return this.ReplicationTechnologyTypeField;
            }
            set
            {
                if ((this.ReplicationTechnologyTypeField.Equals(value) != true))
                {
                    this.ReplicationTechnologyTypeField = value;
                    this.RaisePropertyChanged("ReplicationTechnologyType");
                }
            }
        }

        /// <summary>
        /// Seeded VM Id
        /// </summary>
        [DataMemberAttribute()]
        public string SeededVirtualMachineUuid
        {
            get
            {
                return this.SeededVirtualMachineUuidField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SeededVirtualMachineUuidField, value) != true))
                {
                    this.SeededVirtualMachineUuidField = value;
                    this.RaisePropertyChanged("SeededVirtualMachineUuid");
                }
            }
        }

        /// <summary>
        /// Source connection id
        /// </summary>
        [DataMemberAttribute()]
        public System.Guid SourceConnectionId
        {
            get
            {
                return this.SourceConnectionIdField;
            }
            set
            {
                if ((this.SourceConnectionIdField.Equals(value) != true))
                {
                    this.SourceConnectionIdField = value;
                    this.RaisePropertyChanged("SourceConnectionId");
                }
            }
        }

        /// <summary>
        /// Source virtual machine UUID
        /// </summary>
        [DataMemberAttribute()]
        public string SourceVirtualMachineUuid
        {
            get
            {
                return this.SourceVirtualMachineUuidField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SourceVirtualMachineUuidField, value) != true))
                {
                    this.SourceVirtualMachineUuidField = value;
                    this.RaisePropertyChanged("SourceVirtualMachineUuid");
                }
            }
        }

        /// <summary>
        /// Target host connection id
        /// </summary>
        [DataMemberAttribute()]
        public System.Guid TargetHostConnectionId
        {
            get
            {
                return this.TargetHostConnectionIdField;
            }
            set
            {
                if ((this.TargetHostConnectionIdField.Equals(value) != true))
                {
                    this.TargetHostConnectionIdField = value;
                    this.RaisePropertyChanged("TargetHostConnectionId");
                }
            }
        }

        /// <summary>
        /// Target virtual center connection id
        /// </summary>
        [DataMemberAttribute()]
        public System.Guid TargetVcConnectionId
        {
            get
            {
                return this.TargetVcConnectionIdField;
            }
            set
            {
                if ((this.TargetVcConnectionIdField.Equals(value) != true))
                {
                    this.TargetVcConnectionIdField = value;
                    this.RaisePropertyChanged("TargetVcConnectionId");
                }
            }
        }

        /// <summary>
        /// Target virtual machine UUID
        /// </summary>
        [DataMemberAttribute()]
        public string TargetVirtualMachineUuid
        {
            get
            {
                return this.TargetVirtualMachineUuidField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TargetVirtualMachineUuidField, value) != true))
                {
                    this.TargetVirtualMachineUuidField = value;
                    this.RaisePropertyChanged("TargetVirtualMachineUuid");
                }
            }
        }
    }
}
