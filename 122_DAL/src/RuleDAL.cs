/*
 * Reads and writes rules through SQL Server stored procedures. Each method fills a list of
 * SqlParameter objects, hands it to the inherited Execute_StoredProcedure, Execute_Get or
 * Execute_GetList helpers, then reads any output parameters back by their position in the list.
 * One shared instance is exposed through Instance. Rules sit in groups with an evaluation order,
 * so deleting rules reranks each group they came from, and moving rules assigns them consecutive
 * orders. Rule application can be queued with an action string, run for chosen clients in one ad
 * hoc batch, or run synchronously with a timeout read from configuration.
 */
using Common;
using Common.Enums;
using Entities;
using Rule = Entities.Rule;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;


namespace DAL
{
    public sealed class RuleDAL : ItemDAO<Rule, RuleMaterializator>
    {
        /// <summary>
        /// The nested class holds the single instance in a static readonly field, and the private
        /// constructor below leaves Instance as the only way to get a RuleDAL.
        /// </summary>
        class RuleDALCreator
        {
            internal static readonly RuleDAL instance = new RuleDAL();
        }

        private RuleDAL() { }

        public static RuleDAL Instance
        {
            get { return RuleDALCreator.instance; }
        }

        public Dictionary<string, object> Add(Rule rule)
        {
            Dictionary<string, object> returnPairs = new Dictionary<string, object>();

            var sqlParam = new List<SqlParameter>();
            sqlParam.AddInputParameter("@ruleName", SqlDbType.Char, rule.Name);
            sqlParam.AddInputParameter("@spClient", SqlDbType.Char, rule.ClientSQL);
            sqlParam.AddInputParameter("@qcsID", SqlDbType.Int, rule.QcsID);
            sqlParam.AddInputParameter("@ownerID", SqlDbType.Int, rule.OwnerID);
            sqlParam.AddInputParameter("@pricelistID", SqlDbType.Int, rule.PriceListID);
            sqlParam.AddInputParameter("@slaprofileID", SqlDbType.Int, rule.SlaProfileID);
            sqlParam.AddInputParameter("@groupID", SqlDbType.Int, rule.GroupID);
            sqlParam.AddInputParameter("@timezoneID", SqlDbType.Int, rule.TimeZoneID);
            sqlParam.AddInputParameter("@searchFilter", SqlDbType.Char, rule.SearchFilter);
            // The two output parameters must stay last and in this order, because the result is
            // read from the last position and the new ID from the one before it.
            sqlParam.AddOutputParameter("@ruleID", SqlDbType.Int, 0);
            sqlParam.AddOutputParameter("@errorcode", SqlDbType.Int, 0);

            Log.Info("Adding new rule \"" + rule.Name + "\"");
            Execute_StoredProcedure("UmpAddRule", sqlParam);
            EDBResult result = (EDBResult)sqlParam[sqlParam.Count - 1].Value;
            returnPairs.Add("EDBResult", (int)result);
            if (result != EDBResult.Success)
            {
                Log.Error(string.Format("Could not add rule {0} due to error: {1}", rule.Name, result.ToString()));
            }
            // The value is unboxed as int, so the procedure must set @ruleID to a value.
            int ruleID = (int)sqlParam[sqlParam.Count - 2].Value;
            returnPairs.Add("ruleID", ruleID);

            return returnPairs;
        }

        /// <summary>
        /// Maps the backup product linked to the server to the group name passed to UmpAddAutoRule.
        /// For example, a ProductName of "VeeamSPC" gives "Veeam Service Provider Console". A
        /// missing product and an unlisted name both give "ProductNotFound".
        /// </summary>
        private string GetGroupNameByServerId(int serverId)
        {
            BackupProduct product = BackupProductDAL.Instance.GetBackupProductByServerId(serverId);

            if (product != null)
            {
                switch (product.ProductName)
                {
                    case "AcronisCyberCloud":
                        return "Acronis Cyber Cloud";
                    case "AcronisCyberProtect":
                        return "Acronis Cyber Protect";
                    case "VeeamSPC":
                        return "Veeam Service Provider Console";
                    default:
                        return "ProductNotFound";
                }
            }

            return "ProductNotFound";
        }

        public int AddRule(string tenant, string criteriaXML, string zoneCriteriaXML, int ZoneID, int serverId)
        {
            var sqlParam = new List<SqlParameter>();
            var groupName = GetGroupNameByServerId(serverId);

            sqlParam.AddInputParameter("@ruleName", SqlDbType.Char, tenant);
            sqlParam.AddInputParameter("@rulecriteria_xml", SqlDbType.Xml, criteriaXML);
            sqlParam.AddInputParameter("@rulezonecriteria_xml", SqlDbType.Xml, zoneCriteriaXML);
            sqlParam.AddInputParameter("@groupName", SqlDbType.Char, groupName);
            sqlParam.AddInputParameter("@zoneId", SqlDbType.Int, ZoneID);
           
            sqlParam.AddOutputParameter("@ruleID", SqlDbType.Int, 0);
            sqlParam.AddOutputParameter("@errorcode", SqlDbType.Int, 0);

            Execute_StoredProcedure("UmpAddAutoRule", sqlParam);
            EDBResult result = (EDBResult)sqlParam[sqlParam.Count - 1].Value;
            if (result != EDBResult.Success)
            {
                Log.Error(string.Format("Could not add rule {0} due to error: {1}", tenant, result.ToString()));
            }
            return (int)sqlParam[sqlParam.Count - 2].Value;
        }

