/*
 * Wraps the ServiceNow Table REST API for one table, with the row type T deciding which columns
 * are requested. The constructor works out the table and schema base URLs from the instance
 * settings and builds the sysparm_fields list from T's JsonProperty names. When T is
 * Common.Incident, it also puts in the instance's own resolution code, resolution note and
 * description columns. Read, create and update calls build URLs from that shared state and pass
 * them to ServiceNowRequestManager, turning exceptions into logged error responses, nulls or empty
 * values depending on the method. GetIncidents parses the raw JSON itself through
 * MapJsonResponseToIncident, which can make one more journal request per incident to fetch work
 * notes.
 */
using Selrifen.Ticketing.Common;
using Selrifen.Ticketing.Common.ResponseModels;
using Selrifen.Ticketing.ServiceNow.InputModels;
using Selrifen.Ticketing.ServiceNow.ResponseModels;
using Common;
using DAL.TicketingAPIDAL;
using Entities;
using Entities.TicketingSystem;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Web;
using System.Xml.Linq;

namespace Selrifen.Ticketing.ServiceNow
{
    /// <summary>
    /// Generic over the row type: T is the shape that typed responses are deserialized into, and
    /// its JsonProperty names become the requested column list.
    /// </summary>
    public class ServiceNowRestApiclient<T>
    {
        /// <summary>
        /// Integration settings loaded in the constructor; they supply the URL templates that
        /// GetAPIURL and GetSchema fill in.
        /// </summary>
        Entities.TypeIntegrationTicketingSystem _TypeIntegration;
        string _TableName;
        private string _InstanceName;
        /// <summary>
        /// Base URL that ends just before the table name, so URL and the work-notes journal query
        /// can append a table name straight onto it.
        /// </summary>
        public string _ApiURL;
        private string _SchemaURL;
        /// <summary>
        /// Comma-separated column names sent as sysparm_fields on record and query requests; it is
        /// built once in the constructor and never changed afterwards.
        /// </summary>
        string _FieldList;
        private ServiceNowRequestManager _requestManager;
        private const string ContentTypeHeader = "Content-Type";
        /// <summary>
        /// Read through CreateEvents(); when true, GetURLByQuery adds the Selrifen id column to
        /// query requests on the incident table.
        /// </summary>
        private bool _createEvents = false;
        /// <summary>
        /// Matched as a substring of the request URL, not compared with _TableName, when deciding
        /// whether to add the Selrifen id column.
        /// </summary>
        private string _incidentTableName;
        private string _selrifenIdPrefix;
        private string _selrifenIdFieldName;
        private string _resolutionNoteFieldName;
        private string _resolutionCodeFieldName;
        private string _descriptionFieldName;


        //Standard SericeNow Fields
        private const string StandardResolutionNotesField = "close_notes";
        private const string StandardResolutionCodeField = "close_code";
        private const string StandardDescriptionField = "description";
        private const string WorkNotesFieldName = "work_notes";




