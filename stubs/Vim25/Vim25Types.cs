// The vim25 data objects and enums 136 vCenter reads or sends (see VimService.cs): only the members it calls; a type
// the plugin only tests with `is` (or that a vCenter sends for a property it reads) is an empty class under its vim25
// base. XML names are vim25's: urn:vim25 elements, xsi:type for subclasses (XmlInclude). The request types keep the
// member order of the vim25 schema, which a vCenter checks; members of a response may come in any order.
using System.Xml.Serialization;

namespace vCenterService
{
    [XmlType(Namespace = "urn:vim25")]
    public class ManagedObjectReference
    {
        [XmlAttribute] public string type;
        [XmlText] public string Value;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class ServiceContent
    {
        public ManagedObjectReference rootFolder;
        public ManagedObjectReference propertyCollector;
        public ManagedObjectReference sessionManager;
        public ManagedObjectReference eventManager;
        public ManagedObjectReference taskManager;
        public ManagedObjectReference ipPoolManager;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class UserSession { }

    [XmlInclude(typeof(TraversalSpec))]
    [XmlType(Namespace = "urn:vim25")]
    public class SelectionSpec
    {
        public string name;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class TraversalSpec : SelectionSpec
    {
        public string type;
        public string path;
        public bool skip;
        [XmlIgnore] public bool skipSpecified;
        [XmlElement("selectSet")] public SelectionSpec[] selectSet;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class PropertySpec
    {
        public string type;
        public bool all;
        [XmlElement("pathSet")] public string[] pathSet;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class ObjectSpec
    {
        public ManagedObjectReference obj;
        public bool skip;
        [XmlElement("selectSet")] public SelectionSpec[] selectSet;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class PropertyFilterSpec
    {
        [XmlElement("propSet")] public PropertySpec[] propSet;
        [XmlElement("objectSet")] public ObjectSpec[] objectSet;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class ObjectContent
    {
        public ManagedObjectReference obj;
        [XmlElement("propSet")] public DynamicProperty[] propSet;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class DynamicProperty
    {
        public string name;
        public object val;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class TaskFilterSpecByTime
    {
        public TaskFilterSpecTimeOption timeType;
        public System.DateTime beginTime;
        [XmlIgnore] public bool beginTimeSpecified;
        public System.DateTime endTime;
        [XmlIgnore] public bool endTimeSpecified;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class TaskFilterSpec
    {
        public TaskFilterSpecByTime time;
        [XmlElement("state")] public TaskInfoState[] state;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class EventFilterSpecByTime
    {
        public System.DateTime beginTime;
        [XmlIgnore] public bool beginTimeSpecified;
        public System.DateTime endTime;
        [XmlIgnore] public bool endTimeSpecified;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class EventFilterSpec
    {
        public EventFilterSpecByTime time;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class LocalizedMethodFault
    {
        public string localizedMessage;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class LocalizableMessage
    {
        public string message;
    }

    [XmlInclude(typeof(TaskReasonUser))]
    [XmlInclude(typeof(TaskReasonSystem))]
    [XmlInclude(typeof(TaskReasonAlarm))]
    [XmlInclude(typeof(TaskReasonSchedule))]
    [XmlType(Namespace = "urn:vim25")]
    public class TaskReason { }

    [XmlType(Namespace = "urn:vim25")]
    public class TaskReasonUser : TaskReason
    {
        public string userName;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class TaskReasonSystem : TaskReason { }

    [XmlType(Namespace = "urn:vim25")]
    public class TaskReasonAlarm : TaskReason
    {
        public string alarmName;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class TaskReasonSchedule : TaskReason
    {
        public string name;
    }

    [XmlInclude(typeof(ManagedObjectReference))]
    [XmlType(Namespace = "urn:vim25")]
    public class TaskInfo
    {
        public string key;
        public string name;
        public string descriptionId;
        public ManagedObjectReference entity;
        public string entityName;
        public TaskInfoState state;
        public bool cancelled;
        public bool cancelable;
        public LocalizedMethodFault error;
        public object result;
        public TaskReason reason;
        public System.DateTime queueTime;
        public System.DateTime startTime;
        [XmlIgnore] public bool startTimeSpecified;
        public System.DateTime completeTime;
        public string parentTaskKey;
        public string rootTaskKey;
        public LocalizableMessage description;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class EntityEventArgument
    {
        public string name;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VmEventArgument : EntityEventArgument
    {
        public ManagedObjectReference vm;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class HostEventArgument : EntityEventArgument
    {
        public ManagedObjectReference host;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class DatastoreEventArgument : EntityEventArgument
    {
        public ManagedObjectReference datastore;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class NetworkEventArgument : EntityEventArgument
    {
        public ManagedObjectReference network;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class DvsEventArgument : EntityEventArgument
    {
        public ManagedObjectReference dvs;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class ComputeResourceEventArgument : EntityEventArgument
    {
        public ManagedObjectReference computeResource;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class DatacenterEventArgument : EntityEventArgument
    {
        public ManagedObjectReference datacenter;
    }

    [XmlInclude(typeof(TaskEvent))]
    [XmlInclude(typeof(EventEx))]
    [XmlInclude(typeof(GeneralHostInfoEvent))]
    [XmlInclude(typeof(GeneralHostErrorEvent))]
    [XmlInclude(typeof(GeneralHostWarningEvent))]
    [XmlInclude(typeof(GeneralUserEvent))]
    [XmlInclude(typeof(GeneralVmInfoEvent))]
    [XmlInclude(typeof(GeneralVmErrorEvent))]
    [XmlInclude(typeof(GeneralVmWarningEvent))]
    [XmlType(Namespace = "urn:vim25")]
    public class Event
    {
        public int key;
        public int chainId;
        public System.DateTime createdTime;
        public string userName;
        public DatacenterEventArgument datacenter;
        public ComputeResourceEventArgument computeResource;
        public HostEventArgument host;
        public VmEventArgument vm;
        public DatastoreEventArgument ds;
        public NetworkEventArgument net;
        public DvsEventArgument dvs;
        public string fullFormattedMessage;
        public string changeTag;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class TaskEvent : Event
    {
        public TaskInfo info;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class EventEx : Event
    {
        public string eventTypeId;
        public string severity;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class GeneralHostInfoEvent : Event { }

    [XmlType(Namespace = "urn:vim25")]
    public class GeneralHostErrorEvent : Event { }

    [XmlType(Namespace = "urn:vim25")]
    public class GeneralHostWarningEvent : Event { }

    [XmlType(Namespace = "urn:vim25")]
    public class GeneralUserEvent : Event { }

    [XmlType(Namespace = "urn:vim25")]
    public class GeneralVmInfoEvent : Event { }

    [XmlType(Namespace = "urn:vim25")]
    public class GeneralVmErrorEvent : Event { }

    [XmlType(Namespace = "urn:vim25")]
    public class GeneralVmWarningEvent : Event { }

    [XmlType(Namespace = "urn:vim25")]
    public class IpPoolIpPoolConfigInfo
    {
        public string netmask;
        public string range;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class IpPool
    {
        public string name;
        public IpPoolIpPoolConfigInfo ipv4Config;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class DatastoreSummary
    {
        public bool accessible;
        public long capacity;
        public long freeSpace;
        public long uncommitted;
        [XmlIgnore] public bool uncommittedSpecified;
        public string type;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class DatastoreInfo
    {
        public string url;
        public System.DateTime timestamp;
        [XmlIgnore] public bool timestampSpecified;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class LocalDatastoreInfo : DatastoreInfo { }

    [XmlType(Namespace = "urn:vim25")]
    public class NasDatastoreInfo : DatastoreInfo { }

    [XmlType(Namespace = "urn:vim25")]
    public class VmfsDatastoreInfo : DatastoreInfo { }

    [XmlType(Namespace = "urn:vim25")]
    public class NetworkSummary
    {
        public bool accessible;
        public string ipPoolName;
    }

    [XmlInclude(typeof(ClusterComputeResourceSummary))]
    [XmlType(Namespace = "urn:vim25")]
    public class ComputeResourceSummary
    {
        public int totalCpu;
        public long totalMemory;
        public short numCpuCores;
        public short numCpuThreads;
        public int effectiveCpu;
        public long effectiveMemory;
        public int numHosts;
        public int numEffectiveHosts;
        public ManagedEntityStatus overallStatus;
    }

    [XmlInclude(typeof(ClusterConfigInfoEx))]
    [XmlType(Namespace = "urn:vim25")]
    public class ComputeResourceConfigInfo
    {
        public string vmSwapPlacement;
    }

    // What a vCenter sends for a cluster's "summary" and "configurationEx".
    [XmlType(Namespace = "urn:vim25")]
    public class ClusterComputeResourceSummary : ComputeResourceSummary { }

    [XmlType(Namespace = "urn:vim25")]
    public class ClusterConfigInfoEx : ComputeResourceConfigInfo { }

    [XmlType(Namespace = "urn:vim25")]
    public class HostCapability
    {
        public bool recursiveResourcePoolsSupported;
        public bool cpuMemoryResourceConfigurationSupported;
        public bool rebootSupported;
        public bool shutdownSupported;
        public bool vmotionSupported;
        public bool standbySupported;
        public bool ipmiSupported;
        public bool sanSupported;
        public bool nfsSupported;
        public bool iscsiSupported;
        public bool vlanTaggingSupported;
        public bool nicTeamingSupported;
        public bool highGuestMemSupported;
        public bool maintenanceModeSupported;
        public bool suspendedRelocateSupported;
        public bool restrictedSnapshotRelocateSupported;
        public bool perVmSwapFiles;
        public bool localSwapDatastoreSupported;
        public bool unsharedSwapVMotionSupported;
        public bool backgroundSnapshotsSupported;
        public bool preAssignedPCIUnitNumbersSupported;
        public bool screenshotSupported;
        public bool scaledScreenshotSupported;
        public bool storageVMotionSupported;
        public bool vmotionWithStorageVMotionSupported;
        public bool recordReplaySupported;
        public bool ftSupported;
        public bool loginBySSLThumbprintSupported;
        public bool cloneFromSnapshotSupported;
        public bool deltaDiskBackingsSupported;
        public bool perVMNetworkTrafficShapingSupported;
        public bool tpmSupported;
        public bool virtualExecUsageSupported;
        public bool datastorePrincipalSupported;
        public int maxSupportedVMs;
        [XmlIgnore] public bool maxSupportedVMsSpecified;
        public int maxRunningVMs;
        [XmlIgnore] public bool maxRunningVMsSpecified;
        public int maxSupportedVcpus;
        [XmlIgnore] public bool maxSupportedVcpusSpecified;
        public string replayUnsupportedReason;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineCapability
    {
        public bool snapshotOperationsSupported;
        public bool multipleSnapshotsSupported;
        public bool snapshotConfigSupported;
        public bool poweredOffSnapshotsSupported;
        public bool memorySnapshotsSupported;
        public bool revertToSnapshotSupported;
        public bool quiescedSnapshotsSupported;
        public bool disableSnapshotsSupported;
        public bool lockSnapshotsSupported;
        public bool consolePreferencesSupported;
        public bool cpuFeatureMaskSupported;
        public bool s1AcpiManagementSupported;
        public bool settingScreenResolutionSupported;
        public bool toolsAutoUpdateSupported;
        public bool vmNpivWwnSupported;
        public bool npivWwnOnNonRdmVmSupported;
        public bool vmNpivWwnDisableSupported;
        public bool vmNpivWwnUpdateSupported;
        public bool swapPlacementSupported;
        public bool toolsSyncTimeSupported;
        public bool virtualMmuUsageSupported;
        public bool diskSharesSupported;
        public bool bootOptionsSupported;
        public bool settingVideoRamSizeSupported;
        public bool settingDisplayTopologySupported;
        public bool recordReplaySupported;
        public bool changeTrackingSupported;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineAffinityInfo
    {
        [XmlElement("affinitySet")] public int[] affinitySet;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VAppProductInfo
    {
        public int key;
        public string name;
        public string version;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineQuickStats
    {
        public int overallCpuUsage;
        [XmlIgnore] public bool overallCpuUsageSpecified;
        public int overallCpuDemand;
        [XmlIgnore] public bool overallCpuDemandSpecified;
        public int guestMemoryUsage;
        [XmlIgnore] public bool guestMemoryUsageSpecified;
        public int hostMemoryUsage;
        [XmlIgnore] public bool hostMemoryUsageSpecified;
        public int privateMemory;
        [XmlIgnore] public bool privateMemorySpecified;
        public int sharedMemory;
        [XmlIgnore] public bool sharedMemorySpecified;
        public int swappedMemory;
        [XmlIgnore] public bool swappedMemorySpecified;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineConfigSummary
    {
        public bool template;
        public int numEthernetCards;
        [XmlIgnore] public bool numEthernetCardsSpecified;
        public int numVirtualDisks;
        [XmlIgnore] public bool numVirtualDisksSpecified;
        public string instanceUuid;
        public VAppProductInfo product;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineStorageSummary
    {
        public long committed;
        public long uncommitted;
        public long unshared;
        public System.DateTime timestamp;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineSummary
    {
        public VirtualMachineConfigSummary config;
        public VirtualMachineStorageSummary storage;
        public VirtualMachineQuickStats quickStats;
        public ManagedEntityStatus overallStatus;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class ResourceAllocationInfo
    {
        public long reservation;
        [XmlIgnore] public bool reservationSpecified;
        public long limit;
        [XmlIgnore] public bool limitSpecified;
        public long overheadLimit;
        [XmlIgnore] public bool overheadLimitSpecified;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineFileInfo
    {
        public string vmPathName;
        public string snapshotDirectory;
        public string suspendDirectory;
        public string logDirectory;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineFlagInfo
    {
        public bool disableAcceleration;
        public bool enableLogging;
        public bool useToe;
        public bool diskUuidEnabled;
        public bool recordReplayEnabled;
        public bool snapshotLocked;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineNetworkShaperInfo
    {
        public long peakBps;
        [XmlIgnore] public bool peakBpsSpecified;
        public long averageBps;
        [XmlIgnore] public bool averageBpsSpecified;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualHardware
    {
        public int numCPU;
        public int memoryMB;
        [XmlElement("device")] public VirtualDevice[] device;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineConfigInfo
    {
        public bool changeTrackingEnabled;
        [XmlIgnore] public bool changeTrackingEnabledSpecified;
        public string uuid;
        public string version;
        public string guestId;
        public string guestFullName;
        public string annotation;
        public VirtualMachineFileInfo files;
        public VirtualMachineFlagInfo flags;
        public VirtualHardware hardware;
        public ResourceAllocationInfo cpuAllocation;
        public ResourceAllocationInfo memoryAllocation;
        public VirtualMachineAffinityInfo cpuAffinity;
        public VirtualMachineNetworkShaperInfo networkShaper;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineRuntimeInfo
    {
        public VirtualMachineConnectionState connectionState;
        public VirtualMachinePowerState powerState;
        public System.DateTime bootTime;
        public long memoryOverhead;
        [XmlIgnore] public bool memoryOverheadSpecified;
        public int maxCpuUsage;
        [XmlIgnore] public bool maxCpuUsageSpecified;
        public int maxMemoryUsage;
        [XmlIgnore] public bool maxMemoryUsageSpecified;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class GuestInfo
    {
        public VirtualMachineToolsStatus toolsStatus;
        [XmlIgnore] public bool toolsStatusSpecified;
        public string toolsVersion;
        public string guestFamily;
        public string hostName;
        public string ipAddress;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class ResourceConfigSpec
    {
        public string changeVersion;
        public System.DateTime lastModified;
        [XmlIgnore] public bool lastModifiedSpecified;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineUsageOnDatastore
    {
        public ManagedObjectReference datastore;
        public long committed;
        public long uncommitted;
        public long unshared;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineStorageInfo
    {
        [XmlElement("perDatastoreUsage")] public VirtualMachineUsageOnDatastore[] perDatastoreUsage;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineSnapshotTree
    {
        public ManagedObjectReference snapshot;
        public ManagedObjectReference vm;
        public string name;
        public string description;
        public System.DateTime createTime;
        public VirtualMachinePowerState state;
        public bool quiesced;
        public string backupManifest;
        [XmlElement("childSnapshotList")] public VirtualMachineSnapshotTree[] childSnapshotList;
        public bool replaySupported;
        [XmlIgnore] public bool replaySupportedSpecified;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineSnapshotInfo
    {
        public ManagedObjectReference currentSnapshot;
        [XmlElement("rootSnapshotList")] public VirtualMachineSnapshotTree[] rootSnapshotList;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineFileLayoutExFileInfo
    {
        public int key;
        public string name;
        public string type;
        public long size;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineFileLayoutExDiskUnit
    {
        [XmlElement("fileKey")] public int[] fileKey;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineFileLayoutExDiskLayout
    {
        public int key;
        [XmlElement("chain")] public VirtualMachineFileLayoutExDiskUnit[] chain;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineFileLayoutExSnapshotLayout
    {
        public ManagedObjectReference key;
        public int dataKey;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineFileLayoutEx
    {
        [XmlElement("file")] public VirtualMachineFileLayoutExFileInfo[] file;
        [XmlElement("disk")] public VirtualMachineFileLayoutExDiskLayout[] disk;
        [XmlElement("snapshot")] public VirtualMachineFileLayoutExSnapshotLayout[] snapshot;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class Description
    {
        public string label;
        public string summary;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualDeviceConnectInfo
    {
        public bool startConnected;
        public bool connected;
        public string status;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class SharesInfo
    {
        public int shares;
        public SharesLevel level;
    }

    [XmlInclude(typeof(VirtualCdrom))]
    [XmlInclude(typeof(VirtualController))]
    [XmlInclude(typeof(VirtualDisk))]
    [XmlInclude(typeof(VirtualEthernetCard))]
    [XmlInclude(typeof(VirtualFloppy))]
    [XmlInclude(typeof(VirtualKeyboard))]
    [XmlInclude(typeof(VirtualMachineVideoCard))]
    [XmlInclude(typeof(VirtualMachineVMCIDevice))]
    [XmlInclude(typeof(VirtualMachineVMIROM))]
    [XmlInclude(typeof(VirtualParallelPort))]
    [XmlInclude(typeof(VirtualPCIPassthrough))]
    [XmlInclude(typeof(VirtualPointingDevice))]
    [XmlInclude(typeof(VirtualSCSIPassthrough))]
    [XmlInclude(typeof(VirtualSerialPort))]
    [XmlInclude(typeof(VirtualSoundCard))]
    [XmlInclude(typeof(VirtualUSB))]
    [XmlInclude(typeof(VirtualIDEController))]
    [XmlInclude(typeof(VirtualPCIController))]
    [XmlInclude(typeof(VirtualPS2Controller))]
    [XmlInclude(typeof(VirtualSCSIController))]
    [XmlInclude(typeof(VirtualSIOController))]
    [XmlInclude(typeof(VirtualUSBController))]
    [XmlInclude(typeof(VirtualE1000))]
    [XmlInclude(typeof(VirtualPCNet32))]
    [XmlInclude(typeof(VirtualVmxnet))]
    [XmlInclude(typeof(VirtualVmxnet2))]
    [XmlInclude(typeof(VirtualVmxnet3))]
    [XmlInclude(typeof(VirtualEnsoniq1371))]
    [XmlInclude(typeof(VirtualSoundBlaster16))]
    [XmlInclude(typeof(ParaVirtualSCSIController))]
    [XmlInclude(typeof(VirtualBusLogicController))]
    [XmlInclude(typeof(VirtualLsiLogicController))]
    [XmlInclude(typeof(VirtualLsiLogicSASController))]
    [XmlType(Namespace = "urn:vim25")]
    public class VirtualDevice
    {
        public int key;
        public Description deviceInfo;
        public VirtualDeviceConnectInfo connectable;
        public int controllerKey;
        [XmlIgnore] public bool controllerKeySpecified;
        public int unitNumber;
        [XmlIgnore] public bool unitNumberSpecified;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualCdrom : VirtualDevice { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualController : VirtualDevice
    {
        public int busNumber;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualDisk : VirtualDevice
    {
        public long capacityInKB;
        public SharesInfo shares;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualEthernetCard : VirtualDevice
    {
        public string addressType;
        public string macAddress;
        public bool wakeOnLanEnabled;
        [XmlIgnore] public bool wakeOnLanEnabledSpecified;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualFloppy : VirtualDevice { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualKeyboard : VirtualDevice { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineVideoCard : VirtualDevice
    {
        public long videoRamSizeInKB;
        [XmlIgnore] public bool videoRamSizeInKBSpecified;
        public int numDisplays;
        [XmlIgnore] public bool numDisplaysSpecified;
        public bool useAutoDetect;
        [XmlIgnore] public bool useAutoDetectSpecified;
        public bool enable3DSupport;
        [XmlIgnore] public bool enable3DSupportSpecified;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineVMCIDevice : VirtualDevice
    {
        public long id;
        public bool allowUnrestrictedCommunication;
        [XmlIgnore] public bool allowUnrestrictedCommunicationSpecified;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualMachineVMIROM : VirtualDevice { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualParallelPort : VirtualDevice { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualPCIPassthrough : VirtualDevice { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualPointingDevice : VirtualDevice { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualSCSIPassthrough : VirtualDevice { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualSerialPort : VirtualDevice
    {
        public bool yieldOnPoll;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualSoundCard : VirtualDevice { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualUSB : VirtualDevice
    {
        public bool connected;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualIDEController : VirtualController { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualPCIController : VirtualController { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualPS2Controller : VirtualController { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualSCSIController : VirtualController { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualSIOController : VirtualController { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualUSBController : VirtualController { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualE1000 : VirtualEthernetCard { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualPCNet32 : VirtualEthernetCard { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualVmxnet : VirtualEthernetCard { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualVmxnet2 : VirtualVmxnet { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualVmxnet3 : VirtualVmxnet { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualEnsoniq1371 : VirtualSoundCard { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualSoundBlaster16 : VirtualSoundCard { }

    [XmlType(Namespace = "urn:vim25")]
    public class ParaVirtualSCSIController : VirtualSCSIController { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualBusLogicController : VirtualSCSIController { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualLsiLogicController : VirtualSCSIController { }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualLsiLogicSASController : VirtualSCSIController { }

    [XmlType(Namespace = "urn:vim25")]
    public class HostListSummaryQuickStats
    {
        public int overallCpuUsage;
        [XmlIgnore] public bool overallCpuUsageSpecified;
        public int overallMemoryUsage;
        [XmlIgnore] public bool overallMemoryUsageSpecified;
        public int distributedCpuFairness;
        [XmlIgnore] public bool distributedCpuFairnessSpecified;
        public int distributedMemoryFairness;
        [XmlIgnore] public bool distributedMemoryFairnessSpecified;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class HostListSummary
    {
        public HostListSummaryQuickStats quickStats;
        public ManagedEntityStatus overallStatus;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class HostIpConfig
    {
        public string ipAddress;
        public string subnetMask;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class HostVirtualNicSpec
    {
        public HostIpConfig ip;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class HostVirtualNic
    {
        public HostVirtualNicSpec spec;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class VirtualNicManagerNetConfig
    {
        [XmlElement("candidateVnic")] public HostVirtualNic[] candidateVnic;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class HostVirtualNicManagerInfo
    {
        [XmlElement("netConfig")] public VirtualNicManagerNetConfig[] netConfig;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class HostFlagInfo
    {
        public bool backgroundSnapshotsEnabled;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class HostHyperThreadScheduleInfo
    {
        public bool available;
        public bool active;
        public bool config;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class HostDateTimeSystemTimeZone
    {
        public int gmtOffset;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class HostDateTimeInfo
    {
        public HostDateTimeSystemTimeZone timeZone;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class HostConfigInfo
    {
        public HostHyperThreadScheduleInfo hyperThread;
        public HostFlagInfo flags;
        public ManagedObjectReference localSwapDatastore;
        public HostDateTimeInfo dateTimeInfo;
        public HostVirtualNicManagerInfo virtualNicManagerInfo;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class HostRuntimeInfo
    {
        public HostSystemConnectionState connectionState;
        public HostSystemPowerState powerState;
        public System.DateTime bootTime;
        [XmlIgnore] public bool bootTimeSpecified;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class HostBIOSInfo
    {
        public string biosVersion;
        public System.DateTime releaseDate;
        [XmlIgnore] public bool releaseDateSpecified;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class HostCpuInfo
    {
        public short numCpuPackages;
        public short numCpuCores;
        public short numCpuThreads;
        public long hz;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class HostSystemInfo
    {
        public string vendor;
        public string model;
        public string uuid;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class HostNumaInfo
    {
        public short numNodes;
    }

    [XmlType(Namespace = "urn:vim25")]
    public class HostHardwareInfo
    {
        public HostSystemInfo systemInfo;
        public HostCpuInfo cpuInfo;
        public long memorySize;
        public HostNumaInfo numaInfo;
        public HostBIOSInfo biosInfo;
    }

    [XmlType(Namespace = "urn:vim25")]
    public enum TaskInfoState { queued, running, success, error }

    [XmlType(Namespace = "urn:vim25")]
    public enum TaskFilterSpecTimeOption { queuedTime, startedTime, completedTime }

    [XmlType(Namespace = "urn:vim25")]
    public enum ManagedEntityStatus { gray, green, yellow, red }

    [XmlType(Namespace = "urn:vim25")]
    public enum SharesLevel { low, normal, high, custom }

    [XmlType(Namespace = "urn:vim25")]
    public enum HostSystemPowerState { poweredOn, poweredOff, standBy, unknown }

    [XmlType(Namespace = "urn:vim25")]
    public enum HostSystemConnectionState { connected, notResponding, disconnected }

    [XmlType(Namespace = "urn:vim25")]
    public enum VirtualMachineConnectionState { connected, disconnected, orphaned, inaccessible, invalid }

    [XmlType(Namespace = "urn:vim25")]
    public enum VirtualMachinePowerState { poweredOff, poweredOn, suspended }

    [XmlType(Namespace = "urn:vim25")]
    public enum VirtualMachineToolsStatus { toolsNotInstalled, toolsNotRunning, toolsOld, toolsOk }
}
