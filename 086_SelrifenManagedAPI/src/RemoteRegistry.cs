namespace Selrifen.ManagedAPI;

using System.Collections.Generic;
using Microsoft.Win32;
using System.Net;

/// <summary>
/// Used to open remote registries on any machine 
/// allows for special permissions like user/password pair
/// </summary>
public static class RemoteRegistry
{
	/// <summary>
	/// Keeps each credentialed connection alive as long as its key. Entries stay until
	/// CloseRemoteKey, so a key not closed there keeps its connection open.
	/// </summary>
	private static Dictionary<RegistryKey, NetworkConnection> openKeys = new Dictionary<RegistryKey, NetworkConnection>();

	/// <summary>
	/// Opens a remote base key on the given machine, using a set of network credentials.
	/// </summary>
	/// <param name="hKey"></param>
	/// <param name="machineName"></param>
	/// <param name="credential"></param>
	/// <returns></returns>
	public static RegistryKey OpenRemoteBaseKey(RegistryHive hKey, string machineName, NetworkCredential credential)
	{
		// The connection is made first so that opening the registry runs under these credentials.
		NetworkConnection conn = new AdminConnection(machineName, credential);
		RegistryKey remoteKey;
		try
		{
			remoteKey = RegistryKey.OpenRemoteBaseKey(hKey, machineName);
		}
		catch
		{
			conn.Dispose();
			throw;
		}
		// Each call returns a new key object, so entries never overwrite one another.
		openKeys[remoteKey] = conn;
		return remoteKey;
	}

	/// <summary>
	/// Opens a remote base key on the given machine, using a username/password.
	/// </summary>
	/// <param name="hKey"></param>
	/// <param name="machineName"></param>
	/// <param name="username"></param>
	/// <param name="password"></param>
	/// <returns></returns>
	public static RegistryKey OpenRemoteBaseKey(RegistryHive hKey, string machineName, string username, string password)
	{
		return OpenRemoteBaseKey(hKey, machineName, new NetworkCredential(username, password));
	}

	/// <summary>
	/// Sometimes when you open a remote registry key it gets cached, which leads
	/// to problems later when you try to access the file system. This is an easy
	/// way to close a remote key and make sure that the cached
	/// credentials are gone.  Returns false if the key was not opened here.
	/// </summary>
	public static bool CloseRemoteKey(RegistryKey key)
	{
		if (!openKeys.ContainsKey(key))
			return false;

		// The key is closed before its connection is disposed, so the connection is never torn
		// down under an open handle.
		key.Close();
		openKeys[key].Dispose();
		openKeys.Remove(key);
		return true;
	}
}
