/*
 * Exposes script-callable web methods for support tickets, tags, alert configuration and checks on
 * RDC upgrades, and forwards nearly all work to the shared client reached through
 * ClientExecutorHolder.Holder.Client. Support tickets move through several calls: attachment files
 * are saved to disk first, the ticket is stored locally to get an id, and that id is then used to
 * create the Salesforce case and upload attachments. Alert editing is a round trip:
 * GetAlertConfigById flattens a stored alert, its ticket template fields and its ticketing field
 * mappings into an AlertConfigRequest, and SaveAlert rebuilds the alert from that shape and writes
 * the mappings back under the saved id. Several methods report failure as a returned message or
 * status code instead of throwing, so callers must check the result.
 */
using AppServer.DataContracts;
using AppServer.FaultContracts;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using TormeVan.Security;
using Common;
using Entities;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

namespace TormeVan
{
    public partial class SelrifenUI : ScriptingWebService, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Get the saved SQL template
        /// </summary>
        /// <param name="savedReportId">The saved report id</param>
        /// <returns>The SQL template</returns>
        [WebMethod]
        public CustomSqlTemplate GetCustomSqlTemplateById(int savedReportId)
        {
            // Builds a CustomSqlTemplate holding only the id, access settings, name, SQL text and
            // sum columns of the stored report type, so the caller gets just the fields needed to
            // edit the SQL.
            CustomReportType savedCustomReport = new CustomReportType();
            savedCustomReport = ClientExecutorHolder.Holder.Client.GetCustomReportTypeById(savedReportId);
            return new CustomSqlTemplate
            {
                customreporttype_id = savedCustomReport.customreporttype_id,
                accessSettings = savedCustomReport.accessSettings,
                customreporttype_name = savedCustomReport.customreporttype_name,
                customreporttype_sql = savedCustomReport.customreporttype_sql,
                customreporttype_sum_columns = savedCustomReport.customreporttype_sum_columns
            };
        }

        /// <summary>
        /// Passes straight through to the client and returns its account user info unchanged.
        /// </summary>
        [WebMethod]
        public SalesforceAccountUsersInfo GetAccountUsersInfo()
        {
            return ClientExecutorHolder.Holder.Client.GetAccountUsersInfo();
        }

        [WebMethod]
        public SupportTicketFilesData SaveSupportTicketFiles(HttpFileCollection files)
        {
            // Both members start non-null, so callers can read FileList and test ErrorMessage for
            // emptiness without null checks.
            var result = new SupportTicketFilesData
            {
                FileList = new List<string>(),
                ErrorMessage = string.Empty
            };

            try
            {
                // Each call writes into its own new folder named by a fresh GUID, so uploads from
                // separate calls cannot collide even when their file names match.
                var SupportTicketFolderPath = Path.Combine(SupportTicketFilesFolder, Guid.NewGuid().ToString());
                Directory.CreateDirectory(SupportTicketFolderPath);

                for (var i = 0; i < files.Count; i++)
                {
                    var file = files[i];
                    // Path.GetFileName keeps only the last segment of the name the client sent, so
                    // any folder part of that name is dropped and the file lands directly in the
                    // new folder.
                    var filePath = Path.Combine(SupportTicketFolderPath, Path.GetFileName(file.FileName));

                    // Within one call, a second file with the same name replaces the first on
                    // disk, and its path is added to FileList a second time.
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }

                    file.SaveAs(filePath);

                    Log.Info($"New support ticket file {file.FileName} has been saved to {filePath}.");
                    result.FileList.Add(filePath);
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop, and files saved before it stay on disk and remain
                // listed in FileList next to the error message.
                Log.Error("Error while saving ticketing file : " + ex?.ToString());
                result.ErrorMessage = $"Could not upload case attachments to Selrifen Application Server:{Environment.NewLine}{ex.Message}";
            }

            return result;
        }

