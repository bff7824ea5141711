/*
 * Runs one InfiniGuard or InfiniBox storage collection for a MediatR request: it sets up services
 * and a collection context, runs the API calls in parallel, turns the results into storage units
 * and attributes, and saves them. Handle must call InitializeAsync first, because the later steps
 * read the fields it sets through null-forgiving operators. The context, the two concurrent bags
 * and the semaphore are instance fields that the data access, metric collection and persistence
 * steps share. Any exception is logged and then rethrown.
 */
using Selrifen.DataCollection.Connectors.InfiniGuard.Infra;
using Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Collectors;
using Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Services;
using Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Services.Interfaces;

using MediatR;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

using System.Collections.Concurrent;

using Selrifen.DataCollection.TempContainer1.Domain.Entities;

using InfiniGuard;
using Selrifen.DataCollection.TempContainer1.Domain;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;


namespace Selrifen.DataCollection.Connectors.InfiniGuard;


public class InfiniGuardStorageCollectionRequestHandler : IRequestHandler<InfiniGuardStorageCollectionRequest>
{
    private readonly ILogger<InfiniGuardStorageCollectionRequestHandler> _logger;
    private readonly IMediator _mediator;
    private readonly IConfiguration _configuration;

    private IDataAccessService? _dataAccess;
    private ServerService? _serverService;
    private InfiniGuardPlugin? _connector;
    private CollectionContext? _context;
    private int _serverId;

    /// <summary>
    /// The metric collector fills these bags and PersistResultsAsync inserts their contents.
    /// </summary>
    private readonly ConcurrentBag<StorageUnit> _storageUnits = [];
    private readonly ConcurrentBag<StorageUnitAttribute> _attributes = [];
    /// <summary>
    /// Created in InitializeAsync and passed to the data access service for its parallel API calls.
    /// </summary>
    private SemaphoreSlim? _sharedSemaphore;



    public InfiniGuardStorageCollectionRequestHandler(
        ILogger<InfiniGuardStorageCollectionRequestHandler> logger,
        IMediator mediator,
        IConfiguration configuration)
    {
        _logger = logger;
        _mediator = mediator;
        _configuration = configuration;
    }



    public async Task Handle(
        InfiniGuardStorageCollectionRequest request,
        CancellationToken ct)
    {
        try
        {
            _logger.LogInformation("Starting InfiniGuard/InfiniBox storage collection");

            /* --------------------------------------------------
             * Initialization
             * -------------------------------------------------- */
            await InitializeAsync(request, ct);

            /* --------------------------------------------------
             * Data Access
             * -------------------------------------------------- */
            await _dataAccess!.ExecuteApiCallsInParallelAsync(_context!, _sharedSemaphore!, ct);

            /* --------------------------------------------------
             * Metrics Collection
             * -------------------------------------------------- */
            IMetricCollector metricCollector = _connector!.SystemType != SystemType.InfiniGuard
                ? new InfiniBoxMetricCollector(_logger)
                : new InfiniGuardMetricCollector(_logger);

            // Any system type other than InfiniGuard gets the InfiniBox collector. Collect is
            // synchronous and fills both bags from _context after the API step has run.
            metricCollector.Collect(_context!, _storageUnits, _attributes, ct);

            /* --------------------------------------------------
             * Persist Results
             * -------------------------------------------------- */
            await PersistResultsAsync(ct);

            _logger.LogInformation("Storage collection completed successfully");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Fatal error during InfiniGuard/InfiniBox collection");
            // A bare throw keeps the original stack trace for the caller.
            throw;
        }

    }

    private async Task InitializeAsync(InfiniGuardStorageCollectionRequest request, CancellationToken ct)
    {
        _serverId = request.ServerId;
        _connector = request.Connector;
        _serverService = new ServerService(_mediator, _logger);

        // The date returned here becomes the start date stored in the collection context.
        var startDate = await _serverService.SetLastSuccesfulStorageUpdateAsync(ct);

        _context = new CollectionContext(_serverId, startDate, _connector!);

        // The global:: prefix is needed because the enclosing namespace ends in InfiniGuard and
        // would otherwise shadow the top-level InfiniGuard namespace.
        var apiUrl = global::InfiniGuard.Common.Utils.NormalizeApiUrl(
           _connector!.ApiUrl,
           _connector.Server,
           _connector.ApiUrlPort,
           _logger
       );

        _dataAccess = new DataAccessService(_connector!, apiUrl, request, _mediator, _logger);

        // With ApiMaxParallelism 8 the semaphore starts with 8 slots, while 0 or a negative value
        // falls back to 4.
        _sharedSemaphore = new SemaphoreSlim(_connector?.ApiMaxParallelism > 0 ? _connector.ApiMaxParallelism : 4);
    }



    private async Task PersistResultsAsync(CancellationToken ct)
    {
        // The server version is written from SystemInfo before the units and attributes are
        // inserted.
        await _serverService!.SetServerVersion(_context?.SystemInfo!, ct);
        await _serverService.InsertStorageUnitsAndAttributesAsync(_storageUnits, _attributes, ct);
    }
}
