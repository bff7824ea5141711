/*
 * Bulk-inserts a batch of storage-unit attributes into the StorageUnitAttribute table that the
 * second migration creates. Handle runs synchronously. It unwraps the raw SQLite connection from
 * the adapter and prepares a single parameterised command. For each attribute it rebinds the
 * command's six parameters and executes it, all inside one transaction that is committed at the
 * end. If an insert throws part-way, the transaction is disposed without Commit and is rolled
 * back, so none of the batch is kept.
 */
using Selrifen.DataCollection.Core.Infra.Data;
using Selrifen.DataCollection.TempContainer1.Domain;
using Selrifen.DataCollection.TempContainer1.Domain.Commands;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.TempContainer1.Infra.Data.CommandHandlers;

public class InsertStorageUnitAttributesCommandHandler : ICommandHandler<InsertStorageUnitAttributesCommand>
{
    private readonly ITempContainer1DatabaseContext _context;
    private readonly ILogger<InsertStorageUnitAttributesCommandHandler> _logger;

    public InsertStorageUnitAttributesCommandHandler(
        ITempContainer1DatabaseContext context, 
        ILogger<InsertStorageUnitAttributesCommandHandler> logger)
    {
        _context = context;
        _logger = logger;
    }

    public Task Handle(InsertStorageUnitAttributesCommand request, CancellationToken cancellationToken)
    {
        _logger.LogDebug("Running handler {handler}", nameof(InsertStorageUnitAttributesCommandHandler));
        cancellationToken.ThrowIfCancellationRequested();

        const string sql = """
            INSERT INTO StorageUnitAttribute (StorageUnitKey, Tier, Name, Value, IsAttribute, IsVisible) 
            VALUES (
                @StorageUnitKey,
                @Tier,
                @Name,
                @Value,
                @IsAttribute,
                @IsVisible
            );
        """;

        // The cast expects the adapter type that DatabaseContext.CreateConnection returns, and
        // getting the connection still runs the migrations on a new file. The using block disposes
        // the raw SqliteConnection, not the adapter.
        using (SqliteConnection connection = ((SqLiteDatabaseConnectionAdapter)_context.CreateConnection()).Connection)
        {
            // BeginTransaction needs an open connection, and the state check skips Open when the
            // connection is already open.
            if (connection.State != System.Data.ConnectionState.Open)
            { connection.Open(); }

            using var dbTransaction = connection.BeginTransaction();
            var insertCommand = connection.CreateCommand();
            insertCommand.CommandText = sql;

            // Each parameter is created once with only its name and then reused for every row, so
            // only the values change from one iteration to the next.
            var storageUnitKeyParameter = insertCommand.CreateParameter();
            storageUnitKeyParameter.ParameterName = "@StorageUnitKey";
            insertCommand.Parameters.Add(storageUnitKeyParameter);

            var tierParameter = insertCommand.CreateParameter();
            tierParameter.ParameterName = "@Tier";
            insertCommand.Parameters.Add(tierParameter);

            var nameParameter = insertCommand.CreateParameter();
            nameParameter.ParameterName = "@Name";
            insertCommand.Parameters.Add(nameParameter);

            var valueParameter = insertCommand.CreateParameter();
            valueParameter.ParameterName = "@Value";
            insertCommand.Parameters.Add(valueParameter);

            var isAttributeParameter = insertCommand.CreateParameter();
            isAttributeParameter.ParameterName = "@IsAttribute";
            insertCommand.Parameters.Add(isAttributeParameter);

            var isVisibleParameter = insertCommand.CreateParameter();
            isVisibleParameter.ParameterName = "@IsVisible";
            insertCommand.Parameters.Add(isVisibleParameter);

            // Every iteration overwrites all six values before executing, so nothing carries over
            // from the previous attribute. The bool flags go into the INTEGER columns as 0 or 1.
            // An empty collection executes nothing and commits an empty transaction.
            foreach (var storageUnitAttribute in request.StorageUnitAttributes)
            {
                storageUnitKeyParameter.Value = storageUnitAttribute.StorageUnitKey;
                tierParameter.Value = storageUnitAttribute.Tier;
                nameParameter.Value = storageUnitAttribute.Name;
                valueParameter.Value = storageUnitAttribute.Value;
                isAttributeParameter.Value = storageUnitAttribute.IsAttribute;
                isVisibleParameter.Value = storageUnitAttribute.IsVisible;

                insertCommand.ExecuteNonQuery();
            }

            // Commit stores the whole batch together. Because nothing is awaited, the method
            // returns an already completed task.
            dbTransaction.Commit();
            connection.Close();
            return Task.CompletedTask;
        }
    }
}
