/*
 * Describes one database together with the server that hosts it. The database record carries
 * version, home path, size, the rac, cdb and manual flags, authentication type, connection state
 * and backup set count. OracleServerDto adds platform, the list of versions installed on that
 * server, agent version, activation time and its own connection state.
 */
using System.Collections.Generic;
namespace PhoenixREST.Api.Dto
{
    public class OracleDatabaseDto
    {
        public string organizationName { get; set; }
        public string dbName { get; set; }
        public string version { get; set; }
        public string oracleHome { get; set; }
        public long size { get; set; }
        public bool rac { get; set; }
        public bool cdb { get; set; }
        public bool manual { get; set; }
        public string authType { get; set; }
        public bool connectionStatus { get; set; }
        public long backupsetCount { get; set; }
        public OracleServerDto server { get; set; }

    }

    public class OracleServerDto
    {
        public string serverName { get; set; }
        public string organizationName { get; set; }
        public string platform { get; set; }
        public List<string> oracleVersion { get; set; }
        public string agentVersion { get; set; }
        public string activationTime { get; set; }
        public bool serverConnectionStatus { get; set; }
    }
}
