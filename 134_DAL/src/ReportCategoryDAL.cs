/*
 * Serves report categories from a fixed in-memory name list instead of the database, behind the
 * same lazily created Instance as the other DALs.
 */
using System;
using System.Collections.Generic;

using Entities;

using System.Data.SqlClient;

namespace DAL
{
    public class ReportCategoryDAL : ItemDAO<ReportCategory, ReportCategoryMaterializator>
    {
        #region String
        /// <summary>
        /// Array position fixes each category's Id, so reordering or inserting names changes the
        /// Ids handed out.
        /// </summary>
        string[] catNames = new string[] {"Backup Successes & Failures",
                                                "Capacity Planning / Tuning",
                                                "Charge-back",
                                                "Media Capacity and Health",
                                                "Media Library Utilization",
                                                "Operational Reports",
                                                "Risk Areas",
                                                "Service Level Agreements",
                                                "Tabular Reports" };

        #endregion
        #region Constructor
        protected ReportCategoryDAL()
        {
        }
        #endregion
        #region Singleton
        public new static ReportCategoryDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ReportCategoryDAL();

                return (ReportCategoryDAL)_instance;
            }
        }

        #endregion

        public List<ReportCategory> GetCategoriesList()
        {
            var res = new List<ReportCategory>();

            // Ids are 1-based: i = 1 pairs Id 1 with catNames[0], "Backup Successes & Failures",
            // and the ninth pass gives Id 9 to "Tabular Reports".
            for (int i = 1; i <= catNames.Length; i++)
            {
                res.Add(new ReportCategory() { Id = i, Name = catNames[i-1] });
            }
            // A new list is built on every call, so a caller can change it without affecting later
            // results.
            return res;
        }
    }
}
