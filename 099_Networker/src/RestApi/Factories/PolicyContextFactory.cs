/*
 * Assembles the full policy model from one PolicyApiContext by running the per-entity factories in
 * a fixed order on one shared PolicyContext. Clients and policy items are built from the API
 * context alone. Each later factory also receives the context built so far and reads from it, as
 * PolicyClientFactory and PolicyCopyFactory do through PolicyItems, so the steps cannot be
 * reordered freely.
 */
using Networker.RestApi.Models;
using Networker.RestApi.Services;

namespace Networker.RestApi.Factories
{
    internal class PolicyContextFactory
    {
        private NetworkerService NetworkerService;

        public PolicyContextFactory(NetworkerService networkerService)
        {
            NetworkerService = networkerService;
        }
         
        public PolicyContext Factory (PolicyApiContext apiContext)
        {
            var polictContext = new PolicyContext();

            var clientFactory = new ClientFactory();
            polictContext.Clients = clientFactory.FactoryAll(apiContext.Clients);

            var policyItemFactory = new PolicyItemFactory();
            // Must run before the remaining steps: the client and copy factories iterate
            // polictContext.PolicyItems and attach their results to those items.
            polictContext.PolicyItems = policyItemFactory.FactoryAll(apiContext);

            var policyInfoFactory = new PolicyInfoFactory();
            polictContext.PolicyInfos = policyInfoFactory.FactoryAll(apiContext, polictContext);
            
            var policyClientFactory = new PolicyClientFactory();
            polictContext.PolicyClients = policyClientFactory.FactoryAll(apiContext, polictContext);
            
            var policyScheduleItemFactory = new PolicyScheduleItemFactory();
            polictContext.PolicyScheduleItems = policyScheduleItemFactory.FactoryAll(apiContext, polictContext);
            
            var policyScheduleFactory = new PolicyScheduleFactory();
            polictContext.PolicySchedules = policyScheduleFactory.FactoryAll(apiContext, polictContext);
            
            var policyTargetFactory = new PolicyTargetFactory();
            polictContext.PolicyTargets = policyTargetFactory.FactoryAll(apiContext, polictContext);

            var policyCopyFactory = new PolicyCopyFactory();
            polictContext.PolicyCopies = policyCopyFactory.FactoryAll(apiContext, polictContext);
            
            return polictContext;
        }
    }
}
