/*
 * Stores emailing schedules through the EmailingScheduleDAL singleton and records saves and
 * deletes in the audit log. SetEmailingSchedule treats a CommandObjectId of 0 as a new schedule
 * and, when editing, fetches the stored copy before writing. It audits only when the data layer
 * reports SUCCESS. An add logs every column with its new value, while an edit compares each column
 * with the stored copy and logs only differing ones as new/old pairs. Two private helpers append
 * the linked email bloc and emailed object lists to the same change list, and the remaining public
 * methods pass calls straight to the data layer.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.Enums;
using DAL;
using Entities;

namespace BLL
{
    public class EmailingScheduleBLL
    {
        public static EDBResult SetEmailingSchedule(EmailingSchedule emailingSchedule)
        {
            // 0 marks a schedule not yet stored; any other value is the key of an existing one,
            // for example 0 takes the add branch while 15 loads schedule 15 for comparison.
            bool isAdding = emailingSchedule.CommandObjectId == 0;
            EmailingSchedule originalEmailingSchedule = null;
            // Loading has to precede the save; afterwards the stored copy would match the incoming
            // one and the edit branch would find nothing to log.
            if (!isAdding)
                originalEmailingSchedule = GetEmailingSchedule(emailingSchedule.CommandObjectId);
            // Any result other than SUCCESS skips auditing entirely and is handed back to the
            // caller as is.
            EDBResult dbResult = EmailingScheduleDAL.Instance.SetEmailingSchedule(emailingSchedule);
            if (dbResult == EDBResult.SUCCESS)
            {
                // Each AuditLogChange names a table column and a display label, then holds the new
                // value and, in the edit branch, the old value as well.
                var changes = new List<AuditLogChange>();
                if (isAdding)
                {
                    // Schedule ID belongs to dbo.zschedulecommand while the other columns are in
                    // dbo.zrfx_emailingschedule, so one audit entry covers both tables.
                    changes.Add(new AuditLogChange("dbo.zschedulecommand.schedule_id", "Schedule ID", emailingSchedule.ScheduleId.ToString()));
                    // On add, CommandObjectId is logged as it stands after the save, and the same
                    // value becomes the entry's id at the end of this branch.
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.commandobject_id", "Command Object ID", emailingSchedule.CommandObjectId.ToString()));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.emailedobjectcommandobject_id", "Emailed Object Command Object ID", emailingSchedule.EmailedObjectCommandobjectId.ToString()));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.emailingschedule_name", "Scheduled Report Configuration Name", emailingSchedule.EmailingScheduleName));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.emails", "Recipients", emailingSchedule.Emails));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.emailsSubject", "Email Subject", emailingSchedule.EmailsSubject));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.include_email_bloc_name_in_subject", "Include Email Bloc Name In Subject", emailingSchedule.IncludeEmailBlocNameInSubject.ToString()));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.emailsMessage", "Email Message", emailingSchedule.EmailsMessage));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.absoluteURI", "Absolute URI", emailingSchedule.AbsoluteURI));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.personalization_sid", "User SID", emailingSchedule.PersonalizationSid));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.username", "User Name", emailingSchedule.UserName));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.filetypes", "File Types", emailingSchedule.FileTypes));
                    // Non-string fields go through ToString, so their audit text is whatever that
                    // yields for the field's type, such as True or False for a bool.
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.include_criteria", "Include Criteria", emailingSchedule.IncludeCriteria.ToString()));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.include_report_description", "Include Report Description", emailingSchedule.IncludeReportDescription.ToString()));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.include_report_url", "Include Report URL", emailingSchedule.IncludeReportURL.ToString()));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.email_enable", "Email Enabled", emailingSchedule.EmailEnabled.ToString()));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.jrvcache_enable", "Obladex Cache Enabled", emailingSchedule.ObladexCacheEnabled.ToString()));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.export_enable", "Export Enabled", emailingSchedule.ExportEnabled.ToString()));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.exportprovider_enable", "Export Provider Enabled", emailingSchedule.ExportProviderEnabled.ToString()));
                    // UNCPath is logged as given; UpdateDefaultUncPathForSchedule changes paths
                    // through the data layer with no audit entry.
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.uncpath", "UNC Path", emailingSchedule.UNCPath));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.saveoption", "Save Option", emailingSchedule.SaveOption.ToString()));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.altavex_export_enable", "AltaVex Export Enabled", emailingSchedule.AltaVexExportEnable.ToString()));
                    // These three values go through Utils.GetAuditNullableValue instead of
                    // ToString, here and in the edit branch alike, so both branches render them
                    // the same way.
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.altavex_savedreport_id", "AltaVex Saved Report ID", Utils.GetAuditNullableValue(emailingSchedule.AltaVexSavedreportId)));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.altavex_csv", "AltaVex CSV", Utils.GetAuditNullableValue(emailingSchedule.AltaVexCSV)));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.altavex_htm", "AltaVex HTML", Utils.GetAuditNullableValue(emailingSchedule.AltaVexHtm)));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.zip_files_when_size_over_mb", "Zip Files When Size Over MB", emailingSchedule.ZipFilesWhenSizeOverMB.ToString()));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.combine_htm_files", "Combine HTML Files", emailingSchedule.CombineHtmFiles.ToString()));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.send_empty_report", "Send Empty Report", emailingSchedule.SendEmptyReport.ToString()));
                    // The link lists are appended after the column entries, so in the log the link
                    // rows follow the schedule fields; null lists add nothing.
                    AuditEmailBlocs(emailingSchedule, changes);
                    AuditEmailObjects(emailingSchedule, changes);
                    // The entry is filed under the schedule's own PersonalizationSid, whereas
                    // DeleteEmailingSchedule takes the acting user's sid as a parameter.
                    AuditLogBLL.AddAuditLogEntry(emailingSchedule.PersonalizationSid, EAuditLogActionType.Add, EAuditLogEntityType.EmailingSchedule,
                        emailingSchedule.CommandObjectId, changes);
                }
                else
                {
                    // CommandObjectId is not compared here; it was the key used to load
                    // originalEmailingSchedule.
                    if (emailingSchedule.ScheduleId != originalEmailingSchedule.ScheduleId)
                        changes.Add(new AuditLogChange("dbo.zschedulecommand.schedule_id", "Schedule ID", emailingSchedule.ScheduleId.ToString(),
                            originalEmailingSchedule.ScheduleId.ToString()));
                    // Every check below follows one pattern: compare a field with its stored value
                    // and, on a difference, add an entry with the new value first and the old
                    // value second.
                    if (emailingSchedule.EmailedObjectCommandobjectId != originalEmailingSchedule.EmailedObjectCommandobjectId)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.emailedobjectcommandobject_id", "Emailed Object Command Object ID", emailingSchedule.EmailedObjectCommandobjectId.ToString(),
                            originalEmailingSchedule.EmailedObjectCommandobjectId.ToString()));
                    // For strings, != compares content ordinally, so a change in letter case alone
                    // is logged, and null versus an empty string also counts as a difference.
                    if (emailingSchedule.EmailingScheduleName != originalEmailingSchedule.EmailingScheduleName)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.emailingschedule_name", "Scheduled Report Configuration Name", emailingSchedule.EmailingScheduleName,
                            originalEmailingSchedule.EmailingScheduleName));
                    // Recipients are compared as one string, so listing the same addresses in
                    // another order is logged as a change.
                    if (emailingSchedule.Emails != originalEmailingSchedule.Emails)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.emails", "Recipients", emailingSchedule.Emails, originalEmailingSchedule.Emails));
                    if (emailingSchedule.EmailsSubject != originalEmailingSchedule.EmailsSubject)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.emailsSubject", "Email Subject", emailingSchedule.EmailsSubject,
                            originalEmailingSchedule.EmailsSubject));
                    if (emailingSchedule.IncludeEmailBlocNameInSubject != originalEmailingSchedule.IncludeEmailBlocNameInSubject)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.include_email_bloc_name_in_subject", "Include Email Bloc Name In Subject",
                            emailingSchedule.IncludeEmailBlocNameInSubject.ToString(), originalEmailingSchedule.IncludeEmailBlocNameInSubject.ToString()));
                    if (emailingSchedule.EmailsMessage != originalEmailingSchedule.EmailsMessage)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.emailsMessage", "Email Message",
                            emailingSchedule.EmailsMessage, originalEmailingSchedule.EmailsMessage));
                    if (emailingSchedule.AbsoluteURI != originalEmailingSchedule.AbsoluteURI)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.absoluteURI", "Absolute URI", emailingSchedule.AbsoluteURI,
                            originalEmailingSchedule.AbsoluteURI));
                    // PersonalizationSid is both an audited field and the user the entry is filed
                    // under, so when it changes the edit is attributed to the new sid.
                    if (emailingSchedule.PersonalizationSid != originalEmailingSchedule.PersonalizationSid)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.personalization_sid", "User SID", emailingSchedule.PersonalizationSid,
                            originalEmailingSchedule.PersonalizationSid));
                    if (emailingSchedule.UserName != originalEmailingSchedule.UserName)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.username", "User Name", emailingSchedule.UserName,
                            originalEmailingSchedule.UserName));
                    if (emailingSchedule.FileTypes != originalEmailingSchedule.FileTypes)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.filetypes", "File Types", emailingSchedule.FileTypes,
                            originalEmailingSchedule.FileTypes));
                    // Non-string fields are compared by value and turned into text with ToString
                    // only when they differ.
                    if (emailingSchedule.IncludeCriteria != originalEmailingSchedule.IncludeCriteria)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.include_criteria", "Include Criteria",
                            emailingSchedule.IncludeCriteria.ToString(), originalEmailingSchedule.IncludeCriteria.ToString()));
                    if (emailingSchedule.IncludeReportDescription != originalEmailingSchedule.IncludeReportDescription)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.include_report_description", "Include Report Description",
                            emailingSchedule.IncludeReportDescription.ToString(), originalEmailingSchedule.IncludeReportDescription.ToString()));
                    if (emailingSchedule.IncludeReportURL != originalEmailingSchedule.IncludeReportURL)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.include_report_url", "Include Report URL",
                            emailingSchedule.IncludeReportURL.ToString(), originalEmailingSchedule.IncludeReportURL.ToString()));
                    if (emailingSchedule.EmailEnabled != originalEmailingSchedule.EmailEnabled)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.email_enable", "Email Enabled",
                            emailingSchedule.EmailEnabled.ToString(), originalEmailingSchedule.EmailEnabled.ToString()));
                    if (emailingSchedule.ObladexCacheEnabled != originalEmailingSchedule.ObladexCacheEnabled)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.jrvcache_enable", "Obladex Cache Enabled",
                            emailingSchedule.ObladexCacheEnabled.ToString(), originalEmailingSchedule.ObladexCacheEnabled.ToString()));
                    if (emailingSchedule.ExportEnabled != originalEmailingSchedule.ExportEnabled)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.export_enable", "Export Enabled",
                            emailingSchedule.ExportEnabled.ToString(), originalEmailingSchedule.ExportEnabled.ToString()));
                    if (emailingSchedule.ExportProviderEnabled != originalEmailingSchedule.ExportProviderEnabled)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.exportprovider_enable", "Export Provider Enabled",
                            emailingSchedule.ExportProviderEnabled.ToString(), originalEmailingSchedule.ExportProviderEnabled.ToString()));
                    if (emailingSchedule.UNCPath != originalEmailingSchedule.UNCPath)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.uncpath", "UNC Path", emailingSchedule.UNCPath,
                            originalEmailingSchedule.UNCPath));
                    if (emailingSchedule.SaveOption != originalEmailingSchedule.SaveOption)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.saveoption", "Save Option",
                            emailingSchedule.SaveOption.ToString(), originalEmailingSchedule.SaveOption.ToString()));
                    if (emailingSchedule.AltaVexExportEnable != originalEmailingSchedule.AltaVexExportEnable)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.altavex_export_enable", "AltaVex Export Enabled",
                            emailingSchedule.AltaVexExportEnable.ToString(), originalEmailingSchedule.AltaVexExportEnable.ToString()));
                    // Both sides go through GetAuditNullableValue, so old and new values render
                    // the same way as they do on add.
                    if (emailingSchedule.AltaVexSavedreportId != originalEmailingSchedule.AltaVexSavedreportId)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.altavex_savedreport_id", "AltaVex Saved Report ID", Utils.GetAuditNullableValue(emailingSchedule.AltaVexSavedreportId), Utils.GetAuditNullableValue(originalEmailingSchedule.AltaVexSavedreportId)));
                    if (emailingSchedule.AltaVexCSV != originalEmailingSchedule.AltaVexCSV)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.altavex_csv", "AltaVex CSV", Utils.GetAuditNullableValue(emailingSchedule.AltaVexCSV), Utils.GetAuditNullableValue(originalEmailingSchedule.AltaVexCSV)));
                    if (emailingSchedule.AltaVexHtm != originalEmailingSchedule.AltaVexHtm)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.altavex_htm", "AltaVex HTML", Utils.GetAuditNullableValue(emailingSchedule.AltaVexHtm), Utils.GetAuditNullableValue(originalEmailingSchedule.AltaVexHtm)));
                    // For example, a change from 10 to 25 logs "25" as the new value and "10" as
                    // the old one.
                    if (emailingSchedule.ZipFilesWhenSizeOverMB != originalEmailingSchedule.ZipFilesWhenSizeOverMB)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.zip_files_when_size_over_mb", "Zip Files When Size Over MB",
                            emailingSchedule.ZipFilesWhenSizeOverMB.ToString(), originalEmailingSchedule.ZipFilesWhenSizeOverMB.ToString()));
                    if (emailingSchedule.CombineHtmFiles != originalEmailingSchedule.CombineHtmFiles)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.combine_htm_files", "Combine HTML Files",
                            emailingSchedule.CombineHtmFiles.ToString(), originalEmailingSchedule.CombineHtmFiles.ToString()));
                    if (emailingSchedule.SendEmptyReport != originalEmailingSchedule.SendEmptyReport)
                        changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule.send_empty_report", "Send Empty Report", 
                            emailingSchedule.SendEmptyReport.ToString(), originalEmailingSchedule.SendEmptyReport.ToString()));

                    // Lists go through Utils.AreIdListsEqual; when it reports a difference, the
                    // full new list is appended, with no old values.
                    if (!Utils.AreIdListsEqual(emailingSchedule.EmailBlocIds, originalEmailingSchedule.EmailBlocIds))
                        AuditEmailBlocs(emailingSchedule, changes);
                    // Same rule for emailed objects; their entries carry 1-based positions taken
                    // from the new list.
                    if (!Utils.AreIdListsEqual(emailingSchedule.EmailedObjectCommandobjectIds, originalEmailingSchedule.EmailedObjectCommandobjectIds))
                        AuditEmailObjects(emailingSchedule, changes);
                    // An edit with no detected differences writes no audit entry at all.
                    if (changes.Any())
                        AuditLogBLL.AddAuditLogEntry(emailingSchedule.PersonalizationSid, EAuditLogActionType.Edit, EAuditLogEntityType.EmailingSchedule,
                            emailingSchedule.CommandObjectId, changes);
                }
            }
            // This return passes on dbResult. The audit step above still runs only when
            // dbResult is SUCCESS.
            return dbResult;
        }

        /// <summary>
        /// Appends two entries per linked bloc to the caller's list, the schedule's CommandObjectId
        /// and the bloc id; nothing is returned.
        /// </summary>
        private static void AuditEmailBlocs(EmailingSchedule emailingSchedule, List<AuditLogChange> changes)
        {
            // A null list adds nothing, and so does an empty one, so a bloc list cleared during an
            // edit leaves no link entries.
            if (emailingSchedule.EmailBlocIds != null)
            {
                foreach (var blocId in emailingSchedule.EmailBlocIds)
                {
                    // The schedule id is repeated on each pair so each pair reads as one link row;
                    // EmailBlocIds [4, 9] with CommandObjectId 15 gives (15, 4) and (15, 9).
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule_emailbloc.commandobject_id", "Command Object ID", 
                        emailingSchedule.CommandObjectId.ToString()));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule_emailbloc.emailbloc_id", "Email Bloc ID", blocId.ToString()));
                }
            }
        }

        /// <summary>
        /// Appends three entries per emailed object: the schedule id, the object id and its
        /// position.
        /// </summary>
        private static void AuditEmailObjects(EmailingSchedule emailingSchedule, List<AuditLogChange> changes)
        {
            if (emailingSchedule.EmailedObjectCommandobjectIds != null)
            {
                // An index loop is used because the position is logged; for [42, 17] with
                // CommandObjectId 15 the entries are (15, 42, 1) and (15, 17, 2).
                for (int i = 0; i < emailingSchedule.EmailedObjectCommandobjectIds.Count; i++)
                {
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule_emailedobject.commandobject_id", "Command Object ID", 
                        emailingSchedule.CommandObjectId.ToString()));
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule_emailedobject.emailbloc_id", 
                        "Emailed Object Command Object ID", emailingSchedule.EmailedObjectCommandobjectIds[i].ToString()));
                    // Positions start at 1, not 0.
                    changes.Add(new AuditLogChange("dbo.zrfx_emailingschedule_emailedobject.commandobject_order", 
                        "Command Object Order", (i + 1).ToString()));
                }
            }
        }

        /// <summary>
        /// Loads one schedule by CommandObjectId; SetEmailingSchedule uses it to get the stored
        /// values before an edit.
        /// </summary>
        public static EmailingSchedule GetEmailingSchedule(int scheduleCommandObjectId)
        {
            return EmailingScheduleDAL.Instance.GetEmailingSchedule(scheduleCommandObjectId);
        }

        /// <summary>
        /// This and the next two readers pass straight to the data layer, with no filtering or
        /// auditing here.
        /// </summary>
        public static List<EmailingSchedule> GetEmailingScheduleList(int reportDerivedTypeId)
        {
            return EmailingScheduleDAL.Instance.GetEmailingScheduleList(reportDerivedTypeId);
        }

        public static List<EmailingSchedule> GetDashboardEmailingScheduleList(int commandObjectId)
        {
            return EmailingScheduleDAL.Instance.GetDashboardEmailingScheduleList(commandObjectId);
        }

        public static List<EmailingSchedule> GetEmailingScheduleDetails(int commandObjectId)
        {
            return EmailingScheduleDAL.Instance.GetEmailingScheduleDetails(commandObjectId);
        }


        /// <summary>
        /// Changes the default UNC path through the data layer; unlike saves and deletes, this
        /// writes no audit entry.
        /// </summary>
        public static void UpdateDefaultUncPathForSchedule(string uncPath)
        {
            EmailingScheduleDAL.Instance.UpdateDefaultUncPathForSchedule(uncPath);
        }

        /// <summary>
        /// The row is deleted before the audit entry is written, so if the delete call throws, the
        /// audit call is never reached.
        /// </summary>
        public static void DeleteEmailingSchedule(int commandObjectId, string userSid)
        {
            EmailingScheduleDAL.Instance.DeleteEmailingSchedule(commandObjectId);
            // Old and new value are both the id, since the entry only marks which schedule was
            // removed; it is filed under the passed userSid.
            AuditLogBLL.AddAuditLogEntry(userSid, EAuditLogActionType.Delete, EAuditLogEntityType.EmailingSchedule, commandObjectId,
                new List<AuditLogChange>()
                {
                    new AuditLogChange("dbo.zrfx_emailingschedule.commandobject_id", "Command Object ID", commandObjectId.ToString(),
                        commandObjectId.ToString())
                });
        }

        /// <summary>
        /// Hands the run request to the data layer; nothing is audited or returned.
        /// </summary>
        public static void RunScheduledReport(int commandObjectId)
        {
            EmailingScheduleDAL.Instance.RunScheduledReport(commandObjectId);
        }
    }
}
