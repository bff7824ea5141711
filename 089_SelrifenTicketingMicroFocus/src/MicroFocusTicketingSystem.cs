/*
 * Connects the shared ticketing interface to an HPE Micro Focus service desk REST API by building
 * URLs, query strings, credentials and JSON bodies, and by mapping the replies back onto the
 * shared incident types. Creating an incident posts a JSON body through a WebClient, then reads
 * the reply through ResponseToIncident and copies its fields onto the caller's incident. Reads and
 * description updates go through MicroFocusRestApiClient, which is built from the connection
 * instance for each call. Impact, urgency, state and resolution-code lists come from fixed tables
 * in this class rather than from the server, and several interface members are not supported here.
 */
using Selrifen.Ticketing.Common;
using Selrifen.Ticketing.Common.ResponseModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using Entities;
using DAL;
using TicketingAPIDAL = DAL.TicketingAPIDAL;
using Common;
using Common.Crypto;
using Newtonsoft.Json.Linq;

namespace Selrifen.Ticketing.MicroFocus
{
    /// <summary>
    /// The type argument T is used only as the payload type when a create reply is deserialized
    /// into RESTSingleResponseMicroFocus&lt;T&gt;; reads and updates work with Incident directly.
    /// </summary>
    public class MicroFocusTicketingSystem<T> : ITicketingSystem<T>
    {
        /// <summary>
        /// Caps descriptions at 300000 characters. If the marker is not yet present, the first
        /// 300000 characters are kept and the marker is added after them. If the marker is already
        /// present, the first 300000 characters plus as many characters as the marker is long are
        /// kept, so the input must be at least that long.
        /// </summary>
        private static string TruncateTTDescription(string description)
        {
            // Text of 300000 characters or fewer is returned unchanged.
            if (description.Length > 300000)
            {
                var truncationIndicator = Environment.NewLine + "FURTHER RECORDS HAVE BEEN TRUNCATED";
                if (!description.Contains(truncationIndicator))
                {
                    return description.Substring(0, 300000) + truncationIndicator;
                }
                return description.Substring(0, 300000 + truncationIndicator.Length);
            }
            return description;
        }

        /// <summary>
        /// Builds the query for incidents opened by the connection's user and updated after a
        /// cutoff day. %3E is the URL-encoded '&gt;' and %27 is an encoded single quote around the
        /// date.
        /// </summary>
        private string GetQueryByDate(TicketingInstanceApiConnection instance)
        {
            // subtract 1 day from their time in case of clock drift
            var timeIncidentCheck = instance.LastCheckDateTime;
            // The "MM/dd/yyyy" format drops the time of day, so the cutoff is the start of the day
            // before the last check. As a result, every incident updated in that day and the day
            // after it matches again.
            timeIncidentCheck = timeIncidentCheck.AddDays(-1);
            return "OpenedBy="
                + instance.UserName +
                "&UpdatedTime%3E%27" +
                timeIncidentCheck.ToString("MM/dd/yyyy") +
                "%27";
        }

        /// <summary>
        /// Filters only by OpenedBy with no date, so it matches every incident this user opened.
        /// TestConnection and GetAllIncidentSysIdsByInstance use it.
        /// </summary>
        private string GetQueryByUserSysId(TicketingInstanceApiConnection instance)
        {
            return "OpenedBy=" + instance.UserName;
        }

        /// <summary>
        /// Fills in defaults only for keys the caller did not supply, so values the caller passed
        /// always win. The caller's dictionary is changed in place, and the result wraps it under
        /// the single key "Incident".
        /// </summary>
        public Dictionary<string, object> GetDataCreateIncident(TicketingInstanceApiConnection instance, TicketingIncident incident, Dictionary<string, object> data, string cmdbConfigurationItem = null)
        {
            if (!data.ContainsKey("Area"))
            {
                data.Add("Area", "failure");
            }
            if (!data.ContainsKey("Subarea"))
            {
                data.Add("Subarea", "job failed");
            }
            if (!data.ContainsKey("Category"))
            {
                data.Add("Category", "incident");
            }
            if (!data.ContainsKey("Service"))
            {
                // Service, Title, Description, Impact and Urgency come from the instance and the
                // incident. The other five defaults are fixed strings.
                data.Add("Service", instance.PrimaryAffectedService);
            }
            if (!data.ContainsKey("Title"))
            {
                data.Add("Title", incident.ShortDescription);
            }
            if (!data.ContainsKey("Description"))
            {
                data.Add("Description", incident.Description);
            }
            if (!data.ContainsKey("Status"))
            {
                data.Add("Status", "Pending Other");
            }
            if (!data.ContainsKey("Impact"))
            {
                data.Add("Impact", incident.Impact);
            }
            if (!data.ContainsKey("Urgency"))
            {
                data.Add("Urgency", incident.Urgency);
            }

            var dataC = new Dictionary<string, object>()
            {
                {"Incident", data}
            };

            return dataC;
        }

