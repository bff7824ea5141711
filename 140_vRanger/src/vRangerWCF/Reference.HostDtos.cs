namespace vRanger.vRangerWCF {


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Runtime.Serialization.DataContractAttribute(Name="HostSystemNodeDTO", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Facade.DTO")]
public class HostSystemNodeDTO : InventoryNodeDTO {

    private ClientConnectionState _clientConnectionStateField;

    private HostConnectionStateTypes _connectionStateField;

    private DatastoreDTO[] _datastoresField;

    private HostFirewallRulesetDTO[] _firewallRulesField;

    private NetworkDTO[] _networksField;

    private System.Net.IPAddress[] _serviceConsoleNicIPsField;

    private string[] _virtualMachineVirtualizationObjectRefIDsField;

    private VirtualMachineNodeDTO[] _virtualMachinesField;

    private string DnsConfigHostNamek__BackingFieldField;

    private string DomainNamek__BackingFieldField;

    private bool InMaintenanceModek__BackingFieldField;

    private int NumCPUCoresk__BackingFieldField;

    private int NumCPUPackagesk__BackingFieldField;

    private string ProductLineIdk__BackingFieldField;

    private ResourcePoolNodeDTO ResourcePoolk__BackingFieldField;

    private FolderNodeDTO VMFolderk__BackingFieldField;

    private string Versionk__BackingFieldField;

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public ClientConnectionState _clientConnectionState {
        get {
            return this._clientConnectionStateField;
        }
        set {
            if ((this._clientConnectionStateField.Equals(value) != true)) {
                this._clientConnectionStateField = value;
                this.RaisePropertyChanged("_clientConnectionState");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public HostConnectionStateTypes _connectionState {
        get {
            return this._connectionStateField;
        }
        set {
            if ((this._connectionStateField.Equals(value) != true)) {
                this._connectionStateField = value;
                this.RaisePropertyChanged("_connectionState");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public DatastoreDTO[] _datastores {
        get {
            return this._datastoresField;
        }
        set {
            if ((object.ReferenceEquals(this._datastoresField, value) != true)) {
                this._datastoresField = value;
                this.RaisePropertyChanged("_datastores");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public HostFirewallRulesetDTO[] _firewallRules {
        get {
            return this._firewallRulesField;
        }
        set {
            if ((object.ReferenceEquals(this._firewallRulesField, value) != true)) {
                this._firewallRulesField = value;
                this.RaisePropertyChanged("_firewallRules");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public NetworkDTO[] _networks {
        get {
            return this._networksField;
        }
        set {
            if ((object.ReferenceEquals(this._networksField, value) != true)) {
                this._networksField = value;
                this.RaisePropertyChanged("_networks");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public System.Net.IPAddress[] _serviceConsoleNicIPs {
        get {
            return this._serviceConsoleNicIPsField;
        }
        set {
            if ((object.ReferenceEquals(this._serviceConsoleNicIPsField, value) != true)) {
                this._serviceConsoleNicIPsField = value;
                this.RaisePropertyChanged("_serviceConsoleNicIPs");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public string[] _virtualMachineVirtualizationObjectRefIDs {
        get {
            return this._virtualMachineVirtualizationObjectRefIDsField;
        }
        set {
            if ((object.ReferenceEquals(this._virtualMachineVirtualizationObjectRefIDsField, value) != true)) {
                this._virtualMachineVirtualizationObjectRefIDsField = value;
                this.RaisePropertyChanged("_virtualMachineVirtualizationObjectRefIDs");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public VirtualMachineNodeDTO[] _virtualMachines {
        get {
            return this._virtualMachinesField;
        }
        set {
            if ((object.ReferenceEquals(this._virtualMachinesField, value) != true)) {
                this._virtualMachinesField = value;
                this.RaisePropertyChanged("_virtualMachines");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(Name="<DnsConfigHostName>k__BackingField", IsRequired=true)]
    public string DnsConfigHostNamek__BackingField {
        get {
            return this.DnsConfigHostNamek__BackingFieldField;
        }
        set {
            if ((object.ReferenceEquals(this.DnsConfigHostNamek__BackingFieldField, value) != true)) {
                this.DnsConfigHostNamek__BackingFieldField = value;
                this.RaisePropertyChanged("DnsConfigHostNamek__BackingField");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(Name="<DomainName>k__BackingField", IsRequired=true)]
    public string DomainNamek__BackingField {
        get {
            return this.DomainNamek__BackingFieldField;
        }
        set {
            if ((object.ReferenceEquals(this.DomainNamek__BackingFieldField, value) != true)) {
                this.DomainNamek__BackingFieldField = value;
                this.RaisePropertyChanged("DomainNamek__BackingField");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(Name="<InMaintenanceMode>k__BackingField", IsRequired=true)]
    public bool InMaintenanceModek__BackingField {
        get {
            return this.InMaintenanceModek__BackingFieldField;
        }
        set {
            if ((this.InMaintenanceModek__BackingFieldField.Equals(value) != true)) {
                this.InMaintenanceModek__BackingFieldField = value;
                this.RaisePropertyChanged("InMaintenanceModek__BackingField");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(Name="<NumCPUCores>k__BackingField", IsRequired=true)]
    public int NumCPUCoresk__BackingField {
        get {
            return this.NumCPUCoresk__BackingFieldField;
        }
        set {
            if ((this.NumCPUCoresk__BackingFieldField.Equals(value) != true)) {
                this.NumCPUCoresk__BackingFieldField = value;
                this.RaisePropertyChanged("NumCPUCoresk__BackingField");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(Name="<NumCPUPackages>k__BackingField", IsRequired=true)]
    public int NumCPUPackagesk__BackingField {
        get {
            return this.NumCPUPackagesk__BackingFieldField;
        }
        set {
            if ((this.NumCPUPackagesk__BackingFieldField.Equals(value) != true)) {
                this.NumCPUPackagesk__BackingFieldField = value;
                this.RaisePropertyChanged("NumCPUPackagesk__BackingField");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(Name="<ProductLineId>k__BackingField", IsRequired=true)]
    public string ProductLineIdk__BackingField {
        get {
            return this.ProductLineIdk__BackingFieldField;
        }
        set {
            if ((object.ReferenceEquals(this.ProductLineIdk__BackingFieldField, value) != true)) {
                this.ProductLineIdk__BackingFieldField = value;
                this.RaisePropertyChanged("ProductLineIdk__BackingField");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(Name="<ResourcePool>k__BackingField", IsRequired=true)]
    public ResourcePoolNodeDTO ResourcePoolk__BackingField {
        get {
            return this.ResourcePoolk__BackingFieldField;
        }
        set {
            if ((object.ReferenceEquals(this.ResourcePoolk__BackingFieldField, value) != true)) {
                this.ResourcePoolk__BackingFieldField = value;
                this.RaisePropertyChanged("ResourcePoolk__BackingField");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(Name="<VMFolder>k__BackingField", IsRequired=true)]
    public FolderNodeDTO VMFolderk__BackingField {
        get {
            return this.VMFolderk__BackingFieldField;
        }
        set {
            if ((object.ReferenceEquals(this.VMFolderk__BackingFieldField, value) != true)) {
                this.VMFolderk__BackingFieldField = value;
                this.RaisePropertyChanged("VMFolderk__BackingField");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(Name="<Version>k__BackingField", IsRequired=true)]
    public string Versionk__BackingField {
        get {
            return this.Versionk__BackingFieldField;
        }
        set {
            if ((object.ReferenceEquals(this.Versionk__BackingFieldField, value) != true)) {
                this.Versionk__BackingFieldField = value;
                this.RaisePropertyChanged("Versionk__BackingField");
            }
        }
    }
}


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Runtime.Serialization.DataContractAttribute(Name="HostFirewallRulesetDTO", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Facade.DTO")]
public class HostFirewallRulesetDTO : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

    [System.NonSerializedAttribute()]
    private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

    private bool Enabledk__BackingFieldField;

    private string Keyk__BackingFieldField;

    private string Labelk__BackingFieldField;

    private bool Requiredk__BackingFieldField;

    private string Servicek__BackingFieldField;

    [global::System.ComponentModel.BrowsableAttribute(false)]
    public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
        get {
            return this.extensionDataField;
        }
        set {
            this.extensionDataField = value;
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(Name="<Enabled>k__BackingField", IsRequired=true)]
    public bool Enabledk__BackingField {
        get {
            return this.Enabledk__BackingFieldField;
        }
        set {
            if ((this.Enabledk__BackingFieldField.Equals(value) != true)) {
                this.Enabledk__BackingFieldField = value;
                this.RaisePropertyChanged("Enabledk__BackingField");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(Name="<Key>k__BackingField", IsRequired=true)]
    public string Keyk__BackingField {
        get {
            return this.Keyk__BackingFieldField;
        }
        set {
            if ((object.ReferenceEquals(this.Keyk__BackingFieldField, value) != true)) {
                this.Keyk__BackingFieldField = value;
                this.RaisePropertyChanged("Keyk__BackingField");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(Name="<Label>k__BackingField", IsRequired=true)]
    public string Labelk__BackingField {
        get {
            return this.Labelk__BackingFieldField;
        }
        set {
            if ((object.ReferenceEquals(this.Labelk__BackingFieldField, value) != true)) {
                this.Labelk__BackingFieldField = value;
                this.RaisePropertyChanged("Labelk__BackingField");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(Name="<Required>k__BackingField", IsRequired=true)]
    public bool Requiredk__BackingField {
        get {
            return this.Requiredk__BackingFieldField;
        }
        set {
            if ((this.Requiredk__BackingFieldField.Equals(value) != true)) {
                this.Requiredk__BackingFieldField = value;
                this.RaisePropertyChanged("Requiredk__BackingField");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(Name="<Service>k__BackingField", IsRequired=true)]
    public string Servicek__BackingField {
        get {
            return this.Servicek__BackingFieldField;
        }
        set {
            if ((object.ReferenceEquals(this.Servicek__BackingFieldField, value) != true)) {
                this.Servicek__BackingFieldField = value;
                this.RaisePropertyChanged("Servicek__BackingField");
            }
        }
    }

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected void RaisePropertyChanged(string propertyName) {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
        if ((propertyChanged != null)) {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Runtime.Serialization.DataContractAttribute(Name="NetworkDTO", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Facade.DTO")]
public class NetworkDTO : VirtualizationDTO {

    private bool Accessiblek__BackingFieldField;

    private string[] HostSystemVirtualizationObjectRefIDsk__BackingFieldField;

    [System.Runtime.Serialization.DataMemberAttribute(Name="<Accessible>k__BackingField", IsRequired=true)]
    public bool Accessiblek__BackingField {
        get {
            return this.Accessiblek__BackingFieldField;
        }
        set {
            if ((this.Accessiblek__BackingFieldField.Equals(value) != true)) {
                this.Accessiblek__BackingFieldField = value;
                this.RaisePropertyChanged("Accessiblek__BackingField");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(Name="<HostSystemVirtualizationObjectRefIDs>k__BackingField", IsRequired=true)]
    public string[] HostSystemVirtualizationObjectRefIDsk__BackingField {
        get {
            return this.HostSystemVirtualizationObjectRefIDsk__BackingFieldField;
        }
        set {
            if ((object.ReferenceEquals(this.HostSystemVirtualizationObjectRefIDsk__BackingFieldField, value) != true)) {
                this.HostSystemVirtualizationObjectRefIDsk__BackingFieldField = value;
                this.RaisePropertyChanged("HostSystemVirtualizationObjectRefIDsk__BackingField");
            }
        }
    }
}


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Runtime.Serialization.DataContractAttribute(Name="ResourcePoolNodeDTO", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Facade.DTO")]
public class ResourcePoolNodeDTO : InventoryNodeDTO {

    private string[] VirtualMachineVirtualizationObjectRefIDsk__BackingFieldField;

    [System.Runtime.Serialization.DataMemberAttribute(Name="<VirtualMachineVirtualizationObjectRefIDs>k__BackingField", IsRequired=true)]
    public string[] VirtualMachineVirtualizationObjectRefIDsk__BackingField {
        get {
            return this.VirtualMachineVirtualizationObjectRefIDsk__BackingFieldField;
        }
        set {
            if ((object.ReferenceEquals(this.VirtualMachineVirtualizationObjectRefIDsk__BackingFieldField, value) != true)) {
                this.VirtualMachineVirtualizationObjectRefIDsk__BackingFieldField = value;
                this.RaisePropertyChanged("VirtualMachineVirtualizationObjectRefIDsk__BackingField");
            }
        }
    }
}


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Runtime.Serialization.DataContractAttribute(Name="SnapshotDTO", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Facade.DTO")]
public class SnapshotDTO : VirtualizationDTO {

    private string DescriptionPatternField;

    private SnapshotDTO[] _childrenField;

    private System.DateTime _createTimeField;

    private string _descriptionField;

    private string _powerStateField;

    private bool _quiescedField;

    private SnapshotType _typeField;

    private VirtualMachineConfigInfo1 _vmConfigInfoField;

    private VirtualMachineConfigInfo _vmConfigInfo40Field;

    private string _vmVirtualizationObjectRefIDField;

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public string DescriptionPattern {
        get {
            return this.DescriptionPatternField;
        }
        set {
            if ((object.ReferenceEquals(this.DescriptionPatternField, value) != true)) {
                this.DescriptionPatternField = value;
                this.RaisePropertyChanged("DescriptionPattern");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public SnapshotDTO[] _children {
        get {
            return this._childrenField;
        }
        set {
            if ((object.ReferenceEquals(this._childrenField, value) != true)) {
                this._childrenField = value;
                this.RaisePropertyChanged("_children");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public System.DateTime _createTime {
        get {
            return this._createTimeField;
        }
        set {
            if ((this._createTimeField.Equals(value) != true)) {
                this._createTimeField = value;
                this.RaisePropertyChanged("_createTime");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public string _description {
        get {
            return this._descriptionField;
        }
        set {
            if ((object.ReferenceEquals(this._descriptionField, value) != true)) {
                this._descriptionField = value;
                this.RaisePropertyChanged("_description");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public string _powerState {
        get {
            return this._powerStateField;
        }
        set {
            if ((object.ReferenceEquals(this._powerStateField, value) != true)) {
                this._powerStateField = value;
                this.RaisePropertyChanged("_powerState");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public bool _quiesced {
        get {
            return this._quiescedField;
        }
        set {
            if ((this._quiescedField.Equals(value) != true)) {
                this._quiescedField = value;
                this.RaisePropertyChanged("_quiesced");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public SnapshotType _type {
        get {
            return this._typeField;
        }
        set {
            if ((this._typeField.Equals(value) != true)) {
                this._typeField = value;
                this.RaisePropertyChanged("_type");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public VirtualMachineConfigInfo1 _vmConfigInfo {
        get {
            return this._vmConfigInfoField;
        }
        set {
            if ((object.ReferenceEquals(this._vmConfigInfoField, value) != true)) {
                this._vmConfigInfoField = value;
                this.RaisePropertyChanged("_vmConfigInfo");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public VirtualMachineConfigInfo _vmConfigInfo40 {
        get {
            return this._vmConfigInfo40Field;
        }
        set {
            if ((object.ReferenceEquals(this._vmConfigInfo40Field, value) != true)) {
                this._vmConfigInfo40Field = value;
                this.RaisePropertyChanged("_vmConfigInfo40");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public string _vmVirtualizationObjectRefID {
        get {
            return this._vmVirtualizationObjectRefIDField;
        }
        set {
            if ((object.ReferenceEquals(this._vmVirtualizationObjectRefIDField, value) != true)) {
                this._vmVirtualizationObjectRefIDField = value;
                this.RaisePropertyChanged("_vmVirtualizationObjectRefID");
            }
        }
    }
}


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineAdapter", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Facade.VirtualMachine")]
public class VirtualMachineAdapter : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

    [System.NonSerializedAttribute()]
    private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

    private string LabelField;

    private string NameField;

    private int keyk__BackingFieldField;

    private string addressTypeFieldField;

    private string macAddressFieldField;

    private bool wakeOnLanEnabledFieldField;

    private bool wakeOnLanEnabledFieldSpecifiedField;

    [global::System.ComponentModel.BrowsableAttribute(false)]
    public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
        get {
            return this.extensionDataField;
        }
        set {
            this.extensionDataField = value;
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public string Label {
        get {
            return this.LabelField;
        }
        set {
            if ((object.ReferenceEquals(this.LabelField, value) != true)) {
                this.LabelField = value;
                this.RaisePropertyChanged("Label");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public string Name {
        get {
            return this.NameField;
        }
        set {
            if ((object.ReferenceEquals(this.NameField, value) != true)) {
                this.NameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(Name="<key>k__BackingField", IsRequired=true)]
    public int keyk__BackingField {
        get {
            return this.keyk__BackingFieldField;
        }
        set {
            if ((this.keyk__BackingFieldField.Equals(value) != true)) {
                this.keyk__BackingFieldField = value;
                this.RaisePropertyChanged("keyk__BackingField");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public string addressTypeField {
        get {
            return this.addressTypeFieldField;
        }
        set {
            if ((object.ReferenceEquals(this.addressTypeFieldField, value) != true)) {
                this.addressTypeFieldField = value;
                this.RaisePropertyChanged("addressTypeField");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public string macAddressField {
        get {
            return this.macAddressFieldField;
        }
        set {
            if ((object.ReferenceEquals(this.macAddressFieldField, value) != true)) {
                this.macAddressFieldField = value;
                this.RaisePropertyChanged("macAddressField");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public bool wakeOnLanEnabledField {
        get {
            return this.wakeOnLanEnabledFieldField;
        }
        set {
            if ((this.wakeOnLanEnabledFieldField.Equals(value) != true)) {
                this.wakeOnLanEnabledFieldField = value;
                this.RaisePropertyChanged("wakeOnLanEnabledField");
            }
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public bool wakeOnLanEnabledFieldSpecified {
        get {
            return this.wakeOnLanEnabledFieldSpecifiedField;
        }
        set {
            if ((this.wakeOnLanEnabledFieldSpecifiedField.Equals(value) != true)) {
                this.wakeOnLanEnabledFieldSpecifiedField = value;
                this.RaisePropertyChanged("wakeOnLanEnabledFieldSpecified");
            }
        }
    }

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected void RaisePropertyChanged(string propertyName) {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
        if ((propertyChanged != null)) {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
}