        [WebMethod]
        public SupportTicketData SaveSupportTicket(SupportTicket supportTicket)
        {
            // On success only SupportTicketId is set; on failure only ErrorMessage is set, so the
            // caller tells the two apart by which one is filled.
            var result = new SupportTicketData();

            try
            {
                // The user SID comes from the current identity and overwrites any value sent in
                // the request.
                supportTicket.UserSid = SelrifenIdentity.GetUserSid();
                // The date and time arrive as two strings joined by one space; they must together
                // match four-digit year, month and day split by slashes, then a 12-hour time with
                // a one- or two-digit hour, two-digit minutes and an AM or PM marker.
                var issueDateString = supportTicket.IssueDateString + " " + supportTicket.IssueTimeString;

                try
                {
                    supportTicket.IssueDateTime = DateTime.ParseExact(issueDateString, "yyyy/MM/dd h:mm tt", CultureInfo.InvariantCulture);
                }
                catch
                {
                    // A date or time that is missing or malformed leaves IssueDateTime null
                    // instead of failing the whole save.
                    supportTicket.IssueDateTime = null;
                }

                // The id returned here is what CreateCaseInSalesforce and
                // UploadSupportTicketAttachmentsToSalesforce take later.
                result.SupportTicketId = ClientExecutorHolder.Holder.Client.SaveSupportTicket(supportTicket);
            }
            catch (Exception ex)
            {
                Log.Error("Error while saving ticket: " + ex?.ToString());
                result.ErrorMessage = $"Could not save case to Selrifen local database:{Environment.NewLine}{ex.Message}";
            }

            return result;
        }

