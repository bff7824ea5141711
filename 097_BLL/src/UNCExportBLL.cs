using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security;
using System.Security.Principal;
using System.ServiceModel;
using System.Text;
using System.Web;
using System.Web.DataVisualization.Charting;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Entities;
using Entities.Reports;
using AppServer.DataContracts;
using AppServer.FaultContracts;
using AppServer.Security;
using BLL.Reports;
using BLL.ReportExp;
using BLL.Users;
using BLL.Config.Settings.ExportProvider;
using BLL.Config.Settings.ExportUNCPath;
using BLL.Group;
using Selrifen.Reporting;
using Selrifen.Reporting.Formatters;
using Selrifen.Reporting.ReportExporting;
using Selrifen.Reporting.Renderers;
using Common;
using Common.Crypto;
using DAL;
using DAL.ReportDAL;
using System.Data.SQLite;
using System.Diagnostics;

namespace BLL
{
    /// <summary>
    /// Holds only static members, so no instance state is shared between calls. Export credentials
    /// and paths are read again from ConfigParamBLL on each call rather than cached.
    /// </summary>
    public class UNCExportBLL : BLL.ReportExp.ExportBase
    {
        /// <summary>
        /// Copies the exporter stream to filePath and returns null on success, or a string starting
        /// with "ERROR: " on failure. A null stream writes nothing and also returns null, so
        /// callers see that case as success. Null string arguments are replaced with empty strings
        /// before they reach the impersonation call and the log formatting.
        /// </summary>
        private static string ExportToFile(System.IO.Stream exporterStream, string filePath, string domain, string username, string password, string callingMethod, int? requestId)
        {
            if (exporterStream != null)
            {
                filePath = filePath ?? String.Empty;
                domain = domain ?? String.Empty;
                username = username ?? String.Empty;
                password = password ?? String.Empty;
                callingMethod = callingMethod ?? String.Empty;

                try
                {
                    System.IO.FileStream file;
                    // The FileStream is opened inside the Impersonation scope built from the
                    // supplied domain, user and password. FileMode.Create overwrites an existing
                    // file of the same name, and FileShare.ReadWrite lets other handles open the
                    // file at the same time. The copy below runs after the using block has ended,
                    // through the handle that is already open.
                    using (var imp = new Common.Impersonation(domain, username, password))
                    {
                        file = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
                    }
                    // CopyTo reads from the stream's current position to its end.
                    exporterStream.CopyTo(file);
                    file.Close();
                }
                catch (System.Exception ex)
                {
                    // Any exception from opening, impersonating or copying becomes a returned
                    // error string instead of propagating. The message is logged against the
                    // request when requestId is given, is always logged to Common.Log with the
                    // calling method's name, and is then returned with the "ERROR: " prefix.
                    var err = String.Format("Issue found:'{0}' while exporting '{1}'", ex.Message, filePath);
                    if (requestId.HasValue)
                    {
                        LogError(requestId.Value, err);
                    }
                    Common.Log.Error(String.Format("From {0}. Failed with error: {1}", callingMethod, err));
                    return "ERROR: " + err;
                }
                // Checked only after a write that threw nothing. If no file is visible at
                // filePath, the result is reported as an unknown error in the same "ERROR: "
                // format.
                if (!File.Exists(filePath))
                {
                    var err = String.Format("Unknown error occurred while creating '{0}'", filePath);
                    if (requestId.HasValue)
                    {
                        LogError(requestId.Value, err);
                    }
                    Common.Log.Error(String.Format("From {0}. {1}", callingMethod, err));
                    return String.Format("ERROR: {0}", err);
                }

            }
            // success
            return null;
        }

