/*
 * Fetches the identity and health fields of the single system instance in one unpaged request
 * through QueryHandlerBase.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;
using Selrifen.DataCollection.Connectors.EMCUnity.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Infra.QueryHandlers.Storage
{
    public class SystemQueryHandler(
        ILogger<SystemQueryHandler> logger,
        IClientFactory httpClientFactory
    ) : QueryHandlerBase<SystemQuery, SystemResponse>(logger, httpClientFactory)
    {
        /// <summary>
        /// Targets instance id 0 directly rather than a collection, and because of the trailing
        /// slash the URL path ends in system/0/ before the query string.
        /// </summary>
        public override string GetEndpoint() => $"api/instances/system/0/";

        /// <summary>
        /// Along with the seven listed fields and compact=true, this also sends
        /// visibility=Engineering as a query parameter.
        /// </summary>
        public override Dictionary<string, string> GetQueryStrings()
        {
            List<string> quertFieldsList =
            [
                "name","health","model","serialNumber","systemUUID","licenseActivationKey","operationalStatus"
            ];

            var queryFields = string.Join(",", quertFieldsList);

            return new Dictionary<string, string>
            {
                { "fields", queryFields },
                { "compact", "true" },
                { "visibility", "Engineering" },
            };
        }
    }
}
