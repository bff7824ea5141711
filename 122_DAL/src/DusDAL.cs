/*
 * Manages host installation rows in zinstallations, which the code handles as DUS objects. RDC
 * hosts are added, updated, toggled and registered through stored procedures, while reads use
 * inline SQL. Add, update and toggle share one pattern: @errorcode is added as the last parameter
 * and cast to EDBResult after the call. Add also reads the new id back from the first parameter,
 * but only on success. Every read selects the same core column set, derives a master bit from
 * dusstatus being 'master', and reads WITH(NOLOCK). GetMasterHostNodeId builds on GetDUSList, so
 * it inherits that query's filter.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Common;
using Common.Enums;
using Entities;

namespace DAL
{
    public class DusDAL : ItemDAO<DUS, DusMaterializator>
    {
        protected DusDAL()
        {
        }

        public static DusDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DusDAL();
                }

                return (DusDAL) _instance;
            }
        }

        public EDBResult AddDUSRDC(DUS dusRDC)
        {

            var parameters = new List<SqlParameter>();

            // Output only. It is copied to dusRDC.Id only when the result is SUCCESS, so after a
            // failure the entity keeps its old Id.
            parameters.AddOutputParameter("@hostnode_id", SqlDbType.Int, 0);
            parameters.AddInputParameter("@hostName", SqlDbType.VarChar, dusRDC.DUSName);
            parameters.AddInputParameter("@name", SqlDbType.VarChar, dusRDC.Name);
            parameters.AddInputParameter("@installation_guid", SqlDbType.VarChar, dusRDC.InstallationId);
            parameters.AddInputParameter("@dusStatus", SqlDbType.VarChar, dusRDC.DusStatus);
            parameters.AddInputParameter("@isrdc_hostnode", SqlDbType.Bit, dusRDC.IsRdcHostnode);
            parameters.AddInputParameter("@rdc_secret", SqlDbType.VarChar, dusRDC.RdcSecret);
            // Must remain the last parameter added, because the result is read from
            // parameters[Count - 1].
            parameters.AddOutputParameter("@errorcode", SqlDbType.Int, 0);

            Execute_StoredProcedure("UmpAddRDC", parameters);

            // Unboxing straight to EDBResult requires the procedure to set @errorcode; a DBNull
            // value would throw InvalidCastException.
            var result = (EDBResult)parameters[parameters.Count - 1].Value;
            if (result == EDBResult.SUCCESS)
            {
                dusRDC.Id = (int)parameters[0].Value;
            }

            return result;
        }

        public EDBResult UpdateDUSRDC(DUS dusRDC)
        {
            var parameters = new List<SqlParameter>();

            // The existing id is sent as input only. Update writes nothing back to dusRDC and
            // returns just the result code.
            parameters.AddInputParameter("@hostnode_id", SqlDbType.Int, dusRDC.Id);
            parameters.AddInputParameter("@hostName", SqlDbType.VarChar, dusRDC.DUSName);
            parameters.AddInputParameter("@name", SqlDbType.VarChar, dusRDC.Name);
            parameters.AddInputParameter("@rdc_secret", SqlDbType.VarChar, dusRDC.RdcSecret);
            parameters.AddInputParameter("@isrdc_hostnode", SqlDbType.Bit, dusRDC.IsRdcHostnode);
            parameters.AddOutputParameter("@errorcode", SqlDbType.Int, 0);

            Execute_StoredProcedure("UmpUpdateRDC", parameters);

            var result = (EDBResult)parameters[parameters.Count - 1].Value;

            return result;
        }


        public EDBResult ToggleDUSRDC(bool enable, int[] hostIds)
        {
            var parameters = new List<SqlParameter>();
            // The ids travel as one table-valued parameter built by Utils.ToIdTable, so any number
            // of hosts is toggled in a single call.
            var hostidtable = Utils.ToIdTable(hostIds);
            parameters.AddInputParameter("@enable", SqlDbType.Bit, enable);
            parameters.AddInputParameter("@hostnode_ids", SqlDbType.Structured, hostidtable);

            parameters.AddOutputParameter("@errorcode", SqlDbType.Int, 0);
            // The log entry is written before the procedure runs, so it appears even if the call
            // then throws.
            Log.Info($"Toggling {(enable ? "on" : "off")} RDCs, ids are: {string.Join(",", hostIds)}");
            Execute_StoredProcedure("UmpToggleRDC", parameters);

            var result = (EDBResult)parameters[parameters.Count - 1].Value;

            return result;
        }

        

        public DUS GetDUSbyHostId(int hostId)
        {
            // Only enabled hosts match, so asking for a disabled host's id finds nothing here.
            string sQuery =
                "SELECT hostnode_id, hostname, name, CAST((CASE WHEN dusstatus = 'master' THEN 1 ELSE 0 END) AS BIT) AS master ," +
                "installation_guid, dusstatus, is_enabled," +
                "isrdc_hostnode, rdc_secret, rdc_refresh_token, rdc_public_key, rdc_file_storage_path " +
                "FROM zinstallations WITH(NOLOCK) WHERE is_enabled = 1 AND hostnode_id = {0}";
            return Execute_Get(string.Format(sQuery, hostId));
        }

        public List<DUS> GetDUSList()
        {
            // AND binds tighter than OR, so the filter means enabled master rows, or any row whose
            // dusstatus is 'enabled' whatever its is_enabled value. Rows of the second kind can
            // therefore carry Status 'Disabled'. Status is worked out with the last pulse measured
            // in UTC seconds. For example, an enabled host that last pulsed 20 seconds ago shows
            // 'Stopped', and one that pulsed 5 seconds ago shows 'Started'.
            string sQuery =
                "SELECT hostnode_id, hostname, name, CAST((CASE WHEN dusstatus = 'master' THEN 1 ELSE 0 END) AS BIT) AS master ," +
                "installation_guid, dusstatus, is_enabled," +
                "isrdc_hostnode, rdc_secret, rdc_refresh_token, rdc_public_key, rdc_file_storage_path, " +
                "CASE WHEN is_enabled = 0 THEN 'Disabled' " +
                "WHEN DATEDIFF(ss, lastpulsedatetime, Getutcdate()) > 15 THEN 'Stopped' " +
                "WHEN DATEDIFF(ss, lastpulsedatetime, Getutcdate()) > 15 AND EXISTS (SELECT 1 FROM zrdcfx_exchanged_packages ep WITH(NOLOCK) WHERE ep.destination_hostnode_id = hostnode_id AND ep.status IN (0, 1)) THEN 'Upgrading' " +
                "ELSE 'Started' END AS [Status], enum_build " +
                "FROM zinstallations WITH(NOLOCK) WHERE is_enabled = 1 AND dusstatus = 'master' " +
                "OR dusstatus = 'enabled' ORDER BY name";
            return Execute_GetList(sQuery);
        }

        public List<DUS> GetNonMasterDUSList()
        {
            // master is a constant 0 because the filter already excludes master rows; the host
            // with the most recent pulse comes first.
            string sQuery =
                "SELECT hostnode_id, hostname, name, CAST(0 AS BIT) AS master ," +
                "installation_guid, dusstatus, is_enabled," +
                "isrdc_hostnode, rdc_secret, rdc_refresh_token, rdc_public_key, rdc_file_storage_path " +
                " FROM zinstallations WITH(NOLOCK) WHERE is_enabled = 1 AND dusstatus <> 'master' ORDER BY lastpulsedatetime desc";
            return Execute_GetList(sQuery);
        }

        
        public List<DUS> GetDUSListForProducts(int[] productIds)
        {
            // Joins the ids by hand into the text placed inside IN (...); for example, {3, 7}
            // becomes "3,7".
            string product_ids = "";
            for (int i = 0; i < productIds.Length; i++)
            {
                if (i > 0)
                {
                    product_ids += ",";
                }
                product_ids += productIds[i].ToString();
            }

            // The left join yields a null plugin row only when a host has none of the listed
            // products, and NOT EXISTS drops exactly those hosts. The result is hosts with at
            // least one of the products, not all of them. For example, with ids 3 and 7, a host
            // with only product 7 installed is kept, and one with neither is dropped.
            string sQuery =
                "SELECT DISTINCT " +
                "i.hostnode_id, i.hostname, i.name, CAST((CASE WHEN i.dusstatus = 'master' THEN 1 ELSE 0 END) AS BIT) AS master ," +
                "i.installation_guid, i.dusstatus, i.is_enabled, " +
                "i.isrdc_hostnode, i.rdc_secret, i.rdc_refresh_token, i.rdc_public_key, i.rdc_file_storage_path " +
                "FROM zinstallations i WITH (NOLOCK) " +
                "WHERE NOT EXISTS(SELECT h.hostnode_id FROM zinstallations h LEFT JOIN zinstalledplugins p WITH(NOLOCK) ON p.hostnode_id = h.hostnode_id " +
                "AND p.product_id IN ({0}) WHERE h.hostnode_id = i.hostnode_id AND p.hostnode_id IS NULL) AND i.dusstatus IN ('master','enabled') AND i.is_enabled = 1" +
                "ORDER BY i.hostname ";
            return Execute_GetList(string.Format(sQuery, product_ids));
        }

        public DUS GetDUSByServerId(int serverId)
        {
            // Maps a server id to its host through the servers table; only enabled hosts are
            // returned.
            string sQuery =
                "SELECT zi.hostnode_id, zi.hostname, zi.name, CAST((CASE WHEN zi.dusstatus = 'master' THEN 1 ELSE 0 END) AS BIT) AS master ," +
                "zi.installation_guid, zi.dusstatus, zi.is_enabled," +
                "zi.isrdc_hostnode, zi.rdc_secret, zi.rdc_refresh_token, zi.rdc_public_key, zi.rdc_file_storage_path " +
                "FROM zinstallations zi WITH(NOLOCK) JOIN servers s WITH (NOLOCK) ON s.hostnode_id = zi.hostnode_id WHERE s.server_id = {0} AND zi.is_enabled = 1";
            return Execute_Get(string.Format(sQuery, serverId));
        }

        public DUS GetDUSByInstallationId(string installationId)
        {
            // Unlike the other lookups, this query has no is_enabled filter, so disabled hosts are
            // found too.
            const string sQuery = "SELECT zi.hostnode_id, zi.hostname, zi.name, CAST((CASE WHEN zi.dusstatus = 'master' THEN 1 ELSE 0 END) AS BIT) AS master ,zi.installation_guid, zi.dusstatus, zi.is_enabled,zi.isrdc_hostnode, zi.rdc_secret, zi.rdc_refresh_token, zi.rdc_public_key, zi.rdc_file_storage_path FROM zinstallations zi WITH(NOLOCK) WHERE zi.installation_guid = '{0}'";
            // Single quotes are doubled before the id is placed inside the quoted literal, so a
            // quote in the id turns into two. A null id formats as an empty string.
            return Execute_Get(string.Format(sQuery, installationId?.Replace("'", "''")));
        }

        public void RegisterRdcHost(int id, string installationId, string rdcRefreshToken, string rdcPublicKey, string rdcFilePath)
        {
            var parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@hostnode_id", SqlDbType.Int, id);
            // Only the installation id is trimmed; the token, key and path are sent exactly as
            // given.
            parameters.AddInputParameter("@installationId", SqlDbType.VarChar, installationId?.Trim());
            parameters.AddInputParameter("@rdc_refresh_token", SqlDbType.VarChar, rdcRefreshToken);
            parameters.AddInputParameter("@rdc_public_key", SqlDbType.VarChar, rdcPublicKey);
            parameters.AddInputParameter("@rdc_file_storage_path", SqlDbType.VarChar, rdcFilePath);
            Execute_StoredProcedure("RegisterRdcHost", parameters);
        }

        public void RunScheduledActionNow(int lastRequestId, string userName)
        {
            var parameters = new List<SqlParameter>();

            // The earlier request's id and the requesting user name are all that
            // QueueClonedRequest receives.
            parameters.AddInputParameter("@request_id", SqlDbType.Int, lastRequestId);
            parameters.AddInputParameter("@requestorname", SqlDbType.VarChar, userName);

            Execute_StoredProcedure("QueueClonedRequest", parameters);
        }

        public void RunAlertActionNow(string userName)
        {
            var parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@requestorname", SqlDbType.VarChar, userName);
            Execute_StoredProcedure("QueueAlertRequest", parameters);
        }

        public int GetMasterHostNodeId()
        {

            // Takes the first master in GetDUSList, or -1 when there is none. Because that query
            // returns only enabled masters, a disabled master also yields -1.
            return GetDUSList().FirstOrDefault(item => item.IsMaster)?.Id ?? -1;
        }
    }
}
