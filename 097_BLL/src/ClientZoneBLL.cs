using System.Collections.Generic;
using System.Linq;
using DAL;
using Entities;
using Common.Enums;
using System.Security.Principal;
using BLL.Reports;

namespace BLL
{
    public class ClientZoneBLL
    {
        /// <summary>
        /// Returns list of zones belong to specified clients. Zone just instantiates Id and Name fields.
        /// If specified clients aren't assigned to any zone, returns empty list.
        /// </summary>
        /// <param name="clientIds">List of client's ids</param>
        public static List<ClientZone> GetZonesAssignedToClients(int[] clientIds, bool unzonedClientsVisible, WindowsIdentity securityContext)
        {
            Dictionary<string, QueryCriteriaItem> queryCriteria = new Dictionary<string, QueryCriteriaItem>();

            if (clientIds != null && clientIds.Length > 0)
            {
                QueryCriteriaItem criteriaItem = new QueryCriteriaItem();
                criteriaItem.Values.AddRange(clientIds.Cast<object>());
                queryCriteria.Add("BackupClients", criteriaItem);
                // The system account sees all zones; any other identity is limited to its own sid
                // and groups.
                if (securityContext != null && securityContext.IsSystem == false)
                {
                    criteriaItem = new QueryCriteriaItem();
                    criteriaItem.Values.Add(securityContext.User.Value);
                    var securityGroups = new Entities.Reports.ReportSecurityContext(securityContext).Groups;
                    if (securityGroups != null) criteriaItem.Values.AddRange(securityGroups.ConvertAll(itemQ => (object)itemQ));

                    queryCriteria.Add("UserSid", criteriaItem);
                }
            }

            CriteriaMetadataBLL.AddCriteriaForShowingUnzonedClients(queryCriteria, unzonedClientsVisible);
            return ClientZonesDAL.Instance.GetZonesAssignedToClients(queryCriteria);
        }
    }
}
