/*
 * Declares one generic async call taking a delegate that produces the operation's task, a resource
 * name, string parameters and an attempt number, with optional cancellation token and options.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.Abstractions.GenericClients
{
    public interface IGenericClient
    {
        Task<TResponse> ExecuteAsync<TResponse>(Func<Task<object>> operation, string resource, Dictionary<string, string> parameters, int attempt,
            CancellationToken ct = default, ClientExecuteOptions options = null);
    }
}
