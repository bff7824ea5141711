/*
 * Passes server schedule lookups, filtered by command type, straight to the data layer, either for
 * one server or for several server ids at once, and changes nothing on the way.
 */
using Entities;
using DAL;
using System.Collections.Generic;

namespace BLL
{
    public class ServerScheduleBLL
    {
        public static List<ServerSchedule> GetServerSchedule(int serverId, string commandType)
        {
            return ServerScheduleDAL.Instance.GetServerSchedule(serverId, commandType);
        }

        public static List<ServerSchedule> GetServerSchedulesByServerIds(string commandType, params int[] serverIds)
        {
            return ServerScheduleDAL.Instance.GetServerSchedulesByServerIds(commandType, serverIds);
        }
    }
}
