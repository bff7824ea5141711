using Selrifen.DataCollection.Container1.Domain;
using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Container1.Domain.Queries;
using Selrifen.DataCollection.Core.Infra.Data;

namespace Selrifen.DataCollection.Container1.Infra.Data.QueryHandlers;

/// <summary>
/// Handles the <see cref="GetParamQuery"/> request and retrieves a parameter value.
/// </summary>
public class GetParamQueryHandler(IContainer1DatabaseContext context) : IQueryHandler<GetParamQuery, Param?>
{
    /// <summary>
    /// Handles the <see cref="GetParamQuery"/> request and retrieves a parameter value.
    /// </summary>
    /// <param name="request">The query request.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The parameter value.</returns>
    public async Task<Param?> Handle(GetParamQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var queryName = request.GetType().Name;
        using var connection = context.CreateConnection();
        return await connection.QueryFirstOrDefaultAsync<Param?>(queryName, new
        {
            request.Name,
            request.HavingNullHostId
        });
    }
}
