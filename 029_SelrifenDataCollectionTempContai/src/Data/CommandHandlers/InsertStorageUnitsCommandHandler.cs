/*
 * Inserts every storage unit carried by an InsertStorageUnitsCommand as a row of the StorageUnit
 * table, all inside one SQLite transaction. The handler opens the connection from the injected
 * context if needed, prepares one parameterized INSERT, and then rebinds its parameter values for
 * each unit before executing it. Work runs synchronously, and the returned task is already
 * complete.
 */
using Selrifen.DataCollection.Core.Infra.Data;
using Selrifen.DataCollection.TempContainer1.Domain;
using Selrifen.DataCollection.TempContainer1.Domain.Commands;
using Microsoft.Data.Sqlite;
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.TempContainer1.Infra.Data.CommandHandlers;

public class InsertStorageUnitsCommandHandler : ICommandHandler<InsertStorageUnitsCommand>
{
    private readonly ITempContainer1DatabaseContext _context;
    private readonly ILogger<InsertStorageUnitsCommandHandler> _logger;

    public InsertStorageUnitsCommandHandler(ITempContainer1DatabaseContext context, ILogger<InsertStorageUnitsCommandHandler> logger)
    {
        _context = context;
        _logger = logger;
    }

    /// <summary>
    /// Cancellation is checked only once, before any database work; a token cancelled later does
    /// not stop the insert loop.
    /// </summary>
    public Task Handle(InsertStorageUnitsCommand request, CancellationToken cancellationToken)
    {
        _logger.LogDebug("Running handler {handler}", nameof(InsertStorageUnitsCommandHandler));
        cancellationToken.ThrowIfCancellationRequested();

        using SqliteConnection connection = ((SqLiteDatabaseConnectionAdapter)_context.CreateConnection()).Connection;
        if (connection.State != ConnectionState.Open)
        {
            connection.Open();
        }
        using SqliteTransaction transaction = connection.BeginTransaction();

        var command = connection.CreateCommand();
        command.CommandText = @"
                    INSERT INTO StorageUnit (StorageUnitKey, ServerId, Capacity, Used, ObjectCount, LastPulledDate) 
                    VALUES (
                        @StorageUnitKey,
                        @ServerId,
                        @Capacity,
                        @Used,
                        @ObjectCount,
                        @LastPulledDate
                    );";

        // Each parameter is created and added once; the loop only changes values, so the same
        // command serves every row.
        var storageUnitKeyParam = command.CreateParameter();
        storageUnitKeyParam.ParameterName = "@StorageUnitKey";
        command.Parameters.Add(storageUnitKeyParam);

        var serverIdParam = command.CreateParameter();
        serverIdParam.ParameterName = "@ServerId";
        command.Parameters.Add(serverIdParam);

        var capacityParam = command.CreateParameter();
        capacityParam.ParameterName = "@Capacity";
        command.Parameters.Add(capacityParam);

        var usedParam = command.CreateParameter();
        usedParam.ParameterName = "@Used";
        command.Parameters.Add(usedParam);

        var objectCountParam = command.CreateParameter();
        objectCountParam.ParameterName = "@ObjectCount";
        command.Parameters.Add(objectCountParam);

        var lastPulledDateParam = command.CreateParameter();
        lastPulledDateParam.ParameterName = "@LastPulledDate";
        command.Parameters.Add(lastPulledDateParam);

        // An empty collection runs no inserts and commits an empty transaction.
        foreach (var storageUnit in request.StorageUnits)
        {
            storageUnitKeyParam.Value = storageUnit.StorageUnitKey;
            serverIdParam.Value = storageUnit.ServerId;
            // A missing capacity, used amount or object count is bound as DBNull.Value so the
            // column receives SQL NULL.
            capacityParam.Value = (object?)storageUnit.Capacity ?? DBNull.Value;
            usedParam.Value = (object?)storageUnit.Used ?? DBNull.Value;
            objectCountParam.Value = (object?)storageUnit.ObjectCount ?? DBNull.Value;
            lastPulledDateParam.Value = storageUnit.LastPulledDate;

            command.ExecuteNonQuery();
        }

        transaction.Commit();
        connection.Close();

        return Task.CompletedTask;
    }
}