        /// <summary>
        /// Every field is set here, and the URL, field-list and mapping helpers rely on them, so no
        /// request method can run before construction finishes.
        /// </summary>
        public ServiceNowRestApiclient(TicketingInstanceApiConnection instanceApi, string tableName, bool allowNonPrefixedDecryption)
        {

            _TableName = tableName;
            _InstanceName = instanceApi.InstanceName;
            // This must come before the two URL lines below, because GetAPIURL and GetSchema read
            // _TypeIntegration's templates.
            _TypeIntegration = TypeIntegrationTicketingSystemDal.Instance.GetTypeIntegrationTicketingSystemById(instanceApi.TypeIntegration);
            _ApiURL = String.IsNullOrEmpty(instanceApi.CustomEndPoint) ? GetAPIURL(instanceApi) :  instanceApi.CustomEndPoint + "/table/";
            _SchemaURL = String.IsNullOrEmpty(instanceApi.CustomEndPoint) ? GetSchema(instanceApi) :  instanceApi.CustomEndPoint + "/schema/";
            _createEvents = instanceApi.CreateEvent();
            _incidentTableName = instanceApi.TableName;
            _selrifenIdPrefix = instanceApi.SelrifenIdPrefix;
            _selrifenIdFieldName = instanceApi.SelrifenIdFieldName;
            _requestManager = new ServiceNowRequestManager(instanceApi, allowNonPrefixedDecryption);
            

            //Get the list of fields from the POCO class
            _FieldList = "";
            //Get a reference to the class used by the table
            Type classReference = typeof(T);

            //Iterate over the properties of the instance
            foreach (PropertyInfo p in classReference.GetProperties())
            {

                //Get the JSONPropertyAttribute value for this property
                CustomAttributeData jsonProperty = p.CustomAttributes.FirstOrDefault((x) => x.AttributeType.Name == "JsonPropertyAttribute");

                //If the attribute wasn't found, ignore the field
                if (jsonProperty != null)
                {
                    //Get the name of the property form the constructor arguments
                    CustomAttributeTypedArgument jsonPropertyName = jsonProperty.ConstructorArguments.FirstOrDefault((x) => x.ArgumentType.Name == "String");

                    //Add a comma before the next value
                    if (_FieldList.Length > 0)
                    {
                        // The comma goes in only after the first name, so properties named sys_id
                        // and number give "sys_id,number" with no leading comma.
                        _FieldList += ",";
                    }

                    //Append the JSON property name to the field list
                    _FieldList += jsonPropertyName.Value?.ToString();
                }
            }
            // The standard ServiceNow column names are the defaults; only an Incident client can
            // override them below.
            _resolutionCodeFieldName = StandardResolutionCodeField;
            _resolutionNoteFieldName = StandardResolutionNotesField;
            _descriptionFieldName = StandardDescriptionField;

            //Get a reference to the class used by the table
            Type classReferenceIncident = typeof(Common.Incident);

            // This is an exact type match, so a type derived from Common.Incident keeps the
            // standard column names and gets no extra columns.
            if (classReference == classReferenceIncident)
            {
                //Get the ResolutionNote field defined for the instance and add it to the request
                if (!String.IsNullOrEmpty(instanceApi.ResolutionNote) && instanceApi.ResolutionNote != StandardResolutionNotesField)
                {
                    // A custom name that equals the standard one is skipped, so the same column is
                    // never appended twice for that reason.
                    _resolutionNoteFieldName = instanceApi.ResolutionNote;
                    _FieldList += "," + instanceApi.ResolutionNote;
                }
                //Get the ResolutionCode field defined for the instance and add it to the request
                var resolutionCodeField = GetResolutionCodeFieldName(instanceApi);
                // GetResolutionCodeFieldName falls back to close_code, which fails the inequality
                // test, so nothing is appended when no custom resolution field is configured.
                if (!String.IsNullOrEmpty(resolutionCodeField) && resolutionCodeField != StandardResolutionCodeField)
                {
                    _resolutionCodeFieldName = resolutionCodeField;
                    _FieldList += "," + resolutionCodeField;
                }

                //Get the Description field defined for the instance and add it to the request
                if (!String.IsNullOrEmpty(instanceApi.DescriptionFieldName) && instanceApi.DescriptionFieldName != StandardDescriptionField)
                {
                    // The stored description name is also what MapJsonResponseToIncident checks
                    // for work_notes, so setting the description field to "work_notes" turns on
                    // the journal lookup.
                    _descriptionFieldName = instanceApi.DescriptionFieldName;
                    _FieldList += "," + _descriptionFieldName;

                } 
            }

        }

        /// <summary>
        /// These private accessors hand the constructor-chosen settings to the URL and mapping
        /// code; they never change after construction.
        /// </summary>
        private string SelrifenIdFieldName() { return _selrifenIdFieldName; }

        private string ResolutionCodeFieldName() { return _resolutionCodeFieldName; }

        private string ResolutionNoteFieldName() { return _resolutionNoteFieldName; }

        private string DescriptionFieldName() { return _descriptionFieldName; }

        private bool CreateEvents() { return _createEvents; }

        /// <summary>
        /// Reads ResolutionFields as comma-separated XML fragments, each holding field elements
        /// with fieldName and fieldValue children.
        /// </summary>
        private string GetResolutionCodeFieldName(TicketingInstanceApiConnection serviceNowInstance)
        {
            if (!String.IsNullOrEmpty(serviceNowInstance.ResolutionFields))
            {
                // Splitting on commas means a comma inside a fragment would cut it into two
                // pieces, and each piece is parsed on its own.
                List<string> resolutionCodeFields = serviceNowInstance.ResolutionFields.Split(',').ToList();
                foreach (string resolutionField in resolutionCodeFields)
                {
                    // Each piece is wrapped in a root element so that several sibling field
                    // elements form one valid document. XDocument.Parse throws on malformed
                    // markup, and that exception reaches the constructor.
                    XDocument fieldsXML = XDocument.Parse("<root>" + resolutionField + "</root>");
                    if (fieldsXML != null)
                    {
                        IncidentResolutionField iRField = new IncidentResolutionField();
                        // First() throws when the fragment has no field element. For
                        // "<field><fieldName>u_close</fieldName><fieldValue>Done</fieldValue></field>"
                        // the result is u_close.
                        iRField = fieldsXML.Descendants("field").Select(field => new IncidentResolutionField()
                        {
                            FieldName = field.Element("fieldName").Value.Trim(),
                            FieldValue = field.Element("fieldValue").Value.Trim()
                        }).First();

                        // The return happens on the first entry, so the first comma-separated
                        // fragment alone decides the name and fieldValue is ignored.
                        return iRField.FieldName;
                    }
                }
            }
            // Reached only when ResolutionFields is null or empty.
            return StandardResolutionCodeField;
        }

        private string GetSchema(TicketingInstanceApiConnection instanceApi)
        {
            var SchemaURL = _TypeIntegration.SchemaURL.Replace("{INSTANCENAME}", instanceApi.InstanceName).Replace("{APIPORT}", instanceApi.APIPortNumber.ToString());
            if (!instanceApi.IsHTTPS)
            {
                // String.Replace changes every "https" in the URL to "http", not only the scheme
                // prefix.
                SchemaURL = SchemaURL.Replace("https", "http");
            }
            return  SchemaURL;
        }

