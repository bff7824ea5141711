using System.Collections.Generic;
using Common.Enums;
using DAL;
using Entities;

namespace BLL
{
    /// <summary>
    /// SOCKS proxy servers through which data collection reaches backup servers.
    /// </summary>
    public class SocksServerBLL
    {
        public static EDBResult Add(SocksServer item)
        {
            return SocksServerDAL.Instance.Add(item);
        }

        public static EDBResult Update(SocksServer item)
        {
            return SocksServerDAL.Instance.Update(item);
        }

        public static SocksServer GetById(int id)
        {
            return SocksServerDAL.Instance.GetById(id);
        }

        public static List<SocksServer> GetSocksServerList()
        {
            return SocksServerDAL.Instance.GetSocksServersList();
        }

        public static void Delete(List<int> ids)
        {
            SocksServerDAL.Instance.Delete(ids);
        }
    }
}
