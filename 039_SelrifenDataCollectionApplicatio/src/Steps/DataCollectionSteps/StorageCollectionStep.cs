/*
 * Runs the live storage collection for the configured connector and prepares the file paths it
 * uses. Run checks that the connector supports storage collection and makes sure SnapshotFilePath
 * is set. It then looks up the server row by name and builds a collection request from the server
 * properties. It records the request's capture and playback flags and a capture file path in
 * configuration, then sends the request through MediatR. Snapshot and capture files share one
 * directory per base path, connector, server and collection type, created on demand.
 */
using Selrifen.DataCollection.Application.Abstractions.Steps.DataCollectionSteps;
using Selrifen.DataCollection.Common.Enums;
using Selrifen.DataCollection.Connectors;
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.Container1.Domain.Queries;
using Selrifen.ManagedAPI;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Application.Steps.DataCollectionSteps;

public class StorageCollectionStep : IStorageCollectionStep
{
    private readonly ILogger<StorageCollectionStep> _logger;
    private readonly IConfiguration _configuration;
    private readonly IMediator _mediator;
    private readonly IClientFactory _clientFactory;
    private readonly IStorageCollectionRequestFactory _storageCollectionRequestFactory;

    public StorageCollectionStep(ILogger<StorageCollectionStep> logger, IConfiguration configuration, IMediator mediator, IClientFactory clientFactory, IStorageCollectionRequestFactory storageCollectionRequestFactory)
    {
        _logger = logger;
        _configuration = configuration;
        _mediator = mediator;
        _clientFactory = clientFactory;
        _storageCollectionRequestFactory = storageCollectionRequestFactory;
    }

    public async Task Run(IEnumerable<IServerModelProperty> serverProperties, CancellationToken cancellationToken)
    {
        _logger.LogDebug("Running step {step}", nameof(StorageCollectionStep));

        string connector = _configuration["Connector"];
        // A connector without storage support throws InvalidOperationException instead of skipping
        // the step.
        if (PluginWrapper.HasStorageCollection(connector))
        {
            // Create a snapshot database if we are doing a snapshot collection or a capture if we are doing a capture collection.
            if (string.IsNullOrEmpty(_configuration["SnapshotFilePath"]))
            {
                // A path is generated only when the key is empty, so a snapshot path already set
                // by StorageDataCollectionService is kept.
                _configuration["SnapshotFilePath"] = GetSnapshotFilePath();
            }

            // Get server from the database
            GetServerByNameQuery getServerByNameQuery = new()
            {
                Name = _configuration["ConnectorServerName"]
            };
            // The server must already exist under ConnectorServerName; a null result throws on the
            // next line.
            Container1.Domain.Entities.Server server = await _mediator.Send(getServerByNameQuery);

            IStorageCollectionRequest storageCollectionRequest = _storageCollectionRequestFactory.GetStorageCollectionRequest(connector, serverProperties);
            storageCollectionRequest.ServerId = server.Id;

            bool isCapture = storageCollectionRequest.IsCapture();
            bool isPlayback = storageCollectionRequest.IsPlayback();
            // The flags are stored as bool.ToString text, "True" or "False".
            _configuration["Capture"] = isCapture.ToString();
            _configuration["Playback"] = isPlayback.ToString();
            // The capture path depends on isPlayback, so it is computed after the flags are known.
            _configuration["CaptureFilePath"] = GetCaptureFilePath(isPlayback);

            await _mediator.Send(storageCollectionRequest, cancellationToken);
        }
        else
        {
            throw new InvalidOperationException($"Connector {connector} does not implement {nameof(IStorageCollector)}");
        }
    }

    private string GetSnapshotFilePath()
    {
        // Snapshot file
        DateTime toDate = DateTime.ParseExact(_configuration["ToDate"], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        string snapshotDir = GetSnapshotDirectoryPath();

        // hh is the 12-hour clock, so a ToDate time of 14:05:09 is written as 020509; the GUID
        // keeps each name unique.
        string dbFileName = $"beupdate-{toDate:yyyyMMdd-hhmmss}_{Guid.NewGuid()}.db";
        return Path.Combine(snapshotDir, dbFileName);
    }

    private string GetSnapshotDirectoryPath()
    {
        string connector = _configuration["Connector"];
        string serverName = _configuration["ConnectorServerName"];
        DataCollectionType dataCollectionType = Enum.Parse<DataCollectionType>(_configuration["DataCollectionType"]);

        string snapshotDir = Path.Combine("..", _configuration["SnapshotBasePath"], connector, serverName, dataCollectionType.ToString());

        if (!Directory.Exists(snapshotDir))
        {
            // CreateDirectory also creates any missing parent folders.
            Directory.CreateDirectory(snapshotDir);
        }

        return snapshotDir;
    }

    private string GetCaptureFilePath(bool playback)
    {
        // Snapshot file
        DateTime toDate = DateTime.ParseExact(_configuration["ToDate"], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        string snapshotDir = GetSnapshotDirectoryPath();

        string datePart = string.Empty;
        // Playback reads capture.db, or if there is none the newest capture file in the directory,
        // so a playback run finds the file a capture run left.
        // Capture runs get a dated, unique name in the same form as the snapshot file.
        if (!playback)
        {
            datePart = $"-{toDate:yyyyMMdd-hhmmss}_{Guid.NewGuid()}";
        }
        else if (!File.Exists(Path.Combine(snapshotDir, "capture.db")))
        {
            string latestCapture = GetLatestCaptureFilePath(snapshotDir);
            if (latestCapture != null)
            {
                return latestCapture;
            }
        }

        // Also reached on playback when no capture file exists at all, giving a capture.db path
        // that is absent.
        string dbFileName = $"capture{datePart}.db";
        return Path.Combine(snapshotDir, dbFileName);
    }

    private static string GetLatestCaptureFilePath(string snapshotDir)
    {
        // Returns null when the directory holds no matching file.
        string latest = null;
        DateTime latestTime = DateTime.MinValue;
        // The pattern needs a dash, so capture.db itself is never a candidate.
        foreach (string file in Directory.GetFiles(snapshotDir, "capture-*.db"))
        {
            DateTime writeTime = File.GetLastWriteTimeUtc(file);
            // The newest last-write time in UTC wins; on a tie, the file listed first stays.
            if (latest == null || writeTime > latestTime)
            {
                latest = file;
                latestTime = writeTime;
            }
        }

        return latest;
    }
}
