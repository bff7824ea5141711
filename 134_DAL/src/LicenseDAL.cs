/*
 * Reads the latest license usage count and triggers a recount, using two parameterless stored
 * procedures run by the ItemDAO base. The single instance is created lazily in the inherited
 * _instance field.
 */
using Common.Enums;
using Entities;
using System.Collections.Generic;
using System.Data.SqlClient;


namespace DAL
{
    #region protected methods

    public class LicenseDAL : ItemDAO<LicenseCount, LicenseCountMaterializator>
    {
        protected LicenseDAL()
        {

        }

        public static LicenseDAL Instance
        {
            get
            {
                
                if (_instance == null)
                {
                    _instance = new LicenseDAL();
                }

                return (LicenseDAL)_instance;
            }
        }

        public LicenseCount GetInUseLicenseCount()
        {
            List<SqlParameter> SqlParameters = new List<SqlParameter>();

            // Execute_Get materializes a single LicenseCount through LicenseCountMaterializator.
            LicenseCount count = this.Execute_Get("UmpGetLatestLicenseCountInfo", SqlParameters);

            return count;
        }

        public void UpdateCurrentLicenseUsageCount()
        {
            List<SqlParameter> SqlParameters = new List<SqlParameter>();
            // The procedure runs only for its effect, and no result is read back.
            this.Execute_StoredProcedure("UmpUpdateLicenseUsageCount", SqlParameters);
        }
    }

    public class LicenseCountMaterializator : MaterializatorBase<LicenseCount>
    {
        /// <summary>
        /// Maps the current reader row to a LicenseCount with ReadObject.
        /// </summary>
        protected override LicenseCount ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<LicenseCount>();
        }
    }

    #endregion protected methods
}
