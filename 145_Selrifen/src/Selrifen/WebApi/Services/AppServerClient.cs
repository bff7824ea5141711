using System.ServiceModel;
using System.Xml;
using AppServerReference;

namespace Selrifen.WebApi.Services;

/// <summary>
/// Typed WCF client for SelrifenAppServer.
/// </summary>
public static class AppServerClient
{
    public static EndpointAddress Address(ServerClient.EndpointConfiguration config) =>
        config switch
        {
            ServerClient.EndpointConfiguration.WSHttpBinding_Server
                => new EndpointAddress("http://localhost:8015/SelrifenAppServer/EDBAppServerService"),
            ServerClient.EndpointConfiguration.NetTcpBinding_Server
                => new EndpointAddress("net.tcp://localhost:8115/SelrifenAppServer/EDBAppServerService"),
            _ => throw new ArgumentException("Invalid Endpoint configuration")
        };

    private static NetTcpBinding NetTcpBinding => new()
    {
        MaxReceivedMessageSize   = 2147483647,
        MaxBufferSize            = 2147483647,
        MaxBufferPoolSize        = 2147483647,
        ReceiveTimeout           = new TimeSpan(0, 50, 0),
        OpenTimeout              = new TimeSpan(0, 10, 0),
        CloseTimeout             = new TimeSpan(0, 10, 0),
        SendTimeout              = new TimeSpan(0, 50, 0),
        TransferMode             = TransferMode.Buffered,
        ReliableSession          = { Enabled = true, Ordered = true, InactivityTimeout = new TimeSpan(0, 50, 0) },
        ReaderQuotas             = new XmlDictionaryReaderQuotas
        {
            MaxDepth               = 2147483647,
            MaxStringContentLength = 2147483647,
            MaxArrayLength         = 2147483647,
            MaxBytesPerRead        = 2147483647,
            MaxNameTableCharCount  = 2147483647
        }
    };

    private static WSHttpBinding HttpBinding => new()
    {
        MaxReceivedMessageSize  = 2147483647,
        MaxBufferPoolSize       = 2147483647,
        Security                = { Mode = SecurityMode.None },
        ReceiveTimeout          = new TimeSpan(0, 10, 0),
        OpenTimeout             = new TimeSpan(0, 10, 0),
        CloseTimeout            = new TimeSpan(0, 10, 0),
        SendTimeout             = new TimeSpan(0, 10, 0),
        ReliableSession         = { Enabled = true, Ordered = true, InactivityTimeout = new TimeSpan(0, 10, 0) },
        ReaderQuotas            = new XmlDictionaryReaderQuotas
        {
            MaxDepth               = 2147483647,
            MaxStringContentLength = 2147483647,
            MaxArrayLength         = 2147483647,
            MaxBytesPerRead        = 2147483647,
            MaxNameTableCharCount  = 2147483647
        }
    };

    public static System.ServiceModel.Channels.Binding GetBinding(ServerClient.EndpointConfiguration config) =>
        config switch
        {
            ServerClient.EndpointConfiguration.WSHttpBinding_Server
                => HttpBinding,
            ServerClient.EndpointConfiguration.NetTcpBinding_Server
                => NetTcpBinding,
            _ => throw new ArgumentException("Invalid Endpoint configuration")
        };

    /// <summary>Creates a new client instance. Caller is responsible for disposal.</summary>
    public static ServerClient Create(ServerClient.EndpointConfiguration config) =>
        new(GetBinding(config), Address(config));
}