        /// <summary>
        /// Builds the JSON body for a description update. The full description becomes the old text
        /// followed by the new text, capped by TruncateTTDescription, and the journal entry is only
        /// the new text.
        /// </summary>
        private string CreateDataUpdateDescripcion(string description, string additionalDescription)
        {
            var data = new Dictionary<string, string>();

            description += additionalDescription;
            description = TruncateTTDescription(description);

            // Double quotes are swapped for spaces before serializing, in both the description and
            // the journal text.
            data.Add("Description", description.Replace('"', ' '));
            // Substring(1) drops the first character of the new text, so additionalDescription
            // must have at least one character or this line throws.
            data.Add("JournalUpdates", (additionalDescription.Replace('"', ' ')).Substring(1));

            var dataC = new Dictionary<string, object>()
            {
                { "Incident", data }
            };

            var d = JsonConvert.SerializeObject(dataC);
            return d;
        }

        /// <summary>
        /// Keys 1 to 4 are exposed as string ids "1" to "4" through GetIncidentImpacts.
        /// UrgencyOptions below works the same way through GetIncidentUrgencies.
        /// </summary>
        private readonly static Dictionary<int, string> ImpactOptions = new Dictionary<int, string>()
        {
            { 1, "1 - Enterprise" },
            { 2, "2 - Site/Dept" },
            { 3, "3 - Multiple Users" },
            { 4, "4 - User" }
        };

        private readonly static Dictionary<int, string> UrgencyOptions = new Dictionary<int, string>()
        {
            { 1, "1 - Critical" },
            { 2, "2 - High" },
            { 3, "3 - Average" },
            { 4, "4 - Low" }
        };

        /// <summary>
        /// Converts a raw create reply into the shared incident response. The vendor wrapper is
        /// deserialized, converted by ToIncidentResult, then serialized and deserialized again as
        /// RESTSingleResponse&lt;Incident&gt;, and only its Result is kept.
        /// </summary>
        private RESTSingleResponse<Incident> ResponseToIncident(string action, RESTSingleResponse<T> response)
        {
            RESTSingleResponse<Incident> result = new RESTSingleResponse<Incident>();

            // For an empty body or an error reply, a blank result is returned with no status, no
            // error text and a null Result. CreateIncident treats that null Result as a failure.
            if (String.IsNullOrEmpty(response.RawJSON) || (response.IsError))
            {
                return result;
            }

            result.StatusCode = response.StatusCode;
            result.ErrorMsg = response.ErrorMsg;

            try
            {
                var rest = JsonConvert.DeserializeObject<RESTSingleResponseMicroFocus<T>>(response.RawJSON);
                // This is a null check. If deserialization yields null, Result stays null while
                // the status and error copied above are kept.
                if (rest is object)
                {
                    Log.Info(string.Format("HPE Micro Focus API: {0} - Response: {1}", action, rest.Messages));
                    string jsonResponse = JsonConvert.SerializeObject(rest.ToIncidentResult(), Formatting.Indented);
                    var r = JsonConvert.DeserializeObject<RESTSingleResponse<Incident>>(jsonResponse);
                    result.Result = r.Result;


                }


            }
            catch (Exception e)
            {
                // A parse or conversion failure is reported as NotAcceptable with the exception
                // text, and the raw JSON is logged for diagnosis.
                result.StatusCode = HttpStatusCode.NotAcceptable;
                result.ErrorMsg = "An error occured retrieving the REST response: " + e.Message;
                Log.Error("HPE Micro Focus API: " + action + " - Exception Response Error : " + result.ErrorMsg);
                Log.Info("HPE Micro Focus API: " + action + " - JSON " + response.RawJSON);
            }
            return result;
        }

