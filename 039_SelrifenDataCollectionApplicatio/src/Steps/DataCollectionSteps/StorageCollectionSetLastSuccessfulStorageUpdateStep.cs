/*
 * Records when storage was last updated successfully for the configured connector and server. The
 * time comes from the "lastsuccessfulstorageupdate" miscellaneous value in the temporary store,
 * read as a number and converted with SelrifenUtils.FromSelrifenDate. When that value is missing
 * or cannot be parsed, the current UTC time is used instead.
 */
using Selrifen.DataCollection.Application.Abstractions.Steps.DataCollectionSteps;
using Selrifen.DataCollection.Container1.Domain.Commands;
using Selrifen.DataCollection.TempContainer1.Domain.Queries;
using Selrifen.ManagedAPI;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Application.Steps.DataCollectionSteps;

public class StorageCollectionSetLastSuccessfulStorageUpdateStep(
    ILogger<StorageCollectionSetLastSuccessfulStorageUpdateStep> logger,
    IConfiguration configuration,
    IMediator mediator)
    : IStorageCollectionSetLastSuccessfulStorageUpdateStep
{
    private readonly ILogger<StorageCollectionSetLastSuccessfulStorageUpdateStep> _logger = logger;
    private readonly IConfiguration _configuration = configuration;
    private readonly IMediator _mediator = mediator;

    public async Task Run(CancellationToken cancellationToken)
    {
        _logger.LogDebug("Running step {step}", nameof(StorageCollectionSetLastSuccessfulStorageUpdateStep));

        var lastSuccessfulStorageUpdate = await GetLastSuccessfulStorageUpdate(cancellationToken);

        // Connector and ConnectorServerName are read from configuration and go into the command
        // unchanged, null when absent.
        var command = new SetLastSuccessfulStorageUpdateCommand()
        {
            Connector = _configuration["Connector"],
            ServerName = _configuration["ConnectorServerName"],
            LastSuccessfulStorageUpdate = lastSuccessfulStorageUpdate
        };

        await _mediator.Send(command, cancellationToken);
    }

    private async Task<DateTime> GetLastSuccessfulStorageUpdate(CancellationToken cancellationToken)
    {
        // The fallback is captured before the query, so a missing or unparsable value yields the
        // time this method started.
        var date = DateTime.UtcNow;

        var query = new GetMiscellaneousValueQuery()
        {
            Key = "lastsuccessfulstorageupdate"
        };

        var tempValue = await _mediator.Send(query, cancellationToken);

        // Null and empty are treated alike and are logged at information level before the fallback
        // is returned.
        if (string.IsNullOrEmpty(tempValue))
        {
            _logger.LogInformation("Last successful storage update date was not found.");

            return date;
        }

        // A non-numeric value is not logged and silently falls back to now; a number is read as a
        // Selrifen date.
        if (long.TryParse(tempValue, out var lastSuccessfulStorageUpdateTemp))
        {
            date = SelrifenUtils.FromSelrifenDate(lastSuccessfulStorageUpdateTemp);
        }

        return date;
    }
}
