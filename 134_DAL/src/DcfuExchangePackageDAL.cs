/*
 * Reads the list of exchange packages through a stored procedure that takes no parameters. The
 * ItemDAO base runs the call, and DcfuExchangePackageMaterializator turns each row into a
 * DcfuExchangePackage.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Common;
using Common.Enums;
using Entities;

namespace DAL
{
    #region protected methods

    public class DcfuExchangePackageDAL : ItemDAO<DcfuExchangePackage, DcfuExchangePackageMaterializator>
    {
        protected DcfuExchangePackageDAL()
        {

        }

        /// <summary>
        /// Creates the object on first access and stores it in the inherited _instance field, then
        /// casts that field back to this type.
        /// </summary>
        public static DcfuExchangePackageDAL Instance
        {
            get
            {

                if (_instance == null)
                {
                    _instance = new DcfuExchangePackageDAL();
                }

                return (DcfuExchangePackageDAL)_instance;
            }
        }

        public List<DcfuExchangePackage> GetDcfuExchangePackagesList()
        {
            List<SqlParameter> SqlParameters = new List<SqlParameter>();

            // The parameter list is empty because the procedure takes no arguments.
            return Execute_GetList("UmpGetDcfuExchangePackagesList", SqlParameters);
        }
    }

    public class DcfuExchangePackageMaterializator : MaterializatorBase<DcfuExchangePackage>
    {
        /// <summary>
        /// Maps the current reader row to a DcfuExchangePackage with ReadObject.
        /// </summary>
        protected override DcfuExchangePackage ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<DcfuExchangePackage>();
        }
    }

    #endregion protected methods

}
