/*
 * String constants that name JSON fields in EMC Unity API data. Each value is the exact camelCase
 * field name and is matched by spelling.
 */
namespace Selrifen.DataCollection.Connectors.EMCUnity.Infra.Consts;

public static class ApiKeys
{
    /// <summary>
    /// Space-efficiency fields: ratios, bytes saved and percent reduced.
    /// </summary>
    public const string TotalLogicalSize = "totalLogicalSize";
    public const string ThinSavingsRatio = "thinSavingsRatio";
    public const string DataReductionRatio = "dataReductionRatio";
    public const string DataReductionSizeSaved = "dataReductionSizeSaved";
    public const string DataReductionPercent = "dataReductionPercent";
    public const string SnapsSavingsRatio = "snapsSavingsRatio";
    public const string OverallEfficiencyRatio = "overallEfficiencyRatio";

    /// <summary>
    /// Capacity, identity and status fields.
    /// </summary>
    public const string SizeFree = "sizeFree";
    public const string SizeUsed = "sizeUsed";
    public const string SizeTotal = "sizeTotal";
    public const string SizePreallocated = "sizePreallocated";
    public const string Name = "name";
    public const string Health = "health";
    public const string Model = "model";
    public const string SerialNumber = "serialNumber";
    public const string SystemUUID = "systemUUID";
    public const string LicenseActivationKey = "licenseActivationKey";
    public const string OperationalStatus = "operationalStatus";
}
