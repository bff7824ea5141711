/*
 * Wraps one SSH.NET client for a single host. It connects in the constructor unless the request is
 * in playback mode, then runs commands synchronously with an optional timeout.
 */
using Selrifen.DataCollection.Connectors.Abstractions.SshClients;
using static PowerScaleOneFS.Common.Constants;
using Renci.SshNet;
using System.Diagnostics.CodeAnalysis;

namespace Selrifen.DataCollection.Connectors.SshClients
{
    [ExcludeFromCodeCoverage]
    public class SshSession : IDisposable
    {
        private readonly SshClient _client;

        public SshSession(SshNetClientRequest request)
        {
            _client = new SshClient(request.host, request.username, request.password);

            // Playback sessions create the client but never open a network connection.
            if (!request.playback)
            {
                _client.Connect();
            }
        }

        public SshCommand RunCommand(string command, int commandTimeoutSeconds)
        {
            var sshCommand = _client.CreateCommand(command);
            // Zero or a negative value keeps SSH.NET's default timeout, while 30 gives a 30-second
            // limit.
            if (commandTimeoutSeconds > 0)
            {
                sshCommand.CommandTimeout = TimeSpan.FromSeconds(commandTimeoutSeconds);
            }

            sshCommand.Execute();
            return sshCommand;
        }

        public void Dispose()
        {
            // The connection check lets disposal work for playback sessions that never connected.
            if (_client.IsConnected)
            {
                _client.Disconnect();
            }

            _client.Dispose();
        }
    }
}
