using System;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Cmdb.Helpers;
using Constants = Cmdb.Helpers.Constants;
using System.Globalization;


namespace Cmdb
{
    public class CmdbServerProperties
    {
        /// <summary>
        /// CMDB server product type.
        /// </summary>
        public CmdbProduct Product { get; set; }


        /// <summary>
        /// The instance to backup.
        /// </summary>
        public string CmdbInstance { get; set; }

        /// <summary>
        /// User name credentials for server access.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Password credentials for server access.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Custom ODBC connection string for server access.
        /// </summary>
        public string CustomOdbcConnectionString { get; set; }

        /// <summary>
        /// MsSql login method (SQL/Windows).
        /// </summary>
        public Authentication DatabaseAuthentication { get; set; }

        /// <summary>
        /// MsSql database.
        /// </summary>
        public string SQLDatabase { get; set; }

        /// <summary>
        /// Name of the sql instance to connect to for data. 
        /// </summary>
        public string SQLInstance { get; set; }

        /// <summary>
        /// Name of the sql server to connect to for data. 
        /// </summary>
        public string SQLServerName { get; set; }

        /// <summary>
        /// Name of the sql query. 
        /// </summary>
        public string SQLQueryString { get; set; }

        /// <summary>
        /// Sql query timeout (sec.). 
        /// </summary>
        public int SQLQueryTimeout { get; set; }

        private readonly String DefaultSQLQuery = "";
        public CmdbServerProperties()
        {
            this.SQLQueryString = DefaultSQLQuery;
        }

        public Capture captureMode { get; set; }
        public String ServiceNowClass { get; set; }
        public String ServiceNowFieldList { get; set; }
        public SecurityProtocolEnum SecurityProtocol { get; set; }
        public ServiceNowOAuth ServiceNowUseOAuth { get; set; }
        public String ServiceNowOAuthClientId { get; set; }
        public String ServiceNowOAuthClientSecret { get; set; }
        public ProxyServer ServiceNowUseProxyServer { get; set; }
        public String ServiceNowProxyServerHost { get; set; }
        public String ServiceNowProxyServerPort { get; set; }
        public String ServiceNowQueryParams { get; set; }

        public String FilePath { get; set; }
        public String FileURL { get; set; }
        public Constants.FieldSeparator Separator { get; set; }
        public Constants.CmdbDateFormat DateFormat { get; set; }


        public Constants.CmdbNumberFormat NumFormat { get; set; }
        public TimeZoneInfo TimeZone { get; set; }
        public CultureInfo CultureProvider { get; set; }
        
    }
}
