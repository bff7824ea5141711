/*
 * Runs a remote storage collection: it reads server properties from the configured connector, runs
 * the storage collection step, and then runs the step that uploads the snapshot to CDC. No setup,
 * commit, summary or snapshot-file step runs here, so the only work after collection is the
 * upload. Each step is awaited in turn, so a failure stops the steps after it.
 */
using Selrifen.DataCollection.Application.Abstractions.Services;
using Selrifen.DataCollection.Application.Abstractions.Steps;
using Selrifen.DataCollection.Application.Abstractions.Steps.DataCollectionSteps;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Application.Services;

public class StorageRemoteDataCollectionService : IStorageRemoteDataCollectionService
{
    private readonly ILogger<StorageDataCollectionService> _logger;
    private readonly IConfiguration _configuration;
    private readonly IGetServerPropertiesStep _getServerPropertiesStep;
    private readonly IStorageCollectionStep _storageCollectionStep;
    private IUploadSnapshotToCdcStep _uploadSnapshotToCdcStep;

    public StorageRemoteDataCollectionService(
        ILogger<StorageDataCollectionService> logger,
        IConfiguration configuration,
        IGetServerPropertiesStep getServerPropertiesStep,
        IStorageCollectionStep storageCollectionStep,
        IUploadSnapshotToCdcStep uploadSnapshotToCdcStep)
    {
        _logger = logger;
        _configuration = configuration;
        _getServerPropertiesStep = getServerPropertiesStep;
        _storageCollectionStep = storageCollectionStep;
        _uploadSnapshotToCdcStep = uploadSnapshotToCdcStep;
    }

    public async Task RunUpdate(CancellationToken cancellationToken)
    {
        _logger.LogTrace("Storage remote collection (new) starting...");

        string connector = _configuration["Connector"];
        string serverName = _configuration["ConnectorServerName"];
        // With no snapshot-file branch, the collection step always runs here, and it generates
        // SnapshotFilePath unless configuration already holds one.
        var serverProperties = await _getServerPropertiesStep.Run(connector, serverName, cancellationToken);
        await _storageCollectionStep.Run(serverProperties, cancellationToken);

        // The upload starts only after collection has finished.
        await _uploadSnapshotToCdcStep.Run(cancellationToken);
    }
}
