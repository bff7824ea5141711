/*
 * Saves backup-server zone assignments and writes one audit entry for each server whose assignment
 * changed. SetBackupServerZoneAssignments reads the stored rows for the given server ids, writes
 * each incoming assignment, then reads the rows again. It pairs the before and after rows by
 * server id and passes each pair to InsertAuditData. Because the after rows come from a second
 * read, the audit shows what was stored, not only what the caller sent.
 */
using Common.Enums;
using DAL;
using Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL

{
    public class BackupServerZoningAssignmentBLL
    {
        /// <summary>
        /// The server ids go straight to the data layer, and the result is whatever that layer
        /// returns.
        /// </summary>
        public static List<BackupServerZoningAssignment> GetBackupServerZoneAssignments(params int[] serverIds)
        {
            return BackupServerZoningAssignmentDAL.Instance.GetBackupServerZoneAssignments(serverIds);
        }

        public static EDBResult SetBackupServerZoneAssignments(BackupServerZoningAssignment[] zoningAssignment, string user_sid)
        {
            // A null or empty batch returns Success without any read or write.
            if (zoningAssignment == null || zoningAssignment.Length == 0)
                return EDBResult.Success;

            // The ids are taken once, so the before read and the after read cover the same
            // servers.
            var serverIds = zoningAssignment.Select(x => x.ServerId).ToArray();
            var oldConfigs = BackupServerZoningAssignmentDAL.Instance.GetBackupServerZoneAssignments(serverIds);

            foreach (var config in zoningAssignment)
                BackupServerZoningAssignmentDAL.Instance.SetBackupServerZoneAssignment(config);

            var configs = BackupServerZoningAssignmentDAL.Instance.GetBackupServerZoneAssignments(serverIds);

            foreach (var config in zoningAssignment)
            {
                // A server that had no stored row before gets null here, which InsertAuditData
                // treats as a creation.
                var oldConfig = oldConfigs.FirstOrDefault(x => x.ServerId == config.ServerId);
                var configItem = configs.FirstOrDefault(x => x.ServerId == config.ServerId);

                InsertAuditData(oldConfig, configItem, user_sid);
            }

            return EDBResult.Success;
        }

        /// <summary>
        /// Uses Create when there was no previous row, Delete when a previous row exists but the
        /// new one lacks a zone id or zone type id, and Update otherwise.
        /// </summary>
        public static void InsertAuditData(BackupServerZoningAssignment oldConfig, BackupServerZoningAssignment config, string user_sid)
        {
            var changes = new List<AuditLogChange>();

            var tablePath = "dbo.backupserverzoningassignment";
            var editType = EAuditLogActionType.Create;

            if (oldConfig != null)
            {
                if (config?.ZoneId == null || config?.ZoneTypeId == null)
                {
                    editType = EAuditLogActionType.Delete;

                    // For a delete, the old values fill both the new and old columns, so the entry
                    // shows what was removed.
                    changes.Add(new AuditLogChange($"{tablePath}.serverfqname", "Server Fq Name", oldConfig?.ServerFqName, oldConfig?.ServerFqName));
                    changes.Add(new AuditLogChange($"{tablePath}.fqzonename", "Fq Zone Name", oldConfig?.FqZoneName, oldConfig?.FqZoneName));

                    changes.Add(new AuditLogChange($"{tablePath}.server_id", "Server Id", oldConfig?.ServerId.ToString(), oldConfig.ServerId.ToString()));
                    changes.Add(new AuditLogChange($"{tablePath}.zone_id", "Zone Id", oldConfig?.ZoneId?.ToString(), oldConfig.ZoneId?.ToString()));
                    changes.Add(new AuditLogChange($"{tablePath}.zonetype_id", "Zone Type Id", oldConfig?.ZoneTypeId?.ToString(), oldConfig.ZoneTypeId?.ToString()));
                }
                else
                {
                    editType = EAuditLogActionType.Update;
                }
            }

            if (editType == EAuditLogActionType.Create || editType == EAuditLogActionType.Update)
            {
                // Create and Update log only when the zone id or zone type id differs. For
                // example, old zone 3 with type 1 and new zone 3 with type 1 logs nothing. For a
                // Create, oldConfig is null, so any stored zone counts as a change.
                if (oldConfig?.ZoneId != config?.ZoneId || oldConfig?.ZoneTypeId != config?.ZoneTypeId)
                {
                    changes.Add(new AuditLogChange($"{tablePath}.serverfqname", "Server Fq Name", config?.ServerFqName, oldConfig?.ServerFqName));
                    changes.Add(new AuditLogChange($"{tablePath}.fqzonename", "Fq Zone Name", config?.FqZoneName, oldConfig?.FqZoneName));

                    if (oldConfig?.ZoneId != config?.ZoneId)
                        changes.Add(new AuditLogChange($"{tablePath}.zone_id", "Zone Id", config?.ZoneId?.ToString(), oldConfig?.ZoneId?.ToString()));

                    if (oldConfig?.ZoneTypeId != config?.ZoneTypeId)
                        changes.Add(new AuditLogChange($"{tablePath}.zonetype_id", "Zone Type Id", config?.ZoneTypeId?.ToString(), oldConfig?.ZoneTypeId?.ToString()));
                }
            }

            if (changes.Any())
            {
                // Uses the server id of the new row, or the old row's id when the after read found
                // nothing.
                AuditLogBLL.AddAuditLogEntry(user_sid, editType, EAuditLogEntityType.BackupServerZoningAssignment, config?.ServerId ?? oldConfig.ServerId, changes);
            }
        }

    }
}
