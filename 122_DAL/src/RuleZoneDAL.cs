/*
 * Manages the zones linked to a rule through one shared instance, with one stored procedure call
 * per method. Get lists every zone row for a rule id, Add links one zone to a rule, and Delete
 * takes only a rule id.
 */
namespace DAL
{
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using Entities;

	public class RuleZoneDAL : ItemDAO<RuleZone, RuleZoneMaterializator>
	{
		private static class RuleZoneDALCreator
		{
			internal static readonly RuleZoneDAL instance = new RuleZoneDAL();
		}

		private RuleZoneDAL()
		{
		}

		public static RuleZoneDAL Instance
		{
			get { return RuleZoneDALCreator.instance; }
		}

		public List<RuleZone> Get(int ruleId)
		{
			var parameters = new List<SqlParameter>();
			parameters.AddInputParameter("@ruleId", SqlDbType.Int, ruleId);

			return Execute_GetList("UmpGetRuleZones", parameters);
		}

		public void Add(RuleZone ruleZone)
		{
			var parameters = new List<SqlParameter>();
			parameters.AddInputParameter("@ruleId", SqlDbType.Int, ruleZone.RuleID);
			parameters.AddInputParameter("@zoneId", SqlDbType.Int, ruleZone.ZoneID);

			Execute_StoredProcedure("UmpAddRuleZone", parameters);
		}

		/// <summary>
		/// Only the rule id is passed, so a single zone link cannot be named here.
		/// </summary>
		public void Delete(int ruleId)
		{
			var parameters = new List<SqlParameter>();
			parameters.AddInputParameter("@ruleId", SqlDbType.Int, ruleId);

			Execute_StoredProcedure("UmpDeleteRuleZone", parameters);
		}
	}
}
