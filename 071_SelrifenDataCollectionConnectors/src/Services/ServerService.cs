/*
 * Writes collection results and server metadata through MediatR commands. Miscellaneous key/value
 * entries hold the last successful storage update date and the server version. PersistResultsAsync
 * sets the version first and then inserts storage units and their attributes, and those two
 * inserts run at the same time. Every write goes through the injected mediator, so where the data
 * ends up depends on the command handlers.
 */
using System.Collections.Concurrent;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Services;

using System.Threading;
using System.Threading.Tasks;
using Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Collectors;
using global::InfiniGuard.Dto;
using MediatR;
using Microsoft.Extensions.Logging;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.DataCollection.TempContainer1.Domain.Commands;
using Selrifen.ManagedAPI;
using System.Linq;

public class ServerService
{
    /// <summary>
    /// Set once in the constructor and used to send every insert command.
    /// </summary>
    private IMediator _mediator;
    private ILogger _logger;

    public ServerService(IMediator mediator, ILogger logger)
    {
        _logger = logger;
        _mediator = mediator;
    }

    /// <summary>
    /// Stores today's UTC date with the time at midnight, formatted by ToSelrifenDate, under the
    /// key lastsuccessfulstorageupdate. It returns that same date so the caller and the stored
    /// value agree.
    /// </summary>
    public async Task<DateTime> SetLastSuccesfulStorageUpdateAsync(CancellationToken ct = default)
    {
        var lastPulledDate = DateTime.UtcNow.Date;
        await _mediator.Send(new InsertMiscellaneousValueCommand() 
            { Key = "lastsuccessfulstorageupdate", Value=lastPulledDate.ToSelrifenDate().ToString() },ct);
        return lastPulledDate;
    }

    /// <summary>
    /// The version is written before the inserts start, and a missing version is skipped silently,
    /// so the inserts still run.
    /// </summary>
    public async Task PersistResultsAsync(CollectionContext context, 
        ConcurrentBag<StorageUnit> storageUnits, ConcurrentBag<StorageUnitAttribute> attributes, CancellationToken ct = default)
    {
        await SetServerVersionIfAvailableAsync(context, ct);
        await InsertStorageUnitsAndAttributesAsync(storageUnits, attributes, ct);
    }

    /// <summary>
    /// The version is taken from the GUI overview, then the config's general section, then the
    /// first DDE node, in that order. Because ?? only falls through on null, an empty string from
    /// an earlier source stops the fallback, and the whitespace check below then returns without
    /// writing.
    /// </summary>
    public async Task SetServerVersionIfAvailableAsync(CollectionContext context, CancellationToken ct = default)
    {
        string? version = context.GuiOverview?.Result?.System?.Version
                          ?? context.Config?.Result?.General?.SystemVersion
                          ?? context.DdeNodes?.Result?.FirstOrDefault()?.DdeInstanceVersion;

        // Null, empty or whitespace-only versions write nothing.
        if (string.IsNullOrWhiteSpace(version))
        {
            return;
        }

        _logger.LogInformation("Setting server version: {Version}", version);

        var cmd = new InsertMiscellaneousValueCommand()
        {
            Key = "serverversion",
            Value = version
        };

        await _mediator.Send(cmd, ct);
    }

    
    /// <summary>
    /// Takes the version only from the system info response. A null or empty version is skipped,
    /// but this check, unlike the one above, does not treat whitespace-only as missing.
    /// </summary>
    public async Task SetServerVersion(SystemInfoResponse systemInfo, CancellationToken cancellationToken)
    {
        var version = systemInfo?.Result?.Version;
        
        if (string.IsNullOrEmpty(version))
        {
            return;
        }
        _logger.LogInformation("Setting Server Version: {version}", version);

        var cmd = new InsertMiscellaneousValueCommand()
        {
            Key = "serverversion",
            Value = version
        };

        await _mediator.Send(cmd, cancellationToken);
    }

    /// <summary>
    /// Counts are logged before sending. Both commands are started before either is awaited, so the
    /// two inserts run concurrently with no ordering between them.
    /// </summary>
    public async Task InsertStorageUnitsAndAttributesAsync(ConcurrentBag<StorageUnit> storageUnits, ConcurrentBag<StorageUnitAttribute> attributes, CancellationToken ct = default)
    {
        _logger.LogInformation("Inserting Storage Units ({StorageUnitsCount}) and Attributes ({AttributesCount})", storageUnits.Count, attributes.Count);
        
        var insertStorageUnitsCommand = new InsertStorageUnitsCommand()
        {
            StorageUnits = storageUnits
        };

        var insertStorageUnitAttributesCommand = new InsertStorageUnitAttributesCommand()
        {
            StorageUnitAttributes = attributes
        };
        
        Task insertStorageTask = _mediator.Send(insertStorageUnitsCommand, ct);
        Task insertAttributesTask = _mediator.Send(insertStorageUnitAttributesCommand, ct);
        
        // WhenAll completes only after both sends finish, and it surfaces an exception if either
        // insert fails.
        await Task.WhenAll(insertStorageTask, insertAttributesTask);
    }
} 
