/*
 * Connects the application's ticketing layer to ServiceNow, using a ServiceNowRestApiclient built
 * for each call against a user, choice or incident table. Before incidents are read,
 * SetInstanceSetting resolves the account's sys_id values and saves them through the DAL if they
 * changed, and the queries are then built from those values. Incidents that are read, created,
 * updated or closed have their numeric state and resolution codes turned into labels. Those labels
 * come from instance overrides, then from the ServiceNow choice lists, then from the static
 * defaults. Outgoing field dictionaries are filled from instance settings, and the description is
 * remapped to a configured field just before sending.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Entities;
using Entities.TicketingSystem;
using Common;
using DAL.TicketingAPIDAL;
using Selrifen.Ticketing.Common;
using Selrifen.Ticketing.Common.ResponseModels;
using Selrifen.Ticketing.Common.RequestModels;
using Selrifen.Ticketing.ServiceNow.ResponseModels;
using Selrifen.Ticketing.ServiceNow.InputModels;

using Newtonsoft.Json.Linq;

namespace Selrifen.Ticketing.ServiceNow
{
    public class ServiceNowTicketingSystem<T> : ITicketingSystem<T>
    {
        /// <summary>
        /// Fallback impact choices, used only when the choice-list lookup fails or returns nothing;
        /// keys become the string ids "1" to "3".
        /// </summary>
        private static readonly Dictionary<int, string> ImpactOptions = new Dictionary<int, string>
        {
            { 1, "1 - High" },
            { 2, "2 - Medium" },
            { 3, "3 - Low" }
        };

        /// <summary>
        /// Fallback urgency choices, used the same way as ImpactOptions, giving ids "1" to "4".
        /// </summary>
        private static readonly Dictionary<int, string> UrgencyOptions = new Dictionary<int, string>
        {
            { 1, "1 - Critical" },
            { 2, "2 - High" },
            { 3, "3 - Medium" },
            { 4, "4 - Low" }
        };

        /// <summary>
        /// Default state labels for incident-style tables, keyed by the raw state value the API
        /// returns. GetIncidentStates uses them when neither StatesCodes nor the choice list yields
        /// any entries.
        /// </summary>
        private static readonly Dictionary<string, string> IncidentDefaultStates = new Dictionary<string, string>
        {
            { "1", "New" },
            { "2", "In Progress" },
            { "3", "On Hold" },
            { "6", "Resolved" },
            { "7", "Closed" },
            { "8", "Canceled" }
        };

        /// <summary>
        /// Default state labels for tables whose name contains CUSTOMERSERVICE; the same codes mean
        /// different states here, for example "3" is Closed rather than On Hold.
        /// </summary>
        private static readonly Dictionary<string, string> CustomerServiceDefaultStates = new Dictionary<string, string>
        {
            { "1", "New" },
            { "10", "Open" },
            { "18", "Awaiting Info" },
            { "6", "Resolved" },
            { "3", "Closed" },
            { "7", "Cancelled" }
        };

        /// <summary>
        /// A stored UserSysId equal to this marker is treated exactly like null, so the sys_id is
        /// looked up again before use.
        /// </summary>
        private const string UNKNOWN_SYSID_STRING = "Unknown";
        /// <summary>
        /// Table-name markers are compared against the upper-cased TableName with Contains, so any
        /// name that includes them matches, whatever its case.
        /// </summary>
        private const string INCIDENT_TABLENAME = "INCIDENT";
        private const string CUSTOMERSERVICE_TABLENAME = "CUSTOMERSERVICE";
        private const string DESCRIPTION_FIELDNAME = "description";
        private const string WORKNOTES_FIELDNAME = "work_notes";
        private const string STATE = "state";
        private const string RESOLUTION_CODE = "resolution_code";
        private const string CLOSE_CODE = "close_code";
        /// <summary>
        /// Length in characters at which TruncateTTDescription cuts a description before the
        /// truncation notice is appended.
        /// </summary>
        private const int MAX_DESCRIPTION_LENGTH = 300000;

        /// <summary>
        /// Caps a description at MAX_DESCRIPTION_LENGTH and marks the cut with a notice line; text
        /// at or under the limit comes back unchanged.
        /// </summary>
        private static string TruncateTTDescription(string description)
        {
            if (description.Length > MAX_DESCRIPTION_LENGTH)
            {
                // The notice starts with Environment.NewLine, so its length, and therefore the cut
                // point in the else branch, depends on the host's line ending.
                string suffix = Environment.NewLine + "FURTHER RECORDS HAVE BEEN TRUNCATED";

                // On the first cut the notice is appended after exactly MAX_DESCRIPTION_LENGTH
                // characters, giving a result of the limit plus the notice length.
                if (!description.Contains(suffix))
                {
                    return description.Substring(0, MAX_DESCRIPTION_LENGTH) + suffix;
                }
                else
                {
                    // When the text already holds the notice, no second notice is added and the
                    // text is cut to the same total length as a first cut.
                    return description.Substring(0, MAX_DESCRIPTION_LENGTH + suffix.Length);
                }
            }
            else
            {
                return description;
            }
        }

        /// <summary>
        /// Builds the ServiceNow encoded query for incremental sync: records opened by the service
        /// account and updated since the last check, less a safety margin.
        /// </summary>
        private string GetQueryByDate(TicketingInstanceApiConnection instance)
        {
            string UserSysId = instance.UserSysId;
            string UserFilterCondition = string.Empty;
            // If is "By Open Incident Mode", get the userSysID param for the service account that opens the incidents.
            if (instance.CreateEvent())
            {
                // In open-incident mode the filter switches to the account that creates incidents
                // and also requires the Selrifen id field to contain the prefix.
                UserSysId = instance.UserSysIdOpenIncident;
                // The trailing caret chains this condition with the date filter, so an empty
                // SelrifenIdFieldName would still leave a dangling condition in the query.
                UserFilterCondition = $"{instance.SelrifenIdFieldName}LIKE{instance.SelrifenIdPrefix}^";
            }

            // Update the incidents from the time of last check
            DateTime startTime = instance.LastCheckDateTime;

            // Maintains backwards compatibility with previous implementation.
            // The UTCTimeZone field in reality means that API is querying against GMT timezone and the AddMinutes call is to continue querying from a little bit before the last ETL, so incidents aren't missed.
            if (instance.UTCTimeZone)
            {
                startTime = startTime.AddMinutes(-10);
            }
            else
            {
                // Without the UTC flag the lookback widens to a full day; a last check at 14:05
                // becomes 13:55 on the same day with the flag, but 14:05 on the day before without
                // it.
                startTime = startTime.AddDays(-1);
            }
            
            // The caret joins conditions with AND in ServiceNow's encoded query syntax, and
            // gs.dateGenerate receives the start time split into its date and time parts.
            string queryByDate = $"opened_by={UserSysId}^{UserFilterCondition}sys_updated_on>=javascript:gs.dateGenerate('{startTime.ToString("yyyy-MM-dd")}','{startTime.ToString("HH:mm:ss")}')";

            return queryByDate;
        }

        /// <summary>
        /// Builds an IN filter on the Selrifen id field; with field "u_ref", prefix "S-" and ids
        /// {5, 6}, the result is "u_refINS-5,S-6", because the prefix starts the list and also
        /// follows each comma.
        /// </summary>
        private string GetQueryBySelrifenId(TicketingInstanceApiConnection instance, int[] selrifenIds)
        {
            string separator = $",{instance.SelrifenIdPrefix}";

            string queryBybocadaId = $"{instance.SelrifenIdFieldName}IN{instance.SelrifenIdPrefix}{string.Join(separator, selrifenIds)}";
            return queryBybocadaId;
        }

        /// <summary>
        /// Builds the query that lists every record the service account has opened and that is not
        /// in the table's closed state; only sys_id is requested with it.
        /// </summary>
        private string GetQueryByUserSysId(TicketingInstanceApiConnection instance)
        {
            string UserSysId = instance.UserSysId;
            string UserFilterCondition = string.Empty;
            // If is "By Open Incident Mode", get the userSysID param for the service account that opens the incidents.
            if (instance.CreateEvent())
            {
                UserSysId = instance.UserSysIdOpenIncident;
                UserFilterCondition = $"{instance.SelrifenIdFieldName}LIKE{instance.SelrifenIdPrefix}^";
            }

            // The incident check runs first, so a table name containing both markers gets the
            // incident filter.
            if (instance.TableName.ToUpper().Contains(INCIDENT_TABLENAME))
            {
                // Excludes state 7, which is Closed in IncidentDefaultStates.
                return $"{UserFilterCondition}opened_by={UserSysId}^state!=7";
            }
            if (instance.TableName.ToUpper().Contains(CUSTOMERSERVICE_TABLENAME))
            {
                // Excludes state 3, which is Closed in CustomerServiceDefaultStates but On Hold
                // for incidents, so the two branches cannot share a filter.
                return $"{UserFilterCondition}opened_by={UserSysId}^state!=3";
            }

            // Other tables get no state filter at all.
            return $"{UserFilterCondition}opened_by={UserSysId}";
        }

        /// <summary>
        /// Looks up sys_user by exact user_name; the name is inserted into the query as given.
        /// </summary>
        private string GetQueryByUserName(string userName)
        {
            return $"user_name={userName}";
        }

        /// <summary>
        /// Refreshes UserSysId and UserSysIdOpenIncident from ServiceNow and saves the instance
        /// only when one of them changed. Every fetch method calls this first, because the queries
        /// that follow depend on these ids. It mutates the instance that was passed in and returns
        /// that same instance.
        /// </summary>
        private TicketingInstanceApiConnection SetInstanceSetting(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            bool isChanged = false;

            //userSysId: Get the ID form the username.
            string sysId = GetSysId(instance, allowNonPrefixedDecryption, instance.UserName);
            // A failed lookup stops the sync with an exception instead of querying with a stale or
            // empty id.
            if (sysId == null)
                throw new Exception($"It was not possible to get the user_sys_id related for the instance: {instance.InstanceName} and User Name {instance.UserName}");
            

            if (sysId != null && sysId != instance.UserSysId)
            {
                instance.UserSysId = sysId;
                isChanged = true;
            }

            // When both roles use the same account, the id is copied without a second lookup, and
            // the instance is marked changed if the two ids differed.
            if (instance.UserName == instance.UserNameOpenIncident)
            {
                isChanged = instance.UserSysId != instance.UserSysIdOpenIncident || isChanged;
                instance.UserSysIdOpenIncident = instance.UserSysId;
            }
            else
            {
                // GetSysId_forUser queries the name passed in, so the open-incident account is
                // resolved on its own; if that lookup fails, the old id is kept.
                sysId = GetSysId_forUser(instance, allowNonPrefixedDecryption, instance.UserNameOpenIncident);

                if (sysId != null && sysId != instance.UserSysIdOpenIncident)
                {
                    instance.UserSysIdOpenIncident = sysId;
                    isChanged = true;
                }
            }

            // The database write happens only on a change, so repeated syncs with unchanged ids
            // make no DAL call.
            if (isChanged)
                TicketingInstanceApiDAL.Instance.UpdateTicketingInstance(instance);

            return instance;
        }

        /// <summary>
        /// Gets the data dictionary for creating an incident. Fields already present in the passed dictionary are kept.
        /// </summary>
        /// <param name="instance">The ticketing instance API connection.</param>
        /// <param name="incident">The incident being created.</param>
        /// <param name="cmdbConfigurationItem">The CMDB configuration item.</param>
        /// <param name="data">The data dictionary for incident creation.</param>
        /// <returns>The completed data dictionary.</returns>
        public Dictionary<string, object> GetDataCreateIncident(TicketingInstanceApiConnection instance, TicketingIncident incident, Dictionary<string, object> data, string cmdbConfigurationItem = null)
        {
            // Add standard "Create Incident" fields to the dictionary
            if (!data.ContainsKey(STATE) && !string.IsNullOrEmpty(instance.StateOpenIncident) && instance.StateOpenIncident != "1")
            {
                // A StateOpenIncident of "1" is skipped, leaving the table's own default for new
                // records, which is New in both default state lists.
                data.Add(STATE, instance.StateOpenIncident);
            }
            if (!data.ContainsKey("caller_id"))
            {
                // Without an entry from the caller, caller_id falls back to the service account's
                // UserSysId, so that id needs to be resolved before this runs.
                data.Add("caller_id", instance.UserSysId);
            }
            if (!data.ContainsKey("impact"))
            {
                data.Add("impact", incident.Impact);
            }
            if (!data.ContainsKey("urgency"))
            {
                data.Add("urgency", incident.Urgency);
            }
            if (!data.ContainsKey("short_description"))
            {
                data.Add("short_description", incident.ShortDescription);
            }
            if (!data.ContainsKey(DESCRIPTION_FIELDNAME))
            {
                // The description is capped here, but only when the caller didn't supply its own
                // description entry.
                data.Add(DESCRIPTION_FIELDNAME, TruncateTTDescription(incident.Description));
            }
            if (!data.ContainsKey("active"))
            {
                // The value is sent as the string "true", not as a boolean.
                data.Add("active", "true");
            }

            if (!data.ContainsKey("cmdb_ci"))
            {
                // cmdb_ci is added even when cmdbConfigurationItem is null, so the key is always
                // present after this call.
                data.Add("cmdb_ci", cmdbConfigurationItem);
            }

            return data;
        }

        /// <summary>
        /// Maps the description field when the instance indicates a custom field name.
        /// </summary>
        /// <param name="instance">The ticketing instance API connection.</param>
        /// <param name="data">The data dictionary created for an ITSM operation.</param>
        /// <returns>The modified dictionary.</returns>
        private Dictionary<string, object> MapDescriptionField(TicketingInstanceApiConnection instance, Dictionary<string, object> data)
        {
            // The configured name is lower-cased, so a custom field name with capitals is sent in
            // lower case; an empty setting means the native description field.
            string descriptionFieldName = (string.IsNullOrEmpty(instance.DescriptionFieldName) ? DESCRIPTION_FIELDNAME : instance.DescriptionFieldName).ToLower();

            if (descriptionFieldName == DESCRIPTION_FIELDNAME)
                return data;

            // Both the description and work notes entries are taken out first, so that only the
            // remapped keys remain in the dictionary.
            var natvieDescriptionValue = string.Empty;
            if (data.ContainsKey(DESCRIPTION_FIELDNAME))
            {
                natvieDescriptionValue = data[DESCRIPTION_FIELDNAME].ToString();
                data.Remove(DESCRIPTION_FIELDNAME);
            }

            var workNotesValue = string.Empty;
            if (data.ContainsKey(WORKNOTES_FIELDNAME))
            {
                workNotesValue = data[WORKNOTES_FIELDNAME].ToString();
                data.Remove(WORKNOTES_FIELDNAME);
            }

            // With the work notes target the result has a single work_notes entry of description,
            // newline, then old notes. For example, "A" and "B" give "A\nB", and "A" with no notes
            // gives "A\n".
            if (descriptionFieldName == WORKNOTES_FIELDNAME)
            {
                // Description and work notes values are combined into the work notes field.
                data.Add(WORKNOTES_FIELDNAME, natvieDescriptionValue + "\n" + workNotesValue);
            }
            else
            {
                // Custom mapping description value to the configured field name.
                data.Add(descriptionFieldName, natvieDescriptionValue);
                //Re-add workNotesValue only if exists.
                if (!string.IsNullOrEmpty(workNotesValue))
                {
                    // Work notes are only put back when they were non-empty, so an empty entry is
                    // not sent to the custom-field layout.
                    data.Add(WORKNOTES_FIELDNAME, workNotesValue);
                }
            }

            return data;
        }

        /// <summary>
        /// Builds the update payload that appends text to an existing description. The combined
        /// text is capped, and the field is remapped last so the cap applies before any merge with
        /// work notes.
        /// </summary>
        private Dictionary<string, object> CreateDataUpdateDescripcion(TicketingInstanceApiConnection instance, string description, string additionalDescription, string workNotes)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();

            // The new text is appended right after the old description with no separator, and is
            // then capped as one string.
            description += additionalDescription;
            description = TruncateTTDescription(description);

            data.Add(DESCRIPTION_FIELDNAME, description);

            if (!string.IsNullOrEmpty(workNotes))
            {
                data.Add(WORKNOTES_FIELDNAME,workNotes);
            }

            data = MapDescriptionField(instance,data);

            return data;
        }

        /// <summary>
        /// An incident counts as active unless it has a Resolved_at or Closed_at later than SQL
        /// Server's minimum datetime, which stands for an unset timestamp.
        /// </summary>
        private bool IsIncidentActive(Incident incident)
        {
            return !(incident.Resolved_at > (DateTime)SqlDateTime.MinValue || incident.Closed_at > (DateTime)SqlDateTime.MinValue);
        }

        /// <summary>
        /// Turns a raw state value into its label, returning the raw value when no label matches. A
        /// null or empty list triggers a fresh GetIncidentStates call, so callers that pass null
        /// pay for a lookup on each call.
        /// </summary>
        private string GetStateIncidentDescription(string incidentStateId, List<IncidentState> incidentStates, TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            string incidentStateDescription = incidentStateId;
            if (incidentStates == null || incidentStates.Count() == 0)
            {
                incidentStates = GetIncidentStates(instance, allowNonPrefixedDecryption);
            }

            if (incidentStates != null
                && incidentStates.Exists(x => x.Id == incidentStateId))
            {
                // Find returns the first match, so with duplicate ids in the list the first label
                // wins.
                incidentStateDescription = incidentStates.Find(x => x.Id == incidentStateId).Description;
            }

            return incidentStateDescription;
        }

        /// <summary>
        /// Works like GetStateIncidentDescription, but for resolution codes, and falls back to the
        /// raw code.
        /// </summary>
        private string GetResolutionCodeDescription(string resolutionCodeId, List<IncidentResolutionCode> resolutionCodes, TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            string resolutionCodeDescription = resolutionCodeId;
            if (resolutionCodes == null || resolutionCodes.Count() == 0)
            {
                resolutionCodes = GetIncidentResolutionCodes(instance, allowNonPrefixedDecryption);
            }

            if (resolutionCodes != null
                && resolutionCodes.Exists(x => x.Id == resolutionCodeId))
            {
                resolutionCodeDescription = resolutionCodes.Find(x => x.Id == resolutionCodeId).Description;
            }

            return resolutionCodeDescription;
        }

        /// <summary>
        /// With a custom endpoint and two different accounts, the user lookup uses the
        /// open-incident account; otherwise it uses UserName.
        /// </summary>
        private string GetUserNameForSNInstance(TicketingInstanceApiConnection instance)
        {
            string userName = instance.UserName;
            if (!string.IsNullOrEmpty(instance.CustomEndPoint) && instance.UserName != instance.UserNameOpenIncident)
                userName = instance.UserNameOpenIncident;
            return userName;
        }

        /// <summary>
        /// Checks credentials and the user lookup, and returns a message string instead of
        /// throwing; every error, the exception path included, is reported in that string.
        /// </summary>
        public string TestConnection(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            try
            {
                var apiClient = new ServiceNowRestApiclient<SysUser>(instance, SysUser.SnowTableName, allowNonPrefixedDecryption);

                string userName = GetUserNameForSNInstance(instance);
                var query = GetQueryByUserName(userName);
                // The query is issued, and the second identical call's result is the one checked.
                var users = apiClient.GetByQuery(query);

                users = apiClient.GetByQuery(query);

                if (users.IsError)
                {
                    return $"Error: {users.StatusCode} - {users.ErrorMsg}";
                }
                // Zero matches is reported as an error; the message shows UserName even if the
                // lookup used the open-incident account.
                if (users.Result.Count < 1)
                {
                    return "Error: No user was found on " + instance.InstanceName + " with username " + instance.UserName;
                }

                var user = users.Result.First();

                // More than one matching user is also returned as an error, even though the lookup
                // methods below just warn and use the first match.
                if (users.Result.Count > 1)
                {
                    return "Error: Multiple users found with username " + instance.UserName + ", defaulting to first listed user with sys_id " + user.Sys_id;
                }

                return "Connection to the server succeeded.";
            }
            catch (Exception ex)
            {
                // Exceptions are logged with their stack trace and turned into the returned
                // message, so callers never see a throw from this method.
                Log.Error("Error ServiceNow Test Connection: " + instance.InstanceName + " - " + ex.Message, ex);
                return "Error ServiceNow Test Connection: " + instance.InstanceName + " - " + ex.Message;
            }
        }

        /// <summary>
        /// Resolves a sys_id for the given user name, and returns null on an API error, on no match
        /// or on any exception; with several matches it warns and takes the first.
        /// </summary>
        private string GetSysId_forUser(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, string userName)
        {
            try
            {
                var apiClient = new ServiceNowRestApiclient<SysUser>(instance, SysUser.SnowTableName, allowNonPrefixedDecryption);

                var query = GetQueryByUserName(userName);
                var users = apiClient.GetByQuery(query);

                if (users.IsError)
                {
                    Log.Error($"ITSM:  Error: {users.ErrorMsg}");
                    return null;
                }

                if (users.Result.Count < 1)
                {
                    Log.Error("No user was found on " + instance.InstanceName + " with username " + userName);
                    return null;
                }

                var user = users.Result.First();

                if (users.Result.Count > 1)
                {
                    Log.Warn("Multiple users found with username " + userName + ", defaulting to first listed user with sys_id " + user.Sys_id);
                }

                return user.Sys_id;
            }
            catch (Exception ex)
            {
                Log.Error("Error getting the ServiceNow setting instance: " + instance.InstanceName + " - " + ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Resolves the service account's sys_id. The query uses GetUserNameForSNInstance, and the
        /// userName argument only appears in log text. It returns null on no match or on an
        /// exception; with several matches it takes the first.
        /// </summary>
        private string GetSysId(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, string userName)
        {
            try
            {
                var apiClient = new ServiceNowRestApiclient<SysUser>(instance, SysUser.SnowTableName, allowNonPrefixedDecryption);

                string username = GetUserNameForSNInstance(instance);

                var query = GetQueryByUserName(username);
                var users = apiClient.GetByQuery(query);

                // The error branch is only reached when the result list is empty; a null response
                // or a null Result skips this block and fails at First, where the catch turns it
                // into null.
                if (users != null && users?.Result?.Count < 1)
                {
                    if (users.IsError)
                    {
                        Log.Error("Error getting username: " + users?.ErrorMsg);
                        return null;
                    }

                    Log.Error("No user was found on " + instance.InstanceName + " with username " + userName);
                    return null;
                }

                var user = users.Result.First();

                if (users.Result.Count > 1)
                {
                    Log.Warn("Multiple users found with username " + userName + ", defaulting to first listed user with sys_id " + user.Sys_id);
                }

                return user.Sys_id;
            }
            catch (Exception ex)
            {
                Log.Error("Error getting the ServiceNow setting instance: " + instance.InstanceName + " - " + ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// A public wrapper around GetSysId; null means the lookup failed, with details already
        /// logged.
        /// </summary>
        public string GetUserSysId(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            string sysId = GetSysId(instance, allowNonPrefixedDecryption, instance.UserName);
            return sysId;
        }

        /// <summary>
        /// Returns field labels and names for the instance's table, from the API or from a stored
        /// JSON schema when TableNameSchema is set.
        /// </summary>
        public List<TicketingTableFieldLabelName> GetTableFieldLabels(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            List<TicketingTableFieldLabelName> res;

            if (string.IsNullOrEmpty(instance.TableNameSchema))
            {
                var apiClient = new ServiceNowRestApiclient<IncidentSchemaRsp>(instance, instance.TableName, allowNonPrefixedDecryption);
                res = apiClient.GetTableFieldLabels();
            }
            else
            {
                res = new List<TicketingTableFieldLabelName>();

                try
                {
                    // The stored schema must be an object whose "result" array holds objects, each
                    // with "label" and "name" properties.
                    var omt = JObject.Parse(instance.TableNameSchema);

                    var items = (JArray)omt["result"];

                    foreach (var child in ((JToken)items).Children())
                    {
                        var properties = child.Children<JProperty>();
                        // A missing label or name property makes FirstOrDefault return null, and
                        // the Value access then throws; the catch below turns that into an empty
                        // list.
                        var label = properties.FirstOrDefault(x => x.Name == "label").Value.ToString();
                        var co = properties.FirstOrDefault(x => x.Name == "name").Value.ToString();

                        var ttfl = new TicketingTableFieldLabelName(label, co);

                        res.Add(ttfl);
                    }

                }
                catch (Exception ex)
                {
                    Log.Error($"ServiceNow Rest Api: Error parsing JsonFormat for Table Schema: {instance.TableNameSchema} - {ex.Message}", ex);
                    // On a parse failure the result is empty rather than partial; entries added
                    // before the failure are dropped.
                    return new List<TicketingTableFieldLabelName>();
                }
            }
            return res;
        }

        /// <summary>
        /// Returns impact choices from ServiceNow, or the static ImpactOptions when the call fails,
        /// yields nothing, or the instance or its name is null.
        /// </summary>
        public List<IncidentImpact> GetIncidentImpacts(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            List<IncidentImpact> impacts = new List<IncidentImpact>();

            try
            {
                if (instance != null && instance.InstanceName != null)
                {
                    // A missing sys_id is resolved and stored on the instance first; the lookup
                    // result is not checked, so a failed lookup leaves null and the fetch still
                    // runs.
                    if (instance.UserSysId == null || instance.UserSysId == UNKNOWN_SYSID_STRING)
                    {
                        instance.UserSysId = GetSysId(instance, allowNonPrefixedDecryption, instance.UserName);
                    }

                    var apiClient = new ServiceNowRestApiclient<Sys_choice>(instance, Sys_choice.SnowTableName, allowNonPrefixedDecryption);

                    impacts = apiClient.GetImpact();
                }
            }
            catch (Exception ex)
            {
                Log.Error("ServiceNow Rest Api: Error to GetImpact", ex);
            }

            // Exceptions are swallowed above, so this check is the only fallback path and always
            // gives a non-empty list.
            if (impacts == null || impacts.Count() == 0)
            {
                impacts = new List<IncidentImpact>();
                foreach (KeyValuePair<int, String> entry in ImpactOptions)
                {
                    impacts.Add(new IncidentImpact(entry.Key.ToString(), entry.Value));
                }
            }

            return impacts;
        }

        /// <summary>
        /// Mirrors GetIncidentImpacts for urgency, falling back to UrgencyOptions.
        /// </summary>
        public List<IncidentUrgency> GetIncidentUrgencies(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            List<IncidentUrgency> urgencies = new List<IncidentUrgency>();

            try
            {
                if (instance != null && instance.InstanceName != null)
                {
                    if (instance.UserSysId == null || instance.UserSysId == UNKNOWN_SYSID_STRING)
                    {
                        instance.UserSysId = GetSysId(instance, allowNonPrefixedDecryption, instance.UserName);
                    }

                    var apiClient = new ServiceNowRestApiclient<Sys_choice>(instance, Sys_choice.SnowTableName, allowNonPrefixedDecryption);

                    urgencies = apiClient.GetUrgency();
                }
            }
            catch (Exception ex)
            {
                Log.Error("ServiceNow Rest Api: Error to GetUrgency", ex);
            }

            if (urgencies == null || urgencies.Count() == 0)
            {
                urgencies = new List<IncidentUrgency>();
                foreach (KeyValuePair<int, String> entry in UrgencyOptions)
                {
                    urgencies.Add(new IncidentUrgency(entry.Key.ToString(), entry.Value));
                }
            }

            return urgencies;
        }

        /// <summary>
        /// Gets the available states according to a given instance.
        /// </summary>
        /// <param name="instance">The ticketing instance to which a connection is made (gets the user sys id).</param>
        /// <param name="allowNonPrefixedDecryption">A flag indicating whether it is okay to decrypt credentials by keyword 
        /// only.</param>
        public List<IncidentState> GetIncidentStates(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            // Resolves the state list in order: the StatesCodes XML override, then the ServiceNow
            // choice list, then the static defaults. The result is never empty.
            List<IncidentState> states = new List<IncidentState>();

            try
            {
                // The API is only called when no StatesCodes override exists, so a configured
                // override avoids a network call.
                if (instance != null && instance.InstanceName != null && String.IsNullOrEmpty(instance.StatesCodes))
                {
                    if (instance.UserSysId == null || instance.UserSysId == UNKNOWN_SYSID_STRING)
                    {
                        instance.UserSysId = GetSysId(instance, allowNonPrefixedDecryption, instance.UserName);
                    }

                    var apiClient = new ServiceNowRestApiclient<Sys_choice>(instance, Sys_choice.SnowTableName, allowNonPrefixedDecryption);

                    states = apiClient.GetStates(instance.TableName);
                }
            }
            catch (Exception ex)
            {
                Log.Error("ServiceNow Rest Api: Error to GetStates", ex);
            }

            if (!String.IsNullOrEmpty(instance.StatesCodes))
            {
                // StatesCodes holds sibling fragments such as
                // <state><value>1</value><label>New</label></state>; wrapping them in a root
                // element makes them one document. A state element missing value or label makes
                // this throw, and this parse is outside the try.
                var doc = XDocument.Parse($"<root>{instance.StatesCodes}</root>");
                states = doc.Descendants(STATE).Select(state => new IncidentState()
                {
                    Id = state.Element("value").Value.Trim(),
                    Description = state.Element("label").Value.Trim()
                }).ToList();
            }

            if (states == null || states.Count() == 0)
            {
                // Defaults are picked by table name: customer-service tables get
                // CustomerServiceDefaultStates, and every other table gets IncidentDefaultStates.
                states = new List<IncidentState>();
                // This check is case-insensitive, like the ToUpper checks elsewhere, so a
                // lower-case customer-service table name gets the customer-service defaults.
                if (instance.TableName.ToUpper().Contains(CUSTOMERSERVICE_TABLENAME))
                {
                    foreach (KeyValuePair<string, String> entry in CustomerServiceDefaultStates)
                        states.Add(new IncidentState(entry.Key, entry.Value));
                }
                else
                {
                    foreach (KeyValuePair<string, String> entry in IncidentDefaultStates)
                        states.Add(new IncidentState(entry.Key, entry.Value));
                }
            }

            return states;
        }

        /// <summary>
        /// Gets the available resolution codes according to a given instance. If none are returned, 
        /// a single "Undefined" IncidentResolutionCode will be returned.
        /// </summary>
        /// <param name="instance">The ticketing instance to which a connection is made (gets the user sys id).</param>
        public List<IncidentResolutionCode> GetIncidentResolutionCodes(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            // Resolves resolution codes in order: the CloseCodes XML override, then the choice
            // list, then a single "Undefined" entry. The result is never empty.
            List<IncidentResolutionCode> resolutioncodes = new List<IncidentResolutionCode>();

            if (instance != null && instance.InstanceName != null && String.IsNullOrEmpty(instance.CloseCodes))
            {
                if (instance.UserSysId == null || instance.UserSysId == UNKNOWN_SYSID_STRING)
                {
                    instance.UserSysId = GetSysId(instance, allowNonPrefixedDecryption, instance.UserName);
                }

                // The choice list is only fetched when a sys_id was obtained; unlike the impact
                // and urgency methods, a failed lookup skips the API call.
                if (instance.UserSysId != null)
                {
                    try
                    {
                        var apiClient = new ServiceNowRestApiclient<Sys_choice>(instance, Sys_choice.SnowTableName, allowNonPrefixedDecryption);

                        resolutioncodes = apiClient.GetResolutionCodes(instance.TableName);
                    }
                    catch (Exception ex)
                    {
                        Log.Error("ServiceNow Rest Api: Error to GetResolutionCodes", ex);
                    }
                }
            }

            if (!String.IsNullOrEmpty(instance.CloseCodes))
            {
                // CloseCodes holds fragments such as
                // <resolutioncode><value>x</value><label>y</label></resolutioncode>, parsed the
                // same way as StatesCodes.
                var doc = XDocument.Parse($"<root>{instance.CloseCodes}</root>");
                resolutioncodes = doc.Descendants("resolutioncode").Select(resolutioncode => new IncidentResolutionCode()
                {
                    Id = resolutioncode.Element("value").Value.Trim(),
                    Description = resolutioncode.Element("label").Value.Trim()
                }).ToList();
            }

            if (resolutioncodes == null || resolutioncodes.Count() == 0)
            {
                resolutioncodes = new List<IncidentResolutionCode> { new IncidentResolutionCode("Undefined", "Undefined") };
            }

            return resolutioncodes;
        }

        /// <summary>
        /// Runs the incremental sync read: refresh account ids, load label lists once, query by
        /// update time, then relabel each incident. SetInstanceSetting may throw or save the
        /// instance before any incident is read.
        /// </summary>
        public List<Incident> GetAllIncidentsToUpdate(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            instance = SetInstanceSetting(instance, allowNonPrefixedDecryption);

            // Both lists come back non-empty because of their fallbacks, so the per-incident
            // lookups below reuse them instead of calling the API again.
            var states = GetIncidentStates(instance, allowNonPrefixedDecryption);
            var resolutioncodes = GetIncidentResolutionCodes(instance, allowNonPrefixedDecryption);
            var apiClient = new ServiceNowRestApiclient<Incident>(instance, instance.TableName, allowNonPrefixedDecryption);
            var query = GetQueryByDate(instance);
            var incidents = apiClient.GetIncidents(query);

            // A null response gives an empty list.
            if (incidents == null)
                return new List<Incident>();

            var response = incidents.Result.ToList();

            for (int i = 0; i < response.Count; i++)
            {
                // State is overwritten in place with its label, so after this loop the raw state
                // code is no longer on the incident.
                response[i].State = GetStateIncidentDescription(response[i].State, states, instance, allowNonPrefixedDecryption);
                response[i].Active = IsIncidentActive(response[i]);
                // Customer-service records carry resolution_code instead of close_code, so the
                // label is copied into Close_code when only the resolution code is set.
                if (instance.TableName.ToUpper().Contains(CUSTOMERSERVICE_TABLENAME) &&
                    String.IsNullOrEmpty(response[i].Close_code) && !String.IsNullOrEmpty(response[i].Resolution_code))
                {
                    response[i].Close_code = GetResolutionCodeDescription(response[i].Resolution_code, resolutioncodes, instance, allowNonPrefixedDecryption);
                }
            }

            return response;
        }

        /// <summary>
        /// Fetches incidents by Selrifen id in batches of ten ids per query and applies the same
        /// relabelling as GetAllIncidentsToUpdate. Null or empty ids give an empty list.
        /// </summary>
        public List<Incident> GetAllIncidentsbySelrifenId(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, int[] selrifenIds)
        {
            instance = SetInstanceSetting(instance, allowNonPrefixedDecryption);

            var states = GetIncidentStates(instance, allowNonPrefixedDecryption);
            var resolutioncodes = GetIncidentResolutionCodes(instance, allowNonPrefixedDecryption);
            var apiClient = new ServiceNowRestApiclient<Incident>(instance, instance.TableName, allowNonPrefixedDecryption);
            List<Incident> lstIncidents = new List<Incident>();

            if (selrifenIds?.Length > 0)
            {
                // Each query holds at most ten ids; 25 ids become three queries of 10, 10 and 5.
                var selrifenIdsLentgth = 10;
                do
                {
                    var selrifenIdsToProcess = selrifenIds.Take(selrifenIdsLentgth).ToArray();
                    var query = GetQueryBySelrifenId(instance, selrifenIdsToProcess);
                    var incidents = apiClient.GetIncidents(query);
                    // Batches with an error or no result are skipped silently, so the returned
                    // list can be shorter than the ids asked for.
                    if ( incidents?.Result != null && incidents?.Result?.Count > 0 )
                        lstIncidents.AddRange(incidents?.Result?.ToList());

                    // The array is rebuilt without the processed ids, and the loop ends once it is
                    // empty.
                    selrifenIds = selrifenIds?.Skip(selrifenIdsLentgth).ToArray();
                } while (selrifenIds?.Length > 0);
            }

            

            for (int i = 0; i < lstIncidents.Count; i++)
            {
                lstIncidents[i].State = GetStateIncidentDescription(lstIncidents[i].State, states, instance, allowNonPrefixedDecryption);
                lstIncidents[i].Active = IsIncidentActive(lstIncidents[i]);
                if (instance.TableName.ToUpper().Contains(CUSTOMERSERVICE_TABLENAME) &&
                    String.IsNullOrEmpty(lstIncidents[i].Close_code) && !String.IsNullOrEmpty(lstIncidents[i].Resolution_code))
                {
                    lstIncidents[i].Close_code = GetResolutionCodeDescription(lstIncidents[i].Resolution_code, resolutioncodes, instance, allowNonPrefixedDecryption);
                }
            }

            return lstIncidents;
        }

        /// <summary>
        /// Returns the sys_ids of all non-closed records opened by the service account, or null on
        /// an API error, so callers can tell a failure from an empty list.
        /// </summary>
        public List<string> GetAllIncidentSysIdsByInstance(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            instance = SetInstanceSetting(instance, allowNonPrefixedDecryption);

            var query = GetQueryByUserSysId(instance);
            var apiClient = new ServiceNowRestApiclient<Incident>(instance, instance.TableName, allowNonPrefixedDecryption);
            // Only the sys_id column is requested.
            var incidents = apiClient.GetIncidentsBySysId(query, "sys_id");

            if (incidents == null || incidents.IsError)
            {
                return null;
            }

            return incidents.Result.Select(x => x.Sys_id).ToList();
        }




        /// <summary>
        /// Creates a record in instance.TableName and copies the server's id, number, state label,
        /// dates and assignment back into the same snowIncident, which is returned. Fields in data
        /// take precedence over generated ones.
        /// </summary>
        public TicketingIncident CreateIncident(TicketingIncident snowIncident, TicketingInstanceApiConnection instance, string cmdbConfigurationItem, bool allowNonPrefixedDecryption, Dictionary<string, object> data, bool testConnection = false)
        {
            if (instance.UserSysId == null || instance.UserSysId == UNKNOWN_SYSID_STRING)
            {
                instance.UserSysId = GetSysId(instance, allowNonPrefixedDecryption, instance.UserName);

                // The check runs again after the lookup, because GetSysId returns null on failure
                // and caller_id would otherwise be sent empty.
                if (instance.UserSysId == null || instance.UserSysId == UNKNOWN_SYSID_STRING)
                {
                    Log.Warn($"No valid user sys_id found on instance: {instance.InstanceName} for user: {instance.UserName}. No incident will be generated");
                    throw new Exception($"No valid user sys_id found on instance: {instance.InstanceName} for user:{instance.UserName}. Incident was not generated.");
                }
            }

            data = GetDataCreateIncident(instance, snowIncident, data, cmdbConfigurationItem);
            // Defaults are filled before the description is remapped, so the capped description is
            // the one that moves to a custom field.
            data = MapDescriptionField(instance, data);

            var apiClient = new ServiceNowRestApiclient<Incident>(instance, instance.TableName, allowNonPrefixedDecryption);
            var result = apiClient.CreateIncident(data);

            if (result.Result == null || result.IsError)
            {
                // In test mode the raw API error text is thrown without the prefix, so the test
                // can show it as it is.
                if (testConnection)
                {
                    throw new Exception(result?.ErrorMsg ?? "");
                }
                throw new Exception($"ITSM:  - ServiceNow API did not return a valid result, incident was not generated - {result?.ErrorMsg}.");
            }

            var f = result.Result;
            Log.Info($"ITSM:  - ServiceNow API: Incident Created {f.Number}");

            snowIncident.SysId = f.Sys_id;
            snowIncident.Number = f.Number;
            // Passing null makes the label lookup fetch the state list again for this one
            // incident.
            snowIncident.State = GetStateIncidentDescription(f.State, null, instance, allowNonPrefixedDecryption);
            snowIncident.Active = f.Active.ToString();
            // Opened_at is parsed with DateTime.Parse using the current culture, and fills both
            // the creation and the last-change times.
            snowIncident.CreatedDateTime = DateTime.Parse(f.Opened_at);
            snowIncident.LastChangeTime = DateTime.Parse(f.Opened_at);
            snowIncident.Category = f.Category;
            snowIncident.AssignmentGroup = f.Assignment_group_name;
            // First and last names are joined with two spaces.
            snowIncident.AssignedTo = f.Assigned_to_first_name + "  " + f.Assigned_to_last_name;
            snowIncident.TableName = instance.TableName;

            return snowIncident;
        }

        /// <summary>
        /// Appends text to a record's live description. The current record is read first, so the
        /// append goes after what ServiceNow holds now rather than the local copy. Fields from the
        /// response are then copied back into the passed incident.
        /// </summary>
        public TicketingIncident UpdateIncidentDescription(TicketingIncident incident, string additionalDescription, TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, string worknotes = null)
        {
            // The client targets the incident's own TableName, not the instance's table.
            var apiClient = new ServiceNowRestApiclient<Incident>(instance, incident.TableName, allowNonPrefixedDecryption);
            string incidentId = incident.SysId;
            string errorMessage = string.Empty;

            var incidentResult = apiClient.GetIncidentById(incidentId);
            
            // A missing record without an API error is treated as closed or gone: it is logged and
            // the incident is returned unchanged. An API error throws instead.
            if (incidentResult == null || incidentResult?.Result == null || incidentResult.IsError)
            {
                Log.Warn($"Incident with ID {incidentId} not found on instance {instance.InstanceName}. This may indicate that the incident was closed or otherwise resolved. Error: {incidentResult?.ErrorMsg}");
                if(incidentResult != null && incidentResult.IsError)
                {
                    errorMessage = $"ITSM:  - ServiceNow API did return an error getting the incident: {incidentResult?.ErrorMsg}";
                    Log.Error(errorMessage);
                    throw new Exception(errorMessage);
                }
                return incident;
            }

            var originalIncident = incidentResult.Result;
            var data = CreateDataUpdateDescripcion(instance, originalIncident.Description, additionalDescription, worknotes);

            // The update targets the sys_id read from the server, not the passed SysId.
            var result = apiClient.UpdateIncident(originalIncident.Sys_id, data);

            if (result.Result == null || result.IsError)
            {
                errorMessage = $"ITSM:  - ServiceNow API did not return a valid result, incident description was not updated. Error: {result?.ErrorMsg}";
                Log.Error(errorMessage);
                throw new Exception(errorMessage);
            }

            var f = result.Result;

            incident.Priority = f.Priority;
            incident.Urgency = f.Urgency;
            // Impact is filled from the returned Severity field.
            incident.Impact = f.Severity;
            incident.Description = f.Description;
            incident.ShortDescription = f.Short_description;
            incident.State = GetStateIncidentDescription(f.State, null, instance, allowNonPrefixedDecryption);
            incident.Active = f.Active.ToString();
            incident.LastChangeTime = f.Sys_updated_on;
            incident.Category = f.Category;
            incident.AssignmentGroup = f.Assignment_group_name;
            incident.AssignedTo = f.Assigned_to_first_name + "  " + f.Assigned_to_last_name;

            return incident;
        }

        /// <summary>
        /// Returns the full record as the canonical response. It returns null when the record is
        /// missing without an API error; an API error, or any other exception, is logged and
        /// rethrown.
        /// </summary>
        public ITicketingSystemCanonicalIncidentReponse GetIncident(TicketingIncident incident, TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            ServiceNowRestApiclient<ServiceNowFullIncidentResult> apiClient = new ServiceNowRestApiclient<ServiceNowFullIncidentResult>(instance, incident.TableName, allowNonPrefixedDecryption);
            string incidentId = incident.SysId;
            string errorMessage = string.Empty;

            try
            {
                RESTSingleResponse<ServiceNowFullIncidentResult> result = apiClient.GetFullIncidentById(incidentId);

                if (result == null || result.Result == null || result.Result == null || result.IsError)
                {
                    Log.Warn($"Incident with ID {incidentId} not found on instance {instance.InstanceName}. This may indicate that the incident was closed or otherwise resolved. Error: {result?.ErrorMsg}");
                    if (result != null && result.IsError)
                    {
                        errorMessage = $"ITSM:  - ServiceNow API did return an error getting the incident: {result?.ErrorMsg}";
                        Log.Error(errorMessage);
                        throw new Exception(errorMessage);
                    }
                    return null;
                }

                return result.Result;
            }
            catch (Exception ex)
            {
                Log.Error($"ITSM:  - Error retrieving incident {incidentId} from ServiceNow: {ex.Message}", ex);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// Builds the field set for closing one record. Entries go in this order: legacy resolution
        /// code, configured resolution fields, resolution note, then close state. A key added
        /// earlier is never overwritten by a later step.
        /// </summary>
        public Dictionary<string, object> GetDataCloseIncident(TicketingInstanceApiConnection instance, string closeDescription)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            // An empty close description falls back to a fixed automatic-close note.
            string msg =  String.IsNullOrEmpty(closeDescription) ? "AUTOMATICALLY CLOSED BY SELRIFEN" : closeDescription;
            
            // Deprecated by custom end points, used solely for backwards compatibility
            if (String.IsNullOrEmpty(instance.ResolutionFields) && instance.ResolutionCode != null)
            {
                // The legacy code goes to resolution_code on customer-service tables and to
                // close_code everywhere else.
                if (instance.TableName.ToUpper().Contains(CUSTOMERSERVICE_TABLENAME))
                {
                    data.Add(RESOLUTION_CODE, instance.ResolutionCode);
                }
                else
                {
                    data.Add(CLOSE_CODE, instance.ResolutionCode);
                }
            }
            
            if (!String.IsNullOrEmpty(instance.ResolutionFields))
            {
                // ResolutionFields is split on commas, so each piece must be a complete fragment
                // such as <field><fieldName>n</fieldName><fieldValue>v</fieldValue></field>; a
                // comma inside a value splits the fragment and makes its parse throw.
                var fieldSets = instance.ResolutionFields.Split(',').ToList();
                foreach (string fieldSet in fieldSets )
                {
                    var doc = XDocument.Parse($"<root>{fieldSet}</root>");
                    if(doc != null)
                    {
                        var field = new IncidentResolutionField();
                        // Only the first field element in each piece is used.
                        field = doc.Descendants("field").Select(element => new IncidentResolutionField()
                        {

                            FieldName = element.Element("fieldName").Value.Trim(),
                            FieldValue = element.Element("fieldValue").Value.Trim()
                        }).FirstOrDefault();
                        // When field names repeat, the first occurrence wins.
                        if(field != null && !data.ContainsKey(field.FieldName))
                            data.Add(field.FieldName, field.FieldValue);
                    }
                }
            }

            if (!string.IsNullOrEmpty(instance?.ResolutionNote)
                && !string.IsNullOrEmpty(msg) && !data.ContainsKey(instance.ResolutionNote))
            {
                // The close note is stored under the field named by ResolutionNote, and a
                // resolution field of the same name takes precedence.
                data.Add(instance.ResolutionNote ?? "", (msg ?? ""));
            }
            
            // The close state goes in last, and only when no resolution field has already set
            // state.
            if(!String.IsNullOrEmpty(instance?.StateCloseIncident) && !data.ContainsKey(STATE))
                data.Add(STATE, instance.StateCloseIncident);


            return data;
        }

        /// <summary>
        /// Closes incidents, and returns a list of closed incidents.
        /// </summary>
        /// <param name="incidentStates">Available ticketing system incident states</param>
        /// <param name="instance">Ticketing instance details</param>
        /// <param name="incidentsToClose">Incidents to close</param>
        /// <param name="allowNonPrefixedDecryption">Allow password fields to be intpreted as one of the supported ciphers</param>
        public List<Incident> CloseIncidents(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, List<IncidentState> incidentStates, List<TicketingIncident> incidentsToClose)
        {
            // Closes each record in turn and returns only the ones that closed successfully,
            // relabelled like synced incidents. A null or empty input returns an empty list
            // without calling the API.
            var closedIncidents = new List<Incident>();

            if (incidentsToClose?.Any() != true)
                return closedIncidents;

            Log.Info($"ITSM:  - Closing incidents for {instance.InstanceName} - Incidents to close:{incidentsToClose.Count}");

            // Resolution codes are loaded once for the whole batch.
            var resolutioncodes = GetIncidentResolutionCodes(instance, allowNonPrefixedDecryption);
            var apiClient = new ServiceNowRestApiclient<Incident>(instance, instance.TableName, allowNonPrefixedDecryption);


            foreach (var incident in incidentsToClose)
            {
                // Each incident's own Description is used as its close note, and the default note
                // applies when it is empty.
                var data = GetDataCloseIncident(instance, incident.Description);
                var result = apiClient.UpdateIncident(incident.SysId, data);

                // A failed update is logged and skipped, so one bad record doesn't stop the rest
                // of the batch.
                if (result.Result == null || result.IsError)
                {
                    Log.Error("ITSM:  - ServiceNow API did not return a valid result. Error: " + result.ErrorMsg);
                    continue;
                }

                var closed = result.Result;

                // When incidentStates is null or empty, each call here fetches the state list
                // again.
                closed.State = GetStateIncidentDescription(closed.State, incidentStates, instance, allowNonPrefixedDecryption);
                closed.Active = IsIncidentActive(closed);
                if (instance.TableName.ToUpper().Contains(CUSTOMERSERVICE_TABLENAME) &&
                    string.IsNullOrEmpty(closed.Close_code) && !String.IsNullOrEmpty(closed.Resolution_code))
                {
                    closed.Close_code = GetResolutionCodeDescription(closed.Resolution_code, resolutioncodes, instance, allowNonPrefixedDecryption);
                }

                closedIncidents.Add(closed);
            }

            return closedIncidents;

        }


        /// <summary>
        /// Determines if a TicketingSystemCanonicalIncidentResponse object is resolved or not.
        /// </summary>
        public bool IsIncidentActive(ITicketingSystemCanonicalIncidentReponse incident, TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            // Only full ServiceNow results can be judged; any other implementation, or null, is
            // reported as not active.
            ServiceNowFullIncidentResult incidentObj = incident as ServiceNowFullIncidentResult;

            if (incidentObj == null)
            {
                return false;
            }

            // Active means neither timestamp holds a date later than SQL Server's minimum
            // datetime; blank values count as unset, and Convert.ToDateTime throws on text it
            // cannot parse.
            return (((!string.IsNullOrWhiteSpace(incidentObj?.ResolvedAt?.Value) && Convert.ToDateTime(incidentObj.ResolvedAt.Value) > (DateTime)SqlDateTime.MinValue)) 
                || ((!string.IsNullOrWhiteSpace(incidentObj?.ClosedAt?.Value)) && Convert.ToDateTime(incidentObj.ClosedAt.Value) > (DateTime)SqlDateTime.MinValue)) ? false : true;
        }
    }
}
