/*
 * Holds storage pools with separate HDD and SSD used and total figures; Nodes, Children and
 * RequestedProtection are kept as raw strings.
 */
namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;

public class StoragePoolsSshResponse
{
    public List<StoragePoolSsh> StoragePools { get; set; } = [];
}

public class StoragePoolSsh
{
    public string? Name { get; set; }
    public string? Nodes { get; set; }
    public string? RequestedProtection { get; set; }
    public string? Type { get; set; }
    public string? Children { get; set; }
    public long HddUsed { get; set; }
    public long HddTotal { get; set; }
    public double HddPercentUsed { get; set; }
    public long SsdUsed { get; set; }
    public long SsdTotal { get; set; }
    public double SsdPercentUsed { get; set; }
    /// <summary>
    /// Recomputed on every read from the HDD and SSD parts: 300 HDD plus 100 SSD used gives 400.
    /// Long addition wraps silently outside a checked context.
    /// </summary>
    public long Used => HddUsed + SsdUsed;
    public long Total => HddTotal + SsdTotal;
}
