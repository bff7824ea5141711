/*
 * Attaches the header endpoint behavior to a WCF client's endpoint at most once and logs the first
 * attach; a null client is ignored.
 */
using System.Linq;
using System.ServiceModel;
using Common;

namespace TormeVan.Security {
    public static class WcfClientConfigurer {
        public static void EnsureHeadersBehavior<T>(ClientBase<T> client) where T : class {
            if (client == null) {
                return;
            }
            // This check keeps repeated calls from adding a second behavior, and with it a second
            // header inspector.
            bool exists = client.Endpoint.EndpointBehaviors.Any(b => b is SelrifenHeaderEndpointBehavior);
            if (!exists) {
                client.Endpoint.EndpointBehaviors.Add(new SelrifenHeaderEndpointBehavior());
                Log.Info($"WCF headers behavior attached to client: {client.GetType().FullName}");
            }
        }
    }
}
