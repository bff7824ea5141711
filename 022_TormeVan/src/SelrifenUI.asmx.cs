/*
 * Serves browser script calls for scheduled report e-mailing, dashboard customization, report and
 * saved-report pick lists, schedule groups, and server update and registration actions. Nearly
 * every web method forwards to the shared client reached through
 * ClientExecutorHolder.Holder.Client and returns its result, sometimes reshaping it into key/value
 * pairs or response objects for the page. The largest path is SaveScheduleExport, which copies a
 * request into an EmailingSchedule, asks GetTicketForReportEmailingSchedule and its helpers for a
 * link template, and then sends the schedule to SetEmailingSchedule. The class implements
 * IReadOnlySessionState, so its methods get read-only access to session state.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Collections.Generic;
using AppServer.DataContracts;
using UserSecurity = AppServer.DataContracts.UserInfo;
using Entities;
using AppServerDataContracts = AppServer.DataContracts;
using System.Xml.Linq;
using TormeVan.CommonUI;
using TormeVan.Common;
using Common;
using SharedCommon.Constants;
using System.Data;
using System.Linq;
using Common.Extensions;
using TormeVan.PelroRix;
using System.ServiceModel;

namespace TormeVan
{
    /// <summary>
    /// Summary description for SelrifenUI
    /// </summary>
    public partial class SelrifenUI : ScriptingWebService, System.Web.SessionState.IReadOnlySessionState
    {
        #region Emailing Scheduler Methods    
                
        /// <summary>
        /// Save export schedule
        /// </summary>
        [WebMethod]
        [RequestObject]
        public EDBResult SaveScheduleExport(SaveScheduleExportRequest request)
        {
            // Builds the schedule in one pass and saves it with a single SetEmailingSchedule call
            // at the end. When ConfigCommandObjectId is set, an existing schedule is loaded and
            // edited; otherwise a new one is filled. A null request is rejected before anything is
            // read.
            if (request == null)
            {
                throw new InvalidOperationException("Invalid request");
            }

            // The report command id must be positive. Zero or a negative id fails before any
            // client call is made.
            int emailObjectCommandId = request.ReportCommandObjectId;
            if (emailObjectCommandId <= 0)
            {
                throw new InvalidOperationException("Invalid report command Id");
            }

            // The report command id always comes first in the saved list, followed by the
            // request's emailed ids in their given order. An id present in both appears twice,
            // since nothing removes duplicates. AddRange throws ArgumentNullException if
            // EmailedObjectCommandobjectIds is null.
            var commandObjectIdToSaveCollection = new List<int>() { emailObjectCommandId };
            commandObjectIdToSaveCollection.AddRange(request.EmailedObjectCommandobjectIds);
            
            EmailingSchedule schedule = null;
            if (request.ConfigCommandObjectId.HasValue)
            {
                //update
                int configCommandObjectId = request.ConfigCommandObjectId.Value;

                //we have to load specific scheduleconfig details, we will update it
                EmailingSchedule[] emailingScheduleDetails = ClientExecutorHolder.Holder.Client.GetEmailingScheduleDetails(configCommandObjectId);
                // An empty or missing result means the config id is unknown, so the update stops
                // here instead of falling through to create a new schedule.
                if (emailingScheduleDetails == null || emailingScheduleDetails.Count() == 0)
                {
                    throw new Exception(string.Format("E-mail schedule {0} not found", emailObjectCommandId));
                }
                // One config can hold rows for several derived report types. Only the first row
                // whose ReportDerivedTypeGuid equals the request's DerivedReportGuid is edited and
                // passed on.
                schedule = emailingScheduleDetails.Where(x => x.ReportDerivedTypeGuid.Equals(request.DerivedReportGuid)).FirstOrDefault();

                if (schedule == null)
                {
                    throw new Exception(string.Format("E-mail schedule {0} not mapped for devired report {1}", emailObjectCommandId, request.DerivedReportGuid));
                }
            }
            else
            {
                //create new detail
                schedule = new EmailingSchedule();
            }

            schedule.EmailingScheduleName = request.EmailingScheduleName;
            // A missing ScheduleId is stored as 0.
            schedule.ScheduleId = request.ScheduleId.HasValue ? request.ScheduleId.Value : 0;
            // File types are stored as one space-separated string, e.g. ["pdf", "csv"] becomes
            // "pdf csv".
            schedule.FileTypes = String.Join(" ", request.FileTypes);
            schedule.EmailEnabled = request.EmailEnabled ? 1 : 0;

            // The client works out the provider value from both export flags, and the result is
            // cast to int for the schedule.
            schedule.ExportProviderEnabled = (int)ClientExecutorHolder.Holder.Client.GetConfigurationProvider(request.ExportEnabled, request.ExportProviderEnabled);

            // Export counts as enabled when either flag is set. ExportEnabled false with
            // ExportProviderEnabled true still stores 1; only both false stores 0.
            schedule.ExportEnabled = (request.ExportEnabled == false && request.ExportProviderEnabled == false) ? 0 : 1;
            schedule.ObladexCacheEnabled = request.ObladexCacheEnabled ? 1 : 0;
            schedule.CombineHtmFiles = request.CombineHtmFiles;
            schedule.SendEmptyReport = request.SendEmptyReport;
            schedule.IncludeReportURL = request.IncludeReportURL;
            schedule.IncludeCriteria = request.IncludeCriteria;
            schedule.IncludeReportDescription = request.IncludeReportDescription;
            schedule.IncludeEmailBlocNameInSubject = request.IncludeEmailBlocNameInSubject;
            schedule.EmailedObjectCommandobjectIds = new List<int>(commandObjectIdToSaveCollection.ToArray());
            //saveoption config
            int uSaveOption = 0;
            // SaveOption is kept only when the plain ExportEnabled flag is set. A provider-only
            // export (ExportEnabled false, ExportProviderEnabled true) stores SaveOption 0.
            if (request.ExportEnabled)
            {
                uSaveOption = request.SaveOption;
            }
            
            schedule.SaveOption = uSaveOption;

            //updated config
            schedule.CommandObjectId = request.ConfigCommandObjectId.HasValue ? request.ConfigCommandObjectId.Value : 0;

            //export default UNC
            schedule.UNCPath = ClientExecutorHolder.Holder.Client.GetConfigParam("GlobalExportUNCPath", false);
            // The UNC path starts as the global GlobalExportUNCPath setting. It is replaced only
            // when DefaultUnc is false and a non-empty UncPath is given; DefaultUnc false with an
            // empty path still keeps the global one.
            if (!request.DefaultUnc && !string.IsNullOrEmpty(request.UncPath))
            {
                schedule.UNCPath = request.UncPath;
            }
            
            schedule.EmailedObjectCommandobjectId = emailObjectCommandId;
            //emailing
            schedule.Emails = string.IsNullOrEmpty(request.EmailRecepients) ? string.Empty : request.EmailRecepients;
            // As with the recipients, a null subject or message is stored as an empty string.
            schedule.EmailsSubject = string.IsNullOrEmpty(request.EmailSubject) ? string.Empty : request.EmailSubject;
            schedule.EmailsMessage = string.IsNullOrEmpty(request.EmailMessage) ? string.Empty : request.EmailMessage;

            // The template is empty for an empty URL or one containing
            // OperationsScheduledReportManagement. Otherwise it is a URL with a {0} slot for the
            // ticket value.
            var ticketRequired = this.GetTicketForReportEmailingSchedule(request.ReportPageUrl);

            // For reports, the {0} slot is filled now with SavedReportGuid, so
            // ".../DeepLink.aspx?target=X&ticket={0}" ends in "ticket=" followed by that GUID, and
            // an empty template leaves AbsoluteURI empty. Non-reports store the template as it is,
            // with {0} still in place.
            if (request.IsReport)
            {
                if (!String.IsNullOrEmpty(ticketRequired))
                {
                    //construct get URL link for the specific report view
                    schedule.AbsoluteURI = String.Format(ticketRequired, request.SavedReportGuid);
                }
                else
                {
                    schedule.AbsoluteURI = String.Empty;
                }                
            }
            else
            {
                schedule.AbsoluteURI = ticketRequired;
            }

            // The AltaVex fields are assigned only for AltaVex reporting. When an existing schedule is
            // updated without that flag, its loaded AltaVex values are sent back as they were.
            if (request.IsAltaVexReporting)
            {
                schedule.AltaVexExportEnable = request.AltaVexExportEnable;
                schedule.AltaVexSavedreportId = request.AltaVexSavedReportId;
                schedule.AltaVexCSV = request.AltaVexCsv;
                schedule.AltaVexHtm = request.AltaVexHtm;
            }
            //bloc
            schedule.EmailBlocIds = new List<int>(request.EmailBlocIds?.ToArray());

            //zip
            schedule.ZipFilesWhenSizeOverMB = request.ZipFilesWhenSizeOverMB;

            //execute web method call

            return ClientExecutorHolder.Holder.Client.SetEmailingSchedule(schedule);
        }

        /// <summary>
        /// Chooses the link template in a fixed order. An empty URL returns empty, and so does a
        /// URL naming OperationsScheduledReportManagement. An existing DeepLink.aspx URL is kept
        /// with a ticket slot added, and a hash-route URL is rebuilt as a DeepLink.aspx URL.
        /// Anything else gets "&amp;Ticket={0}" appended.
        /// </summary>
        private string GetTicketForReportEmailingSchedule(string reportPageUrl)
        {
            if (reportPageUrl == string.Empty)
            {
                return string.Empty;
            }
            var retVal = "";
            if (!reportPageUrl.Contains("OperationsScheduledReportManagement"))
            {
                // If report URL is already a migrated DeepLink URL, keep it unchanged (except appending ticket when missing).
                if (TryNormalizeAlreadyMigratedDeepLinkTicketTemplate(reportPageUrl, out retVal))
                {
                    return retVal;
                }
                // If not a report marketplace URL then concat ticket. 
                // Build migrated BWWI deep-link URL shape instead of hash-route URL.
                if (!TryBuildDeepLinkTicketTemplate(reportPageUrl, out retVal))
                {
                    retVal = reportPageUrl + "&Ticket={0}";
                }
            }
            return retVal;
        }

        /// <summary>
        /// Succeeds only for absolute URLs whose path ends with /DeepLink.aspx, in any letter case.
        /// Blank, relative or unparsable URLs return false with a null output, so the caller tries
        /// the hash-route rebuild next.
        /// </summary>
        private static bool TryNormalizeAlreadyMigratedDeepLinkTicketTemplate(string reportPageUrl, out string deepLinkTemplate)
        {
            deepLinkTemplate = null;

            if (string.IsNullOrWhiteSpace(reportPageUrl))
            {
                return false;
            }

            Uri parsedUrl;
            if (!Uri.TryCreate(reportPageUrl, UriKind.Absolute, out parsedUrl))
            {
                return false;
            }

            if (!parsedUrl.AbsolutePath.EndsWith("/DeepLink.aspx", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            var query = HttpUtility.ParseQueryString(parsedUrl.Query);
            // The ticket key is matched case-insensitively, so an existing Ticket or TICKET
            // parameter counts and the URL is returned unchanged.
            if (query.AllKeys != null && query.AllKeys.Any(k => string.Equals(k, "ticket", StringComparison.OrdinalIgnoreCase)))
            {
                // Already ticket-enabled template.
                deepLinkTemplate = reportPageUrl;
                return true;
            }

            var separator = string.IsNullOrWhiteSpace(parsedUrl.Query) ? '?' : '&';
            deepLinkTemplate = reportPageUrl + separator + "ticket={0}";
            return true;
        }

        /// <summary>
        /// Rebuilds a hash-route URL, whose view is named in the fragment, as a DeepLink.aspx URL
        /// with target and ticket query values. It returns false with a null output when the URL is
        /// not absolute, has no fragment, or has no TargetView value in it.
        /// </summary>
        private static bool TryBuildDeepLinkTicketTemplate(string reportPageUrl, out string deepLinkTemplate)
        {
            deepLinkTemplate = null;

            if (string.IsNullOrWhiteSpace(reportPageUrl))
            {
                return false;
            }

            Uri parsedUrl;
            if (!Uri.TryCreate(reportPageUrl, UriKind.Absolute, out parsedUrl))
            {
                return false;
            }

            var fragment = parsedUrl.Fragment;
            if (string.IsNullOrWhiteSpace(fragment))
            {
                return false;
            }

            // The fragment includes the leading "#". Removing it and an optional "&&" prefix lets
            // the rest parse as a query string, e.g. "#&&TargetView=Reports" becomes
            // "TargetView=Reports".
            var hashContent = fragment.TrimStart('#');
            if (hashContent.StartsWith("&&", StringComparison.Ordinal))
            {
                hashContent = hashContent.Substring(2);
            }

            var hashParams = HttpUtility.ParseQueryString(hashContent);
            var targetView = hashParams["TargetView"];
            if (string.IsNullOrWhiteSpace(targetView))
            {
                return false;
            }

            var deepLinkPath = BuildDeepLinkPath(parsedUrl.AbsolutePath);
            deepLinkTemplate = string.Format(
                "{0}://{1}{2}?target={3}&ticket={{0}}",
                parsedUrl.Scheme,
                parsedUrl.Authority,
                deepLinkPath,
                HttpUtility.UrlEncode(targetView));
            return true;
        }

        /// <summary>
        /// Places DeepLink.aspx in the folder of the given path. "/app/" gives
        /// "/app/DeepLink.aspx", and so do "/app/Default.aspx" and "/app/Handler.ashx";
        /// "/app/reports" gives "/app/reports/DeepLink.aspx". Blank input or a path with no slash
        /// falls back to "/DeepLink.aspx".
        /// </summary>
        private static string BuildDeepLinkPath(string absolutePath)
        {
            if (string.IsNullOrWhiteSpace(absolutePath))
            {
                return "/DeepLink.aspx";
            }

            // Backslashes become forward slashes first, so the slash tests below only deal with
            // one separator kind.
            var normalizedPath = absolutePath.Replace('\\', '/');
            if (normalizedPath.EndsWith("/", StringComparison.Ordinal))
            {
                return normalizedPath + "DeepLink.aspx";
            }

            var lastSeparator = normalizedPath.LastIndexOf('/');
            if (lastSeparator < 0)
            {
                return "/DeepLink.aspx";
            }

            var lastSegment = normalizedPath.Substring(lastSeparator + 1);
            // The extension test matches anywhere in the last segment, in any case, not only at
            // its end.
            if (lastSegment.IndexOf(".aspx", StringComparison.OrdinalIgnoreCase) >= 0 ||
                lastSegment.IndexOf(".ashx", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return normalizedPath.Substring(0, lastSeparator + 1) + "DeepLink.aspx";
            }

            return normalizedPath + "/DeepLink.aspx";
        }



        /// <summary>
        /// Lists e-mail blocs from the "EmailBlocs" lookup, keeping only items with a positive Id.
        /// A null or empty lookup result gives an empty list rather than null.
        /// </summary>
        [WebMethod]
        public List<EMailBlocResponse> GetEmailBlocsList()
        {
            var response = new List<EMailBlocResponse>();
            var lookupnodes = ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems("EmailBlocs", string.Empty, string.Empty, null);
            if (lookupnodes != null && lookupnodes.Count() > 0)
            {
                lookupnodes.Where(x => x.Id > 0).ForEach((t) =>
                {
                    response.Add(new EMailBlocResponse { BlocId = t.Id, Name = t.Name });
                });
            }
            return response;
        }

        #endregion //emailing scheduler
                      
        #region Dashboard saved reports management

        /// <summary>
        /// Every method in this region forwards its arguments unchanged to the shared client and
        /// returns its result, with no checks or reshaping here.
        /// </summary>
        [WebMethod]
        public UserSecurity GetCurrentUserInfo()
        {
            return ClientExecutorHolder.Holder.Client.GetCurrentUserInfo();
        }

        [WebMethod]
        public DashboardListResponse GetAllDashboardsCustomizationWithDefaultDefinition()
        {
            return ClientExecutorHolder.Holder.Client.GetAllDashboardsCustomizationWithDefaultDefinitionForCurrentUser();
        }

        [WebMethod]
        public DashboardCustomization[] GetDashboardCustomizationList()
        {
            return ClientExecutorHolder.Holder.Client.GetDashboardCustomizationListForCurrentUser();
        }

        [WebMethod]
        public string GetDashboardCustomizationReportData(int savedReportId, bool allowCache, int[] zones, int idEmailBloc)
        {
            return ClientExecutorHolder.Holder.Client.GetDashboardCustomizationReportDataBySavedReportId(savedReportId, allowCache, zones, idEmailBloc);
        }

        [WebMethod]
        public DashboardDTO GetDashboardCustomizationDTO(int id)
        {
            return ClientExecutorHolder.Holder.Client.GetDashboardCustomizationDTO(id);
        }

        [WebMethod]
        public DashboardCustomizationDefault[] GetDashboardCustomizationDefault()
        {
            return ClientExecutorHolder.Holder.Client.GetDashboardCustomizationDefault();
        }

        [WebMethod]
        public ResponseDefault RemoveDashboardCustomization(int id)
        {
            return ClientExecutorHolder.Holder.Client.RemoveDashboardCustomization(id);
        }

        [WebMethod]
        public void RemoveDashboardToSchedule(int idDashboard)
        {
            ClientExecutorHolder.Holder.Client.RemoveDashboardToSchedule(idDashboard);
        }


        [WebMethod]
        public SetDashboardCustomizationResponse SetDashboardCustomization(DashboardDTO dashboardDTO)
        {
            return ClientExecutorHolder.Holder.Client.SetDashboardCustomization(dashboardDTO);
        }


        [WebMethod]
        public ResponseDefault SendDashboardByEmail(string to, string subject, string message, string fileName, string pdfInBase64, string imageInBase64, int idDashboard)
        {
            // The PDF and image arrive as Base64 strings and are passed on still encoded, to the
            // client's SendEmailWithPdfInBase64Format.
            return ClientExecutorHolder.Holder.Client.SendEmailWithPdfInBase64Format(to, subject, message, fileName, pdfInBase64, imageInBase64, idDashboard);
        }

        [WebMethod]
        public ResponseDefault ScheduleDashboard(DashboardScheduleRequestDTO request)
        {
            return ClientExecutorHolder.Holder.Client.ScheduleDashboard(request);
        }

        [WebMethod]
        public DashboardScheduleRequestDTO GetScheduleInformation(int idDashboard)
        {
            return ClientExecutorHolder.Holder.Client.GetScheduleInformation(idDashboard);
        }

        [WebMethod]
        public ReportTypeDTO[] GetDashboardCustomizationsReportTypesWithSavedReportsRelated(int idDashboard)
        {
            return ClientExecutorHolder.Holder.Client.GetDashboardCustomizationsReportTypesWithSavedReportsRelated(idDashboard);
        }
     
        #endregion //Dashboard saved reports

        #region LightUI DashboardCustomization methods

        /// <summary>
        /// Builds the report type pick list from the client's derived types. Types whose GUID is in
        /// ReportSecurity's disallowed list are dropped and the rest are ordered by Name. Each is
        /// paired with a display name that may merge in a title from its shared metadata XML.
        /// </summary>
        [WebMethod]
        public List<KeyValuePair<int, string>> GetReportTypesList()
        {
            var list = new List<KeyValuePair<int, string>>();

            var orderedReportList = new List<Report>() { };

            var reports = ClientExecutorHolder.Holder.Client.GetReportDerivedTypes();
            if (reports != null && reports.Length > 0)
            {
                var disallowedReports = SharedCommon.Constants.ReportSecurity.GetDisallowedReports();

                // Sorting uses the raw Name, so the final list keeps that order even where a
                // shared title is appended or replaces an empty name.
                orderedReportList = new List<Report>(reports
                    .Where(r => !disallowedReports.Contains(r.GUID))
                    .OrderBy(r => r.Name));
            }

            foreach (var report in orderedReportList)
            {
                // Each report is handled inside its own try, so a failure on one, such as
                // malformed XML, drops only that report. The empty catch swallows the error
                // without logging it.
                try
                {
                    Int32 id = report.Id;
                    var name = report.Name;

                    //Try get data from shared metadata
                    string reportSharedMetadataXmlData = report.SharedMetadataXml;

                    // Reports without metadata XML are added with their Name as it is, even a
                    // blank one.
                    if (!String.IsNullOrWhiteSpace(reportSharedMetadataXmlData))
                    {
                        XDocument reportSharedMetadataXmlDataDoc = XDocument.Parse(reportSharedMetadataXmlData);
                        // SingleOrDefault throws when more than one ReportTitle element exists.
                        // Like a parse error, that is caught below and the report is left out.
                        var xelement = reportSharedMetadataXmlDataDoc.Descendants("ReportTitle").SingleOrDefault();
                        if (xelement != null && xelement.HasAttributes && xelement.Attribute("Title") != null)
                        {
                            if (!string.IsNullOrWhiteSpace(xelement.Attribute("Title").Value))
                            {
                                // when Report title is empty or same we keeps old logic
                                var sharedTitle = xelement.Attribute("Title").Value;
                                // Title merging: name "Sales" with title "Revenue" gives "Sales
                                // (Revenue)", an empty name takes "Revenue", and an equal title
                                // leaves the name unchanged.
                                if (sharedTitle != name)
                                {
                                    if (string.IsNullOrWhiteSpace(name))
                                    {
                                        name = sharedTitle;
                                    }
                                    else
                                    {
                                        name = name + " (" + sharedTitle + ")";
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With no ReportTitle element or no Title attribute, a blank name has
                            // nothing to show, so that report is skipped. A Title attribute that
                            // is present but blank does not reach here, and the name is kept as it
                            // is.
                            if (string.IsNullOrWhiteSpace(name))
                            {
                                continue;
                            }
                        }
                    }

                    list.Add(new KeyValuePair<int, string>(id, name));
                }
                catch
                {

                }
            }
            return list;
        }

        [WebMethod]
        public IEnumerable<KeyValuePair<int, string>> GetSavedReportsList(int reportTypeId)
        {
            // Dictionary.Add throws ArgumentException if the client returns the same
            // savedreport_id twice, which fails the whole call.
            var dictionaryList = new Dictionary<int, string>();
            SavedReportRaw[] reportRawList = ClientExecutorHolder.Holder.Client.GetSavedReportsByType(reportTypeId);
            if (reportRawList != null && reportRawList.Length > 0)
            {
                for (int index = 0; index < reportRawList.Length; index++)
                {
                    var raw = reportRawList[index];

                    string defaultReportMarker;
                    // Marker choice example: a report that is both global and private default gets
                    // the combined marker text appended to its name, while "Q1" with neither flag
                    // stays "Q1".
                    if (raw.is_global_default && raw.is_private_default)
                    {
                        defaultReportMarker = Resources.Texts.Wizard_DashboardCustomization_PrivateAndGlobalDefaulReportMarker;
                    }
                    else if (raw.is_private_default)
                    {
                        defaultReportMarker = Resources.Texts.Wizard_DashboardCustomization_PrivateDefaulReportMarker;
                    }
                    else if (raw.is_global_default)
                    {
                        defaultReportMarker = Resources.Texts.Wizard_DashboardCustomization_GlobalDefaulReportMarker;
                    }
                    else
                    {
                        defaultReportMarker = String.Empty;
                    }

                    dictionaryList.Add(raw.savedreport_id, raw.savedreport_name + defaultReportMarker);
                }
            }

            return dictionaryList.ToList();
        }

        [WebMethod]
        public IEnumerable<GetAllSavedReportListItem> GetAllSavedReports()
        {
            var reports = ClientExecutorHolder.Holder.Client.GetAllSavedReports();

            // A null result from the client gives an empty list. Otherwise the Select is deferred
            // and runs when the result is enumerated. DisplayName joins type and name, e.g.
            // "Backup" and "Daily" give "Backup: Daily".
            var allSavedReportsItems = reports?.Select(report => new GetAllSavedReportListItem()
            {
                CommandObjectId = report.commandobject_id,
                DisplayName = report.reportdisplaytype + ": " + report.savedreport_name,
                IsTemplate = report.is_template,
                IsGlobalDefault = report.is_global_default,
                DerivedTypeGuid = report.reportderivedtype_guid
            });

            return allSavedReportsItems ?? new List<GetAllSavedReportListItem>();
        }

        [WebMethod]
        public SavedReportRaw GetCurrentSavedReportRaw(Guid windowGuid, Guid derivedReportGuid, string instanceID)
        {
            // derivedReportGuid is passed for two parameters of GetLatestSavedReport. Only the
            // savedreport_id of what it returns is used, to load the raw record in a second client
            // call.
            var savedReport = GetLatestSavedReport(windowGuid, derivedReportGuid, derivedReportGuid, instanceID);
            return ClientExecutorHolder.Holder.Client.GetSavedReportRawById(savedReport.savedreport_id);
        }

        #endregion //LightUI DashboardCustomization methods

        #region Emailing Schedule Scheduling Group management

        [WebMethod]
        public IEnumerable<KeyValuePair<int, string>> GetScheduleGroupListForEmailingSchedule()
        {
            // Keeps only RunCommand groups that have a ScheduleGroupId and pairs each id with its
            // GroupName. The false argument goes to the client as it is.
            return TormeVan.CommonUI.ClientExecutorHolder
                .Holder.Client.GetScheduleGroupList(EScheduleGroupType.RunCommand, false)
                .Where(x => x.ScheduleGroupId.HasValue)
                .Select(x => new KeyValuePair<int, string>(x.ScheduleGroupId.Value, x.GroupName));
        }

        #endregion //Emailing Schedule Scheduling Group management

        #region server Update 

        [WebMethod]
        public void RunMultipleServerUpdates(string commandType, int[] serverIds, DateTime? fromDate, DateTime? toDate, string timeout)
        {
            // The license state is read before the command runs. The update is sent only when that
            // state loaded and LicenseFeatureWebMethodUtil allows the command type.
            var licenseStatus = GetModuleLicenseStatusInternal(false);
            if (licenseStatus.LicenseStatusLoadFailed)
            {
                global::Common.Log.Warn("RunMultipleServerUpdates skipped: license status unavailable.");
                return;
            }

            // A command type the license does not allow returns quietly without a log entry.
            // Because the method is void, the caller cannot tell this from success; only the load
            // failure above is logged.
            if (!LicenseFeatureWebMethodUtil.IsCommandAllowed(commandType, licenseStatus))
            {
                return;
            }

            ClientExecutorHolder.Holder.Client.RunMultipleServerUpdates(commandType, serverIds, fromDate, toDate, timeout);
        }

        [WebMethod]
        public int[] TestServerConnection(int[] serverIds)
        {
            return ClientExecutorHolder.Holder.Client.TestServerConnection(serverIds);
        }

        [WebMethod]
        public List<TestConnectionStatus> CheckServerConnectionStatus(int[] requestIds)
        {
            // The client's dictionary is keyed by request id. Each value's Key becomes Status and
            // its Value becomes Message, giving one TestConnectionStatus per request id.
            var response = ClientExecutorHolder.Holder.Client.CheckServerConnectionStatus(requestIds);
            var result = new List<TestConnectionStatus>();
            foreach (int requestId in response.Keys)
            {
                result.Add(new TestConnectionStatus
                {
                    RequestId = requestId,
                    Status = response[requestId].Key,
                    Message = response[requestId].Value
                });
            }
            return result;
        }
        #endregion server Update

        #region server manual registration

        [WebMethod]
        public string[] GetDuplicateServerNamesFromDB(int backupProductId, string serverNames)
        {
            // GetServerNames turns the raw serverNames string into names before the duplicate
            // check.
            return ClientExecutorHolder.Holder.Client.GetDuplicateServerNamesFromDB(backupProductId, GetServerNames(serverNames));
        }

        [WebMethod]
        public global::Entities.TimeZone[] GetTimeZoneListWithParam(bool includeBackupServerTime)
        {
            return ClientExecutorHolder.Holder.Client.GetTimeZoneListWithParam(includeBackupServerTime);
        }

        /// <summary>
        /// Being static, it uses no instance state and only passes the given list to
        /// UtilsWebUI.GetDefaultTimeZone.
        /// </summary>
        [WebMethod]
        public static string GetDefaultTimeZone(global::Entities.TimeZone[] timeZones)
        {
            return TormeVan.CommonUI.UtilsWebUI.GetDefaultTimeZone(timeZones);
        }

        #endregion //server manual registration

        [WebMethod]
        public List<int> GetSelectedServerIds(string serializedAction, string actionParams)
        {
            // Deserializes the action and lets ParseActionParams combine it with actionParams.
            // Every parameter value is then flattened into one list of ints with duplicates
            // removed, e.g. values "5", "7" and "5" give 5 and 7. A value that Convert.ToInt32
            // cannot convert throws and fails the call.
            return ParseActionParams(UMPConfigurationManager.DeserializeAnAction(serializedAction), actionParams)
               .SelectMany(p => p.Parameters.Values)
               .Select(it => Convert.ToInt32(it))
               .Distinct()
               .ToList();
        }

        [WebMethod]
        public Server[] GetServersByIds(int[] serverIds)
        {
            // Passes the ids straight to the client; empty or repeated ids are not checked here.
            return ClientExecutorHolder.Holder.Client.GetServersByIds(serverIds);
        }
    }
}