        /// <summary>
        /// Exports one saved report to the share once for each requested file type. It returns the
        /// first error string it meets, or a success string after every recognised type has been
        /// written. fileTypes is split on spaces and commas, so "pdf, csv" and "pdf csv" both give
        /// two types, and unrecognised types are skipped without any error. A non-null emailBlocET
        /// adds an EmailBlocs criterion and can also replace the target path.
        /// </summary>
        public static String UNCExportSingleReport(
            int savedReportId,
            string savedReportName,
            string fileTypes,
            string uncpath,
            int saveOption,
            ReportSecurityContext rsc,
            System.Security.Principal.WindowsIdentity identity,
            bool unzonedClientsVisible,
            int? requestId,
            Common.Enums.EReportDataActionType requestor,
            EmailBloc emailBlocET = null)
        {
            // Pruning runs before any new file is written. Files created by this call are
            // therefore never measured against the age threshold.
            PruneExports();

            // get reports to export            
            var report = Reports.SavedReportBLL.GetSavedReportById(savedReportId);
            // The array holds the same object as report, so the criteria changes made below
            // through report also affect what the exporters see through savedReports.
            var savedReports = new SavedReport[] { report }; // eventually this will be a list of saved reports; currently only one saved report is allowed to be exported at a time

            if (emailBlocET != null)
            {
                // The indexer replaces any existing EmailBlocs entry instead of throwing on a
                // duplicate key. The criterion carries the single bloc id and requires
                // emailBlocET.Id to have a value.
                foreach (var s in savedReports)
                    s.criteria["EmailBlocs"] = new QueryCriteriaItem
                    {
                        Name = "EmailBlocs",
                        Values = new List<object> { emailBlocET.Id.Value }
                    };
            }

            // RemoveEmptyEntries drops the empty tokens left between separators. For example,
            // "pdf, xlsx" yields only "pdf" and "xlsx".
            var splitters = new char[] { ' ', ',' };

            // Characters that are invalid in file names are stripped from the report name. A null
            // name becomes empty, which leaves only the date suffix (if any) and the extension.
            string fileName = RemoveInvalidChars(savedReportName ?? string.Empty);
            // saveOption 1 appends the local date as MMddyyyy, and 2 appends MMddyyyy-HHmmss. Any
            // other value keeps the bare name, so each repeat export overwrites the previous file
            // through FileMode.Create.
            if (saveOption == 1)
            {
                fileName = fileName + "-" + DateTime.Now.ToString("MMddyyyy");
            }
            else if (saveOption == 2)
            {
                fileName = fileName + "-" + DateTime.Now.ToString("MMddyyyy-HHmmss");
            }

            // Create wrapper Exporter that logs metrics:
            var reportExecutionData = new Reports.CreateReportExecutionData().Create(identity, report, requestor);

            // Takes a snapshot of the criteria after the EmailBlocs change, and the second clone
            // makes the snapshot independent of report.criteria. Each file type restores
            // report.criteria from this snapshot, so every type starts from the same criteria even
            // if an earlier export changed them.
            var theCriteria = new QueryCriteria { Items = report.criteria };
            theCriteria.Items = theCriteria.CloneQueryCriteriaItems();

            // The additional export info is built once and shared by all file types. Its metrics
            // id is closed at the end of the method, which is reached only when every type has
            // succeeded.
            var addRptExp = ReportBLL.GetAdditionalInfoExportReport(report, identity, rsc, unzonedClientsVisible, requestor, loadReportData: true);

            foreach (var ft in fileTypes.Split(splitters, StringSplitOptions.RemoveEmptyEntries))
            {

                // Tokens are trimmed and lower-cased, so "PDF" and "pdf" select the same exporter.
                var fts = ft.Trim().ToLowerInvariant();

                ReportExporter exporter = null;
                string fileExtension = "";
                report.criteria = theCriteria.CloneQueryCriteriaItems();

                switch (fts)
                {
                    // For these three types, the token serves both as the exporter format and as
                    // the file extension.
                    case "pdf":
                    case "txt":
                    case "csv":
                        exporter = ReportExporter.Create(savedReports, fts, null, addRptExp, requestor);
                        fileExtension += "." + fts;
                        break;
                    // The "html_a" token uses the "htm" exporter format and is saved with the .htm
                    // extension.
                    case "html_a":
                        exporter = ReportExporter.Create(savedReports, "htm", null, addRptExp, requestor);
                        fileExtension += ".htm";
                        break;
                    // xlsx does not go through ReportExporter.Create. It builds its own renderer
                    // from the 2020-format flags in addRptExp, uses the report type loaded by
                    // reportderivedtype_id, and wraps the Excel exporter so execution metrics are
                    // recorded against reportExecutionData.
                    case "xlsx":
                        var report1 = ReportBLL.GetReportById(report.reportderivedtype_id);
                        var renderer = RenderFactory.CreateRenderer(ft, addRptExp.Use2020ReportExportFormat, addRptExp.MaxImagesInExportEmbeddedHtml, addRptExp.Use2020ReportExportPDF
                            , addRptExp.Use2020ReportExportText, addRptExp.Use2020ReportIcons, addRptExp.UseNewLookInEmailAndExports);
                        var excelExporter = new ExcelReportExporter(renderer, report, report1, null, addRptExp);
                        exporter = ReportExporterWithMetrics.Create(excelExporter, reportExecutionData);
                        fileExtension += ".xlsx";
                        break;
                    // An unknown type produces no file and no error, and the loop moves on to the
                    // next token.
                    default:
                        continue;
                }

                var exporterStream = exporter.Export();
                // The stored user is split on the backslash, so "DOM\acct" gives domain "DOM" and
                // user "acct". A value without a backslash becomes the whole domain with an empty
                // user. The password is read through GetConfigParam with its second argument set
                // to true.
                string uncusername = ConfigParamBLL.GetConfigParam("GlobalExportUsername");
                string[] userParts = uncusername.Split('\\');
                string Domain = userParts[0];
                string username = userParts.Length < 2 ? "" : userParts[1];
                string password = ConfigParamBLL.GetConfigParam("GlobalExportPassword", true);
                // "Default" stands for the GlobalExportUNCPath setting. Because uncpath is
                // reassigned here, it stays resolved for every later file type in the loop.
                if (uncpath == "Default")
                {
                    uncpath = ConfigParamBLL.GetConfigParam("GlobalExportUNCPath");
                }
                // An email bloc's own UNC path takes priority over both the path passed in and the
                // global default.
                if (emailBlocET != null && !string.IsNullOrEmpty(emailBlocET.UNCPath))
                {
                    uncpath = emailBlocET.UNCPath;
                }
                // An empty path is only logged and the export still goes ahead. Path.Combine then
                // returns just the file name, which resolves against the process's current
                // directory.
                if (string.IsNullOrEmpty(uncpath))
                {
                    ActivityLog.AddActivityLog("Export: Error - UNC Path is not initialized in Global Report Settings", requestId, ActivityLog.LevelCode.Error, "EO10");
                }

                ActivityLog.AddActivityLog("Export: Path initialized to: " + uncpath, requestId, ActivityLog.LevelCode.Info, "EO11");

                // The target path is the share joined with the name and extension. The exporter
                // stream is closed whether or not the write succeeded, and the result is checked
                // afterwards.
                var exportResult = ExportToFile(exporterStream, Path.Combine(uncpath, fileName + fileExtension), Domain, username, password, "UNCExportSingleReport", requestId);
                exporterStream.Close();
                // Stops at the first failing type, so types later in the list are not attempted
                // and the metrics end time is not recorded.
                if (exportResult != null) return exportResult; // Export of one of the report types failed
            }
            // done exporting reports
            ReportBLL.SetReportDataMetricsEndTime(addRptExp.reportDataMetricsId);
            return "SUCCESS: Export was successful.";
        }

        /// <summary>
        /// Exports every report of one dashboard view as one combined file per format, named
        /// "dashboard" plus the saveOption suffix. The view is found by its Name attribute in the
        /// XML schema. Each nested View supplies a SavedReportGUID parameter, and the saved reports
        /// are loaded in document order.
        /// </summary>
        public static String UNCExportDashboard(string dashboardViewName, string xmlSchema, string fileTypes, string uncpath, int saveOption, ReportSecurityContext rsc, System.Security.Principal.WindowsIdentity identity, bool unzonedClientsVisible, int? requestId, Common.Enums.EReportDataActionType requestor)
        {
            PruneExports();
            // get reports to export
            XmlDocument xdoc = new XmlDocument();
            xdoc.LoadXml(xmlSchema);

            // Selects the View element, under the root's Views, whose Name equals
            // dashboardViewName. Its optional Title attribute feeds the dashboard title text.
            XmlNode xn = xdoc.SelectSingleNode("*/Views/View[@Name='" + dashboardViewName + "']");
            var titleNode = xn.Attributes["Title"];

            // When a title exists, it is formatted with the current local time in the culture's
            // short date and short time pattern ("g").
            string exportDateTime = string.Empty;
            if (titleNode != null)
                exportDateTime = string.Format(Selrifen.Reporting.Resources.Message_RFX_DashboardTitle, titleNode.Value, DateTime.Now.ToString("g"));

            // reports list 
            var savedReports = new List<SavedReport>();

            // dashboard reports nodes
            XmlNodeList xnList = xdoc.SelectNodes("*/Views/View[@Name='" + dashboardViewName + "']/Views/View");
            // Each child view adds one saved report, taken from the Value of its SavedReportGUID
            // parameter. new Guid throws a FormatException on a malformed value, so the method
            // ends with an exception rather than an error string.
            foreach (XmlNode individualReportNode in xnList)
            {
                string guid = individualReportNode.SelectSingleNode("Params/Param[@Name='SavedReportGUID']").Attributes["Value"].Value;
                var report = Reports.SavedReportBLL.GetSavedReportByGuid(new Guid(guid));
                savedReports.Add(report);
            }

            string fileName = "dashboard";
            if (saveOption == 1)
            {
                fileName = fileName + "-" + DateTime.Now.ToString("MMddyyyy");
            }
            else if (saveOption == 2)
            {
                fileName = fileName + "-" + DateTime.Now.ToString("MMddyyyy-HHmmss");
            }

            string uncusername = ConfigParamBLL.GetConfigParam("GlobalExportUsername");
            string[] userParts = uncusername.Split('\\');
            string Domain = userParts[0];
            string username = userParts.Length < 2 ? "" : userParts[1];
            string password = ConfigParamBLL.GetConfigParam("GlobalExportPassword", true);
            if (uncpath == "Default")
            {
                uncpath = ConfigParamBLL.GetConfigParam("GlobalExportUNCPath");
            }

            string methodName = "UNCExportDashboard";
            // Generate file
            string fileExtension = null;
            // Contains tests the raw fileTypes string, not split tokens. Any text that includes
            // "pdf" matches, and the PDF is always written before the HTML, whatever order the
            // types were given in.
            if (fileTypes.Contains("pdf"))
            {
                // All of the dashboard's saved reports go into one exporter, so each format
                // becomes one file. No additional export info is passed here.
                ReportExporter exporter = ReportExporter.Create(savedReports.ToArray(), "pdf", null, null, requestor);
                var exporterStream = exporter.Export();
                fileExtension = ".pdf";
                var err = ExportToFile(exporterStream, Path.Combine(uncpath, fileName + fileExtension), Domain, username, password, methodName, requestId);
                exporterStream.Close();
                // A PDF failure returns at once, before the HTML export is attempted.
                if (err != null) return err;
            }

            if (fileTypes.Contains("html_a"))
            {
                ReportExporter exporter = ReportExporter.Create(savedReports.ToArray(), "htm", null, null, requestor);
                System.IO.Stream exporterStream = exporter.Export();
                fileExtension = ".htm";
                var err = ExportToFile(exporterStream, Path.Combine(uncpath, fileName + fileExtension), Domain, username, password, methodName, requestId);
                exporterStream.Close();
                if (err != null) return err;
            }
            // The success text has the same wording as TestExport's success result.
            return "SUCCESS: Test export was successful.";
        }

