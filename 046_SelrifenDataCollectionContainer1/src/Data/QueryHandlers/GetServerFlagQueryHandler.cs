using Selrifen.DataCollection.Container1.Domain;
using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Container1.Domain.Queries;
using Selrifen.DataCollection.Core.Infra.Data;
using Microsoft.Extensions.Configuration;

namespace Selrifen.DataCollection.Container1.Infra.Data.QueryHandlers;

/// <summary>
/// Handles the query to retrieve server flag information.
/// </summary>
/// <param name="context">The database context.</param>
/// <param name="configuration">The configuration.</param>
public class GetServerFlagQueryHandler(IContainer1DatabaseContext context, IConfiguration configuration) : IQueryHandler<GetServerFlagQuery, ServerFlag?>
{
    /// <summary>
    /// Handles the query to retrieve server flag information.
    /// </summary>
    /// <param name="request">The query request.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The server flag information.</returns>
    public async Task<ServerFlag?> Handle(GetServerFlagQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var serverName = configuration["ConnectorServerName"];
        var connectorName = configuration["Connector"];
        var queryName = request.GetType().Name;
        using var connection = context.CreateConnection();
        return await connection.QueryFirstOrDefaultAsync<ServerFlag?>(queryName, new
        {
            request.Setting,
            ServerName = serverName,
            ConnectorName = connectorName
        });
    }
}
