/*
 * Moves the collected storage units and their attributes from the temporary store into the main
 * store. Both sets are read through the mediator, and the server named in configuration is looked
 * up for its Id. Every item is copied into one of the command's two tables, and a single send
 * writes them. The useSnapshotFile flag only decides whether the row counts are logged.
 */
using Selrifen.DataCollection.Application.Abstractions.Steps.DataCollectionSteps;
using Selrifen.DataCollection.Container1.Domain.Commands;
using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Container1.Domain.Queries;
using Selrifen.DataCollection.TempContainer1.Domain.Queries;
using Selrifen.ManagedAPI;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Application.Steps.DataCollectionSteps;

public class StorageCollectionCommitStep(
    ILogger<StorageCollectionCommitStep> logger,
    IConfiguration configuration,
    IMediator mediator)
    : IStorageCollectionCommitStep
{
    private readonly ILogger<StorageCollectionCommitStep> _logger = logger;
    private readonly IConfiguration _configuration = configuration;
    private readonly IMediator _mediator = mediator;

    public async Task Run(CancellationToken cancellationToken, bool useSnapshotFile)
    {
        _logger.LogDebug("Running step {step}", nameof(StorageCollectionCommitStep));

        var storageUnitQuery = new GetStorageUnitsQuery();
        var storageUnits = await _mediator.Send(storageUnitQuery, cancellationToken);

        var storageUnitAttributeQuery = new GetStorageUnitAttributesQuery();
        var storageUnitAttributes = await _mediator.Send(storageUnitAttributeQuery, cancellationToken);

        var serverQuery = new GetServerByNameQuery()
        {
            Name = _configuration["ConnectorServerName"]
        };

        var server = await _mediator.Send(serverQuery, default);

        // The looked-up server's Id sits on the command only; each storage unit row below keeps
        // the ServerId it had in the temporary store.
        var command = new InsertStorageUnitAndStorageUnitAttributesCommand()
        {
            ServerId = server.Id
        };

        foreach (var storageUnit in storageUnits)
        {
            // Columns are set by position, so this order must match the table's column order: key,
            // server id, capacity, used, object count and last pulled date.
            var row = command.StorageUnits.NewRow();

            row[0] = storageUnit.StorageUnitKey;
            row[1] = storageUnit.ServerId;
            // A unit without capacity, used or count figures stores DBNull: a DataRow refuses null.
            row[2] = (object?)storageUnit.Capacity ?? DBNull.Value;
            row[3] = (object?)storageUnit.Used ?? DBNull.Value;
            row[4] = (object?)storageUnit.ObjectCount ?? DBNull.Value;
            // LastPulledDate is converted from the Selrifen date encoding to a DateTime before
            // insertion.
            row[5] = SelrifenUtils.FromSelrifenDate(storageUnit.LastPulledDate);

            command.StorageUnits.Rows.Add(row);
        }

        command.StorageUnits.AcceptChanges();

        foreach (var storageUnitAttribute in storageUnitAttributes)
        {
            var row = command.StorageUnitAttributes.NewRow();

            // Attribute values also go in by position (key, tier, the two flags, name and value),
            // with no DBNull conversion.
            row[0] = storageUnitAttribute.StorageUnitKey;
            row[1] = storageUnitAttribute.Tier;
            row[2] = storageUnitAttribute.IsAttribute;
            row[3] = storageUnitAttribute.IsVisible;
            row[4] = storageUnitAttribute.Name;
            row[5] = storageUnitAttribute.Value;

            command.StorageUnitAttributes.Rows.Add(row);
        }

        command.StorageUnitAttributes.AcceptChanges();

        if (useSnapshotFile)
        {
            _logger.LogInformation(
                "Inserting Storage Units ({StorageUnitsCount}) and Attributes ({AttributesCount})",
                storageUnits.Count(),
                storageUnitAttributes.Count());
        }

        // The command is sent even when both tables are empty.
        await _mediator.Send(command, cancellationToken);
    }
}
