/*
 * Configuration source that hands a registry key path to its provider. MakeRegistryKeyName places
 * subKey under SOFTWARE, or under the WOW6432Node branch on a 64-bit operating system.
 */
using Microsoft.Extensions.Configuration;

namespace Selrifen.DataCollection.CLI.Configuration;

public class RegistryConfigurationSource : IConfigurationSource
{
    public RegistryConfigurationSource(string registryKey)
    {
        RegistryKey = registryKey;
    }

    public string RegistryKey { get; }

    public IConfigurationProvider Build(IConfigurationBuilder builder)
        => new RegistryConfigurationProvider(RegistryKey);

    public static string MakeRegistryKeyName(string subKey)
    {
        var root = "SOFTWARE";
        if (Environment.Is64BitOperatingSystem)
        {
            root = @"SOFTWARE\WOW6432Node";
        }

        return $"{root}\\DalneNo\\DCS\\{subKey}";
    }
}
