using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Security;
using System.ServiceProcess;
using Microsoft.Win32;


namespace Common
{
    public class EncryptionKey
    {
        private const string EncryptionKeyName = "Security\\EncryptionKey";
        private const string ConfigurableEncryptionAlgorithmSecret = "REPLACE_WITH_ENCRYPTION_KEY_SECRET";

        /// <summary>
        /// Looks on each host, local host first, for a value whose name starts with the GUID.
        /// Returns the decrypted key, or null when none is found and explicitlyThrowException is
        /// false. hosts is rewritten: it stays empty unless the key was found remotely, and then
        /// holds the hosts the save reached. Synchronized: concurrent reads each re-stored and deleted the one value, and a
        /// read then deleted a value another had already deleted (and failed) or deleted another's new one.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static string GetEncryptionKeyFromRegistry(ref List<string> hosts, Guid encryptionkey_guid, bool isSHA256EncryptionEnabled, bool explicitlyThrowException)
        {
            // Copied before hosts is cleared, since hosts is reused for the result.
            List<string> tempHosts = new List<string>(hosts);
            hosts.Clear();
            string currentHostName = Utils.GetFullyQualifiedLocalhostName();

            // always deal with current host first to optimize performance
            Utils.MoveHostToFirst(ref tempHosts, currentHostName);

            // loop each host to find the encrptionkey
            foreach (string host in tempHosts)
            {
                RegistryKey softwareSubKey = null;
                try
                {
                    // The local host uses Registry.LocalMachine directly; other hosts need remote
                    // registry access.
                    RegistryKey baseKey = (string.Equals(host, currentHostName, StringComparison.OrdinalIgnoreCase))
                                            ? Registry.LocalMachine
                                            : RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, host);

                    // The first configured root holding the subkey wins. It is opened writable
                    // because the value may be rewritten or deleted.
                    foreach (string registry in Common.Constants.SettingsRegistry.DalneNo)
                    {
                        softwareSubKey = baseKey.OpenSubKey(registry + EncryptionKeyName, true);
                        if (softwareSubKey != null) break;
                    }
                }
                catch (Exception x)
                {
                    Log.Error(string.Format("Get encryption key from host: {0} registry error: {1}.", host, x.ToString()));
                    // Otherwise the failure is only logged and the next host is tried.
                    if (explicitlyThrowException)
                    {
                        throw x;
                    }
                }

                if (softwareSubKey != null)
                {
                    string[] valueNames = softwareSubKey.GetValueNames();

                    //iterate each id, when find corresponding key then return encryption key value
                    foreach (string valueName in valueNames)
                    {
                        //strating from MMS version 9.3.2, name format is like this: [theguid dateTimeStamp]
                        if (valueName.StartsWith(encryptionkey_guid.ToString()))
                        {
                            // The registry holds the encrypted form, and a non-string value makes
                            // this cast throw. On the local host that form is re-stored under a
                            // fresh timestamped name and the old name is deleted.
                            string rawKey = (string)softwareSubKey.GetValue(valueName);
                            //decrypted key always be plain text, and if not the default text, will crash in upper call level
                            string encrypedKey = Crypto.AESEncryption.Decrypt(rawKey, ConfigurableEncryptionAlgorithmSecret, false);

                            //any key found outside current host needs to be saved on current host
                            //save it first then delete it, to avoid reading the same non-current host registry twice
                            if (!string.Equals(host, currentHostName, StringComparison.OrdinalIgnoreCase))
                            {
                                // hosts now names only the local host, so the save below writes
                                // the key there alone.
                                hosts.Add(currentHostName);
                                SaveEncryptionKeyToRegistries(encrypedKey, encryptionkey_guid, isSHA256EncryptionEnabled, ref hosts);
                            }
                            else
                            {
                                //if found on current host, backup it before delete
                                string backupName = encryptionkey_guid.ToString() + " " + DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fffK", System.Globalization.CultureInfo.InvariantCulture);
                                softwareSubKey.SetValue(backupName, rawKey);
                                //delete the encryption key on current host, unless the backup took its name (stored within the same millisecond)
                                if (backupName != valueName) softwareSubKey.DeleteValue(valueName);
                            }
                            //break out
                            return encrypedKey;
                        }
                    }
                }
                //not found on this host, continue searching other hosts
            }
            if (explicitlyThrowException)
            {
                throw new Exception(string.Format("Can't find encryption key with Guid: {0} in any server's registry.", encryptionkey_guid.ToString()));
            }
            return null;
        }


