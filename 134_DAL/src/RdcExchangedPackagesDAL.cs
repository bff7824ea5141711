/*
 * Reads exchanged-package rows and runs two write procedures for RDC exchanges, all through the
 * inherited stored-procedure helpers. Lookups return RdcExchangedPackages objects built by
 * RdcExchangedPackagesMaterializator. The write methods return the int left in their final
 * @errorcode parameter, cast to Common.Enums.EDBResult. Instance creates the single object lazily
 * and keeps it in the inherited _instance field.
 */
using System.Collections.Generic;

using Entities;

using System.Data.SqlClient;

namespace DAL
{
    public class RdcExchangedPackagesDAL : ItemDAO<RdcExchangedPackages, RdcExchangedPackagesMaterializator>
    {
        #region Constructor
        protected RdcExchangedPackagesDAL()
        {
        }
        #endregion
        #region Singleton
        /// <summary>
        /// Creates the object on first access and reuses it; the cast is needed because _instance
        /// is declared in the base.
        /// </summary>
        public new static RdcExchangedPackagesDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new RdcExchangedPackagesDAL();

                return (RdcExchangedPackagesDAL)_instance;
            }
        }

        #endregion

        public List<RdcExchangedPackages> GetPackagesList()
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            return Execute_GetList("UmpGetExchangedPackagesList", sqlParameters);
        }

        public RdcExchangedPackages GetPackageByExchangedPackageId(int exchangedPackageId)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();
            // The parameter name here is @exchangePackageId, while CancelPackage sends
            // @exchangedPackageId, and each must match its own procedure's declaration.
            sqlParameters.AddInputParameter("@exchangePackageId", System.Data.SqlDbType.Int, exchangedPackageId);

            return Execute_Get("GetExchangedPackageById",sqlParameters);
        }
        /// <summary>
        /// Looks up the exchange of one package to one destination host, sending both ids together.
        /// </summary>
        public RdcExchangedPackages GetByPackageIdAndDestinationHost(int packageId, int destinationHostNodeId)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();
            sqlParameters.AddInputParameter("@packageId", System.Data.SqlDbType.Int, packageId);
            sqlParameters.AddInputParameter("@destinationHostNodeId", System.Data.SqlDbType.Int, destinationHostNodeId);

            return Execute_Get("GetExchangedPackageByIds", sqlParameters);
        }

        public Common.Enums.EDBResult CancelPackage(int exchangePackageId)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            sqlParameters.AddInputParameter("@exchangedPackageId", System.Data.SqlDbType.Int, exchangePackageId);
            // Kept last because the return statement reads the result by position.
            sqlParameters.AddInputOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);

            Execute_StoredProcedure("UmpCancelPackage", sqlParameters);

            return (Common.Enums.EDBResult)sqlParameters[sqlParameters.Count - 1].Value;
        }


        public Common.Enums.EDBResult PushChangeRdcsStatusNotification(int destinationHostNodeId, Common.Enums.ERemoteDcsActionType remoteDcsActionType, string userSid)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            sqlParameters.AddInputParameter("@destinationHostNodeId", System.Data.SqlDbType.Int, destinationHostNodeId);
            // The enum is sent as its underlying int value.
            sqlParameters.AddInputParameter("@actionType", System.Data.SqlDbType.Int, (int)remoteDcsActionType);
            sqlParameters.AddInputParameter("@userSid", System.Data.SqlDbType.VarChar, userSid);
            sqlParameters.AddInputOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);

            Execute_StoredProcedure("UmpPushChangeRdcsStatusNotification",sqlParameters);

            return (Common.Enums.EDBResult)sqlParameters[sqlParameters.Count - 1].Value;
        }
    }


}
