/*
 * Reads the server version and platform that the collection left in the temporary store's
 * miscellaneous values, then records them for the configured connector and server with one
 * command. Each value is fetched in turn under its own key. A missing or empty value becomes the
 * text "Unknown", so the command always carries a non-empty version and platform.
 */
using Selrifen.DataCollection.Application.Abstractions.Steps.DataCollectionSteps;
using Selrifen.DataCollection.Container1.Domain.Commands;
using Selrifen.DataCollection.TempContainer1.Domain.Queries;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Application.Steps.DataCollectionSteps;

public class SetServerVersionStep(
    ILogger<SetServerVersionStep> logger,
    IConfiguration configuration,
    IMediator mediator)
    : ISetServerVersionStep
{
    private readonly ILogger<SetServerVersionStep> _logger = logger;
    private readonly IConfiguration _configuration = configuration;
    private readonly IMediator _mediator = mediator;

    public async Task Run(CancellationToken cancellationToken)
    {
        _logger.LogDebug("Running step {step}", nameof(SetServerVersionStep));

        var serverVersion = await GetServerVersion(cancellationToken);
        var serverPlatform = await GetServerPlatform(cancellationToken);

        // Connector and ConnectorServerName come straight from configuration; when a key is absent
        // the command gets null for it.
        var command = new SetServerVersionAndPlatformCommand()
        {
            Connector = _configuration["Connector"],
            ServerName = _configuration["ConnectorServerName"],
            ServerVersion = serverVersion,
            ServerPlatform = serverPlatform
        };

        await _mediator.Send(command, cancellationToken);
    }

    /// <summary>
    /// Returns the value stored under "serverversion", or "Unknown" after an information log when
    /// the query yields null or an empty string.
    /// </summary>
    private async Task<string> GetServerVersion(CancellationToken cancellationToken)
    {
        var query = new GetMiscellaneousValueQuery()
        {
            Key = "serverversion"
        };

        var serverVersion = await _mediator.Send(query, cancellationToken);

        if (string.IsNullOrEmpty(serverVersion))
        {
            _logger.LogInformation("Server version was not found.");

            serverVersion = "Unknown";
        }

        return serverVersion;
    }

    /// <summary>
    /// Same pattern as GetServerVersion, for the "serverplatform" key.
    /// </summary>
    private async Task<string> GetServerPlatform(CancellationToken cancellationToken)
    {
        var query = new GetMiscellaneousValueQuery()
        {
            Key = "serverplatform"
        };

        var serverPlatform = await _mediator.Send(query, cancellationToken);

        if (string.IsNullOrEmpty(serverPlatform))
        {
            _logger.LogInformation("Server platform was not found.");

            serverPlatform = "Unknown";
        }

        return serverPlatform;
    }
}
