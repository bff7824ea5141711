/*
 * Builds the WCF pieces the web API uses to reach the application server: endpoint addresses from
 * the AppServer configuration section, a net.tcp or WS-HTTP binding, and new ServerClient
 * instances. Configure has to run first to supply the addresses and account settings. Until then
 * every setting reads as null and the addresses fall back to built-in loopback defaults.
 * AppServerIdentity is a client message inspector that adds the configured user and SID as headers
 * to each outgoing message on a client it is attached to.
 */
using System.ServiceModel;
using System.Xml;
using AppServerReference;

namespace Selrifen.WebApi.Services;

/// <summary>
/// Typed WCF client for SelrifenAppServer. The addresses are the settings AppServer:NetTcpAddress and
/// AppServer:HttpAddress (Configure, called at start).
/// </summary>
public static class AppServerClient
{
    /// <summary>
    /// Holds only the AppServer section, so setting names are relative to it, e.g. "User" reads
    /// AppServer:User.
    /// </summary>
    private static IConfiguration? _settings;

    /// <summary>
    /// Calling this again replaces the section for every later lookup.
    /// </summary>
    public static void Configure(IConfiguration settings) => _settings = settings.GetSection("AppServer");

    /// <summary>A setting of the AppServer section (the account the calls are made as: User, Sid).</summary>
    public static string? Setting(string name) => _settings?[name];

    /// <summary>
    /// A missing setting falls back to the built-in loopback address for that transport, and any
    /// configuration value other than the two known ones throws ArgumentException.
    /// </summary>
    public static EndpointAddress Address(ServerClient.EndpointConfiguration config) =>
        config switch
        {
            ServerClient.EndpointConfiguration.WSHttpBinding_Server
                => new EndpointAddress(Setting("HttpAddress") ?? "http://127.0.0.1:8015/SelrifenServerService"),
            ServerClient.EndpointConfiguration.NetTcpBinding_Server
                => new EndpointAddress(Setting("NetTcpAddress") ?? "net.tcp://127.0.0.1:8010/SelrifenServerService"),
            _ => throw new ArgumentException("Invalid Endpoint configuration")
        };

    /// <summary>
    /// As an expression-bodied property, this builds a new binding on each access. The int.MaxValue
    /// sizes and quotas lift the message and XML reader limits. Send and receive wait up to 50
    /// minutes, open and close up to 10, and security mode is None.
    /// </summary>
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
        Security                 = { Mode = SecurityMode.None },
        ReaderQuotas             = new XmlDictionaryReaderQuotas
        {
            MaxDepth               = 2147483647,
            MaxStringContentLength = 2147483647,
            MaxArrayLength         = 2147483647,
            MaxBytesPerRead        = 2147483647,
            MaxNameTableCharCount  = 2147483647
        }
    };

    /// <summary>
    /// This is also rebuilt on each access: all four timeouts are 10 minutes, and the reliable
    /// ordered session ends after 10 minutes without traffic.
    /// </summary>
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

    /// <summary>
    /// Pairs with Address: the same configuration value selects the matching binding, and unknown
    /// values throw the same way.
    /// </summary>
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
    public static ServerClient Create(ServerClient.EndpointConfiguration config) => new(config);
}

/// <summary>
/// The account the web API calls the application server as (on Windows the service account the transport's
/// Windows security carries): the settings AppServer:User and AppServer:Sid, sent in every request's
/// SelrifenUser/SelrifenSid headers (namespace urn:selrifen:auth), which the server turns into its principal.
/// </summary>
public class AppServerIdentity : System.ServiceModel.Description.IEndpointBehavior, System.ServiceModel.Dispatcher.IClientMessageInspector
{
    public object? BeforeSendRequest(ref System.ServiceModel.Channels.Message request, IClientChannel channel)
    {
        // The values are read from configuration at send time, so a changed setting applies to the
        // next request.
        request.Headers.Add(System.ServiceModel.Channels.MessageHeader.CreateHeader("SelrifenUser", "urn:selrifen:auth", AppServerClient.Setting("User")));
        request.Headers.Add(System.ServiceModel.Channels.MessageHeader.CreateHeader("SelrifenSid", "urn:selrifen:auth", AppServerClient.Setting("Sid")));
        // No correlation state is needed, so AfterReceiveReply receives null.
        return null;
    }

    /// <summary>
    /// Registering this instance as the inspector is what makes BeforeSendRequest run for every
    /// message sent through that client.
    /// </summary>
    public void ApplyClientBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime) =>
        clientRuntime.ClientMessageInspectors.Add(this);

    /// <summary>
    /// The remaining behavior and inspector members are required by the interfaces and do nothing.
    /// </summary>
    public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState) { }
    public void AddBindingParameters(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters) { }
    public void ApplyDispatchBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher) { }
    public void Validate(System.ServiceModel.Description.ServiceEndpoint endpoint) { }
}
