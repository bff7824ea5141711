/*
 * Loads target renaming rules through a criteria-driven stored procedure and saves a whole batch
 * of rules in one SQL command. The save path builds a script that creates a temp table, inserts
 * one row per rule, runs UmpSaveTargetRenamingRules with the requestor name, and then drops the
 * table. Text fields are sent as numbered parameters, while numeric fields are written straight
 * into the script text. Instance creates the object on first access and keeps it in the inherited
 * _instance field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Common;
using Entities;

namespace DAL
{
    public class TargetRenamingRuleDAL : ItemDAO<TargetRenamingRule, TargetRenamingRuleMaterializator>
    {
        #region Singleton

        protected TargetRenamingRuleDAL()
        {
        }

        public static TargetRenamingRuleDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TargetRenamingRuleDAL();
                }
                return (TargetRenamingRuleDAL)_instance;
            }
        }

        #endregion

        public List<TargetRenamingRule> GetTargetRenamingRules(Dictionary<string, QueryCriteriaItem> criteria)
        {
            var ret = new List<TargetRenamingRule>();

            // The connection is closed in finally. The reader is disposed by the using block
            // before that happens.
            var conn = DbHelper.GetConnection(calledFrom: nameof(GetTargetRenamingRules));

            try
            {
                using (var dr = DAL.ReportDAL.CriteriaMetadataDAL.Instance.ExecuteStoredProcWithCriteria(conn, "UmpGetTargetRenamingRules", "", criteria))
                {
                    // Execute_GetList maps every row of the criteria reader through
                    // TargetRenamingRuleMaterializator.
                    ret = Execute_GetList(dr);
                }
            }
            finally
            {
                conn.Close();
            }

            return ret;
        }

        public static void SetTargetRenamingRules(List<TargetRenamingRule> rules, string requestorName)
        {
            StringBuilder sb = new StringBuilder();
            var parameters = new List<SqlParameter>();
            // The index makes parameter names unique per rule. For example, the second rule uses
            // @matchingtarget1, @replacementtarget1 and @groupdesc1.
            int ruleIndex = 0;

            // COLLATE database_default gives the temp-table text columns the current database's
            // collation rather than tempdb's. The 750 and 255 sizes match the parameter sizes set
            // by CreateVarCharParameter.
            sb.AppendLine("CREATE TABLE #inp_rules" +
                "(targetgroup_id INT,server_id INT,client_id INT,matchingtarget VARCHAR(750) COLLATE database_default,replacementtarget VARCHAR(750) COLLATE database_default,groupdesc VARCHAR(255) COLLATE database_default,precedence INT,updatedbyesnoflag CHAR(1) COLLATE database_default,EditState INT)");
            foreach (TargetRenamingRule rule in rules)
            {
                sb.AppendLine("INSERT INTO #inp_rules (targetgroup_id, server_id, client_id, matchingtarget, replacementtarget, groupdesc, precedence, updatedbyesnoflag, EditState ) VALUES (");
                string matchingName = "@matchingtarget" + ruleIndex;
                string replacementName = "@replacementtarget" + ruleIndex;
                string groupDescName = "@groupdesc" + ruleIndex;
                // With Id 5 at index 0, the row reads
                // 5,<server>,<client>,@matchingtarget0,@replacementtarget0,@groupdesc0,<precedence>,…
                // and so on. Every row gets the same MakeSqlString("N") flag, and EditState is
                // written as its integer value.
                sb.AppendLine(rule.Id + "," + Utils.NInt(rule.ServerId) + "," + Utils.NInt(rule.ClientId) + "," + matchingName + "," + replacementName + "," + groupDescName + "," + rule.Precedence + "," + Utils.MakeSqlString("N") + "," + ((int)rule.EditState) + ")");
                // A null text value is sent as DBNull rather than being left out.
                parameters.Add(CreateVarCharParameter(matchingName, 750, rule.MatchingTarget));
                parameters.Add(CreateVarCharParameter(replacementName, 750, rule.ReplacementTarget));
                parameters.Add(CreateVarCharParameter(groupDescName, 255, rule.GroupDesc));
                ruleIndex++;
            }

            // A temp table created in a batch is visible to procedures that batch executes, so the
            // procedure can see every row inserted above. With an empty rules list, it runs
            // against an empty table.
            sb.AppendLine("EXEC UmpSaveTargetRenamingRules @username=@requestor_name");
            sb.AppendLine("DROP TABLE #inp_rules");
            parameters.Add(new SqlParameter("@requestor_name", SqlDbType.VarChar) { Value = (object)requestorName ?? DBNull.Value });

            Log.Debug("SetTargetRenamingRules");
            // The logged script contains parameter names only, not the text values bound to them.
            Log.Info(sb.ToString());

            SqlCommand cmd = DbHelper.CreateSqlCommand(
                DbHelper.GetConnection(calledFrom: nameof(SetTargetRenamingRules)),
                sb.ToString()
            );
            cmd.Parameters.AddRange(parameters.ToArray());
            // The connection comes back unopened from GetConnection, so it is opened here and
            // closed in finally whether or not the batch succeeds.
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

        private static SqlParameter CreateVarCharParameter(string name, int size, string value)
        {
            // Shared by the three text fields. The size caps the parameter length, and null
            // becomes DBNull.
            return new SqlParameter(name, SqlDbType.VarChar, size) { Value = (object)value ?? DBNull.Value };
        }

    }
}
