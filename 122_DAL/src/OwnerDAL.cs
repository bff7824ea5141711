/*
 * Reads owner records, by id or as a full list, through stored procedures, with rows mapped by
 * OwnerMaterializator. The single OwnerDAL lives in a nested holder class that the runtime
 * initializes once, on the first use of Instance.
 */
using Common;
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public class OwnerMaterializator : MaterializatorBase<Owner>
    {
        protected override Owner ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Owner>();
        }
    }

    public sealed class OwnerDAL : ItemDAO<Owner, OwnerMaterializator>
    {
        private OwnerDAL() : base()
        {
        }

        public static OwnerDAL Instance
        {
            get
            {
                return OwnerDALCreator.instance;
            }

        }

        public Owner GetOwnerById(int id)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@ownerId", SqlDbType.Int, id);
            Log.Info("Retrieving owner with ID: " + id);
            return this.Execute_Get("UmpGetOwnerById", parameters);
        }

        public List<Owner> GetOwners()
        {
            return this.Execute_GetList("UmpGetOwners");
        }

        /// <summary>
        /// The explicit static constructor keeps the runtime from initializing the field early, so
        /// the OwnerDAL is built only when Instance first reads it.
        /// </summary>
        private class OwnerDALCreator
        {
            static OwnerDALCreator() { }

            internal static readonly OwnerDAL instance = new OwnerDAL();
        }
    }
}
