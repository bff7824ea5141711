namespace DAL
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using Common;
    using Common.Enums;
    using Entities;
    using Entities.Zone;
    using System.Data.SqlClient;

    /// <summary>
    /// Class representing DAL for Zone.
    /// </summary>
    public sealed class ZoneDAL : ItemDAO<ZoneEntity, ZoneMaterializator>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ZoneDAL" /> class.
        /// </summary>
        private ZoneDAL()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static ZoneDAL Instance
        {
            get
            {
                return ZoneDALCreator.instance;
            }
        }

        /// <summary>
        /// DAL method for Adding a zone.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="userSid">The user unique ID.</param>
        /// <returns>
        /// EDBResult.
        /// </returns>
        public EDBResult Add(
            ref ZoneEntity item, 
            string userSid)
        {
            // The output id comes first and the error code last, because after the call they are
            // read back by position: index 0 and Count - 1.
            var paramList = new List<SqlParameter>();
            paramList.AddOutputParameter("@zone_id", SqlDbType.Int, 0);
            paramList.AddInputParameter("@zonename", SqlDbType.VarChar, item.Name);
            paramList.AddInputParameter("@zonedesc", SqlDbType.VarChar, item.Desc);
            paramList.AddInputParameter("@zonetype_id", SqlDbType.Int, item.TypeID);
            paramList.AddInputParameter("@zoneparent_id", SqlDbType.Int, item.ParentID);
            paramList.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);
            paramList.AddOutputParameter("@error_code", SqlDbType.Int);

            Log.Info($"Adding zone, zonename is: {item.Name}");

            this.Execute_StoredProcedure("UmpAddZone", paramList);

            // The last parameter is @error_code. Its value is cast straight to EDBResult, so a
            // null value from the procedure would throw here.
            var result = (EDBResult)paramList[paramList.Count - 1].Value;

            if (result == EDBResult.SUCCESS)
            {
                // The new id is written into the caller's entity only on success. On any other
                // result, item.ID keeps its previous value.
                item.ID = (int)paramList[0].Value;
            }

            return result;
        }

        public void AddZonesRules(int productId, string serverName, string[] tenants)
        {
            // Without a server row for this product and name, nothing is sent to the database and
            // the call returns silently.
            var serverId = ServerDAL.Instance.GetServersByProductAndName(productId, serverName);
            if (!serverId.HasValue)
            {
                return;
            }

            var sb = new StringBuilder();
            // A session temp table hands the tenant list to UmpAddTenantZones. That procedure has
            // no parameters, so it has to read #tenantzonetoprocess from the same connection.
            sb.AppendLine($"CREATE TABLE #tenantzonetoprocess(server_id INT, tenantname VARCHAR(255) )");
            var values = new StringBuilder();
            values.AppendLine("INSERT INTO #tenantzonetoprocess");

            bool isFirst = true;
            foreach (var item in tenants)
            {
                // Blank or whitespace tenant names are skipped. If every entry is skipped, nothing
                // is sent to the database.
                if (String.IsNullOrWhiteSpace(item)) continue;

                if (!isFirst)
                {
                    values.Append(" UNION ALL ");
                }
                else
                {
                    isFirst = false;
                }
                // Single quotes are doubled so the name stays inside its SQL literal. For example,
                // O'Neil becomes 'O''Neil'.
                var tenantName = item.Replace("'", "''");
                values.Append($"SELECT {serverId.Value}, '{tenantName}'");
            }
            if (isFirst)
            {
                return;
            }
            sb.AppendLine(values.ToString());
            sb.AppendLine($"EXEC UmpAddTenantZones");
            // The table is dropped explicitly, so a pooled connection that is reused does not
            // carry #tenantzonetoprocess into the next batch.
            sb.AppendLine("DROP TABLE #tenantzonetoprocess");

            Log.Debug(sb.ToString());

            var query = DbHelper.CreateSqlCommand(DbHelper.GetConnection(), sb.ToString());

            // The connection is opened here and closed in finally, so it is released even when
            // ExecuteNonQuery throws.
            query.Connection.Open();
            try
            {
                query.ExecuteNonQuery();
            }
            finally
            {
                query.Connection.Close();
            }
        }

        /// <summary>
        /// Matching on product name is exact and case-sensitive. Unknown products, and servers with
        /// no backup product, get the generic description.
        /// </summary>
        private string GetAutoZoneDescription(int serverId)
        {
            var backupProduct = BackupProductDAL.Instance.GetBackupProductByServerId(serverId);
            if (backupProduct != null)
            {
                switch(backupProduct.ProductName)
                {
                    case "AcronisCyberCloud":
                        return "Acronis Cyber Cloud Tenant";
                    case "VeeamSPC":
                        return "Veeam VSPC Tenant";

                }
            }

            return "Auto Zone Tenant";
        }

        /// <summary>
        /// Zones are added one stored procedure call per tenant, with no transaction. Earlier
        /// tenants stay added if a later call throws.
        /// </summary>
        public Dictionary<string, int> AddZones(int serverId, string[] tenants, string userSid)
        {
            // The description is resolved once, because every zone created in this call belongs to
            // the same server.
            var strDesc = GetAutoZoneDescription(serverId);

            var res = new Dictionary<string, int>();
            for (int i = 0; i < tenants.Length; i++)
            {
                var paramList = new List<SqlParameter>();
                paramList.AddOutputParameter("@zone_id", SqlDbType.Int, 0);
                paramList.AddInputParameter("@zonename", SqlDbType.VarChar, tenants[i]);
                paramList.AddInputParameter("@description", SqlDbType.VarChar, strDesc);
                paramList.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);
                paramList.AddOutputParameter("@error_code", SqlDbType.Int);

                this.Execute_StoredProcedure("UmpAddAutoZone", paramList);
                // The id is recorded before the result is checked, so failed tenants are still in
                // the dictionary, holding whatever id the procedure returned. A repeated tenant
                // name overwrites its earlier entry.
                res[tenants[i]] = (int)paramList[0].Value;

                // A failure is only logged and the loop continues. Callers must check the ids
                // themselves.
                var result = (EDBResult)paramList[paramList.Count - 1].Value;

                if (result != EDBResult.SUCCESS)
                {
                    Log.Info($"Fail adding zone, zonename is: {tenants[i]}");
                }
            }
            return res;
        }

        public string[] GetTenants(int serverId)
        {
            var tenants = new List<string>();

            // UmpGetTenantZones fills the temp table created in this batch. The rows read back are
            // the ones the batch returns, with a tenantname column.
            var sb = new StringBuilder($"CREATE TABLE #tenantzonetoprocess");
            sb.AppendLine($"( tenantname VARCHAR(255) )");
            sb.AppendLine($"EXEC UmpGetTenantZones @server_id = { serverId}");
            sb.AppendLine("DROP TABLE #tenantzonetoprocess");

            // The reader is disposed, and the connection is closed in finally, so both are
            // released even if reading the rows throws.
            var conn = DbHelper.GetConnection();
            try
            {
                using (var dataReader = DbHelper.ExecuteReaderEx(conn, sb.ToString()))
                {
                    while (dataReader.Read())
                    {
                        var tenantName = dataReader.GetString("tenantname");
                        tenants.Add(tenantName);
                    }
                }
            }
            finally
            {
                conn.Close();
            }

            return tenants.ToArray();
        }

        /// <summary>
        /// DAL method for updating a zone.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="userSid">The user Unique ID.</param>
        public void Update(
            ZoneEntity item,
            string userSid)
        {
            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@zone_id", SqlDbType.Int, item.ID);
            paramList.AddInputParameter("@zonename", SqlDbType.VarChar, item.Name);
            paramList.AddInputParameter("@zonedesc", SqlDbType.VarChar, item.Desc);
            paramList.AddInputParameter("@fqname", SqlDbType.VarChar, item.FqName);
            paramList.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);

            Log.Info($"Updating zone with ID: {item.ID}, zonename is: {item.Name}");

            this.Execute_StoredProcedure("UmpEditZone", paramList);
        }

        /// <summary>
        /// DAL method for deleting a zone.
        /// </summary>
        /// <param name="id">The id of zone to be deleted.</param>
        /// <param name="userSid">The user unique ID.</param>
        public void Delete(
            int id,
            string userSid)
        {
            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@zone_id", SqlDbType.Int, id);
            paramList.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);

            Log.Info($"Deleting zone, zone_id is: {id}");

            this.Execute_StoredProcedure("UmpDeleteZone", paramList);
        }

        /// <summary>
        /// DAL method for getting zones by zone type.
        /// </summary>
        /// <param name="typeId">The id of zone type.</param>
        /// <param name="immediateChildrenOnly">Immediate children or all children.</param>
        /// <returns>
        /// All zones of specified zone type.
        /// </returns>
        public List<ZoneEntity> GetZonesByZoneType(int typeId, bool immediateChildrenOnly)
        {
            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@zoneTypeId", SqlDbType.Int, typeId);
            paramList.AddInputParameter("@immediateChildrenOnly", SqlDbType.Bit, immediateChildrenOnly);

            // When immediateChildrenOnly is true, the result is limited to immediate children.
            // Otherwise all children are returned.
            return this.Execute_GetList("UmpGetZonesByZoneType", paramList);
        }

        public Dictionary<String,int> GetClientCountZonesByZoneType(int typeId)
        {
            var zoneClientCount = new Dictionary<String, int>();
            // The connection is closed in finally, so it is released even if reading the rows
            // throws.
            var conn = DbHelper.GetConnection();
            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@zoneTypeId", SqlDbType.Int, typeId);
            try
            {
                using (var dataReader = DbHelper.ExecuteReaderEx(conn, "UmpGetClientCountZonesByZoneType", paramList))
                {
                    while (dataReader.Read())
                    {
                        var zoneId = dataReader.GetInt32("zone_id");
                        var clientCount = dataReader.GetInt32("clientcount");
                        // Keys are zone ids as strings. Dictionary.Add throws if the procedure
                        // returns the same zone_id twice.
                        zoneClientCount.Add(zoneId.ToString(), clientCount);
                    }
                }
            }
            finally
            {
                conn.Close();
            }
            return zoneClientCount;
        }


        /// <summary>
        /// DAL method for getting zones by parent.
        /// </summary>
        /// <param name="parentID">The id of parent zone.</param>
        /// <returns>
        /// All zone belonging to specified parent.
        /// </returns>
        public List<ZoneEntity> GetZonesByParent(int? parentID)
        {
            var paramList = new List<SqlParameter>();
            // parentID may be null and is passed as the stored procedure parameter.
            paramList.AddInputParameter("@parentZoneId", SqlDbType.Int, parentID);

            return this.Execute_GetList("UmpGetZonesByParentId", paramList);
        }

        /// <summary>
        /// DAL method for getting zones by Id.
        /// </summary>
        /// <param name="id">The id of zone.</param>
        /// <returns>
        /// zone belonging to specified Id.
        /// </returns>
        public ZoneEntity GetZoneById(int id)
        {
            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@zoneId", SqlDbType.Int, id);

            return this.Execute_Get("UmpGetZoneById", paramList);
        }

        /// <summary>
        /// DAL method for getting zone by Name.
        /// </summary>
        /// <param name="fqName">The full qualifiled name of zone.</param>
        /// <returns>
        /// Zone belonging to specified name.
        /// </returns>
        public ZoneEntity GetZoneByName(string fqName)
        {
            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@fqZoneName", SqlDbType.VarChar, fqName);

            return this.Execute_Get("UmpGetZoneByName", paramList);
        }

        /// <summary>
        /// DAL method for getting zones by rule ID.
        /// </summary>
        /// <param name="ruleId">The id of rule.</param>
        /// <returns>
        /// List of Zone belonging to rule.
        /// </returns>
        public List<ZoneEntity> GetZonesByRuleId(int ruleId)
        {
            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@ruleId", SqlDbType.Int, ruleId);

            return this.Execute_GetList("UmpGetZonesByRuleId", paramList);
        }

        /// <summary>
        /// DAL method for getting all zones satisfying search criteria.
        /// </summary>
        /// <param name="filter">Filter string.</param>
        /// <param name="zoneTypeID">zone type.</param>
        /// <returns>
        /// List of zones.
        /// </returns>
        public List<ZoneEntity> SearchZones(string filter, int zoneTypeID)
        {
            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@filter", SqlDbType.VarChar, filter);
            paramList.AddInputParameter("@zoneTypeID", SqlDbType.Int, zoneTypeID);

            return this.Execute_GetList("UmpSearchZones", paramList);
        }

        /// <summary>
        /// DAL method for getting zones by user SID.
        /// </summary>
        /// <param name="sid">SID of user.</param>
        /// <returns>
        /// All zones which users belongs to.
        /// </returns>
        public List<ZoneEntity> GetZonesByUserSid(string sid)
        {
            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@sid", SqlDbType.VarChar, sid);

            return this.Execute_GetList("UmpGetZonesByUserSid", paramList);
        }

        /// <summary>
        /// DAL method for getting zones by local user ID.
        /// </summary>
        /// <param name="user_id">The id of user.</param>
        /// <returns>
        /// All zones which specified user belongs to.
        /// </returns>
        public List<ZoneEntity> GetZonesByZUserId(int user_id)
        {
            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@user_id", SqlDbType.Int, user_id);

            return this.Execute_GetList("UmpGetZonesByZUserId", paramList);
        }

        /// <summary>
        /// METHOD TO SET ZONE LOCKDOWN MODE
        /// </summary>
        /// <param name="level">LOCKDOWN MODE</param>
        public void SetZoneEnforcementLevel(string level)
        {
            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@level", SqlDbType.VarChar, level);

            Log.Debug("SetZoneEnforcementLevel: " + level);

            this.Execute_StoredProcedure("SetZoneEnforcementLevel", paramList);
        }

        public List<ZoneEntity> GetPrimaryZonesByZoneTypeAndClient(int zonetypeId, int clientId)
        {
            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@zonetype_id", SqlDbType.Int, zonetypeId);
            paramList.AddInputParameter("@client_id", SqlDbType.Int, clientId);

            // The log label reuses the SetZoneEnforcementLevel text, although this method runs
            // UmpGetPrimaryZonesByZoneTypeAndClient.
            Log.Debug($"SetZoneEnforcementLevel: {zonetypeId}, {clientId}");

            return Execute_GetList("UmpGetPrimaryZonesByZoneTypeAndClient", paramList);
        }

        public List<int> GetZonesBySid(string userId)
        {
            var paramList = new List<SqlParameter>();
            // The parameter type is inferred from the string value, not set explicitly as in the
            // other methods.
            paramList.Add(new SqlParameter("@UserSid", userId));
            var ds = DbHelper.ExecuteDataSet("GetZonesBySid", paramList);
            var listResult = new List<int>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // The column is parsed through its string form. A NULL zone_id gives an empty
                // string and makes int.Parse throw.
                listResult.Add(int.Parse(row["zone_id"].ToString()));
            }
            return listResult;
        }

        /// <summary>
        /// The nested class holds the static instance, so the singleton is built on first access to
        /// Instance, and the CLR type initializer makes that thread-safe.
        /// </summary>
        private class ZoneDALCreator
        {
            /// <summary>
            /// The instance
            /// </summary>
            internal static readonly ZoneDAL instance = new ZoneDAL();
        }
    }

    /// <summary>
    /// Class representing Zone Materializator.
    /// </summary>
    public class ZoneMaterializator : MaterializatorBase<ZoneEntity>
    {
        /// <summary>
        /// DAL method for Reading objects.
        /// </summary>
        /// <param name="dataReader">The DataReader for reading data.</param>
        /// <returns>
        /// ZoneEntity.
        /// </returns>
        protected override ZoneEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            // Make sure if the order columns are same to the one in Sqlserver !
            return dataReader.ReadObject<ZoneEntity>();
        }
    }
}