        /// <summary>
        /// Gets the email schedule and exports the data if nessesary
        /// </summary>
        public static IEnumerable<string> ExportScheduleObject(int scheduleCommandObjectId, WindowsIdentity identity, int? requestId, Common.Enums.EReportDataActionType requestor)
        {
            ActivityLog.AddActivityLog("Export: Getting email schedule for Command Object:  " + scheduleCommandObjectId, requestId, ActivityLog.LevelCode.Info, "EO01");
            EmailingSchedule emailingSchedule = EmailingScheduleBLL.GetEmailingSchedule(scheduleCommandObjectId);

            if (emailingSchedule != null)   // email being sent and exported. Will happen process during emailing process
            {
                ReportSecurityContext personalizationSecurity = null;
                AppServer.Security.User user = null;
                AppServer.Security.Operation operation = null;
                bool unzonedClientsVisible = true;                  // show by default on export
                // Personalization builds a context from the stored SID and user name and loads the
                // user's AD group SIDs. unzonedClientsVisible becomes true only when the user's
                // GetUIXMLMetadata operation has a scope with ObjectClassName "Zone" and
                // AttributeValue "Unzoned".
                if (!string.IsNullOrEmpty(emailingSchedule.PersonalizationSid))         // if personalization use it to get the report
                {
                    ActivityLog.AddActivityLog("Export: Personalizing report for Command Object: " + scheduleCommandObjectId, requestId, ActivityLog.LevelCode.Info, "EO02");
                    personalizationSecurity = new ReportSecurityContext(emailingSchedule.PersonalizationSid, emailingSchedule.UserName);
                    personalizationSecurity.Groups = GroupBLL.GetADGroupSIDSByUserSID(personalizationSecurity.UserSid, personalizationSecurity.Domain);
                    user = AppServer.Security.SecurityManager.Instance.GetUser(emailingSchedule.UserName, emailingSchedule.PersonalizationSid);
                    operation = user.GetOperation("GetUIXMLMetadata");
                    unzonedClientsVisible = operation.Scopes.Exists(item => item.ObjectClassName == "Zone" && item.AttributeValue == "Unzoned");
                }

                var uiXmlMatadata = UIMetadataBLL.GetUIXMLMetadata(operation, personalizationSecurity);
                ReportSecurityContext rsc = null;
                // A restricting security context is passed on only for a personalized user who is
                // not an admin. Admins and unpersonalized schedules export with a null context.
                if (user != null && !user.IsAdmin)
                {
                    rsc = new ReportSecurityContext(emailingSchedule.PersonalizationSid, emailingSchedule.UserName);
                    rsc.Groups = GroupBLL.GetADGroupSIDSByUserSID(rsc.UserSid, rsc.Domain);
                }
                

                ActivityLog.AddActivityLog("Export: Exporting for Command Object: " + scheduleCommandObjectId, requestId, ActivityLog.LevelCode.Info, "EO04");

                if (emailingSchedule.CommandObjecttypeId == 2 && emailingSchedule.ExportEnabled == 1)
                    return ExportReports(emailingSchedule, rsc, identity, unzonedClientsVisible, requestId, requestor);
            }
            return new List<string>();
        }

        /// <summary>
        /// ExportProviderEnabled selects the targets: 1 means UNC only, 2 means provider only, and
        /// 3 means both. A null value counts as 0 and exports nothing. Each target also has to be
        /// configured in its own settings. With 3 and both targets configured, the UNC results come
        /// first, followed by the provider results.
        /// </summary>
        private static IEnumerable<string> ExportReports(EmailingSchedule emailingSchedule, ReportSecurityContext securityContext, WindowsIdentity identity, bool unzonedClientsVisible, int? requestId, Common.Enums.EReportDataActionType requestor)
        {
            var exportResults = new List<string>();

            var exportUNCSettings = ManageExportUNCPathSettingsBLL.Read();
            var providerExportSettings = ManageExportProviderPathSettingsBLL.Read();

            if (ManageExportUNCPathSettingsBLL.IsExportUNCNetworkConfigured(exportUNCSettings) && (new[] { 1, 3 }).Contains(emailingSchedule.ExportProviderEnabled ?? 0))
            {
                try
                {
                    // A UNC failure is logged and leaves the list empty, and the provider export
                    // below still runs.
                    exportResults = ExportUNC(emailingSchedule, securityContext, identity, unzonedClientsVisible, requestId, requestor).ToList();
                }
                catch (Exception e)
                {
                    Log.Error("Error exporting to a UNC Network path", e);
                }
            }

            if (ManageExportProviderPathSettingsBLL.IsExportProviderConfigured(providerExportSettings) && (new[] { 2, 3 }).Contains(emailingSchedule.ExportProviderEnabled ?? 0))
            {
                try
                {
                    // Guards against a null list before appending the provider results.
                    if (exportResults == null) exportResults = new List<string>();

                    exportResults.AddRange(ExportByGenericProvider(emailingSchedule, securityContext, identity, unzonedClientsVisible, requestId, requestor));
                }
                catch (Exception e)
                {
                    // A provider failure replaces the whole list with an empty one, so any UNC
                    // results gathered earlier are dropped from the return value.
                    Log.Error("Error exporting to the provider exporter", e);
                    exportResults = new List<string>();
                }
            }

            return exportResults;
        }

