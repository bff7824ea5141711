/*
 * Collects policy data over the REST API for one cell manager and bulk-inserts it into the
 * repository. DoCollect reads the snapshot date for the policy capture, builds an API context for
 * that cell manager and date, and turns it into a policy context. It then inserts clients, policy
 * info, schedules, policy clients, targets and copies in that order. Errors are logged as a domain
 * error with debug details and rethrown.
 */
using System;
using Selrifen.ManagedAPI;
using DataProtector.Api.Models;
using DataProtector.RestPlugin.Factories;
using DataProtector.RestPlugin.Strategies;

namespace DataProtector.RestPlugin.Collectors
{
    internal class RestPolicyDataCollector
    {
        private readonly Repository _repository;

        public RestPolicyDataCollector(Repository repository)
        {
            _repository = repository;
        }

        public void DoCollect(string serverName, string cellManagerName, RestApiProperties restApiProperties)
        {
            try
            {
                var dataProtectorService = new DataProtector.Api.Services.DataProtectorService(restApiProperties);

                var snapshotDateCaptureStrategy = new SnapshotDateCaptureStrategy(restApiProperties);
                var date = snapshotDateCaptureStrategy.GetDateTime("DataProtector_Policy");
                // Both context factories share the one service instance created above.
                var policyContextFactory = new PolicyContextFactory(dataProtectorService);
                var policyApiContextFactory = new PolicyApiContextFactory(dataProtectorService);
                var policyApiContext = policyApiContextFactory.Factory(cellManagerName, date);
                // The policy context is built entirely from the API context, so all fetching is
                // done before the first insert.
                var policyContext = policyContextFactory.Factory(policyApiContext);

                _repository.Client.BulkInsert(policyContext.Clients);
                _repository.PolicyInfo.BulkInsert(policyContext.PolicyInfos);
                _repository.PolicySchedule.BulkInsert(policyContext.PolicySchedules);
                _repository.PolicyClient.BulkInsert(policyContext.PolicyClients);
                _repository.PolicyTarget.BulkInsert(policyContext.PolicyTargets);
                _repository.PolicyCopy.BulkInsert(policyContext.PolicyCopies);
            }
            catch (Exception ex)
            {
                Logger.LogDomError("Error occured during the Policy Collection");
                Logger.LogDebug(ex + " " + ex.StackTrace.ToString());
                throw ex;
            }
        }
    }
}