        //save an uniqueId with key value encryptionKey to all the hosts in hosts list
        public static string SaveEncryptionKeyToRegistries(string encryptionKey, Guid encryptionKeyGuid, bool isSHA256EncryptionEnabled, ref List<string> hosts)
        {
            //encrypt the key
            string encryptedKey = Crypto.AESEncryption.Encrypt(encryptionKey, ConfigurableEncryptionAlgorithmSecret, isSHA256EncryptionEnabled);
            string currentHostName = Utils.GetFullyQualifiedLocalhostName();

            var sb = new StringBuilder();

            List<string> tempHosts = new List<string>(hosts);
            // always deal with current host first to optimize performance
            Utils.MoveHostToFirst(ref tempHosts, currentHostName);
            // Rebuilt to hold only hosts written successfully, once per configured root found on
            // each. A host with none of the roots is neither listed nor reported.
            hosts.Clear();
            // save on all hosts one by one
            foreach (string host in tempHosts)
            {
                try
                {
                    RegistryKey baseKey = (string.Equals(host, currentHostName, StringComparison.OrdinalIgnoreCase))
                                            ? Registry.LocalMachine
                                            : RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, host);

                    foreach (string registry in Common.Constants.SettingsRegistry.DalneNo)
                    {
                        RegistryKey localMachineSubKey = baseKey.OpenSubKey(registry, true);
                        if (localMachineSubKey != null)
                        {
                            // Creates the subkey when absent; the second open asks for write
                            // access.
                            RegistryKey settingSubKey = localMachineSubKey.OpenSubKey(EncryptionKeyName) == null ? localMachineSubKey.CreateSubKey(EncryptionKeyName) : localMachineSubKey.OpenSubKey(EncryptionKeyName, true);
                            // The name is the GUID, a space, and an invariant UTC timestamp with
                            // milliseconds ending in Z, so each save adds a new value rather than
                            // overwriting.
                            settingSubKey.SetValue(encryptionKeyGuid.ToString() + " " + DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fffK", System.Globalization.CultureInfo.InvariantCulture), encryptedKey);
                            hosts.Add(host);
                        }
                    }
                }
                catch (Exception x)
                {
                    Log.Error(string.Format("Save encryption key to host: {0} registry error: {1}.", host, x.ToString()));
                    // Failures are collected as HTML lines, and null is returned only when no host
                    // failed.
                    string item = string.Format("Failed to deploy encryption key to registry of host: {0}<br/>", host);
                    sb.Append(item);
                }
            }

            if (sb.Length <= 0)
            {
                return null;
            }

            return sb.ToString();
        }
        //Purpose is to check if Remote Registry is responsive and return a user friendly error message to show on the UI
        public static string PingRemoteRegistry(List<string> hosts)
        {
            StringBuilder errStrBuilder = new StringBuilder();
            string currentHostName = Utils.GetFullyQualifiedLocalhostName();
            Utils.MoveHostToFirst(ref hosts, currentHostName);

            foreach (string host in hosts)
            {
                try
                {
                    RegistryKey baseKey = (string.Equals(host, currentHostName, StringComparison.OrdinalIgnoreCase))
                                            ? Registry.LocalMachine
                                            : RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, host);

                    foreach (string registry in Common.Constants.SettingsRegistry.DalneNo)
                    {
                        RegistryKey localMachineSubKey = baseKey.OpenSubKey(registry, true);
                        if (localMachineSubKey != null)
                        {
                            // Write, read and delete proves write access, not just that the host
                            // answers.
                            localMachineSubKey.SetValue("TestConnection", "TestConnection");
                            localMachineSubKey.GetValue("TestConnection");
                            localMachineSubKey.DeleteValue("TestConnection");
                        }
                    }
                }
                catch (Exception x)
                {
                    Log.Error(string.Format("Ping to host: {0} registry failed with exception: {1}", host, x.ToString()));
                    string item = string.Format("Update encryption key failed due to unable to access registry of host: {0}<br/>", host);
                    errStrBuilder.Append(item);
                }
            }

            // The service start is only tried when every host passed.
            if (errStrBuilder.Length > 0)
            {
                return errStrBuilder.ToString();
            }

            try
            {
                Utils.StartRemoteRegistryService();
            }
            catch (Exception)
            {
                // Any failure of the start is reported against the local host name.
                string errorMsg = string.Format($"Cannot start Remote Registry Service on host: {currentHostName}");
                Log.Error(errorMsg);
                return string.Format(errorMsg);
            }

            // null means every check passed.
            return null;
        }
    }
}
