namespace DAL
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Entities.Zone;
    using System.Data.SqlClient;

    /// <summary>
    /// Class representing DAL for Zone Type.
    /// </summary>
    public sealed class ZoneTypeDAL : ItemDAO<ZoneTypeEntity, ZoneTypeMaterializator>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ZoneTypeDAL" /> class.
        /// </summary>
        private ZoneTypeDAL()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static ZoneTypeDAL Instance
        {
            get
            {
                return Nested.instance;
            }
        }

        /// <summary>
        /// DAL method for getting zone type by Id.
        /// </summary>
        /// <param name="id">The id of zone type.</param>
        /// <returns>
        /// Zone type belonging to specified Id.
        /// </returns>
        public ZoneTypeEntity GetZoneTypeById(int id)
        {
            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@Id", SqlDbType.Int, id);

            return Execute_Get("UmpGetZoneTypeById", paramList);
        }

        /// <summary>
        /// DAL method for getting zone type by name.
        /// </summary>
        /// <param name="name">The name of zone type.</param>
        /// <returns>
        /// Zone type belonging to specified name.
        /// </returns>
        public ZoneTypeEntity GetZoneTypeByName(string name)
        {
            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@name", SqlDbType.VarChar, name);

            return Execute_Get("UmpGetZoneTypeByName", paramList);
        }

        /// <summary>
        /// DAL method for getting all zone types.       
        /// </summary>
        /// <returns>
        /// List of all zone types.
        /// </returns>
        public List<ZoneTypeEntity> GetZoneTypes()
        {
            var paramList = new List<SqlParameter>();

            return Execute_GetList("UmpGetZoneTypes", paramList);
        }

        /// <summary>
        /// DAL method for adding a zone type.
        /// </summary>
        /// <param name="item">The zone type.</param>
        /// <param name="userSid">User SID.</param>
        public void Add(ZoneTypeEntity item, string userSid)
        {
            var paramList = new List<SqlParameter>();
            paramList.AddOutputParameter("@zonetype_id", SqlDbType.Int, 0);
            paramList.AddInputParameter("@maxdepth", SqlDbType.Int, item.MaxDepth);
            paramList.AddInputParameter("@cardinality", SqlDbType.Int, item.Cardinality);
            paramList.AddInputParameter("@zonetypename", SqlDbType.VarChar, item.Name);
            paramList.AddInputParameter("@zonetypedesc", SqlDbType.VarChar, item.Description);
            // The image parameter is added with no value.
            paramList.AddInputParameter("@zonetypeimage", SqlDbType.Image, null);
            paramList.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);

            this.Execute_StoredProcedure("UmpAddZoneType", paramList);
        }


        /// <summary>
        /// A single stored procedure call applies the type edits and the zone inserts, edits and
        /// deletes together, passed as table-valued parameters.
        /// </summary>
        public void AddorUpdateAll(ZoneTypeEntity item, List<ZoneEntity> zonesToInsert, List<ZoneEntity> zonesToEdit, List<int> zonesToDelete, string userSid)
        {
            DataTable insert = ZoneEntity.GetZoneDT(zonesToInsert);
            DataTable update = ZoneEntity.GetZoneDT(zonesToEdit);
            // A null zonesToDelete list reaches ToIdTable as a null array instead of throwing
            // here.
            DataTable delete = Common.Utils.ToIdTable(zonesToDelete?.ToArray());

            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@zonetype_id", SqlDbType.Int, item.ID);
            paramList.AddInputParameter("@zonetypename", SqlDbType.VarChar, item.Name);
            paramList.AddInputParameter("@zonetypedesc", SqlDbType.VarChar, item.Description);
            paramList.AddInputParameter("@cardinality", SqlDbType.Int, item.Cardinality);
            paramList.AddInputParameter("@zonesToInsert", SqlDbType.Structured, insert);
            paramList.AddInputParameter("@zonesToEdit", SqlDbType.Structured, update);
            paramList.AddInputParameter("@zonesToDelete", SqlDbType.Structured, delete);
            paramList.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);

            this.Execute_StoredProcedure("UmpUpdateAllZoneType", paramList);
        }
        /// <summary>
        /// DAL method for updating a zone type.
        /// </summary>
        /// <param name="item">The zone type to be updated.</param>
        /// <param name="userName">The username.</param>
        public void Update(ZoneTypeEntity item, string userName)
        {
            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@zonetype_id", SqlDbType.Int, item.ID);
            paramList.AddInputParameter("@zonetypename", SqlDbType.VarChar, item.Name);
            paramList.AddInputParameter("@zonetypedesc", SqlDbType.VarChar, item.Description);
            // Cardinality is passed as VarChar here, while Add and AddorUpdateAll pass it as Int.
            paramList.AddInputParameter("@cardinality", SqlDbType.VarChar, item.Cardinality);
            // This procedure takes a user name, not the user SID used by the other write methods.
            paramList.AddInputParameter("@username", SqlDbType.VarChar, userName);

            this.Execute_StoredProcedure("UmpUpdateZoneType", paramList);
        }

        /// <summary>
        /// DAL method for deleting a zone type.
        /// </summary>
        /// <param name="id">The id of zone type to be deleted.</param>
        /// <param name="userSid">User SID.</param>
        public void Delete(int id, string userSid)
        {
            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@zoneType_id", SqlDbType.Int, id);
            paramList.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);

            this.Execute_StoredProcedure("UmpDeleteZoneType", paramList);
        }

        /// <summary>
        /// The static field is initialized lazily on first access to Instance, and the CLR type
        /// initializer makes that thread-safe.
        /// </summary>
        private class Nested
        {
            /// <summary>
            /// The instance
            /// </summary>
            internal static readonly ZoneTypeDAL instance = new ZoneTypeDAL();
        }
    }

    /// <summary>
    /// Class representing Zone Type Materializator.
    /// </summary>
    public class ZoneTypeMaterializator : MaterializatorBase<ZoneTypeEntity>
    {
        /// <summary>
        /// DAL method for Reading objects.
        /// </summary>
        /// <param name="dataReader">The DataReader for reading data.</param>
        /// <returns>
        /// ZoneTypeEntity.
        /// </returns>
        protected override ZoneTypeEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            // Make sure if the order columns are same to the one in Sqlserver !
            return dataReader.ReadObject<ZoneTypeEntity>();
        }
    }
}
