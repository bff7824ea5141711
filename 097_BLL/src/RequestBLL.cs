/*
 * Looks up requests by id, or by server and command type, by forwarding to RequestDAL.Instance
 * with no checks of its own.
 */
using System.Collections.Generic;
using BLL.Exceptions;
using Common.Enums;
using Common.Constants;
using Entities;
using DAL;

namespace BLL
{
    public class RequestBLL
    {
        public static List<Request> GetRequestsByServerIdAndCommandType(int serverId, string commandType)
        {
            return RequestDAL.Instance.GetRequestsByServerIdAndCommandType(serverId, commandType);
        }

        public static Request GetRequestById (int requestId)
        {
            return RequestDAL.Instance.GetRequestById(requestId);
        }
    }
}
