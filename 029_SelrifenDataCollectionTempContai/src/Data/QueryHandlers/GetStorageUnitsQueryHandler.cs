/*
 * Reads all rows of the StorageUnit table, which the second migration creates, and maps them to
 * StorageUnit entities, parsing the text key into a Guid. Capacity, Used and ObjectCount are
 * nullable columns and are read as long?. ServerId and LastPulledDate are NOT NULL and are read as
 * plain numbers.
 */
using Selrifen.DataCollection.Core.Infra.Data;
using Selrifen.DataCollection.TempContainer1.Domain;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.DataCollection.TempContainer1.Domain.Queries;

namespace Selrifen.DataCollection.TempContainer1.Infra.Data.QueryHandlers;

public class GetStorageUnitsQueryHandler : IQueryHandler<GetStorageUnitsQuery, IEnumerable<StorageUnit>>
{
    private readonly ITempContainer1DatabaseContext _context;

    public GetStorageUnitsQueryHandler(ITempContainer1DatabaseContext context)
    {
        _context = context;
    }

    public async Task<IEnumerable<StorageUnit>> Handle(GetStorageUnitsQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        const string sql = """
            SELECT 
                StorageUnitKey, 
                ServerId, 
                Capacity, 
                Used, 
                ObjectCount,
                LastPulledDate
            FROM StorageUnit
        """;

        using var connection = _context.CreateConnection();

        var rows = await connection.QueryAsync<InnerStorageUnit>(sql);

        // Mapping waits until enumeration, so an unparseable StorageUnitKey raises FormatException
        // in the caller's loop rather than here.
        return rows.Select(su => new StorageUnit
        {
            StorageUnitKey = Guid.Parse(su.StorageUnitKey),
            ServerId = su.ServerId,
            Capacity = su.Capacity,
            Used = su.Used,
            ObjectCount = su.ObjectCount,
            LastPulledDate = su.LastPulledDate
        });
    }

    private class InnerStorageUnit
    {
        public required string StorageUnitKey { get; init; }
        public int ServerId { get; init; }
        public long? Capacity { get; init; }
        public long? Used { get; init; }
        public long? ObjectCount { get; init; }
        /// <summary>
        /// LastPulledDate keeps the raw integer from the column; nothing here converts it to a
        /// date.
        /// </summary>
        public long LastPulledDate { get; init; }
    }
}
