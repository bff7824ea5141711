/*
 * Creates, updates, lists, fetches and deletes SOCKS rule groups through one shared instance. Add
 * and Update both call UmpSaveSocksRuleGroup with the name, the description and a trailing
 * error-code output. They differ only in whether @rule_group_id is an output for the new id or an
 * input for the existing one. Delete removes many groups in one call through a table-valued id
 * parameter.
 */
namespace DAL
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using Common;
    using Common.Enums;
    using Entities;

    public sealed class SocksRuleGroupDAL : ItemDAO<SocksRuleGroup, SocksRuleGroupMaterializator>
    {
        private static class SocksRuleGroupDALCreator
        {
            internal static readonly SocksRuleGroupDAL instance = new SocksRuleGroupDAL();
        }

        private SocksRuleGroupDAL() { }

        public static SocksRuleGroupDAL Instance
        {
            get { return SocksRuleGroupDALCreator.instance; }
        }

        public EDBResult Add(SocksRuleGroup item)
        {
            var parameters = new List<SqlParameter>();
            // This is kept at index 0 so the success branch can read the generated id from
            // parameters[0].
            parameters.AddOutputParameter("@rule_group_id", SqlDbType.Int, 0);
            CreateInsertUpdateParameters(item, parameters);

            Log.Info("Adding SOCKS proxy server rule group for group name: " + item.Name);
            Execute_StoredProcedure("UmpSaveSocksRuleGroup", parameters);

            // The result comes from @errorcode, which CreateInsertUpdateParameters appends last;
            // on any other result item.Id is left as it was.
            var result = (EDBResult)parameters[parameters.Count - 1].Value;
            if (result == EDBResult.SUCCESS)
            {
                item.Id = (int)parameters[0].Value;
            }
            return result;
        }

        public EDBResult Update(SocksRuleGroup item)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@rule_group_id", SqlDbType.Int, item.Id);
            CreateInsertUpdateParameters(item, parameters);

            Log.Info("Updating SOCKS proxy server rule group for group id: " + item.Id);
            Execute_StoredProcedure("UmpSaveSocksRuleGroup", parameters);
            return (EDBResult)parameters[parameters.Count - 1].Value;
        }

        public List<SocksRuleGroup> GetList()
        {
            var parameters = new List<SqlParameter>();

            return Execute_GetList("UmpGetSocksRuleGroupList", parameters);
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
            // The log joins ids with commas, so ids 1 and 4 show as "1,4".
            DataTable idTable = Utils.ToIdTable(ids.ToArray());
            parameters.AddInputParameter("@rule_group_ids", SqlDbType.Structured, idTable);

            Log.Info("Deleting SOCKS proxy rule groups, rule_group_ids are: " + String.Join(",", ids));
            Execute_StoredProcedure("UmpDeleteSocksRuleGroups", parameters);
        }

        private static void CreateInsertUpdateParameters(SocksRuleGroup item, List<SqlParameter> parameters)
        {
            parameters.AddInputParameter("@groupname", SqlDbType.VarChar, item.Name);
            parameters.AddInputParameter("@groupdesc", SqlDbType.VarChar, item.Desc);
            // This is appended last on purpose; moving it would break the index Count - 1 reads in
            // Add and Update.
            parameters.AddOutputParameter("@errorcode", SqlDbType.Int);
        }
    }
}
