/*
 * Models an Azure Resource Graph virtual machine query response and the nested VM property tree.
 * The top level holds the data rows, record counts, a truncation flag and the skip token for the
 * next page. The remaining types describe plan, storage, network, hardware, instance view,
 * diagnostics, OS profile and availability set. Nullable value types let an absent JSON field stay
 * null instead of reading as false or 0.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace AzureREST.Api.ResponseModels
{
    public class GetGraphVMResourcesRsp
    {
        /// <summary>
        /// Starts as an empty list, so a response without data still yields a usable collection.
        /// </summary>
        public List<GraphVirtualMachineDataDto> data { get; set; } = new List<GraphVirtualMachineDataDto>();
        /// <summary>
        /// Both counts are nullable longs, so a missing count reads as null rather than 0.
        /// </summary>
        public long? totalRecords { get; set; }
        public long? count { get; set; }
        /// <summary>
        /// Kept as a string rather than a bool, so its text passes through unchanged.
        /// </summary>
        public string resultTruncated { get; set; }
        /// <summary>
        /// The dollar sign is not allowed in a C# identifier, so the key is mapped onto skipToken.
        /// </summary>
        [JsonProperty("$skipToken")]
        public string skipToken { get; set; }
    }

    public class VmPlan
    {
        public string publisher { get; set; }
        public string product { get; set; }
        public string name { get; set; }
    }

    public class VmProperties
    {
        public string provisioningState { get; set; }
        public string timeCreated { get; set; }
        public VmStorageProfile storageProfile { get; set; }
        public VmNetworkProfile networkProfile { get; set; }
        public VmHardwareProfile hardwareProfile { get; set; }
        public VmExtended extended { get; set; }
        public string vmId { get; set; }
        public string licenseType { get; set; }
        public VmDiagnosticsProfile diagnosticsProfile { get; set; }
        public VmOsProfile osProfile { get; set; }
        public VmAvailabilitySet availabilitySet { get; set; }
    }

    public class VmStorageProfile
    {
        /// <summary>
        /// Data disks and the OS disk are separate types: only data disks carry a LUN and a detach
        /// flag, and only the OS disk carries an OS type and a VHD.
        /// </summary>
        public List<VmDataDisk> dataDisks { get; set; }
        public VmOsDisk osDisk { get; set; }
        public VmImageReference imageReference { get; set; }
    }

    public class VmOsDisk
    {
        public string name { get; set; }
        public string createOption { get; set; }
        public long? diskSizeGB { get; set; }
        /// <summary>
        /// Both managedDisk and vhd are modelled, and either may be null.
        /// </summary>
        public VmManagedDisk managedDisk { get; set; }
        public string osType { get; set; }
        public string deleteOption { get; set; }
        public string caching { get; set; }
        public bool? writeAcceleratorEnabled { get; set; }
        public VmVhd vhd { get; set; }
    }

    public class VmManagedDisk
    {
        public string id { get; set; }
        public string storageAccountType { get; set; }
    }

    public class VmVhd
    {
        public string uri { get; set; }
    }

    public class VmImageReference
    {
        public string publisher { get; set; }
        public string exactVersion { get; set; }
        public string version { get; set; }
        public string sku { get; set; }
        public string offer { get; set; }
        public string id { get; set; }
    }

    public class VmDataDisk
    {
        public string name { get; set; }
        public string createOption { get; set; }
        public long? diskSizeGB { get; set; }
        public VmManagedDisk managedDisk { get; set; }
        public string deleteOption { get; set; }
        public string caching { get; set; }
        public bool? toBeDetached { get; set; }
        public long? lun { get; set; }
        public bool? writeAcceleratorEnabled { get; set; }
    }

    public class VmNetworkProfile
    {
        public List<VmNetworkInterface> networkInterfaces { get; set; }
    }

    public class VmNetworkInterface
    {
        public string id { get; set; }
        public VmNetworkInterfaceProps properties { get; set; }
    }

    public class VmNetworkInterfaceProps
    {
        /// <summary>
        /// primary is nullable, so an interface without the flag can be told apart from one marked
        /// false.
        /// </summary>
        public bool? primary { get; set; }
        public string deleteOption { get; set; }
    }

    public class VmHardwareProfile
    {
        public string vmSize { get; set; }
    }

    public class VmExtended
    {
        /// <summary>
        /// Runtime view of the VM, including power state and the OS name and version. Its
        /// computerName is a separate field from the one in the OS profile.
        /// </summary>
        public VmInstanceview instanceView { get; set; }
    }
    public class VmInstanceview
    {
        public string hyperVGeneration { get; set; }
        public string computerName { get; set; }
        public Powerstate powerState { get; set; }
        public string osVersion { get; set; }
        public string osName { get; set; }
    }
    public class Powerstate
    {
        /// <summary>
        /// Code, display text and level are all strings, with no parsing into an enum.
        /// </summary>
        public string code { get; set; }
        public string displayStatus { get; set; }
        public string level { get; set; }
    }

    public class VmDiagnosticsProfile
    {
        public BootDiagnostics bootDiagnostics { get; set; }
    }

    public class BootDiagnostics
    {
        /// <summary>
        /// A null enabled means the flag was absent; storageUri may be set or null independently of
        /// it.
        /// </summary>
        public bool? enabled { get; set; }
        public string storageUri { get; set; }
    }

    public class VmOsProfile
    {
        public string computerName { get; set; }
        public string adminUsername { get; set; }
        public bool? allowExtensionOperations { get; set; }
        public bool? requireGuestProvisionSignal { get; set; }
        /// <summary>
        /// Linux and Windows settings are separate objects that share the PatchSettings type, and
        /// either may be null.
        /// </summary>
        public LinuxConfiguration linuxConfiguration { get; set; }
        public WindowsConfiguration windowsConfiguration { get; set; }
    }

    public class LinuxConfiguration
    {
        public bool? disablePasswordAuthentication { get; set; }
        public bool? provisionVMAgent { get; set; }
        public PatchSettings patchSettings { get; set; }
        public Ssh ssh { get; set; }
        public bool? enableVMAgentPlatformUpdates { get; set; }
    }

    public class PatchSettings
    {
        public string assessmentMode { get; set; }
        public string patchMode { get; set; }
        public bool? enableHotpatching { get; set; }
    }

    public class Ssh
    {
        /// <summary>
        /// Each public key pairs a file path with the key text.
        /// </summary>
        public List<Publickey> publicKeys { get; set; }
    }

    public class Publickey
    {
        public string path { get; set; }
        public string keyData { get; set; }
    }

    public class WindowsConfiguration
    {
        public bool? enableAutomaticUpdates { get; set; }
        public bool? provisionVMAgent { get; set; }
        public PatchSettings patchSettings { get; set; }
        public bool? enableVMAgentPlatformUpdates { get; set; }
    }

    public class VmAvailabilitySet
    {
        public string id { get; set; }
    }

    public class VmTags
    {
        public string Name { get; set; }
    }
}
