using Selrifen.DataCollection.Connectors.Abstractions.SshClients;
using Microsoft.Extensions.Logging;
using static PowerScaleOneFS.Common.Constants;
using LogKeyConstants = PowerScaleOneFS.Common.Constants.EnvConstants;
using Renci.SshNet;
using System.Diagnostics.CodeAnalysis;

namespace Selrifen.DataCollection.Connectors.SshClients
{
    [ExcludeFromCodeCoverage]
    public class SshNetClient : ISshNetClient
    {
        /// <summary>
        /// logging support
        /// </summary>
        private readonly ILogger<SshNetClient> _logger;

        /// <summary>
        /// SSH session.
        /// </summary>
        private SshSession _session;
        /// <summary>
        /// SSH client request.
        /// </summary>
        private SshNetClientRequest _request;

        /// <summary>
        /// Constructor of SSH client that takes dependencies
        /// </summary>
        /// <param name="logger"></param>
        public SshNetClient(ILogger<SshNetClient> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Connect to the remote host using the provided credentials.
        /// </summary>
        /// <param name="request">SSH client request parameters.</param>
        public void Connect(SshNetClientRequest request)
        {
            // Connect opens the SSH connection at once through SshSession unless request.playback
            // is set.
            _logger.LogTrace(EnvConstants.LogMappings[LogKeyConstants.SSH_Opening], request.host);
            // Any session already held is replaced without being disposed.
            _session = new SshSession(request);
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
            // Connect must run before this call, or the call fails here instead of with a null
            // reference.
            if (_session == null)
            {
                throw new InvalidOperationException(EnvConstants.LogMappings[LogKeyConstants.SSH_NotInitialized]);
            }

            _logger.LogTrace(EnvConstants.LogMappings[LogKeyConstants.SSH_Executing], _request.attempt, _request.host);

            // RunCommand blocks, so it runs on a pool thread. Cancellation is only checked before
            // the command starts, so a running command is not stopped.
            var result = await Task.Run(() =>
            {
                cancellationToken.ThrowIfCancellationRequested();

                SshCommand cmd = _session.RunCommand(command, _request.CommandTimeoutSeconds);
                _logger.LogTrace(EnvConstants.LogMappings[LogKeyConstants.SSH_Result], command, cmd);
                return cmd;
            }, cancellationToken);
            // A null command result leaves both Result and Error null.
            return new SshNetResponse
            {
                Result = result?.Result,
                Error = result?.Error
            }; ;
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            // Safe to call before Connect, because the session may still be null.
            _session?.Dispose();
        }
    }
}
