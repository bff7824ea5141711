/*
 * Hands the collected SQLite snapshot file to the CDC for the configured request, connector,
 * server and collection type. All inputs come from configuration, and the transfer runs
 * synchronously through InteropUtils, so the returned task is already complete.
 */
using Selrifen.DataCollection.Application.Abstractions.Steps;
using Selrifen.RestSqlProvider;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Nancy.Extensions;


namespace Selrifen.DataCollection.Application.Steps;

public class UploadSnapshotToCdcStep : IUploadSnapshotToCdcStep
{
    private readonly ILogger<UploadSnapshotToCdcStep> _logger;
    private readonly IConfiguration _configuration;

    public UploadSnapshotToCdcStep(
        ILogger<UploadSnapshotToCdcStep> logger,
        IConfiguration configuration)
    {
        _logger = logger;
        _configuration = configuration;
    }

    public Task Run(CancellationToken cancellationToken)
    {
        _logger.LogDebug("Running step {step}", nameof(UploadSnapshotToCdcStep));
        // Cancellation is checked only here; once the send starts, the token cannot stop it.
        cancellationToken.ThrowIfCancellationRequested();

        var connector = _configuration["Connector"];
        var serverName = _configuration["ConnectorServerName"];
        var snapshotFile = _configuration["SnapshotFilePath"];
        // The configured collection type is passed in camel case rather than as written.
        var dataCollectionType = _configuration["DataCollectionType"].ToCamelCase();
        // A missing RequestId reads as 0.
        var requestId = _configuration.GetValue<int>("RequestId");

        _logger.LogTrace(
            "Sending repository file {snapshotFile} of request {requestId} to CDC {serverName}, {connector}, {dataCollectionType}.",
            snapshotFile, requestId, serverName, connector, dataCollectionType);

        InteropUtils.SendSqliteRepositoryFile(snapshotFile, serverName, connector, dataCollectionType, requestId);

        return Task.CompletedTask;
    }
}