        /// <summary>
        /// Runs the same user-filtered query as GetAllIncidentSysIdsByInstance. Any non-error reply
        /// counts as success, even one that returns no incidents.
        /// </summary>
        public string TestConnection(
            TicketingInstanceApiConnection instance,
            bool allowNonPrefixedDecryption)
        {
            var query = GetQueryByUserSysId(instance);
            MicroFocusRestApiClient<Incident> restApiClient = new MicroFocusRestApiClient<Incident>(instance, instance.TableName, allowNonPrefixedDecryption);
            RESTQueryResponse<Incident> response = restApiClient.GetByQuery(query, "sys_id");
            if (response.IsError)
            {
                return response.ErrorMsg;
            }
            return "Connection to the server succeeded.";
        }

        /// <summary>
        /// Turns a failed HTTP call into readable text. It starts from the exception message and
        /// then rewrites the text using fields found in the JSON error body.
        /// </summary>
        public string ParseWebException(WebException ex)
        {
            string s = ex.Message + "\n\n";
            if (ex.Response != null)
            {
                string response = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                try
                {
                    dynamic tResult = JsonConvert.DeserializeObject(response);
                    if (tResult != null)
                    {
                        if (tResult.status != null)
                        {
                            // This assignment replaces the starting text rather than appending to
                            // it.
                            s = "status: " + tResult.status + "\n";
                        }
                        if (tResult.error != null)
                        {
                            s += "message: " + tResult.error.message + "\n";
                            s += "detail: " + tResult.error.detail + "\n";
                        }
                        // A Messages array replaces everything built so far with one line per
                        // message, including the status and error lines. Without it, the exception
                        // message is appended a second time.
                        if (tResult.Messages != null)
                        {
                            s = string.Empty;
                            foreach (string detailError in tResult.Messages)
                            {
                                s += detailError + "\n";
                            }
                        }
                        else
                        {
                            s += ex.Message + "\n";
                        }

                    }
                }
                catch (Exception e)
                {
                    // If the body is not JSON, or a field has an unexpected shape, the text built
                    // so far is returned with the parse error added.
                    return s + e.Message;
                }
            }
            return s;
        }

        public string GetTableName(string tableName)
        {
            return tableName + "s"; //HPE uses plural conjugation
        }

        /// <summary>
        /// The stored password is decrypted with the key that GeneralSettingsDAL returns for the
        /// fixed name shown. The allowNonPrefixedDecryption flag is passed on to
        /// AESEncryption.Decrypt.
        /// </summary>
        public NetworkCredential GetNetworkCredentials(TicketingInstanceApiConnection instanceApi, bool allowNonPrefixedDecryption)
        {
            var passwordPlain = AESEncryption.Decrypt(instanceApi.Password, GeneralSettingsDAL.Instance.GetEncryptionKey(
                "911rem", false), allowNonPrefixedDecryption);
            var cred = new NetworkCredential()
            {
                UserName = instanceApi.UserName,
                Password = passwordPlain
            };
            return cred;
        }

        /// <summary>
        /// Reads the URL template for the instance's integration type and fills in the
        /// {INSTANCENAME} and {APIPORT} placeholders.
        /// </summary>
        public string GetAPIURL(TicketingInstanceApiConnection instanceApi)
        {
            TypeIntegrationTicketingSystem typeIntegrationTicketingSystem = TicketingAPIDAL.TypeIntegrationTicketingSystemDal.Instance.GetTypeIntegrationTicketingSystemById(instanceApi.TypeIntegration);
        string aPIURL = typeIntegrationTicketingSystem.APIURL.Replace("{INSTANCENAME}", instanceApi.InstanceName).Replace("{APIPORT}", instanceApi.APIPortNumber.ToString());
            if (!instanceApi.IsHTTPS)
            {
                // Replace changes every "https" in the finished string, including any inside the
                // substituted instance name, not just the scheme.
                aPIURL = aPIURL.Replace("https", "http");
            }
            return aPIURL;
        }

