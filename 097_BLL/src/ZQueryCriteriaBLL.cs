using System.Collections.Generic;
using DAL;
using Entities;

namespace BLL
{
    /// <summary>
    /// Stored query criteria sets: each set holds name/qualifier/value rows under one set id.
    /// </summary>
    public class ZQueryCriteriaBLL
    {
        /// <summary>
        /// Creates a new set holding the given rows and returns its id; each row is stamped with
        /// that id.
        /// </summary>
        public static int Add(List<ZQueryCriteria> zqcs)
        {
            int setId = ZQueryCriteriaDAL.Instance.AddSet();
            foreach (ZQueryCriteria zqc in zqcs)
            {
                zqc.ID = setId;
                ZQueryCriteriaDAL.Instance.Add(zqc);
            }
            return setId;
        }

        public static void Delete(int id)
        {
            ZQueryCriteriaDAL.Instance.Delete(id);
        }

        public static int GetMaxId()
        {
            return ZQueryCriteriaDAL.Instance.GetMaxId();
        }

        public static List<ZQueryCriteria> GetZQueryCriteriaSetById(int id)
        {
            return ZQueryCriteriaDAL.Instance.GetZQueryCriteriaSetById(id);
        }
    }
}
