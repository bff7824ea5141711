/*
 * Reads and writes registry values addressed by one path string: the last segment is the value
 * name and the earlier segments name the key. GetRegistryValue and SetRegistryValue pass a path
 * that includes the hive to Registry.GetValue and SetValue. The LocalMachine methods take a path
 * under HKEY_LOCAL_MACHINE and open the key through GetLocalMachineRegistryKey, creating it when
 * asked. Failures come back as null or false; GetLocalMachineRegistryKey also shows an error box.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace DbCustomAction
{
	public class RegistryHelper
	{
		public static string GetRegistryString(string path)
		{
			object oval = GetRegistryValue(path);
			if (oval == null)
				return null;
			return oval.ToString();
		}
		/// <summary>
		/// For example, "HKEY_LOCAL_MACHINE\SOFTWARE\X\Ver" gives the key
		/// "HKEY_LOCAL_MACHINE\SOFTWARE\X" and the value "Ver". A missing key or value, or any
		/// exception, yields null.
		/// </summary>
		public static object GetRegistryValue(string path)
		{
			object oval = null;
			string sKeyName = null;
			try
			{
				if (!string.IsNullOrWhiteSpace(path))
				{
					string sPath = Path.GetDirectoryName(path);
					sKeyName = Path.GetFileName(path);
					// Registry.GetValue finds the hive only before a backslash (Mono's path mapping may have
					// turned them into slashes).
					oval = Registry.GetValue(sPath.Replace('/', '\\'), sKeyName, null);
				}
			}
			catch (Exception)
			{
			}
			return oval;
		}
		public static bool SetRegistryValue(string path, string registryValue)
		{
			bool bRet = false;
			string sKeyName = null;
			try
			{
				if (!string.IsNullOrWhiteSpace(path))
				{
					string sPath = Path.GetDirectoryName(path);
					sKeyName = Path.GetFileName(path);
					Registry.SetValue(sPath, sKeyName, registryValue);
					bRet = true;
				}
			}
			catch (Exception)
			{
			}
			return bRet;
		}
		/// <summary>
		/// Opens the key writable. If it is missing and createIfNotExist is true, the method
		/// creates it and opens it again. Any exception, such as lacking rights to
		/// HKEY_LOCAL_MACHINE, shows an error box and returns null. This method does not close the
		/// returned key.
		/// </summary>
		public static RegistryKey GetLocalMachineRegistryKey(string path, bool createIfNotExist)
		{
			RegistryKey regKey = null;
			try
			{
				if (!string.IsNullOrWhiteSpace(path))
				{
					regKey = Registry.LocalMachine.OpenSubKey(path, true);
					if ((regKey == null) && createIfNotExist)
					{
						regKey = Registry.LocalMachine.CreateSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree);
						regKey = Registry.LocalMachine.OpenSubKey(path, true);
					}
				}
			}
			catch (Exception ex)
			{
				CustomActionHelper.ShowError(
					string.Format("path:{1}. {0}err:{2}",
					Environment.NewLine, path, ex.Message),
					"Error");
			}
			return regKey;
		}

		public static string GetLocalMachineRegistryString(string path, bool createIfNotExist = false)
		{
			object oval = GetLocalMachineRegistryValue(path, createIfNotExist);
			if (oval == null)
				return null;
			return oval.ToString();
		}
		public static object GetLocalMachineRegistryValue(string path, bool createIfNotExist)
		{
			object oval = null;
			string sKeyName = null;
			try
			{
				if (!string.IsNullOrWhiteSpace(path))
				{
					var sPath = Path.GetDirectoryName(path);
					sKeyName = Path.GetFileName(path);
					var regKey = GetLocalMachineRegistryKey(sPath, createIfNotExist);
					if (regKey != null)
					{
						oval = regKey.GetValue(sKeyName, null);
					}
				}
			}
			catch (Exception)
			{
				oval = null;
			}
			return oval;
		}
		/// <summary>
		/// Always lets GetLocalMachineRegistryKey create the key, so writing a value also creates
		/// missing keys on the path. The value is stored as a string.
		/// </summary>
		public static bool SetLocalMachineRegistryValue(string path, string registryValue)
		{
			string sKeyName = null;
			try
			{
				if (!string.IsNullOrWhiteSpace(path))
				{
					var sPath = Path.GetDirectoryName(path);
					sKeyName = Path.GetFileName(path);
					var regKey = GetLocalMachineRegistryKey(sPath, true);
					if (regKey != null)
					{
						regKey.SetValue(sKeyName, registryValue);
						return true;
					}
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// The registry API has no rename, so RenameKey copies the value to the new name and then
		/// deletes the old one. The parent key is opened without creating it, so a missing key
		/// returns false.
		/// </summary>
		public static bool RenameValue(string parentPath, string valueName, string renameTo, bool overwriteExisting = false)
		{
			return RenameKey(GetLocalMachineRegistryKey(parentPath, false), valueName, renameTo, overwriteExisting);
		}

		public static bool RenameKey(RegistryKey parentKey, string valueName, string renameTo, bool overwriteExisting = false)
		{
			bool bRet;

			if (CopyKey(parentKey, valueName, renameTo, overwriteExisting))
			{
				try
				{
					parentKey.DeleteValue(valueName);
					bRet = true;
				}
				catch (Exception)
				{
					bRet = false;
				}
			}
			else
			{
				return false;
			}
			return bRet;
		}

		/// <summary>
		/// Returns false when the source value is missing, or when the target exists and
		/// overwriteExisting is false. For example, copying A="1" to an absent B writes B="1" and
		/// keeps A.
		/// </summary>
		public static bool CopyKey(RegistryKey parentKey, string copyFromValue, string copyToValue, bool overwriteExisting = false)
		{
			if (parentKey == null
				|| string.IsNullOrWhiteSpace(copyFromValue)
				|| string.IsNullOrWhiteSpace(copyToValue))
			{
				return false;
			}

			try
			{
				object oVal = parentKey.GetValue(copyFromValue);
				if (oVal == null)
				{
					return false;
				}

				if (parentKey.GetValue(copyToValue) != null)
				{
					if (!overwriteExisting)
					{
						return false;
					}

					parentKey.SetValue(copyToValue, oVal);
				}
				else
				{
					parentKey.SetValue(copyToValue, oVal);
				}
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Opens or creates three keys in turn and appends a "can't create" line for each one that
		/// fails. errorMessage always starts and ends with the marker text and lists only the
		/// failed keys.
		/// </summary>
		public static void TestRegistry(out string errorMessage)
		{
			errorMessage = string.Format("In Test Registry Start");

			var sRegistry = DalneNoRegistryKey.DalneNoPrefix;
			var dcsRegistry = DalneNoRegistryKey.DataCollectionPrefix;
			var installRegistry = DalneNoRegistryKey.DataCollectionInstallSettingsRegKey;

			var regKey = GetLocalMachineRegistryKey(sRegistry, true);
			if (regKey == null)
				errorMessage = string.Format("{1}{0}can't create:'{2}'", Environment.NewLine, errorMessage, sRegistry);

			var regKeyDCS = GetLocalMachineRegistryKey(dcsRegistry, true);
			if (regKeyDCS == null)
				errorMessage = string.Format("{1}{0}can't create:'{2}'", Environment.NewLine, errorMessage, dcsRegistry);

			var regKeyInstall = GetLocalMachineRegistryKey(installRegistry, true);
			if (regKeyInstall == null)
				errorMessage = string.Format("{1}{0}can't create:'{2}'", Environment.NewLine, errorMessage, installRegistry);

			errorMessage = string.Format("{1}{0}In Test Registry End", Environment.NewLine, errorMessage);
		}
	}

}
