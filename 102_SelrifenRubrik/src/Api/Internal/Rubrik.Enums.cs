namespace Selrifen.Rubrik.Api.Internal
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Object_type11
    {

        [System.Runtime.Serialization.EnumMember(Value = @"AwsAccount")]
        AwsAccount = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"ComputeCluster")]
        ComputeCluster = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"DataCenter")]
        DataCenter = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"DataStore")]
        DataStore = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"Ec2Instance")]
        Ec2Instance = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"Folder")]
        Folder = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"HypervCluster")]
        HypervCluster = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"HypervScvmm")]
        HypervScvmm = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"HypervServer")]
        HypervServer = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"HypervVirtualMachine")]
        HypervVirtualMachine = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"LinuxFileset")]
        LinuxFileset = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"LinuxHost")]
        LinuxHost = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"ManagedVolume")]
        ManagedVolume = 12,

        [System.Runtime.Serialization.EnumMember(Value = @"MssqlAvailabilityDatabase")]
        MssqlAvailabilityDatabase = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"MssqlAvailabilityGroup")]
        MssqlAvailabilityGroup = 14,

        [System.Runtime.Serialization.EnumMember(Value = @"MssqlInstance")]
        MssqlInstance = 15,

        [System.Runtime.Serialization.EnumMember(Value = @"MssqlStandaloneDatabase")]
        MssqlStandaloneDatabase = 16,

        [System.Runtime.Serialization.EnumMember(Value = @"NasHost")]
        NasHost = 17,

        [System.Runtime.Serialization.EnumMember(Value = @"NfsHostShare")]
        NfsHostShare = 18,

        [System.Runtime.Serialization.EnumMember(Value = @"NutanixCluster")]
        NutanixCluster = 19,

        [System.Runtime.Serialization.EnumMember(Value = @"NutanixVirtualMachine")]
        NutanixVirtualMachine = 20,

        [System.Runtime.Serialization.EnumMember(Value = @"OracleDatabase")]
        OracleDatabase = 21,

        [System.Runtime.Serialization.EnumMember(Value = @"ShareFileset")]
        ShareFileset = 22,

        [System.Runtime.Serialization.EnumMember(Value = @"SlaDomain")]
        SlaDomain = 23,

        [System.Runtime.Serialization.EnumMember(Value = @"SmbHostShare")]
        SmbHostShare = 24,

        [System.Runtime.Serialization.EnumMember(Value = @"StorageArray")]
        StorageArray = 25,

        [System.Runtime.Serialization.EnumMember(Value = @"StorageArrayVolume")]
        StorageArrayVolume = 26,

        [System.Runtime.Serialization.EnumMember(Value = @"StorageArrayVolumeGroup")]
        StorageArrayVolumeGroup = 27,

        [System.Runtime.Serialization.EnumMember(Value = @"Storm")]
        Storm = 28,

        [System.Runtime.Serialization.EnumMember(Value = @"vCenter")]
        VCenter = 29,

        [System.Runtime.Serialization.EnumMember(Value = @"Vcd")]
        Vcd = 30,

        [System.Runtime.Serialization.EnumMember(Value = @"VcdOrg")]
        VcdOrg = 31,

        [System.Runtime.Serialization.EnumMember(Value = @"VcdOrgVdc")]
        VcdOrgVdc = 32,

        [System.Runtime.Serialization.EnumMember(Value = @"VcdVapp")]
        VcdVapp = 33,

        [System.Runtime.Serialization.EnumMember(Value = @"VcdVimServer")]
        VcdVimServer = 34,

        [System.Runtime.Serialization.EnumMember(Value = @"VirtualMachine")]
        VirtualMachine = 35,

        [System.Runtime.Serialization.EnumMember(Value = @"VmwareHost")]
        VmwareHost = 36,

        [System.Runtime.Serialization.EnumMember(Value = @"WindowsCluster")]
        WindowsCluster = 37,

        [System.Runtime.Serialization.EnumMember(Value = @"WindowsFileset")]
        WindowsFileset = 38,

        [System.Runtime.Serialization.EnumMember(Value = @"WindowsHost")]
        WindowsHost = 39,

        [System.Runtime.Serialization.EnumMember(Value = @"WindowsVolumeGroup")]
        WindowsVolumeGroup = 40,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Object_type12
    {

        [System.Runtime.Serialization.EnumMember(Value = @"VirtualMachine")]
        VirtualMachine = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"MssqlDatabase")]
        MssqlDatabase = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"LinuxFileset")]
        LinuxFileset = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"WindowsFileset")]
        WindowsFileset = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"ShareFileset")]
        ShareFileset = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"NutanixVirtualMachine")]
        NutanixVirtualMachine = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"HypervVirtualMachine")]
        HypervVirtualMachine = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"ManagedVolume")]
        ManagedVolume = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"Ec2Instance")]
        Ec2Instance = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"StorageArrayVolumeGroup")]
        StorageArrayVolumeGroup = 9,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Object_type13
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Cluster")]
        Cluster = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"VimServer")]
        VimServer = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Org")]
        Org = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"OrgVdc")]
        OrgVdc = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"vApp")]
        VApp = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Object_type14
    {

        [System.Runtime.Serialization.EnumMember(Value = @"VirtualMachine")]
        VirtualMachine = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"MssqlDatabase")]
        MssqlDatabase = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"LinuxFileset")]
        LinuxFileset = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"WindowsFileset")]
        WindowsFileset = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"ShareFileset")]
        ShareFileset = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"NutanixVirtualMachine")]
        NutanixVirtualMachine = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"HypervVirtualMachine")]
        HypervVirtualMachine = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"ManagedVolume")]
        ManagedVolume = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"Ec2Instance")]
        Ec2Instance = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"StorageArrayVolumeGroup")]
        StorageArrayVolumeGroup = 9,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Object_type15
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Cluster")]
        Cluster = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"VimServer")]
        VimServer = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Org")]
        Org = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"OrgVdc")]
        OrgVdc = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"vApp")]
        VApp = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Object_type16
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Cluster")]
        Cluster = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"VimServer")]
        VimServer = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Org")]
        Org = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"OrgVdc")]
        OrgVdc = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"vApp")]
        VApp = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Object_type2
    {

        [System.Runtime.Serialization.EnumMember(Value = @"scvmm")]
        Scvmm = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"hostOrCluster")]
        HostOrCluster = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"cluster")]
        Cluster = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"host")]
        Host = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"vm")]
        Vm = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Object_type3
    {

        [System.Runtime.Serialization.EnumMember(Value = @"MssqlAvailabilityGroup")]
        MssqlAvailabilityGroup = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"MssqlAvailabilityDatabase")]
        MssqlAvailabilityDatabase = 1,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Object_type4
    {

        [System.Runtime.Serialization.EnumMember(Value = @"MssqlAvailabilityGroup")]
        MssqlAvailabilityGroup = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"MssqlAvailabilityDatabase")]
        MssqlAvailabilityDatabase = 1,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Object_type5
    {

        [System.Runtime.Serialization.EnumMember(Value = @"scvmm")]
        Scvmm = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"hostOrCluster")]
        HostOrCluster = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"cluster")]
        Cluster = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"host")]
        Host = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"vm")]
        Vm = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Object_type6
    {

        [System.Runtime.Serialization.EnumMember(Value = @"cluster")]
        Cluster = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"vm")]
        Vm = 1,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Object_type7
    {

        [System.Runtime.Serialization.EnumMember(Value = @"MssqlAvailabilityGroup")]
        MssqlAvailabilityGroup = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"MssqlAvailabilityDatabase")]
        MssqlAvailabilityDatabase = 1,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Object_type8
    {

        [System.Runtime.Serialization.EnumMember(Value = @"AwsAccount")]
        AwsAccount = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"ComputeCluster")]
        ComputeCluster = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"DataCenter")]
        DataCenter = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"DataStore")]
        DataStore = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"Ec2Instance")]
        Ec2Instance = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"Folder")]
        Folder = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"HypervCluster")]
        HypervCluster = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"HypervScvmm")]
        HypervScvmm = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"HypervServer")]
        HypervServer = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"HypervVirtualMachine")]
        HypervVirtualMachine = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"LinuxFileset")]
        LinuxFileset = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"LinuxHost")]
        LinuxHost = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"ManagedVolume")]
        ManagedVolume = 12,

        [System.Runtime.Serialization.EnumMember(Value = @"MssqlAvailabilityDatabase")]
        MssqlAvailabilityDatabase = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"MssqlAvailabilityGroup")]
        MssqlAvailabilityGroup = 14,

        [System.Runtime.Serialization.EnumMember(Value = @"MssqlInstance")]
        MssqlInstance = 15,

        [System.Runtime.Serialization.EnumMember(Value = @"MssqlStandaloneDatabase")]
        MssqlStandaloneDatabase = 16,

        [System.Runtime.Serialization.EnumMember(Value = @"NasHost")]
        NasHost = 17,

        [System.Runtime.Serialization.EnumMember(Value = @"NfsHostShare")]
        NfsHostShare = 18,

        [System.Runtime.Serialization.EnumMember(Value = @"NutanixCluster")]
        NutanixCluster = 19,

        [System.Runtime.Serialization.EnumMember(Value = @"NutanixVirtualMachine")]
        NutanixVirtualMachine = 20,

        [System.Runtime.Serialization.EnumMember(Value = @"OracleDatabase")]
        OracleDatabase = 21,

        [System.Runtime.Serialization.EnumMember(Value = @"ShareFileset")]
        ShareFileset = 22,

        [System.Runtime.Serialization.EnumMember(Value = @"SlaDomain")]
        SlaDomain = 23,

        [System.Runtime.Serialization.EnumMember(Value = @"SmbHostShare")]
        SmbHostShare = 24,

        [System.Runtime.Serialization.EnumMember(Value = @"StorageArray")]
        StorageArray = 25,

        [System.Runtime.Serialization.EnumMember(Value = @"StorageArrayVolume")]
        StorageArrayVolume = 26,

        [System.Runtime.Serialization.EnumMember(Value = @"StorageArrayVolumeGroup")]
        StorageArrayVolumeGroup = 27,

        [System.Runtime.Serialization.EnumMember(Value = @"Storm")]
        Storm = 28,

        [System.Runtime.Serialization.EnumMember(Value = @"vCenter")]
        VCenter = 29,

        [System.Runtime.Serialization.EnumMember(Value = @"Vcd")]
        Vcd = 30,

        [System.Runtime.Serialization.EnumMember(Value = @"VcdOrg")]
        VcdOrg = 31,

        [System.Runtime.Serialization.EnumMember(Value = @"VcdOrgVdc")]
        VcdOrgVdc = 32,

        [System.Runtime.Serialization.EnumMember(Value = @"VcdVapp")]
        VcdVapp = 33,

        [System.Runtime.Serialization.EnumMember(Value = @"VcdVimServer")]
        VcdVimServer = 34,

        [System.Runtime.Serialization.EnumMember(Value = @"VirtualMachine")]
        VirtualMachine = 35,

        [System.Runtime.Serialization.EnumMember(Value = @"VmwareHost")]
        VmwareHost = 36,

        [System.Runtime.Serialization.EnumMember(Value = @"WindowsCluster")]
        WindowsCluster = 37,

        [System.Runtime.Serialization.EnumMember(Value = @"WindowsFileset")]
        WindowsFileset = 38,

        [System.Runtime.Serialization.EnumMember(Value = @"WindowsHost")]
        WindowsHost = 39,

        [System.Runtime.Serialization.EnumMember(Value = @"WindowsVolumeGroup")]
        WindowsVolumeGroup = 40,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Object_type9
    {

        [System.Runtime.Serialization.EnumMember(Value = @"cluster")]
        Cluster = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"vm")]
        Vm = 1,
    }

    /// <summary>
    /// OS type of the host.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum OperatingSystemType
    {

        [System.Runtime.Serialization.EnumMember(Value = @"AIX")]
        AIX = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Linux")]
        Linux = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Windows")]
        Windows = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"Unknown")]
        Unknown = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum OperatingSystemType1
    {

        [System.Runtime.Serialization.EnumMember(Value = @"UnixLike")]
        UnixLike = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Windows")]
        Windows = 1,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum OperatingSystemType3
    {

        [System.Runtime.Serialization.EnumMember(Value = @"UnixLike")]
        UnixLike = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Windows")]
        Windows = 1,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum OperatingSystemType4
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Linux")]
        Linux = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Windows")]
        Windows = 1,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Operating_system_type
    {

        [System.Runtime.Serialization.EnumMember(Value = @"UnixLike")]
        UnixLike = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Windows")]
        Windows = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"ANY")]
        ANY = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"NONE")]
        NONE = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Operating_system_type2
    {

        [System.Runtime.Serialization.EnumMember(Value = @"UnixLike")]
        UnixLike = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Windows")]
        Windows = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"ANY")]
        ANY = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"NONE")]
        NONE = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Operating_system_type3
    {

        [System.Runtime.Serialization.EnumMember(Value = @"UnixLike")]
        UnixLike = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Windows")]
        Windows = 1,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Operating_system_type5
    {

        [System.Runtime.Serialization.EnumMember(Value = @"UnixLike")]
        UnixLike = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Windows")]
        Windows = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"ANY")]
        ANY = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"NONE")]
        NONE = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Operating_system_type7
    {

        [System.Runtime.Serialization.EnumMember(Value = @"UnixLike")]
        UnixLike = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Windows")]
        Windows = 1,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum OrganizationState
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Global")]
        Global = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Active")]
        Active = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Archived")]
        Archived = 2,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Period
    {

        [System.Runtime.Serialization.EnumMember(Value = @"PastDay")]
        PastDay = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"PastWeek")]
        PastWeek = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Past30Days")]
        Past30Days = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"PastYear")]
        PastYear = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"CustomDate")]
        CustomDate = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Phase
    {

        [System.Runtime.Serialization.EnumMember(Value = @"PreBackup")]
        PreBackup = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"PostSnap")]
        PostSnap = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"PostBackup")]
        PostBackup = 2,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum PlatformEnum
    {

        [System.Runtime.Serialization.EnumMember(Value = @"dev")]
        Dev = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"va")]
        Va = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"ce")]
        Ce = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"cloud")]
        Cloud = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"r300")]
        R300 = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"r500")]
        R500 = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"fattwin")]
        Fattwin = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"c220m4")]
        C220m4 = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"c240m4")]
        C240m4 = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"c220m5")]
        C220m5 = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"thinkserversd350")]
        Thinkserversd350 = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"dl360")]
        Dl360 = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"r6000S")]
        R6000S = 12,

        [System.Runtime.Serialization.EnumMember(Value = @"r6000F")]
        R6000F = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"pe6420")]
        Pe6420 = 14,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum PowerStatus
    {

        [System.Runtime.Serialization.EnumMember(Value = @"PENDING")]
        PENDING = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"RUNNING")]
        RUNNING = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"SHUTTING_DOWN")]
        SHUTTING_DOWN = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"TERMINATED")]
        TERMINATED = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"STOPPING")]
        STOPPING = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"STOPPED")]
        STOPPED = 5,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum PowerStatus2
    {

        [System.Runtime.Serialization.EnumMember(Value = @"True")]
        True = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"False")]
        False = 1,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum PowerStatus3
    {

        [System.Runtime.Serialization.EnumMember(Value = @"PoweringOn")]
        PoweringOn = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"PoweredOn")]
        PoweredOn = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"PoweringOff")]
        PoweringOff = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"PoweredOff")]
        PoweredOff = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum PrincipalType
    {

        [System.Runtime.Serialization.EnumMember(Value = @"user")]
        User = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"group")]
        Group = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"organization")]
        Organization = 2,
    }

    /// <summary>
    /// Network proxy protocol.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ProxyProtocol
    {

        [System.Runtime.Serialization.EnumMember(Value = @"HTTP")]
        HTTP = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"HTTPS")]
        HTTPS = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"SOCKS5")]
        SOCKS5 = 2,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ReaderLocationRefreshState
    {

        [System.Runtime.Serialization.EnumMember(Value = @"NeverRefreshed")]
        NeverRefreshed = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"InProgress")]
        InProgress = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"NotRunning")]
        NotRunning = 2,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum RecoveryModel
    {

        [System.Runtime.Serialization.EnumMember(Value = @"SIMPLE")]
        SIMPLE = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"FULL")]
        FULL = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"BULK_LOGGED")]
        BULK_LOGGED = 2,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum RecoveryModel1
    {

        [System.Runtime.Serialization.EnumMember(Value = @"SIMPLE")]
        SIMPLE = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"FULL")]
        FULL = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"BULK_LOGGED")]
        BULK_LOGGED = 2,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum RecoveryPointType
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Snapshot")]
        Snapshot = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"PointInTime")]
        PointInTime = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"LogSequenceNumber")]
        LogSequenceNumber = 2,
    }

    /// <summary>
    /// The recovery destination type.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Recovery_type
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Mount")]
        Mount = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Export")]
        Export = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Restore")]
        Restore = 2,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Recovery_type2
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Mount")]
        Mount = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Export")]
        Export = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Restore")]
        Restore = 2,
    }
}
