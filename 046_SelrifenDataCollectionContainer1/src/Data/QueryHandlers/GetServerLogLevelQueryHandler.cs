/*
 * Reads a single integer setting for a server and connector and maps it onto a logging level.
 */
using Selrifen.DataCollection.Container1.Domain;
using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Container1.Domain.Queries;
using Selrifen.DataCollection.Core.Infra.Data;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Container1.Infra.Data.QueryHandlers;

/// <summary>
/// Handles the <see cref="GetServerLogLevelQuery"/> request and returns the server log level.
/// </summary>
public class GetServerLogLevelQueryHandler(IContainer1DatabaseContext context) : IQueryHandler<GetServerLogLevelQuery, ServerLogLevel?>
{
    /// <inheritdoc/>
    public async Task<ServerLogLevel?> Handle(GetServerLogLevelQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var queryName = request.GetType().Name;
        using var connection = context.CreateConnection();
        // When no row comes back, the result is 0, the default for int, which ends up as
        // LogLevel.None.
        var result = await connection.QueryFirstOrDefaultAsync<int>(queryName, new
        {
            request.ServerName,
            request.Connector
        });

        // None is the starting value, so every path returns a non-null result.
        var serverLogLevel = new ServerLogLevel { LogLevel = LogLevel.None };
        // 127 or more gives Trace, 1 to 126 gives Information, and 0 or negative stays None. For
        // example, 5 gives Information and 200 gives Trace.
        if (result >= 127)
        {
            serverLogLevel.LogLevel = LogLevel.Trace;
        }
        else if (result > 0)
        {
            serverLogLevel.LogLevel = LogLevel.Information;
        }
        return serverLogLevel;
    }
}
