/*
 * Reads and refreshes license usage counts through two parameterless stored procedures. Rows are
 * mapped by LicenseCountMaterializator, and the class is reached through its lazily created
 * Instance.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Entities;

namespace DAL
{
    public class LicenseDAL : ItemDAO<LicenseCount, LicenseCountMaterializator>
    {
        protected LicenseDAL() : base()
        {
        }
        
        public static LicenseDAL Instance
        {
            get
            {
                if (LicenseDAL._instance == null)
                {
                    LicenseDAL._instance = new LicenseDAL();
                }
                return (LicenseDAL)LicenseDAL._instance;
            }
        }
        
        /// <summary>
        /// Returns a single LicenseCount through the inherited single-row helper.
        /// </summary>
        public LicenseCount GetInUseLicenseCount()
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            return this.Execute_Get("UmpGetLatestLicenseCountInfo", parameters);
        }

        /// <summary>
        /// Runs the update procedure only for its effect in the database; nothing is read back.
        /// </summary>
        public void UpdateCurrentLicenseUsageCount()
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            this.Execute_StoredProcedure("UmpUpdateLicenseUsageCount", parameters);
        }
    }
}
