/*
 * Looks up one server by name through a single parameterized query named after the request type.
 */
using Selrifen.DataCollection.Container1.Domain;
using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Container1.Domain.Queries;
using Selrifen.DataCollection.Core.Infra.Data;
using MediatR;

namespace Selrifen.DataCollection.Container1.Infra.Data.QueryHandlers;

/// <summary>
/// Handles the <see cref="GetServerByNameQuery"/> request and returns the server information.
/// </summary>
public class GetServerByNameQueryHandler(IContainer1DatabaseContext context) : IQueryHandler<GetServerByNameQuery, Server?>
{
    /// <inheritdoc/>
    public async Task<Server?> Handle(GetServerByNameQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var queryName = request.GetType().Name;
        using var connection = context.CreateConnection();
        // Name is the only parameter. The result is the first matching row, or null when none
        // matches, so callers must handle a missing server.
        return await connection.QueryFirstOrDefaultAsync<Server>(queryName, new
        {
            request.Name
        });
    }
}