        /// <summary>
        /// The table name is appended directly, so APIURL must already end with the path separator.
        /// CreateIncident, for example, posts to APIURL followed by "Incidents".
        /// </summary>
        public string GetURL(string APIURL, string tableName)
        {
            return APIURL + tableName;
        }

        /// <summary>
        /// fieldList is ignored. The URL is always the record id followed by "?&amp;view=expand",
        /// so every field is returned in expanded form.
        /// </summary>
        public string GetURLById(string URL, string id, string fieldList)
        {
            return URL + "/" + id + "?&view=expand";
        }
        /// <summary>
        /// fieldList is ignored here too. The query string is used exactly as given, for example
        /// "OpenedBy=name", and "&amp;view=expand" is appended.
        /// </summary>
        public string GetURLByQuery(string URL, string fieldList, string query)
        {
            return URL + "?" + query + "&view=expand";
        }

        /// <summary>
        /// No lookup is made. The user name itself is the identifier matched by the OpenedBy
        /// queries above.
        /// </summary>
        public string GetUserSysId(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            return instance.UserName;
        }


        /// <summary>
        /// Builds the list from the custom fields configured for the instance's integration type,
        /// without calling the remote API. Each entry pairs the field label with the field name.
        /// </summary>
        public List<TicketingTableFieldLabelName> GetTableFieldLabels(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            List<TicketingTableFieldLabelName> ticketTableFieldList = new List<TicketingTableFieldLabelName>();
            List<TicketTypeIntegrationCustomField> ticketTypeIntegrationCustomFields = new List<TicketTypeIntegrationCustomField>();

            ticketTypeIntegrationCustomFields = TicketingAPIDAL.TicketTypeIntegrationCustomFieldSystemDal.Instance.GetTypeTicketingIntegrationCustomFieldsById(
            instance.TypeIntegration);

            foreach (var ticketCustomFields in ticketTypeIntegrationCustomFields)
            {
                TicketingTableFieldLabelName tableFieldLabelName = new TicketingTableFieldLabelName(ticketCustomFields.Field_label, ticketCustomFields.Field_name);
                ticketTableFieldList.Add(tableFieldLabelName);
            }

            return ticketTableFieldList;

        }

        public List<Entities.TicketingSystem.IncidentImpact> GetIncidentImpacts(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            List<Entities.TicketingSystem.IncidentImpact> impactList = new List<Entities.TicketingSystem.IncidentImpact>();

            foreach (KeyValuePair<int, string> entry in ImpactOptions)
            {
                impactList.Add(new Entities.TicketingSystem.IncidentImpact(entry.Key.ToString(), entry.Value));
            }

            return impactList;
        }

        public List<Entities.TicketingSystem.IncidentUrgency> GetIncidentUrgencies(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            List<Entities.TicketingSystem.IncidentUrgency> urgencyList = new List<Entities.TicketingSystem.IncidentUrgency>();

            foreach (KeyValuePair<int, string> entry in UrgencyOptions)
            {
                urgencyList.Add(new Entities.TicketingSystem.IncidentUrgency(entry.Key.ToString(), entry.Value));
            }

            return urgencyList;
        }

        /// <summary>
        /// Only one fixed state, "1" for "New", is offered. GetIncidentResolutionCodes below
        /// likewise offers only "1" for "Undefined".
        /// </summary>
        public List<Entities.TicketingSystem.IncidentState> GetIncidentStates(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            List<Entities.TicketingSystem.IncidentState> stateList = new List<Entities.TicketingSystem.IncidentState>()
            { new Entities.TicketingSystem.IncidentState("1", "New") };
            return stateList;
        }

        public List<Entities.TicketingSystem.IncidentResolutionCode> GetIncidentResolutionCodes(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            List<Entities.TicketingSystem.IncidentResolutionCode> codeList = new List<Entities.TicketingSystem.IncidentResolutionCode>()
            { new Entities.TicketingSystem.IncidentResolutionCode("1", "Undefined") };
            return codeList;
        }

