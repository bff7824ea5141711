/*
 * Data access for SOCKS proxy rule groups, exposed as a lazily created singleton over ItemDAO,
 * with SocksRuleGroupMaterializator mapping rows. Add and Update both call UmpSaveSocksRuleGroup
 * with parameters built by CreateInsertUpdateParameters. The last of those parameters is the
 * @errorcode output, which both methods cast to EDBResult. Listing, lookup by id and a
 * table-valued bulk delete make up the rest.
 */
using Common;
using Common.Enums;
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public sealed class SocksRuleGroupDAL : ItemDAO<SocksRuleGroup, SocksRuleGroupMaterializator>
    {
        private SocksRuleGroupDAL()
        {

        }

        public static SocksRuleGroupDAL Instance { get { return SocksRuleGroupDALCreator.instance; } }

        public EDBResult Add(SocksRuleGroup item)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddOutputParameter("@rule_group_id", SqlDbType.Int, 0);
            CreateInsertUpdateParameters(item, parameters);

            Log.Info("Adding SOCKS proxy server rule group for group name: " + item.Name);

            Execute_StoredProcedure("UmpSaveSocksRuleGroup", parameters);

            var result = (EDBResult)((SqlParameter)parameters[parameters.Count - 1]).Value;

            if (result == EDBResult.OK)
            {
                item.Id = (int)((SqlParameter)parameters[0]).Value;
            }

            return result;
        }

        /// <summary>
        /// Sends the existing Id as an input and returns the status without changing item.
        /// </summary>
        public EDBResult Update(SocksRuleGroup item)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@rule_group_id", SqlDbType.Int, item.Id);
            CreateInsertUpdateParameters(item, parameters);

            Log.Info("Updating SOCKS proxy server rule group for group id: " + item.Id);

            Execute_StoredProcedure("UmpSaveSocksRuleGroup", parameters);

            return (EDBResult)((SqlParameter)parameters[parameters.Count - 1]).Value;
        }

        public List<SocksRuleGroup> GetList()
        {
            var parameters = new List<SqlParameter>();

            return this.Execute_GetList("UmpGetSocksRuleGroupList", parameters);
        }

        public SocksRuleGroup GetById(int id)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@rule_group_id", SqlDbType.Int, id);

            return Execute_Get("UmpGetSocksRuleGroupById", parameters);
        }

        public void Delete(List<int> ids)
        {
            var parameters = new List<SqlParameter>();
            DataTable rule_group_ids = Utils.ToIdTable(ids.ToArray());
            parameters.AddInputParameter("@rule_group_ids", SqlDbType.Structured, rule_group_ids);

            Log.Info("Deleting SOCKS proxy rule groups, rule_group_ids are: " + string.Join(",", ids));

            Execute_StoredProcedure("UmpDeleteSocksRuleGroups", parameters);
        }

        private static void CreateInsertUpdateParameters(SocksRuleGroup item, List<SqlParameter> parameters)
        {
            parameters.AddInputParameter("@groupname", SqlDbType.VarChar, item.Name);
           
            parameters.AddInputParameter("@groupdesc", SqlDbType.VarChar, item.Desc);
           
            parameters.AddOutputParameter("@errorcode", SqlDbType.Int, null);
        }

        private class SocksRuleGroupDALCreator
        {
            /// <summary>
            /// The empty static constructor keeps creation lazy, tied to the first read of
            /// Instance.
            /// </summary>
            static SocksRuleGroupDALCreator() { }
            internal static readonly SocksRuleGroupDAL instance = new SocksRuleGroupDAL();
        }
    }
}
