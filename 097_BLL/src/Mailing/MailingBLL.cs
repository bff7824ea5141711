/*
 * Builds and sends e-mail for dashboards, saved reports, alerts, scheduled jobs, annotations, PDF
 * uploads and plain or test messages. Public entry points turn their input into SavedReport lists.
 * They hand the lists to CreateNewMailMessage for dashboards or to MailReports for reports. Those
 * two export the reports, attach, zip or inline the files, and pass the finished MailMessage to
 * SendEmail. SendEmail re-reads the server settings from ConfigParamBLL on every call and sends
 * through either MailKit or System.Net.Mail. The MailKit path is serialized by a named mutex and a
 * static lock, and the SmtpClient path waits on a shared mail semaphore. Message bodies handed to
 * AddSavedReportLink are pipe-delimited, as "url|text|ticket", so callers replace any '|' in free
 * text before joining the parts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Net.Mime;
using System.Security.Principal;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Xml;

using AppServer.DataContracts;
using AppServer.FaultContracts;

using BLL.Reports;

using Selrifen.Reporting;
using Selrifen.Reporting.ReportExporting;
using Selrifen.Reporting.Renderers;

using Common;
using Common.Extensions;

using Entities;
using Entities.Reports;

using MailKit.Net.Smtp;
using MailKit.Security;

using MimeKit;

using Newtonsoft.Json;

using Log = Common.Log;
using Resources =  Selrifen.Reporting.Resources;

namespace BLL.Mailing {
    public static partial class MailingBLL {
        /// <summary>
        /// Prefix written before a single saved report's description when that description is
        /// appended to the plain e-mail body.
        /// </summary>
        public const string ReportDescription = "Report Description: ";
        /// <summary>
        /// File-type code for HTML sent as a file attachment. Later code compares the literal
        /// "html_a" and treats it as the "htm" export type when it picks a MIME type.
        /// </summary>
        private const string Html_a = "html_a";
        /// <summary>
        /// File-type code for HTML embedded in the message body. AddEmailReportAttachments and the
        /// send loop test the literal "html_i" directly.
        /// </summary>
        private const string Html_inline = "html_i";

        /// <summary>
        /// Two platform newlines, used as a paragraph break in text bodies and appended after a
        /// body truncated at 1000 characters.
        /// </summary>
        private static readonly string NewLines = Environment.NewLine + Environment.NewLine;
        /// <summary>
        /// HTML equivalent of NewLines. MailReports converts NewLines to this value before the body
        /// is used as HTML.
        /// </summary>
        private static readonly string HtmlNewLines = "<br /><br />";

        /// <summary>
        /// Re-reads the EmailSmtpMsTimeout parameter on every access, so a changed setting applies
        /// to the next send. A missing value gives the 200000 ms (200 s) default, and so does a
        /// non-integer value, which is also logged. Any integer that parses is used as is,
        /// including 0 or a negative number.
        /// </summary>
        internal static int GetSelrifenSmtpTimeoutMilliseconds {
            get {
                var smtpTimeoutAsString = ConfigParamBLL.GetConfigParam("EmailSmtpMsTimeout");
                var smtpTimeout = 200000;
                if (!string.IsNullOrEmpty(smtpTimeoutAsString)) {
                    var targetValue = 0;
                    if (int.TryParse(smtpTimeoutAsString, out targetValue)) {
                        smtpTimeout = targetValue;
                        Log.Info($"Using zparam EmailSmtpTimeout: {smtpTimeout} ms");
                    } else {
                        Log.Error($"Failed to parse smtp timeout from zparam: EmailSmtpMsTimeout, {smtpTimeoutAsString}  using default {smtpTimeout} ms");
                    }
                } else {
                    Log.Info($"Using default EmailSmtpTimeout: {smtpTimeout} ms");
                }
                return smtpTimeout;
            }
        }

        /// <summary>
        /// Integer codes stored in the EmailAuthenticationType parameter. The MailKit sender treats
        /// only Basic specially and sends every other value down the OAuth token path.
        /// </summary>
        public enum MailAuthenticationType {
            Basic = 1,
            OAuth = 2,
        }

        /// <summary>
        /// Static monitor that lets only one thread per process run a MailKit send at a time,
        /// inside the cross-process named mutex.
        /// </summary>
        private static readonly object _lockObject = new object();
        #region Emailing Properties (Server, Port, Authentication, etc...)

        /// <summary>
        /// Gets the value of TLS setting from the ConfigParam table.
        /// Note: setting to determine if use StartTLS (SSL) on on the SMTP client.
        /// </summary>
        /// <value>
        /// The value of the flag.
        /// </value>
        private static bool UseTLS {
            // An empty or unparseable StartTLS value falls back to true, so TLS is on unless the
            // parameter explicitly says "false".
            get {
                string useTLS = ConfigParamBLL.GetConfigParam("StartTLS");
                if (string.IsNullOrEmpty(useTLS)) {
                    Log.Warn("TLS is Not set. Using Default Value = true.");
                    return true;
                }

                if (!Boolean.TryParse(useTLS, out bool value)) {
                    Log.Error("Setting for TLS is invalid, current value " + useTLS + ". Boolean expected. Using Default Value = true.");
                    return true;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets the value of MailKit setting from the ConfigParam table.
        /// Note: setting to determine if use MailKit or SmtpClient.
        /// </summary>
        /// <value>
        /// The value of the flag.
        /// </value>
        private static bool UseMailKit {
            // Returns the parsed LegacyIgnoreTLS value as it stands, and SendEmail uses MailKit
            // when it is true. A missing or non-boolean value also yields true, so MailKit is the
            // default transport.
            get {
                string useLegacy = ConfigParamBLL.GetConfigParam("LegacyIgnoreTLS");
                if (string.IsNullOrEmpty(useLegacy)) {
                    Log.Warn("Use of Legacy TLS is not set. Using Current TLS configuration (MailKit) as Default Value.");
                    return true;
                }

                if (!Boolean.TryParse(useLegacy, out bool value)) {
                    Log.Warn("Setting for Legacy TLS is  invalid, current value " + useLegacy + ". Boolean expected. Using Current TLS configuration (MailKit).");
                    return true;
                }

                return value;
            }
        }

        // Specifies the server name of the email server.
        private static string MailServerName {
            // Throws, rather than returning an empty name, when EmailServer is blank. Building
            // settings through GetEmailSettings therefore fails before any connection is
            // attempted.
            get {
                string emailServerName = ConfigParamBLL.GetConfigParam("EmailServer");
                if (!string.IsNullOrEmpty(emailServerName))
                    return emailServerName;
                throw new System.Exception("E-mail server is not configured yet. Please contact your administrator.");
            }
        }
        /// <summary>
        /// Specifies authentication type of the email server.
        /// </summary>
        /// <value>
        /// The string authentication type.
        /// </value>        
        private static MailAuthenticationType GetAuthenticationType {
            // A blank value or a non-integer value both give Basic. Any integer is cast without
            // range checking, so for example "7" becomes an undefined enum value that is not
            // Basic.
            get {
                string authenticationType = ConfigParamBLL.GetConfigParam("EmailAuthenticationType");
                if (string.IsNullOrEmpty(authenticationType)) {
                    Log.Error("Authentication Type for E-mail is not configured. Using Default: Basic Authentication.");
                    return MailAuthenticationType.Basic;
                } else {
                    var enumValue = (int)MailAuthenticationType.Basic;
                    if (int.TryParse(authenticationType, out enumValue)) {
                        return (MailAuthenticationType)enumValue;
                    } else {
                        Log.Error($"Failed to parse Authentication Type from para name: EmailAuthenticationType current value {authenticationType}. Using default value: Basic Authentication.");
                        return MailAuthenticationType.Basic;
                    }
                }
            }
        }
        /// <summary>
        /// Specifies Port number of the email server.
        /// </summary>
        private static int EmailPortNumber {
            // A blank port is treated as fatal and throws. A non-numeric port only logs and
            // returns 25, for example "abc" gives 25.
            get {
                string emailPortNumber = ConfigParamBLL.GetConfigParam("EmailPort");
                if (string.IsNullOrEmpty(emailPortNumber)) {
                    Log.Error("E-mail Port Number is not configured");
                    throw new Exception("E-mail Port Number is not configured");
                } else {
                    var port = 25;
                    if (int.TryParse(emailPortNumber, out port)) {
                        return port;
                    } else {
                        port = 25;
                        Log.Error($"Failed to parse port number from para name: EmailPort current value {emailPortNumber}. Using default value {port}.");
                        return port;
                    }
                }
            }
        }

        #endregion  // Email Properties (Server, Port, Authentication, etc...)

        #region Mailing Dashboard

        #region Generic Dashboard Mailing

        /// <summary>
        /// Sends every tile of a named dashboard view as one message. It reads the layout XML,
        /// loads the saved report behind each tile, and renders the set through
        /// CreateNewMailMessage. The requestor argument is not consulted, and the export is always
        /// tagged MailingDashboard.
        /// </summary>
        public static void MailDashboard(string viewName, string xmlSchema, string fileTypes, bool includeReportUrl, string[] addressees, string messageBody, ReportSecurityContext rsc, bool unzonedClientsVisible, WindowsIdentity identity, Common.Enums.EReportDataActionType requestor) {
            // Checked first so that a missing server or sender address fails before the XML is
            // parsed and any report is exported.
            CheckEmailSettings();

            // Reduces the pipe-delimited body to its text part and appends the report link when
            // includeReportUrl is set. For example, "url|Hello" becomes "Hello" plus NewLines,
            // followed by the link text.
            AddSavedReportLink(ref messageBody, includeReportUrl);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlSchema);
            // The view name is spliced into the XPath. A view that is not found leaves
            // dashboardViewNode null, and reading its Attributes then throws.
            XmlNode dashboardViewNode = doc.SelectSingleNode("*/Views/View[@Name='" + viewName + "']");
            XmlAttribute titleAttr = dashboardViewNode.Attributes["Title"];
            string titleStr = string.Empty;
            if (titleAttr != null) {
                // The subject title combines the view's Title attribute with the current local
                // time in the "g" short date/time pattern. With no Title attribute the title stays
                // empty.
                titleStr = string.Format(Resources.Message_RFX_DashboardTitle, titleAttr.Value, DateTime.Now.ToString("g"));
            }

            List<SavedReport> savedReportList = new List<SavedReport>();

            // Each child View under the dashboard view is one tile. Their document order becomes
            // the order of reports passed to the exporter.
            XmlNodeList dashboardTilesNodes = doc.SelectNodes("*/Views/View[@Name='" + viewName + "']/Views/View");
            foreach (XmlNode tileNode in dashboardTilesNodes) {
                XmlNode savedReportGUIDNode = tileNode.SelectSingleNode("Params/Param[@Name='SavedReportGUID']");
                // Every tile must carry a Params/Param element named SavedReportGUID. A missing
                // element throws on the attribute access, and a malformed value throws in the Guid
                // constructor.
                string savedReportGUIDString = savedReportGUIDNode.Attributes["Value"].Value;
                SavedReport savedRep = SavedReportBLL.GetSavedReportByGuid(new Guid(savedReportGUIDString));

                savedReportList.Add(savedRep);
            }

            // The embedder lives until after SendEmail, so any resources it creates for inline
            // images stay available while the message is sent.
            using (MailMessageImageEmbedder embedder = new MailMessageImageEmbedder()) {
                EmailMessage emailMessage = new EmailMessage(titleStr, "", messageBody, fileTypes, includeReportUrl, addressees);

                System.Net.Mail.MailMessage message = CreateNewMailMessage(emailMessage, rsc, unzonedClientsVisible, identity, embedder, savedReportList.ToArray(), Common.Enums.EReportDataActionType.MailingDashboard, null);
                SendEmail(message);
            }
        }

        public static void MailDashboardInfo(DashboardInfo dashboardInfo, string fileTypes, bool includeReportURL, string[] addressees, ReportSecurityContext securityContext, bool unzonedClientsVisible, WindowsIdentity identity) {
            // Wraps the dashboard title into an EmailMessage with empty subject and body, then
            // defers to the detailed overload without a service context.
            EmailMessage message = new EmailMessage(dashboardInfo.Title, "", "", fileTypes, includeReportURL, addressees);

            MailDashboardInfoDetailed(dashboardInfo, message, securityContext, unzonedClientsVisible, identity, null);
        }

        public static void MailDashboardInfoDetailed(DashboardInfo dashboardInfo, EmailMessage message, ReportSecurityContext securityContext, bool unzonedClientsVisible, WindowsIdentity identity, ServiceSecurityContext serviceContext) {
            CheckEmailSettings();

            string messageBody = "";
            AddSavedReportLink(ref messageBody, message.includeReportUrl);
            message.messageBody = messageBody;

            List<SavedReport> savedReportList = new List<SavedReport>();
            // Tiles are turned into unsaved SavedReport objects that carry only criteria, title
            // and the derived report type id. Nothing is looked up from stored saved reports.
            foreach (DashboardTileInfo tileInfo in dashboardInfo.Tiles) {
                // A tile whose DerivedReportTypeGuid is not found gives a null report, and reading
                // report.Id then throws.
                Report report = ReportBLL.GetReportByGUID(tileInfo.DerivedReportTypeGuid);

                SavedReport savedRep = new SavedReport() {
                    criteria = tileInfo.Сriteria.Items,
                    savedreport_name = tileInfo.Title,
                    reportderivedtype_id = report.Id,
                };
                savedReportList.Add(savedRep);
            }

            using (MailMessageImageEmbedder embedder = new MailMessageImageEmbedder()) {
                // The service context is passed through so the report data load can run under the
                // caller's WCF security context.
                System.Net.Mail.MailMessage msg = CreateNewMailMessage(message, securityContext, unzonedClientsVisible, identity, embedder, savedReportList.ToArray(), Common.Enums.EReportDataActionType.MailingDashboard, serviceContext);
                SendEmail(msg);
            }
        }

        /// <summary>
        /// Assembles a dashboard message. It sets the sender and recipients, normalizes and
        /// truncates the subject and body, then exports the whole report array once per requested
        /// format. PDF and HTML go out as attachments or as inline HTML.
        /// </summary>
        private static System.Net.Mail.MailMessage CreateNewMailMessage(EmailMessage Message, ReportSecurityContext rsc, bool unzonedClientsVisible,
                                                                        WindowsIdentity identity, MailMessageImageEmbedder embedder, SavedReport[] reports,
                                                                        Common.Enums.EReportDataActionType requestor, ServiceSecurityContext serviceContext)
        {
            // The sender comes from the EmailFromEmail and EmailFromName parameters with a UTF-8
            // display name. CheckEmailSettings has already rejected a blank EmailFromEmail in the
            // public callers.
            MailAddress fromAddress = new MailAddress(ConfigParamBLL.GetConfigParam("EmailFromEmail"),
                                                ConfigParamBLL.GetConfigParam("EmailFromName"),
                                                Encoding.UTF8);

            System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage() {
                From = fromAddress
            };

            // Each addressee is added separately. A malformed address throws from
            // MailAddressCollection.Add and aborts the whole message.
            foreach (string address in Message.addressees) {
                message.To.Add(address);
            }

            //for message body format
            Message.messageBody = Message.messageBody == null ? string.Empty : Message.messageBody + NewLines;
            //for subject format
            Message.subject = string.IsNullOrEmpty(Message.subject) ? string.Empty : Message.subject + " - ";
            //block messageBody larger than 1000.
            Message.messageBody = Message.messageBody.Length > 1000 ? Message.messageBody.Substring(0, 1000) + NewLines : Message.messageBody;
            //block subject larger than 200.
            Message.subject = Message.subject.Length > 200 ? Message.subject.Substring(0, 200) : Message.subject;

            // The user text, already capped at 1000 characters plus NewLines, is followed by the
            // fixed dashboard body resource.
            message.Body = Message.messageBody + Resources.Message_RFX_MailingDashboardBody;
            message.BodyEncoding = Encoding.UTF8;

            //generate timestamp if not already provided
            string timestamp = (!string.IsNullOrEmpty(Message.mailedReportName)) && Message.mailedReportName.Contains("generated at") ? "" : DateTime.Now.ToString("g");

            //adding default message if empty
            string subj = (!string.IsNullOrEmpty(Message.mailedReportName)) && Message.mailedReportName.Contains("generated at") ? "Dashboard {0}" : Resources.Message_RFX_MalingDashboardSubj;
            // When the report name already contains "generated at", the subject becomes prefix +
            // "Dashboard " + name with no timestamp. Otherwise the resource format receives the
            // name and the current "g" timestamp. For example, subject "Weekly" gives a prefix of
            // "Weekly - ".
            message.Subject = Message.subject + string.Format(subj, Message.mailedReportName, timestamp);

            message.SubjectEncoding = Encoding.UTF8;

            // Read through the cache and passed to the inline-HTML converter, which controls how
            // exported HTML is embedded.
            bool isNew_2020CompatibilityExportEnabled = ConfigParamBLL.GetConfigFlagViaCache("Use2020ReportExportFormat");

            // OBLADEX: Yes, we need caching
            AdditionalInfoExportReport infoExportReport = ReportBLL.GetAdditionalInfoExportReport(reports[0], identity, rsc, unzonedClientsVisible, requestor, loadReportData: true, serviceContext);
            // infoExportReport is built once from reports[0] and shared by every format below, so
            // the array must not be empty. fileTypes is matched by substring, so "pdf,html_a"
            // selects both formats.
            if(Message.fileTypes.Contains("pdf"))
            {
                // The PDF exporter is given the whole array, so every tile goes into a single
                // dashboard.pdf.
                var exporter_PDF = ReportExporter.Create(reports, "pdf", null, infoExportReport, requestor);
                var stream_PDF = exporter_PDF.Export(null);
                System.Net.Mime.ContentType contentType_PDF = new System.Net.Mime.ContentType { MediaType = "application/pdf" };
                // The attachment wraps the exporter's stream directly. The stream must stay open
                // until the message is sent and disposed.
                Attachment attachment_PDF = new Attachment(stream_PDF, contentType_PDF) { Name = "dashboard.pdf" };
                message.Attachments.Add(attachment_PDF);
            }
            // A separate "htm" export is made for the attachment, independent of any inline export
            // below.
            if(Message.fileTypes.Contains(Html_a))
            {
                var exporter_HTML_Attachment = ReportExporter.Create(reports, "htm", null, infoExportReport, requestor);
                var stream_HTML_Attachment = exporter_HTML_Attachment.Export(null);
                System.Net.Mime.ContentType contentType_HTML = new System.Net.Mime.ContentType { MediaType = "text/html" };
                Attachment attachment_HTML = new Attachment(stream_HTML_Attachment, contentType_HTML) { Name = "dashboard.htm" };
                message.Attachments.Add(attachment_HTML);
            }
            // The inline case runs its own third export, because its stream is fully consumed by
            // the reader.
            if(Message.IsHtmlInlineIncluded())
            {
                var exporter_HTML_Inline = ReportExporter.Create(reports, "htm", null, infoExportReport, requestor);
                var stream_HTML_Inline = exporter_HTML_Inline.Export(null);
                // The HTML is read fully into a string and converted into the message body with
                // embedded images, replacing the body built above.
                using(StreamReader reader = new StreamReader(stream_HTML_Inline)) {
                    embedder.ConvertHtmlToInline(ref message, reader.ReadToEnd(), isNew_2020CompatibilityExportEnabled);
                }              
            }
            // Closes the report-data metrics entry opened by GetAdditionalInfoExportReport, after
            // all exports have finished.
            ReportBLL.SetReportDataMetricsEndTime(infoExportReport.reportDataMetricsId);
            return message;
        }

        #endregion Generic Dashboard Mailing

        #region Dashboard Mailing specifics (Schedule Dashboard)

        /// <summary>
        /// Assembles the dashboard's mailing settings. Addresses come from the dashboard row and
        /// the schedule flags come from its "BeReportGen" command schedule.
        /// </summary>
        public static DashboardEmailingSchedule GetDashboardEmailingSchedule(string dashboardName) {
            var dashboard = DAL.DashboardDAL.Instance.GetDashboardByName(dashboardName);

            // An unknown dashboard yields a transient placeholder with command object id 0. The
            // lookup still returns a usable object, which SetDashboardEmailingSchedule treats as
            // new.
            if (dashboard == null)
                dashboard = new Entities.Dashboard {
                    СommandObjectId = 0,
                    Name = dashboardName,
                    EmailAddresses = ""
                };

            DashboardEmailingSchedule des = new DashboardEmailingSchedule {
                DashboardName = dashboardName,
                СommandObjectId = dashboard.СommandObjectId,
                Addresses = dashboard.EmailAddresses.Split(';')
            };

            var CR = DAL.CommandScheduleDAL.Instance.GetCommandSchedule(dashboard.СommandObjectId, "BeReportGen");

            // Without an existing schedule the defaults are enabled, group 0 and Normal priority,
            // so a first save enables mailing.
            if (CR != null) {
                des.IsScheduleEnabled = CR.IsScheduleEnabled;
                des.ScheduleGroupId = CR.ScheduleGroupId;
                des.SchedulePriority = (Common.Enums.ESchedulePriority)CR.SchedulePriority;
            } else {
                des.ScheduleGroupId = 0;
                des.IsScheduleEnabled = true;
                des.SchedulePriority = Common.Enums.ESchedulePriority.Normal;
            }

            return des;
        }

        /// <summary>
        /// Persists the dashboard's address list and then creates or updates its "BeReportGen"
        /// command schedule. The order matters because the schedule needs the dashboard's command
        /// object id.
        /// </summary>
        public static void SetDashboardEmailingSchedule(DashboardEmailingSchedule dashboardEmailingSchedule) {
            var addresses = "";
            // Joins the addresses with ';' and no trailing separator. For example, ["a@x","b@y"]
            // gives "a@x;b@y", the same format GetDashboardEmailingSchedule splits.
            foreach (var address in dashboardEmailingSchedule.Addresses) {
                if (addresses != "")
                    addresses += ";";

                addresses += address;
            }

            // Id 0 means no stored dashboard yet, so a new entity is built from the name. Any
            // other id reloads the stored row, so only EmailAddresses is changed on it.
            var d = dashboardEmailingSchedule.СommandObjectId != 0 ? DAL.DashboardDAL.Instance.GetDashboardById(dashboardEmailingSchedule.СommandObjectId) : new Entities.Dashboard { СommandObjectId = 0, Name = dashboardEmailingSchedule.DashboardName };
            d.EmailAddresses = addresses;
            DAL.DashboardDAL.Instance.SetDashboard(d);

            // The id is copied back from the saved entity so that the schedule below and the
            // caller's object both refer to the same command object.
            dashboardEmailingSchedule.СommandObjectId = d.СommandObjectId;

            // The existing schedule is updated in place; a dashboard that has none yet gets a new
            // one.
            var cr = DAL.CommandScheduleDAL.Instance.GetCommandSchedule(dashboardEmailingSchedule.СommandObjectId, "BeReportGen") ?? new Entities.CommandSchedule();
            cr.СommandObjectId = dashboardEmailingSchedule.СommandObjectId;
            cr.IsScheduleEnabled = dashboardEmailingSchedule.IsScheduleEnabled;
            cr.ScheduleGroupId = dashboardEmailingSchedule.ScheduleGroupId;
            cr.SchedulePriority = dashboardEmailingSchedule.SchedulePriority;
            cr.CommandType = "BeReportGen";
            // The command line repeats the view name and ';'-joined addresses. For example: "-c
            // MailDashboard -p viewName=Sales,addresses=a@x;b@y".
            cr.CommandArgs = "-c MailDashboard -p viewName=" + dashboardEmailingSchedule.DashboardName + ",addresses=" + addresses;

            DAL.CommandScheduleDAL.Instance.SetCommandSchedule(cr);
        }

        /// <summary>
        /// Routes a scheduled command object. If any dashboard customization schedule carries this
        /// id, the dashboard sender handles it. Otherwise it is treated as an individual emailing
        /// schedule.
        /// </summary>
        public static void MailScheduledObject(int scheduleCommandObjectId, WindowsIdentity identity, int requestId = -1) {
            var dashboards = DashboardCustomizationScheduleBLL.GetAllDashboardScheduled();

            // All scheduled dashboards are loaded and filtered in memory by command object id.
            var filteredDashboard = dashboards.Where(t => t.commandobject_id == scheduleCommandObjectId).ToList();
            var hasDashboardSchedule = filteredDashboard.Count > 0;

            if (hasDashboardSchedule) {
                BLL.Dashboard.ScheduleDashboard.SendDashboardByEmailBLL.SendDashboardFromScheduleCommandObject(scheduleCommandObjectId);
            } else {
                MailScheduledObject_Process_IndividualReport(scheduleCommandObjectId, identity, requestId);
            }
        }

        /// <summary>
        /// Runs one emailing schedule. It logs progress to the activity log under requestId,
        /// resolves the personalizing user and builds a security context for non-administrators. It
        /// then mails either saved reports or a dashboard, depending on the command object type.
        /// </summary>
        private static void MailScheduledObject_Process_IndividualReport(int scheduleCommandObjectId, WindowsIdentity identity, int requestId = -1) {
            EmailingSchedule emailingSchedule = EmailingScheduleBLL.GetEmailingSchedule(scheduleCommandObjectId);
            // An unknown schedule id sends nothing and logs nothing.
            if (emailingSchedule != null) {
                //OBLADEX
                if (1 == emailingSchedule.ObladexCacheEnabled) {
                    // Only informational: the ObladexCacheEnabled flag is passed on to
                    // MailSavedReports through MailSchedulledReport.
                    string message = $"Scheduled Mail: OBLADEX caching is ENABLED for {emailingSchedule.EmailingScheduleName}";
                    Log.Info(message);
                    DAL.ActivityLog.AddActivityLog(message, requestId, DAL.ActivityLog.LevelCode.INFO, "MO01");
                }

                // The schedule's Emails value is turned into an address array here. Email-bloc
                // recipients are resolved later, per bloc.
                var emailingAddresses = EmailingScheduleUtils.GetEmailAddresses(emailingSchedule.Emails);

                DAL.ActivityLog.AddActivityLog("Scheduled Mail: Verifying user permissions...", requestId, DAL.ActivityLog.LevelCode.INFO, "MO02");
                var users = Group.GroupBLL.GetUserList();
                // The schedule's PersonalizationSid must match a known user. Otherwise the error
                // is logged and no mail is sent, and the method returns without throwing.
                var user = users.FirstOrDefault(ue => ue.SID == emailingSchedule.PersonalizationSid);
                if (user == null) {
                    Log.Error("Could not find user with SID = " + emailingSchedule.PersonalizationSid + ", email was not sent");
                    return;
                }

                // Administrators keep a null ReportSecurityContext, which is what the report and
                // dashboard paths receive for them.
                var isAdmin = user.Group == "Administrator";
                AppServer.Security.Operation operation = null;
                var authorized = true;
                ReportSecurityContext securityContext = null;
                // Non-administrators get a context built from the schedule's SID and user name,
                // with their AD group SIDs, so exports respect that user's permissions.
                if (!isAdmin) {
                    securityContext = new ReportSecurityContext(emailingSchedule.PersonalizationSid, emailingSchedule.UserName, false);
                    securityContext.Groups = Group.GroupBLL.GetADGroupSIDSByUserSID(securityContext.UserSid, securityContext.Domain);
                }

                // The body starts as the schedule's absolute URI alone. MailSchedulledReport later
                // appends "|" plus the schedule text to it, forming the "url|text" layout
                // AddSavedReportLink expects.
                var body = string.Empty + emailingSchedule.AbsoluteURI;

                DAL.ActivityLog.AddActivityLog("Scheduled Mail: Sending email ...", requestId, DAL.ActivityLog.LevelCode.INFO, "MO02");
                // Command object types other than report and dashboard match no case, and nothing
                // is sent for them.
                switch (emailingSchedule.CommandObjecttypeId) {
                    case (int)Entities.Enums.EnumZCommandObjectTypes.report:
                        // authorized is true on every path and is passed in the
                        // unzonedClientsVisible position.
                        body = MailSchedulledReport(identity, requestId, emailingSchedule, emailingAddresses, authorized, securityContext, body);
                        break;
                    case (int)Entities.Enums.EnumZCommandObjectTypes.dashboard:
                        ReportSecurityContext scheduledPersonalizationSidSecurityContext = null;
                        // The dashboard layout is fetched under the personalizing user's context
                        // whenever a SID is present, including for administrators, so the schema
                        // reflects that user's view.
                        if (!string.IsNullOrEmpty(emailingSchedule.PersonalizationSid)) {
                            scheduledPersonalizationSidSecurityContext = new ReportSecurityContext(emailingSchedule.PersonalizationSid, emailingSchedule.UserName, false);
                            scheduledPersonalizationSidSecurityContext.Groups = Group.GroupBLL.GetADGroupSIDSByUserSID(scheduledPersonalizationSidSecurityContext.UserSid, scheduledPersonalizationSidSecurityContext.Domain);
                            authorized = true;
                        }

                        var schema = UIMetadataBLL.GetUIXMLMetadata(operation, scheduledPersonalizationSidSecurityContext);
                        var dashboard = DAL.DashboardDAL.Instance.GetDashboardById(emailingSchedule.EmailedObjectCommandobjectId);

                        // The dashboard's stored name selects the view inside the schema. The
                        // securityContext from above, which is null for administrators, governs
                        // the data exports.
                        MailDashboard(dashboard.Name, schema, emailingSchedule.FileTypes, true, emailingAddresses, body, securityContext, authorized, identity, Common.Enums.EReportDataActionType.MailingScheduledObject);
                        break;
                }
            }
        }

        /// <summary>
        /// Mails one or more saved reports for a schedule. It sends to the direct address list
        /// once, then once per selected email bloc. Each send filters the reports by that bloc.
        /// msgBody is returned unchanged.
        /// </summary>
        private static string MailSchedulledReport(WindowsIdentity identity, int requestId, EmailingSchedule emailingSchedule, string[] addresses, bool unzonedClientsVisible, ReportSecurityContext securityContext, string msgBody)
        {
            List<SavedReport> savedReportList = new List<SavedReport>();
            // A non-empty EmailedObjectCommandobjectIds list takes precedence. Otherwise the
            // single EmailedObjectCommandobjectId is used.
            if (emailingSchedule.EmailedObjectCommandobjectIds?.Count > 0) {
                foreach (int commandobjectid in emailingSchedule.EmailedObjectCommandobjectIds) {
                    var savedReport = SavedReportBLL.GetSavedReportByCommandObjectId(commandobjectid);
                    savedReportList.Add(savedReport);
                }
            } else {
                var savedReport = SavedReportBLL.GetSavedReportByCommandObjectId(emailingSchedule.EmailedObjectCommandobjectId);
                savedReportList.Add(savedReport);
            }

            // Pipes are replaced with spaces because the text is later joined into "url|text" and
            // split on '|'. A stray pipe would move words into the ticket slot.
            emailingSchedule.EmailsMessage = emailingSchedule.EmailsMessage.Replace('|', ' ');

            var emailSubject = emailingSchedule.EmailsSubject;

            // With exactly one report, its name is appended unless the subject already contains
            // it. For example, "Weekly" with report "Sales" gives "Weekly - Sales", and a blank
            // subject gives "Sales".
            if (savedReportList.Count == 1 && !emailSubject.Contains(savedReportList[0].savedreport_name)) {
                emailSubject = string.IsNullOrWhiteSpace(emailSubject) ? savedReportList[0].savedreport_name : emailSubject + " - " + savedReportList[0].savedreport_name;
            }

            foreach (var savedReport in savedReportList) {
                // The schedule's include flags are copied onto every saved report, because
                // MailReports and the exporters read them from the report objects.
                savedReport.includeCriteria = emailingSchedule.IncludeCriteria;
                savedReport.includeReportDescription = emailingSchedule.IncludeReportDescription;

                // special case to add customer name in subject if it is a MDTR with client as leading level
                if ("8FB8E891-4421-4EA3-BF10-1C10833978A9".ToLower() == savedReport.reportderivedtype_guid.ToString().ToLower()) {
                    // For saved reports whose derived type GUID matches the constant above, the
                    // licensed company name is put in front of the report name. It is also put in
                    // front of the message text when that text does not already contain it,
                    // compared case-insensitively.
                    var companyname = ConfigParamBLL.GetConfigParam("LicensedCompanyName");
                    savedReport.savedreport_name = companyname + " " + savedReport.savedreport_name;
                    if (!emailingSchedule.EmailsMessage.ToLowerInvariant().Contains(companyname.ToLowerInvariant())) {
                        // The company name is put in front of the schedule text, so the report
                        // URL held in msgBody stays as it is.
                        emailingSchedule.EmailsMessage = companyname + " " + emailingSchedule.EmailsMessage;
                    }
                }
            }

            // Null-safe form of the flag. The schedule is non-null on this path because it was
            // already dereferenced above.
            bool obladexCacheEnabled = emailingSchedule?.ObladexCacheEnabled == 1;

            // Falls back to the non-empty report names joined with ", " when the schedule has no
            // name. For example, "Sales, Costs".
            string emailMessageName = emailingSchedule?.EmailingScheduleName
                                      ?? string.Join(", ", from r in savedReportList
                                                           select r.savedreport_name into s
                                                           where !string.IsNullOrEmpty(s)
                                                           select s);

            //Emailing with a list of addresses
            if (addresses != null && addresses.Any()) {
                // The body is msgBody (the URI), then "|", then the schedule text, matching the
                // slots AddSavedReportLink reads.
                var emailMessage = new EmailMessage(emailMessageName, emailSubject, msgBody + "|" + emailingSchedule.EmailsMessage, emailingSchedule.FileTypes, emailingSchedule.IncludeReportURL, addresses);

                // The direct-address send uses the schedule's own zip threshold, cast from its
                // megabyte setting, and passes the schedule so empty-report and HTML-combining
                // rules apply.
                MailSavedReports(savedReportList, emailMessage, securityContext, identity, unzonedClientsVisible, requestId, Common.Enums.EReportDataActionType.MailingScheduledObject, obladexCacheEnabled, null, -1, "", (EZipEmailFileLimits)emailingSchedule.ZipFilesWhenSizeOverMB, emailingSchedule);
            }

            // Emailing with emailing_blocs grouping
            if (emailingSchedule.EmailBlocIds != null && emailingSchedule.EmailBlocIds.Any()) {
                // Only blocs whose Id appears in the schedule's EmailBlocIds are mailed. Bloc ids
                // not found in the list are silently skipped.
                var emailBlocList = EmailBlocBLL.GetEmailBlocsList().Where(eb => emailingSchedule.EmailBlocIds.Contains(eb.Id.Value)).ToList();
                foreach (var emailBloc in emailBlocList) {
                    var emailBlocAddresses = EmailingScheduleUtils.GetEmailAddresses(emailBloc.EmailAddresses);

                    // A bloc with no resolvable addresses sends nothing.
                    if (emailBlocAddresses.Any()) {
                        var emailMessage = new EmailMessage(emailMessageName, emailSubject, msgBody + "|" + emailingSchedule.EmailsMessage, emailingSchedule.FileTypes, emailingSchedule.IncludeReportURL, emailBlocAddresses);
                        // Each bloc send passes the bloc id, so the reports are filtered by it.
                        // The bloc name goes into the subject only when
                        // IncludeEmailBlocNameInSubject is set. Bloc sends always use the
                        // Over_1000_MB zip threshold.
                        MailSavedReports(savedReportList, emailMessage, securityContext, identity, unzonedClientsVisible, requestId, Common.Enums.EReportDataActionType.MailingScheduledObject, obladexCacheEnabled, null, emailBloc.Id.Value, emailingSchedule?.IncludeEmailBlocNameInSubject ?? false ? emailBloc.Name : "", EZipEmailFileLimits.Over_1000_MB, emailingSchedule);
                    }
                }
            }

            return msgBody;
        }

        #endregion Dashboard Mailing specifics (Schedule Dashboard)

        #region DB layer invocations (should be moved out to BLL)

        /// <summary>
        /// Direct pass-through to the dashboard data layer, used by callers that only need the
        /// stored dashboard row.
        /// </summary>
        public static Entities.Dashboard GetDashbordByName(string name) {
            return DAL.DashboardDAL.Instance.GetDashboardByName(name);
        }

        #endregion DB layer invocations (should be moved out to BLL)

        #endregion Mailing Dashboard

        #region Mailing Reports

        #region Saved Report Mailing

        public static void MailSavedReport(SavedReport savedRep, EmailMessage message, ReportSecurityContext rsc, WindowsIdentity identity,
                    bool unzonedClientsVisible, int requestID, Common.Enums.EReportDataActionType requestor, bool obladexCacheEnabled = false, ServiceSecurityContext serviceContext = null,
                    int emailBlocId = -1, string emailBlocName = "", EZipEmailFileLimits zipFilesWhenSizeOver = EZipEmailFileLimits.Over_1000_MB)
        {
            // Wraps a single saved report in a list, so single and multi-report mailing share the
            // same code path.
            MailSavedReports(new List<SavedReport>() { savedRep }, message, rsc, identity, unzonedClientsVisible, requestID, requestor, obladexCacheEnabled, serviceContext, emailBlocId, emailBlocName, zipFilesWhenSizeOver);
        }

        /// <summary>
        /// When a bloc id is given, an "EmailBlocs" criterion holding that id is written into every
        /// report's criteria. It then forwards to MailReports as a non-alert send.
        /// </summary>
        public static void MailSavedReports(List<SavedReport> savedReps, EmailMessage message, ReportSecurityContext rsc, WindowsIdentity identity,
                    bool unzonedClientsVisible, int requestID, Common.Enums.EReportDataActionType requestor, bool obladexCacheEnabled = false,
                    ServiceSecurityContext serviceContext = null, int emailBlocId = -1, string emailBlocName = "", EZipEmailFileLimits zipFilesWhenSizeOver = EZipEmailFileLimits.Over_1000_MB, EmailingSchedule emailingSchedule = null)
        {
            if (emailBlocId != -1) {
                foreach (var savedReport in savedReps) {
                    // The indexer replaces any earlier "EmailBlocs" entry. The same report list
                    // can therefore be sent once per bloc, each time filtered by the current bloc
                    // only. The criteria dictionary must not be null.
                    savedReport.criteria["EmailBlocs"] = new QueryCriteriaItem() { Name = "EmailBlocs", Values = new List<Object>() { emailBlocId } };
                }
            }

            MailReports(savedReps, message, rsc, identity, unzonedClientsVisible, requestor, obladexCacheEnabled, false, requestID, serviceContext, emailBlocName, zipFilesWhenSizeOver, emailingSchedule);
        }

        /// <summary>
        /// Returns true only when the derived report exists and its base type name is exactly
        /// "MasterDetailTabularReport" or "CustomTabular". An empty GUID, an unknown report or any
        /// other base type gives false.
        /// </summary>
        private static bool IsTabularReport(Guid derivedReportGuid) {
            bool tabularReport = false;
            ReportBaseType reportBaseType = null;
            if (derivedReportGuid != System.Guid.Empty) {
                Report reportDerivedType = ReportBLL.GetReportByGUID(derivedReportGuid);
                if (reportDerivedType != null) {
                    reportBaseType = ReportBaseTypeBLL.GetReportBaseTypeById(reportDerivedType.ReportBaseTypeId);
                }
                if (reportBaseType != null &&
                    ((reportBaseType.Name == "MasterDetailTabularReport") ||
                    (reportBaseType.Name == "CustomTabular"))) {
                    tabularReport = true;
                }
            }
            return tabularReport;
        }

        #region Export and email report attachments

        /// <summary>
        /// Copies each exported stream into memory. When a schedule asks for it, html_a files are
        /// merged into one indexed HTML file. The total size decides whether non-inline files are
        /// zipped, and the method then attaches, zips or inlines each allowed file. The returned
        /// list owns the memory streams, which the caller disposes.
        /// </summary>
        private static List<ExportedReportForEmail> AddEmailReportAttachments(IEnumerable<ExportedReportForEmail> exportedFiles,
                                                          MailMessage message, MailMessageImageEmbedder embedder, string zipFileName,
                                                          EZipEmailFileLimits zipFilesWhenSizeOver = EZipEmailFileLimits.Over_1000_MB,
                                                          EmailingSchedule emailingSchedule = null) {
            // Same cached flag CreateNewMailMessage uses. It is passed to every inline HTML
            // conversion below.
            var is2020CompatiblityExportEnabled = ConfigParamBLL.GetConfigFlagViaCache("Use2020ReportExportFormat");
            var files = new List<ExportedReportForEmail>();
            var stringHTML = string.Empty;
            Stream outputStream = new MemoryStream();
            long totalSizeBytes = 0;
            // The index header is started only for scheduled sends. Ad hoc sends never combine
            // HTML files, so they never use it.
            string htmIndex = (emailingSchedule != null) ? "<!DOCTYPE html><html><body> Index: " : string.Empty;          
            foreach (var exportedMailFile in exportedFiles) {
                // The exporter's stream is disposed right after copying. Only the memory copy
                // travels on, so each original stream can be read once.
                using (Stream stream = exportedMailFile.FileStream) {
                    var copy = new MemoryStream();
                    stream.CopyTo(copy);
                    // The size is counted before combining or filtering, so html_i and merged HTML
                    // files also count toward the zip threshold.
                    totalSizeBytes += copy.Length;
                    // A lazy row counter, when present, is evaluated once here. Otherwise the
                    // stored TotalRows is used. The value decides later whether an empty report
                    // may be sent.
                    var totalRows = exportedMailFile.GetTotalRows?.Invoke() ?? exportedMailFile.TotalRows;

                    // With CombineHtmFiles set, each html_a export is held back as a file. Its
                    // HTML is appended behind an anchor, and a link to that anchor is added to the
                    // index.
                    if (exportedMailFile.FileType == "html_a" && emailingSchedule != null && emailingSchedule.CombineHtmFiles) {
                        // Anchor ids come from the object's hash code and only need to be unique
                        // within this one message. The link text is the file name without ".htm".
                        string reportId = "Report" + exportedMailFile.GetHashCode().ToString();
                        htmIndex += "<a style=\"margin-right: 7px\" href=\"#" + reportId + "\">" + exportedMailFile.FileName.Replace(".htm", "") + "</a>";
                        string anchor = "<hr><a id=\"" + reportId + "\" />";
                        copy.Seek(0, SeekOrigin.Begin);
                        var result = new StreamReader(copy);
                        var htmlOneReport = result.ReadToEnd();
                        stringHTML += anchor + htmlOneReport;
                    } else {
                        files.Add(new ExportedReportForEmail {
                            FileName = exportedMailFile.FileName,
                            FileType = exportedMailFile.FileType,
                            FileStream = copy,
                            TotalRows = totalRows
                        });
                    }
                    // Rewinds the copy so that later attachment, zipping or reading starts at the
                    // first byte.
                    copy.Position = 0;
                }
            }

            // The merged document is the index followed by every report's anchor and HTML. It is
            // added as one html_a file named after the schedule, with TotalRows set to 1 so the
            // empty-report rule never drops it.
            if (emailingSchedule != null && emailingSchedule.CombineHtmFiles && stringHTML.Length > 0) {
                var outputStreamTemp = new MemoryStream();
                var writer = new StreamWriter(outputStreamTemp);
                stringHTML = htmIndex + stringHTML;
                writer.Write(stringHTML);
                writer.Flush();
                files.Add(new ExportedReportForEmail {
                    FileName = emailingSchedule.EmailingScheduleName + ".htm",
                    FileType = "html_a",
                    FileStream = outputStreamTemp,
                    TotalRows = 1
                });
                outputStreamTemp.Seek(0, SeekOrigin.Begin);
            }

            MemoryStream appZipFileStream = null;
            var useZipFile = false;
            // A negative threshold value turns zipping off. Otherwise the enum's integer value is
            // read as megabytes. For example, a value of 5 means zip once the total reaches 5 ×
            // 1,048,576 = 5,242,880 bytes.
            if ((int)zipFilesWhenSizeOver >= 0 && (totalSizeBytes >= ((int)zipFilesWhenSizeOver * (1024 * 1024)))) {
                useZipFile = true;
                appZipFileStream = new MemoryStream();
            }

            // When no inline report exists, the body is still wrapped in a styled HTML page with
            // the export logo, so the message always goes out as HTML.
            if (!files.Any(x => x.FileType == "html_i")) {
                var logo = ImageBLL.GetImage(ImageBLL.ImageType.ExportLogo);
                var htmlMemorize = $@"
                    <head>
                        <style>
                            {Resources.EmbeddedHtmlStyles}
                        </style>
                    </head>
                    <body>
                        <img src=""{logo}"" />{MailingBLL.HtmlNewLines}<!-- MESSAGE PLACEHOLDER -->
                    </body>
                ";
                // The placeholder comment marks where the converter puts the existing message
                // text.
                embedder.ConvertHtmlToInline(ref message, htmlMemorize, is2020CompatiblityExportEnabled);
            }

            // False only for the first inline report, so that report's conversion differs from
            // those that follow.
            var newStyleX = false;
            foreach (var file in files) {
                var currentType = file.FileType;
                var currentName = file.FileName;
                var currentStream = file.FileStream;
                // Files are skipped when the schedule forbids empty reports and they have no rows.
                // Ad hoc sends, where the schedule is null, keep every file.
                if (AllowSendEmptyReport(emailingSchedule, file.TotalRows)) {
                    switch (currentType) {
                        case "pdf":
                        case "txt":
                        case "csv":
                        case "xlsx":
                        case "html_a":
                            // When zipping, each file is written into the shared archive and its
                            // memory stream is disposed at once. The reference is set to null so
                            // it is not attached.
                            if (useZipFile) {
                                AddFileToZip(appZipFileStream, currentStream, currentName);
                                currentStream.Dispose();
                                currentStream = null;
                            } else {
                                // The MIME type is looked up by extension, and html_a maps to
                                // "htm". The attachment shares the memory stream held in the
                                // returned list.
                                var attachment = new Attachment(currentStream, currentName, ReportExporter.FileTypeMap[currentType == "html_a" ? "htm" : currentType]);
                                message.Attachments.Add(attachment);
                            }

                            break;
                        case "html_i":
                            using (var reader = new StreamReader(currentStream)) {
                                // Inline HTML is read fully and merged into the message body
                                // rather than attached. Several html_i files are appended one
                                // after another.
                                embedder.ConvertHtmlToInline(ref message, reader.ReadToEnd(), is2020CompatiblityExportEnabled, newStyleX);
                                newStyleX = true;
                            }

                            break;
                    }
                }
            }

            // The zip is attached only when at least one non-inline file exists. It is rewound
            // first because AddFileToZip leaves the position at the archive end.
            if (useZipFile && (files != null && files.Count(x => x.FileType != "html_i") > 0)) {
                appZipFileStream.Position = 0;
                message.Attachments.Add(new Attachment(appZipFileStream, zipFileName, ReportExporter.FileTypeMap["zip"]));
            }

            // Returns the in-memory files, not the input list. MailReports disposes their streams
            // in its finally block once the message has been sent.
            return files;
        }

        /// <summary>
        /// True when there is no schedule, when the schedule allows empty reports, or when the file
        /// has at least one row. For example, a schedule with SendEmptyReport false and 0 rows
        /// gives false.
        /// </summary>
        private static bool AllowSendEmptyReport(EmailingSchedule emailingSchedule, int totalRows) {
            return emailingSchedule == null || emailingSchedule.SendEmptyReport || totalRows > 0;
        }

        private static void AddFileToZip(MemoryStream zipFileStream, Stream reportStream, string fileName, CompressionLevel compressionLevel = CompressionLevel.Optimal) {
            // Reopens the archive in Update mode for each file. leaveOpen keeps the memory stream
            // alive, so entries from several calls build up in one zip.
            using (ZipArchive zip = new ZipArchive(zipFileStream, ZipArchiveMode.Update, true)) {
                var newFile = zip.CreateEntry(fileName, compressionLevel);

                using (var fileData = newFile.Open()) {
                    reportStream.CopyTo(fileData);
                }
            }
        }

        private static string GetReportNameForFile(SavedReport report, string emailBlocName) {
            // Puts the bloc name after the report name and then strips all whitespace. For
            // example, "Sales Report" with bloc "East" gives "SalesReport_East". A blank name
            // gives "report", and the bloc name is dropped.
            var name = report.savedreport_name;
            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(emailBlocName)) name = name + "_" + emailBlocName;
            return Regex.Replace(string.IsNullOrEmpty(name) ? "report" : name, @"\s+", "");
        }

        #endregion Export and email report attachments

        #endregion Saved Report Mailing

        #region Legacy Report Mailing (For MailReport Command Object)

        /// <summary>
        /// Central report mailer. It validates recipients, builds the sender, recipients, HTML body
        /// and subject, exports each saved report in the requested formats, attaches them, and
        /// sends unless an empty-report rule vetoes it. Failures are logged and rethrown as
        /// ApplicationException, and streams and the message are always disposed.
        /// </summary>
        public static void MailReports(List<SavedReport> savedReps, EmailMessage emailMessage, ReportSecurityContext rsc, WindowsIdentity identity,
                    bool unzonedClientsVisible, Common.Enums.EReportDataActionType requestor, bool obladexCacheEnabled = false, bool isAlert = false, int request_id = -1,
                    ServiceSecurityContext serviceContext = null, string emailBlocName = "", EZipEmailFileLimits zipFilesWhenSizeOver = EZipEmailFileLimits.Over_1000_MB,
                    EmailingSchedule emailingSchedule = null)
        {
            // Validates server and sender settings before anything is exported, so a misconfigured
            // system fails fast.
            CheckEmailSettings();
            // With no addressees, the failure is written to the activity log when a request id
            // exists, and then thrown.
            if (emailMessage.addressees == null || emailMessage.addressees.Length == 0) {
                string noAddresses = Resources.ErrorMessage_RFX_SavedReport_NoEmailAddress;

                if (request_id != -1) {
                    string logMessage = Resources.ErrorMessage_RFX_SavedReport_NoEmailAddress;
                    DAL.ActivityLog.AddActivityLog(logMessage, request_id, DAL.ActivityLog.LevelCode.ERROR, "EM01");
                }

                throw new System.Exception(noAddresses);
            }

            // A request id of -1 means the call is not tracked, so no activity-log rows are
            // written for it.
            if (request_id != -1) {
                string logMessage = "Generating Email ...";
                DAL.ActivityLog.AddActivityLog(logMessage, request_id, DAL.ActivityLog.LevelCode.INFO, "EM02");
            }

            MailAddress fromAddress = new MailAddress(ConfigParamBLL.GetConfigParam("EmailFromEmail"),
                                                      ConfigParamBLL.GetConfigParam("EmailFromName"),
                                                      System.Text.Encoding.UTF8);

            System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage() {
                From = fromAddress
            };

            foreach (string address in emailMessage.addressees) {
                message.To.Add(address);
            }


            string reportDescription = string.Empty;

            // Alerts keep their body as given. Only normal sends parse the pipe-delimited body,
            // add the report link and optionally the description.
            if (!isAlert) {
                string messageBody = emailMessage.messageBody;

                AddSavedReportLink(ref messageBody, emailMessage.includeReportUrl);

                // The two-newline sequence must be replaced before single "\n". Replacing "\n"
                // first would break up each NewLines pair and leave "\r" characters between the
                // tags.
                messageBody = messageBody.Replace(NewLines, HtmlNewLines).Replace("\n", "<br />");
                emailMessage.messageBody = messageBody;

                // The description is used only when exactly one report is sent and that report
                // opts in. With several reports it is left out.
                reportDescription = ((savedReps?.Count == 1) && savedReps.FirstOrDefault().includeReportDescription) ? savedReps.FirstOrDefault().savedreport_description : string.Empty;
                // The description is added as plain text only when no inline HTML will replace the
                // body.
                if (!string.IsNullOrEmpty(reportDescription) && !emailMessage.IsHtmlInlineIncluded()) {
                    emailMessage.messageBody = emailMessage.messageBody + ReportDescription + reportDescription;
                }
            }

            // Removes characters that are invalid in file names from the subject, such as ':' and
            // '/' on Windows. For example, "Sales: Q1/Q2" becomes "Sales Q1Q2".
            emailMessage.subject = RemoveInvalidChars(emailMessage.subject) ?? string.Empty;
            
            // Bodies over 1000 characters keep their first 1000 characters plus NewLines. Subjects
            // over 200 characters are cut to 200 with nothing appended.
            var body_will_be_cut = emailMessage.messageBody.Length > 1000;
            Log.Info("The body will be cut? " + body_will_be_cut.ToString());
            //block messageBody larger than 1000.
            emailMessage.messageBody = body_will_be_cut ? emailMessage.messageBody.Substring(0, 1000) + MailingBLL.NewLines : emailMessage.messageBody;
            // block subject larger than 200.
            emailMessage.subject = emailMessage.subject.Length > 200 ? emailMessage.subject.Substring(0, 200) : emailMessage.subject;

            message.Body = emailMessage.messageBody;

            // The attachment notice and the report body resource are added only when files are
            // requested and none is inline HTML.
            if (!string.IsNullOrEmpty(emailMessage.fileTypes)) {
                Log.Info("FileTypes: " + emailMessage.fileTypes);
                if (!emailMessage.IsHtmlInlineIncluded()) {
                    // This updates emailMessage.messageBody after message.Body has already been
                    // copied from it.
                    if (!string.IsNullOrEmpty(reportDescription) && (!emailMessage.messageBody.Contains(reportDescription))) {
                        emailMessage.messageBody = emailMessage.messageBody + ReportDescription + reportDescription;
                    }

                    message.Body += MailingBLL.HtmlNewLines;
                    message.Body += Resources.Message_RFX_MailingReportAttachmentFYI;

                    if (!isAlert) {
                        message.Body += MailingBLL.HtmlNewLines;
                        message.Body += Resources.Message_RFX_MailingReportBody;
                    }
                }
            }

            message.BodyEncoding = System.Text.Encoding.UTF8;

            // Alerts whose report name contains the hidden-alert marker keep their subject exactly
            // as given. No default report-name subject is substituted for them.
            bool isClosedAlert = savedReps.Any(s => (s.savedreport_name ?? "").Contains("[HIDDEN_ALERT_REPORT]"));

            if (isClosedAlert) {
                message.Subject = RemoveInvalidChars(emailMessage.subject);
            } else {
                // A blank subject falls back to the resource format filled with the mailed report
                // name. If both are blank, the subject stays empty.
                if (string.IsNullOrEmpty(emailMessage.subject.Trim()) && !string.IsNullOrEmpty(emailMessage.mailedReportName)) {
                    string subject = string.Format(Resources.Message_RFX_MailingReportSubj, emailMessage.mailedReportName);
                    message.Subject = RemoveInvalidChars(subject);
                } else {
                    message.Subject = RemoveInvalidChars(emailMessage.subject);
                }
            }

            // The bloc name is appended in parentheses, for example "Weekly (East)". The hex dump
            // logs each character so that invisible or unusual characters in bloc names can be
            // seen in the log.
            if (!string.IsNullOrEmpty(emailBlocName)) {
                Log.Info("emailBlocName: " + emailBlocName + " - " + MailingBLL.ParseEmailBlocToLog(emailBlocName));
                message.Subject = RemoveInvalidChars(message.Subject + " (" + emailBlocName + ")");
            }

            message.SubjectEncoding = System.Text.Encoding.UTF8;

            if (request_id != -1) {
                string message1 = "Sending Email ... subject: " + message.Subject; 
                DAL.ActivityLog.AddActivityLog(message1, request_id, DAL.ActivityLog.LevelCode.INFO, "EM03");
            }
            Log.Info("Sending e-mail: " + message.Subject + ", request id:'" + request_id.ToString() + "'.");
            // Declared before the try so the finally block can dispose every exported stream even
            // when exporting fails halfway.
            List<ExportedReportForEmail> MailFiles = new List<ExportedReportForEmail>();
            try {
                //EMBED IMAGES ON EMAIL
                using (MailMessageImageEmbedder embedder = new MailMessageImageEmbedder()) {
                    if (!string.IsNullOrEmpty(emailMessage.fileTypes)) {
                        foreach (var savedRep in savedReps) {
                            // Each saved report is exported separately, and the results are
                            // appended in report order. Their file names and formats come from
                            // PrepareJQGridEmailReport.
                            IEnumerable<ExportedReportForEmail> MailFileResults = PrepareJQGridEmailReport(savedRep, emailMessage.fileTypes,
                                rsc, identity, unzonedClientsVisible, requestor, obladexCacheEnabled, serviceContext, emailBlocName);
                            MailFiles.AddRange(MailFileResults);
                        }

                        // One report gives a zip named after it, for example "SalesReport.zip".
                        // Several reports share "reports.zip".
                        string zipFileName = (savedReps.Count == 1
                            ? GetReportNameForFile(savedReps[0], emailBlocName) + ".zip"
                            : "reports.zip");

                        // The list is replaced by the in-memory copies that
                        // AddEmailReportAttachments returns. Those are the streams the finally
                        // block must dispose.
                        MailFiles = AddEmailReportAttachments(MailFiles, message, embedder, zipFileName, zipFilesWhenSizeOver, emailingSchedule);

                        if (!isAlert) {
                            // Fills the placeholder left in inline HTML bodies with the report
                            // body resource as a table row. Alerts leave the placeholder in place.
                            message.Body = message.Body.Replace("<!-- MESSAGE_RFX_MAILING_REPORT_BODY PLACEHOLDER -->",
                                                                "<tr><td class=\"criteriacell\">" + Resources.Message_RFX_MailingReportBody + "</td></tr>" + MailingBLL.HtmlNewLines);
                        }
                    }

                    var sendEmail = true;
                    // A schedule that forbids empty reports sends only when at least one exported
                    // file has rows. For example, three files with 0 rows each means no e-mail. An
                    // empty file list also means no e-mail.
                    if (emailingSchedule != null && !emailingSchedule.SendEmptyReport) {
                        sendEmail= false;
                        foreach (var file in MailFiles) {
                            if (AllowSendEmptyReport(emailingSchedule, file.TotalRows)) {
                                sendEmail = true;
                                break;
                            }
                        }
                    }

                    if (sendEmail) {
                        SendEmail(message);
                    }
                }
            } catch (Exception e) {
                // Every failure, whether from export, attachment or sending, is logged to the
                // activity log and the log, and rethrown with the original as inner exception.
                DAL.ActivityLog.AddActivityLog("Failed to send e-mail: " + e.Message, request_id, DAL.ActivityLog.LevelCode.ERROR, "EM04");
                var errormsg = "Error: '" + e.Message + "'";
                Log.Error("Failed to send e-mail. " + errormsg + ", request id:'" + request_id.ToString() + "'.",e);
                throw new ApplicationException("Failed to send e-mail. Please check email configuration in Settings. " + errormsg, e);
            } finally {
                // Disposes the exported memory streams and then every attachment's content stream.
                // Attached streams may be the same objects, so they can be disposed twice.
                if (MailFiles != null) {
                    MailFiles.ForEach(x => {
                        x.FileStream.Dispose();
                        x.FileStream = null;
                    });
                }
                message?.Attachments?.ForEach(x => {
                    x.ContentStream?.Dispose();
                    x.Dispose();
                    x = null;
                });
                message?.Dispose();
                MailFiles = null;
                message = null;
            }
        }

        /// <summary>
        /// Returns null for null, so callers chain "?? string.Empty". Otherwise every invalid
        /// file-name character is removed in turn through RemoveChars.
        /// </summary>
        private static string RemoveInvalidChars(string name) {
            if (name == null) return null;
            return Path.GetInvalidFileNameChars().Aggregate(name, RemoveChars);
        }

        private static string RemoveChars(string text, char ch) {
            return text.Replace(ch.ToString(), string.Empty);
        }

        /// <summary>
        /// Formats each character with its code in at least two hex digits. For example, "AB" gives
        /// "char: A, Hex:41 | char: B, Hex:42".
        /// </summary>
        public static string ParseEmailBlocToLog(string emailblocName) {
            var arrayEmailBlocName = emailblocName.ToCharArray();
            List<string> emailBlocNameList = new List<string>();
            foreach (char item in arrayEmailBlocName) {
                var charstr = item.ToString();
                var sChar = ((int)item).ToString("X2");
                emailBlocNameList.Add("char: " + charstr + ", Hex:" + sChar);
            }
            return string.Join(" | ", emailBlocNameList);
        }

        /// <summary>
        /// Mails a report by derived type GUID and criteria, without a stored saved report, and
        /// with no service context.
        /// </summary>
        public static void MailReport(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria, EmailMessage message, bool includeCriteria, bool includeReportDescription,
                    string savedReportDescription, ReportSecurityContext securityContext, WindowsIdentity identity, bool unzonedClientsVisible, int requestID,
                    Common.Enums.EReportDataActionType requestor, EZipEmailFileLimits zipFilesWhenSizeOver = EZipEmailFileLimits.Over_1000_MB)
        {
            MailReportDetailed(reportGUID, criteria, message, includeCriteria, includeReportDescription, savedReportDescription, securityContext, identity, unzonedClientsVisible, requestID, requestor, null, zipFilesWhenSizeOver);
        }

        /// <summary>
        /// Builds a transient SavedReport from the GUID, taking its name from the message's mailed
        /// report name. It is sent as a single report with no bloc and no OBLADEX caching.
        /// </summary>
        public static void MailReportDetailed(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria, EmailMessage message, bool includeCriteria, bool includeReportDescription,
                    string savedReportDescription, ReportSecurityContext securityContext, WindowsIdentity identity, bool unzonedClientsVisible, int requestID,
                    Common.Enums.EReportDataActionType requestor, ServiceSecurityContext serviceContext = null, EZipEmailFileLimits zipFilesWhenSizeOver = EZipEmailFileLimits.Over_1000_MB)
        {
            // An unknown GUID gives a null report, and reading report.Id then throws.
            Report report = ReportBLL.GetReportByGUID(reportGUID);

            SavedReport savedRep = new SavedReport() {
                includeCriteria = includeCriteria,
                includeReportDescription = includeReportDescription,
                reportderivedtype_id = report.Id,
                criteria = criteria,
                savedreport_name = message.mailedReportName,
                savedreport_description = savedReportDescription,
                reportderivedtype_guid = reportGUID
            };

            MailSavedReport(savedRep, message, securityContext, identity, unzonedClientsVisible, requestID, requestor, false, serviceContext, -1, "", zipFilesWhenSizeOver);
        }

        /// <summary>
        /// Mails a master report together with a detail report. Each has its own GUID and criteria,
        /// and they are sent in that order in one message.
        /// </summary>
        public static void MailReportDetailedWithDetails(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria, Guid reportDetailGuid, Dictionary<string, QueryCriteriaItem> criteriaDetail,
                    EmailMessage message, bool includeCriteria, bool includeReportDescription, string reportDescription, ReportSecurityContext securityContext, WindowsIdentity identity,
                    bool unzonedClientsVisible, int requestID, Common.Enums.EReportDataActionType requestor, ServiceSecurityContext serviceContext = null,
                    EZipEmailFileLimits zipFilesWhenSizeOver = EZipEmailFileLimits.Over_1000_MB)
        {
            Report report = ReportBLL.GetReportByGUID(reportGUID);

            SavedReport savedRep = new SavedReport() {
                includeCriteria = includeCriteria,
                includeReportDescription = includeReportDescription,
                reportderivedtype_id = report.Id,
                criteria = criteria,
                savedreport_name = message.mailedReportName,
                savedreport_description = reportDescription,
                reportderivedtype_guid = reportGUID
            };

            Report reportDetail = ReportBLL.GetReportByGUID(reportDetailGuid);

            // The detail never carries a description and is named after the master with "_detail"
            // appended. With two reports, the zip name becomes "reports.zip".
            SavedReport savedRepDetail = new SavedReport() {
                includeCriteria = includeCriteria,
                includeReportDescription = false,
                reportderivedtype_id = reportDetail.Id,
                criteria = criteriaDetail,
                savedreport_name = message.mailedReportName + "_detail",
                reportderivedtype_guid = reportDetailGuid
            };

            MailSavedReports(new List<SavedReport>() { savedRep, savedRepDetail }, message, securityContext, identity, unzonedClientsVisible, requestID, requestor, false, serviceContext, -1, "", zipFilesWhenSizeOver);
        }

        #endregion Legacy Report Mailing (For MailReport Command Object)

        #endregion Mailing Reports

        #region Mailing Alerts

        /// <summary>
        ///  This method mails a single report as an alert, since the settings of an alert get passed in the same way as for MailReports
        /// </summary>
        /// <param name="savedRep"></param>
        /// <param name="message"></param>
        /// <param name="rsc"></param>
        /// <param name="identity"></param>
        /// <param name="unzonedClientsVisible"></param>
        /// <param name="requestID"></param>
        public static void MailAlertReport(SavedReport savedRep, EmailMessage message, ReportSecurityContext rsc, WindowsIdentity identity,
                    bool unzonedClientsVisible, Common.Enums.EReportDataActionType requestor, bool obladexCacheEnabled = false, int requestID = -1,
                    EZipEmailFileLimits zipFilesWhenSizeOver = EZipEmailFileLimits.Over_1000_MB)
        {
            // Sends with isAlert true. The body is used as given, without link parsing,
            // description or the report body resource, and no service context or bloc is used.
            MailReports(new List<SavedReport>() { savedRep }, message, rsc, identity, unzonedClientsVisible, requestor, obladexCacheEnabled, true, requestID, null, "", zipFilesWhenSizeOver);
        }

        #endregion Mailing Alerts

        #region Mailing generic reports (Reporting Services)

        #region REPORT_GENERIC

        #region Email Generic Report with a PDF formed by binary (SendEmailWithPdfInBase64Format)

        /// <summary>
        /// Mails a PDF supplied as base64 with an HTML body. It encodes the user text, optionally
        /// adds a bold "Sent by" line for the user found by SID, and embeds the supplied image for
        /// the dashboard.
        /// </summary>
        public static ResponseDefault SendEmailWithPdfInBase64Format(string to, string subject, string messageBody, string pdfFileName, string pdfBase64, string imageBase64, int idDashboard, string sid) {
            // Invalid base64 throws here, before the try block in SendEmailForPdfBase64Format, so
            // this error reaches the caller instead of the response.
            byte[] bytes = Convert.FromBase64String(pdfBase64);
            MemoryStream ms = new MemoryStream(bytes);

            // The extension check ignores case, so "a.PDF" is kept and "report" becomes
            // "report.pdf".
            if (!pdfFileName.ToLower().EndsWith(".pdf"))
                pdfFileName += ".pdf";

            Attachment attachment = new Attachment(ms, pdfFileName, "application/pdf");

            List<Attachment> attachments = new List<Attachment>();
            attachments.Add(attachment);

            // The caller's text is HTML-encoded before any markup is added, so only the "Sent by"
            // tags below are live HTML.
            messageBody = HttpUtility.HtmlEncode(messageBody);

            // With a SID, the encoded user name is put first. For example, body "Hi" from user U
            // gives "<b>Sent by U</b>: Hi". An empty body keeps only the label and colon.
            if (!string.IsNullOrEmpty(sid)) {
                UserInfo user = Group.GroupBLL.GetUserBySid(sid);
                string userName = HttpUtility.HtmlEncode(user.Name);
                if (!string.IsNullOrEmpty(messageBody)) {
                    messageBody = "<b>Sent by " + userName + "</b>: " + messageBody;
                } else {
                    messageBody = "<b>Sent by " + userName + "</b>:";
                }
            }


            messageBody = MailMessageWithImageFormatter.GetHtmlWithImageAsBase64(idDashboard, messageBody, imageBase64);

            // Errors from here on are reported through the returned ResponseDefault instead of
            // being thrown.
            return SendEmailForPdfBase64Format(to, subject, messageBody, attachments);
        }

        /// <summary>
        /// Sends an HTML message to a delimited recipient list with the given attachments.
        /// Exceptions are caught and reported through the returned ResponseDefault.
        /// </summary>
        public static ResponseDefault SendEmailForPdfBase64Format(string to, string subject, string messageBody, List<Attachment> attachments) {

            ResponseDefault response = new ResponseDefault();
            try {
                MailAddress fromAddress = new MailAddress(ConfigParamBLL.GetConfigParam("EmailFromEmail"),
                                                    ConfigParamBLL.GetConfigParam("EmailFromName"),
                                               System.Text.Encoding.UTF8);

                using (MailMessage mailMessage = new MailMessage() {
                    From = fromAddress,
                    Subject = subject,
                    Body = messageBody,
                    IsBodyHtml = true
                }) {
                    // A blank recipient string throws ArgumentNullException, which ends up in the
                    // response message. Individual bad addresses are skipped.
                    TrySetToOnMessage(mailMessage, to);

                    if (attachments != null) {
                        foreach (var item in attachments)
                            mailMessage.Attachments.Add(item);
                    }

                    SendEmail(mailMessage);
                }
            } catch (Exception e) {
                // Success is set to false and the exception text is copied, and the method returns
                // normally.
                response.Success = false;
                response.Message = e.Message;
            }

            return response;
        }

        #endregion Email Generic Report with a PDF formed by binary (SendEmailWithPdfInBase64Format)

        #endregion REPORT_GENERIC

        #region Tools

        /// <summary>
        /// Get all Email of Object Mail 
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private static string[] GetEmailAddressOfObjectMail(MailMessage message) {
            // Collects every To, CC and Bcc address so that a failed-recipient fault can list all
            // intended recipients.
            List<string> emails = new List<string>();

            if (message.To != null)
                emails.AddRange(message.To.Select(x => x.Address).ToArray());

            if (message.CC != null)
                emails.AddRange(message.CC.Select(x => x.Address).ToArray());

            if (message.Bcc != null)
                emails.AddRange(message.Bcc.Select(x => x.Address).ToArray());

            return emails.ToArray();
        }

        /// <summary>
        /// Blank input throws. Otherwise the string is split on ',', ';' or newline and each piece
        /// is added. Pieces that MailAddressCollection rejects, such as the empty entry after a
        /// trailing ';', are dropped silently.
        /// </summary>
        public static void TrySetToOnMessage(MailMessage mailMessage, string to) {
            if (string.IsNullOrEmpty(to)) throw new ArgumentNullException("to");

            string[] add = to.Split(new[] { ',', ';', '\n' });
            foreach (var item in add) {
                try {
                    mailMessage.To.Add(item);
                } catch { }
            }
        }

        #endregion Tools

        #endregion Mailing generic reports (Reporting Services)

        #region Mailing Misc

        /// <summary>
        /// Returns quietly when the annotation, client ids or addressees are missing or empty. Only
        /// then are the mail settings checked and the annotation message sent.
        /// </summary>
        public static void MailAnnotation(Annotation annt, int[] clientIds, string[] addressees) {
            if (annt == null || clientIds == null || clientIds.Length == 0 || addressees == null || addressees.Length == 0)
                return;

            CheckEmailSettings();

            MailAddress fromAddress = new MailAddress(ConfigParamBLL.GetConfigParam("EmailFromEmail"), ConfigParamBLL.GetConfigParam("EmailFromName"), System.Text.Encoding.UTF8);

            MailMessage message = new System.Net.Mail.MailMessage() {
                From = fromAddress
            };

            foreach (string address in addressees)
                message.To.Add(address);

            // Each client is loaded one by one. An id that returns null throws when the name is
            // read.
            List<AppServer.DataContracts.Client> clients = clientIds.Select(id => ClientBLL.GetClientById(id)).ToList();
            // The aggregate puts each later name in front. For example, A, B, C gives "C, B, A".
            // The list is non-empty here because clientIds passed the length check.
            string clientNames = clients.Select(client => client.Name)
                                        .Aggregate((workingSequence, next) => next + ", " + workingSequence)
                                        .TrimEnd(' ', ',');

            // An annotation counts as new when its created and modified timestamps are equal,
            // which selects the "new" subject. Otherwise the "edited" subject is used.
            bool isNewAnnotation = annt.DateCreated == annt.DateModified;

            message.Body = string.Format(Resources.Message_Annt_MailingAnnotationBody, annt.Title, annt.Description, clientNames, annt.TicketId, annt.Ticket, annt.DateCreated, annt.CreatedBy, annt.DateModified);
            message.Subject = isNewAnnotation ? Resources.Message_Annt_MailingNewAnnotationSubj : Resources.Message_Annt_MailingEditedAnnotationSubj;
            message.BodyEncoding = System.Text.Encoding.UTF8;
            message.SubjectEncoding = System.Text.Encoding.UTF8;
            SendEmail(message);
        }

        /// <summary>
        /// Sends a message the caller has already built, through the configured transport, without
        /// any setting or address checks.
        /// </summary>
        public static void MailLicenseCountAndMetricsRollup(MailMessage message) {
            SendEmail(message);
        }

        /// <summary>
        /// Sends a plain text message to the given addressees. Missing addressees throw
        /// ArgumentException, and null subject or body become empty.
        /// </summary>
        public static void MailMessage(string subject, string messageBody, string[] addressees) {
            CheckEmailSettings();
            if (addressees == null || addressees.Length == 0) {
                var noAddresses = Resources.ErrorMessage_RFX_SavedReport_NoEmailAddress;
                throw new System.ArgumentException(noAddresses);
            }

            MailAddress fromAddress = new MailAddress(ConfigParamBLL.GetConfigParam("EmailFromEmail"), ConfigParamBLL.GetConfigParam("EmailFromName"), System.Text.Encoding.UTF8);

            MailMessage message = new System.Net.Mail.MailMessage() {
                From = fromAddress
            };

            foreach (string address in addressees)
                message.To.Add(address);

            messageBody = messageBody ?? "";
            subject = subject ?? "";

            message.Body = messageBody;
            message.BodyEncoding = System.Text.Encoding.UTF8;
            message.Subject = subject;
            message.SubjectEncoding = System.Text.Encoding.UTF8;
            SendEmail(message);
        }

        /// <summary>
        /// Sends a message with settings supplied by the caller, not the stored ones, so a
        /// configuration can be tried before it is saved.
        /// </summary>
        public static void MailTestEmailMessage(string mailServerName, string subject, string port, string accountName,
                                                string password, string messageBody, string fromEmail, string fromName,
                                                bool requireSSL, bool startTLS, bool sendAnon, string toAddress, int authType,
                                                string tenantId, string clientId, string clientSecret)
        {
            // Only the recipient is validated up front. Bad sender addresses or ports throw inside
            // the try block and are logged before being rethrown.
            if (string.IsNullOrEmpty(toAddress)) {
                string noAddresses = Resources.ErrorMessage_RFX_SavedReport_NoEmailAddress;
                throw new ArgumentException(noAddresses);
            }

            try {
                MailAddress fromAddress = new MailAddress(fromEmail, fromName, System.Text.Encoding.UTF8);

                MailMessage message = new System.Net.Mail.MailMessage() {
                    From = fromAddress
                };

                message.To.Add(toAddress);

                messageBody = messageBody ?? "";
                subject = subject ?? "";

                message.Body = messageBody;
                message.BodyEncoding = System.Text.Encoding.UTF8;
                message.Subject = subject;
                message.SubjectEncoding = System.Text.Encoding.UTF8;

                var EmailSetting = new EmailSettings() {
                    Server = mailServerName,
                    Port = int.Parse(port),
                    UseSSL = requireSSL,
                    UseTLS = startTLS,
                    SendAnon = sendAnon,
                    AccountName = accountName,
                    Password = password,
                    Authentication = (MailAuthenticationType)authType,
                    TenantId = tenantId,
                    ClientId = clientId,
                    ClientSecret = clientSecret
                };

                // isTest makes GetEmailSettings keep these values, decrypting any supplied
                // password and client secret.
                SendEmail(message, true, EmailSetting);
            } catch (Exception ex) {
                // Failures are logged at Info level, together with server and addresses, and the
                // original exception is rethrown unchanged.
                Log.Info(string.Format("Test Email Message Failed: Server {0}, From Email {1}, To Address {2}, Exception {3}", mailServerName, fromEmail, toAddress, ex));
                throw;
            }
        }

        /// <summary>
        /// Format emssage body with link to a saved report
        /// </summary>
        /// <param name="messageBody"></param>
        /// <param name="includeReportURL"></param>
        private static void AddSavedReportLink(ref string messageBody, bool includeReportURL) {
            // Turns a pipe-delimited body into the text part plus an optional link. Slot 0 is the
            // report URL, slot 1 the user text and slot 2 an optional ticket. The URL may be
            // rebased onto EmailReportURL and converted from the old fragment form.
            Log.Info("AddSavedReportLink: messageBody - " + messageBody + ". includeReportURL - " +
                     includeReportURL.ToString());

            // A body with no pipe is a single slot, so all of it is treated as the URL and the
            // text part is empty.
            string[] messageArr = messageBody.Split('|');
            for (int i = 0; i < messageArr.Length; i++) {
                string logItem = messageArr[i] ?? "(empty)";
                Log.Info("messageArr[" + i.ToString() + "] - " + logItem);
            }

            // Only a non-blank second slot is kept as text, followed by NewLines. For example,
            // "u|Hello" gives "Hello" plus NewLines, and "u| " gives an empty text.
            if (messageArr.Length >= 2 && !string.IsNullOrWhiteSpace(messageArr[1])) {
                messageBody = messageArr[1] + NewLines;
                Log.Info("AddSavedReportLink[1.1]: messageBody - " + messageBody);
            } else {
                messageBody = string.Empty;
                Log.Info("AddSavedReportLink[1.2]: messageBody - (empty)");
            }

            string messageURL;
            string machineName = ConfigParamBLL.GetConfigParam("EmailReportURL");

            if (!string.IsNullOrEmpty(machineName)) {
                if (!machineName.StartsWith("http")) {
                    machineName = "http://" + machineName;
                }

                if (!machineName.EndsWith("/")) {
                    machineName += "/";
                }

                messageURL = machineName + messageArr[0].Split('/').Last();
                Log.Info("AddSavedReportLink[2.1]: messageURL - " + messageURL + ". machineName - " + machineName);
            } else {
                messageURL = messageArr[0];
                Log.Info("AddSavedReportLink[2.2]: messageURL - " + messageURL);
            }

            var ticket = messageArr.Length > 2 ? messageArr[2] : null;
            // Also passes the ticket from slot 2 so that the converted URL can carry it.
            messageURL = NormalizeLegacySavedReportUrl(messageURL, ticket);

            if (includeReportURL) {
                // With two slots or fewer the URL is used as is. A third slot adds the ticket
                // unless the URL already has one.
                if (messageArr.Length <= 2) {
                    messageBody = messageBody + string.Format(Resources.Message_RFX_LinkToSavedReportText_Format, messageURL);
                    Log.Info("AddSavedReportLink[3.1]: messageBody - " + messageBody + ". messageURL - " + messageURL);
                } else {
                    var urlWithTicket = EnsureTicketInUrl(messageURL, messageArr[2]);
                    messageBody = messageBody + string.Format(Resources.Message_RFX_LinkToSavedReportText_Format, urlWithTicket);
                    Log.Info("AddSavedReportLink[3.2]: messageBody - " + messageBody + ". messageURL - " + messageURL);
                }
            }
        }

        /// <summary>
        /// Leaves the URL unchanged when either value is blank or a "ticket=" parameter already
        /// exists, checked case-insensitively.
        /// </summary>
        private static string EnsureTicketInUrl(string messageUrl, string ticket) {
            if (string.IsNullOrWhiteSpace(messageUrl) || string.IsNullOrWhiteSpace(ticket)) {
                return messageUrl;
            }

            if (messageUrl.IndexOf("ticket=", StringComparison.OrdinalIgnoreCase) >= 0) {
                return messageUrl;
            }

            var separator = messageUrl.Contains("?") ? '&' : '?';
            return $"{messageUrl}{separator}Ticket={Uri.EscapeDataString(ticket)}";
        }

        /// <summary>
        /// Rewrites URLs whose fragment starts with "#&amp;&amp;" into a DeepLink.aspx query URL.
        /// Every other URL, including relative ones and URLs without TargetView, is returned
        /// unchanged.
        /// </summary>
        private static string NormalizeLegacySavedReportUrl(string messageUrl, string ticket) {
            if (string.IsNullOrWhiteSpace(messageUrl)) {
                return messageUrl;
            }

            if (!Uri.TryCreate(messageUrl, UriKind.Absolute, out var uri)) {
                return messageUrl;
            }

            var fragment = uri.Fragment;
            if (string.IsNullOrWhiteSpace(fragment) || !fragment.StartsWith("#&&", StringComparison.Ordinal)) {
                return messageUrl;
            }

            // Drops the three-character "#&&" prefix so the rest parses as a query string.
            var fragmentBody = fragment.Substring(3);
            var fragmentParams = HttpUtility.ParseQueryString(fragmentBody);
            var targetView = fragmentParams["TargetView"];
            if (string.IsNullOrWhiteSpace(targetView)) {
                return messageUrl;
            }

            // The new query is filled in the order target, ticket, tab, idDashboard. Its ToString
            // URL-encodes the values.
            var query = HttpUtility.ParseQueryString(string.Empty);
            query["target"] = targetView;

            // A ticket inside the fragment wins over the one passed in. The passed one is used
            // only when the fragment has none.
            var ticketValue = fragmentParams["Ticket"];
            if (string.IsNullOrWhiteSpace(ticketValue)) {
                ticketValue = ticket;
            }

            if (!string.IsNullOrWhiteSpace(ticketValue)) {
                query["ticket"] = ticketValue;
            }

            var tabValue = fragmentParams["Tab"];
            if (!string.IsNullOrWhiteSpace(tabValue)) {
                query["tab"] = tabValue;
            }

            var dashboardValue = fragmentParams["idDashboard"];
            if (!string.IsNullOrWhiteSpace(dashboardValue)) {
                query["idDashboard"] = dashboardValue;
            }

            var deepLinkPath = BuildDeepLinkPath(uri.AbsolutePath);
            return $"{uri.Scheme}://{uri.Authority}{deepLinkPath}?{query.ToString()}";
        }

        /// <summary>
        /// Maps a request path to the DeepLink.aspx page in the same folder. A blank path or a path
        /// without a slash falls back to the root "/DeepLink.aspx".
        /// </summary>
        private static string BuildDeepLinkPath(string absolutePath) {
            if (string.IsNullOrWhiteSpace(absolutePath)) {
                return "/DeepLink.aspx";
            }

            // Backslashes are normalized first so that the slash checks below see a single
            // separator style.
            var normalized = absolutePath.Replace('\\', '/');
            if (normalized.EndsWith("/", StringComparison.Ordinal)) {
                return normalized + "DeepLink.aspx";
            }

            var lastSlash = normalized.LastIndexOf('/');
            if (lastSlash < 0) {
                return "/DeepLink.aspx";
            }

            var segment = normalized.Substring(lastSlash + 1);
            // When the last segment names an .aspx page, that page is replaced. For example,
            // "/app/Main.aspx" gives "/app/DeepLink.aspx".
            if (segment.IndexOf(".aspx", StringComparison.OrdinalIgnoreCase) >= 0) {
                return normalized.Substring(0, lastSlash + 1) + "DeepLink.aspx";
            }

            // A last segment without ".aspx" is taken as a folder. For example, "/app" gives
            // "/app/DeepLink.aspx", and "/app/" was handled above.
            return normalized + "/DeepLink.aspx";
        }

        /// <summary>
        /// Builds the effective SMTP settings. Normal sends, and tests without supplied settings,
        /// read every value from the configuration parameters. Tests with supplied settings keep
        /// them and fill in or decrypt only the password and client secret.
        /// </summary>
        private static EmailSettings GetEmailSettings(bool isTest = false, EmailSettings emailSettings = null) {
            if (!isTest || emailSettings == null) {
                // A missing or non-boolean EmailSendAnon or RequireSSL value counts as false, so
                // authentication and SSL are used unless they are disabled.
                if (!Boolean.TryParse(ConfigParamBLL.GetConfigParam("EmailSendAnon"), out bool emailSendAnon)) emailSendAnon = false;
                if (!Boolean.TryParse(ConfigParamBLL.GetConfigParam("RequireSSL"), out bool requireSSL)) requireSSL = false;

                // MailServerName and EmailPortNumber throw when unset, so settings cannot be built
                // without a server and a port.
                return new EmailSettings() {
                    Server = MailServerName,
                    Port = EmailPortNumber,
                    AccountName = ConfigParamBLL.GetConfigParam("EmailAccountName"),
                    Password = ConfigParamBLL.GetConfigParam("EmailPassword", true),
                    SendAnon = emailSendAnon,
                    Authentication = GetAuthenticationType,
                    TenantId = ConfigParamBLL.GetConfigParam("EmailTenantId"),
                    ClientId = ConfigParamBLL.GetConfigParam("EmailClientId"),
                    ClientSecret = ConfigParamBLL.GetConfigParam("EmailClientSecret", true),
                    UseTLS = UseTLS,
                    UseSSL = requireSSL
                };
            } else {
                // When both account and password are blank, the stored credentials are used.
                // Otherwise the supplied password is expected in encrypted form and decrypted with
                // the stored encryption key.
                if (string.IsNullOrWhiteSpace(emailSettings.AccountName) && string.IsNullOrWhiteSpace(emailSettings.Password)) {                    
                    emailSettings.AccountName = ConfigParamBLL.GetConfigParam("EmailAccountName");
                    emailSettings.Password = ConfigParamBLL.GetConfigParam("EmailPassword", true);
                } else {
                    emailSettings.Password = Common.Crypto.AESEncryption.Decrypt(emailSettings.Password, DAL.GeneralSettingsDAL.Instance.GetEncryptionKey("911rem", false), ConfigParamBLL.AllowNonPrefixedDecryption());
                }

                // Same rule for the OAuth client secret: a blank value falls back to the stored
                // secret, and a supplied value is decrypted.
                if (string.IsNullOrWhiteSpace(emailSettings.ClientSecret)) {
                    emailSettings.ClientSecret = ConfigParamBLL.GetConfigParam("EmailClientSecret", true);
                } else {
                    emailSettings.ClientSecret = Common.Crypto.AESEncryption.Decrypt(emailSettings.ClientSecret, DAL.GeneralSettingsDAL.Instance.GetEncryptionKey("911rem", false), ConfigParamBLL.AllowNonPrefixedDecryption());
                }

                return emailSettings;
            }           
        }

        public static void SendEmail(MailMessage message, bool isTest = false, EmailSettings emailSettings = null) {
            // Settings are resolved before the transport is chosen, so configuration errors are
            // thrown before any connection is opened.
            emailSettings = GetEmailSettings(isTest, emailSettings);

            // The transport choice is read fresh for every message from the LegacyIgnoreTLS
            // parameter.
            if (UseMailKit) {
                Log.Info("SendEmail > sending using MailKit");
                SendEmailUsingMailKit(message, emailSettings);
            } else {
                Log.Info("SendEmail > sending using SmtpClient");
                SendMailUsingSmtpClient(message, emailSettings);
            }
        }

        /// <summary>
        /// Sends through System.Net.Mail under the shared mail semaphore. A failed recipient
        /// becomes a WCF fault listing every address, and other SMTP errors are traced and
        /// rethrown.
        /// </summary>
        private static void SendMailUsingSmtpClient(MailMessage message, EmailSettings emailSettings) {
            using (System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient(emailSettings.Server, emailSettings.Port)) {
                bool semaphoreAcquired = false;
                try {
                    // The configured timeout applies to the synchronous Send call.
                    smtpClient.Timeout = GetSelrifenSmtpTimeoutMilliseconds;

                    SetCredentials(smtpClient, emailSettings);

                    // Runs after SetCredentials, so EnableSsl ends up holding the TLS flag. The
                    // value SetCredentials took from UseSSL is overwritten on this path.
                    smtpClient.EnableSsl = emailSettings.UseTLS;
                    smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                    // Waits up to 3,600,000 ms (one hour) for the shared mail semaphore. The send
                    // goes ahead after a timeout too. The finally block releases the semaphore
                    // only when it was acquired.
                    semaphoreAcquired = Common.AsyncCallbackProcessor.AsyncCallbackProcessor.Instance.mailSemaphore.WaitOne(3600000);   //// wait up to 1 hour for a second thread to be free to process

                    smtpClient.Send(message);
                } catch (SmtpFailedRecipientException ex) {
                    // SmtpFailedRecipientException derives from SmtpException, so this handler
                    // must come before the general one to catch it.
                    var addressOfEmails = GetEmailAddressOfObjectMail(message);

                    var messageError = string.Format(Resources.ErrorMessage_Mail, ex.Message);

                    SmtpFailedRecipientFault fault = new SmtpFailedRecipientFault(messageError, addressOfEmails);

                    // The fault carries the formatted error and every To, CC and Bcc address, not
                    // just the recipient that failed.
                    throw new FaultException<SmtpFailedRecipientFault>(fault, messageError);
                } catch (SmtpException ex) {
                    // Other SMTP errors are traced with full details and rethrown unchanged.
                    BllTrace.TraceLog("ERROR: Email failed to send." + Environment.NewLine + ex);
                    throw;
                } finally {
                    if (semaphoreAcquired) {
                        Common.AsyncCallbackProcessor.AsyncCallbackProcessor.Instance.mailSemaphore.Release();
                    }
                }
            }
        }

        /// <summary>
        /// Sets SSL from UseSSL, enables TLS 1.0 to 1.3 for the process, and picks anonymous or
        /// account credentials. The account name must contain '@'.
        /// </summary>
        internal static void SetCredentials(System.Net.Mail.SmtpClient smtpClient, EmailSettings emailSettings) {
            smtpClient.EnableSsl = emailSettings.UseSSL;
            // The flags are OR-ed into the process-wide setting, so protocols already enabled stay
            // enabled for all later connections.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

            // Anonymous sends switch default credentials off and set nothing else.
            if (emailSettings.SendAnon) {
                smtpClient.UseDefaultCredentials = false;
                Log.Info("Sending e-mail anonymously... SSL: " + smtpClient.EnableSsl.ToString());
            } else {
                // Default credentials are switched on first. With a blank account name the method
                // returns and those default credentials are used.
                smtpClient.UseDefaultCredentials = true;
                Log.Info(string.Format("Sending e-mail with account (not anonymous): {0}, SSL: {1}", emailSettings.AccountName, smtpClient.EnableSsl.ToString()));
                if (string.IsNullOrEmpty(emailSettings.AccountName))
                    return;

                // An account without '@' throws. With several '@', only the text between the first
                // and second one becomes the domain.
                string[] accountNameArr = emailSettings.AccountName.Split('@');
                if (accountNameArr.Length <= 1) {
                    throw new Exception("Invalid username \"" + emailSettings.AccountName + "\", please format as <USERNAME>@<DOMAIN>.<COM>");
                }

                var domain = "@" + accountNameArr[1];
                Log.Info("Sending e-mail with domain: " + domain);

                smtpClient.Credentials = (NetworkCredential)new System.Net.NetworkCredential(emailSettings.AccountName, emailSettings.Password, domain);
            }
        }

        /// <summary>
        /// Quick guard used before messages are built. A blank EmailServer or EmailFromEmail throws
        /// the same "not configured" message as MailServerName.
        /// </summary>
        private static void CheckEmailSettings() {
            string emailServerName = ConfigParamBLL.GetConfigParam("EmailServer");
            string emailFromAddress = ConfigParamBLL.GetConfigParam("EmailFromEmail");

            if (string.IsNullOrEmpty(emailServerName) || string.IsNullOrEmpty(emailFromAddress))
                throw new System.Exception("E-mail server is not configured yet. Please contact your administrator.");
        }

        #region MailKit

        /// <summary>
        /// Sends through MailKit with one send at a time: a named mutex coordinates with other
        /// holders of that name, and _lockObject coordinates threads in this process. It connects
        /// with STARTTLS or the default socket options, authenticates by password or OAuth token
        /// unless anonymous, sends and disconnects.
        /// </summary>
        private static void SendEmailUsingMailKit(MailMessage message, EmailSettings emailSettings) {
            // Asks for initial ownership. If the mutex already existed, this thread does not own
            // it yet and must wait, so that every path reaches ReleaseMutex as the owner.
            Mutex mutex = new Mutex(true, "SendEmailUsingMailKit", out bool createdMutex);

            if(!createdMutex) {
                mutex.WaitOne();
            }

            try {
                lock (_lockObject) {
                    using (var smtpClient = new MailKit.Net.Smtp.SmtpClient()) {
                        smtpClient.Timeout = GetSelrifenSmtpTimeoutMilliseconds;

                        // With UseTLS, STARTTLS is required on connect. Otherwise MailKit picks
                        // the security option from its defaults for the port.
                        if (emailSettings.UseTLS) {
                            smtpClient.Connect(emailSettings.Server, emailSettings.Port, SecureSocketOptions.StartTls);
                        } else {
                            smtpClient.Connect(emailSettings.Server, emailSettings.Port);
                        }

                        if (!emailSettings.SendAnon) {
                            // Basic uses account and password. Any other authentication value gets
                            // an OAuth2 token for the tenant and client and authenticates with the
                            // account name.
                            if (emailSettings.Authentication == MailAuthenticationType.Basic) {
                                smtpClient.Authenticate(emailSettings.AccountName, emailSettings.Password);
                            } else {
                                // Do not "Isolate" GetSmtpAccessTokenAsync within WaitOne / ReleaseMutex block
                                var token = GetSmtpAccessTokenAsync(emailSettings.TenantId, emailSettings.ClientId, emailSettings.ClientSecret).Result;
                                // The token is obtained by blocking on the async call, inside the
                                // lock, so a slow token endpoint holds up all other sends.
                                var oauth2 = new SaslMechanismOAuth2(emailSettings.AccountName, token);

                                smtpClient.Authenticate(oauth2);
                            }
                        }

                        // The System.Net.Mail message is converted to a MimeKit message only at
                        // send time. Attachments are read from their streams at that point.
                        smtpClient.Send(MimeMessage.CreateFromMailMessage(message));
                        // Disconnects cleanly with QUIT before the client is disposed.
                        smtpClient.Disconnect(true);
                    }
                }
            } catch (Exception exception) {
                Log.Error("ERROR >> SendEmailUsingMailKit >> Email failed to send.", exception);
                // Rethrows a new exception carrying the inner exception's message when there is
                // one. For example, the token error inside an AggregateException from .Result
                // becomes the message.
                throw new Exception($"{((exception as Exception)?.InnerException?.Message ?? exception.Message)}");
            } finally {
                // Runs on every path, including failures, so the next waiting sender can go ahead.
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Fetches an SMTP access token with the client-credentials grant. A success returns
        /// access_token. A failure throws with the endpoint's error and description when both
        /// parse, otherwise with a message chosen by status code: 401, 403 or any other.
        /// </summary>
        private static async Task<string> GetSmtpAccessTokenAsync(string tenantId, string clientId, string clientSecret) {
            try {
                // Microsoft endpoint
                var tokenUrl = "https://login.microsoftonline.com/" + tenantId + "/oauth2/v2.0/token";

                // The scope asks for the Office 365 default permissions, which SMTP OAuth send
                // needs with this grant.
                using (var httpClient = new HttpClient()) {
                    // Load the Body parameter
                    var body = new Dictionary<string, string>() {
                            { "grant_type", "client_credentials" },
                            { "client_id", clientId },
                            { "client_secret", clientSecret },
                            { "scope", "https://outlook.office365.com/.default" } // Only for version 2
                        };

                    // Create HTTP Request
                    using (var request = new HttpRequestMessage(HttpMethod.Post, tokenUrl)) {
                        // Load Bidy parameter on HTTP Request
                        request.Content = new FormUrlEncodedContent(body);
                        // Get Response
                        using (var response = await httpClient.SendAsync(request)) {
                            // The body is read before the status is checked, so error responses
                            // can also be parsed and logged.
                            var jsonResult = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                            if (response.IsSuccessStatusCode) {
                                //Parse the Microsoft response and returns the Access Token
                                var result = ParseJson<TokenMailRsp>(jsonResult);
                                return result.access_token;
                            } else {
                                Log.Error(jsonResult);
                                //Verify the error returns by Microsoft 
                                var msgError = $"\n HTTP response status code: {(int)response.StatusCode} - Authentication Failure. Url: {tokenUrl} \n";
                                var tokenError = new TokenMailRsp();
                                // Error bodies that are not JSON keep the raw text as the
                                // description and use the status code as the error. Both are then
                                // non-empty, so the throw below always fires for them.
                                try {
                                    // Try parse error
                                    tokenError = ParseJson<TokenMailRsp>(jsonResult);
                                } catch (Exception exception) {
                                    // Does not parse error. Try add StatusCode into error msg
                                    var e = exception;
                                    tokenError.error = $"HTTP response status code: {(int)response.StatusCode}";
                                    tokenError.error_description = jsonResult;
                                }

                                // Only when both error fields are present is this combined message
                                // thrown. Otherwise the status-code branches below decide.
                                if (!string.IsNullOrEmpty(tokenError.error) && !string.IsNullOrEmpty(tokenError.error_description)) {
                                    throw new Exception($"{tokenError.error}. {tokenError.error_description}");
                                }


                                // 401 and 403 get their own reasons in the message. Any other
                                // status is reported with its numeric code and a pointer to the
                                // log.
                                if (response.StatusCode == HttpStatusCode.Unauthorized) {
                                    // Msg AUTHENTICATED_FAILED
                                    msgError += $"Reason: AUTHENTICATED_FAILED.";
                                    Log.Error(msgError);

                                    throw new Exception($"{msgError}");

                                } else if (response.StatusCode == HttpStatusCode.Forbidden) {
                                    // Msg ACESS DENIED
                                    msgError += $"Reason: ACCESS DENIED";
                                    Log.Error(msgError);
                                    throw new Exception($"{msgError}");

                                } else {
                                    // General Error msg
                                    msgError += $"Reason: for more details please review the log file.";
                                    Log.Error(msgError);
                                    throw new Exception($"HTTP response status code: {(int)response.StatusCode} - Message: {msgError}");
                                }
                            }
                        }
                    }
                }
            } catch (Exception exception) {
                // Every failure, including those thrown above, is logged once more here and
                // rethrown.
                var errorMsg = $"ERROR: > {exception.Message}";
                Log.Error(errorMsg, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Deserializes JSON into T with Newtonsoft.Json. It also accepts a JSON string literal
        /// that itself contains JSON.
        /// </summary>
        private static T ParseJson<T>(string json) where T : class, new() {

            string itemString = json;

            T item = new T();
            // A leading quote means the text is a JSON-encoded string. It is unwrapped first, so
            // "\"{...}\"" becomes "{...}" before the object is read.
            if (itemString.StartsWith("\"")) {
                itemString = JsonConvert.DeserializeObject<string>(itemString);
            }

            // Null or mismatched JSON yields whatever Newtonsoft returns for it, which may be
            // null, so callers reading fields must be ready for that.
            item = JsonConvert.DeserializeObject<T>(itemString);
            return item;
        }
        #endregion MailKit

        #endregion Mailing Misc
    }
}
