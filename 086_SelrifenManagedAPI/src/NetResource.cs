namespace Selrifen.ManagedAPI;

using System.Runtime.InteropServices;

/// <summary>
/// The NETRESOURCE structure that mpr.dll WNetAddConnection2 takes, passed by reference.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal class NetResource
{
    public ResourceScope Scope;
    public ResourceType ResourceType;
    public ResourceDisplaytype DisplayType;
    public int Usage;
    public string LocalName;
    public string RemoteName;
    public string Comment;
    public string Provider;
}