        /// <summary>
        /// For each emailed command object, exports the saved report once per email bloc id on the
        /// schedule, or once with id 0 when the schedule has none. Each call's result string, or
        /// its caught exception text, is added in order, so a failure for one bloc does not stop
        /// the others.
        /// </summary>
        private static IEnumerable<string> ExportUNC(EmailingSchedule emailingSchedule, ReportSecurityContext securityContext, WindowsIdentity identity, bool unzonedClientsVisible, int? requestId, Common.Enums.EReportDataActionType requestor)
        {
            var exportResults = new List<string>();
            // Replaces a null EmailBlocIds with an empty list on the schedule object itself. Later
            // code reading that schedule therefore sees an empty list rather than null.
            if (emailingSchedule.EmailBlocIds == null)
                emailingSchedule.EmailBlocIds = new List<int>();
            foreach (var emailedCommandObjectId in emailingSchedule.EmailedObjectCommandobjectIds)// probably zero or one, could be more in future
            {
                var report = SavedReportBLL.GetSavedReportByCommandObjectId(emailedCommandObjectId);
                var idEmailBlocsList = new List<int>();
                if (emailingSchedule.EmailBlocIds.Any())
                {
                    idEmailBlocsList.AddRange(emailingSchedule.EmailBlocIds);
                }
                else
                {
                    idEmailBlocsList.Add(0);
                }
                // The full bloc list is fetched again for every command object, and a null result
                // is treated as empty.
                var ebList = EmailBlocBLL.GetEmailBlocsList() ?? new List<EmailBloc>();

                foreach (var idEmailBloc in idEmailBlocsList)
                {
                    // An id that matches no bloc, such as the placeholder 0, yields null. The
                    // report then keeps its plain name and gets no EmailBlocs criterion or path
                    // override.
                    var emailBloc = ebList.FirstOrDefault(x => x.Id == idEmailBloc);
                    string name;
                    if (emailBloc != null)
                    {
                        // Joins report and bloc names. For example, "Backups" with bloc
                        // "East/West" becomes "Backups_EastWest", because '/' is an invalid
                        // file-name character.
                        name = CreateName(report.savedreport_name, emailBloc.Name);
                    }
                    else
                    {
                        name = report.savedreport_name;
                    }
                    string fileExportResult;
                    try
                    {
                        fileExportResult = UNCExportSingleReport(report.savedreport_id, name, emailingSchedule.FileTypes,
                            emailingSchedule.UNCPath, emailingSchedule.SaveOption, securityContext, identity,
                            unzonedClientsVisible, requestId, requestor, emailBloc);
                    }
                    catch (Exception e)
                    {
                        // Caught exceptions become results starting with "Error (idEmailBloc: n)",
                        // not with the "ERROR:" prefix used by ExportToFile.
                        fileExportResult = string.Format("Error (idEmailBloc: {0}): {1}", idEmailBloc, e.Message);
                        Log.Error(fileExportResult);
                    }
                    exportResults.Add(fileExportResult);
                }
            }
            return exportResults;
        }

        /// <summary>
        /// For each emailed command object, builds one additional-info object and passes it to
        /// GenericExporterBLL for every name from PrepareFileName. The metrics end time is recorded
        /// after all names have been exported. A null security context is used for the additional
        /// info, while securityContext goes to the export call itself.
        /// </summary>
        private static IEnumerable<string> ExportByGenericProvider(EmailingSchedule emailingSchedule, ReportSecurityContext securityContext, WindowsIdentity identity, bool unzonedClientsVisible, int? requestId, Common.Enums.EReportDataActionType requestor)
        {
            var exportResults = new List<string>();

            foreach (var emailedCommandObjectId in emailingSchedule.EmailedObjectCommandobjectIds)// probably zero or one, could be more in future
            {
                var report = SavedReportBLL.GetSavedReportByCommandObjectId(emailedCommandObjectId);
                var names = PrepareFileName(report.savedreport_name, emailingSchedule);

                var addRptExp = ReportBLL.GetAdditionalInfoExportReport(report, identity, null, unzonedClientsVisible, requestor, loadReportData: true);

                foreach (var name in names)
                {
                    var fileExportResult = GenericExporterBLL.ExportSingleReport(report.savedreport_id, name, emailingSchedule.FileTypes,
                        emailingSchedule.UNCPath, emailingSchedule.SaveOption, securityContext, identity,
                        unzonedClientsVisible, requestId, requestor, addRptExp, emailingSchedule);
                    exportResults.Add(fileExportResult);
                }

                // finally continue saving the metrics
                ReportBLL.SetReportDataMetricsEndTime(addRptExp.reportDataMetricsId);
            }
            return exportResults;
        }

        /// <summary>
        /// This is a lazy iterator, so GetByIds runs only when the caller enumerates the names.
        /// With no bloc ids it yields the raw name without stripping invalid characters. Otherwise
        /// it yields one cleaned name for each bloc returned, so ids that do not resolve produce no
        /// name and no export.
        /// </summary>
        private static IEnumerable<string> PrepareFileName(string name, EmailingSchedule schedule)
        {
            if (schedule.EmailBlocIds == null || !schedule.EmailBlocIds.Any()) yield return name;
            else
            {
                var emailBlocs = EmailBlocBLL.GetByIds(schedule.EmailBlocIds.ToArray()) ?? new List<EmailBloc>();
                foreach (var emailBloc in emailBlocs) yield return CreateName(name, emailBloc.Name);
            }
        }

        /// <summary>
        /// Invalid characters are stripped from the joined string as a whole, including the
        /// underscore position and both parts.
        /// </summary>
        private static string CreateName(string name, string emailBlocName)
        {
            return RemoveInvalidChars(name + "_" + emailBlocName);
        }

        /// <summary>
        /// Folds over every invalid file-name character, removing all occurrences of each one in
        /// turn. For example, "Q1: Jobs?" becomes "Q1 Jobs", and an empty string stays empty.
        /// </summary>
        private static string RemoveInvalidChars(string name)
        {
            return Path.GetInvalidFileNameChars().Aggregate(name, RemoveChars);
        }

        /// <summary>
        /// Serves as the Aggregate step: it returns the text with every occurrence of ch removed.
        /// </summary>
        private static string RemoveChars(string text, char ch)
        {
            return text.Replace(ch.ToString(), string.Empty);
        }

        /// <summary>
        /// Gets the email schedule and exports the data if nessesary
        /// </summary>
        public static string ExportScheduleObjectAltaVex(int scheduleCommandObjectId, WindowsIdentity identity, int? requestId, Common.Enums.EReportDataActionType requestor)
        {
            var returnValue = string.Empty;
            ActivityLog.AddActivityLog("Export: Getting email schedule for Command Object:  " + scheduleCommandObjectId, requestId, ActivityLog.LevelCode.Info, "EO01");
            EmailingSchedule emailingSchedule = EmailingScheduleBLL.GetEmailingSchedule(scheduleCommandObjectId);

            if (emailingSchedule != null)   // email being sent and exported. Will happen process during emailing process
            {
                ReportSecurityContext personalizationSecurity = null;
                AppServer.Security.User user = null;
                AppServer.Security.Operation operation = null;
                bool unzonedClientsVisible = true;                  // show by default on export
                if (!string.IsNullOrEmpty(emailingSchedule.PersonalizationSid))         // if personalization use it to get the report
                {
                    ActivityLog.AddActivityLog("Export: Personalizing report for Command Object: " + scheduleCommandObjectId, requestId, ActivityLog.LevelCode.Info, "EO02");
                    personalizationSecurity = new ReportSecurityContext(emailingSchedule.PersonalizationSid, emailingSchedule.UserName);
                    personalizationSecurity.Groups = GroupBLL.GetADGroupSIDSByUserSID(personalizationSecurity.UserSid, personalizationSecurity.Domain);
                    user = AppServer.Security.SecurityManager.Instance.GetUser(emailingSchedule.UserName, emailingSchedule.PersonalizationSid);
                    operation = user.GetOperation("GetUIXMLMetadata");
                    unzonedClientsVisible = operation.Scopes.Exists(item => item.ObjectClassName == "Zone" && item.AttributeValue == "Unzoned");
                }

                var uiXmlMetadata = UIMetadataBLL.GetUIXMLMetadata(operation, personalizationSecurity);
                ReportSecurityContext rsc = null;
                if (user != null && !user.IsAdmin)
                {
                    rsc = new ReportSecurityContext(emailingSchedule.PersonalizationSid, emailingSchedule.UserName);
                    rsc.Groups = GroupBLL.GetADGroupSIDSByUserSID(rsc.UserSid, rsc.Domain);
                }


                ActivityLog.AddActivityLog("Export: Exporting for Command Object: " + scheduleCommandObjectId, requestId, ActivityLog.LevelCode.Info, "EO04");

                if (emailingSchedule.AltaVexExportEnable && emailingSchedule.AltaVexSavedreportId.HasValue)
                {
                    var report = SavedReportBLL.GetSavedReportByCommandObjectId(emailingSchedule.EmailedObjectCommandobjectId);
                    returnValue = UNCExportSingleReportToDatabase(report.savedreport_id, rsc, identity, unzonedClientsVisible, requestor, emailingSchedule.AltaVexSavedreportId.Value, emailingSchedule.AltaVexHtm ?? false, emailingSchedule.AltaVexCSV ?? false);                   
                }
            }
            return returnValue;
        }