        private string GetAPIURL(TicketingInstanceApiConnection instanceApi)
        {
            // Same placeholder filling as GetSchema, but from the API URL template; the result
            // becomes _ApiURL.
            var apiURL = _TypeIntegration.APIURL.Replace("{INSTANCENAME}", instanceApi.InstanceName).Replace("{APIPORT}", instanceApi.APIPortNumber.ToString());
            if (!instanceApi.IsHTTPS)
            {
                apiURL = apiURL.Replace("https", "http");
            }
            return apiURL;
        }

        /// <summary>
        /// The ServiceNow URL endpoint for the table
        /// </summary>
        private string URL
        {
            get
            {
                // For a base of ".../table/" and table incident this gives ".../table/incident",
                // the target for create, query and by-id calls.
                return _ApiURL + _TableName;
            }
        }

        /// <summary>
        /// The schema URL to the end point  
        /// </summary>
        private string SchemaURL
        {
            get
            {
                // Built the same way from the schema base; GetTableFieldLabels is its only user.
                return _SchemaURL + _TableName;
            }
        }

        /// <summary>
        /// The ServiceNow URL endpoint for a specific ID from the table
        /// </summary>
        /// <param name="id">The ID of the record</param>
        /// <returns>The full URL endpoint</returns>
        private string GetURLIncidentById(string URL, string id, string fieldList)
        {
            // Neither id nor fieldList is encoded. With id abc and fields "sys_id,number" the
            // result is URL + "/abc?&sysparm_fields=sys_id,number".
            return URL + "/" + id + "?&sysparm_fields=" + fieldList;
        }

        /// <summary>
        /// The ServiceNow URL endpoint for a specific ID from the table
        /// </summary>
        /// <param name="id">The ID of the record</param>
        /// <returns>The full URL endpoint</returns>
        private string GetURLByQuery(string URL, string fieldList, string query)
        {
            // Empty unless the condition below adds ",<field name>" to the end of the requested
            // columns.
            string selrifenID = string.Empty;
            // The Selrifen id column is requested only when events are enabled and this URL targets
            // the incident table. The table test is a substring match on the whole URL.
            if (CreateEvents() && URL.Contains(_incidentTableName))
                selrifenID = "," + SelrifenIdFieldName();

            // Only the query is URL-encoded, so characters such as ^ and = in an encoded query are
            // sent as data and not read as URL separators.
            return URL + "?&sysparm_fields=" + fieldList + selrifenID + "&sysparm_query=" + HttpUtility.UrlEncode(query);
        }

