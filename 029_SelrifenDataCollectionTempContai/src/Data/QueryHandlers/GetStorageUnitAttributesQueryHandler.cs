/*
 * Reads all rows of the StorageUnitAttribute table, which the second migration creates, and turns
 * them into StorageUnitAttribute entities. Each row first lands in the private
 * InnerStorageUnitAttribute shape with the key as text, and the projection then parses that text
 * into a Guid.
 */
using System.Data;
using Selrifen.DataCollection.Core.Infra.Data;
using Selrifen.DataCollection.TempContainer1.Domain;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.DataCollection.TempContainer1.Domain.Queries;

namespace Selrifen.DataCollection.TempContainer1.Infra.Data.QueryHandlers;

public class GetStorageUnitAttributesQueryHandler : IQueryHandler<GetStorageUnitAttributesQuery, IEnumerable<StorageUnitAttribute>>
{
    private readonly ITempContainer1DatabaseContext _context;

    public GetStorageUnitAttributesQueryHandler(ITempContainer1DatabaseContext context)
    {
        _context = context;
    }

    public async Task<IEnumerable<StorageUnitAttribute>> Handle(GetStorageUnitAttributesQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        const string sql = """
            SELECT 
                StorageUnitKey, 
                Tier, 
                Name,
                Value,
                IsAttribute,
                IsVisible
            FROM StorageUnitAttribute
        """;

        using var connection = _context.CreateConnection();

        var rows = await connection.QueryAsync<InnerStorageUnitAttribute>(sql);

        return rows.Select(sua => new StorageUnitAttribute
        {
            StorageUnitKey = Guid.Parse(sua.StorageUnitKey),
            Tier = sua.Tier,
            Name = sua.Name,
            Value = sua.Value,
            IsAttribute = sua.IsAttribute,
            IsVisible = sua.IsVisible
        });
    }

    /// <summary>
    /// IsAttribute and IsVisible are read as bool from INTEGER columns that the bulk insert handler
    /// fills with 0 or 1.
    /// </summary>
    private class InnerStorageUnitAttribute
    {
        public required string StorageUnitKey { get; init; }
        public int Tier { get; init; }
        public required string Name { get; init; }
        public required string Value { get; init; }
        public bool IsAttribute { get; init; }
        public bool IsVisible { get; init; }
    }
}
