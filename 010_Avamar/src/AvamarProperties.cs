using System;
using System.Security;
using Selrifen.Capture;
using Selrifen.ManagedAPI;

namespace Avamar
{
    /// <summary>
    /// Avamar server database connection information
    /// </summary>
    public class AvamarProperties
    {
        #region Avamar Specific Properties 

        /// <summary>
        /// Server Name
        /// </summary>
        public String Server { get; set; }

        /// <summary>
        /// Database port
        /// </summary>
        public String Port { get; set; }
        /// <summary>
        /// Avamar sql db name 
        /// </summary>
        public String Database { get; set; }

        /// <summary>
        /// User name
        /// </summary>
        public String UserName { get; set; }

        /// <summary>
        /// Password
        /// </summary>
        public String Password { get; set; }

        /// <summary>
        /// Connection Timeout
        /// </summary>
        public ConnectionTimeouts ConnectionTimeout { get; set; }

        /// <summary>
        /// When true use the display client name
        /// </summary>
        public bool UseDisplayClientName { get; set; }


        /// <summary>
        /// Take Default Avamar replication client name as is(with Grid*/Domain/Client) or truncate(Client)
        /// </summary>
        public bool TruncateReplicationClientNames { get; set; }
        #endregion

        /// <summary>
        /// how much information should be imported
        /// </summary>
        public ArchiveSelection ArchiveSelection { get; set; }

        /// <summary>
        /// Archive path
        /// </summary>
        public string ArchivePath { get; set; }

        #region Communication Management

        /// <summary>
        /// File or Network Capture
        /// </summary>
        public Capture Capture { get; set; }
        #endregion

        public AvamarProperties()
        {
            // The enum default member must carry a DefaultValue attribute, because the connection
            // string falls back to it when the chosen timeout has none.
            ConnectionTimeout = default(ConnectionTimeouts);
            UseDisplayClientName = false;
            // New settings import all archives unless told otherwise.
            ArchiveSelection = ArchiveSelection.DefaultOff;
        }
    }
}
