namespace Selrifen.ManagedAPI;

using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.InteropServices;

/// <summary>
/// Connects this process to a UNC share with the given credentials for as long as the object
/// lives; Dispose cancels the connection.
/// </summary>
public class NetworkConnection : IDisposable
{
    private readonly string _networkName;

    [DllImport("mpr.dll")]
    private static extern int WNetAddConnection2(NetResource netResource, string password, string username, int flags);

    [DllImport("mpr.dll")]
    private static extern int WNetCancelConnection2(string name, int flags, bool force);

    public NetworkConnection(string networkName, NetworkCredential credentials)
    {
        _networkName = networkName;

        NetResource netResource = new()
        {
            Scope = ResourceScope.GlobalNetwork,
            ResourceType = ResourceType.Disk,
            DisplayType = ResourceDisplaytype.Share,
            RemoteName = networkName
        };

        var userName = string.IsNullOrEmpty(credentials.Domain)
            ? credentials.UserName
            : credentials.Domain + @"\" + credentials.UserName;

        var result = WNetAddConnection2(netResource, credentials.Password, userName, 0);
        if (result != 0)
            throw new Win32Exception(result, "Error connecting to remote share " + networkName);
    }

    ~NetworkConnection()
    {
        Dispose(false);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        WNetCancelConnection2(_networkName, 0, true);
    }
}

/// <summary>
/// A connection to the admin$ share of a machine, which gives the process the credentials for
/// its other remote services (the remote registry).
/// </summary>
public class AdminConnection : NetworkConnection
{
    public AdminConnection(string machineName, NetworkCredential credential)
        : base(@"\\" + machineName + @"\admin$", credential)
    {
    }
}
