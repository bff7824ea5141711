/*
 * Holds one configured alert: its name, recipients and message, the saved report it draws on,
 * less-than and more-than signal counts, run-as user, file types, ticket template and property
 * XML, outcome type, and default impact and urgency. The copy constructor clones a configuration
 * field by field. GenerateIncidents and GenerateEmail test OutcomeTypeId against AlertTypes
 * values. CalculateAlert and GetAlert are virtual, with do-nothing defaults of false and null that
 * a derived type can override.
 */
using System;
using Common;
using Common.Enums;

namespace Entities
{
    /// <summary>
    /// Active configured alerts
    /// </summary>
    public class AlertConfig : IAlertConfig
    {
        public AlertConfig()
        {
        }

        /// <summary>
        /// Copies all 27 properties of rhs one by one, so the copy shares rhs's string references,
        /// which is harmless because strings are immutable. A null rhs throws
        /// NullReferenceException. A property added to this class must be added here too, or copies
        /// leave it at its default. A derived instance can be passed, but new AlertConfig(rhs)
        /// yields a plain AlertConfig.
        /// </summary>
        public AlertConfig(AlertConfig rhs)
        {
            AlertConfigId = rhs.AlertConfigId;
            AlertConfigTypeId = rhs.AlertConfigTypeId;
            AlertName = rhs.AlertName;
            AlertEmails = rhs.AlertEmails;
            AlertEmailMessage = rhs.AlertEmailMessage;
            SavedReportId = rhs.SavedReportId;
            DateCreated = rhs.DateCreated;
            DateUpdated = rhs.DateUpdated;
            SignalIfLessThanCount = rhs.SignalIfLessThanCount;
            SignalIfMoreThanCount = rhs.SignalIfMoreThanCount;
            RunAsUser = rhs.RunAsUser;
            UserName = rhs.UserName;
            FileTypes = rhs.FileTypes;
            Enabled = rhs.Enabled;
            EmailWhenOpenTicketFails = rhs.EmailWhenOpenTicketFails;
            CalculationType = rhs.CalculationType;
            AbsoluteURI = rhs.AbsoluteURI;
            TicketTemplatesXml = rhs.TicketTemplatesXml;
            WriteToEventViewer = rhs.WriteToEventViewer;
            OnlyAlertNoData = rhs.OnlyAlertNoData;
            LatestCompletiondateUtc = rhs.LatestCompletiondateUtc;
            SnowInstanceId = rhs.SnowInstanceId;
            OutcomeTypeId = rhs.OutcomeTypeId;
            DefaultImpact = rhs.DefaultImpact;
            DefaultUrgency = rhs.DefaultUrgency;
            DetailsForWorknotes = rhs.DetailsForWorknotes;
            AlertPropertiesXml = rhs.AlertPropertiesXml;
        }

        [FieldName("alertconfig_id")]
        public int AlertConfigId { get; set; }

        [FieldName("alertconfig_type_id")]
        public int AlertConfigTypeId { get; set; }

        [FieldName("alert_name")]
        public string AlertName { get; set; }

        [FieldName("alert_emails")]
        public string AlertEmails { get; set; }

        [FieldName("alert_email_message")]
        public string AlertEmailMessage { get; set; }

        [FieldName("savedreport_id")]
        public int SavedReportId { get; set; }

        [FieldName("datecreated")]
        public DateTime DateCreated { get; set; }

        [FieldName("dateupdated")]
        public DateTime DateUpdated { get; set; }

        [FieldName("signaliflessthan_count")]
        public int SignalIfLessThanCount { get; set; }

        [FieldName("signalifmorethan_count")]
        public int SignalIfMoreThanCount { get; set; }

        [FieldName("runasuser")]
        public string RunAsUser { get; set; }

        [FieldName("username")]
        public string UserName { get; set; }

        [FieldName("filetypes")]
        public string FileTypes { get; set; }
        
        [FieldName("enabled")]
        public bool Enabled { get; set; }

        [FieldName("calculation_type")]
        public string CalculationType { get; set; }

        [FieldName("absoluteURI")]
        public string AbsoluteURI { get; set; }

        [FieldName("ticket_templates")]
        public string TicketTemplatesXml { get; set; }

        [FieldName("writeToEventViewer")]
        public bool WriteToEventViewer { get; set; }

        [FieldName("only_alert_no_data")]
        public bool OnlyAlertNoData { get; set; }

        [FieldName("latestcompletiondate_utc")]
        public DateTime LatestCompletiondateUtc { get; set; }

        /// <summary>
        /// This and the three nullable ints below keep null for an unset value rather than zero,
        /// which matters to the outcome checks further down.
        /// </summary>
        [FieldName("snow_instance_id")]
        public int? SnowInstanceId { get; set; }

        [FieldName("outcometype_id")]
        public int? OutcomeTypeId { get; set; }

        [FieldName("default_impact")]
        public int? DefaultImpact { get; set; }

        [FieldName("default_urgency")]
        public int? DefaultUrgency { get; set; }

        [FieldName("details_for_worknotes")]
        public string DetailsForWorknotes { get; set; }

        [FieldName("email_WhenOpenTicketFails")]
        public bool EmailWhenOpenTicketFails { get; set; }

        [FieldName("alert_properties_xml")]
        public string AlertPropertiesXml { get; set; }

        /// <summary>
        /// Lifted comparison of the nullable OutcomeTypeId with the enum's int value. A null
        /// OutcomeTypeId gives false, so a configuration without an outcome type generates neither
        /// incidents nor email.
        /// </summary>
        public bool GenerateIncidents()
        {
            return OutcomeTypeId == (int)AlertTypes.GENERATEINCIDENTS;
        }

        /// <summary>
        /// Same lifted comparison, against AlertTypes.EMAIL; null again yields false.
        /// </summary>
        public bool GenerateEmail()
        {
            return OutcomeTypeId == (int)AlertTypes.EMAIL;
        }

        /// <summary>
        /// The base defaults report no alert, so code holding a plain AlertConfig must expect
        /// GetAlert to return null.
        /// </summary>
        public virtual bool CalculateAlert() { return false; }
        public virtual IAlert GetAlert() { return null; }
    }
}
