/*
 * Saves a batch of client ignore ranges through the data layer and then writes audit-log entries
 * for them. The save comes first, so if it throws, no audit entry is written. Entries follow each
 * range's edit state. New and Added ranges log all their fields: New as an Add under entity id 0,
 * and Added as an Edit under its own Id. Deleted ranges log only their record id.
 */
using Common;
using Common.Enums;
using DAL;
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BLL {
    public class ClientIgnoreBLL {
        public static void SetClientIgnores( List<ClientIgnore> ignores, string requestorName, string userSid )
        {
            ClientIgnoreDAL.SetClientIgnores( ignores, requestorName );

            var changeList = new List<AuditLogChange>();
            
            // OrderBy builds a new, stably sorted list, so the caller's list keeps its order.
            // Ranges are sorted by the underlying enum value of EditState.
            ignores = ignores.OrderBy(it => it.EditState).ToList();

            foreach (var ignoreRange in ignores)
            {
                // One change list is reused and emptied for each range, so an entry never carries
                // fields from the previous range.
                changeList.Clear();

                // Ranges in any edit state other than the three handled here get no audit entry.
                switch (ignoreRange.EditState)
                {
                    case EEditState.Added:
                    case EEditState.New:
                        changeList.Add(new AuditLogChange("dbo.backupclientignore.client_id", "Client ID", Utils.GetAuditNullableValue(ignoreRange.ClientId)));
                        changeList.Add(new AuditLogChange("dbo.backupclientignore.backupstartdatetime", "Ignore Start Date", Utils.GetAuditDateValue(ignoreRange.IgnoreStartdatetime)));
                        changeList.Add(new AuditLogChange("dbo.backupclientignore.backupenddatetime", "Ignore End Date", Utils.GetAuditDateValue(ignoreRange.IgnoreEnddatetime)));
                        changeList.Add(new AuditLogChange("dbo.backupclientignore.comment", "Comment", ignoreRange.Comment));
                        changeList.Add(new AuditLogChange("dbo.backupclientignore.onlyignorealerting", "Only Ignore Alerting", ignoreRange.OnlyIgnoreAlerting.ToString()));
                        changeList.Add(new AuditLogChange("dbo.backupclientignore.commitdata", "Commit Data", ignoreRange.CommitData.ToString()));

                        if (ignoreRange.EditState == EEditState.New)
                            AuditLogBLL.AddAuditLogEntry(userSid, EAuditLogActionType.Add, EAuditLogEntityType.ClientRangeIgnore, 0, changeList);
                        else if (ignoreRange.EditState == EEditState.Added)
                            AuditLogBLL.AddAuditLogEntry(userSid, EAuditLogActionType.Edit, EAuditLogEntityType.ClientRangeIgnore, ignoreRange.Id, changeList);
                        break;
                    case EEditState.Deleted:
                        AuditLogBLL.AddAuditLogEntry(userSid, EAuditLogActionType.Delete, EAuditLogEntityType.ClientRangeIgnore, ignoreRange.Id, new List<AuditLogChange>()
                        {
                            new AuditLogChange("dbo.backupclientignore.clientignore_id", "Client Ignore Record ID", ignoreRange.Id.ToString(), ignoreRange.Id.ToString())
                        });

                        break;
                }
            }            
        }

        public static List<ClientIgnore> GetIgnoredClientRanges(int[] clientIds) {
            return ClientIgnoreDAL.Instance.GetIgnoredClientRanges(clientIds);
        }
    }
}
