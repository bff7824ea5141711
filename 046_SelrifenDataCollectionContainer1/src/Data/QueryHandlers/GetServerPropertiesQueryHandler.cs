/*
 * Retrieves the properties of one server for a given connector, returning the first row the query
 * yields or null when there is none.
 */
using Selrifen.DataCollection.Container1.Domain;
using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Container1.Domain.Queries;
using Selrifen.DataCollection.Core.Infra.Data;

namespace Selrifen.DataCollection.Container1.Infra.Data.QueryHandlers;

/// <summary>
/// Handles the <see cref="GetServerPropertiesQuery"/> request and returns the server properties.
/// </summary>
public class GetServerPropertiesQueryHandler(IContainer1DatabaseContext context) : IQueryHandler<GetServerPropertiesQuery, ServerProperties?>
{
    /// <summary>
    /// ServerName and Connector are sent as named parameters, with the request type name as the
    /// statement to run.
    /// </summary>
    public async Task<ServerProperties?> Handle(GetServerPropertiesQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var queryName = request.GetType().Name;
        using var connection = context.CreateConnection();
        return await connection.QueryFirstOrDefaultAsync<ServerProperties?>(queryName, new
        {
            request.ServerName,
            request.Connector
        });
    }
}
