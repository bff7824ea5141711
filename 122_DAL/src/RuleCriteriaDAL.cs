/*
 * Adds, reads, updates and deletes rule criteria, each with a single stored procedure call,
 * through one shared instance. The criteria body travels as an XML parameter, and a new row's id
 * comes back through an output parameter.
 */
namespace DAL
{
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using Entities;

	public class RuleCriteriaDAL : ItemDAO<RuleCriteria, RuleCriteriaMaterializator>
	{
		/// <summary>
		/// The CLR initializes this nested class's field once, on first use of Instance, so every
		/// caller shares one RuleCriteriaDAL.
		/// </summary>
		private static class RuleCriteriaDALCreator
		{
			internal static readonly RuleCriteriaDAL instance = new RuleCriteriaDAL();
		}

		private RuleCriteriaDAL()
		{
		}

		public static RuleCriteriaDAL Instance
		{
			get { return RuleCriteriaDALCreator.instance; }
		}

		public RuleCriteria GetById(int id)
		{
			var parameters = new List<SqlParameter>();
			parameters.AddInputParameter("@rulecriteria_id", SqlDbType.Int, id);

			return Execute_Get("UmpGetRuleCriteria", parameters);
		}

		public int Add(RuleCriteria rc)
		{
			var parameters = new List<SqlParameter>();
			parameters.AddInputParameter("@rulecriteria_xml", SqlDbType.Xml, rc.CriteriaXML);

			// This is added last so that index Count - 1 below reads it; a non-int value such as
			// DBNull would make the unboxing cast throw InvalidCastException.
			parameters.AddOutputParameter("@rulecriteria_id", SqlDbType.Int);
			Execute_StoredProcedure("UmpAddRuleCriteria", parameters);

			return (int)parameters[parameters.Count - 1].Value;
		}

		public void Delete(int id)
		{
			var parameters = new List<SqlParameter>();
			parameters.AddInputParameter("@rulecriteria_id", SqlDbType.Int, id);

			Execute_StoredProcedure("UmpDeleteRuleCriteria", parameters);
		}

		public void Update(RuleCriteria rc)
		{
			var parameters = new List<SqlParameter>();
			parameters.AddInputParameter("@rulecriteria_id", SqlDbType.Int, rc.ID);
			parameters.AddInputParameter("@rulecriteria_xml", SqlDbType.Xml, rc.CriteriaXML);

			Execute_StoredProcedure("UmpUpdateRuleCriteria", parameters);
		}
	}
}
