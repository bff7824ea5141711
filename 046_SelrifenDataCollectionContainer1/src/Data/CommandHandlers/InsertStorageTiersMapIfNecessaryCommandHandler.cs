/*
 * Runs one statement for each storage tier mapping in the command over one shared connection,
 * passing the product as ProductId2 along with the mapping's StorageTier and Tier values. The
 * statement name is the command's type name.
 */
using Selrifen.DataCollection.Container1.Domain;
using Selrifen.DataCollection.Container1.Domain.Commands;
using Selrifen.DataCollection.Core.Infra.Data;

namespace Selrifen.DataCollection.Container1.Infra.Data.CommandHandlers;

public class InsertStorageTiersMapIfNecessaryCommandHandler(IContainer1DatabaseContext context) : ICommandHandler<InsertStorageTiersMapIfNecessaryCommand>
{
    public async Task Handle(InsertStorageTiersMapIfNecessaryCommand request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        using var connection = context.CreateConnection();
        // Each entry is awaited before the next starts; with no entries, nothing is sent.
        foreach (var storageTier in request.StorageTiers)
        {
            var queryName = request.GetType().Name;
            await connection.ExecuteAsync(queryName, new
            {
                ProductId2 = storageTier.Product,
                storageTier.StorageTier,
                storageTier.Tier
            });
        }
    }
}