        /// <summary>
        /// No personalization is done here: the context is null and unzoned clients are visible.
        /// The flags enum decides the formats, so a value with both htm and csv set exports both.
        /// requestId is used only for the activity log entry.
        /// </summary>
        public static string ExportSavedReportAltaVex(int savedReportId, int sharedReportId, Common.Enums.EAltaVexExportType exportType, WindowsIdentity identity, int? requestId, Common.Enums.EReportDataActionType requestor)
        {
            var unzonedClientsVisible = true;                  // show by default on export
            ReportSecurityContext rsc = null;

            ActivityLog.AddActivityLog("Export: Exporting for savedReport: " + savedReportId, requestId, ActivityLog.LevelCode.Info, "EO04");
            var report = SavedReportBLL.GetSavedReportById(savedReportId, securityContext: identity);
            var returnValue = UNCExportSingleReportToDatabase(report.savedreport_id, rsc, identity, unzonedClientsVisible, requestor, sharedReportId, exportType.HasFlag(Common.Enums.EAltaVexExportType.htm), exportType.HasFlag(Common.Enums.EAltaVexExportType.csv));

            return returnValue;
        }

        /// <summary>
        /// Passes the drill-down page and detail data through unchanged. detailData is a list of
        /// name:value pairs separated by semicolons, for example "client_id:42;server_id:7".
        /// </summary>
        public static string ExportSavedReportDetailsAltaVex(int savedReportId, int sharedReportId, int detailPage, string detailData, Common.Enums.EAltaVexExportType exportType, WindowsIdentity identity, int? requestId, Common.Enums.EReportDataActionType requestor)
        {
            ReportSecurityContext rsc = null;           
            ActivityLog.AddActivityLog($"Export: Exporting for savedReport drilldown: {savedReportId}, page: {detailPage}, date: {detailData}", requestId, ActivityLog.LevelCode.Info, "EO04");
            var report = SavedReportBLL.GetSavedReportById(savedReportId, securityContext: identity);
            var returnValue = ExportAltavexDetailsReportToDatabase(report.savedreport_id, rsc, identity, requestor, sharedReportId, detailPage, detailData);
            return returnValue;
        }

        /// <summary>
        /// Test the export
        /// </summary>
        public static string TestExport(string uncpath, string domain = "", string username = "", string password = "")
        {
            if (uncpath == "Default")
            {
                uncpath = ConfigParamBLL.GetConfigParam("GlobalExportUNCPath");
            }
            string uncusername = ConfigParamBLL.GetConfigParam("GlobalExportUsername");
            String[] temp;
            temp = uncusername.Split('\\');

            if (String.IsNullOrEmpty(domain))
            {
                domain = temp[0];
            }

            if (String.IsNullOrEmpty(username))
            {
                username = temp[1];
            }

            if (String.IsNullOrEmpty(password))
            {
                password = ConfigParamBLL.GetConfigParam("GlobalExportPassword", true);
            } 
            else
            {
                // The supplied password is decrypted with AESEncryption, using a key fetched from
                // GeneralSettingsDAL and the AllowNonPrefixedDecryption setting.
                password = AESEncryption.Decrypt(password, GeneralSettingsDAL.Instance.GetEncryptionKey("911rem",false), ConfigParamBLL.AllowNonPrefixedDecryption());
            }

            try
            {
                string sampleTextData = "Test export was successful on " + DateTime.Now.ToString();

                using (var imp = new Impersonation(domain, username, password))
                {
                    // Overwrites any existing test.txt. Exceptions from impersonation or from the
                    // write become an "ERROR: " string carrying the exception message.
                    File.WriteAllText(uncpath + @"\test.txt", sampleTextData);
                }
            }
            catch (Exception e)
            {
                return "ERROR: " + e.Message;
            }

            // The existence check runs after the impersonation scope has closed, under the
            // process's own identity.
            if (File.Exists(uncpath + @"\test.txt"))
            {
                return "SUCCESS: Test export was successful.";
            }
            return "ERROR: Unknown error occurred.";
        }

        /// <summary>
        /// UNC is globally set with login credentials.
        /// If login is based on currently logged in web application user then its final report saving (it ultimately attepmt to saves in UNC configured or token identity) will be failed
        /// This check return if UNC path is configured with all login credentials
        /// </summary>
        public static bool IsUncPathLoginConfigured()
        {
            string reportsToUncPathDomain = string.Empty;
            string reportsToUncPathUsername = string.Empty;
            string reportsToUncPathPassword = string.Empty;

            string uncusername = ConfigParamBLL.GetConfigParam("GlobalExportUsername");
            String[] temp;
            temp = uncusername.Split('\\');

            if (string.IsNullOrEmpty(reportsToUncPathDomain))
            {
                reportsToUncPathDomain = temp[0];
            }

            if (string.IsNullOrEmpty(reportsToUncPathUsername))
            {
                reportsToUncPathUsername = temp.Length < 2 ? "" : temp[1];
            }

            reportsToUncPathPassword = ConfigParamBLL.GetConfigParam("GlobalExportPassword", true);

            return (!(string.IsNullOrEmpty(reportsToUncPathDomain) || string.IsNullOrEmpty(reportsToUncPathUsername) || string.IsNullOrEmpty(reportsToUncPathPassword)));
        }

