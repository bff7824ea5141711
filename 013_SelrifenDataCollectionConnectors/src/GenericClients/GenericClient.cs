/*
 * Runs a caller-supplied asynchronous operation and returns its result as the requested type, with
 * trace logs before and after. It is the pass-through IGenericClient that the capture decorator
 * wraps.
 */
using Selrifen.DataCollection.Connectors.Abstractions.GenericClients;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.GenericClients;

public class GenericClient : IGenericClient
{
    private readonly ILogger<GenericClient> _logger;

    public GenericClient(ILogger<GenericClient> logger)
    {
        _logger = logger;
    }

    public async Task<TResponse> ExecuteAsync<TResponse>(Func<Task<object>> operation, string resource, Dictionary<string, string> parameters, int attempt, CancellationToken ct = default, ClientExecuteOptions? options = null)
    {
        _logger.LogTrace("Executing operation for resource {resource}, attempt {attempt}", resource, attempt);

        // The operation runs once and is not retried here. Of the other arguments, only resource
        // and attempt are used, and only in log messages. Any exception the operation throws goes
        // straight to the caller.
        var result = await operation();

        // A null result fails this type test, so it reaches the throw below with an empty type
        // name.
        if (result is TResponse typedResult)
        {
            _logger.LogTrace("Operation succeeded for {resource}", resource);
            return typedResult;
        }

        throw new InvalidOperationException("Operation returned unexpected type: " + result?.GetType().Name);
    }
}
