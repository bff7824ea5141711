/*
 * Computes a container's usage by sending a blob-listing query through MediatR and summing what it
 * returns. Used is the total ContentLength in bytes and ObjectCount is the number of blobs. For
 * example, blobs of 100 and 250 bytes plus one with no Properties give Used 350 and ObjectCount 3.
 */
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.AzureREST.Entities;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.AzureREST.Infra.QueryHandlers.Storage;

public class GetStorageAccountBlobContainerMetricsQueryHandler : IRequestHandler<GetStorageAccountBlobContainerMetricsQuery, ContainerMetric>
{
    private readonly ILogger<GetStorageAccountBlobContainerMetricsQueryHandler> _logger;
    private readonly IMediator _mediator;

    public GetStorageAccountBlobContainerMetricsQueryHandler(
        ILogger<GetStorageAccountBlobContainerMetricsQueryHandler> logger,
        IMediator mediator)
    {
        _logger = logger;
        _mediator = mediator;
    }

    public async Task<ContainerMetric> Handle(GetStorageAccountBlobContainerMetricsQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        _logger.LogTrace("Getting metrics for container {ContainerName} for account {AccountName}", request.ContainerName, request.AccountName);

        // Only the token, account, container and blob URL are copied to the inner query. The
        // listing handler does all the paging, and any HttpRequestException it throws passes
        // straight up from here.
        var getStorageAccountBlobContainerBlobsQuery = new GetStorageAccountBlobContainerBlobsQuery
        {
            AccessToken = request.AccessToken,
            AccountName = request.AccountName,
            ContainerName = request.ContainerName,
            BlobUrl = request.BlobUrl
        };

        var blobs = await _mediator.Send(getStorageAccountBlobContainerBlobsQuery, cancellationToken);

        var metric = new ContainerMetric
        {
            Name = request.ContainerName,
            Used = blobs.Sum(b => b.Properties?.ContentLength ?? 0L),
            ObjectCount = blobs.Count()
        };

        return metric;
    }
}
