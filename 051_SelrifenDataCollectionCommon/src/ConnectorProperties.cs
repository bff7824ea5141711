namespace Selrifen.DataCollection.Common;

/// <summary>
/// Contains valid keys for connector properties related to configuration.
/// </summary>
public static class ConnectorProperties
{
    public const string TimeZoneName = "TimeZoneName";
    public const string StandardBias = "StandardBias";
    public const string TimeZoneDotNetName = "TimeZoneDotNetName";
    public const string ServerName = "Server";
}
