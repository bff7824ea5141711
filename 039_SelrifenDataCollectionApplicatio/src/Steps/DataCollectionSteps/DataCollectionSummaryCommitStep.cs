/*
 * Copies the collection summaries and their per-resource counts from the temporary store into one
 * insert command for the main store. Both lists are read through the mediator. Each summary gets a
 * fresh sequential key, and each resource row is relinked to its summary through that new key
 * before the command is sent. Nothing is sent when there are no summaries. Resources whose summary
 * key matches no summary are dropped and only counted in the log.
 */
using Selrifen.DataCollection.Application.Abstractions.Steps.DataCollectionSteps;
using Selrifen.DataCollection.Container1.Domain.Commands;
using Selrifen.DataCollection.TempContainer1.Domain.Queries;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Application.Steps.DataCollectionSteps;

public class DataCollectionSummaryCommitStep(
    ILogger<DataCollectionSummaryCommitStep> logger,
    IMediator mediator)
    : IDataCollectionSummaryCommitStep
{
    private readonly ILogger<DataCollectionSummaryCommitStep> _logger = logger;
    private readonly IMediator _mediator = mediator;

    /// <summary>
    /// Cancellation is checked once up front; after that the token is only passed on to the three
    /// mediator sends.
    /// </summary>
    public async Task Run(int requestId, string serverName, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        _logger.LogDebug("Running step {step}", nameof(DataCollectionSummaryCommitStep));

        var query = new GetDataCollectionSummariesQuery();
        var summaries = (await _mediator.Send(query, cancellationToken)).ToList();

        var resourcesQuery = new GetResourcesCollectedQuery();
        var resourcesCollected = (await _mediator.Send(resourcesQuery, cancellationToken)).ToList();

        if (summaries.Count == 0)
        {
            _logger.LogInformation(
                "No DataCollectionSummary rows found in TempContainer1. Skipping commit.");
            return;
        }

        var commitCommand = new InsertDataCollectionSummaryAndResourcesCollectedCommand
        {
            RequestId = requestId,
            ServerName = serverName
        };

        // One timestamp is taken before the loop, so every summary row of this commit carries the
        // same InsertionTime.
        var insertTime = DateTime.UtcNow;

        // Maps each temporary SummaryKey to its new integer key, ignoring case, so "ab" and "AB"
        // are one entry. Two summaries whose keys match this way both get rows, but the map keeps
        // the later key, so their resources attach to that row.
        var summaryKeyMap = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        var nextKey = 1;

        foreach (var summary in summaries)
        {
            // Keys run 1, 2, 3 in read order: with summaries "A" and "B" and a resource under "b",
            // the resource row gets SummaryKey 2.
            var key = nextKey++;
            summaryKeyMap[summary.SummaryKey] = key;

            var row = commitCommand.Summaries.NewRow();
            row["SummaryKey"] = key;
            row["RequestId"] = requestId;
            row["AccessType"] = (object?)summary.AccessType ?? DBNull.Value;
            row["AccessCredentials"] = (object?)summary.AccessCredentials ?? DBNull.Value;
            row["AccountId"] = (object?)summary.AccountId ?? DBNull.Value;
            row["AccountAlias"] = (object?)summary.AccountAlias ?? DBNull.Value;
            row["Region"] = (object?)summary.Region ?? DBNull.Value;
            row["BackupProduct"] = (object?)summary.BackupProduct ?? DBNull.Value;
            row["CollectionType"] = (object?)summary.CollectionType ?? DBNull.Value;
            row["InsertionTime"] = insertTime;
            row["CollectionStatus"] = (object?)summary.CollectionStatus ?? DBNull.Value;
            row["FailureMessage"] = (object?)summary.FailureMessage ?? DBNull.Value;
            commitCommand.Summaries.Rows.Add(row);
        }

        commitCommand.Summaries.AcceptChanges();

        var skippedResources = 0;
        foreach (var resource in resourcesCollected)
        {
            // A resource whose key is not in the map, such as "C" in that example, gets no row and
            // only raises the skipped count.
            if (!summaryKeyMap.TryGetValue(resource.SummaryKey, out var mappedKey))
            {
                skippedResources++;
                continue;
            }

            var row = commitCommand.ResourcesCollected.NewRow();
            row["SummaryKey"] = mappedKey;
            row["ResourceType"] = (object?)resource.ResourceType ?? DBNull.Value;
            // A missing count is stored as 0 rather than DBNull, unlike the other nullable
            // columns.
            row["ResourcesCollected"] = (object?)resource.ResourcesCollected ?? 0L;
            row["CollectionStatus"] = (object?)resource.CollectionStatus ?? DBNull.Value;
            row["FailureMessage"] = (object?)resource.FailureMessage ?? DBNull.Value;
            commitCommand.ResourcesCollected.Rows.Add(row);
        }

        commitCommand.ResourcesCollected.AcceptChanges();

        _logger.LogInformation(
            "Committing DataCollectionSummary ({SummariesCount}) and ResourcesCollected ({ResourcesCount}). Skipped resources without matching summary: {Skipped}. RequestId={RequestId}",
            commitCommand.Summaries.Rows.Count,
            commitCommand.ResourcesCollected.Rows.Count,
            skippedResources,
            requestId);

        await _mediator.Send(commitCommand, cancellationToken);
    }
}
