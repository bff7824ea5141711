/*
 * Loads the rules of one SLA profile through the UmpGetSlaProfileRules procedure. The single
 * instance lives in a static field of the nested class. Its empty static constructor keeps that
 * type from being marked beforefieldinit, so the instance is built on the first use of Instance.
 */
using Entities;
using Common;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public sealed class SlaProfileRuleDAL : ItemDAO<SlaProfileRuleEntity, SlaProfileRuleMaterializer>
    {
        private class Nested
        {
            static Nested()
            {
            }

            internal static readonly SlaProfileRuleDAL instance = new SlaProfileRuleDAL();
        }
        private SlaProfileRuleDAL() { }

        public static SlaProfileRuleDAL Instance => Nested.instance;

        public List<SlaProfileRuleEntity> GetSlaProfileRules(int slaProfileId)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@slaprofile_id", SqlDbType.Int, slaProfileId);
            return Execute_GetList("UmpGetSlaProfileRules", parameters);
        }
    }
}
