/*
 * Handles SOCKS proxy rules: listing them, fetching one, saving through a single procedure for
 * both add and update, bulk delete, import by proxy server GUIDs, and queuing rule runs for host
 * nodes. Add and Update share the parameter builder, which sends the proxy server ids as a
 * table-valued parameter and appends the error-code output last, so both read their EDBResult from
 * the final parameter. Add copies the generated id onto the item only on success.
 */
using System;
using Common;

namespace DAL
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using Common.Enums;
    using Entities;

    public sealed class SocksRuleDAL : ItemDAO<SocksRule, SocksRuleMaterializator>
    {

        private static class SocksRuleDALCreator
        {
            internal static readonly SocksRuleDAL instance = new SocksRuleDAL();
        }

        private SocksRuleDAL() { }

        public static SocksRuleDAL Instance
        {
            get { return SocksRuleDALCreator.instance; }
        }

        public List<SocksRule> GetSocksRuleList()
        {
            var parameters = new List<SqlParameter>();

            return Execute_GetList("UmpSelectSocksRuleList", parameters);
        }

        public EDBResult Add(SocksRule item)
        {
            var parameters = new List<SqlParameter>();
            // This output slot at index 0 receives the new rule id; it must stay first because the
            // success branch reads parameters[0].
            parameters.AddOutputParameter("@rule_id", SqlDbType.Int, 0);
            CreateInsertUpdateParameters(item, parameters);

            // SocksServerIds is joined with commas, so ids 2 and 5 are logged as "2,5".
            Log.Info($"Adding SOCKS proxy server rule for socks_proxy_server_ids: {string.Join(",",item.SocksServerIds)}, server_id : {item.ServerId}");
            Execute_StoredProcedure("UmpSaveSocksRule", parameters);

            var result = (EDBResult)parameters[(parameters.Count - 1)].Value;
            if (result == EDBResult.SUCCESS)
            {
                item.Id = (int)parameters[0].Value;
            }
            return result;
        }

        /// <summary>
        /// Imported rules name proxy servers by GUID rather than by id and carry no server, group
        /// or error output. Network is sent as TinyInt, so its value must fit in 0 to 255.
        /// </summary>
        public void AddImported(string address, int network, List<Guid> sockServerGuidList, int startPort, int endPort)
        {
            var parameters = new List<SqlParameter>();
            // A null list throws NullReferenceException here, before any parameter is built.
            DataTable tableGuid = Utils.ToGuidTable(sockServerGuidList.ToArray());
            parameters.AddInputParameter("@address", SqlDbType.VarChar, address);
            parameters.AddInputParameter("@network", SqlDbType.TinyInt, network);
            parameters.AddInputParameter("@socks_proxy_server_guids", SqlDbType.Structured, tableGuid);
            parameters.AddInputParameter("@port_range_min", SqlDbType.Int, startPort);
            parameters.AddInputParameter("@port_range_max", SqlDbType.Int, endPort);


            Execute_StoredProcedure("UmpAddImportedSocksRule", parameters);
        }

        public EDBResult Update(SocksRule item)
        {
            var parameters = new List<SqlParameter>();
            // Here @rule_id is an input carrying the existing id, whereas Add sends it as an
            // output; both go to UmpSaveSocksRule.
            parameters.AddInputParameter("@rule_id", SqlDbType.Int, item.Id);
            CreateInsertUpdateParameters(item, parameters);

            Log.Info($"Updating SOCKS proxy server rule with socks_proxy_server_ids: {string.Join(",", item.SocksServerIds)}, server_id : {item.ServerId}");

            Execute_StoredProcedure("UmpSaveSocksRule", parameters);
            return (EDBResult)parameters[parameters.Count - 1].Value;
        }

        public SocksRule GetById(int id)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@rule_id", SqlDbType.Int, id);

            return Execute_Get("UmpGetSocksRuleById", parameters);
        }

        public void Delete(List<int> ids)
        {
            var parameters = new List<SqlParameter>();
            // All ids go into one table-valued parameter, so the delete is a single procedure
            // call, unlike the per-id loop used for server groups.
            DataTable idTable = Utils.ToIdTable(ids.ToArray());
            parameters.AddInputParameter("@rule_ids", SqlDbType.Structured, idTable);

            Log.Info("Deleting SOCKS proxy rules, rule_ids are: " + String.Join(",", ids));
            Execute_StoredProcedure("UmpDeleteSocksRules", parameters);
            parameters.Clear();
        }

        public void ApplyAllSocksRules(List<int> hostNodeIdList)
        {
            // Host node ids go as one table-valued parameter in a single call, and nothing is
            // returned.
            DataTable hostNodeIdTable = Utils.ToIdTable(hostNodeIdList.ToArray());
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@hostnode_ids", SqlDbType.Structured, hostNodeIdTable);
            Execute_StoredProcedure("UmpQueueRequestToRunSocksRules", parameters);
        }

        private static void CreateInsertUpdateParameters(SocksRule item, List<SqlParameter> parameters)
        {
            DataTable socksIdTable = Utils.ToIdTable(item.SocksServerIds.ToArray());
            parameters.AddInputParameter("@socks_proxy_server_ids", SqlDbType.Structured, socksIdTable);
            parameters.AddInputParameter("@server_id", SqlDbType.Int, item.ServerId);
            parameters.AddInputParameter("@socks_proxy_rule_group_id", SqlDbType.Int, item.RuleGroupId);
            parameters.AddInputParameter("@port_range_min", SqlDbType.Int, item.PortRangeMin);
            parameters.AddInputParameter("@port_range_max", SqlDbType.Int, item.PortRangeMax);
            // This must stay the last parameter added, because Add and Update read the result from
            // index Count - 1.
            parameters.AddOutputParameter("@errorcode", SqlDbType.Int);
        }
    }
}
