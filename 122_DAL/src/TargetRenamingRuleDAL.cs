/*
 * Loads target renaming rules through a criteria-driven stored procedure, and saves a whole set of
 * edited rules in one batch. The save builds one T-SQL script that creates #inp_rules, inserts one
 * row per rule, runs UmpSaveTargetRenamingRules with the requesting user name, and drops the
 * table. All of this runs as one command on one connection, so the procedure can see the session's
 * temp table.
 */
using System;
using System.Collections.Generic;
using Entities;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Common;
using DAL.ReportDAL;

namespace DAL
{
	public class TargetRenamingRuleDAL : ItemDAO<TargetRenamingRule,TargetRenamingRuleMaterializator>
    {

        protected TargetRenamingRuleDAL() { }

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

		/// <summary>
		/// CriteriaMetadataDAL runs the procedure with the criteria on conn. Rows are materialized
		/// before the using blocks dispose the reader and the connection, and the empty list is
		/// replaced by the result.
		/// </summary>
		public List<TargetRenamingRule> GetTargetRenamingRules(Dictionary<string, QueryCriteriaItem> criteria)
		{
			List<TargetRenamingRule> res = new List<TargetRenamingRule>();
			using (SqlConnection conn = DbHelper.GetConnection(null, "GetTargetRenamingRules"))
			{
				using (SqlDataReader reader = CriteriaMetadataDAL.Instance.ExecuteStoredProcWithCriteria(
							conn,
							"UmpGetTargetRenamingRules",
                            "",
							criteria,
							null,
							null))
				{
					res = this.Execute_GetList(reader);
				}
			}
			return res;
		}

		/// <summary>
		/// Text fields are bound as indexed parameters; ids, precedence and EditState are written
		/// into the script as numbers. Every row gets the flag 'N'. With an empty list the script
		/// still creates the table, runs the procedure with no rows and drops the table.
		/// </summary>
		public static void SetTargetRenamingRules(List<TargetRenamingRule> rules, string requestorName)
		{
			StringBuilder stb = new StringBuilder("CREATE TABLE #inp_rules");
			stb.AppendLine("(targetgroup_id INT,server_id INT,client_id INT,matchingtarget VARCHAR(750) COLLATE database_default,replacementtarget VARCHAR(750) COLLATE database_default,groupdesc VARCHAR(255) COLLATE database_default,precedence INT,updatedbyesnoflag CHAR(1) COLLATE database_default,EditState INT)");
			List<SqlParameter> ruleParameters = new List<SqlParameter>();
			int ruleIndex = 0;
			foreach (TargetRenamingRule rule in rules)
			{
				string matchingName = "@matchingtarget" + ruleIndex;
				string replacementName = "@replacementtarget" + ruleIndex;
				string groupDescName = "@groupdesc" + ruleIndex;
				// The index is raised after the names are built, so names are 0-based and unique:
				// the second rule uses @matchingtarget1, @replacementtarget1 and @groupdesc1.
				ruleIndex++;
				// A null string becomes DBNull, so the column gets SQL NULL; the parameter sizes
				// match the temp table's column widths.
				ruleParameters.Add(new SqlParameter(matchingName, SqlDbType.VarChar, 750) { Value = (object)rule.MatchingTarget ?? DBNull.Value });
				ruleParameters.Add(new SqlParameter(replacementName, SqlDbType.VarChar, 750) { Value = (object)rule.ReplacementTarget ?? DBNull.Value });
				ruleParameters.Add(new SqlParameter(groupDescName, SqlDbType.VarChar, 255) { Value = (object)rule.GroupDesc ?? DBNull.Value });
				stb.AppendLine(
						   "INSERT INTO #inp_rules (targetgroup_id, server_id, client_id, matchingtarget, replacementtarget, groupdesc, precedence, updatedbyesnoflag, EditState ) VALUES (");
				stb.AppendLine(
							rule.Id + ","
                            + Utils.NInt(rule.ServerId) + ","
                            + Utils.NInt(rule.ClientId) + ","
							+ matchingName + ","
							+ replacementName + ","
							+ groupDescName + ","
							+ rule.Precedence + ","
							+ Utils.MakeSqlString("N") + ","
							+ ((int)rule.EditState)
							+ ")");
			}
			stb.AppendLine("EXEC UmpSaveTargetRenamingRules @username=@username");
			stb.AppendLine("DROP TABLE #inp_rules");
			Log.Debug("SetTargetRenamingRules");
			Log.Info(stb.ToString());
			SqlConnection conn = DbHelper.GetConnection(null, "SetTargetRenamingRules");
			SqlCommand cmd = DbHelper.CreateSqlCommand(conn, stb.ToString());
			cmd.Parameters.AddWithValue("@username", requestorName);
			cmd.Parameters.AddRange(ruleParameters.ToArray());
			// The temp table exists only in this connection's session, so creating, filling,
			// executing and dropping all happen in this single ExecuteNonQuery.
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
    }
}
