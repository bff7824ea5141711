/*
 * Lists entries under the ifs namespace through GetQueryHandlerBase, asking for extra detail
 * fields and passing a limit parameter.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage;

public class GetFileSystemQueryHandler : GetQueryHandlerBase<GetFileSystemQuery, FileSystemResponse>
{
    public GetFileSystemQueryHandler(ILogger<GetFileSystemQueryHandler> logger, IClientFactory httpClientFactory)
       : base(logger, httpClientFactory) { }

    public override string GetEndpoint()
    {
        // This path has no {0} placeholder, so the base handler's string.Format leaves it
        // unchanged and the API version is not used.
        return "namespace/ifs/";
    }

    public override Dictionary<string, string> GetQueryStrings()
    {
        var keys = new List<string>
        {
            "default", "container_path"
        };
        var keyStr = string.Join(",", keys);
        // Sends detail=default,container_path and limit=-1. Both values are encoded by the base
        // handler when they are added.
        return new Dictionary<string, string>
        {
            { "detail", keyStr }, {"limit","-1" }
        };
    }
}
