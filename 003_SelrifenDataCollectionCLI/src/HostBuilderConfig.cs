namespace Selrifen.DataCollection.CLI;

/// <summary>
/// What Main hands to CreateHostBuilder: the raw command-line arguments.
/// </summary>
public class HostBuilderConfig
{
    public string[] Args { get; set; }
}
