/*
 * Settable bag of connection settings for a SQL Server database, with credentials, an
 * authentication choice, a parallelism limit and a Capture object; it has no logic or validation.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;

namespace RenveVel.Common
{
    public class RepositoryOptions
    {
        public string SQLServerName { get; set; }
        public string SQLInstance { get; set; }
        public string DatabaseName { get; set; }
        public Authentication DatabaseAuthentication { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int MaxParallelism { get; set; }
        public Capture Capture { get; set; }
    }
}
