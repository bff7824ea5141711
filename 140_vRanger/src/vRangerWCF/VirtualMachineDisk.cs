/*
 * Carries the description of one virtual machine disk across a WCF data contract: file names,
 * datastore references, bus and unit placement, capacity, change and content identifiers, disk
 * type and disk mode. Each value sits in a private field that its public property reads directly.
 * Each setter stores the value and raises PropertyChanged only when it differs from the stored
 * one. Elements that the contract does not declare are kept in ExtensionData during
 * deserialization and written back on serialization, so a round trip keeps them. Two nested enums
 * give the allowed disk types and disk modes.
 */
namespace vRanger.vRangerWCF {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineDisk", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Facade.Virtu" +
        "alMachine")]
    public class VirtualMachineDisk : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        /// <summary>
        /// Excluded from [Serializable] serialization; the data contract serializer reaches this
        /// value only through the ExtensionData property of IExtensibleDataObject.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        /// <summary>
        /// These fields are plain storage: writing one directly bypasses the setter's change check
        /// and raises no PropertyChanged event, so code outside the properties should assign
        /// through them.
        /// </summary>
        private string _changeIDField;

        private string _contentIDField;

        private System.Guid _diskIdField;

        private bool _thinProvisionedField;

        private string BaseFlatFileNamek__BackingFieldField;

        private string BaseStubFileNamek__BackingFieldField;

        private int BusNumberk__BackingFieldField;

        private long CapacityInKBk__BackingFieldField;

        private string DatastoreIDk__BackingFieldField;

        private string DatastoreVirtualizationObjectRefIDk__BackingFieldField;

        private int DeviceKeyk__BackingFieldField;

        private string[] DiskLayoutFilesk__BackingFieldField;

        /// <summary>
        /// Neither enum field is initialised, so a new instance holds value 0 in both: DiskMode
        /// reads as unset and DiskType reads as PhysicalRdm until a setter or deserialization
        /// assigns them.
        /// </summary>
        private vRanger.vRangerWCF.VirtualMachineDisk.VirtualMachineVirtualDiskModes DiskModek__BackingFieldField;

        private vRanger.vRangerWCF.VirtualMachineDisk.VirtualMachineDiskTypes DiskTypek__BackingFieldField;

        private string FlatFileNamek__BackingFieldField;

        private string FriendlyNamek__BackingFieldField;

        private string SCSIIDk__BackingFieldField;

        private string StubFileNamek__BackingFieldField;

        private int UnitNumberk__BackingFieldField;

        /// <summary>
        /// Hidden from property grids. On deserialization the serializer fills this with any
        /// incoming elements it did not match to a data member, and it emits them again when this
        /// object is serialized.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        /// <summary>
        /// IsRequired=true makes deserialization throw when the element is absent, and serializing
        /// writes it even when it is null. The setter compares references, not contents: assigning
        /// the same string instance raises nothing, but assigning an equal string held in a
        /// different instance still raises "_changeID".
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _changeID {
            get {
                return this._changeIDField;
            }
            set {
                if ((object.ReferenceEquals(this._changeIDField, value) != true)) {
                    this._changeIDField = value;
                    this.RaisePropertyChanged("_changeID");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _contentID {
            get {
                return this._contentIDField;
            }
            set {
                if ((object.ReferenceEquals(this._contentIDField, value) != true)) {
                    this._contentIDField = value;
                    this.RaisePropertyChanged("_contentID");
                }
            }
        }

        /// <summary>
        /// Guid.Equals compares the 128-bit value, so reassigning the same identifier raises no
        /// event. An all-zero Guid is the field's default before any assignment.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid _diskId {
            get {
                return this._diskIdField;
            }
            set {
                if ((this._diskIdField.Equals(value) != true)) {
                    this._diskIdField = value;
                    this.RaisePropertyChanged("_diskId");
                }
            }
        }

        /// <summary>
        /// bool.Equals compares values, so only an actual flip from false to true or back raises
        /// "_thinProvisioned".
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool _thinProvisioned {
            get {
                return this._thinProvisionedField;
            }
            set {
                if ((this._thinProvisionedField.Equals(value) != true)) {
                    this._thinProvisionedField = value;
                    this.RaisePropertyChanged("_thinProvisioned");
                }
            }
        }

        /// <summary>
        /// The Name argument, not the property name, sets the wire element, here
        /// "&lt;BaseFlatFileName&gt;k__BackingField". Renaming the property changes only the string
        /// raised in PropertyChanged; changing Name breaks matching with the other end, and because
        /// the member is required, that deserialization throws.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Name="<BaseFlatFileName>k__BackingField")]
        public string BaseFlatFileNamek__BackingField {
            get {
                return this.BaseFlatFileNamek__BackingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.BaseFlatFileNamek__BackingFieldField, value) != true)) {
                    this.BaseFlatFileNamek__BackingFieldField = value;
                    this.RaisePropertyChanged("BaseFlatFileNamek__BackingField");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Name="<BaseStubFileName>k__BackingField")]
        public string BaseStubFileNamek__BackingField {
            get {
                return this.BaseStubFileNamek__BackingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.BaseStubFileNamek__BackingFieldField, value) != true)) {
                    this.BaseStubFileNamek__BackingFieldField = value;
                    this.RaisePropertyChanged("BaseStubFileNamek__BackingField");
                }
            }
        }

        /// <summary>
        /// Value comparison on int: setting 0 on a fresh instance raises nothing, because the field
        /// already holds 0.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Name="<BusNumber>k__BackingField")]
        public int BusNumberk__BackingField {
            get {
                return this.BusNumberk__BackingFieldField;
            }
            set {
                if ((this.BusNumberk__BackingFieldField.Equals(value) != true)) {
                    this.BusNumberk__BackingFieldField = value;
                    this.RaisePropertyChanged("BusNumberk__BackingField");
                }
            }
        }

        /// <summary>
        /// A long keeps the kilobyte count from overflowing for disks beyond the int range, about 2
        /// TB expressed in KB.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Name="<CapacityInKB>k__BackingField")]
        public long CapacityInKBk__BackingField {
            get {
                return this.CapacityInKBk__BackingFieldField;
            }
            set {
                if ((this.CapacityInKBk__BackingFieldField.Equals(value) != true)) {
                    this.CapacityInKBk__BackingFieldField = value;
                    this.RaisePropertyChanged("CapacityInKBk__BackingField");
                }
            }
        }

        /// <summary>
        /// Same reference-compare rule as the other strings; null is a legal value here and
        /// compares equal to a null field, so the first null assignment raises nothing.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Name="<DatastoreID>k__BackingField")]
        public string DatastoreIDk__BackingField {
            get {
                return this.DatastoreIDk__BackingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.DatastoreIDk__BackingFieldField, value) != true)) {
                    this.DatastoreIDk__BackingFieldField = value;
                    this.RaisePropertyChanged("DatastoreIDk__BackingField");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Name="<DatastoreVirtualizationObjectRefID>k__BackingField")]
        public string DatastoreVirtualizationObjectRefIDk__BackingField {
            get {
                return this.DatastoreVirtualizationObjectRefIDk__BackingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.DatastoreVirtualizationObjectRefIDk__BackingFieldField, value) != true)) {
                    this.DatastoreVirtualizationObjectRefIDk__BackingFieldField = value;
                    this.RaisePropertyChanged("DatastoreVirtualizationObjectRefIDk__BackingField");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Name="<DeviceKey>k__BackingField")]
        public int DeviceKeyk__BackingField {
            get {
                return this.DeviceKeyk__BackingFieldField;
            }
            set {
                if ((this.DeviceKeyk__BackingFieldField.Equals(value) != true)) {
                    this.DeviceKeyk__BackingFieldField = value;
                    this.RaisePropertyChanged("DeviceKeyk__BackingField");
                }
            }
        }

        /// <summary>
        /// Reference comparison on the array: changing elements in place raises no event, while
        /// assigning a new array with identical contents does. A null or empty array still
        /// satisfies IsRequired, since only the element's presence is checked.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Name="<DiskLayoutFiles>k__BackingField")]
        public string[] DiskLayoutFilesk__BackingField {
            get {
                return this.DiskLayoutFilesk__BackingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.DiskLayoutFilesk__BackingFieldField, value) != true)) {
                    this.DiskLayoutFilesk__BackingFieldField = value;
                    this.RaisePropertyChanged("DiskLayoutFilesk__BackingField");
                }
            }
        }

        /// <summary>
        /// Enum Equals compares the underlying value, so assigning a different member is required
        /// to raise "DiskModek__BackingField".
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Name="<DiskMode>k__BackingField")]
        public vRanger.vRangerWCF.VirtualMachineDisk.VirtualMachineVirtualDiskModes DiskModek__BackingField {
            get {
                return this.DiskModek__BackingFieldField;
            }
            set {
                if ((this.DiskModek__BackingFieldField.Equals(value) != true)) {
                    this.DiskModek__BackingFieldField = value;
                    this.RaisePropertyChanged("DiskModek__BackingField");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Name="<DiskType>k__BackingField")]
        public vRanger.vRangerWCF.VirtualMachineDisk.VirtualMachineDiskTypes DiskTypek__BackingField {
            get {
                return this.DiskTypek__BackingFieldField;
            }
            set {
                if ((this.DiskTypek__BackingFieldField.Equals(value) != true)) {
                    this.DiskTypek__BackingFieldField = value;
                    this.RaisePropertyChanged("DiskTypek__BackingField");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Name="<FlatFileName>k__BackingField")]
        public string FlatFileNamek__BackingField {
            get {
                return this.FlatFileNamek__BackingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.FlatFileNamek__BackingFieldField, value) != true)) {
                    this.FlatFileNamek__BackingFieldField = value;
                    this.RaisePropertyChanged("FlatFileNamek__BackingField");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Name="<FriendlyName>k__BackingField")]
        public string FriendlyNamek__BackingField {
            get {
                return this.FriendlyNamek__BackingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.FriendlyNamek__BackingFieldField, value) != true)) {
                    this.FriendlyNamek__BackingFieldField = value;
                    this.RaisePropertyChanged("FriendlyNamek__BackingField");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Name="<SCSIID>k__BackingField")]
        public string SCSIIDk__BackingField {
            get {
                return this.SCSIIDk__BackingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.SCSIIDk__BackingFieldField, value) != true)) {
                    this.SCSIIDk__BackingFieldField = value;
                    this.RaisePropertyChanged("SCSIIDk__BackingField");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Name="<StubFileName>k__BackingField")]
        public string StubFileNamek__BackingField {
            get {
                return this.StubFileNamek__BackingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.StubFileNamek__BackingFieldField, value) != true)) {
                    this.StubFileNamek__BackingFieldField = value;
                    this.RaisePropertyChanged("StubFileNamek__BackingField");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Name="<UnitNumber>k__BackingField")]
        public int UnitNumberk__BackingField {
            // Like every getter here, returns the stored field directly, with no default
            // substitution or range check; a negative unit number passes through unchanged.
            get {
                return this.UnitNumberk__BackingFieldField;
            }
            set {
                if ((this.UnitNumberk__BackingFieldField.Equals(value) != true)) {
                    this.UnitNumberk__BackingFieldField = value;
                    this.RaisePropertyChanged("UnitNumberk__BackingField");
                }
            }
        }

        /// <summary>
        /// Raised with the property name as PropertyChangedEventArgs.PropertyName, so binding code
        /// that listens here must match names such as "SCSIIDk__BackingField" exactly.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null test and the call cannot cause a NullReferenceException.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// The contract name includes the outer type name
        /// ("VirtualMachineDisk.VirtualMachineDiskTypes") and must match the other end's contract.
        /// EnumMember with no Value sends each member's name as text, so renaming a member changes
        /// what goes on the wire, while the numbers stay local.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [global::System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineDisk.VirtualMachineDiskTypes", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Facade.Virtu" +
            "alMachine")]
        public enum VirtualMachineDiskTypes {
            
            /// <summary>
            /// As the zero value, PhysicalRdm is also what an unassigned DiskType field holds.
            /// </summary>
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            PhysicalRdm = 0,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            VirtualRdm = 1,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            Virtual = 2,
        }
        
        /// <summary>
        /// Lowercase and underscored member names are sent as written, for example
        /// independent_nonpersistent, so they must not be renamed to match C# naming style.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [global::System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineDisk.VirtualMachineVirtualDiskModes", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Facade.Virtu" +
            "alMachine")]
        public enum VirtualMachineVirtualDiskModes {
            
            /// <summary>
            /// Zero is the default for the DiskMode field, so a disk whose mode was never assigned
            /// reports unset rather than a real mode.
            /// </summary>
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            unset = 0,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            persistent = 1,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            independent_persistent = 2,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            independent_nonpersistent = 3,
            
            /// <summary>
            /// Receiving a name not listed in this enum makes deserialization fail, so a new mode
            /// on the other end needs a matching member here.
            /// </summary>
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            unsupported = 4,
        }
    }
}
