using Selrifen.DataCollection.Connectors.Abstractions.SshClients;
using Selrifen.DataCollection.Connectors.Dtos;
using Selrifen.DataCollection.Connectors.Helpers;
using Selrifen.DataCollection.TempContainer2.Domain.Queries;
using Microsoft.Extensions.Logging;
using static PowerScaleOneFS.Common.Constants;
using LogKeyConstants = PowerScaleOneFS.Common.Constants.EnvConstants;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;

namespace Selrifen.DataCollection.Connectors.SshClients
{
    [ExcludeFromCodeCoverage]
    public class SshNetClientWithPlayback : ISshNetClient
    {
        /// <summary>
        /// logging support
        /// </summary>
        private readonly ILogger<SshNetClientWithPlayback> _logger;

        /// <summary>
        /// SSH session.
        /// </summary>
        private SshSession _session;

        /// <summary>
        /// MediatR provider.
        /// </summary>
        private readonly MediatR.IMediator _mediator;

        /// <summary>
        /// SSH client request.
        /// </summary>
        private SshNetClientRequest _request;

        /// <summary>
        /// Constructor of SSH client that takes dependencies
        /// </summary>
        /// <param name="logger"></param>
        public SshNetClientWithPlayback(ILogger<SshNetClientWithPlayback> logger, MediatR.IMediator mediator)
        {
            _logger = logger;
            _mediator = mediator;
        }

        /// <summary>
        /// Connect to the remote host using the provided credentials.
        /// </summary>
        /// <param name="request">SSH client request parameters.</param>
        public void Connect(SshNetClientRequest request)
        {
            // No session is created, so nothing connects and every reply comes from the cache.
            _logger.LogTrace(EnvConstants.LogMappings[LogKeyConstants.SSH_Opening], request.host);
            _request = request;
        }

        /// <summary>
        /// Executes a shell command asynchronously and returns the result.
        /// </summary>
        /// <param name="command">The shell command to execute.</param>
        /// <param name="cancellationToken">Allows the task to be cancelled mid-execution.</param>
        /// <returns>The SshNetResponse.</returns>
        public async Task<SshNetResponse> ExecuteCommandAsync(string command, CancellationToken cancellationToken)
        {
            // Connect must have run first, because _request is dereferenced here without a check.
            _logger.LogTrace(EnvConstants.LogMappings[LogKeyConstants.SSH_Executing], _request.attempt, _request.host);

            var keyValuePairs = new Dictionary<string, string>();
            var requestUrl = command;
            // Built the same way as in SshNetClientWithCapture, so the same attempt and command
            // find the recorded reply.
            var key = HashedKeyBuilder.BuildKey(_request.attempt, requestUrl, keyValuePairs);
            _logger.LogTrace(EnvConstants.LogMappings[LogKeyConstants.SSH_Cache], key);

            var queryRequest = new TryGetCachedValueQuery
            {
                Key = key
            };

            var cachedResponse = await _mediator.Send(queryRequest, cancellationToken);
            // A command that was never recorded throws instead of running live.
            if (cachedResponse == null)
            {
                _logger.LogWarning(EnvConstants.LogMappings[LogKeyConstants.SSH_CacheNotFind], key);
                throw new KeyNotFoundException(key);
            }
            // A cached value of the JSON null yields null, which leaves both Result and Error
            // null.
            var deserializedResponses = JsonSerializer.Deserialize<SshCommandResponseDto>(cachedResponse);

            return new SshNetResponse
            {
                Result = deserializedResponses?.Result,
                Error = deserializedResponses?.Error
            }; ;
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            // _session is never assigned in this class, so this is a no-op.
            _session?.Dispose();
        }
    }
}