        /// <summary>
        /// Never returns null: a missing key or a JSON null both give an empty string, so callers
        /// test with IsNullOrEmpty.
        /// </summary>
        private string GetJsonValueObject(JObject data, string fielName)
        {
            if (data.ContainsKey(fielName))
            {
                // Keys are matched literally, so a dot-walked name such as
                // "assigned_to.first_name" is found only if the response has that exact key.
                JToken token = data.GetValue(fielName);
                if (token != null && token.Type != JTokenType.Null)
                {
                    // token.ToString() returns the raw text for string values; for object or array
                    // values it returns their JSON text.
                    string value = ((token != null) ? token.ToString() : null);
                    return value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Collects the non-system journal entries for one record into a single string, newest
        /// first; on any failure it gives an empty string.
        /// </summary>
        private string GetWorkNotes(string IncidentSysId)
        { 
            // Queries the sys_journal_field table under the same base URL, filtering on
            // element_id; the id is appended unencoded.
            var _URL = _ApiURL + "sys_journal_field?element_id=" + IncidentSysId;
            var responseRest = new RESTQueryResponse<JournalField>();
            string journalFields = string.Empty;

            try
            {
                Log.Info("ITSM:  - ServiceNow API: GetWorkNotes " + _URL);
                responseRest = _requestManager.ExecuteGetRequest<RESTQueryResponse<JournalField>>(_URL, null, true, null);

            }
            catch (Exception ex)
            {
                // The message joins the exception text with up to two levels of inner exceptions,
                // and the method then returns empty, so the description ends up blank instead of
                // the mapping failing.
                responseRest.ErrorMsg = "An error occured retrieving the REST response: " + ex.Message + ex?.InnerException + ex?.InnerException?.InnerException;
                responseRest.StatusCode = HttpStatusCode.NotAcceptable;
                Log.Error($"ITSM:  - ServiceNow API: GetWorkNotes - Exception Response Error : {responseRest.ErrorMsg}", ex);

                return string.Empty;
            }

            // An error flagged by the request manager is logged and treated just like an
            // exception: no notes.
            if (responseRest.IsError)
            {
                responseRest.StatusCode = HttpStatusCode.NotAcceptable;
                Log.Error("ITSM:  - ServiceNow API: " + "An error occured retrieving the REST response: " + responseRest.ErrorMsg);
                return string.Empty;
            }

            ////Returns the list
            if (responseRest != null)
            {
                // Sorting on SysCreatedOn puts the newest entry first in the text built below.
                List<JournalField> journals = responseRest.Result.ToList();
                if (journals == null || journals?.Count == 0) return string.Empty;
                journals = journals.OrderByDescending(x => x.SysCreatedOn).ToList();

                foreach(JournalField journal in journals)
                {
                    // Entries created by "system" in any letter case are skipped. An entry by
                    // user1 saying Fixed adds "Date:<created on> - user1\nFixed\n\n".
                    if (journal.SysCreatedBy.ToLower() != "system")
                        journalFields = journalFields + "Date:" + journal.SysCreatedOn.ToString() + " - " + journal.SysCreatedBy + "\n" + journal.Value + "\n\n";
                }
            }

            return journalFields;
        }

        /// <summary>
        /// Builds an Incident from one JSON row, using the configurable column names chosen in the
        /// constructor. It returns null when number or sys_id is missing.
        /// </summary>
        private Common.Incident MapJsonResponseToIncident(JObject response)
        {
            string s_data = string.Empty;
            Common.Incident incident = new Common.Incident();
            // These start empty so they are never null, even though both lookups below already
            // return empty strings for missing columns.
            incident.Close_code = string.Empty;
            incident.Close_notes = string.Empty;

            if (ResolutionCodeFieldName() != null) incident.Close_code = GetJsonValueObject(response, ResolutionCodeFieldName());
            if (ResolutionNoteFieldName() != null) incident.Close_notes = GetJsonValueObject(response, ResolutionNoteFieldName());
            incident.Resolution_code = GetJsonValueObject(response, "resolution_code");
            incident.Sys_id = GetJsonValueObject(response, "sys_id");
            incident.Number = GetJsonValueObject(response, "number");
            incident.Short_description = GetJsonValueObject(response, "short_description");
            // The standard description is read first and stays in place unless a custom column
            // overrides it below or work notes replace it at the end.
            incident.Description = GetJsonValueObject(response, StandardDescriptionField);

            if (DescriptionFieldName() != null)
            {
                // The comparison ignores case; "description" keeps the standard value and
                // "work_notes" is handled only after the id check at the end.
                if (DescriptionFieldName().ToLower() != StandardDescriptionField && DescriptionFieldName().ToLower() != WorkNotesFieldName)
                incident.Description = GetJsonValueObject(response, DescriptionFieldName());
            }

            incident.Category = GetJsonValueObject(response, "category");
            incident.Opened_at = GetJsonValueObject(response, "opened_at");

            s_data = GetJsonValueObject(response, "active");
            if (s_data == null)
                s_data = "true";

            // An empty or missing value counts as active. A value other than true or false makes
            // bool.Parse throw, and GetIncidentResponseCustom then logs and skips the row.
            incident.Active = (!string.IsNullOrEmpty(s_data) ? bool.Parse(s_data) : true);

            incident.State = GetJsonValueObject(response, "state");

            s_data = GetJsonValueObject(response, "impact");
            if (s_data == null)
                s_data = "0";
            // An empty value gives 0; anything else goes through the ToInt extension with 0 as its
            // argument. Severity, urgency and priority below follow the same pattern.
            incident.Impact = (!string.IsNullOrEmpty(s_data) ? s_data.ToInt(0) : 0);

            s_data = GetJsonValueObject(response, "severity");
            if (s_data == null)
                s_data = "0";
            incident.Severity = (!string.IsNullOrEmpty(s_data) ? s_data.ToInt(0) : 0);

            s_data = GetJsonValueObject(response, "urgency");
            if (s_data == null)
                s_data = "0";
            incident.Urgency = (!string.IsNullOrEmpty(s_data) ? s_data.ToInt(0) : 0);

            s_data = GetJsonValueObject(response, "priority");
            if (s_data == null)
                s_data = "0";
            incident.Priority = (!string.IsNullOrEmpty(s_data) ? s_data.ToInt(0) : 0);

            s_data = GetJsonValueObject(response, "resolved_at");
            // Dates are set only when present, so a missing value leaves the property at its
            // default. A value DateTime.Parse cannot read throws and the row is skipped by the
            // caller.
            if (!string.IsNullOrEmpty(s_data)) incident.Resolved_at = DateTime.Parse(s_data);

            s_data = GetJsonValueObject(response, "closed_at");
            if (!string.IsNullOrEmpty(s_data)) incident.Closed_at = DateTime.Parse(s_data);

            s_data = GetJsonValueObject(response, "sys_updated_on");
            if (!string.IsNullOrEmpty(s_data)) incident.Sys_updated_on = DateTime.Parse(s_data);

            // Reads dot-walked reference columns by their literal keys; a missing key gives an
            // empty string.
            s_data = GetJsonValueObject(response, "assigned_to.first_name");
            incident.Assigned_to_first_name = (s_data ?? string.Empty);

            s_data = GetJsonValueObject(response, "assigned_to.last_name");
            incident.Assigned_to_last_name = (s_data ?? string.Empty);

            s_data = GetJsonValueObject(response, "assignment_group.name");
            incident.Assignment_group_name = (s_data ?? string.Empty);

            if (SelrifenIdFieldName() != null)
            {
                s_data = GetJsonValueObject(response, SelrifenIdFieldName());
                if (!string.IsNullOrEmpty(s_data))
                {
                    // Every occurrence of the prefix is removed before conversion; with prefix
                    // "SEL-" the value "SEL-42" becomes "42" and then 42.
                    if (!string.IsNullOrEmpty(SelrifenIdPrefix())) s_data = s_data.Replace(SelrifenIdPrefix(), "");
                    incident.SelrifenId = s_data.ToInt(0);
                }
            }

            // A row without number or sys_id is rejected here, before the work-notes lookup, so no
            // journal request is made for it.
            if (string.IsNullOrEmpty(incident.Number) || string.IsNullOrEmpty(incident.Sys_id)) return null;
            if (DescriptionFieldName().ToLower() == WorkNotesFieldName)
            {
                // Work notes replace the description with a separate REST call for each incident,
                // which adds one request per mapped row.
                incident.Description = GetWorkNotes(incident.Sys_id);            
                
            }
            return incident;

        }

        /// <summary>
        /// Parses the raw response text instead of typed deserialization, so configurable column
        /// names can be read per instance.
        /// </summary>
        private RESTQueryResponse<Common.Incident> GetIncidentResponseCustom(string jsonResponse)
        {
            List<Common.Incident> incidentsList = new List<Common.Incident>();
            // Empty text gives an empty but non-null result list; StatusCode and ErrorMsg are left
            // at their defaults.
            if (string.IsNullOrEmpty(jsonResponse)) return new RESTQueryResponse<Common.Incident> { Result = incidentsList };

            JsonSerializerSettings serializerSettings = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Include,
                DefaultValueHandling = DefaultValueHandling.Include,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };

            JObject jsonResult = JsonConvert.DeserializeObject<JObject>(jsonResponse, serializerSettings);
            // Rows are expected under the top-level "result" array; a missing or empty array gives
            // an empty list.
            JArray jsonIncidents = jsonResult.Value<JArray>("result");
            if (jsonIncidents == null || jsonIncidents.Count == 0) return new RESTQueryResponse<Common.Incident> { Result = new List<Common.Incident>() };

            foreach (var item in jsonIncidents.Children<JObject>())
            {
                try {
                        // Each row is mapped inside its own try, so one malformed row is logged
                        // with the whole response and skipped while the other rows are still
                        // returned.
                        Common.Incident incident = MapJsonResponseToIncident(item);
                        if (incident != null && !string.IsNullOrEmpty(incident.Number) && !string.IsNullOrEmpty(incident.Sys_id))
                            incidentsList.Add(incident);
                       
                } catch(Exception ex)
                {
                    Log.Error($"ITSM:  - ServiceNow API: GET - GetIncidentResponseCustom: {jsonResponse}" , ex);
                }
            }

            RESTQueryResponse<Common.Incident> incidentResponse = new RESTQueryResponse<Common.Incident>
            {
                Result = incidentsList
            };

            return incidentResponse;
        }

        public string SelrifenIdPrefix() { return _selrifenIdPrefix; }

        public RESTSingleResponse<T> GetIncidentById(string id)
        {
            // Requests only the columns in _FieldList, so the record is deserialized into T with
            // just those fields filled.
            string _URL = GetURLIncidentById(URL, id, _FieldList);

            try
            {
                Log.Info("ITSM:  - ServiceNow API: GetById - GET - URL: " + _URL);
                return _requestManager.ExecuteGetRequest<RESTSingleResponse<T>>(_URL, null, true, null);

            }
            catch (Exception ex)
            {
                var errMessage = "ITSM:  - ServiceNow Rest Api: ERROR GET " + _URL + " "+ ex?.Message;
                Log.Error(errMessage, ex);
                // Unlike the query methods, failures here are reported as InternalServerError, and
                // the error message includes the URL.
                return new RESTSingleResponse<T>() { StatusCode = System.Net.HttpStatusCode.InternalServerError, ErrorMsg = errMessage };

            }         

        }


        /// <summary>
        /// This is just used to retrieval the states for the instances.
        /// </summary>
        /// <param name="id"></param>

        public RESTSingleResponse<ServiceNowFullIncidentResult> GetFullIncidentById(string id)
        {
            try
            {
                 // sysparm_display_value=all asks ServiceNow for both display and raw values of
                 // every field, which is why this uses the full result type and not T or the field
                 // list.
                 string _URL = URL + "/" + id + "?sysparm_display_value=all";
                Log.Info("ITSM:  - ServiceNow API: GetById - GET - URL: " + _URL);

                return _requestManager.ExecuteGetRequest<RESTSingleResponse<ServiceNowFullIncidentResult>>(_URL, null, true, null);
            }
            catch (Exception ex)
            {
                var errMessage = "ITSM:  - ServiceNow Rest Api: ERROR GetIncident_FullById " + id + " " + ex?.Message;
                Log.Error(errMessage, ex);
                // Returns null on failure, not an error response, so callers must check for null.
                return null;
            }
        }

        /// <summary>
        /// Reads the active state choices for the given table names and returns value and label
        /// pairs. It returns null on any failure.
        /// </summary>
        public List<Entities.TicketingSystem.IncidentState> GetStates(string incidentTableName)
        {
            // The query matches choice rows whose element starts with "state", are not inactive
            // and belong to the given table names; incidentTableName is inserted as is into the IN
            // list.
            string query = "elementSTARTSWITHstate^inactive=false^nameIN" + incidentTableName;
            List<Entities.TicketingSystem.IncidentState> States = new List<Entities.TicketingSystem.IncidentState>();
            try
            {
                // The request goes to this client's table URL; the rows are read as Sys_choice
                // with only label and value requested.
                string _UrlGetStates = GetURLByQuery(URL, "label,value", query);
                var response = _requestManager.ExecuteGetRequest<RESTQueryResponse<Sys_choice>>(_UrlGetStates, null, true, null);

                // No response or no result gives null, while a successful reply with zero rows
                // gives an empty list, so callers can tell the two apart.
                if (response == null || response.Result == null)
                {
                    return null;
                }

                //Returns the list
                List<Sys_choice> NetworkDevices = response.Result.ToList();
                foreach (Sys_choice nDevice in NetworkDevices)
                {
                    // A single row without a value or label discards the whole list and returns
                    // null, not a partial list.
                    if (string.IsNullOrEmpty(nDevice.value) || string.IsNullOrEmpty(nDevice.Label))
                    {
                        Log.Error(string.Format("{0} - ServiceNow Rest Api: Error to get Sys_choice table for states of {1} - result is incomplete: {2}", "ITSM: ", incidentTableName, response));
                        return null;
                    }
                    States.Add(new IncidentState(nDevice.value, nDevice.Label));
                }
            }
            catch (Exception e)
            {
                Log.Error("ITSM:  - ServiceNow Rest Api: Error to get Sys_choice table for states of " + incidentTableName + ":", e);
                return null;
            }
            return States;
        }


        public List<Entities.TicketingSystem.IncidentImpact> GetImpact()
        {
            // Impact choices are read for the task table, not a table passed by the caller.
            string query = "nameINtask^elementINimpact^inactive=false";
            List<Entities.TicketingSystem.IncidentImpact> Impact = new List<Entities.TicketingSystem.IncidentImpact>();

            try
            {
                string _URL = GetURLByQuery(URL, "label,value", query);
                var response = _requestManager.ExecuteGetRequest<RESTQueryResponse<Sys_choice>>(_URL, null, true, null);

                if (response == null || response.Result == null)
                {
                    return null;
                }

                //Returns the list
                List<Sys_choice> NetworkDevices = response.Result.ToList();
                // Same all-or-nothing rule as GetStates: one incomplete row makes the method
                // return null.
                foreach (Sys_choice nDevice in NetworkDevices)
                {
                    if (string.IsNullOrEmpty(nDevice.value) || string.IsNullOrEmpty(nDevice.Label))
                    {
                        Log.Error(string.Format("{0} - ServiceNow Rest Api: Error to get Sys_choice table for impact - result is incomplete: {1}", "ITSM: ", response));
                        return null;
                    }
                    Impact.Add(new IncidentImpact(nDevice.value, nDevice.Label));
                }
            }
            catch (Exception e)
            {
                Log.Error("ITSM:  - ServiceNow Rest Api: Error to get Sys_choice table for impact:", e);
                return null;
            }
            return Impact;
        }

        public List<Entities.TicketingSystem.IncidentUrgency> GetUrgency()
        {
            // Urgency choices also come from the task table, with the same null-on-failure
            // contract as GetImpact.
            string query = "nameINtask^elementINurgency^inactive=false";
            List<Entities.TicketingSystem.IncidentUrgency> Urgency = new List<Entities.TicketingSystem.IncidentUrgency>();

            try
            {
                string _URL = GetURLByQuery(URL, "label,value", query);
                var response = _requestManager.ExecuteGetRequest<RESTQueryResponse<Sys_choice>>(_URL, null, true, null);

                if (response == null || response.Result == null)
                {
                    return null;
                }

                //Returns the list
                List<Sys_choice> NetworkDevices = response.Result.ToList();
                foreach (Sys_choice nDevice in NetworkDevices)
                {
                    if (string.IsNullOrEmpty(nDevice.value) || string.IsNullOrEmpty(nDevice.Label))
                    {
                        Log.Error(string.Format("{0} - ServiceNow Rest Api: Error to get Sys_choice table for urgency - result is incomplete: {1}", "ITSM: ", response));
                        return null;
                    }
                    Urgency.Add(new IncidentUrgency(nDevice.value, nDevice.Label));
                }
            }
            catch (Exception e)
            {
                Log.Error("ITSM:  - ServiceNow Rest Api: Error to get Sys_choice table for urgency:", e);
                return null;
            }
            return Urgency;
        }


        public List<Entities.TicketingSystem.IncidentResolutionCode> GetResolutionCodes(string incidentTableName)
        {
            // The ^OR joins two element prefixes, so choices for resolution_code and close_code
            // columns come back together in one list.
            string query = "elementSTARTSWITHresolution_code^ORelementSTARTSWITHclose_code^inactive=false^nameIN" + incidentTableName;
            List<Entities.TicketingSystem.IncidentResolutionCode> closeCodes = new List<IncidentResolutionCode>();

            try
            {
                string _URL = GetURLByQuery(URL, "label,value", query);
                var response = _requestManager.ExecuteGetRequest<RESTQueryResponse<Sys_choice>>(_URL, null, true, null);

                if (response == null || response.Result == null)
                {
                    return null;
                }

                //Returns the list
                List<Sys_choice> NetworkDevices = response.Result.ToList();
                foreach (Sys_choice nDevice in NetworkDevices)
                {
                    // An incomplete row in either column family discards the whole list.
                    if (string.IsNullOrEmpty(nDevice.value) || string.IsNullOrEmpty(nDevice.Label))
                    {
                        Log.Error(string.Format("{0} - ServiceNow Rest Api: Error to get Sys_choice table for resolution codes - result is incomplete: {1}", "ITSM: ", response));
                        return null;
                    }
                    closeCodes.Add(new IncidentResolutionCode(nDevice.value, nDevice.Label));
                }
            }
            catch (Exception e)
            {
                Log.Error("ITSM:  - ServiceNow Rest Api: Error to get Sys_choice table for resolution codes", e);
                return null;
            }
            return closeCodes;
        }

        /// <summary>
        /// Gets the records from the table via a specific query
        /// </summary>
        /// <param name="query">The query to execute</param>
        /// <returns>A ResponseRESTSingle that contains either the JSON Result or a message about the error</returns>
        public RESTQueryResponse<T> GetByQuery(string query)
        {
            RESTQueryResponse<T> responseRest = new RESTQueryResponse<T>();
            // Uses the full _FieldList, so the typed T rows receive every mapped column, plus the
            // Selrifen id column when the GetURLByQuery condition holds.
            string _URL = GetURLByQuery(URL, _FieldList, query);

            try
            {
                Log.Info("ITSM:  - ServiceNow API: GetByQuery - GET - URL: " + _URL);
                responseRest = _requestManager.ExecuteGetRequest<RESTQueryResponse<T>>(_URL, null, true, null);

            }
            catch (Exception ex)
            {
                // On exception the empty response object is returned with NotAcceptable and the
                // joined exception messages, never null.
                responseRest.ErrorMsg = $"{ex.Message}-{ex?.InnerException}-{ex?.InnerException?.InnerException}" ;
                responseRest.StatusCode = HttpStatusCode.NotAcceptable;
                Log.Error($"ITSM:  - ServiceNow API: GET - Exception Response Error : {responseRest.ErrorMsg}", ex);
            }

            return responseRest;
        }

        /// <summary>
        /// Gets the records from the table via a specific query
        /// </summary>
        /// <param name="query">The query to execute</param>
        /// <returns>A ResponseRESTSingle that contains either the JSON Result or a message about the error</returns>
        public RESTQueryResponse<Common.Incident> GetIncidents(string query)
        {
            // Same URL as GetByQuery, but the text is parsed by GetIncidentResponseCustom so
            // configurable columns and work notes are used.
            string _URL = GetURLByQuery(URL, _FieldList, query);
            Log.Info("ITSM:  - ServiceNow API: GetByQuery - GET - URL: " + _URL);
            // This call is not wrapped in try, so exceptions from the request manager reach the
            // caller.
            var jsonResponse = _requestManager.ExecuteGetStringRequest(_URL, null, true, null);
            // A null body is passed on as a null result, while an empty body becomes an empty list
            // in GetIncidentResponseCustom.
            if (jsonResponse == null ) return null;
            return GetIncidentResponseCustom(jsonResponse);
        }

        public RESTQueryResponse<T> GetIncidentsBySysId(string query, string fields)
        {
            RESTQueryResponse<T> responseRest = new RESTQueryResponse<T>();
            // The caller chooses the columns here; the Selrifen id column may still be appended by
            // GetURLByQuery.
            string _URL = GetURLByQuery(URL, fields, query);

            try
            {
                Log.Info("ITSM:  - ServiceNow API: GetIncidentsBySysId - GET - URL: " + _URL);
                responseRest = _requestManager.ExecuteGetRequest<RESTQueryResponse<T>>(_URL, null, true, null);

            }
            catch (Exception ex)
            {
                responseRest.ErrorMsg = $"{ex.Message}-{ex?.InnerException}-{ex?.InnerException?.InnerException}";
                responseRest.StatusCode = HttpStatusCode.NotAcceptable;
                Log.Error("ITSM:  - ServiceNow API: " + $"Exception Response Error : {responseRest.ErrorMsg}", ex);
            }

            return responseRest;
        }





        /// <summary>
        /// Updates an existing INcident record
        /// </summary>
        /// <param name="sys_id">The ServiceNow sys_id of the Incident</param>
        /// <param name="record">The ServiceNow Incident object to update</param>
        /// <returns>A ResponseRESTSingle that contains either the JSON Result or a message about the error</returns>
        public RESTSingleResponse<T> UpdateIncident(string sys_id, Dictionary<string, object> incidentData)
        {

            RESTSingleResponse<T> responseRest = new RESTSingleResponse<T>();
            // The record URL carries sysparm_fields, so the updated record comes back with the
            // same columns that reads return.
            string _URL = GetURLIncidentById(URL, sys_id, _FieldList);

            try
            {
                Dictionary<string, string> notNullFields = new Dictionary<string, string>();
                foreach (KeyValuePair<string, object> pair in incidentData)
                {
                    // Entries with null values are dropped and the rest are sent as strings, so
                    // this call cannot set a field to null.
                    if (pair.Value != null) notNullFields.Add(pair.Key, pair.Value.ToString());
                }

                Log.Info("ITSM:  - ServiceNow API: PUT - URL: " + _URL);
                responseRest = _requestManager.ExecutePutRequest<RESTSingleResponse<T>>(_URL, notNullFields, true, null);

            }
            catch (Exception ex)
            {
                responseRest.ErrorMsg = $"{ex.Message}-{ex?.InnerException}-{ex?.InnerException?.InnerException}";
                responseRest.StatusCode = HttpStatusCode.NotAcceptable;
                Log.Error("ITSM:  - ServiceNow API: PUT Response Error : " + $"{responseRest.ErrorMsg}", ex);
            }

            return responseRest;
        }

        /// <summary>
        /// Creates a new INcident record
        /// </summary>
        /// <param name="record">The ServiceNow Incident object to create</param>
        /// <returns></returns>
        public RESTSingleResponse<T> CreateIncident(Dictionary<string, object> incidentData)
        {

            // Serialized before the request only so the original data, including null entries, can
            // be logged if the POST fails.
            var body = JsonConvert.SerializeObject(incidentData, Formatting.Indented);
            RESTSingleResponse<T> responseRest = new RESTSingleResponse<T>();
            // Creation posts to the table URL itself, with no record id or field list.
            string _URL = URL;
            try
            {


                Dictionary<string, string> notNullFields = new Dictionary<string, string>();
                foreach (KeyValuePair<string, object> pair in incidentData)
                {
                    // The same null filtering as UpdateIncident: only entries with non-null values
                    // are sent, converted with ToString.
                    if (pair.Value != null) notNullFields.Add(pair.Key, pair.Value.ToString());
                }

                Log.Info("ITSM:  - ServiceNow API: POST - URL: " + _URL);
                responseRest = _requestManager.ExecutePostRequest<RESTSingleResponse<T>>(_URL, notNullFields, true, null);

            }
            catch (Exception ex)
            {
                responseRest.StatusCode = HttpStatusCode.NotAcceptable;
                responseRest.ErrorMsg = $"{ex.Message}-{ex?.InnerException}-{ex?.InnerException?.InnerException}";
                Log.Error("ITSM:  - ServiceNow API: POST" + " - Response Error : " + $"{responseRest.ErrorMsg}", ex);
                Log.Info("ITSM:  - ServiceNow API: POST" + " - JSON " + body);
            }

            return responseRest;

        }
        /// <summary>
        /// Returns the label and column name pairs for this table from the schema endpoint. It
        /// returns an empty list, never null, when the call fails.
        /// </summary>
        public List<TicketingTableFieldLabelName> GetTableFieldLabels() 
        { 

            // Use TLS 1.2  (3072),  default is SSL 3.0 (48) and TLS 1.0 (192)
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // This line runs after the protocol assignment above, which changes a static
            // ServicePointManager setting shared by every later request in the process, not just
            // this one.
            var responseRest = new RESTQueryResponse<IncidentSchemaRsp>();
            var ticketingTableFieldLabelName = new List<TicketingTableFieldLabelName>();

            try
            {
                Log.Info("ITSM:  - ServiceNow API: GET SCHEMA - URL: " + SchemaURL);
                responseRest = _requestManager.ExecuteGetRequest<RESTQueryResponse<IncidentSchemaRsp>>(SchemaURL, null, true, null);
                // A null result leaves the list empty without logging an error, the same as an
                // exception would.
                if(responseRest.Result != null)
                {
                    Log.Info("ITSM:  - ServiceNow API: GET SCHEMA - Response: OK");

                    foreach(var schema in responseRest.Result)
                    {
                        // Each schema entry gives its Label and Name; duplicates are kept as
                        // returned.
                        var tableField = new TicketingTableFieldLabelName(schema.Label, schema.Name);
                        ticketingTableFieldLabelName.Add(tableField);

                    }
                }

            }
            catch (Exception ex)
            {
                responseRest.ErrorMsg = $"{ex.Message}-{ex?.InnerException}-{ex?.InnerException?.InnerException}";
                Log.Error("ITSM:  - ServiceNow API: GET SCHEMA - Exception Response Error : " + $"{responseRest.ErrorMsg}", ex);
            }

            // After an exception this returns the entries added before it was thrown, possibly
            // none.
            return ticketingTableFieldLabelName;

        }


    }
}
