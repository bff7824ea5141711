/*
 * Reads schedule rows for servers through the UmpSelectServerSchedule stored procedure, filtered
 * by command type. GetServerSchedule fetches the rows for one server.
 * GetServerSchedulesByServerIds calls it once per id and concatenates the results in id order, so
 * n ids cost n procedure calls. A null or empty id list yields null rather than an empty list.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Entities;

namespace DAL
{
    public class ServerScheduleDAL : ItemDAO<ServerSchedule, ServerScheduleMaterializator>
    {
        protected ServerScheduleDAL() {}

        public static ServerScheduleDAL Instance => (ServerScheduleDAL)(_instance ?? (_instance = new ServerScheduleDAL()));

        public List<ServerSchedule> GetServerSchedule(int serverId, string commandType)
        {
            var sqlParameters = new List<SqlParameter>();
            sqlParameters.AddInputParameter("@server_id", SqlDbType.Int, serverId);
            sqlParameters.AddInputParameter("@command_type", SqlDbType.VarChar, commandType);
            return Execute_GetList("UmpSelectServerSchedule", sqlParameters);
        }

        public List<ServerSchedule> GetServerSchedulesByServerIds(string commandType, params int[] serverIds)
        {
            if (serverIds == null || serverIds.Length == 0) return null;

            var serversSchedules = new List<ServerSchedule>();
            for (int i = 0; i < serverIds.Length; i++)
            {
                serversSchedules.AddRange(GetServerSchedule(serverIds[i], commandType));
            }

            return serversSchedules;
        }
    }
}
