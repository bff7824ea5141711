/*
 * Looks up one owner by id, or all owners, through stored procedures. The single instance lives in
 * a static readonly field of a nested creator class, so the runtime builds it once, when Instance
 * first touches that class.
 */
using Common;
using Common.Enums;
using Entities;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL
{
    public sealed class OwnerDAL : ItemDAO<Owner, OwnerMaterializator>
    {

        #region constructor


        private OwnerDAL()
        {

        }

        #endregion constructor

        #region Properties

        public static OwnerDAL Instance
        {
            get
            {
                return OwnerDALCreator.instance;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Logs the id, then returns whatever Execute_Get materializes from UmpGetOwnerById.
        /// </summary>
        public Owner GetOwnerById(int id)
        {
            List<SqlParameter> SqlParameters = new List<SqlParameter>();
            SqlParameters.AddInputParameter("@ownerId", System.Data.SqlDbType.Int, id);
            Log.Info("Retrieving owner with ID: " + id.ToString());
            var owner = Execute_Get("UmpGetOwnerById", SqlParameters);
            return owner;
        }

        public List<Owner> GetOwners()
        {
            return Execute_GetList("UmpGetOwners");
        }
        #endregion Methods

        #region Nested Classes

        private class OwnerDALCreator
        {
            #region Constructors

            /// <summary>
            /// An explicit static constructor keeps the type from being marked beforefieldinit. As
            /// a result, the field initializer runs on first access to OwnerDALCreator rather than
            /// at an earlier point the runtime chooses.
            /// </summary>
            static OwnerDALCreator() { }

            public OwnerDALCreator() { }

            #endregion Constructors

            #region Methods

            internal static readonly OwnerDAL instance = new OwnerDAL();

            #endregion Methods
        }

        #endregion Nested Classes
    }

    #region Materializator

    public class OwnerMaterializator : MaterializatorBase<Owner>
    {
        /// <summary>
        /// Maps the current reader row to an Owner with ReadObject.
        /// </summary>
        protected override Owner ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Owner>();
        }
    }

    #endregion Materializator
}
