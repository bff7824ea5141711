using Selrifen.DataCollection.Connectors.Abstractions.SshClients;
using Selrifen.DataCollection.Connectors.Dtos;
using Selrifen.DataCollection.Connectors.Helpers;
using Selrifen.DataCollection.TempContainer2.Domain.Commands;
using Microsoft.Extensions.Logging;
using static PowerScaleOneFS.Common.Constants;
using LogKeyConstants = PowerScaleOneFS.Common.Constants.EnvConstants;
using Renci.SshNet;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;

namespace Selrifen.DataCollection.Connectors.SshClients
{
    [ExcludeFromCodeCoverage]
    public class SshNetClientWithCapture : ISshNetClient
    {
        /// <summary>
        /// logging support
        /// </summary>
        private readonly ILogger<SshNetClientWithCapture> _logger;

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
        public SshNetClientWithCapture(ILogger<SshNetClientWithCapture> logger, MediatR.IMediator mediator)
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
            _logger.LogTrace(EnvConstants.LogMappings[LogKeyConstants.SSH_Opening], request.host);
            // A live connection is made here, so the replies can be recorded.
            _session = new SshSession(request);
            _request = request;
        }

        /// <summary>
        /// Executes a shell command asynchronously and returns the result.
        /// </summary>
        /// <param name="command">The shell command to execute.</param>
        /// <param name="cancellationToken">Allows the task to be cancelled mid-execution.</param>
        /// <returns>The SshNetResponse</returns>
        public async Task<SshNetResponse> ExecuteCommandAsync(string command, CancellationToken cancellationToken)
        {
            if (_session == null)
            {
                throw new InvalidOperationException(EnvConstants.LogMappings[LogKeyConstants.SSH_NotInitialized]);
            }

            var keyValuePairs = new Dictionary<string, string>();
            var requestUrl = command;
            // The key comes from the attempt and the command text with no extra pairs. It must
            // match the key the playback client builds, or the replayed lookups miss.
            var key = HashedKeyBuilder.BuildKey(_request.attempt, requestUrl, keyValuePairs);
            _logger.LogTrace(EnvConstants.LogMappings[LogKeyConstants.SSH_Cache], key);

            SshCommand? cmd = null;
            // Cancellation is checked only once, before the command runs.
            var result = await Task.Run(() =>
            {
                cancellationToken.ThrowIfCancellationRequested();

                cmd = _session.RunCommand(command, _request.CommandTimeoutSeconds);

                // The reply is stored as JSON so that SshNetClientWithPlayback can deserialize it
                // into the same DTO.
                var responseDto = SshCommandResponseDto.MapFromSshCommand(cmd);
                var jsonResult = JsonSerializer.Serialize(responseDto);

                var commandRequest = new AddCacheCommand
                {
                    Key = key,
                    Value = jsonResult
                };

                // The returned task is not awaited, so a failed cache write is not seen here and
                // may finish after this method returns.
                _mediator.Send(commandRequest, cancellationToken);

                _logger.LogTrace(EnvConstants.LogMappings[LogKeyConstants.SSH_Result], command, cmd);
                return cmd;
            }, cancellationToken);

            // Takes the value returned by the task rather than relying on the captured variable.
            cmd = result;

            return new SshNetResponse
            {
                Result = cmd?.Result,
                Error = cmd?.Error
            }; ;
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            _session?.Dispose();
        }
    }
}
