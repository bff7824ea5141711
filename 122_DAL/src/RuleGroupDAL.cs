/*
 * Creates, updates, deletes, looks up and reranks rule groups through stored procedures. It uses
 * the same pattern as the rule data access: input parameters come first, output parameters last,
 * and outputs are read back by position after the call. One shared instance is exposed through
 * Instance.
 */
using Common;
using Common.Enums;
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;


namespace DAL
{
    public sealed class RuleGroupDAL : ItemDAO<RuleGroup, RuleGroupMaterializator>
    {
        class RuleGroupDALCreator
        {
            internal static readonly RuleGroupDAL instance = new RuleGroupDAL();
        }

        private RuleGroupDAL() { }

        public static RuleGroupDAL Instance
        {
            get { return RuleGroupDALCreator.instance; }
        }

        /// <summary>
        /// Returns "EDBResult" and "ruleGroupID" entries even when the insert fails. Unlike the
        /// rule Add, the result is stored as the EDBResult enum value rather than an int, so
        /// callers must cast accordingly.
        /// </summary>
        public Dictionary<string, object> Add(RuleGroup ruleGroup)
        {
            Dictionary<string, object> returnPairs = new Dictionary<string, object>();

            var sqlParam = new List<SqlParameter>();
            sqlParam.AddInputParameter("@groupName", SqlDbType.VarChar, ruleGroup.Name);
            sqlParam.AddOutputParameter("@groupId", SqlDbType.Int, 0);
            sqlParam.AddOutputParameter("@errorcode", SqlDbType.Int, 0);

            Log.Info("Adding new rule group \"" + ruleGroup.Name + "\"");
            Execute_StoredProcedure("UmpAddRuleGroup", sqlParam);
            EDBResult result = (EDBResult)sqlParam[sqlParam.Count - 1].Value;
            returnPairs.Add("EDBResult", result);
            if (result != EDBResult.Success)
            {
                Log.Error(string.Format("Could not add rule group {0} due to error: {1}", ruleGroup.Name, result.ToString()));
            }
            // @groupId is second to last, just before @errorcode, so the order of the two output
            // parameters above must not change.
            int ruleGroupID = (int)sqlParam[sqlParam.Count - 2].Value;
            returnPairs.Add("ruleGroupID", ruleGroupID);
            return returnPairs;
        }

        public EDBResult Update(RuleGroup ruleGroup, bool checkName = false)
        {
            var sqlParam = new List<SqlParameter>();
            sqlParam.AddInputParameter("@groupId", SqlDbType.Int, ruleGroup.ID);
            sqlParam.AddInputParameter("@groupEval", SqlDbType.Int, ruleGroup.EvaluationOrder);
            sqlParam.AddInputParameter("@groupName", SqlDbType.VarChar, ruleGroup.Name);
            sqlParam.AddOutputParameter("@errorcode", SqlDbType.Int, 0);

            Log.Info("Updating rule group \"" + ruleGroup.Name + "\"");
            if (checkName)
            {
                Execute_StoredProcedure("UmpUpdateRuleGroupWithNameCheck", sqlParam);
            }
            else
            {
                Execute_StoredProcedure("UmpUpdateRuleGroup", sqlParam);
            }
            EDBResult result = (EDBResult)sqlParam[sqlParam.Count - 1].Value;
            if (result != EDBResult.Success)
            {
                Log.Error(string.Format("Could not update rule group {0} due to error: {1}", ruleGroup.Name, result.ToString()));
            }
            return result;
        }

        /// <summary>
        /// Deletes groups one call at a time and clears the reused parameter list between calls.
        /// Unlike rule deletion, no rerank follows here; RerankRuleGroups is a separate call.
        /// </summary>
        public void Delete(List<int> groupIds)
        {
            var sqlParam = new List<SqlParameter>();
            foreach (int groupId in groupIds)
            {
                sqlParam.AddInputParameter("@groupId", SqlDbType.Int, groupId);
                Log.Info("Deleting rule group with ID: " + groupId);
                Execute_StoredProcedure("UmpDeleteRuleGroup", sqlParam);
                sqlParam.Clear();
            }
        }

        public List<RuleGroup> GetRuleGroups()
        {
            Log.Info("Retrieving all rule groups");
            return Execute_GetList("UmpGetRuleGroups");
        }

        public RuleGroup GetRuleGroupById(int groupId)
        {
            var sqlParam = new List<SqlParameter>();
            sqlParam.AddInputParameter("@groupId", SqlDbType.Int, groupId);
            return Execute_Get("UmpGetRuleGroupById", sqlParam);
        }

        /// <summary>
        /// Finds the group at a given position in the group evaluation order.
        /// </summary>
        public RuleGroup GetRuleGroupByEval(int evalOrder)
        {
            var sqlParam = new List<SqlParameter>();
            sqlParam.AddInputParameter("@evalOrder", SqlDbType.Int, evalOrder);
            return Execute_Get("UmpGetRuleGroupByEval", sqlParam);
        }

        public void RerankRuleGroups()
        {
            Execute_StoredProcedure("UmpRerankRuleGroups");
        }
    }
}
