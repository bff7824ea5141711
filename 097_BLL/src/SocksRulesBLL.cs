using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using DAL;
using Entities;

namespace BLL
{
    /// <summary>
    /// SOCKS rules: which backup server (and port range) is reached through which SOCKS servers.
    /// </summary>
    public class SocksRulesBLL
    {
        public static EDBResult Add(SocksRule item)
        {
            return SocksRuleDAL.Instance.Add(item);
        }

        public static EDBResult Update(SocksRule item)
        {
            return SocksRuleDAL.Instance.Update(item);
        }

        public static SocksRule GetById(int id)
        {
            return SocksRuleDAL.Instance.GetById(id);
        }

        public static void Delete(List<int> ids)
        {
            SocksRuleDAL.Instance.Delete(ids);
        }

        /// <summary>
        /// Queues, for every data collection host node, a request to write its SOCKS client
        /// configuration from the current rules.
        /// </summary>
        public static void ApplyAllSocksRules()
        {
            SocksRuleDAL.Instance.ApplyAllSocksRules(DusBLL.GetDUSList().Select(dus => dus.Id).ToList());
        }
    }
}
