using System.Collections.Generic;
using Common.Enums;
using DAL;
using Entities;

namespace BLL
{
    /// <summary>
    /// Named groups of SOCKS rules.
    /// </summary>
    public class SocksRuleGroupBLL
    {
        public static EDBResult Add(SocksRuleGroup item)
        {
            return SocksRuleGroupDAL.Instance.Add(item);
        }

        public static EDBResult Update(SocksRuleGroup item)
        {
            return SocksRuleGroupDAL.Instance.Update(item);
        }

        public static List<SocksRuleGroup> GetList()
        {
            return SocksRuleGroupDAL.Instance.GetList();
        }

        public static SocksRuleGroup GetById(int id)
        {
            return SocksRuleGroupDAL.Instance.GetById(id);
        }

        public static void Delete(List<int> ids)
        {
            SocksRuleGroupDAL.Instance.Delete(ids);
        }
    }
}
