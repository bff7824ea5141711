/*
 * Passes rule-zone reads, adds and deletes to the data layer, with reads and deletes keyed by rule
 * id. Add makes one data-layer call per zone in list order, and a null list throws.
 */
using System.Collections.Generic;
using DAL;

namespace BLL
{
    public class RuleZoneBLL
    {
        public static List<Entities.RuleZone> Get(int ruleId)
        {
            return RuleZoneDAL.Instance.Get(ruleId);
        }

        public static void Add(List<Entities.RuleZone> ruleZones)
        {
            foreach (var ruleZone in ruleZones)
            {
                RuleZoneDAL.Instance.Add(ruleZone);
            }
        }

        public static void Delete(int ruleId)
        {
            RuleZoneDAL.Instance.Delete(ruleId);
        }
    }
}
