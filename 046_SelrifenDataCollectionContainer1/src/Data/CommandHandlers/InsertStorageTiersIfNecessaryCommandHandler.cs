/*
 * Sends one insert-if-needed call for each storage tier in the command over a single connection,
 * which is disposed when the handler returns. Each tier's id, name and product go in as
 * StorageTierId, StorageTierName and ProductId2.
 */
using Selrifen.DataCollection.Container1.Domain;
using Selrifen.DataCollection.Container1.Domain.Commands;
using Selrifen.DataCollection.Core.Infra.Data;
using MediatR;

namespace Selrifen.DataCollection.Container1.Infra.Data.CommandHandlers;

/// <summary>
/// Handles the <see cref="InsertStorageTiersIfNecessaryCommand"/> command and inserts storage tiers if necessary.
/// </summary>
public class InsertStorageTiersIfNecessaryCommandHandler(IContainer1DatabaseContext context) : ICommandHandler<InsertStorageTiersIfNecessaryCommand>
{
    /// <inheritdoc/>
    public async Task Handle(InsertStorageTiersIfNecessaryCommand request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        using var connection = context.CreateConnection();
        // Calls run one after another, each awaited before the next. An empty StorageTiers list
        // opens the connection but sends nothing.
        foreach (var storageTier in request.StorageTiers)
        {
            var queryName = request.GetType().Name;
            await connection.ExecuteAsync(queryName, new
            {
                StorageTierId = storageTier.Id,
                StorageTierName = storageTier.Name,
                ProductId2 = storageTier.Product
            });
        }
    }
}