        /// <summary>
        /// Returns an empty string on success and the exception message on failure, so the script
        /// client treats any non-empty result as an error to show.
        /// </summary>
        [WebMethod]
        public string CreateCaseInSalesforce(int supportTicketId)
        {
            try
            {
                ClientExecutorHolder.Holder.Client.CreateCaseInSalesforce(supportTicketId);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Same contract as CreateCaseInSalesforce: empty string on success, exception message
        /// otherwise.
        /// </summary>
        [WebMethod]
        public string CreateCaseInSalesforceFromEmail(int supportTicketId)
        {
            try
            {
                ClientExecutorHolder.Holder.Client.CreateCaseInSalesforceFromEmail(supportTicketId);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Same contract as the case-creation methods: empty string on success, exception message
        /// otherwise.
        /// </summary>
        [WebMethod]
        public string UploadSupportTicketAttachmentsToSalesforce(int supportTicketId)
        {
            try
            {
                ClientExecutorHolder.Holder.Client.UploadSupportTicketAttachmentsToSalesforce(supportTicketId);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return string.Empty;
        }

        [WebMethod]
        public string GetCurrentUserEmail()
        {
            var sid = SelrifenIdentity.GetUserSid();
            // Looks up users by the single SID of the current identity and reads the first entry,
            // so at least one match is expected.
            var users = ClientExecutorHolder.Holder.Client.GetUsersBySIDS(new[] { sid });

            // A user with no e-mail address gives an empty string instead of null.
            return users[0].EMail ?? string.Empty;
        }

        [WebMethod]
        public SupportTicket GetSupportTicketById(int supportTicketId)
        {
            return ClientExecutorHolder.Holder.Client.GetSupportTicketById(supportTicketId);
        }

        private static DateTime FromUnixTime(long unixTime)
        {
            var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return epoch.AddSeconds(unixTime);
        }

        [WebMethod]
        public AdminTagReportEntity GetAdminTagReport()
        {
            return ClientExecutorHolder.Holder.Client.GetAdminTagReport();
        }
        [WebMethod]
        public Tag GetTagByKey(string key)
        {
            return ClientExecutorHolder.Holder.Client.GetTagByKey(key);
        }
        [WebMethod]
        public Tag GetTagById(long id)
        {
            return ClientExecutorHolder.Holder.Client.GetTagById(id);
        }
        [WebMethod]
        public int AddManualTag(Tag tag)
        {
            // Returns 1 without calling the client when no tag is supplied; otherwise the client's
            // result is returned as is.
            int result = 1;

            if (tag != null)
            {
                result = ClientExecutorHolder.Holder.Client.AddManualTag(tag);
            }

            return result;
        }

        [WebMethod]
        public int DeleteTags(int[] tagsToDelete)
        {
            ClientExecutorHolder.Holder.Client.DeleteTags(tagsToDelete);
            // Always returns 0 once the client call finishes; a failure in the client call
            // surfaces as an exception, not as a code.
            return 0;
        }
        [WebMethod]
        public int UpdateTagZoning(Tag tag)
        {
            // 1 means no tag was given; 0 means the client update ran without throwing.
            int result = 1;

            if (tag != null)
            {
                ClientExecutorHolder.Holder.Client.UpdateTagZoning(tag);
                result = 0;

            }

            return result;
        }
        [WebMethod]
        public List<AlertConfigType> GetAlertConfigTypes()
        {
            // Converts the client's sequence to a List for serialization.
            return ClientExecutorHolder.Holder.Client.GetAlertConfigTypes().ToList();
        }
        [WebMethod]
        public List<AlertOutcomeType> GetAlertOutcomesTypes()
        {
            return ClientExecutorHolder.Holder.Client.GetAlertOutcomeTypes();
        }
        [WebMethod]
        public List<TicketingInstanceApiConnection> GetAllActiveTicketingInstances()
        {
            return ClientExecutorHolder.Holder.Client.GetAllActiveTicketingInstances().ToList();
        }
        [WebMethod]
        public List<TicketingInstanceApiConnection> GetTicketingInstances()
        {
            // Fetches the active instance list and then loads each instance again by id, making
            // one extra client call per active instance.
            List<TicketingInstanceApiConnection> result = new List<TicketingInstanceApiConnection>();
            foreach (var item in ClientExecutorHolder.Holder.Client.GetAllActiveTicketingInstances().ToList())
            {
                // Each active instance must carry an InstanceId; reading Value on a missing id
                // throws.
                result.Add(ClientExecutorHolder.Holder.Client.GetTicketingInstanceById(item.InstanceId.Value));
            }
            return result;
        }
        [WebMethod]
        public EDBResult DeleteAlertConfig(int alertconfigid)
        {
            ClientExecutorHolder.Holder.Client.DeleteAlertConfigById(alertconfigid);
            // Reports OK whenever the client delete returns; errors come back as exceptions.
            return EDBResult.OK;
        }
        [WebMethod]
        public List<SavedReportRaw> GetSavedReportsByTypeGuid(Guid reportderivedtype_guid)
        {
            // Converts the client's result to a List for serialization.
            return ClientExecutorHolder.Holder.Client.GetSavedReportsByTypeGUID(reportderivedtype_guid).ToList();
        }
        [WebMethod]
        public List<TicketingTableFieldLabelName> GetIncidentFieldsForInstance(int instanceId)
        {
            // The instance is resolved from its id first because the client's field lookup takes
            // the instance object.
            var instance = ClientExecutorHolder.Holder.Client.GetTicketingInstanceById(instanceId);
            return ClientExecutorHolder.Holder.Client.GetIncidentFieldsForInstance(instance);
        }
        [WebMethod]
        public string TestCreateIncidentFromStaticFields(int snowInstanceId, List<TicketingIncidentCustomField> fields)
        {
            // A missing instance stops the call here with the id in the message, before any
            // incident is attempted.
            var instance = ClientExecutorHolder.Holder.Client.GetTicketingInstanceById(snowInstanceId) ?? throw new NullReferenceException($"Cannot find TicketingInstanceApiConnection with Id: {snowInstanceId}");
            return ClientExecutorHolder.Holder.Client.TestCreateIncidentFromStaticFields(instance, fields);
        }
        [WebMethod]
        public string[] GetTicketTemplateFiles()
        {
            return ClientExecutorHolder.Holder.Client.GetTicketTemplateFiles();
        }
        [WebMethod]
        public KeyValuePair<string, string>[] GetTicketTemplateTextKeysAndDefaults(string fileName)
        {
            // Loads the template text and then extracts its text keys with their default values as
            // pairs.
            var content = ClientExecutorHolder.Holder.Client.LoadTemplateFileText(fileName);

            var items = ClientExecutorHolder.Holder.Client.GetTextKeysAndDefaults(content);

            return items;
        }
        [WebMethod]
        public AlertConfigRequest GetAlertConfigById(int alertConfigId)
        {
            var alertConfig = ClientExecutorHolder.Holder.Client.GetAlertConfigById(alertConfigId);
            // Copies the stored alert field by field into the request shape the page edits;
            // SaveAlert maps the same fields back.
            var request = new AlertConfigRequest
            {
                AbsoluteURI = alertConfig.AbsoluteURI,
                AlertConfigId = alertConfig.AlertConfigId,
                AlertConfigTypeId = alertConfig.AlertConfigTypeId,
                AlertEmailMessage = alertConfig.AlertEmailMessage,
                AlertEmails = alertConfig.AlertEmails,
                AlertName = alertConfig.AlertName,
                CalculationType = alertConfig.CalculationType,
                DefaultImpact = alertConfig.DefaultImpact,
                DefaultUrgency = alertConfig.DefaultUrgency,
                DetailsForWorknotes = alertConfig.DetailsForWorknotes,
                EmailWhenOpenTicketFails = alertConfig.EmailWhenOpenTicketFails,
                Enabled = alertConfig.Enabled,
                FileTypes = alertConfig.FileTypes,
                OnlyAlertNoData = alertConfig.OnlyAlertNoData,
                OutcomeTypeId = alertConfig.OutcomeTypeId,
                SavedReportId = alertConfig.SavedReportId,
                SignalIfLessThanCount = alertConfig.SignalIfLessThanCount,
                SignalIfMoreThanCount = alertConfig.SignalIfMoreThanCount,
                SnowInstanceId = alertConfig.SnowInstanceId,
                AlertPropertiesXml = alertConfig.AlertPropertiesXml
            };

            // The ticket template name is kept inside the alert config and read back through the
            // client.
            request.TicketTemplate = ClientExecutorHolder.Holder.Client.GetTemplateFileName(alertConfig);

            if (!string.IsNullOrWhiteSpace(request.TicketTemplate))
            {
                // Template user strings are read only when a template name is present, so alerts
                // without a template leave the template fields unset.
                var kvp = ClientExecutorHolder.Holder.Client.GetTemplateUserStrings(alertConfig);
                request.SetTicketTemplateFields(kvp);
            }

            //Only if alert is associated to a snow instance, proceed to load the populated staticfields or zone-based fields
            if (alertConfig.SnowInstanceId.HasValue)
            {
                List<TicketingIncidentCustomField> prefetchedFields;
                try
                {
                    // Any failure while reading the field mappings is rethrown with a clearer
                    // message, keeping the original as the inner exception.
                    prefetchedFields = ClientExecutorHolder.Holder.Client.GetCustomIncidentFieldsForAlertConfig(alertConfig);
                }
                catch (Exception ex)
                {
                    throw new Exception("There was an error when trying to connect to the ticketing instance. Details: " + ex.Message, ex);
                }
                // Mappings whose FieldType, trimmed and lower-cased, is "static" become
                // fixed-value assignments; for example " Static " matches. A null mapping list
                // yields an empty array.
                request.StaticFieldAssignments = prefetchedFields
                                                ?.Where(x => x.FieldType.Trim().ToLower() == "static")
                                                ?.Select(x => new FieldAssignmentRequest
                                                {
                                                    FieldLabel = x.SnFieldLabel,
                                                    FieldName = x.SnFieldName,
                                                    Value = x.ValueToPopulate
                                                })
                                                ?.ToArray() ?? Array.Empty<FieldAssignmentRequest>();
                // Mappings typed "dynamic" become zone-based assignments carrying the zone type id
                // and name instead of a value; mappings of any other type appear in neither array.
                request.ZoneBasedAssignments = prefetchedFields
                                                ?.Where(x => x.FieldType.Trim().ToLower() == "dynamic")
                                                ?.Select(x => new FieldAssignmentRequest
                                                {
                                                    FieldLabel = x.SnFieldLabel,
                                                    FieldName = x.SnFieldName,
                                                    ZoneTypeId = x.ZonetypeId,
                                                    ZoneTypeName = x.ZonetypeName
                                                })
                                                ?.ToArray() ?? Array.Empty<FieldAssignmentRequest>();
            }
            return request;
        }
        [WebMethod]
        public int? SaveAlert(AlertConfigRequest request)
        {
            // A null AlertConfigId becomes 0, which the code below treats as a new alert to
            // insert.
            var newAlertConfig = new AlertConfig
            {
                AbsoluteURI = request.AbsoluteURI,
                AlertConfigId = request.AlertConfigId ?? 0,
                AlertConfigTypeId = request.AlertConfigTypeId,
                AlertEmailMessage = request.AlertEmailMessage,
                AlertEmails = request.AlertEmails,
                AlertName = request.AlertName,
                CalculationType = request.CalculationType,
                DefaultImpact = request.DefaultImpact,
                DefaultUrgency = request.DefaultUrgency,
                DetailsForWorknotes = request.DetailsForWorknotes,
                EmailWhenOpenTicketFails = request.EmailWhenOpenTicketFails,
                Enabled = request.Enabled,
                FileTypes = request.FileTypes,
                OnlyAlertNoData = request.OnlyAlertNoData,
                OutcomeTypeId = request.OutcomeTypeId,
                SavedReportId = request.SavedReportId,
                SignalIfLessThanCount = request.SignalIfLessThanCount ?? 10,
                SignalIfMoreThanCount = request.SignalIfMoreThanCount ?? 10,
                SnowInstanceId = request.SnowInstanceId,
                WriteToEventViewer = false,
                AlertPropertiesXml = request.AlertPropertiesXml
            };

            if (!string.IsNullOrWhiteSpace(request.TicketTemplate))
            {
                // The client returns an updated config, so each result is reassigned; the template
                // name is set before the user strings that belong to it.
                newAlertConfig = ClientExecutorHolder.Holder.Client.SetTemplateFileName(newAlertConfig, request.TicketTemplate);
                newAlertConfig = ClientExecutorHolder.Holder.Client.SetTemplateUserStrings(newAlertConfig, request.GetTicketTemplateFields());
            }
            else
            {
                // A blank template name clears any stored template name; the template user strings
                // are not touched in this branch.
                newAlertConfig = ClientExecutorHolder.Holder.Client.SetTemplateFileName(newAlertConfig, string.Empty);
            }

            //Load alert configuration
            if (newAlertConfig.AlertConfigId == 0)
            {
                // For a new alert, all three timestamps are set to the current time, the completion
                // one in UTC. DateCreated is set only here.
                newAlertConfig.DateUpdated = newAlertConfig.DateCreated = DateTime.Now;
                newAlertConfig.LatestCompletiondateUtc = DateTime.UtcNow;
                // The new id returned by the client is stored so the field mappings below are
                // saved under it.
                newAlertConfig.AlertConfigId = ClientExecutorHolder.Holder.Client.AddAlertConfig(newAlertConfig);
            }
            else
            {
                // For an existing alert DateCreated is not set here, while DateUpdated and the UTC
                // completion time move to now on every save.
                newAlertConfig.DateUpdated = DateTime.Now;
                newAlertConfig.LatestCompletiondateUtc = DateTime.UtcNow;
                ClientExecutorHolder.Holder.Client.UpdateAlertConfig(newAlertConfig);
            }

            //Load alert field mapping
            var fields = new List<TicketingIncidentCustomField>();
            // Field mappings are built only when the alert is linked to a ticketing instance;
            // otherwise an empty list is passed on below.
            if (newAlertConfig.SnowInstanceId.HasValue)
            {
                // Static assignments keep their value; this expects StaticFieldAssignments to be
                // present whenever an instance is set.
                fields.AddRange(request.StaticFieldAssignments.Select(x => new TicketingIncidentCustomField
                {
                    AlertConfigId = newAlertConfig.AlertConfigId,
                    SnFieldLabel = x.FieldLabel,
                    SnFieldName = x.FieldName,
                    ValueToPopulate = x.Value,
                    FieldType = "static"
                }).ToList());

                // Each zone-based assignment must carry a ZoneTypeId, because Value is read on it.
                fields.AddRange(request.ZoneBasedAssignments.Select(x => new TicketingIncidentCustomField
                {
                    AlertConfigId = newAlertConfig.AlertConfigId,
                    SnFieldLabel = x.FieldLabel,
                    SnFieldName = x.FieldName,
                    FieldType = "dynamic",
                    ZonetypeId = x.ZoneTypeId.Value,
                    ZonetypeName = x.ZoneTypeName
                }).ToList());
            }

            // Mappings are written after the alert save so they use the final AlertConfigId,
            // including the one just assigned to a new alert.
            ClientExecutorHolder.Holder.Client.UmpSetCustomFieldAssignmentsByAlertConfig(fields, newAlertConfig.AlertConfigId);

            return newAlertConfig.AlertConfigId;
        }
        [WebMethod]
        public string ValidateDetailsForWorknotesXML(string content)
        {
            // Returns null when the XML is valid and an error message string when it is not.
            content = content.Trim();
            XmlSchema schema;

            try
            {
                // The schema requires a root "doc" in the DetailsForWorknotes namespace holding
                // one or more "column" elements. Each column needs a "selrifenName" and may have a
                // "displayText" after it.
                var subReader = new XmlTextReader(new StringReader(@"<xsd:schema xmlns=""DetailsForWorknotes"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" targetNamespace=""DetailsForWorknotes"" elementFormDefault=""qualified"">
                  <xsd:element name=""doc"">
                    <xsd:complexType>
                      <xsd:sequence maxOccurs=""unbounded"">
                        <xsd:element name=""column"">
                          <xsd:complexType>
                            <xsd:sequence>
                              <xsd:element name=""selrifenName"" type=""xsd:string""/>
                              <xsd:element name=""displayText"" type=""xsd:string"" minOccurs=""0""/>
                            </xsd:sequence>
                          </xsd:complexType>
                       </xsd:element>
                      </xsd:sequence>
                    </xsd:complexType>
                  </xsd:element>
                </xsd:schema>"));

                // A schema that fails to read is reported through the same message return as
                // invalid content.
                schema = XmlSchema.Read(subReader, null);
            }
            catch (XmlSchemaException ex)
            {
                return ex.Message;
            }

            // With no resolver set, the reader does not fetch external documents named by
            // schemaLocation hints or entities.
            var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema, XmlResolver = null };
            settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessInlineSchema;
            settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
            settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessIdentityConstraints;
            settings.Schemas.Add(schema);

            // Only error-level events throw, ending the read below; warnings are ignored.
            settings.ValidationEventHandler += (sender, e) =>
            {
                if (e.Severity == XmlSeverityType.Error)
                {
                    throw e.Exception;
                }
            };

            // The content is validated by reading every node; for example a doc in the
            // DetailsForWorknotes namespace holding one column with only selrifenName passes,
            // while a column whose displayText comes before selrifenName fails.
            var reader = XmlReader.Create(new StringReader(content), settings);

            try
            {
                while (reader.Read()) ;
            }
            catch (Exception ex)
            {
                // Parse errors, including empty content, and validation errors both come back as
                // the exception message.
                return ex.Message;
            }


            return null;
        }
        [WebMethod]
        public int SaveHiddenReportForAlerting(int? savedReportId, Guid defaultReportDerivedTypeGuid, Dictionary<string, QueryCriteriaItem> criteria)
        {
            SavedReport savedReport;
            //If no saved report is selected, create a hidden report.
            if (!savedReportId.HasValue)
            {
                // With no report chosen, a new hidden report is built from the default report of
                // the given type, taking its type ids and criteria.
                var defaultReport = ClientExecutorHolder.Holder.Client.GetDefaultSavedReportByTypeGUID(defaultReportDerivedTypeGuid);

                // The id of 0 and a fresh GUID mark a new record, and the name adds a second fresh
                // GUID after a fixed prefix so repeated calls give distinct names.
                savedReport = new SavedReport
                {
                    savedreport_id = 0,
                    savedreport_guid = Guid.NewGuid(),
                    reportderivedtype_id = defaultReport.reportderivedtype_id,
                    reportderivedtype_guid = defaultReport.reportderivedtype_guid,
                    savedreport_name = $"[HIDDEN_ALERT_REPORT]-{Guid.NewGuid().ToString()}",
                    criteria = defaultReport.criteria,
                    ScheduleGroupId = 0,
                    IsScheduleEnabled = true,
                    annotation = string.Empty,
                    isGlobalDefault = false,
                    isPrivateDefault = false,
                    SchedulePriority = ESchedulePriority.Normal,
                    isHidden = true
                };
            }
            //Get the saved report
            else
            {
                //Recupero mi report attualmente salvato e aggiorno i suoi parametri.
                savedReport = ClientExecutorHolder.Holder.Client.GetSavedReportById(savedReportId.Value);
            }

            //Take the parameters from the new report and update the saved report's parameters.
            global::Common.Utils.AddOrUpdate(savedReport.criteria, criteria);
            // Passes false as SaveReport's second argument and returns the Key of the result, the
            // int that the caller keeps.
            var result = ClientExecutorHolder.Holder.Client.SaveReport(savedReport, false);
            return result.Key;
        }
        [WebMethod]
        public bool ValidateAlertName(string alertName, int? alertConfigId)
        {
            var alerts = ClientExecutorHolder.Holder.Client.GetAlertDataForAllAlerts();
            // Returns true when no other alert has exactly this name; names compare
            // case-sensitively, and the alert with the given id is skipped. For a new alert the id
            // is null, so any alert with the same name makes the result false.
            var result = !alerts.Any(x => x.AlertName == alertName && x.AlertConfigId != alertConfigId);
            return result;
        }

        [WebMethod]
        public object CheckRdcUpgradeRequired()
        {
            try
            {
                // The result is an anonymous object; an empty message means an upgrade can be
                // offered, and then the default package and full list are included.
                var upgradable = ClientExecutorHolder.Holder.Client.GetUpgradableRdcItems();

                if (!upgradable.Any())
                    return new { message = "All active RDC systems are up to date." };

                var packages = ClientExecutorHolder.Holder.Client.GetRdcUpgradePackageList();
                // The default package is chosen from the raw list before the builds are rewritten
                // for display below.
                var defaultPackage = GetDefaultRdcUpgradePackage(packages, upgradable);

                // A missing default, or one whose PackageId is 0, counts as no available package.
                if (defaultPackage == null || defaultPackage.PackageId == 0)
                    return new { message = "No upgrade packages are available to push to RDC system." };

                // Rewrites EnumBuild in place on every listed package so the client shows a
                // display version.
                packages.ForEach(it => it.EnumBuild = GetDisplayVersion(it.EnumBuild));

                return new
                {
                    message = "",
                    package = defaultPackage,
                    packages
                };
            }
            catch (Exception ex)
            {
                // ToString includes inner exceptions, so the known build-lookup failure is
                // recognised wherever it is nested and turned into a message; the text match
                // ignores case.
                if (ex.ToString().IndexOf("Unable to resolve CDC master enum_build", StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    Log.Warn($"RDC bulk upgrade package lookup failed: {ex.Message}");
                    return new { message = "Unable to resolve CDC master build for RDC upgrade package lookup." };
                }

                // Any other failure is rethrown with its original stack trace.
                throw;
            }
        }
    }
}