        /// <summary>
        /// Builds a drill-down report from a copy of the saved report's criteria plus the detail
        /// values, renders it as html, and stores the joined text at detailPage on the shared
        /// report. The first RelatedReport element in the report type's RelationsXml must carry the
        /// relation GUID; otherwise the method logs the problem and returns a FAILURE string.
        /// </summary>
        private static string ExportAltavexDetailsReportToDatabase(int savedReportId, ReportSecurityContext rsc, WindowsIdentity identity,
            Common.Enums.EReportDataActionType requestor, int sharedReportId, int detailPage, string detailData)
        {
            var relationId = new Guid("2142FD11-C6C0-4f5a-890B-840D43E6571B");
            var report = SavedReportBLL.GetSavedReportById(savedReportId);
            var theCriteria = new QueryCriteria { Items = report.criteria };
            theCriteria.Items = theCriteria.CloneQueryCriteriaItems();

            var sharedReport = SharedReportBLL.GetSharedReport(sharedReportId);
            var sharedReportParams = SharedReportBLL.GetSharedReportParams(sharedReportId);

            // ZUserId is taken from the shared report only when the criteria do not already have
            // one.
            SetUserId(theCriteria, sharedReport);

            // Each entry is split on ':' into the text before the first colon and the text after
            // it; anything after a second colon is dropped ("a:b:c" gives value "b"). An entry
            // with no colon throws IndexOutOfRangeException, and a repeated name makes
            // ToDictionary throw ArgumentException.
            var details = detailData.Split(';')
                .Select(s => new { Name = s.Split(':')[0], Value = s.Split(':')[1] })
                .ToDictionary(nvp => nvp.Name, nvp => nvp.Value);

            var reportDrillDown = ReportBLL.GetReportById(report.reportderivedtype_id);

            try
            {
                // A missing element or attribute, or a different GUID, is logged and returns a
                // failure. XML parse errors and GUID format errors are caught and reported the
                // same way.
                var elm = XElement.Parse(reportDrillDown.RelationsXml);
                var detailReport = elm.XPathSelectElement("//RelatedReport");
                var reportId = detailReport?.Attribute("GUID")?.Value;
                if (string.IsNullOrWhiteSpace(reportId) || relationId != Guid.Parse(reportId))
                {
                    Log.Error("RelatedReport id is not correct: " + reportId);
                    return "FAILURE: Export details was not successful.";
                }
            }
            catch (Exception e)
            {
                Log.Error("RelatedReport find failed with exception: " + e.Message);
                return "FAILURE: Export details was not successful.";
            }

            // Edits the cloned criteria dictionary in place and returns it; report.criteria itself
            // is left unchanged.
            var criteriaDetail = GetDetailJobMessagesCriteria(theCriteria.Items, details);

            // The drill report type is looked up by the same GUID and wrapped in a new SavedReport
            // that carries the detail criteria.
            var drillReport = ReportBLL.GetReportByGUID(relationId);

            var savedDrillReport = new Entities.Reports.SavedReport
            {
                includeCriteria = true,
                reportderivedtype_id = drillReport.Id,
                criteria = criteriaDetail,
                savedreport_name = drillReport.Name,
                reportderivedtype_guid = relationId,
                ScheduleGroupId = 0,
                IsScheduleEnabled = true,
                SchedulePriority = Common.Enums.ESchedulePriority.Normal
            };

            // The additional info is built from the parent report, with the null context from the
            // caller and unzoned clients visible. Its metrics end time is recorded as soon as the
            // export stream is produced.
            var addRptExp = ReportBLL.GetAdditionalInfoExportReport(report, identity, rsc, 
                unzonedClientsVisible: true, requestor: requestor, loadReportData: true);

            var exporter = ReportExporter.Create(new[] { savedDrillReport }, "html", null, addRptExp, requestor);
            var exporterStream = exporter.Export();

            ReportBLL.SetReportDataMetricsEndTime(addRptExp.reportDataMetricsId);

            // ReadLine strips line endings and the lines are appended without separators, so the
            // stored html has no line breaks.
            var stringBuilder = new StringBuilder();
            using (var reader = new StreamReader(exporterStream))
            {
                 while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                stringBuilder.Append(line);
            }
            }
            exporterStream.Close();    
            // Stored under format "html" at the requested page. The summary export stores its
            // output at page 1.
            SharedReportDAL.Instance.UpdateSharedReportOutputText(sharedReportId, "html", detailPage, stringBuilder.ToString());
           
            return "SUCCESS: Export was successful.";
        }

        /// <summary>
        /// Maps drill-down detail keys to criteria names. A non-empty value for a mapped key
        /// replaces that criterion with a single long value. Keys that are neither mapped nor
        /// JobDate are ignored.
        /// </summary>
        private static Dictionary<string, string> JobDetailsCriteriaMapping = new Dictionary<string, string>
        {
            { "client_id", "BackupClients" },
            { "server_id", "BackupServers" },
            { "asset_id", "BackupAssets" },
            { "backupgroup_id", "JobGroups" },
            { "mediaserver_id", "MediaServers" }
        };

        /// <summary>
        /// These criteria are removed from the drill-down copy before the detail values are
        /// applied, so the detail report does not inherit them from the parent report.
        /// </summary>
        private static HashSet<string> JobDetailsCriteriaCleanUp = new HashSet<string>
        {
            "WeeksToLookBack",
            "GroupBy",
            "Attempt",
            "DurationDays",
            "DurationHours",
            "ViewState",
            "ErrorSet_UseGlobalDefault"
        };

        /// <summary>
        /// First forces IncludeJobMessages to 1, then removes the clean-up keys, then applies
        /// JobDate and the mapped ids. For example, {client_id:"42"} gives a BackupClients
        /// criterion with the values [42L]. long.Parse throws FormatException on a non-numeric id.
        /// </summary>
        private static Dictionary<string, Entities.QueryCriteriaItem> GetDetailJobMessagesCriteria(Dictionary<string, Entities.QueryCriteriaItem> criteriaDetail, Dictionary<string, string> details)
        {
            string includeJobMessagesKey = "IncludeJobMessages";
            // Removing before adding replaces any existing item and keeps Add from throwing on a
            // duplicate key.
            if (criteriaDetail.ContainsKey(includeJobMessagesKey))
            {
                criteriaDetail.Remove(includeJobMessagesKey);
            }
            QueryCriteriaItem includeJobMessagesItem = new QueryCriteriaItem()
            {
                Name = includeJobMessagesKey,
                IsNegated = false,
                Values = new List<object>() { 1 }
            };
            criteriaDetail.Add(includeJobMessagesKey, includeJobMessagesItem);

            foreach(var criteria in JobDetailsCriteriaCleanUp)
            {
                if(criteriaDetail.ContainsKey(criteria))
                {
                    criteriaDetail.Remove(criteria);
                }
            }

            foreach (var detail in details.Keys)
            {
                // An empty JobDate falls through to the mapping check. JobDate is not mapped, so
                // it is ignored.
                if(detail == "JobDate" && !string.IsNullOrEmpty(details[detail]))
                {
                    SetDetailsJobDate(criteriaDetail, details[detail]);
                    continue;
                }

                var criteriaKeyFromDetail = detail;
                if (JobDetailsCriteriaMapping.ContainsKey(detail) && !string.IsNullOrEmpty(details[detail]))
                {
                    criteriaKeyFromDetail = JobDetailsCriteriaMapping[detail];
                    if (criteriaDetail.ContainsKey(criteriaKeyFromDetail) && !string.IsNullOrEmpty(details[detail]))
                    {
                        // The old criterion is removed first so that Add below does not throw when
                        // the parent already had this key.
                        criteriaDetail.Remove(criteriaKeyFromDetail);
                    }
                    QueryCriteriaItem criteriaItem = new QueryCriteriaItem()
                    {
                        Name = criteriaKeyFromDetail,
                        IsNegated = false,
                        Values = new List<object>() { long.Parse(details[detail]) }
                    };
                    criteriaDetail.Add(criteriaKeyFromDetail, criteriaItem);
                }
            }
            return criteriaDetail;
        }

        /// <summary>
        /// Accepts only an exact eight-digit year-month-day string, parsed with the invariant
        /// culture. It sets JobDate, FromDatetime and ToDatetime to that day at midnight and
        /// DateRangeType to "Custom". An unparseable value leaves the criteria unchanged without
        /// any error.
        /// </summary>
        private static void SetDetailsJobDate(Dictionary<string, Entities.QueryCriteriaItem> criteriaDetail, string date)
        {
            DateTime dateTimeValue;
            if (DateTime.TryParseExact(date, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTimeValue))
            {
                if (!criteriaDetail.ContainsKey("JobDate"))
                {
                    criteriaDetail.Add("JobDate", new Entities.QueryCriteriaItem { Name = "JobDate" });
                }
                criteriaDetail["JobDate"].Values = new List<object> { dateTimeValue };

                if (!criteriaDetail.ContainsKey("DateRangeType"))
                {
                    criteriaDetail.Add("DateRangeType", new Entities.QueryCriteriaItem { Name = "DateRangeType" });
                }
                criteriaDetail["DateRangeType"].Values = new List<object>() { "Custom" };

                if (!criteriaDetail.ContainsKey("FromDatetime"))
                {
                    criteriaDetail.Add("FromDatetime", new Entities.QueryCriteriaItem { Name = "FromDatetime" });
                }
                criteriaDetail["FromDatetime"].Values = new List<object> { dateTimeValue };

                if (!criteriaDetail.ContainsKey("ToDatetime"))
                {
                    criteriaDetail.Add("ToDatetime", new Entities.QueryCriteriaItem { Name = "ToDatetime" });
                }
                criteriaDetail["ToDatetime"].Values = new List<object> { dateTimeValue };
            }
        }