        /// <summary>
        /// Returns null on an error reply, so callers must tell that apart from an empty list,
        /// which means nothing matched. The date filter comes from GetQueryByDate.
        /// </summary>
        public List<Incident> GetAllIncidentsToUpdate(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            MicroFocusRestApiClient<Incident> restApiClient = new MicroFocusRestApiClient<Incident>(instance, instance.TableName, allowNonPrefixedDecryption);
            var query = GetQueryByDate(instance);
            RESTQueryResponse<Incident> response = restApiClient.GetByQuery(query);
            if (response.IsError)
            {
                return null;
            }
            return response.Result.ToList();
        }

        /// <summary>
        /// Requests only the sys_id field and projects each incident to its Sys_id. Like
        /// GetAllIncidentsToUpdate, it returns null on an error reply.
        /// </summary>
        public List<string> GetAllIncidentSysIdsByInstance(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            var query = GetQueryByUserSysId(instance);
            MicroFocusRestApiClient<Incident> restApiClient = new MicroFocusRestApiClient<Incident>(instance, instance.TableName, allowNonPrefixedDecryption);
            RESTQueryResponse<Incident> response = restApiClient.GetByQuery(query, "sys_id");
            if (response.IsError)
            {
                return null;
            }
            return response.Result.Select(x => x.Sys_id).ToList();
        }

        public TicketingIncident CreateIncident(
            TicketingIncident snowIncident,
            TicketingInstanceApiConnection instance,
            string cmdbConfigurationItem,
            bool allowNonPrefixedDecryption,
            Dictionary<string, object> data,
            bool testConnection = false)
        {
            // Defaults are merged into the caller's data dictionary before it is serialized. The
            // optional cmdbConfigurationItem is not passed on.
            data = GetDataCreateIncident(instance, snowIncident, data);
            RESTSingleResponse<T> response = new RESTSingleResponse<T>();
            var jsonIncidentArray = JsonConvert.SerializeObject(data, Formatting.Indented);
            try
            {
                WebClient restClient = new WebClient();
                restClient.Credentials = GetNetworkCredentials(instance, allowNonPrefixedDecryption);
                var url = GetURL(GetAPIURL(instance), GetTableName("Incident"));
                Log.Info("HPE MicroFocus API: POST: " + url);
                // UploadString throws WebException on an HTTP error status, and that is handled by
                // the first catch below.
                response.RawJSON = restClient.UploadString(url, "POST", jsonIncidentArray);
                RESTSingleResponse<Incident> snowIncidentResult = ResponseToIncident("POST", response);
                if ((snowIncidentResult.Result == null) || (snowIncidentResult.IsError))
                {
                    if (testConnection)
                    {
                        // A test call uses only the server's error text. A real call adds context
                        // to it. Both exceptions thrown in this try block are caught by the
                        // general catch below and wrapped again with its own prefix.
                        throw new Exception(snowIncidentResult.ErrorMsg ?? "");
                    }
                    throw new Exception("HPE MicroFocus API did not return a valid result, incident was not generated " + snowIncidentResult.ErrorMsg + ".");
                }
                Incident incident = snowIncidentResult.Result;
                Log.Info("HPE MicroFocus API: Incident Created " + incident.Number);
                // The server's values are copied back onto the caller's object, which is then
                // returned. AssignedTo joins the first and last name with no separator.
                snowIncident.SysId = incident.Sys_id;
                snowIncident.Number = incident.Number;
                snowIncident.State = incident.State;
                snowIncident.Active = incident.Active.ToString();
                // Both creation and last-change times come from Opened_at, because a new incident
                // has not been changed yet.
                snowIncident.CreatedDateTime = DateTime.Parse(incident.Opened_at);
                snowIncident.LastChangeTime = DateTime.Parse(incident.Opened_at);
                snowIncident.Category = incident.Category;
                snowIncident.AssignmentGroup = incident.Assignment_group_name;
                snowIncident.AssignedTo = incident.Assigned_to_first_name + incident.Assigned_to_last_name;
                return snowIncident;
            }
            catch (WebException ex)
            {
                // The WebException is turned into readable text by ParseWebException, and the
                // request JSON is logged with it.
                response.StatusCode = HttpStatusCode.NotAcceptable;
                response.ErrorMsg = ParseWebException(ex);
                Log.Error("HPE MicroFocus API: POST - WebException Response Error: JSON " + jsonIncidentArray, ex);
                throw new Exception(response.ErrorMsg ?? "", ex);
            }
            catch (Exception ex)
            {
                response.StatusCode = HttpStatusCode.NotAcceptable;
                response.ErrorMsg = "An error occured retrieving the REST response: " + ex.Message;
                Log.Error("HPE MicroFocus API: POST - Response Error : " + response.ErrorMsg);
                Log.Info("HPE MicroFocus API: POST - JSON " + jsonIncidentArray);
                throw new Exception("HPE MicroFocus API did not return a valid result, incident was not generated " + response.ErrorMsg + ".", ex);
            }
        }

