namespace Veeam.VeeamFetch
{
    /// <summary>
    /// The client a job that backs up a host is reported under: the host's name, and whether that host is
    /// the backup server itself.
    /// </summary>
    internal class HostNameAsClient
    {
        public string Client { get; set; }
        public bool IsThisServer { get; set; }
    }
}
