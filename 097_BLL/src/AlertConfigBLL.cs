/*
 * Business-layer entry points for alert configurations and their types: each method hands storage
 * to a DAL singleton and, for add, update and delete, then writes an audit log entry through
 * AuditLogBLL. CleanupAlertFileTypes normalizes FileTypes before every insert and update, so the
 * stored and audited values share one canonical form. Audit entries are lists of AuditLogChange
 * rows that pair a column path and a display label with a new and an old value. Additions carry no
 * old values, while updates log only the fields that differ. The DAL write always runs before the
 * audit call, so a write that throws leaves no audit entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL;
using System.Net.Mail;
using System.IO;
using System.IO.Compression;
using System.Drawing.Imaging;
using Entities;
using Common;
using Common.Enums;

namespace BLL
{
    /// <summary>
    /// Holds no state of its own: every method is static and reads or writes only through the DAL
    /// singletons and AuditLogBLL.
    /// </summary>
    public class AlertConfigBLL
    {
        /// <summary>
        /// Builds the full type list with calculations attached by reading types and calculations
        /// in two separate queries and joining them in memory on AlertConfigTypeId. Calculations
        /// are appended in the order the DAL returns them, so the order within each type follows
        /// the calculation query.
        /// </summary>
        public static List<Entities.AlertConfigType> GetAlertConfigTypes(string userSid)
        {
            //Get all the alert config types
            List<Entities.AlertConfigType> alertConfigTypes = DAL.AlertConfigTypeDAL.Instance.GetAlertConfigTypes(userSid);
            //Get all the calculations
            List<Entities.AlertConfigTypeCalculation> calculations = DAL.AlertConfigTypeCalculationDAL.Instance.GetAlertConfigTypeCalculations(userSid);
            //For each one, assign the calculations to its collection
            foreach (Entities.AlertConfigTypeCalculation calculation in calculations)
            {
                // Each calculation needs its own linear search, so the join costs up to types ×
                // calculations comparisons; 5 types and 20 calculations mean at most 100. Every
                // calculation's AlertConfigTypeId must match a returned type, because Find returns
                // null otherwise and the Add below would then throw.
                Entities.AlertConfigType alertConfigType = alertConfigTypes.Find(elem => (elem.AlertConfigTypeId == calculation.AlertConfigTypeId));
                // Relies on each type's Calculations collection already existing; this loop only
                // appends to it.
                alertConfigType.Calculations.Add(calculation);
            }

            return alertConfigTypes;
        }

        /// <summary>
        /// Passes the user SID to the DAL along with the id.
        /// </summary>
        public static Entities.AlertConfigType GetAlertConfigTypeById(int alertconfig_type_id, string userSid)
        {
            return DAL.AlertConfigTypeDAL.Instance.GetAlertConfigTypeById(alertconfig_type_id, userSid);
        }

        /// <summary>
        /// Reduces a free-form file-type string to a space-separated list of the five recognized
        /// tokens. Matching is a case-insensitive substring search, so separators, duplicates and
        /// unknown words are ignored, and a token inside a longer word still counts. The output
        /// order is fixed: "CSV,Html_A;pdf csv zip" becomes "html_a pdf csv". Input that contains
        /// none of the tokens yields an empty string, and a null argument throws at ToLower.
        /// </summary>
        public static string CleanupAlertFileTypes(string fileTypes)
        {
            string checkFileTypes = fileTypes.ToLower();
            string cleanFileTypes = "";

            // The checks are independent, so several tokens can match, and each token is appended
            // at most once.
            if (checkFileTypes.Contains("html_i"))
            {
                cleanFileTypes += "html_i ";
            }
            if (checkFileTypes.Contains("html_a"))
            {
                cleanFileTypes += "html_a ";
            }
            if (checkFileTypes.Contains("pdf"))
            {
                cleanFileTypes += "pdf ";
            }
            if (checkFileTypes.Contains("csv"))
            {
                cleanFileTypes += "csv ";
            }
            if (checkFileTypes.Contains("txt"))
            {
                cleanFileTypes += "txt ";
            }
            // Removes the single trailing space left by the last appended token and leaves an
            // empty result unchanged.
            cleanFileTypes = cleanFileTypes.Trim();

            return cleanFileTypes;
        }
        
        #region Alert Config Manipulation
        
        /// <summary>
        /// Normalizes FileTypes, inserts the configuration, then audits every field as a new value
        /// with no old value, and returns the id the DAL assigned.
        /// </summary>
        public static int AddAlertConfig(Entities.AlertConfig config, string userSid, string user)
        {
            // Normalized before the insert so that the stored row and the audited FileTypes below
            // match.
            config.FileTypes = CleanupAlertFileTypes(config.FileTypes);
            int alertconfig_id = DAL.AlertConfigDAL.Instance.AddAlertConfig(config, userSid, user);

            // auditing
            List<AuditLogChange> changes = new List<AuditLogChange>();
            // Uses the id returned by the insert, so this list can only be built after the DAL
            // call.
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.alertconfig_id", "Alert Config ID", alertconfig_id.ToString(), null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.alert_name", "Alert Config Name", config.AlertName, null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.alert_emails", "Emails", config.AlertEmails, null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.alert_email_message", "Email Message", config.AlertEmailMessage, null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.savedreport_id", "Saved Report ID", config.SavedReportId.ToString(), null));
            // The audited threshold depends on the type id: 4 logs only the less-than count, ids
            // below 4 log only the more-than count, and ids above 4 log neither, although the
            // whole config was passed to the DAL.
            if (config.AlertConfigTypeId == 4)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.signaliflessthan_count", "Trigger storage alert when less than", config.SignalIfLessThanCount.ToString(), null));
            if (config.AlertConfigTypeId < 4)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.signalifmorethan_count", "Failure count to trigger this alert", config.SignalIfMoreThanCount.ToString(), null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.runasuser", "User SID", userSid, null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.username", "User Name", user, null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.filetypes", "File Types (attachments)", config.FileTypes, null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.enabled", "Enabled", config.Enabled.ToString(), null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.calculation_type", "Calculation Type", config.CalculationType, null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.absoluteURI", "Absolute URI", config.AbsoluteURI, null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.ticket_templates", "Ticket Templates", config.TicketTemplatesXml, null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.writeToEventViewer", "Write To Event Viewer", config.WriteToEventViewer.ToString(), null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.only_alert_no_data", "Only alert if no new data collected", config.OnlyAlertNoData.ToString(), null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.alertconfig_type_id", "Alert Config Type ID", config.AlertConfigTypeId.ToString(), null));
            // Nullable fields go through GetAuditNullableValue instead of ToString.
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.snow_instance_id", "Snow Instance ID", config.SnowInstanceId.GetAuditNullableValue(), null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.outcometype_id", "Outcome Type ID", config.OutcomeTypeId.GetAuditNullableValue(), null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.default_impact", "Default Impact", config.DefaultImpact.GetAuditNullableValue(), null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.default_urgency", "Default Urgency", config.DefaultUrgency.GetAuditNullableValue(), null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.details_for_worknotes", "Details for worknotes", config.DetailsForWorknotes, null));
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.email_WhenOpenTicketFails","Email when open ticket fails", config.EmailWhenOpenTicketFails.ToString(), null));
            // The alert wizard sets no AlertPropertiesXml: logged as null then.
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.alert_properties_xml", "Some properties to trigger the alert", config.AlertPropertiesXml, null));
            // Writes a single Add entry for the whole configuration, keyed by the new id.
            AuditLogBLL.AddAuditLogEntry(userSid, EAuditLogActionType.Add, EAuditLogEntityType.AlertConfig, alertconfig_id, changes);

            return (alertconfig_id);
        }

        
        /// <summary>
        /// Normalizes FileTypes, takes a snapshot of the stored row, writes the update, re-reads
        /// the row and audits only the fields whose stored values changed. It returns the object
        /// produced by the DAL update, not the re-read one.
        /// </summary>
        public static Entities.AlertConfig UpdateAlertConfig(Entities.AlertConfig config, string userSid, string user)
        {
            config.FileTypes = CleanupAlertFileTypes(config.FileTypes);
            // get original for auditing
            Entities.AlertConfig originalAlertConfig = DAL.AlertConfigDAL.Instance.GetAlertConfigById(config.AlertConfigId);

            Entities.AlertConfig updatedConfig = DAL.AlertConfigDAL.Instance.UpdateAlertConfig(config, userSid, user);

            // Re-reading makes the comparisons below use what was actually stored rather than what
            // the caller sent. Reassigning the parameter does not alter the caller's object.
            config = DAL.AlertConfigDAL.Instance.GetAlertConfigById(config.AlertConfigId);

            // auditing
            List<AuditLogChange> changes = new List<AuditLogChange>();
            // For strings, != compares contents, so null against an empty string counts as a
            // change and is logged.
            if (config.AlertName != originalAlertConfig.AlertName)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.alert_name", "Alert Config Name", config.AlertName, originalAlertConfig.AlertName));
            if (config.AlertEmails != originalAlertConfig.AlertEmails)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.alert_emails", "Emails", config.AlertEmails, originalAlertConfig.AlertEmails));
            if (config.AlertEmailMessage != originalAlertConfig.AlertEmailMessage)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.alert_email_message", "Email Message", config.AlertEmailMessage, originalAlertConfig.AlertEmailMessage));
            if (config.SavedReportId != originalAlertConfig.SavedReportId)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.savedreport_id", "Saved Report ID", config.SavedReportId.ToString(), originalAlertConfig.SavedReportId.ToString()));
            if (config.SignalIfLessThanCount != originalAlertConfig.SignalIfLessThanCount)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.signaliflessthan_count", "Trigger storage alert when less than", config.SignalIfLessThanCount.ToString(), originalAlertConfig.SignalIfLessThanCount.ToString()));
            if (config.SignalIfMoreThanCount != originalAlertConfig.SignalIfMoreThanCount)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.signalifmorethan_count", "Failure count to trigger this alert", config.SignalIfMoreThanCount.ToString(), originalAlertConfig.SignalIfMoreThanCount.ToString()));
            // The run-as user and user name are compared with the method arguments, not the
            // re-read row, so the acting user is logged whenever it differs from the stored value.
            if (userSid != originalAlertConfig.RunAsUser)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.runasuser", "User SID", userSid, originalAlertConfig.RunAsUser));
            if (user != originalAlertConfig.UserName)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.username", "User Name", user, originalAlertConfig.UserName));
            if (config.FileTypes != originalAlertConfig.FileTypes)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.filetypes", "File Types (attachments)", config.FileTypes, originalAlertConfig.FileTypes));
            if (config.Enabled != originalAlertConfig.Enabled)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.enabled", "Enabled", config.Enabled.ToString(), originalAlertConfig.Enabled.ToString()));
            if (config.CalculationType != originalAlertConfig.CalculationType)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.calculation_type", "Calculation Type", config.CalculationType, originalAlertConfig.CalculationType));
            if (config.AbsoluteURI != originalAlertConfig.AbsoluteURI)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.absoluteURI", "Absolute URI", config.AbsoluteURI, originalAlertConfig.AbsoluteURI));
            if (config.TicketTemplatesXml != originalAlertConfig.TicketTemplatesXml)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.ticket_templates", "Ticket Templates", config.TicketTemplatesXml, originalAlertConfig.TicketTemplatesXml));
            if (config.WriteToEventViewer != originalAlertConfig.WriteToEventViewer)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.writeToEventViewer", "Write To Event Viewer", config.WriteToEventViewer.ToString(), originalAlertConfig.WriteToEventViewer.ToString()));
            if (config.OnlyAlertNoData != originalAlertConfig.OnlyAlertNoData)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.only_alert_no_data", "Only alert if no new data collected", config.OnlyAlertNoData.ToString(), originalAlertConfig.OnlyAlertNoData.ToString()));
            if (config.AlertConfigTypeId != originalAlertConfig.AlertConfigTypeId)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.alertconfig_type_id", "Alert Config Type ID", config.AlertConfigTypeId.ToString(), originalAlertConfig.AlertConfigTypeId.ToString()));
            if (config.SnowInstanceId != originalAlertConfig.SnowInstanceId)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.snow_instance_id", "Snow Instance ID", config.SnowInstanceId.GetAuditNullableValue(), originalAlertConfig.SnowInstanceId.GetAuditNullableValue()));
            if (config.OutcomeTypeId != originalAlertConfig.OutcomeTypeId)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.outcometype_id", "Outcome Type ID", config.OutcomeTypeId.GetAuditNullableValue(), originalAlertConfig.OutcomeTypeId.GetAuditNullableValue()));
            if (config.DefaultImpact != originalAlertConfig.DefaultImpact)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.default_impact", "Default Impact", config.DefaultImpact.GetAuditNullableValue(), originalAlertConfig.DefaultImpact.GetAuditNullableValue()));
            if (config.DefaultUrgency != originalAlertConfig.DefaultUrgency)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.default_urgency", "Default Urgency", config.DefaultUrgency.GetAuditNullableValue(), originalAlertConfig.DefaultUrgency.GetAuditNullableValue()));
            if (config.DetailsForWorknotes != originalAlertConfig.DetailsForWorknotes)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.details_for_worknotes", "Details for worknotes", config.DetailsForWorknotes, originalAlertConfig.DetailsForWorknotes));
            if (config.EmailWhenOpenTicketFails != originalAlertConfig.EmailWhenOpenTicketFails)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.email_WhenOpenTicketFails", "Email when open ticket fails", config.EmailWhenOpenTicketFails.ToString(), originalAlertConfig.EmailWhenOpenTicketFails.ToString()));
            if (config.AlertPropertiesXml != originalAlertConfig.AlertPropertiesXml)
                changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.alert_properties_xml", "Some properties to trigger the alert", config.AlertPropertiesXml, originalAlertConfig.AlertPropertiesXml));
            // Nothing is logged when no audited field differs, for example when a configuration is
            // saved unchanged.
            if (changes.Any())
                AuditLogBLL.AddAuditLogEntry(userSid, EAuditLogActionType.Update, EAuditLogEntityType.AlertConfig, config.AlertConfigId, changes);

            return (updatedConfig);
        }


        public static Entities.AlertConfig GetAlertConfigById(int alertconfig_id, string userSid)
        {
            return DAL.AlertConfigDAL.Instance.GetAlertConfigById(alertconfig_id);
        }

        public static List<Entities.AlertConfig> GetAlertDataForAllAlerts(string userSid)
        {
            return (DAL.AlertConfigDAL.Instance.GetAlertDataForAllAlerts(userSid));
        }


        /// <summary>
        /// Deletes through the DAL and returns its count. The audit entry is written after the call
        /// whatever count comes back, and it records the id as both the new and the old value.
        /// </summary>
        public static int DeleteAlertConfigById(int alertconfig_id, string userSid)
        {
            int cnt = DAL.AlertConfigDAL.Instance.DeleteAlertConfigById(alertconfig_id, userSid);

            // auditing
            List<AuditLogChange> changes = new List<AuditLogChange>();
            changes.Add(new AuditLogChange("dbo.zrfx_alertconfig.alertconfig_id", "Alert Config ID", alertconfig_id.ToString(), alertconfig_id.ToString()));
            AuditLogBLL.AddAuditLogEntry(userSid, EAuditLogActionType.Delete, EAuditLogEntityType.AlertConfig, alertconfig_id, changes);

            return cnt;
        }

        #endregion
    }
}