        /// <summary>
        /// Reads the incident from the server first, so the new text is appended to the server's
        /// current description rather than to the local copy.
        /// </summary>
        public TicketingIncident UpdateIncidentDescription(TicketingIncident incident, string additionalDescription,
            TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, string worknotes = null)
        {
            MicroFocusRestApiClient<Incident> restApiClient = new MicroFocusRestApiClient<Incident>(instance, instance.TableName, allowNonPrefixedDecryption);
            var sysId = incident.SysId;
            var res1 = restApiClient.GetById(sysId);
            var snowIncident = res1.Result;
            // A missing incident, for example one that has been closed, is not treated as an
            // error. The input incident is returned unchanged.
            if (res1.Result == null)
            {
                Log.Warn($"Incident with ID {sysId} not found on instance {instance.InstanceName}. " +
                    $"This may indicate that the incident was closed or otherwise resolved. " +
                    $"Error: {res1.ErrorMsg}");
                return incident;
            }
            var jsonParam = CreateDataUpdateDescripcion(snowIncident.Description, additionalDescription);

            RESTSingleResponse<Incident> response = restApiClient.UpdateIncident(snowIncident.Sys_id, jsonParam);

            if (response.Result == null)
            {
                Log.Error("HPE MicroFocus API did not return a valid result. Error: " + response.ErrorMsg);
                // An update with no result throws, while a missing incident only logs a warning.
                throw new Exception("HPE MicroFocus API did not return a valid result, incident description was not updated.");
            }

            Incident updatedSnowIncident = response.Result;
            incident.Priority = updatedSnowIncident.Priority;
            incident.Urgency = updatedSnowIncident.Urgency;
            // The shared Impact field is filled from the server's Severity value.
            incident.Impact = updatedSnowIncident.Severity;
            incident.Description = updatedSnowIncident.Description;
            incident.ShortDescription = updatedSnowIncident.Short_description;
            incident.State = updatedSnowIncident.State;
            incident.Active = updatedSnowIncident.Active.ToString();
            // Unlike CreateIncident, the last-change time is taken directly from Sys_updated_on
            // without parsing.
            incident.LastChangeTime = updatedSnowIncident.Sys_updated_on;
            incident.Category = updatedSnowIncident.Category;
            incident.AssignmentGroup = updatedSnowIncident.Assignment_group_name;
            incident.AssignedTo = updatedSnowIncident.Assigned_to_first_name + updatedSnowIncident.Assigned_to_last_name;

            return incident;
        }

        /// <summary>
        /// Makes no request and always returns null, so nothing is closed on the server.
        /// </summary>
        public List<Incident> CloseIncidents(
            TicketingInstanceApiConnection instance,
            bool allowNonPrefixedDecryption,
            List<Entities.TicketingSystem.IncidentState> incidentStates,
            List<TicketingIncident> incidentsToClose)
        {
            return null;
        }

        /// <summary>
        /// The members from here to the end throw NotSupportedException, so callers must not use
        /// them with this system type.
        /// </summary>
        List<Incident> ITicketingSystem<T>.GetAllIncidentsbySelrifenId(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, int[] selrifenIds)
        {
            throw new NotSupportedException();
        }

        Dictionary<string, object> ITicketingSystem<T>.GetDataCloseIncident(TicketingInstanceApiConnection instance, string closeDescription)
        {
            throw new NotSupportedException();
        }

        public ITicketingSystemCanonicalIncidentReponse GetIncident(TicketingIncident incident, TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            throw new NotSupportedException();
        }

        public bool IsIncidentActive(ITicketingSystemCanonicalIncidentReponse incident, TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            throw new NotSupportedException();
        }
    }
}
