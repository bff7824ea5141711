/*
 * Adds, edits, deletes and lists server groups through stored procedures on one shared instance,
 * and logs each write. Add reports its outcome as an EDBResult read from an output parameter and
 * copies the new id onto the item only on success. A separate lookup builds SQL text to find the
 * groups of given servers, including servers that have no group.
 */
namespace DAL
{
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using Common;
	using Common.Enums;
	using Entities;

	public sealed class ServerGroupDAL : ItemDAO<ServerGroup, ServeGroupMaterializator>
	{
		private static class ServerGroupDALCreator
		{
			internal static readonly ServerGroupDAL instance = new ServerGroupDAL();
		}

		private ServerGroupDAL()
		{
		}

		public static ServerGroupDAL Instance
		{
			get { return ServerGroupDALCreator.instance; }
		}

		public EDBResult Add(ref ServerGroup item)
		{
			EDBResult result;

			var parameters = new List<SqlParameter>();
			// The new id comes back at index 0 and the error code is added last; both reads below
			// depend on this order.
			parameters.AddOutputParameter("@servergroup_id", SqlDbType.Int, 0);
			parameters.AddInputParameter("@servergroupname", SqlDbType.VarChar, item.Name);
			parameters.AddInputParameter("@servergroupdesc", SqlDbType.VarChar, item.Desc);
			parameters.AddOutputParameter("@error_code", SqlDbType.Int);
            Log.Info("Adding servergroup, servergroupname is: " + item.Name);
			Execute_StoredProcedure("UmpAddServerGroup", parameters);

			// Any result other than SUCCESS leaves item.ID unchanged.
			result = (EDBResult)parameters[parameters.Count - 1].Value;
			if (result == EDBResult.SUCCESS)
			{
				item.ID = (int)parameters[0].Value;
			}

			return result;
		}

		public void Update(ServerGroup item)
		{

			var parameters = new List<SqlParameter>();
			parameters.AddInputParameter("@servergroup_id", SqlDbType.Int, item.ID);
			parameters.AddInputParameter("@servergroupname", SqlDbType.VarChar, item.Name);
			parameters.AddInputParameter("@servergroupdesc", SqlDbType.VarChar, item.Desc);
            Log.Info(
                "Updating servergroup with ID: " + item.ID.ToString() +
                ", servergroupname is: " + item.Name
            );
			Execute_StoredProcedure("UmpEditServerGroup", parameters);
		}

		public void Delete(List<int> groupIds)
		{
			var parameters = new List<SqlParameter>();
			// Makes one procedure call per id. An empty list makes no calls, and if a later call
			// throws, the earlier deletions have already run.
			foreach (var groupId in groupIds)
			{
				parameters.AddInputParameter("@servergroup_id", SqlDbType.Int, groupId);
                Log.Info("Deleting servergroup, servergroup_id is: " + groupId.ToString());
				Execute_StoredProcedure("UmpDeleteServerGroup", parameters);

				// The list is cleared so the next call carries only its own @servergroup_id
				// instead of one accumulated per id.
				parameters.Clear();
			}
		}

		public ServerGroup GetServeGroupById(int groupId)
		{
			var parameters = new List<SqlParameter>();
			parameters.AddInputParameter("@groupId", SqlDbType.Int, groupId);

			return Execute_Get("UmpGetServerGroupById", parameters);
		}

		public List<ServerGroup> GetServerGroupList()
		{
			var parameters = new List<SqlParameter>();

			return Execute_GetList("UmpSelectServerGroupList", parameters);
		}

		public List<ServerGroup> GetServerGroupsByServerIds(params int[] serverIds)
		{
			// Null or empty input returns null rather than an empty list.
			if (serverIds == null || serverIds.Length == 0)
                return null;

			// The LEFT JOINs keep servers with no group, reported as id 0, 'Unassigned' and an
			// empty description. A server in two groups yields two rows, and two servers in one
			// group repeat that group. NOLOCK reads without shared locks, so uncommitted rows can
			// appear.
			var sql = @"
                        SELECT ISNULL(sg.servergroup_id, 0) AS servergroup_id, ISNULL(sg.servergroupname, 'Unassigned') AS servergroupname,  ISNULL(sg.servergroupdesc, '') AS servergroupdesc
                        FROM dbo.servers s WITH (NOLOCK)
                        LEFT JOIN dbo.servertoservergroup ssg WITH (NOLOCK) ON s.server_id = ssg.server_id
                        LEFT JOIN dbo.servergroup sg WITH (NOLOCK) ON ssg.servergroup_id = sg.servergroup_id
                        WHERE s.server_id in ({0})";

			// The ids are formatted into the IN clause text instead of being passed as parameters.
			return Execute_GetList(string.Format(sql, serverIds.ArrayOfIntegersToString()));
		}
	}
}
