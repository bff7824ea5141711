/*
 * Wraps another IGenericClient so that every call, whether it succeeds or fails, is also saved
 * through MediatR as a JSON GenericResponseDto under a lookup key. The key is either a running
 * counter or a SHA-256 hash from HashedKeyBuilder built from attempt, resource and parameters.
 * GenericClientWithPlayback rebuilds the key the same way to read the entries back.
 */
using Selrifen.DataCollection.Connectors.Abstractions.GenericClients;
using Selrifen.DataCollection.Connectors.Dtos;
using Selrifen.DataCollection.Connectors.Helpers;
using Selrifen.DataCollection.TempContainer2.Domain.Commands;
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.GenericClients;

public class GenericClientWithCapture : IGenericClient
{
    private readonly IGenericClient _inner;
    private readonly IMediator _mediator;
    private readonly ILogger<GenericClientWithCapture> _logger;
    private readonly bool _useSequence;
    /// <summary>
    /// This field is static, so every instance of this class in the process shares one counter, and
    /// the first key it produces is "1".
    /// </summary>
    private static int _sequence = 0;

    public GenericClientWithCapture(IGenericClient inner, IMediator mediator, ILogger<GenericClientWithCapture> logger, bool useSequence = false)
    {
        _inner = inner;
        _mediator = mediator;
        _logger = logger;
        _useSequence = useSequence;
    }

    public async Task<TResponse> ExecuteAsync<TResponse>(Func<Task<object>> operation, string resource, Dictionary<string, string> parameters, int attempt, CancellationToken ct = default, ClientExecuteOptions? options = null)
    {
        // A counter key depends only on call order, so playback must make its calls in the same
        // order. A hashed key uses ResourceOverridenValue in place of resource whenever the option
        // supplies one.
        var key = _useSequence
            ? Interlocked.Increment(ref _sequence).ToString()
            : HashedKeyBuilder.BuildKey(attempt, options?.ResourceOverridenValue ?? resource, parameters);

        _logger.LogTrace("Capture key: {key}", key);

        var dto = new GenericResponseDto<TResponse>();

        try
        {
            var result = await _inner.ExecuteAsync<TResponse>(operation, resource, parameters, attempt, ct, options);
            dto = GenericResponseDto<TResponse>.FromResponse(result);
            return result;
        }
        catch (Exception ex)
        {
            // The exception is stored and then rethrown unchanged, so capturing does not alter
            // what callers see.
            dto = GenericResponseDto<TResponse>.FromException(ex);
            throw;
        }
        finally
        {
            // This block runs on both paths after the inner call has finished, so the entry is
            // saved before the result or exception reaches the caller.
            var json = JsonSerializer.Serialize(dto);
            await _mediator.Send(new AddCacheCommand { Key = key, Value = json }, ct);
        }
    }
}
