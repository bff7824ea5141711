using Microsoft.Extensions.Configuration;
using Microsoft.Win32;

namespace Selrifen.DataCollection.CLI.Configuration;

/// <summary>
/// Loads the values of one key under HKEY_LOCAL_MACHINE as settings, each under its value name (a missing key
/// gives no settings). Under Mono the registry is Mono's file store.
/// </summary>
public class RegistryConfigurationProvider : ConfigurationProvider
{
    private readonly string _registryKey;

    public RegistryConfigurationProvider(string registryKey)
    {
        _registryKey = registryKey;
    }

    public override void Load()
    {
        var data = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        using (var key = Registry.LocalMachine.OpenSubKey(_registryKey))
        {
            if (key != null)
            {
                foreach (var name in key.GetValueNames())
                {
                    data[name] = key.GetValue(name)?.ToString();
                }
            }
        }

        Data = data;
    }
}
