/*
 * Saves, reads and deletes email blocs via the EmailBlocDAL singleton, and writes audit entries
 * for saves and deletes. Save picks add or edit from whether Id has a value. It loads the stored
 * bloc before writing so old values can be compared, and audits only after the data layer reports
 * SUCCESS. Reads are plain pass-throughs.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.Enums;
using DAL;
using Entities;

namespace BLL
{
    public static class EmailBlocBLL
    {
        public static EDBResult Save(EmailBloc emailBloc, string user_sid)
        {
            // A null Id means a new bloc; any value means an edit.
            var actionType = emailBloc.Id.HasValue ? EAuditLogActionType.Edit : EAuditLogActionType.Add;
            EmailBloc originalEmailBloc = null;
            if (actionType == EAuditLogActionType.Edit)
                originalEmailBloc = GetById(emailBloc.Id.Value);
            EDBResult dbResult = EmailBlocDAL.Instance.Save(emailBloc);
            if (dbResult == EDBResult.SUCCESS)
            {
                // Audit Log Changes
                var changes = new List<AuditLogChange>();
                if (actionType == EAuditLogActionType.Add)
                {
                    // Id.Value is read after the save, so the id must be set by now or Value
                    // throws.
                    changes.Add(new AuditLogChange("dbo.zrfx_emailbloc.emailbloc_id", "Email Bloc ID", emailBloc.Id.Value.ToString()));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailbloc.name", "Email Bloc Name", emailBloc.Name));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailbloc.emailAddresses", "Email Addresses", emailBloc.EmailAddresses));

                    // Each zone adds a bloc id/zone id pair; ZoneIds [3, 7] gives four entries
                    // after the three above.
                    foreach (var zoneId in emailBloc.ZoneIds)
                    {
                        changes.Add(new AuditLogChange("dbo.zrfx_emailbloc_zone.emailbloc_id", "Email Bloc ID", emailBloc.Id.Value.ToString()));
                        changes.Add(new AuditLogChange("dbo.zrfx_emailbloc_zone.zone_id", "Zone ID", zoneId.ToString()));
                    }
                    AuditLogBLL.AddAuditLogEntry(user_sid, EAuditLogActionType.Add, EAuditLogEntityType.EmailBloc, emailBloc.Id, changes);
                }
                else
                {
                    // String != compares content, so only values that really differ are logged,
                    // new then old; null versus an empty string counts as a change.
                    if (emailBloc.Name != originalEmailBloc.Name)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailbloc.name", "Email Bloc Name", emailBloc.Name, originalEmailBloc.Name));
                    if (emailBloc.EmailAddresses != originalEmailBloc.EmailAddresses)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailbloc.emailAddresses", "Email Addresses", emailBloc.EmailAddresses, originalEmailBloc.EmailAddresses));
                    // When the zone lists differ, the whole new list is logged as pairs, without
                    // old values.
                    if (!Utils.AreIdListsEqual(emailBloc.ZoneIds, originalEmailBloc.ZoneIds))
                    {
                        // Not changing the email bloc ID, old version doesn't need to be audited
                        foreach (var zoneId in emailBloc.ZoneIds)
                        {
                            changes.Add(new AuditLogChange("dbo.zrfx_emailbloc_zone.emailbloc_id", "Email Bloc ID", emailBloc.Id.Value.ToString()));
                            changes.Add(new AuditLogChange("dbo.zrfx_emailbloc_zone.zone_id", "Zone ID", zoneId.ToString()));
                        }
                    }
                    // An edit that changed nothing writes no audit entry.
                    if (changes.Any())
                        AuditLogBLL.AddAuditLogEntry(user_sid, EAuditLogActionType.Edit, EAuditLogEntityType.EmailBloc, emailBloc.Id, changes);
                }
            }

            return dbResult;
        }

        public static EmailBloc GetById(int id)
        {
            return EmailBlocDAL.Instance.GetById(id);
        }

        public static List<EmailBloc> GetByIds(int[] ids)
        {
            return EmailBlocDAL.Instance.GetByIds(ids);
        }

        public static List<EmailBloc> GetEmailBlocsList()
        {
            return EmailBlocDAL.Instance.GetEmailBlocsList();
        }

        public static void Delete(List<int> ids, string user_sid)
        {
            // All rows are deleted in one call first, then one Delete entry is written per id; an
            // empty list writes nothing and a repeated id is audited twice.
            EmailBlocDAL.Instance.Delete(ids);

            foreach (var id in ids)
            {
                AuditLogBLL.AddAuditLogEntry(user_sid, EAuditLogActionType.Delete, EAuditLogEntityType.EmailBloc, id,
                    new List<AuditLogChange>()
                    {
                        new AuditLogChange("dbo.zrfx_emailbloc.emailbloc_id", "Email Bloc ID", id.ToString(), id.ToString()),
                    });
            }
        }
    }
}
