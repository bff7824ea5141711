namespace Selrifen.DataCollection.Connectors.Abstractions.SshClients
{
    /// <summary>
    /// What an SSH client connects with: the host and credentials, the attempt number (part of the capture key),
    /// whether the run records or replays, and the timeout of each command (zero keeps SSH.NET's default).
    /// </summary>
    public class SshNetClientRequest
    {
        public string host { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public string command { get; set; }
        public int attempt { get; set; }
        public bool playback { get; set; }
        public bool capture { get; set; }
        public int CommandTimeoutSeconds { get; set; }
    }
}
