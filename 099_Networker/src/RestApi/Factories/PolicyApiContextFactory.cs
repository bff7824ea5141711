/*
 * Gathers the raw data for a policy snapshot by calling NetworkerService once for protection
 * policies and once for clients each time Factory runs.
 */
using Networker.RestApi.Models;
using Networker.RestApi.Services;
using System;

namespace Networker.RestApi.Factories
{
    internal class PolicyApiContextFactory
    {
        private readonly NetworkerService _networkerService;
        public PolicyApiContextFactory(NetworkerService networkerService)
        {
            _networkerService = networkerService;
        }


        /// <summary>
        /// Each call queries the service again; the returned context is the input that
        /// PolicyContextFactory.Factory turns into the policy model.
        /// </summary>
        public PolicyApiContext Factory(DateTime snapshotDate)
        {
            var policyApiContext = new PolicyApiContext
            {
                ProtectionPolicies = _networkerService.GetProtectionPolicy(),
                Clients = _networkerService.GetClients(),
            };

            return policyApiContext;
        }
    }
}
