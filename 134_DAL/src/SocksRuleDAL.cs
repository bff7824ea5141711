/*
 * Data access for SOCKS proxy rules, exposed as a lazily created singleton over ItemDAO, with
 * SocksRuleMaterializator reading rows. Add and Update both call UmpSaveSocksRule through
 * CreateInsertUpdateParameters and differ only in whether @rule_id is an output or an input. Both
 * read the procedure's status from the @errorcode output that the helper appends last. The other
 * methods list, fetch and bulk-delete rules, import rules keyed by proxy server GUIDs, and queue
 * rule application for host nodes, passing id lists as table-valued parameters.
 */
using Common;
using Common.Enums;
using Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace DAL
{
    public sealed class SocksRuleDAL : ItemDAO<SocksRule, SocksRuleMaterializator>
    {
        private SocksRuleDAL()
        {

        }

        public static SocksRuleDAL Instance { get { return SocksRuleDALCreator.instance; } }

        public List<SocksRule> GetSocksRuleList()
        {
            var parameters = new List<SqlParameter>();
           
            return this.Execute_GetList("UmpSelectSocksRuleList", parameters);           
        }

        public EDBResult Add(SocksRule item)
        {            
            var parameters = new List<SqlParameter>();
            parameters.AddOutputParameter("@rule_id", SqlDbType.Int, 0);
            CreateInsertUpdateParameters(item, parameters);

            Log.Info(string.Format("Adding SOCKS proxy server rule for socks_proxy_server_ids: {0}, server_id : {1}",
                string.Join(",",item.SocksServerIds), item.ServerId));

            Execute_StoredProcedure("UmpSaveSocksRule", parameters);

            // Unboxing to EDBResult throws if @errorcode comes back as DBNull.
            var result = (EDBResult)((SqlParameter) parameters[parameters.Count - 1]).Value;

            if (result == EDBResult.OK)
            {
                item.Id = (int)((SqlParameter)parameters[0]).Value;
            }

            return result;
        }

        /// <summary>
        /// Imports a rule whose proxy servers are named by GUID rather than by id. network is sent
        /// as TinyInt, so it must fit in 0-255, and a null GUID list throws NullReferenceException
        /// at ToArray.
        /// </summary>
        public void AddImported(string address, int network, List<Guid> sockServerGuidList, int startPort, int endPort)
        {
            var parameters = new List<SqlParameter>();
            var sockServerGuidTable = Utils.ToGuidTable(sockServerGuidList.ToArray());
            parameters.AddInputParameter("@address", SqlDbType.VarChar, address);
            parameters.AddInputParameter("@network", SqlDbType.TinyInt, network);
            parameters.AddInputParameter("@socks_proxy_server_guids", SqlDbType.Structured, sockServerGuidTable);
            parameters.AddInputParameter("@port_range_min", SqlDbType.Int, startPort);
            parameters.AddInputParameter("@port_range_max", SqlDbType.Int, endPort);

            Execute_StoredProcedure("UmpAddImportedSocksRule", parameters);         
        }

        /// <summary>
        /// Nothing is copied back into item; the status is read from the last parameter, as in Add.
        /// </summary>
        public EDBResult Update(SocksRule item)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@rule_id", SqlDbType.Int, item.Id);
            CreateInsertUpdateParameters(item, parameters);
            
            Log.Info(string.Format("Updating SOCKS proxy server rule with socks_proxy_server_ids: {0}, server_id : {1}" ,
                string.Join(",", item.SocksServerIds), item.ServerId));

            Execute_StoredProcedure("UmpSaveSocksRule", parameters);

            return (EDBResult)((SqlParameter)parameters[parameters.Count - 1]).Value;
        }

        public SocksRule GetById(int id)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@rule_id", SqlDbType.Int, id);
            
            return Execute_Get("UmpGetSocksRuleById", parameters);
        }

        /// <summary>
        /// All ids go in one table-valued parameter, so the whole set is deleted in a single
        /// procedure call.
        /// </summary>
        public void Delete(List<int> ids)
        {
            var parameters = new List<SqlParameter>();
            DataTable rule_ids = Utils.ToIdTable(ids.ToArray());
            parameters.AddInputParameter("@rule_ids", SqlDbType.Structured, rule_ids);

            Log.Info("Deleting SOCKS proxy rules, rule_ids are: " + string.Join(",", ids));

            Execute_StoredProcedure("UmpDeleteSocksRules", parameters);

            parameters.Clear();
        }

        /// <summary>
        /// Every host node id is sent in one table-valued parameter in a single call.
        /// </summary>
        public void ApplyAllSocksRules(List<int> hostNodeIdList)
        {
            var hostNodeIdTable = Utils.ToIdTable(hostNodeIdList.ToArray());

            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@hostnode_ids", SqlDbType.Structured, hostNodeIdTable);
            Execute_StoredProcedure("UmpQueueRequestToRunSocksRules", parameters);
        }

        private static void CreateInsertUpdateParameters(SocksRule item,List<SqlParameter> parameters)
        {
            var socksServerIdTable = Utils.ToIdTable(item.SocksServerIds.ToArray());

            parameters.AddInputParameter("@socks_proxy_server_ids", SqlDbType.Structured, socksServerIdTable);
            parameters.AddInputParameter("@server_id", SqlDbType.Int, item.ServerId);
            parameters.AddInputParameter("@socks_proxy_rule_group_id", SqlDbType.Int, item.RuleGroupId);
            parameters.AddInputParameter("@port_range_min", SqlDbType.Int, item.PortRangeMin);
            parameters.AddInputParameter("@port_range_max", SqlDbType.Int, item.PortRangeMax);

            parameters.AddOutputParameter("@errorcode", SqlDbType.Int, null);
        }

        private class SocksRuleDALCreator
        {
            /// <summary>
            /// The empty static constructor keeps creation lazy, tied to the first read of
            /// Instance.
            /// </summary>
            static SocksRuleDALCreator() { }
            internal static readonly SocksRuleDAL instance = new SocksRuleDAL();
        }
    }
}
