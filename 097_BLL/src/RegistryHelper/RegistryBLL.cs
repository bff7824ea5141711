using System;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace BLL.RegistryHelper
{
    public class RegistryBLL
    {
        /// <summary>
        /// Read from the 32-bit registry view path under LocalMachine.
        /// </summary>
        private static string DalneNoCloudkey = @"SOFTWARE\WOW6432Node\DalneNo\AppServer\Install";

        public static RegistrySelrifenInstallationDTO GetConfiguration()
        {
            var settingsJson = GetSelrifenSettingsJson();
            // If the doesn't exist, returns "{}"

            RegistrySelrifenInstallationDTO registry = JsonConvert.DeserializeObject<RegistrySelrifenInstallationDTO>(settingsJson); 
            // Treats "default" in any case as plain http. A JSON value of "null" would deserialize
            // to null and cause this line to throw.
            if ((registry.HttpRadio ?? "").ToLower() == "default")
                registry.HttpRadio = "http";
            
            return registry;
        }


        /// <summary>
        /// Read the value of key `Settings` in the Selrifen Registry entry on the machine
        /// <para>If it does not exist, return "{}"</para>
        /// </summary>
        /// <returns>Object containing the values at the registry Settings</returns>
        private static string GetSelrifenSettingsJson()
        {
            // get the registry where the JSON data is stored
            var registryApp = Registry.LocalMachine.OpenSubKey(DalneNoCloudkey);

            // if the key does not exist, return an empty JSON
            var settingsJson = registryApp?.GetValue("Settings", @"{}")?.ToString() ?? @"{}";
            return settingsJson;
        }
    }
}
