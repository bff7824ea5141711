/*
 * Shapes for asset records: AssetDto carries identity, type, size and the assigned protection
 * policy, and nests per-kind details and the operating system. AssetDetailDto groups one detail
 * object per asset kind, each holding the host, cluster, server or inventory name that locates
 * that kind of asset. IsVMWareVM derives its flag from Type alone, so only Type needs to be set
 * for it to answer.
 */
namespace PowerProtectDM.Api.Dto
{
    public class AssetDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        public string Type { get; set; }
        public string Subtype { get; set; }
        public string Vendor { get; set; }
        /// <summary>
        /// Nullable, so an absent size stays null rather than becoming zero.
        /// </summary>
        public long? Size { get; set; }
        public ProtectionPolicyDto ProtectionPolicy { get; set; }
        public AssetDetailDto Details { get; set; }
        public OperatingSystemDto OperatingSystem { get; set; }
        /// <summary>
        /// Ordinal, case-sensitive match on the exact ASSETS.VMWARE text; a null or differently
        /// cased Type yields false.
        /// </summary>
        public bool IsVMWareVM
        {
            get
            {
                return Type == ASSETS.VMWARE;
            }
        }

    }

    public class AssetDetailDto
    {
        public DatabaseDetailDto Database { get; set; }
        public FileSystemDetailDto FileSystem { get; set; }
        public KubernetDetailDto K8s { get; set; }
        public NasShareDetailDto NasShare { get; set; }
        public VirtualMachineDetailDto Vm { get; set; }
        public StorageDetailDto VmaxStorageGroup { get; set; }
    }

    public class DatabaseDetailDto
    {
        public string ClusterName { get; set; }
    }

    public class FileSystemDetailDto
    {
        public string HostName { get; set; }
    }

    public class KubernetDetailDto
    {
        public string InventorySourceName { get; set; }
    }

    public class NasShareDetailDto
    {
        public NasShareDetailServerDto NasServer { get; set; }
    }
    public class NasShareDetailServerDto
    {
        public string Name { get; set; }
    }

    public class VirtualMachineDetailDto
    {
        public string VcenterName { get; set; }
        public string GuestOS { get; set; }
    }

    public class StorageDetailDto
    {
        public string CoordinatingHostname { get; set; }
    }

    public class OperatingSystemDto
    {
        public string Name { get; set; }
        public string Version { get; set; }
    }
}
