using Entities;
using System.Collections.Generic;
using System.Linq;
using BLL.Reports;
using DAL;
using System.Security.Principal;
using Common;
using Common.Enums;
using System;

namespace BLL
{
    public class TargetWithIgnoreDateBLL
    {
        /// <summary>
        /// Gets the targets for the specified client Ids
        /// </summary>
        /// <param name="clientIds">The client Ids</param>
        /// <param name="unzonedClientsVisible">Indicates whether or not to show targets from the unzoned clients</param>
        /// <param name="securityContext">The user security context used to enforce security</param>
        /// <returns>The list of targets</returns>
        public static List<TargetWithIgnoreDate> GetTargetsByClientIds(int[] clientIds, bool unzonedClientsVisible, WindowsIdentity securityContext)
        {
            // As in GetTargetRenamingRules, the zone SID filter is added whether or not client ids
            // are given.
            Dictionary<string, QueryCriteriaItem> criteria = new Dictionary<string, QueryCriteriaItem>();

            if (clientIds != null && clientIds.Length > 0)
            {
                QueryCriteriaItem criterion = new QueryCriteriaItem();
                criterion.Values.AddRange(clientIds.Cast<object>());
                criteria.Add("BackupClients", criterion);
            }

            if (securityContext != null && !securityContext.IsSystem)
            {
                if (ReportBLL.EnforceZoneSid(securityContext))
                {
                    QueryCriteriaItem criterion = new QueryCriteriaItem();
                    criterion.Values.Add(securityContext.User.Value);
                    criteria.Add("UserSid", criterion);
                }
            }

            CriteriaMetadataBLL.AddCriteriaForShowingUnzonedClients(criteria, unzonedClientsVisible);

            List<TargetWithIgnoreDate> backupTargets = TargetWithIgnoreDateDAL.Instance.GetTargetsByClientIds(criteria);

            // Convert all non-null IgnoreUntilDate as per their corresponding server timezone
            int[] idsArr = backupTargets.Cast<TargetWithIgnoreDate>().Where(asset => asset.IgnoreUntilDate != null).Select(asset => asset.Id).ToArray();
            Dictionary<int, Entities.TimeZone> timezoneData = TimeZoneBLL.GetServerTimezonesByAssetIds(idsArr);

            foreach (int assetId in timezoneData.Keys)
            {
                // This assumes the time zone lookup returns only ids that were asked for. An id
                // with no matching target would leave target null and throw below.
                TargetWithIgnoreDate target = backupTargets.Find(delegate(TargetWithIgnoreDate t) { return t.Id == assetId; });
                TimeZoneInfo tzinfo = TimeZoneBLL.GetTimeZoneInfoByTimeZone(timezoneData[assetId]);
                // ConvertTimeFromUtc throws if the stored value's Kind is Local.
                target.IgnoreUntilDate = TimeZoneInfo.ConvertTimeFromUtc(target.IgnoreUntilDate.Value, tzinfo);
            }

            return backupTargets;
        }

        /// <summary>
        /// Saves the specified ignore until date for the given table
        /// </summary>
        /// <param name="assetIds">the collection of backuptargets or sla profile ids</param>
        /// <param name="ignoreUntilDate">the date to save</param>
        public static EDBResult SaveIgnoreDateForTargets(int[] assetIds, DateTime? ignoreUntilDate, string userSid)
        {
            if (assetIds != null && assetIds.Length > 0)
            {
                // Convert ignore date relative to each object's specific timezone, and store as UTC
                Dictionary<int, DateTime?> ignoreDates = new Dictionary<int, DateTime?>();
                if (ignoreUntilDate != null)
                {
                    // The incoming date is treated as wall-clock time; resetting its Kind to
                    // Unspecified lets ConvertTimeToUtc read it in each server's zone rather than
                    // the machine's.
                    ignoreUntilDate = DateTime.SpecifyKind((DateTime)ignoreUntilDate, DateTimeKind.Unspecified);
                    // Only assets that get a time zone back receive a date; the others are not
                    // saved and not audited.
                    Dictionary<int, Entities.TimeZone> timezones = TimeZoneBLL.GetServerTimezonesByAssetIds(assetIds);
                    foreach (int assetId in timezones.Keys)
                    {
                        TimeZoneInfo tzinfo = TimeZoneBLL.GetTimeZoneInfoByTimeZone(timezones[assetId]);
                        // An invalid local time in that zone, such as a time skipped at a
                        // daylight-saving change, makes ConvertTimeToUtc throw.
                        ignoreDates.Add(assetId, TimeZoneInfo.ConvertTimeToUtc((DateTime)ignoreUntilDate, tzinfo));
                    }
                }
                else
                {
                    // Clearing the date needs no conversion, so every given id is set to null.
                    for (int i = 0; i < assetIds.Length; i++)
                    {
                        ignoreDates.Add(assetIds[i], null);
                    }
                }

                EDBResult result = TargetWithIgnoreDateDAL.Instance.SaveIgnoreDateForTargets(ignoreDates);

                foreach (int assetId in ignoreDates.Keys)
                {
                    // Each asset is audited against both the backup target and asset tables, with
                    // UTC values and no old value. This runs whatever result the save returned.
                    AuditLogBLL.AddAuditLogEntry(
                        userSid,
                        EAuditLogActionType.Update,
                        EAuditLogEntityType.TargetRenamingRule,
                        assetId,
                        new List<AuditLogChange> {
                            new AuditLogChange("dbo.backuptargets.ignoreuntildatetime", "Ignore Until Date", Utils.GetAuditNullableValue(ignoreDates[assetId]), null),
                            new AuditLogChange("dbo.asset.ignoreuntildatetime", "Ignore Until Date", Utils.GetAuditNullableValue(ignoreDates[assetId]), null) });
                }
                return result;
            }
            else
            {
                // With no ids there is nothing to save or audit, so success is returned.
                return EDBResult.Success;
            }
        }
    }
}
