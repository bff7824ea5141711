/*
 * Lists server views for a Windows user by turning the user's allowed SIDs into an XML string and
 * passing that to the data layer as the filter.
 */
using System.Collections.Generic;
using Entities;
using System.Security.Principal;

namespace BLL
{
    public class ServerViewBLL
    {
        public static List<ServerView> GetServerViewList(WindowsIdentity securityContext)
        {
            return DAL.ServerViewDAL.Instance.GetServerViewList(Group.GroupBLL.GetAllowedSIDSForCurrentUserAsXmlString(securityContext));
        }
    }
}
