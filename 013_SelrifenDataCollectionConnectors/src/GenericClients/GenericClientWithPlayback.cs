/*
 * Answers IGenericClient calls from stored entries and never invokes the supplied operation. It
 * rebuilds the key that GenericClientWithCapture used and fetches the JSON through a MediatR
 * query. It then returns the stored response or throws the stored error.
 */
using Selrifen.DataCollection.Connectors.Abstractions.GenericClients;
using Selrifen.DataCollection.Connectors.Dtos;
using Selrifen.DataCollection.Connectors.Helpers;
using Selrifen.DataCollection.TempContainer2.Domain.Queries;
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.GenericClients;

public class GenericClientWithPlayback : IGenericClient
{
    private readonly IMediator _mediator;
    private readonly ILogger<GenericClientWithPlayback> _logger;
    private static bool _useSequence;
    /// <summary>
    /// This counter is separate from the capture client's counter. It starts at 0, so the first key
    /// is "1", which matches the first captured call when both runs make their calls in the same
    /// order.
    /// </summary>
    private static int _sequence = 0;

    public GenericClientWithPlayback(IMediator mediator, ILogger<GenericClientWithPlayback> logger, bool useSequence = false)
    {
        _mediator = mediator;
        _logger = logger;
        _useSequence = useSequence;
    }

    public async Task<TResponse> ExecuteAsync<TResponse>(Func<Task<object>> operation, string resource, Dictionary<string, string> parameters, int attempt, CancellationToken ct = default, ClientExecuteOptions? options = null)
    {
        var key = _useSequence
            ? Interlocked.Increment(ref _sequence).ToString()
            : HashedKeyBuilder.BuildKey(attempt, options?.ResourceOverridenValue ?? resource, parameters);

        _logger.LogTrace("Playback key: {key}", key);

        var query = new TryGetCachedValueQuery { Key = key };
        var cached = await _mediator.Send(query, ct);

        // A missing entry throws KeyNotFoundException carrying the key, which can be matched
        // against the capture client's trace log.
        if (cached == null)
        {
            _logger.LogWarning("Cache miss for key: {key}", key);
            throw new KeyNotFoundException(key);
        }

        var dto = JsonSerializer.Deserialize<GenericResponseDto<TResponse>>(cached);

        // A non-null Response means the captured call succeeded. Otherwise the stored exception is
        // rebuilt through ToException, or a plain Exception is thrown with the stored message or
        // "Unknown error".
        if (dto.Response != null)
        {
            _logger.LogTrace("Found cached response for {resource}", resource);
            return dto.Response;
        }

        throw dto.ErrorException?.ToException() ?? new Exception(dto.ErrorMessage ?? "Unknown error");
    }
}
