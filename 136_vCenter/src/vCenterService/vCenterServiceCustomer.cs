/*
 * Puts the SOAP VimService proxy behind IRequest, so callers, and mocks that implement the
 * interface, reach the server through one set of calls. RequestFactory keeps a single
 * RequestHandlerBE and replaces it only when a different server is requested. The handler builds
 * its VimService on first use, so the proxy and its cookie container persist across calls to the
 * same server. Every IRequest method passes its arguments unchanged to the proxy.
 */
using System.Net;
using System.Security.Policy;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace vCenterService
{
    internal class RequestHandlerBE : IRequest
    {
        private VimService _service;
        private string _server;

        public RequestHandlerBE(string server)
        {
            _server = server;
        }

        /// <summary>
        /// Builds the proxy on first access; BuildVimService stores it in _service, so later calls
        /// reuse the same proxy and any cookies that Login set.
        /// </summary>
        private VimService Service => _service ?? 
            BuildVimService();
      
        private VimService BuildVimService()
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => true;
            // Url targets the host's /sdk/vimService endpoint. Timeout is in milliseconds:
            // 30*60*1000 = 1,800,000 ms, which is 30 minutes.
            _service = new VimService
            {
                Url = string.Format("https://{0}/sdk/vimService", _server),
                Timeout = 30 * 60 * 1000,
                CookieContainer = new CookieContainer()
            };

            return _service;
        }

        /// <summary>
        /// Logs out through the cached proxy; _service is kept, so any later call reuses that same
        /// proxy.
        /// </summary>
        public void Close(ManagedObjectReference _this)
        {
            Service.Logout(_this);
        }

        public ManagedObjectReference CreateCollectorForEvents(ManagedObjectReference _this, EventFilterSpec filter)
        {
            return Service.CreateCollectorForEvents(_this, filter);
        }

        public ManagedObjectReference CreateCollectorForTasks(ManagedObjectReference _this, TaskFilterSpec filter)
        {
            return Service.CreateCollectorForTasks(_this, filter);
        }

        public UserSession Login(ManagedObjectReference _this, string userName, string password, string locale)
        {
            return Service.Login(_this, userName, password, locale);
        }

        public IpPool[] QueryIpPools(ManagedObjectReference _this, ManagedObjectReference dc)
        {
            return Service.QueryIpPools(_this, dc);
        }

        public Event[] ReadNextEvents(ManagedObjectReference _this, int maxCount)
        {
            return Service.ReadNextEvents(_this, maxCount);
        }

        public TaskInfo[] ReadNextTasks(ManagedObjectReference _this, int maxCount)
        {
            return Service.ReadNextTasks(_this, maxCount);
        }

        public ObjectContent[] RetrieveProperties(ManagedObjectReference _this, [XmlElement("specSet")] PropertyFilterSpec[] specSet)
        {
            return Service.RetrieveProperties(_this, specSet);
        }

        public ServiceContent RetrieveServiceContent(ManagedObjectReference _this)
        {
            return Service.RetrieveServiceContent(_this);
        }
    }

    public static class RequestFactory
    {
        private static RequestHandlerBE _instance;
        private static string _instanceServer;
        public static IRequest GetRequestHandler(string server)
        {
            // Asking for "a" twice returns the same handler. Asking for "b" then replaces it
            // without logging out, and asking for "a" again builds a fresh handler and proxy.
            if (null == _instance || _instanceServer != server)
            {
                _instance = new RequestHandlerBE(server);
                _instanceServer = server;
            }
            return _instance;
        }
    }

    public interface IRequest
    {
        //Methods that need override for the mock
        ManagedObjectReference CreateCollectorForEvents(ManagedObjectReference _this, EventFilterSpec filter);
        ManagedObjectReference CreateCollectorForTasks(ManagedObjectReference _this, TaskFilterSpec filter);
        UserSession Login(ManagedObjectReference _this, string userName, string password, string locale);
        IpPool[] QueryIpPools(ManagedObjectReference _this, ManagedObjectReference dc);
        TaskInfo[] ReadNextTasks(ManagedObjectReference _this, int maxCount);
        ServiceContent RetrieveServiceContent(ManagedObjectReference _this);
        ObjectContent[] RetrieveProperties(ManagedObjectReference _this, [XmlElement("specSet")] PropertyFilterSpec[] specSet);
        Event[] ReadNextEvents(ManagedObjectReference _this, int maxCount);

        //Base methods
        void Close(ManagedObjectReference _this);
        
    }
}
