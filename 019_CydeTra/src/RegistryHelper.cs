/*
 * Reads registry values by splitting a full path at its last backslash into a key path and a value
 * name. The GetRegistry methods take a path that begins with a hive name and use
 * Registry.GetValue. The GetLocalMachine methods take a path relative to HKEY_LOCAL_MACHINE and
 * reach the value through GetLocalMachineRegistryKey, which can create a missing key. The value
 * and key methods catch exceptions, return null and pass the exception out through ex, so callers
 * must check both. TestRegistry applies the LocalMachine path to the prefix key and the
 * InstallType value and reports what failed.
 */
using Microsoft.Win32;
using System;
using System.Text;

namespace CydeTra
{
    public class RegistryHelper
    {

        #region RegistryHelper.GetRegistryValue
        public static string GetRegistryString(string path, out Exception ex)
        {
            object value = GetRegistryValue(path, out ex);

            if (value == null)
                return null;
            else
                return value.ToString();
        }

        /// <summary>
        /// For example, "HKEY_LOCAL_MACHINE\SOFTWARE\X\InstallType" splits into key
        /// "HKEY_LOCAL_MACHINE\SOFTWARE\X" and name "InstallType". A missing key or value yields
        /// null with ex left null, as does a blank path.
        /// </summary>
        public static object GetRegistryValue(string path, out Exception ex)
        {
            ex = null;
            object output = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(path))
                {
                    string dir = System.IO.Path.GetDirectoryName(path);
                    string name = System.IO.Path.GetFileName(path);
                    output = Registry.GetValue(dir, name, null);
                }
            }
            catch (Exception exTmp)
            {
                ex = exTmp;
                output = null;
            }

            return output;
        }
        #endregion

        #region RegistryHelper.GetLocalMachineRegistry
        /// <summary>
        /// An existing key is opened writable, which needs write access to that key.
        /// </summary>
        public static RegistryKey GetLocalMachineRegistryKey(string path, out Exception ex, bool createIfNotExist = false)
        {
            ex = null;
            RegistryKey regKey = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(path))
                {
                    regKey = Registry.LocalMachine.OpenSubKey(path, true);
                    if ((null == regKey) && (createIfNotExist))
                    {
                        regKey = Registry.LocalMachine.CreateSubKey(path, RegistryKeyPermissionCheck.ReadSubTree);
                        // A key created here is reopened read-only, so callers get a writable key
                        // only when it already existed.
                        regKey = Registry.LocalMachine.OpenSubKey(path);
                    }
                }
            }
            catch (Exception exTmp)
            {
                ex = exTmp;
                regKey = null;
            }

            return regKey;
        }

        public static string GetLocalMachineRegistryString(string path, out Exception ex, bool createIfNotExist = false)
        {
            object value = GetLocalMachineRegistryValue(path, out ex, createIfNotExist);

            if (value == null)
                return null;
            else
                return value.ToString();
        }

        /// <summary>
        /// The ex set by GetLocalMachineRegistryKey is passed through unchanged unless a later
        /// exception replaces it.
        /// </summary>
        public static object GetLocalMachineRegistryValue(string path, out Exception ex, bool createIfNotExist = false)
        {
            ex = null;
            object output = null;
            string name = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(path))
                {
                    string dir = System.IO.Path.GetDirectoryName(path);
                    name = System.IO.Path.GetFileName(path);
                    RegistryKey regKey = GetLocalMachineRegistryKey(dir, out ex, createIfNotExist);
                    if (regKey != null)
                        output = regKey.GetValue(name, null);
                }
            }
            catch (Exception exTmp)
            {
                ex = exTmp;
                output = null;
            }

            return output;
        }

        /// <summary>
        /// Each failure line puts the exception message first, then a newline, then the text; when
        /// no exception was returned the line starts with the bare newline.
        /// </summary>
        public static string TestRegistry()
        {
            StringBuilder outMessage = new StringBuilder("In Test Registry Start");
            outMessage.Append(Environment.NewLine);
            string fullPath = String.Empty;
            Exception ex;

            fullPath = String.Format("{0}", DalneNoCloudRegistryKey.DalneNoCloudPrefix);
            if (null == RegistryHelper.GetLocalMachineRegistryKey(fullPath, out ex))
            {
                outMessage.Append(String.Format("{1}{0}can't get registry:'{2}'", Environment.NewLine, (ex != null ? ex.Message : String.Empty), fullPath));
            }

            fullPath = String.Format("{0}{1}", DalneNoCloudRegistryKey.DalneNoCloudPrefix, DalneNoCloudRegistryKey.InstallTypeName);
            if (String.IsNullOrEmpty(RegistryHelper.GetLocalMachineRegistryString(fullPath, out ex)))
            {
                outMessage.Append(String.Format("{1}{0}can't get reg value:'{2}'", Environment.NewLine, (ex != null ? ex.Message : String.Empty), fullPath));
            }

            outMessage.Append(String.Format("{1}{0}In Test Registry End", Environment.NewLine, String.Empty));
            return outMessage.ToString();
        }

        #endregion


    }
}
