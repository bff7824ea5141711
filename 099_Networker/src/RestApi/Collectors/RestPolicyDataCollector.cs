/*
 * Collects protection-policy data for one server. It reads the snapshot date stored under the
 * "Networker_Policy" key and builds the raw API context for that date. A second factory turns that
 * context into policy rows, which are bulk-inserted into six repository tables. Any error is
 * logged and rethrown to the caller.
 */
using System;
using Selrifen.ManagedAPI;
using Networker.RestApi.Api;
using Networker.RestApi.Factories;
using Networker.RestApi.Models;
using Networker.RestApi.Services;
using Networker.RestApi.Strategies;

namespace Networker.RestApi.Collectors
{
    internal class RestPolicyDataCollector
    {
        private readonly Repository _repository;

        public RestPolicyDataCollector(Repository repository)
        {
            _repository = repository;
        }

        public void DoCollect(string serverName, RestApiProperties restApiProperties)
        {
            try
            {
                var api = new NetworkerApi(restApiProperties);
                var networkerService = new NetworkerService(api);

                var captureDateService = new SnapshotDateCaptureStrategy(restApiProperties);
                var snapshotDate = captureDateService.GetDateTime("Networker_Policy");

                var policyContextFactory = new PolicyContextFactory(networkerService);

                var policyAPIContextFactory = new PolicyApiContextFactory(networkerService);
                // The raw API context is built first, for the snapshot date. The policy context
                // factory then works from this object rather than taking the date itself.
                var contextApi = policyAPIContextFactory.Factory(snapshotDate);

                var context = policyContextFactory.Factory(contextApi);

                // If one insert throws, the tables before it in this sequence have already been
                // written; nothing here undoes them.
                _repository.Client.BulkInsert(context.Clients);
                _repository.PolicyInfo.BulkInsert(context.PolicyInfos);
                _repository.PolicySchedule.BulkInsert(context.PolicySchedules);
                _repository.PolicyClient.BulkInsert(context.PolicyClients);
                _repository.PolicyTarget.BulkInsert(context.PolicyTargets);
                _repository.PolicyCopy.BulkInsert(context.PolicyCopies);
            }
            catch (Exception ex)
            {
                Logger.LogDomError("Error occured during the Policy Collection");
                Logger.LogDebug(ex.ToString() + " " + ex.StackTrace.ToString());
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }
    }
}
