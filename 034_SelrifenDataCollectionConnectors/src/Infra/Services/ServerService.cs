/*
 * Writes collection results and bookkeeping to storage by sending MediatR insert commands, and
 * keeps no state beyond the injected mediator and logger. Callers can record the last update date
 * and server version, bulk-insert storage units with their attributes, and persist a data access
 * service's summary buffers. Each buffer's summary is inserted first, producing a new key. That
 * key is then attached to each de-duplicated resource row from the same buffer.
 */
using System.Collections.Concurrent;
using Selrifen.DataCollection.Connectors.AWS.Infra.Services.Interfaces;
using Selrifen.DataCollection.TempContainer1.Domain.Commands;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.ManagedAPI;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.AWS.Infra.Services;

public class ServerService
{
    private IMediator _mediator;
    private ILogger _logger;

    public ServerService(IMediator mediator, ILogger logger)
    {
        _logger = logger;
        _mediator = mediator;
    }
    /// <summary>
    /// Stores today's UTC date with the time set to midnight, converted by
    /// SelrifenUtils.ToSelrifenDate and then to text. It returns that same DateTime so the caller
    /// holds the value that was written.
    /// </summary>
    public async Task<DateTime> SetLastSuccesfulStorageUpdate()
    {
        var lastPulledDate = DateTime.UtcNow.Date;
        var command = new InsertMiscellaneousValueCommand()
        {
            Key = "lastsuccessfulstorageupdate",
            Value = SelrifenUtils.ToSelrifenDate(lastPulledDate).ToString()
        };
        await _mediator.Send(command);
        return lastPulledDate;
    }
    public async Task SetServerVersion(IDataAccessService dataService, CancellationToken cancellationToken)
    {
        // A null service and a null or empty Version are treated the same way: nothing is logged
        // or sent.
        var version = dataService?.Version;

        if (string.IsNullOrEmpty(version))
        {
            return;
        }

        _logger.LogInformation("Setting Server Version: {version}",version);

        var command = new InsertMiscellaneousValueCommand()
        {
            Key = "serverversion",
            Value = version
        };
        await _mediator.Send(command, cancellationToken);
    }
    /// <summary>
    /// Units are sent and awaited before attributes. Each bag goes out whole as a single command.
    /// </summary>
    public async Task InsertStorageUnitsAndAttributes(ConcurrentBag<StorageUnit> StorageUnits, ConcurrentBag<StorageUnitAttribute> StorageUnitAttributes, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Inserting Storage Units ({StorageUnitsCount}) and Attributes ({AttributesCount})", StorageUnits.Count, StorageUnitAttributes.Count);

        var suCommand = new InsertStorageUnitsCommand()
        {
             StorageUnits = StorageUnits
        };
        await _mediator.Send(suCommand);

        var suaCommand = new InsertStorageUnitAttributesCommand()
        {
            StorageUnitAttributes = StorageUnitAttributes
        };
        await _mediator.Send(suaCommand, cancellationToken);
    }

    /// <summary>
    /// Each call generates a fresh GUID key, so calling twice with the same values creates two
    /// separate summaries. The returned key is what links resource rows to this summary.
    /// </summary>
    public async Task<string> AddDataCollectionSummary(string accessType, string accessCredentials, string accountId, string accountAlias, string region, string backupProduct, string collectionType, string collectionStatus, string? failureMessage = null)
    {
        var dataCollectionSummaryKey = Guid.NewGuid().ToString();

        var summaryCommand = new InsertDataCollectionSummaryCommand
        {
            DataCollectionSummaryKey = dataCollectionSummaryKey,
            AccessType = accessType,
            AccessCredentials = accessCredentials,
            AccountId = accountId,
            AccountAlias = accountAlias,
            Region = region,
            BackupProduct = backupProduct,
            CollectionType = collectionType,
            CollectionStatus = collectionStatus,
            FailureMessage = failureMessage
        };
        await _mediator.Send(summaryCommand);

        return dataCollectionSummaryKey;
    }

    /// <summary>
    /// Returns the command it sent, so the caller can inspect the exact values that were inserted.
    /// </summary>
    public async Task<InsertResourcesCollectedCommand> AddResourcesCollected(string dataCollectionSummaryKey, string resourceType, int resourcesCollected,
                                        string collectionStatus, string? failureMessage = null)
     {
        var command = new InsertResourcesCollectedCommand
        {
            DataCollectionSummaryKey = dataCollectionSummaryKey,
            ResourceType = resourceType,
            ResourcesCollected = resourcesCollected,
            CollectionStatus = collectionStatus,
            FailureMessage = failureMessage
        };
        await _mediator.Send(command);
        return command;
    }

    public async Task PersistDataCollectionSummaryAndResources(IDataAccessService dataAccessService, CancellationToken cancellationToken)
    {
        // Buffers are persisted one after another in list order. Each buffer gets its own summary
        // key.
        foreach (var buffer in dataAccessService.SummaryBuffers)
        {
            await PersistDataCollectionSummaryAndResources(buffer, cancellationToken);
        }
    }

    private async Task PersistDataCollectionSummaryAndResources(DataCollectionSummaryBuffer buffer, CancellationToken cancellationToken)
    {
        var dataCollectionSummaryKey = await AddDataCollectionSummary(
            buffer.AccessType,
            buffer.AccessCredentials,
            buffer.AccountId,
            buffer.AccountAlias,
            buffer.Region,
            buffer.BackupProduct,
            buffer.CollectionType,
            buffer.CollectionStatus,
            buffer.FailureMessage);

        // Resources are grouped by type, status and failure message, with a null message counted
        // as an empty one, and the first of each group is kept. For example, ("S3", "Failed",
        // null) followed by ("S3", "Failed", "") gives one row that keeps the null message.
        var rawResources = buffer.GetResources();
        var uniqueResources = rawResources
            .GroupBy(r => (r.Item1, r.Item2, r.Item3 ?? ""))
            .Select(g => g.First())
            .ToList();

        for (int i = 0; i < uniqueResources.Count; i++)
        {
            var r = uniqueResources[i];
            // Every row is inserted with a count of 0 and uses the summary key created above. Rows
            // are inserted one at a time in group order.
            await AddResourcesCollected(
                dataCollectionSummaryKey,
                resourceType: r.Item1,
                resourcesCollected: 0,
                collectionStatus: r.Item2,
                failureMessage: r.Item3);
        }
    }
}
