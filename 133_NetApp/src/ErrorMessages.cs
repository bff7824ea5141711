/*
 * User-facing texts for failures to log on to, or connect to, the NetApp server over HTTP or
 * HTTPS, its web service, log share, SPI or SSH. They are static readonly rather than const, so
 * callers read them at run time and pick up edits without being rebuilt.
 */
using Selrifen.ManagedAPI;
using Selrifen.Capture;

namespace NetApp
{
    class ErrorMessages
    {
        // Network connection error message
        public static readonly string ERRMSG_INVALID_LOGON_CREDENTIAL = @"NetApp: Invalid login or password. Could not initialize HTTP (HTTPS) connection to NetApp server.";
        public static readonly string ERRMSG_FAILED_CREATE_CONNECTION_TO_WEBSERVICE = @"NetApp: Could not initialize HTTP (HTTPS) connection to NetApp Web Service. Verify admin user name, password, server name and connection type.";
        public static readonly string ERRMSG_FAILED_CREATE_CONNECTION_TO_SHARE = @"NetApp: Could not initialize connection to NetApp log share. Verify admin user name, password, server name and connection type.";
        public static readonly string ERRMSG_FAILED_CREATE_CONNECTION_TO_SPI = @"NetApp: Could not initialize connection to NetApp SPI. Verify admin user name, password, server name and connection type.";
        public static readonly string ERRMSG_INVALID_SSH_LOGON_CREDENTIAL = @"NetApp: Invalid SSH Credentials for plink command. SSH login or password invalid. Could not initialize SSH connection to NetApp server.";
    }
}
