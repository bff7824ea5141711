/*
 * Fetches all product license rows with no parameters. The query's type name is used as the
 * statement, and the connection maps the returned rows to ProductLicense objects.
 */
using Selrifen.DataCollection.Container1.Domain;
using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Container1.Domain.Queries;
using Selrifen.DataCollection.Core.Infra.Data;
using MediatR;

namespace Selrifen.DataCollection.Container1.Infra.Data.QueryHandlers;

/// <summary>
/// Handles the <see cref="GetProductLicensesQuery"/> request and returns the product licenses.
/// </summary>
public class GetProductLicensesQueryHandler(IContainer1DatabaseContext context) : IQueryHandler<GetProductLicensesQuery, IEnumerable<ProductLicense>>
{
    /// <inheritdoc/>
    public async Task<IEnumerable<ProductLicense>> Handle(GetProductLicensesQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var queryName = request.GetType().Name;
        using var connection = context.CreateConnection();
        // The using declaration ends with the method, so the connection is disposed only after the
        // awaited query completes.
        return await connection.QueryAsync<ProductLicense>(queryName);
    }
}
