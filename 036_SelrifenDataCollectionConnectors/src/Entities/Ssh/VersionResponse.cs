namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;

/// <summary>
/// Null when no version is parsed.
/// </summary>
public class VersionResponse
{
    public string? Version { get; set; }
}
