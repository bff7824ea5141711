/*
 * Describes an Azure managed disk: the resource that manages it, its SKU name and tier, and
 * properties covering size, performance limits, encryption type, creation option and state.
 */
namespace AzureREST.Api.Dto;

public class AzureDiskDto : BaseAzureResourceDto
{
    public string managedBy { get; set; }
    public AzureDiskSku sku { get; set; }
    public AzureDiskProperties properties { get; set; }
}

public class AzureDiskSku
{
    public string name { get; set; }
    public string tier { get; set; }
}

public class AzureDiskProperties
{
    public AzureDiskCreationData creationData { get; set; }
    public int diskSizeGB { get; set; }
    public int diskIOPSReadWrite { get; set; }
    public int diskMBpsReadWrite { get; set; }
    public AzureDiskEncryption encryption { get; set; }
    public string timeCreated { get; set; }
    public string provisioningState { get; set; }
    public string diskState { get; set; }
    /// <summary>
    /// The byte size is kept as a string, while the gigabyte size and the IOPS and MBps limits are
    /// ints that read 0 when absent.
    /// </summary>
    public string diskSizeBytes { get; set; }
    public string uniqueId { get; set; }
    public string networkAccessPolicy { get; set; }
}

public class AzureDiskCreationData
{
    public string createOption { get; set; }
}

public class AzureDiskEncryption
{
    public string type { get; set; }
}