        /// <summary>
        /// Writes report output into the shared report record rather than to a file. ZUserId is
        /// always overlaid; the date range and qualifier ids are overlaid only when
        /// reportqualifiertype_id is non-zero. Output is read line by line and stored even when cut
        /// short by the row limit or the timeout, and in that case the result says "truncated".
        /// </summary>
        private static string UNCExportSingleReportToDatabase(
            int savedReportId,
            ReportSecurityContext rsc,
            WindowsIdentity identity,
            bool unzonedClientsVisible,
            Common.Enums.EReportDataActionType requestor,
            int sharedReportId, bool isExportToHtm, bool isExportToCsv)
        {
            var sw = new Stopwatch();
            try
            {
                // The stopwatch starts once for the whole method, so the timeout covers data
                // loading and every format together, not each format separately.
                sw.Start();
                // get reports to export
                var report = SavedReportBLL.GetSavedReportById(savedReportId);
                var savedReports = new SavedReport[] { report }; // eventually this will be a list of saved reports; currently only one saved report is allowed to be exported at a time
                var theCriteria = new QueryCriteria { Items = report.criteria };
                theCriteria.Items = theCriteria.CloneQueryCriteriaItems();

                var reportTypes = new List<string>();

                if (isExportToHtm)
                {
                    reportTypes.Add("html");
                }

                if (isExportToCsv)
                {
                    reportTypes.Add("csv");
                }

                // Falls back to 600 seconds when the setting is missing or not an integer.
                var exportConfigSec = ConfigParamBLL.GetConfigParam("TimeoutForAltaVexRequests");
                if (!Int32.TryParse(exportConfigSec, out var exportTimeoutInSeconds))
                {
                    exportTimeoutInSeconds = 600;
                }

                var exportRowCountParam = ConfigParamBLL.GetConfigParam("MaxNumberOfAltaVexExportedRows");
                // Falls back to 80000 lines when the setting is missing or not an integer.
                if (!Int32.TryParse(exportRowCountParam, out var maxRowCount))
                {
                    maxRowCount = 80000;
                }

                var sharedReport = SharedReportBLL.GetSharedReport(sharedReportId);
                var sharedReportParams = SharedReportBLL.GetSharedReportParams(sharedReportId);

                SetUserId(theCriteria, sharedReport);

                // A qualifier type of 0 keeps the saved report's own date range and selection.
                if (report.reportqualifiertype_id != 0)
                {
                    SetDateRange(theCriteria, sharedReport);
                    SetClientIds(report.reportqualifiertype_id, theCriteria, sharedReportParams);
                }

                bool isTruncated = false;

                var relationIds = new[] { new Guid("2142FD11-C6C0-4f5a-890B-840D43E6571B") };
                var addRptExp = ReportBLL.GetAdditionalInfoExportReport(report, identity, rsc, unzonedClientsVisible, requestor, loadReportData: true);

                foreach (var reportType in reportTypes)
                {
                    ReportExporter exporter = null;
                    report.criteria = theCriteria.CloneQueryCriteriaItems();

                    // Only html passes the relation GUID list as drillDownReports. Both formats
                    // pass the shared report id to the exporter.
                    exporter = ReportExporter.Create(savedReports, reportType, null, addRptExp, requestor, drillDownReports: reportType == "html" ? relationIds : null, altaVexSharedReportId: sharedReportId);

                    var exporterStream = exporter.Export();
                    var text = new StringBuilder();
                    using (var reader = new StreamReader(exporterStream))
                    {
                        // The line count starts again for each format, while the elapsed time
                        // keeps running across formats.
                        int rowCount = 0;
                        while (!reader.EndOfStream)
                        {
                            var line = reader.ReadLine();
                            text.Append(line);
                            if (isExportToCsv)
                            {
                                // ReadLine strips line endings, so a newline is appended after
                                // each line to keep separate rows in the stored text.
                                text.Append('\n');
                            }

                            ++rowCount;
                            // The limit counts lines already appended. With a maximum of 3, three
                            // lines are kept before the loop stops.
                            if (rowCount >= maxRowCount)
                            {
                                var err = string.Format("Export: Error - AltaVex report exporting row count exceed the limit:{0} rows ", maxRowCount);
                                ActivityLog.AddActivityLog(err, null, ActivityLog.LevelCode.Error, "E110");
                                isTruncated = true;
                                break;
                            }

                            if (sw.Elapsed.TotalSeconds > exportTimeoutInSeconds)
                            {
                                var err = string.Format("Export: Error - AltaVex report exporting process exceed the timeout limit:{0} seconds ", exportTimeoutInSeconds);
                                ActivityLog.AddActivityLog(err, null, ActivityLog.LevelCode.Error, "E110");
                                isTruncated = true;
                                break;
                            }
                        }
                    }
                    exporterStream.Close();
                    // Output is stored as page 1 under the format name, replacing whatever the
                    // update call keeps for that page.
                    SharedReportDAL.Instance.UpdateSharedReportOutputText(sharedReportId, reportType, 1, text.ToString());
                }

                ReportBLL.SetReportDataMetricsEndTime(addRptExp.reportDataMetricsId);

                if (isTruncated)
                {
                    return "SUCCESS: Export was truncated.";
                }

                return "SUCCESS: Export was successful.";
            }
            finally
            {
                sw.Stop();
            }
        }

        /// <summary>
        /// Maps reportqualifiertype_id to the criteria key filled from the shared report
        /// parameters. Id 0 ("None") and ids not listed leave the criteria unchanged.
        /// </summary>
        private static Dictionary<int, string> qualifiers = new Dictionary<int, string>()
        {
            { 0, "None" },
            { 1, "BackupClients" },
            { 2, "MediaLibraries" },
            { 3, "MediaServers" },
            { 4, "Owners" },
            { 5, "BackupServers" },
            { 6, "Zones" },
            { 7, "BackupProducts" }
        };

        /// <summary>
        /// Zones are added as one criterion per zone, keyed "Zones" plus the id, so parameters "5"
        /// and "9" give "Zones5" and "Zones9". Each carries Name "Zones", the id, and the zone type
        /// name as Qualifier. Other qualifiers replace the values of one criterion with every
        /// parameter parsed as an int.
        /// </summary>
        private static void SetClientIds(int reportqualifiertype_id, QueryCriteria cloneReportCriteria, List<SharedReportParamRaw> sharedParams)
        {
            if (reportqualifiertype_id != 0 && qualifiers.ContainsKey(reportqualifiertype_id))
            {
                var criteria = qualifiers[reportqualifiertype_id];
                if (criteria == "Zones")
                {
                    // int.Parse throws on a non-numeric parameter. Add throws when the same zone
                    // key is already present, for example when a zone id appears twice.
                    foreach (var id in sharedParams.Select(p => int.Parse(p.Paramvalue)))
                    {
                        var zone = ZoneBLL.GetZoneById(id);
                        var zoneType = ZoneTypeBLL.GetZoneTypeById(zone.TypeId);
                        cloneReportCriteria.Items.Add(criteria + id.ToString(),
                            new Entities.QueryCriteriaItem
                            {
                                Name = criteria,
                                Values = new List<object> { id },
                                Qualifier = zoneType.Name
                            });
                    }
                }
                else
                {
                    if (!cloneReportCriteria.Items.ContainsKey(criteria))
                    {
                        cloneReportCriteria.Items.Add(criteria, new Entities.QueryCriteriaItem { Name = criteria });
                    }
                    var ids = sharedParams.Select(p => int.Parse(p.Paramvalue)).ToList();
                    cloneReportCriteria.Items[criteria].Values = new List<object>(ids.Cast<object>());
                }
            }
        }

