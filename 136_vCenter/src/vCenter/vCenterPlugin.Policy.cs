using Selrifen.ManagedAPI;
using DbLinq.Vendor;
using System.Net.Sockets;
using vCenterService;
using Selrifen.Capture;


namespace vCenter
{
    public partial class vCenterPlugin : ITestConnection, IPolicyCollector
    {
        
    }
}
