/*
 * Maps a Windows SMB share for the current process and reads files through UNC paths. Connect
 * stores the server and path, builds a path such as \\server\share, and passes it to
 * WNetAddConnection2 from mpr.dll with the given credentials. On success the instance is marked
 * connected. Open and ListFilesInRemoteDirectory then use ordinary .NET file APIs, which reach the
 * share through that mapping. Disconnect, Dispose and the finalizer cancel the mapping only while
 * the connected flag is set, so repeated calls do nothing.
 */
namespace Selrifen.ManagedAPI;

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

public class FileSystem : System.IDisposable
{
    public FileSystem(FileSystemType fs, FileSystemMethod method = FileSystemMethod.TypeDefaultCode)
    {
        // Only SMB is accepted; any other type fails here, before any connection state exists.
        if (fs != FileSystemType.SMB)
            throw new Exception(string.Format("Invalid and unknown file system type {0}.", fs.ToString()));

    }

    /// <summary>
    /// Maps the share for this process with the given credentials. The returned entry is the
    /// connected path itself; other files are reached through Open.
    /// </summary>
    public FsEntry Connect(string serverName,
                            string path,
                            string userName,
                            string password)
    {
        _serverName = serverName;
        _path = path;

        var credentials = new System.Net.NetworkCredential(userName, password);
        Connect(_fullPath, credentials);
        return new FsEntryManaged(_fullPath);
    }

    private string _serverName;
    private string _path;
    private string _userName;
    private SecureString _password;
    private bool _isConnected;

    /// <summary>
    /// A drive colon becomes the administrative share marker, so server "srv" and path "C:\Logs"
    /// give \\srv\C$\Logs, and an empty path gives \\srv\. Disconnect rebuilds this path from the
    /// same fields to cancel the mapping.
    /// </summary>
    private string _fullPath
    {
        get
        {
            //if path is not specified don't tack on the \ on the end, it will cause an error
            if (string.IsNullOrWhiteSpace(_path))
                return @"\\" + _serverName + @"\";

            var p = _path.Replace(":", "$");
            return @"\\" + _serverName + @"\" + p;
        }

    }

    [DllImport("mpr.dll")]
    private static extern int WNetAddConnection2(NetResource netResource, string password, string username, int flags);

    [DllImport("mpr.dll")]
    private static extern int WNetCancelConnection2(string name, int flags, bool force);

    private void Connect(string path, System.Net.NetworkCredential credentials)
    {
        NetResource netResource = new()
        {
            Scope = ResourceScope.GlobalNetwork,
            ResourceType = ResourceType.Disk,
            DisplayType = ResourceDisplaytype.Share,
            RemoteName = path
        };

        var result = WNetAddConnection2(
            netResource,
            credentials.Password,
            credentials.UserName,
            0);

        // The nonzero Win32 result becomes the exception's HResult, and the connected flag stays
        // false.
        if (result != 0)
            throw new IOException("Could not connect to remote server.", result);

        _isConnected = true;
    }

    public FsEntry Open(string path)
    {
        // Built from the server given to Connect but not from its path, so callers pass the full
        // share-relative path: "D:\data.txt" gives \\srv\D$\data.txt.
        var p = path.Replace(":", "$");
        return new FsEntryManaged(@"\\" + _serverName + @"\" + p);
    }

    public List<string> ListFilesInRemoteDirectory(string path)
    {
        try
        {
            var list = new List<string>(Directory.GetFiles(path));
            return list;
        }
        catch (Exception)
        {
            throw;
        }
    }

    public void Dispose()
    {
        Disconnect();
    }

    public void Disconnect()
    {
        try
        {
            if (_isConnected)
            {
                // Force is true, so the mapping is dropped even while files are still open. Any
                // exception here is swallowed.
                WNetCancelConnection2(_fullPath, 0, true);
                _isConnected = false;
            }
        }
        catch (Exception)
        { };
    }

    ~FileSystem()
    {
        Dispose();
    }
}
