/*
 * Assembles a PolicyContext from a PolicyApiContext by chaining factories. Client items become
 * host items, which become clients. Policy items are then built and turned into policy infos and
 * policy clients. Schedule items come last and feed the targets, schedules and copies. Step order
 * carries data: each factory reads objects or back-references set by an earlier one.
 */
using Selrifen.ManagedAPI;
using DataProtector.Api.Services;
using DataProtector.RestPlugin.Models;

namespace DataProtector.RestPlugin.Factories
{
	// ManagedWorkload = Client        + ClientItem
    // Server          = CellManager   + PolicyApiContext
    // Policy          = Specification + PolicyItem

    // Client = HostItem
    //        = ClientItem + Host

    // PolicyApiContext
    // ClientItem 
    //    => Specification
    //    => Client 
    // 
    // PolicyItem 
    //    => ClientItem

    internal class PolicyContextFactory
    {
        DataProtectorService DataProtectorService = null;

        public PolicyContextFactory(DataProtectorService dataProtectorService1)
        {
            this.DataProtectorService = dataProtectorService1;
        }

        public PolicyContext Factory(PolicyApiContext apiContext)
        {

            // Initialize objects
            var result = new PolicyContext();
            // Factories are created fresh on every call. Only those that query the API receive the
            // service.
            var clientItemFactory = new ClientItemFactory(this.DataProtectorService);
            var clientFactory = new ClientFactory();
            var hostItemFactory = new HostItemFactory();

            var PolicyItemFactory = new PolicyItemFactory(this.DataProtectorService);
            var policyInfoFactory = new PolicyInfoFactory();
            var policyClientFactory = new PolicyClientFactory();

            var scheduleItemFactory = new ScheduleItemFactory(this.DataProtectorService);
            var policyScheduleFactory = new PolicyScheduleFactory();
            var policyTargetFactory = new PolicyTargetFactory();
            var policyCopyFactory = new PolicyCopyFactory();

            // Retrieving Data
            var clientItems = clientItemFactory.Factory(apiContext);
            var hostItems = hostItemFactory.FactoryAll(clientItems);
            // ClientFactory writes each Client back onto its HostItem here, before host items are
            // handed to PolicyTargetFactory.
            result.Clients = clientFactory.FactoryAll(hostItems);
            
            // The result is passed in with Clients already filled.
            var policyItems = PolicyItemFactory.Factory(apiContext, result);
            result.PolicyInfos = policyInfoFactory.FactoryAll(policyItems);
            // This runs after the PolicyInfo step because PolicyClientFactory reads
            // item.PolicyInfo.PolicyID and appends to its PolicyClient list.
            result.PolicyClients = policyClientFactory.FactoryAll(policyItems);
            
            // Schedule items are derived from the policy items.
            var scheduleItems = scheduleItemFactory.Factory(apiContext, policyItems);
            // Targets combine policy items with host items.
            result.PolicyTargets = policyTargetFactory.FactoryAll(policyItems, hostItems);
            
            result.PolicySchedules = policyScheduleFactory.FactoryAll(scheduleItems);
            result.PolicyCopies = policyCopyFactory.FactoryAll(scheduleItems);

            return result;
        }
    }
}
