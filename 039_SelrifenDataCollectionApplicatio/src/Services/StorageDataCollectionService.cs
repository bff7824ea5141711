/*
 * Runs a local storage data collection for one connector server, either live through the connector
 * or from an existing snapshot file named in configuration. RunUpdate starts the storage tier
 * setup in the background. On the snapshot path it only points SnapshotFilePath at the file; on
 * the live path it runs the collection step. Both paths then commit the storage data and the
 * collection summary, and finally await the server version step, the last-successful-update step
 * and the setup task together. Configuration doubles as shared state: StorageCollectionStep reads
 * the SnapshotFilePath written here and generates its own only when the key is empty.
 */
using Selrifen.DataCollection.Application.Abstractions.Services;
using Selrifen.DataCollection.Application.Abstractions.Steps.DataCollectionSteps;
using Selrifen.DataCollection.Common.Enums;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Application.Services;

public class StorageDataCollectionService : IStorageDataCollectionService
{
    private readonly ILogger<StorageDataCollectionService> _logger;
    private readonly IConfiguration _configuration;
    private readonly IGetServerPropertiesStep _getServerPropertiesStep;
    private readonly ISetServerVersionStep _setServerVersionStep;
    private readonly IStorageCollectionStep _storageCollectionStep;
    private readonly IStorageCollectionSetupStep _storageCollectionSetupStep;
    private readonly IStorageCollectionCommitStep _storageCollectionCommitStep;
    private readonly IDataCollectionSummaryCommitStep _dataCollectionSummaryCommitStep;
    private readonly IStorageCollectionSetLastSuccessfulStorageUpdateStep _storageCollectionSetLastSuccessfulStorageUpdateStep;

    public StorageDataCollectionService(
        ILogger<StorageDataCollectionService> logger,
        IConfiguration configuration,
        IGetServerPropertiesStep getServerPropertiesStep,
        ISetServerVersionStep setServerVersionStep,
        IStorageCollectionStep storageCollectionStep,
        IStorageCollectionSetupStep storageCollectionSetupStep,
        IStorageCollectionCommitStep storageCollectionCommitStep,
        IDataCollectionSummaryCommitStep dataCollectionSummaryCommitStep,
        IStorageCollectionSetLastSuccessfulStorageUpdateStep storageCollectionSetLastSuccessfulStorageUpdateStep)
    {
        _logger = logger;
        _configuration = configuration;
        _getServerPropertiesStep = getServerPropertiesStep;
        _setServerVersionStep = setServerVersionStep;
        _storageCollectionStep = storageCollectionStep;
        _storageCollectionSetupStep = storageCollectionSetupStep;
        _storageCollectionCommitStep = storageCollectionCommitStep;
        _dataCollectionSummaryCommitStep = dataCollectionSummaryCommitStep;
        _storageCollectionSetLastSuccessfulStorageUpdateStep = storageCollectionSetLastSuccessfulStorageUpdateStep;
    }

    public async Task RunUpdate(CancellationToken cancellationToken)
    {
        // The SKU is read from configuration, and this check runs before any step, so nothing is
        // written for that SKU.
        if (string.Equals(_configuration["LicenseSKU"], "CVPCXU"))
        {
            throw new Exception("Selrifen Basics does not support this update type.");
        }

        _logger.LogTrace("Storage collection (new) starting...");

        // Snapshot file
        string? snapshotFileName = _configuration["SnapshotFile"];
        // A whitespace-only name counts as absent and selects the live path.
        bool useSnapshotFile = !string.IsNullOrWhiteSpace(snapshotFileName);

        // Setup is started but not awaited here; it runs alongside collection and the commits, and
        // its failure only surfaces in the final Task.WhenAll.
        Task storageCollectionSetupStepTask = _storageCollectionSetupStep.Run(cancellationToken);

        string connector = _configuration["Connector"];
        string serverName = _configuration["ConnectorServerName"];

        if (useSnapshotFile)
        {
            // On the snapshot path no collection step runs; the commit step is told through
            // useSnapshotFile, and the path goes into configuration.
            _configuration["SnapshotFilePath"] = GetSnapshotFilePath(snapshotFileName);
        }
        else
        {
            // On the live path SnapshotFilePath is still empty, so the collection step generates
            // it.
            var serverProperties = await _getServerPropertiesStep.Run(connector, serverName, cancellationToken);
            await _storageCollectionStep.Run(serverProperties, cancellationToken);
        }

        await _storageCollectionCommitStep.Run(cancellationToken, useSnapshotFile);

        // GetValue<int> yields 0 when RequestId is missing and throws when the value is not a
        // number.
        int requestId = _configuration.GetValue<int>("RequestId");
        await _dataCollectionSummaryCommitStep.Run(requestId, serverName, cancellationToken);

        // These two steps start only after both commits; WhenAll waits for all three tasks and
        // rethrows if any of them failed.
        await Task.WhenAll(_setServerVersionStep.Run(cancellationToken),
                            _storageCollectionSetLastSuccessfulStorageUpdateStep.Run(cancellationToken),
                            storageCollectionSetupStepTask);
    }

    private string GetSnapshotFilePath(string snapshotFileName)
    {

        return Path.Combine(GetSnapshotDirectoryPath(), snapshotFileName);
    }

    private string GetSnapshotDirectoryPath()
    {
        string connector = _configuration["Connector"];
        string serverName = _configuration["ConnectorServerName"];
        // Enum.Parse throws when DataCollectionType is missing or not a member name.
        DataCollectionType dataCollectionType = Enum.Parse<DataCollectionType>(_configuration["DataCollectionType"]);

        // The path is relative to the parent of the working directory, e.g. base "snapshots",
        // connector "NetApp" and server "srv1" give ../snapshots/NetApp/srv1/<type>. Unlike the
        // copy in StorageCollectionStep, this one does not create the directory.
        return Path.Combine("..", _configuration["SnapshotBasePath"], connector, serverName, dataCollectionType.ToString());
    }
}
