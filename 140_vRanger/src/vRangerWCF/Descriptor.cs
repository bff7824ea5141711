/*
 * Defines a serializable data contract in the service's Common namespace that carries only an Id
 * plus any unknown members it receives, and reports Id changes through INotifyPropertyChanged.
 * IsReference=true makes the data contract serializer write each instance once and refer back to
 * it afterwards, so shared or cyclic object graphs survive a round trip. The KnownType list names
 * the types the serializer will accept wherever a Descriptor is declared.
 */
namespace vRanger.vRangerWCF {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Descriptor", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common", IsReference=true)]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.Schedule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.CatalogSearch))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ConfigOptionsBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ConfigOptionsLinuxFLR))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ConfigOptionsLicense))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ConfigOptionsResources))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ConfigOptionsTimeout))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ConfigOptionsCatalog))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ConfigOptionsDatabase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ConfigOptionsGeneral))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ConfigOptionsEmail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.Virtualization))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.Network))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.Snapshot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.VirtualMachineConfig))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.Entity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.VMEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.HostEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.BackupGroupEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.BackupGroupMemberEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.Datastore))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.SavePoint))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ManifestFile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ConfigOptionsAddressBook))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.Connection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.JobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.RestoreJobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ReplicationJobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.BackupJobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.Job))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.Task))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.TaskStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.VMRestoreTask))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.VMReplicationTask))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.VMBackupTask))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.RestoreJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ReplicationJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.BackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.Repository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.CifsRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.FtpRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.S3Repository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.SftpRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.NfsRepository))]
    public class Descriptor : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        // Holds members from incoming data that this contract does not define, so they are written
        // back out when the object is serialized again. NonSerialized keeps it out of
        // [Serializable] binary formatting.
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        // Backing field for Id. OptionalField lets binary deserialization succeed on data that
        // lacks it, leaving the field null.
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdField;
        
        // Required by IExtensibleDataObject; Browsable(false) hides it from property grids.
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        // Serialized under the name Id. The setter raises PropertyChanged only when the new value
        // is a different string instance, so an equal string held in another instance still raises
        // it, while assigning the same instance does not.
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                if ((object.ReferenceEquals(this.IdField, value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        // Raised by RaisePropertyChanged, carrying the changed property's name, after Id changes.
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        // Copies the handler to a local before the null check, so an unsubscribe on another thread
        // between the check and the call cannot leave a null delegate to invoke. With no
        // subscribers, nothing happens.
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
