/*
 * Builds the named criteria dictionary that AssignedItemDAL uses to read and save items assigned
 * to backup clients. Client ids go under "BackupClients". The reader adds a "UserSid" entry for
 * non-system callers, plus whatever the unzoned-clients helper contributes. The saver adds one
 * "Assign_" or "Unassign_" entry per item type, each holding item ids.
 */
using System;
using DAL;
using System.Collections.Generic;
using Entities;
using Common.Enums;
using System.Security.Principal;
using BLL.Reports;
using System.Linq;

namespace BLL
{
    public class AssignedItemBLL
    {
        public static List<AssignedItem> GetItemsAssignedToClients(EAssignItemType type, int[] clientIds, bool unzonedClientsVisible, WindowsIdentity securityContext)
        {
            var queryCriteria = new Dictionary<string, QueryCriteriaItem>();

            // Without client ids, neither the client filter nor the user filter is added, so only
            // what AddCriteriaForShowingUnzonedClients adds reaches the DAL.
            if (clientIds != null && clientIds.Length > 0)
            {
                QueryCriteriaItem criteriaItem = new QueryCriteriaItem();
                criteriaItem.Values.AddRange(clientIds.Cast<object>());
                queryCriteria.Add("BackupClients", criteriaItem);

                // The user filter holds the caller's SID followed by any group values from
                // ReportSecurityContext. A system identity or a null context skips it, and it is
                // only ever added alongside client ids.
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
            return AssignedItemDAL.Instance.GetItemsAssignedToClients(type, queryCriteria);
        }

        /// <summary>
        /// Sends all changes in one DAL call; with no client ids and no non-empty lists, the
        /// dictionary handed to the DAL is empty.
        /// </summary>
        public static void SaveItemsAssignedToClients(int[] clientIds, Dictionary<string, List<AssignedItem>> assignedItems, Dictionary<string, List<AssignedItem>> unassignedItems)
        {
            var queryCriteria = new Dictionary<string, QueryCriteriaItem>();

            if (clientIds != null && clientIds.Length > 0)
            {
                QueryCriteriaItem criteriaItem = new QueryCriteriaItem();
                criteriaItem.Values.AddRange(clientIds.Cast<object>());
                queryCriteria.Add("BackupClients", criteriaItem);
            }

            // Keys are the enum member names, so lists stored under any other key are ignored, and
            // empty lists add no criterion. Example: assignedItems["X"] holding ids 4 and 7, where
            // X is a member name, becomes "Assign_X" with values 4 and 7.
            foreach (var t in Enum.GetNames(typeof(EAssignItemType)))
            {
                if (assignedItems != null && assignedItems.ContainsKey(t) && assignedItems[t].Count > 0)
                {
                    QueryCriteriaItem criteriaItem = new QueryCriteriaItem();
                    criteriaItem.Values.AddRange(assignedItems[t].Select(elem => elem.Id).Cast<object>());
                    queryCriteria.Add("Assign_" + t, criteriaItem);
                }
                if (unassignedItems != null && unassignedItems.ContainsKey(t) && unassignedItems[t].Count > 0)
                {
                    QueryCriteriaItem criteriaItem = new QueryCriteriaItem();
                    criteriaItem.Values.AddRange(unassignedItems[t].Select(elem => elem.Id).Cast<object>());
                    queryCriteria.Add("Unassign_" + t, criteriaItem);
                }
            }

            AssignedItemDAL.Instance.SaveItemsAssignedToClients(queryCriteria);
        }
    }
}