        /// <summary>
        /// An existing ZUserId is kept, and the shared report's user id fills it only when it is
        /// missing.
        /// </summary>
        private static void SetUserId(QueryCriteria cloneReportCriteria, SharedReportRaw shareReport)
        {
            if (!cloneReportCriteria.Items.ContainsKey("ZUserId"))
            {
                cloneReportCriteria.Items.Add("ZUserId", new Entities.QueryCriteriaItem { Name = "ZUserId", Values = new List<object> { shareReport.UserId } });
            }
        }

        /// <summary>
        /// "Fixed" (case-insensitive, with null treated as empty) switches to "Custom" and copies
        /// the start and end times that are not DateTime.MinValue. Any other value turns the
        /// start-to-end span into a relative range. For example, a 36-hour span gives DurationHours
        /// 36, DurationDays 1, and "LastXDays" because 1.5 days is more than 1.
        /// </summary>
        private static void SetDateRange(QueryCriteria cloneReportCriteria, SharedReportRaw shareReport)
        {
            if (!cloneReportCriteria.Items.ContainsKey("DateRangeType"))
            {
                cloneReportCriteria.Items.Add("DateRangeType", new Entities.QueryCriteriaItem
                {
                    Name = "DateRangeType"
                });
            }
            if ("Fixed".Equals(shareReport.DaterangeType ?? "", StringComparison.OrdinalIgnoreCase))
            {
                cloneReportCriteria.Items["DateRangeType"].Values = new List<object> { "Custom" };

                if (shareReport.reportstartdatetime != DateTime.MinValue)
                {
                    if (!cloneReportCriteria.Items.ContainsKey("FromDatetime"))
                    {
                        cloneReportCriteria.Items.Add("FromDatetime", new Entities.QueryCriteriaItem
                        {
                            Name = "FromDatetime"
                        });
                    }
                    cloneReportCriteria.Items["FromDatetime"].Values = new List<object> { shareReport.reportstartdatetime };
                }
                if (shareReport.reportenddatetime != DateTime.MinValue)
                {
                    if (!cloneReportCriteria.Items.ContainsKey("ToDatetime"))
                    {
                        cloneReportCriteria.Items.Add("ToDatetime", new Entities.QueryCriteriaItem
                        {
                            Name = "ToDatetime"
                        });
                    }
                    cloneReportCriteria.Items["ToDatetime"].Values = new List<object> { shareReport.reportenddatetime };
                }
            }
            else
            {
                // A relative range needs both ends set and different from each other. Otherwise
                // the existing duration criteria are left alone.
                if (
                    shareReport.reportenddatetime != DateTime.MinValue
                    && shareReport.reportstartdatetime != DateTime.MinValue
                    && shareReport.reportenddatetime != shareReport.reportstartdatetime
                    )
                {
                    var diff = shareReport.reportenddatetime - shareReport.reportstartdatetime;
                    if (!cloneReportCriteria.Items.ContainsKey("DurationDays"))
                    {
                        cloneReportCriteria.Items.Add("DurationDays", new Entities.QueryCriteriaItem { Name = "DurationDays" });
                    }
                    if (!cloneReportCriteria.Items.ContainsKey("DurationHours"))
                    {
                        cloneReportCriteria.Items.Add("DurationHours", new Entities.QueryCriteriaItem { Name = "DurationHours" });
                    }
                    // The cast truncates, so 36.5 hours becomes 36, and Days counts whole days
                    // only. An exact 24-hour span gives TotalDays 1, which is not greater than 1,
                    // so it becomes "LastXHours" with 24 hours.
                    cloneReportCriteria.Items["DurationHours"].Values = new List<object> { (int)diff.TotalHours };
                    cloneReportCriteria.Items["DurationDays"].Values = new List<object> { diff.Days };
                    if (diff.TotalDays > 1D)
                    {
                        cloneReportCriteria.Items["DateRangeType"].Values = new List<object> { "LastXDays" };
                    }
                    else
                    {
                        cloneReportCriteria.Items["DateRangeType"].Values = new List<object> { "LastXHours" };
                    }
                }
                else
                {
                    if (!cloneReportCriteria.Items.ContainsKey("DurationDays") && !cloneReportCriteria.Items.ContainsKey("DurationHours"))
                    {
                        // DateRangeType is removed only when neither duration key exists. A
                        // DateRangeType added above without values therefore stays when a duration
                        // key is present.
                        cloneReportCriteria.Items.Remove("DateRangeType");
                    }
                }
            }
        }

        /// <summary>
        /// Deletes files in the GlobalExportUNCPath directory whose last write is older than the
        /// configured number of days, using the export credentials. The enable setting must be a
        /// value that bool.Parse accepts, "true" or "false" in any case.
        /// </summary>
        private static void PruneExports()
        {
            bool cleanupEnabled = bool.Parse(ConfigParamBLL.GetConfigParam("GlobalExportPruneEnabled"));

            if (!cleanupEnabled)
            {
                return; // pruning not enabled
            }

            int pruneDays;
            if (!int.TryParse(ConfigParamBLL.GetConfigParam("GlobalExportPruneDays"), out pruneDays))
            {
                // A missing or non-integer GlobalExportPruneDays setting means 65 days.
                pruneDays = 65; // default to sixty-five days
            }

            // The threshold is in UTC to match LastWriteTimeUtc. With 65 days, files last written
            // more than 65 times 24 hours ago are deleted.
            var pruneThresholdDateTime = DateTime.UtcNow.Subtract(new TimeSpan(pruneDays, 0, 0, 0));

            var uncusername = ConfigParamBLL.GetConfigParam("GlobalExportUsername");
            var userParts = uncusername.Split('\\');
            var domain = userParts[0];
            var username = userParts.Length < 2 ? "" : userParts[1];
            var password = ConfigParamBLL.GetConfigParam("GlobalExportPassword", true);
            var exportsDirectory = ConfigParamBLL.GetConfigParam("GlobalExportUNCPath");

            Log.Debug(string.Format("Pruning exported reports older than {0} days from {1}", pruneDays, exportsDirectory));

            try
            {
                using (var imp = new Impersonation(domain, username, password))
                {
                    var directory = new DirectoryInfo(exportsDirectory);
                    // GetFiles lists only the top level of the global export directory.
                    // Subfolders, email-bloc paths and paths passed in by callers are not pruned,
                    // while every top-level file, including test.txt, is a candidate.
                    var exportedReports = directory.GetFiles();
                    foreach (var exportedReport in exportedReports)
                        if (exportedReport.LastWriteTimeUtc < pruneThresholdDateTime)
                            exportedReport.Delete();
                }
            }
            catch (Exception e)
            {
                // Any failure, including one on a single delete, stops the remaining deletions. It
                // is logged only at debug level and the export continues.
                Log.Debug(string.Format("PruneExports failed with error: {0}", e.Message));
            }
        }
    }
}
