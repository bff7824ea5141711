/*
 * Gathers helpers that the custom actions share: session property access, error reporting to both
 * the log and a message box, AES encryption of passwords and RDC secrets through Common.Crypto, a
 * check for whether this host is the master DCS, and granting service accounts full control over
 * installation folder trees. The setters read through GetSessionKeyValue, so by default they only
 * fill empty properties.
 */
using System;
using System.Security.AccessControl;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Deployment.WindowsInstaller;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace DbCustomAction
{
	public static class CustomActionHelper
	{
		private const string AesSecretKey = "<AES_SECRET_KEY>";

		public static void ShowError(string message, string caption = "Error")
		{
			LogHelper.WriteToDbCustomActionLog(message);
			MessageBox.Show(message, caption, MessageBoxButtons.OK);
		}

		public static string GetSessionKeyValue(Session session, string sKey)
		{
			if ((session != null) && !string.IsNullOrWhiteSpace(sKey))
			{
				return session[sKey];
			}
			return null;
		}

		/// <summary>
		/// A blank or whitespace value returns false and writes nothing, so this path never
		/// replaces an existing value with a blank one.
		/// </summary>
		public static bool SetSessionKeyValueForNoEmptyValue(Session session, string sKey, string sValue, bool overwriteSessionValue = false)
		{
			if (!string.IsNullOrWhiteSpace(sValue))
			{
				return SetSessionKeyValue(session, sKey, sValue, overwriteSessionValue);
			}
			return false;
		}

		/// <summary>
		/// Returns true only when the value was written. With overwrite false, a property is set
		/// only while it is null or empty, so the first value wins: setting "SQL1" and then "SQL2"
		/// leaves "SQL1". A null session or a blank key returns false.
		/// </summary>
		public static bool SetSessionKeyValue(Session session, string sKey, string sValue, bool overwriteSessionValue = false)
		{
			if ((session != null) && !string.IsNullOrWhiteSpace(sKey))
			{
				if (overwriteSessionValue || string.IsNullOrEmpty(GetSessionKeyValue(session, sKey)))
				{
					session[sKey] = sValue;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Encrypt and Decrypt share the class key, while the RdcSecret pair uses a separate
		/// library key. A value must be decrypted by the partner of the method that encrypted it.
		/// </summary>
		public static string Encrypt(string clearText)
		{
			return Common.Crypto.AESEncryption.Encrypt(clearText, AesSecretKey, true);
		}

		public static string EncryptRdcSecret(string clearText)
		{
			return Common.Crypto.AESEncryption.Encrypt(clearText, Common.Crypto.AESEncryption.RdcSecreyKey, true);
		}

		public static string Decrypt(string cyphertext)
		{
			return Common.Crypto.AESEncryption.Decrypt(cyphertext, AesSecretKey, false);
		}
		
		public static string DecryptRdcSecret(string cyphertext)
		{
			return Common.Crypto.AESEncryption.Decrypt(cyphertext, Common.Crypto.AESEncryption.RdcSecreyKey, false);
		}

		public static string GetDomainUserName()
		{
			return string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName);
		}

		/// <summary>
		/// Returns true when the database reports either an empty master host name or one equal to
		/// fqHostName, ignoring case. A null or blank fqHostName therefore matches only the empty
		/// case. If the connection or query fails, the method returns false and errorMessage holds
		/// what the failing DbHelper call set.
		/// </summary>
		public static bool IsMasterDcs(DbUtils.DatabaseConnectionSettings databaseConnectionSettings, string fqHostName, out string masterHostName, out string errorMessage)
		{
			if (databaseConnectionSettings == null)
			{
				throw new ApplicationException("Found null database connection settings");
			}
			errorMessage = string.Empty;
			masterHostName = string.Empty;
			var dbHelper = DbUtils.DbHelper.GetInstance(databaseConnectionSettings, false, out errorMessage);
			if (dbHelper != null
				&& dbHelper.GetMasterDcs(out masterHostName, out errorMessage))
			{
				if (string.IsNullOrWhiteSpace(masterHostName)
					|| ((!string.IsNullOrWhiteSpace(fqHostName)
						&& (string.Compare(masterHostName, fqHostName, true) == 0))))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Each flag adds one install directory and one full-control allow rule for that
		/// component's domain account, both read from the registry. Every rule is then added to
		/// every collected folder, so with both flags set, both accounts get access to both trees.
		/// </summary>
		public static async Task UpdateSelrifenFoldersSecurity(bool updateForDcs, bool updateForAppserver)
		{
			// Get a list of all the folders and subfolders

			List<string> foldersToUpdate = new List<string>();
			List<string> allFolders = new List<string>();
			List<FileSystemAccessRule> accessRules = new List<FileSystemAccessRule>();

			//DCS accounts
			if (updateForDcs)
			{
				var oInstallSettings = InstallationSettings.GetDataCollectionInstallSettingsFromRegistry();
				foldersToUpdate.Add(oInstallSettings.InstallDirectory);
				accessRules.Add(new FileSystemAccessRule(
					oInstallSettings.DomainName + "\\" + oInstallSettings.DomainUserName, FileSystemRights.FullControl,
					InheritanceFlags.ContainerInherit |
					InheritanceFlags.ObjectInherit,
					PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
			}
			//AppServer accounts
			if (updateForAppserver)
			{
				var oInstallSettings = InstallationSettings.GetAppServerInstallSettingsFromRegistry();
				foldersToUpdate.Add(oInstallSettings.InstallDirectory);
				accessRules.Add(new FileSystemAccessRule(
					oInstallSettings.DomainName + "\\" + oInstallSettings.DomainUserName, FileSystemRights.FullControl,
					InheritanceFlags.ContainerInherit |
					InheritanceFlags.ObjectInherit,
					PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
			}

			foreach(var folder in foldersToUpdate)
			{
				DirectoryInfo oInstallDir = new DirectoryInfo(folder);
				// Widens the walk to the install directory's parent unless that parent is the
				// drive root. For example, C:\Apps\Prod\Dcs is walked from C:\Apps\Prod, while
				// C:\Dcs stays at C:\Dcs.
				if(oInstallDir.Parent.FullName != oInstallDir.Root.FullName)
					oInstallDir = oInstallDir.Parent;
				allFolders.AddRange(GetAllFolders(oInstallDir.FullName));
			}

			// Update the access control info for each folder
			await Task.WhenAll(allFolders.Distinct().Select(folder =>
			{
				DirectoryInfo di = new DirectoryInfo(folder);
				DirectorySecurity ds = di.GetAccessControl();
				foreach(var accessRule in accessRules)
					ds.AddAccessRule(accessRule);

				// Set the access control on the disk
				di.SetAccessControl(ds);

				return Task.CompletedTask;
			}));
		}
		/// <summary>
		/// Depth-first: returns the path itself followed by every folder beneath it. Any exception
		/// from Directory.GetDirectories propagates to the caller.
		/// </summary>
		private static List<string> GetAllFolders(string path)
		{
			List<string> folders = new List<string> {path};
			foreach(var subFolder in Directory.GetDirectories(path))
				folders.AddRange(GetAllFolders(subFolder));

			return folders;
		}
	}
}
