namespace vRanger.vRangerWCF {
    /// <summary>
    /// Various pieces of information related to compression and encryption status.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Flags()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupFlags", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common.Enumerations")]
    public enum BackupFlags : int {
        
        /// <summary>
        /// No special flags are specified.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoFlags = 0,
        
        /// <summary>
        /// Skip backing up VMs not in a powered-on state.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BackupPoweredOnOnly = 1,
        
        /// <summary>
        /// Check destination storage for sufficient free space for backup.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CheckDestinationFreeSpace = 2,
        
        /// <summary>
        /// Compress the VM data.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UseCompression = 4,
        
        /// <summary>
        /// Update notes in task added to the group that identify the backup target.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateNotes = 8,
        
        /// <summary>
        /// Quiesce guest OS during backup.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EnableGuestQuiescing = 16,
        
        /// <summary>
        /// Perform advanced block mapping backup.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EnableABM = 32,
        
        /// <summary>
        /// Use a SAN-shared fiber connection to ESX server to transport VM data over SAN fiber-channel media.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UseFiber = 64,
        
        /// <summary>
        /// Enable network backup to take over a SAN backup.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PerformNetworkBackupOnFailure = 128,
        
        /// <summary>
        /// Enable creation of a catalog store (using the default /c/vRangerpro/catalogs/index-cache/ path) at the target backup location, with an entry added for each backed-up VM containing the guest-file index of the VM so that you can perform file-level restores to the guest operating system of each VM.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UseCataloging = 256,
        
        /// <summary>
        /// Enable all flags.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllFlags = 512,
    }

    /// <summary>
    /// States of the CBT (Change Block Tracking) on a ESX host and VM.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CBTStates", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Facade.Enumerations")]
    public enum CBTStates : int {
        
        /// <summary>
        /// The CBT state is unknown.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        /// <summary>
        /// CBT is enabled.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Enabled = 1,
        
        /// <summary>
        /// CBT is disabled.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disabled = 2,
        
        /// <summary>
        /// CBT is not supported by ESX host and VM.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unsupported = 3,
        
        /// <summary>
        /// CBT is supported.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Supported = 4,
    }

    
    /// <summary>
    /// The file-level search result match type.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Flags()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CatalogMatchType", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common.Enumerations")]
    public enum CatalogMatchType : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        File = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Folder = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ClientConnectionState", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Facade.Enumerations")]
    public enum ClientConnectionState : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Connected = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disconnected = 2,
    }

    /// <summary>
    /// Represents options types that can be used to get and set configuration options.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Flags()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsTypes", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common.Enumerations")]
    public enum ConfigOptionsTypes : int {
        
        /// <summary>
        /// The configuration database options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Database = 0,
        
        /// <summary>
        /// The email configuration options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Email = 1,
        
        /// <summary>
        /// The resource configuration options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Resources = 2,
        
        /// <summary>
        /// The timeout configuration options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Timeout = 3,
        
        /// <summary>
        /// The general/misc configuration options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        General = 4,
        
        /// <summary>
        /// The license configuration options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        License = 5,
        
        /// <summary>
        /// The address book configuration options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AddressBook = 6,
        
        /// <summary>
        /// The catalogs configuration options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cataloging = 7,
        
        /// <summary>
        /// The linux flr configuration options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LinuxFileLevelRestore = 8,
    }

    /// <summary>
    /// Represents options types that can be used to get and set configuration options.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsTypes", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Facade.Enumerations")]
    public enum ConfigOptionsTypes1 : int {
        
        /// <summary>
        /// The configuration database options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Database = 0,
        
        /// <summary>
        /// The email configuration options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Email = 1,
        
        /// <summary>
        /// The resource configuration options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Resources = 2,
        
        /// <summary>
        /// The timeout configuration options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Timeout = 3,
        
        /// <summary>
        /// The general/misc configuration options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        General = 4,
        
        /// <summary>
        /// The license configuration options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        License = 5,
        
        /// <summary>
        /// The catalogs configuration options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Catalog = 6,
        
        /// <summary>
        /// The address book configuration options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AddressBook = 7,
        
        /// <summary>
        /// The layout configuration options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Layout = 8,
        
        /// <summary>
        /// The linux flr configuration options.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LinuxFileLevelRestore = 9,
    }

    /// <summary>
    /// Represents the type of ESX resource that the client can connect to.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConnectableType", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common.Enumerations")]
    public enum ConnectableType : int {
        
        /// <summary>
        /// Represents an EsxHost resource.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EsxHost = 0,
        
        /// <summary>
        /// Represents a VirtualCenter resource.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VirtualCenter = 1,
        
        /// <summary>
        /// Represents both EsxHost and VirtualCenter resources.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 2,
    }

    /// <summary>
    /// Represents the state of a data transfer object.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DTOState", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Common.DTO")]
    public enum DTOState : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Empty = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ToBeAdded = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnChanged = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Changed = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ToBeDeleted = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deleted = 32,
    }

    /// <summary>
    /// Days of the month.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DaysOfMonth", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common.Enumerations")]
    public enum DaysOfMonth : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        First = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Second = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Third = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fourth = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Last = 5,
    }

    
    /// <summary>
    /// Days of the week.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Flags()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DaysOfWeek", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common.Enumerations")]
    public enum DaysOfWeek : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 127,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllWeekdays = 62,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllWeekendDays = 65,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Friday = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Monday = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Saturday = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sunday = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Thursday = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Tuesday = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Wednesday = 8,
    }

    /// <summary>
    /// Inventory types.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityType", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common.Enumerations")]
    public enum EntityType : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClusterComputeResource = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ComputeResource = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DataCenter = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Folder = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EsxHost = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ResourcePool = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VirtualCenter = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VirtualMachine = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VirtualApp = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BackupGroup = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 11,
    }

    /// <summary>
    /// Represents the first day of a week.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FirstDayOfWeekSetting", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common.Enumerations")]
    public enum FirstDayOfWeekSetting : int {
        
        /// <summary>
        /// Sunday as the first day of the week.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sunday = 0,
        
        /// <summary>
        /// Monday as the first day of a week.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Monday = 1,
        
        /// <summary>
        /// Tuesday as the first day of the week.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Tuesday = 2,
        
        /// <summary>
        /// Wednesday as the first day of the week.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Wednesday = 3,
        
        /// <summary>
        /// Thursday as the first day of the week.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Thursday = 4,
        
        /// <summary>
        /// Friday as the first day day of the week.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Friday = 5,
        
        /// <summary>
        /// Saturday as the first day of the week.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Saturday = 6,
        
        /// <summary>
        /// Use the default setting for the first day of the week.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default = 7,
    }

    /// <summary>
    /// The connection states for a host.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HostConnectionStateTypes", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Facade.Enumerations")]
    public enum HostConnectionStateTypes : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Connected = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disconnected = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotResponding = 3,
    }

    /// <summary>
    /// The connection states for a host.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HostConnectionStates", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common.Enumerations")]
    public enum HostConnectionStates : int {
        
        /// <summary>
        /// The host is connected.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Connected = 0,
        
        /// <summary>
        /// The host is disconnected.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disconnected = 1,
        
        /// <summary>
        /// The host connection state is unknown.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 2,
        
        /// <summary>
        /// The host is not responding.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotResponding = 3,
    }
}
