/*
 * Returns the client views of one server, limited by the SIDs the given Windows identity is
 * allowed, which are handed to the data layer as an XML string.
 */
using System.Collections.Generic;
using System.Security.Principal;

using DAL;
using Entities;

namespace BLL
{
    public class ClientViewBLL
    {
        public static List<ClientView> GetClientViewList(int serverId, WindowsIdentity securityContext)    
        {
            return ClientViewDAL.Instance.GetClientViewList(serverId, BLL.Group.GroupBLL.GetAllowedSIDSForCurrentUserAsXmlString(securityContext));
        }
    }
}
