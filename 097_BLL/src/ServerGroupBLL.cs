/*
 * Creates, updates and deletes server groups through the data layer and records an audit entry for
 * each change. Each write comes before its audit: Add audits only on Success, and Update reads the
 * old group before writing so it can compare fields. Delete audits each id after one bulk delete.
 * The reads are pass-throughs, apart from GetServerGroupsByIds, which fetches groups one at a
 * time.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using DAL;
using Entities;

namespace BLL
{
    public class ServerGroupBLL
    {
        /// <summary>
        /// servergroup is passed by ref, so the id the data layer assigns is available for the
        /// audit and to the caller.
        /// </summary>
        public static EDBResult Add(ref ServerGroup servergroup, string userSid)
        {
            var result = ServerGroupDAL.Instance.Add(ref servergroup);

            if (result != EDBResult.Success)
                return result;

            // Create entries have null old values.
            var changes = new List<AuditLogChange>()
            {
                new AuditLogChange("dbo.servergroup.servergroup_id", "Server Group ID", servergroup.ID.ToString(), null),
                new AuditLogChange("dbo.servergroup.servergroupname", "Server Group Name", servergroup.Name, null),
                new AuditLogChange("dbo.servergroup.servergroupdesc", "Server Group Description", servergroup.Desc, null)
            };
            AuditLogBLL.AddAuditLogEntry(userSid, EAuditLogActionType.Create, EAuditLogEntityType.ServerGroups, servergroup.ID, changes);

            return result;
        }

        public static void Update(ServerGroup servergroup, string userSid)
        {
            // The old group is read before the update so the comparison uses the stored values.
            var oldServerGroup = GetServeGroupById(servergroup.ID);
            ServerGroupDAL.Instance.Update(servergroup);

            var changes = new List<AuditLogChange>();

            // Only name and description are compared, so an update that changes neither writes no
            // audit entry.
            if (servergroup.Name != oldServerGroup.Name)
                changes.Add(new AuditLogChange("dbo.servergroup.servergroupname", "Server Group Name", servergroup.Name, oldServerGroup.Name));

            if (servergroup.Desc != oldServerGroup.Desc)
                changes.Add(new AuditLogChange("dbo.servergroup.servergroupdesc", "Server Group Description", servergroup.Desc, oldServerGroup.Desc));

            if (changes.Any())
                AuditLogBLL.AddAuditLogEntry(userSid, EAuditLogActionType.Update, EAuditLogEntityType.ServerGroups, servergroup.ID, changes);
        }

        public static void Delete(List<int> groupIds, string userSid)
        {
            ServerGroupDAL.Instance.Delete(groupIds);

            // Each deleted id gets its own entry, with the id as both the new and the old value.
            foreach (var groupId in groupIds)
                AuditLogBLL.AddAuditLogEntry(userSid, EAuditLogActionType.Delete, EAuditLogEntityType.ServerGroups, groupId, new List<AuditLogChange>()
                {
                    new AuditLogChange("dbo.servergroup.servergroup_id", "Server Group ID", groupId.ToString(), groupId.ToString())
                });
        }

        public static ServerGroup GetServeGroupById(int groupId)
        {
            return ServerGroupDAL.Instance.GetServeGroupById(groupId);
        }

        public static List<ServerGroup> GetServerGroupsByIds(List<int> groupIds)
        {
            List<ServerGroup> serverGroup = new List<ServerGroup>();
            // Makes one data-layer call per id and keeps the input order. Whatever
            // GetServeGroupById returns for an unknown id is added as it is.
            foreach (int grouId in groupIds)
            {
                serverGroup.Add(GetServeGroupById(grouId));
            }

            return serverGroup;
        }

        public static List<ServerGroup> GetServerGroupList()
        {
            return ServerGroupDAL.Instance.GetServerGroupList();
        }

        public static List<ServerGroup> GetServerGroupsByServerIds(params int[] serverIds)
        {
            return ServerGroupDAL.Instance.GetServerGroupsByServerIds(serverIds);
        }
    }
}
