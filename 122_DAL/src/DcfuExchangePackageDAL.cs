/*
 * Reads DCFU exchange package records from the database. The materializator turns each result row
 * into a DcfuExchangePackage through the reader's generic ReadObject. The DAL class, reached
 * through its lazily created Instance, runs one stored procedure through the inherited list helper
 * and returns the materialized rows.
 */
using Common;
using Common.Enums;
using Entities;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL
{
    public class DcfuExchangePackageMaterializator : MaterializatorBase<DcfuExchangePackage>
    {
        protected override DcfuExchangePackage ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<DcfuExchangePackage>();
        }
    }

    public class DcfuExchangePackageDAL : ItemDAO<
    DcfuExchangePackage,
        DcfuExchangePackageMaterializator>
    {
        protected DcfuExchangePackageDAL()
            : base()
        {
        }

        public static DcfuExchangePackageDAL Instance
        {
            get
            {
                if (DcfuExchangePackageDAL._instance == null)
                {
                    DcfuExchangePackageDAL._instance = new DcfuExchangePackageDAL();
                }
                return (DcfuExchangePackageDAL)DcfuExchangePackageDAL._instance;
            }
        }

        /// <summary>
        /// An empty parameter list is sent, so the procedure gets no filter and its whole result
        /// comes back as the list.
        /// </summary>
        public List<DcfuExchangePackage> GetDcfuExchangePackagesList()
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            return this.Execute_GetList("UmpGetDcfuExchangePackagesList", parameters);
        }
    }
}