        public EDBResult Update(Rule rule)
        {
            var sqlParam = new List<SqlParameter>();
            sqlParam.AddInputParameter("@ruleID", SqlDbType.Int, rule.ID);
            sqlParam.AddInputParameter("@evalOrder", SqlDbType.Int, rule.EvaluationOrder);
            sqlParam.AddInputParameter("@ruleName", SqlDbType.Char, rule.Name);
            sqlParam.AddInputParameter("@spClient", SqlDbType.Char, rule.ClientSQL);
            sqlParam.AddInputParameter("@qcsID", SqlDbType.Int, rule.QcsID);
            sqlParam.AddInputParameter("@ownerID", SqlDbType.Int, rule.OwnerID);
            sqlParam.AddInputParameter("@pricelistID", SqlDbType.Int, rule.PriceListID);
            sqlParam.AddInputParameter("@slaprofileID", SqlDbType.Int, rule.SlaProfileID);
            sqlParam.AddInputParameter("@groupID", SqlDbType.Int, rule.GroupID);
            sqlParam.AddInputParameter("@timezoneID", SqlDbType.Int, rule.TimeZoneID);
            sqlParam.AddInputParameter("@searchFilter", SqlDbType.Char, rule.SearchFilter);
            sqlParam.AddOutputParameter("@errorcode", SqlDbType.Int, 0);

            Log.Info("Updating rule \"" + rule.Name + "\"");
            Execute_StoredProcedure("UmpUpdateRule", sqlParam);
            EDBResult result = (EDBResult)sqlParam[sqlParam.Count - 1].Value;
            if (result != EDBResult.Success)
            {
                Log.Error(string.Format("Could not update rule {0} due to error: {1}", rule.Name, result.ToString()));
            }
            return result;
        }

        public void Delete(List<int> ruleIds)
        {
            var sqlParam = new List<SqlParameter>();
            var affectedGroupIds = new List<int>();
            foreach (int ruleId in ruleIds)
            {
                sqlParam.AddInputParameter("@ruleId", SqlDbType.Int, ruleId);
                sqlParam.AddOutputParameter("@groupId", SqlDbType.Int, 0);
                Execute_StoredProcedure("UmpDeleteRule", sqlParam);
                affectedGroupIds.Add((int)sqlParam[sqlParam.Count - 1].Value);
                // The list is reused, so it must be cleared before the next iteration adds
                // parameters with the same names again.
                sqlParam.Clear();
            }

            // Drops duplicate group IDs, so a group that lost several rules is reranked only once.
            affectedGroupIds = affectedGroupIds.Distinct().ToList();

            foreach (int gId in affectedGroupIds)
            {
                sqlParam.AddInputParameter("@groupId", SqlDbType.Int, gId);
                Execute_StoredProcedure("UmpRerankRulesInGroup", sqlParam);
                sqlParam.Clear();
            }
        }

        public Rule GetRuleById(int ruleId)
        {
            var sqlParam = new List<SqlParameter>();
            sqlParam.AddInputParameter("@ruleId", SqlDbType.Int, ruleId);
            return Execute_Get("UmpGetRuleById", sqlParam);
        }

        /// <summary>
        /// Fetches each rule with a separate call and keeps the order of ruleIds in the result.
        /// </summary>
        public List<Rule> GetRulesByIds(List<int> ruleIds)
        {
            List<Rule> rules = new List<Rule>();
            foreach (int ruleId in ruleIds)
            {
                rules.Add(GetRuleById(ruleId));
            }
            return rules;
        }

        /// <summary>
        /// Looks up the rule that holds the given evaluation order within one group.
        /// </summary>
        public Rule GetRuleByGroupAndEval(int groupId, int evalOrder)
        {
            var sqlParam = new List<SqlParameter>();
            sqlParam.AddInputParameter("@evalOrder", SqlDbType.Int, evalOrder);
            sqlParam.AddInputParameter("@groupId", SqlDbType.Int, groupId);
            return Execute_Get("UmpGetRuleByGroupAndEval", sqlParam);
        }

        public List<Rule> GetRulesByGroupId(int groupId)
        {
            var sqlParam = new List<SqlParameter>();
            sqlParam.AddInputParameter("@groupId", SqlDbType.Int, groupId);
            return Execute_GetList("UmpGetRulesByGroupId", sqlParam);
        }

