/*
 * Collects the last 24 hours of Azure Monitor metrics for one service of a storage account and
 * reduces each metric to one number. Handle builds the metrics URL from the management endpoint,
 * the account id and the resource. It adds api-version, aggregation, metric names and timespan
 * only to that first request, then follows nextLink URLs, which carry their own query strings.
 * Each page's "value" entries become a name plus a figure from ReadLatestMetricTotal. A failed
 * status is logged and thrown as HttpRequestException.
 */
using System.Net;
using System.Net.Http;
using System.Text.Json.Nodes;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.AzureREST.Domain;
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.AzureREST.Entities;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.AzureREST.Infra.QueryHandlers.Storage;

public class GetStorageAccountMetricsQueryHandler : IRequestHandler<GetStorageAccountMetricsQuery, IEnumerable<StorageAccountMetric>>
{
    private readonly ILogger<GetStorageAccountMetricsQueryHandler> _logger;
    private readonly IClientFactory _clientFactory;
    
    private const string UrlSuffix = "{0}/{1}/default/providers/microsoft.insights/metrics";
    /// <summary>
    /// The value is negative so that AddHours moves back from now, which starts the window one day
    /// before it ends.
    /// </summary>
    private const int MetricQueryTimespanStartHoursAgo = -24;
    private const long METRIC_DEFAULT_VALUE = 0L;
    
    public GetStorageAccountMetricsQueryHandler(ILogger<GetStorageAccountMetricsQueryHandler> logger, IClientFactory clientFactory)
    {
        _logger = logger;
        _clientFactory = clientFactory;
    }

    public async Task<IEnumerable<StorageAccountMetric>> Handle(GetStorageAccountMetricsQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        _logger.LogTrace($"Getting {request.Resource} metrics for account {request.StorageAccountId} / attempt {request.Attempt}");
        
        var client = _clientFactory.CreateRestSharpClient();
        List<StorageAccountMetric> result = new List<StorageAccountMetric>();
        var url = string.Format(request.AzureManagementUrl.TrimEnd('/') + UrlSuffix, request.StorageAccountId, request.Resource);
        while (string.IsNullOrEmpty(url) == false)
        {
            // The first URL has no query string, so a '?' marks a nextLink taken from a previous
            // reply.
            var isNextLink = url.Contains('?', StringComparison.Ordinal);
            var restRequest = new RestRequest(url, Method.Get);
            restRequest.AddOrUpdateHeader("Authorization", $"Bearer {request.AccessToken}");
            if (isNextLink == false) // In nextLink property all parameters come with the url.
            {
                restRequest.AddQueryParameter("api-version", "2019-07-01");
                restRequest.AddQueryParameter("aggregation", "total");
                // Encoding is turned off for the metric names and the timespan, so their commas,
                // colons and slash reach the service literally.
                restRequest.AddQueryParameter("metricnames", GetMetricNames(request.Resource), false);
                restRequest.AddQueryParameter("timespan",
                    $"{DateTime.UtcNow.AddHours(MetricQueryTimespanStartHoursAgo):o}/{DateTime.UtcNow:o}", false);
            }

            // The timespan is rebuilt from the clock on every first request. It is listed with the
            // bearer header among the ignored parameters passed to the executor.
            var response = await client.ExecuteAsync(request.Attempt, restRequest, cancellationToken,
                new RestSharpHttpClientExecuteOptions { IgnoredParameters = new[] { "Authorization", "timespan" } });

            if (response.IsSuccessStatusCode)
            {
                var jsonNode = JsonNode.Parse(response.Content);
                // Select is lazy, so the mapping, and any exception from a missing "name" or
                // "value", runs inside AddRange below.
                var metrics = jsonNode.AsObject()["value"].AsArray().Select(
                    v =>
                    {
                        var metricObject = v.AsObject();
                        return new StorageAccountMetric()
                        {
                            Name = metricObject["name"].AsObject()["value"].GetValue<string>(),
                            Total = ReadLatestMetricTotal(metricObject)
                        };
                    });
                result.AddRange(metrics);
                if (jsonNode.AsObject()["nextLink"] != null)
                {
                    url = jsonNode.AsObject()["nextLink"].GetValue<string>();    
                }
                else
                {
                    url = null;
                }
                
            }
            else
            {
                _logger.LogError("Error trying to get {Resource} metrics for account {StorageAccountId} / attempt {Attempt}",
                    request.Resource, request.StorageAccountId, request.Attempt);
                throw new HttpRequestException(response.ErrorMessage,  response.ErrorException, response.StatusCode);
            }

        }

        return result;
    }

    /// <summary>
    /// Uses only the first time series and scans all its points, keeping the last point with an
    /// integer total and, separately, the last point with a numeric average. A total wins;
    /// otherwise the average is rounded; otherwise the result is 0. For points {total:5},
    /// {total:7}, {} the result is 7. For a lone {average:2.5}, Math.Round's round-to-even rule
    /// gives 2, and {average:3.5} gives 4.
    /// </summary>
    private static long ReadLatestMetricTotal(JsonObject metricObject)
    {
        var timeseries = metricObject["timeseries"]?.AsArray();
        if (timeseries is null || timeseries.Count == 0)
        {
            return 0;
        }

        var data = timeseries[0]["data"]?.AsArray();
        if (data is null || data.Count == 0)
        {
            return 0;
        }

        long? totalValue = null;
        double? averageValue = null;

        for (int i = 0; i < data.Count; i++)
        {
            var dataPoint = data[i]?.AsObject();
            if (dataPoint is null)
            {
                continue;
            }

            // A total that is not an integer, such as 12.5, fails TryGetValue<long> and leaves any
            // earlier total in place.
            if (dataPoint.TryGetPropertyValue("total", out var totalNode) &&
                totalNode is JsonValue jsonValueTotal &&
                jsonValueTotal.TryGetValue<long>(out var parsedTotal))
            {
                totalValue = parsedTotal;
            }

            if (dataPoint.TryGetPropertyValue("average", out var averageNode) &&
                averageNode is JsonValue jsonValueAverage &&
                jsonValueAverage.TryGetValue<double>(out var parsedAverage))
            {
                averageValue = parsedAverage;
            }
        }

        if (totalValue.HasValue)
        {
            return totalValue.Value;
        }

        if (averageValue.HasValue)
        {
            return (long)Math.Round(averageValue.Value);
        }

        return 0;
    }

    /// <summary>
    /// Each service maps to three comma-joined metric names. Any other enum value throws
    /// NotImplementedException before the first request is sent.
    /// </summary>
    private static string GetMetricNames(
        StorageAccountMetricResource resource)
    {
        return resource switch
        {
            StorageAccountMetricResource.Blob => "ContainerCount,BlobCount,BlobCapacity",
            StorageAccountMetricResource.File => "FileShareCount,FileCount,FileCapacity",
            StorageAccountMetricResource.Queue => "QueueCount,QueueMessageCount,QueueCapacity",
            StorageAccountMetricResource.Table => "TableCount,TableEntityCount,TableCapacity",
            _ => throw new NotImplementedException()
        };
    }
}
