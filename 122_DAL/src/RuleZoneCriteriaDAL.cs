/*
 * Stores, reads and removes the zone criteria attached to a rule, keyed by rule id, through one
 * shared instance. Get returns a single object for a rule, Add sends the criteria as XML, and
 * Delete removes them by rule id.
 */
namespace DAL
{
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using Entities;

	public class RuleZoneCriteriaDAL : ItemDAO<RuleZoneCriteria, RuleZoneCriteriaMaterializator>
	{
		private static class RuleZoneCriteriaDALCreator
		{
			internal static readonly RuleZoneCriteriaDAL instance = new RuleZoneCriteriaDAL();
		}

		private RuleZoneCriteriaDAL()
		{
		}

		public static RuleZoneCriteriaDAL Instance
		{
			get { return RuleZoneCriteriaDALCreator.instance; }
		}

        public RuleZoneCriteria Get(int ruleId)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@ruleId", SqlDbType.Int, ruleId);

            return Execute_Get("UmpGetRuleZoneCriteria", parameters);
        }

        public void Add(RuleZoneCriteria ruleZoneCriteria)
        {
            var parameters = new List<SqlParameter>();
            // The entity's ID is sent as @ruleId, so it must hold the owning rule's id before Add
            // is called.
            parameters.AddInputParameter("@ruleId", SqlDbType.Int, ruleZoneCriteria.ID);
            parameters.AddInputParameter("@rulezonecriteria_xml", SqlDbType.Xml, ruleZoneCriteria.ZoneCriteriaXML);

            Execute_StoredProcedure("UmpAddRuleZoneCriteria", parameters);
        }

        public void Delete(int ruleId)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@ruleId", SqlDbType.Int, ruleId);

            Execute_StoredProcedure("UmpDeleteRuleZoneCriteria", parameters);
        }
	}
}