        /// <summary>
        /// Rules are placed in newGroupId in list order, with eval orders counting up from the
        /// starting eval.
        /// </summary>
        public void MoveRuleTo(List<int> ruleIds, int newStartingEval, int newGroupId)
        {
            var sqlParam = new List<SqlParameter>();
            int evalOrder = newStartingEval;
            foreach (int ruleId in ruleIds)
            {
                sqlParam.AddInputParameter("@ruleId", SqlDbType.Int, ruleId);
                // Post-increment gives the first rule newStartingEval itself. For example, ids [4,
                // 7, 9] with a start of 10 get orders 10, 11 and 12. No rerank call follows the
                // moves.
                sqlParam.AddInputParameter("@newEvalOrder", SqlDbType.Int, evalOrder++);
                sqlParam.AddInputParameter("@newGroupId", SqlDbType.Int, newGroupId);
                Execute_StoredProcedure("UmpMoveRuleTo", sqlParam);
                sqlParam.Clear();
            }
        }

        /// <summary>
        /// Runs the same per-group rerank procedure that Delete calls for each group it affected.
        /// </summary>
        public void RerankRulesInGroup(int groupId)
        {
            var sqlParam = new List<SqlParameter>();
            sqlParam.AddInputParameter("@groupId", SqlDbType.Int, groupId);
            Execute_StoredProcedure("UmpRerankRulesInGroup", sqlParam);
        }

        /// <summary>
        /// Passes the action string to QueueRequestToRunRules and reads no result back.
        /// </summary>
        public void ApplyRules(string action)
        {
            var sqlParam = new List<SqlParameter>();
            sqlParam.AddInputParameter("@action", SqlDbType.VarChar, action);
            Execute_StoredProcedure("QueueRequestToRunRules", sqlParam);
        }

        /// <summary>
        /// Builds one SQL batch that creates a temporary table, fills it with the client IDs, runs
        /// ApplyRulesOnSelectedClients and drops the table. The procedure therefore sees the IDs
        /// through the temporary table created earlier in the same batch. The action is sent as a
        /// real command parameter, and a null action becomes an empty string.
        /// </summary>
        public void ApplyRulesOnClients(string action, List<int> clientIds)
        {
            var sqlStr = new StringBuilder();
            sqlStr.AppendLine("CREATE TABLE #zselectedclientruletoprocess( client_id INT )");
            var insertStr = new StringBuilder();
            insertStr.AppendLine("INSERT INTO #zselectedclientruletoprocess");
            bool firstClient = true;
            // Builds a single INSERT from SELECTs joined by UNION ALL. For example, clients [3, 8]
            // give "SELECT 3 UNION ALL SELECT 8" under the INSERT line. The IDs are ints, so they
            // are written into the text as numbers.
            foreach (int clientId in clientIds)
            {
                if (!firstClient)
                {
                    insertStr.Append(" UNION ALL ");
                }
                else
                {
                    firstClient = false;
                }
                insertStr.Append("SELECT ");
                insertStr.Append(clientId);
            }
            sqlStr.AppendLine(insertStr.ToString());
            sqlStr.AppendLine("EXEC ApplyRulesOnSelectedClients @action=@actionValue");
            sqlStr.AppendLine("DROP TABLE #zselectedclientruletoprocess");
            Log.Debug(sqlStr.ToString());
            // Uses its own command and connection instead of the inherited helpers, and the
            // finally block closes the connection whether or not the batch throws.
            var cmd = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null, "ApplyRulesOnClients"), sqlStr.ToString());
            cmd.Parameters.AddWithValue("@actionValue", action ?? string.Empty);
            cmd.Connection.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                cmd.Connection.Close();
            }
        }

        /// <summary>
        /// Gets the timeout for the rule stored procedure.  This value is read from the ConfigParam table.
        /// </summary>
        /// <returns>Nothing if not found or not a valid integer, otherwise, the timeout value.</returns>
        private int? GetDbTimeoutForRuleStoredProc()
        {
            int result;
            int? timeout = null;
            // Any value TryParse rejects, including null, leaves timeout null.
            if (int.TryParse(ConfigParamDAL.GetConfigParam("RuleDbTimeout", null), out result))
            {
                timeout = result;
            }
            return timeout;
        }

        /// <summary>
        /// These four methods differ only in the procedure they run. Each passes no parameters plus
        /// the timeout from GetDbTimeoutForRuleStoredProc, and returns what Execute_StoredProcedure
        /// returns.
        /// </summary>
        public int RunRulesIncrementalSynchronous()
        {
            return Execute_StoredProcedure("applyclientrulesincremental", null, GetDbTimeoutForRuleStoredProc());
        }

        public int RunRulesIncrementalAllSynchronous()
        {
            return Execute_StoredProcedure("applyclientrulesfull", null, GetDbTimeoutForRuleStoredProc());
        }

        public int ReapplyRulesSynchronous()
        {
            return Execute_StoredProcedure("reapplyclientrules", null, GetDbTimeoutForRuleStoredProc());
        }

        public int ReapplyRulesAllSynchronous()
        {
            return Execute_StoredProcedure("reapplyclientrulesfull", null, GetDbTimeoutForRuleStoredProc());
        }
    }
}
