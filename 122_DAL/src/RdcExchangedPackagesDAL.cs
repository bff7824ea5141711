/*
 * Reads RDC exchanged-package records and sends cancel and status-change requests through stored
 * procedures. Reads use the inherited list and single-row helpers, with rows mapped by
 * RdcExchangedPackagesMaterializator. Writes seed @errorcode with Success as the last parameter
 * and return its value read back from the end of the list. The class is reached through a lazily
 * created Instance.
 */
using Common;
using Common.Enums;
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public class RdcExchangedPackagesMaterializator : MaterializatorBase<RdcExchangedPackages>
    {
        protected override RdcExchangedPackages ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<RdcExchangedPackages>();
        }
    }

    public class RdcExchangedPackagesDAL : ItemDAO<
    RdcExchangedPackages,
        RdcExchangedPackagesMaterializator>
    {
        protected RdcExchangedPackagesDAL()
            : base()
        {
        }

        public static RdcExchangedPackagesDAL Instance
        {
            get
            {
                if (RdcExchangedPackagesDAL._instance == null)
                {
                    RdcExchangedPackagesDAL._instance = new RdcExchangedPackagesDAL();
                }
                return (RdcExchangedPackagesDAL)RdcExchangedPackagesDAL._instance;
            }
        }

        /// <summary>
        /// Sends no parameters, so every row the procedure returns is listed.
        /// </summary>
        public List<RdcExchangedPackages> GetPackagesList()
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            return this.Execute_GetList("UmpGetExchangedPackagesList", parameters);
        }

        public RdcExchangedPackages GetPackageByExchangedPackageId(int exchangedPackageId)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // The name here is @exchangePackageId, while CancelPackage sends @exchangedPackageId;
            // each must match its own procedure's declaration.
            parameters.AddInputParameter("@exchangePackageId", SqlDbType.Int, exchangedPackageId);

            return this.Execute_Get("GetExchangedPackageById", parameters);
        }

        /// <summary>
        /// Looks up the exchange of one package to one destination host node by passing both ids.
        /// </summary>
        public RdcExchangedPackages GetByPackageIdAndDestinationHost(int packageId, int destinationHostNodeId)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@packageId", SqlDbType.Int, packageId);
            parameters.AddInputParameter("@destinationHostNodeId", SqlDbType.Int, destinationHostNodeId);

            return this.Execute_Get("GetExchangedPackageByIds", parameters);
        }

        /// <summary>
        /// Cancel exchange package so it can no longer be processed by DCFU
        /// </summary>
        /// <param name="exchangePackageId"></param>
        /// <returns></returns>
        public EDBResult CancelPackage(int exchangePackageId)
        {
            // Returns the procedure's @errorcode, which stays Success unless the procedure writes
            // another code.
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@exchangedPackageId", SqlDbType.Int, exchangePackageId);

            parameters.AddInputOutputParameter("@errorcode", SqlDbType.Int, (int)EDBResult.Success);

            this.Execute_StoredProcedure("UmpCancelPackage", parameters);

            EDBResult res = (EDBResult)parameters[parameters.Count - 1].Value;

            return res;
        }

        /// <summary>
        /// Sends a status-change request for a destination host. The action enum goes as its int
        /// value, so renumbering ERemoteDcsActionType changes what the procedure receives.
        /// </summary>
        public EDBResult PushChangeRdcsStatusNotification(int destinationHostNodeId, ERemoteDcsActionType remoteDcsActionType, string userSid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@destinationHostNodeId", SqlDbType.Int, destinationHostNodeId);
            parameters.AddInputParameter("@actionType", SqlDbType.Int, (int)remoteDcsActionType);
            parameters.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);
            parameters.AddInputOutputParameter("@errorcode", SqlDbType.Int, (int)EDBResult.Success);
            Execute_StoredProcedure("UmpPushChangeRdcsStatusNotification", parameters);
            // The last parameter is @errorcode, so any parameter added later must go before it.
            return (EDBResult)parameters[parameters.Count - 1].Value;
        }
    }
}
