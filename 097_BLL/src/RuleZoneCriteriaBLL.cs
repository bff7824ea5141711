/*
 * Saves and loads the zone criteria of a rule as XML, one row per rule id, using the XML
 * conversions in RuleCriteriaBLL. Get logs a missing row and returns an empty dictionary, so
 * callers get the same result for no row as for no criteria.
 */
using System.Collections.Generic;
using DAL;
using Entities;
using Common;

namespace BLL
{
    public class RuleZoneCriteriaBLL
    {
        public static Dictionary<string, QueryCriteriaItem> Get(int ruleId)
        {
            Entities.RuleZoneCriteria ruleZoneCriteria = RuleZoneCriteriaDAL.Instance.Get(ruleId);

            if (ruleZoneCriteria == null)
            {
                Common.Log.Error(string.Format("Rule criteria not found for id:{0}", ruleId.ToString()));
                return new Dictionary<string, QueryCriteriaItem>();
            }

            return RuleCriteriaBLL.CriteriaFromXML(ruleZoneCriteria.ZoneCriteriaXML);
        }

        public static void Add(int ruleId, Dictionary<string, QueryCriteriaItem> criteria)
        {
            Entities.RuleZoneCriteria ruleCriteria = new Entities.RuleZoneCriteria();

            // The row id is the rule id itself, which ties the criteria to its rule.
            ruleCriteria.ID = ruleId;
            ruleCriteria.ZoneCriteriaXML = RuleCriteriaBLL.CriteriaToXML(criteria);
            RuleZoneCriteriaDAL.Instance.Add(ruleCriteria);
        }

        public static void Delete(int ruleId)
        {
            RuleZoneCriteriaDAL.Instance.Delete(ruleId);
        }
    }
}
