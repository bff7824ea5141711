/*
 * Serves script-callable web methods that configure connections to external ticketing systems, and
 * test those connections or query them for lookup lists. The form's many fields go through
 * GetInstanceApiConnection, which checks the XML code lists, encrypts the password, takes the id,
 * password and timestamps from the selected grid row when editing, and then checks the table
 * schema with a remote call. Each web method passes the resulting connection object to
 * ClientExecutorHolder.Holder.Client to test it, read lists from it, or add or update it. Add and
 * update also reject a display name that another active instance already uses.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Web.Services;
using System.Web.SessionState;
using System.Xml.Linq;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using Common.Crypto;
using Entities;

namespace TormeVan
{
    public partial class SelrifenUI : ScriptingWebService, IReadOnlySessionState, IRequiresSessionState
    {
        /// <summary>
        /// Returns true for null or empty input and also for any well-formed text with no state
        /// elements. For other input it returns false if parsing fails or if any state element
        /// lacks a value or label child, because Element returns null and .Value then throws inside
        /// the try. The list it builds is only a check and is never stored.
        /// </summary>
        private static bool ValidateStatesCodes(string statesCodes)
        {
            bool result = true;
            if (!string.IsNullOrEmpty(statesCodes))
            {
                try
                {
                    // The text is wrapped in a synthetic root so several top-level elements parse
                    // as one document. For example,
                    // "<state><value>1</value><label>New</label></state><state>…</state>" is a
                    // fragment that would not parse on its own.
                    XDocument root = XDocument.Parse("<root>" + statesCodes + "</root>");

                    // Example: "<state><value>1</value></state>" has no label element, so this
                    // projection throws and the method returns false.
                    List<global::Entities.TicketingSystem.IncidentState> list = root.Descendants("state").Select(state => new global::Entities.TicketingSystem.IncidentState
                    {
                        Id = state.Element("value").Value.Trim(),
                        Description = state.Element("label").Value.Trim()
                    }).ToList();
                }
                catch (Exception)
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Works the same way as ValidateStatesCodes but looks for resolutioncode elements. Null or
        /// empty input passes. Malformed XML, or a resolutioncode element without both value and
        /// label children, makes it return false.
        /// </summary>
        private static bool ValidateCloseCodes(string closeCodes)
        {
            bool result = true;
            if (!string.IsNullOrEmpty(closeCodes))
            {
                try
                {
                    // The synthetic root lets a list of sibling resolutioncode elements parse as a
                    // single document.
                    XDocument root = XDocument.Parse("<root>" + closeCodes + "</root>");

                    List<global::Entities.TicketingSystem.IncidentResolutionCode> list = root.Descendants("resolutioncode").Select(state => new global::Entities.TicketingSystem.IncidentResolutionCode
                    {
                        Id = state.Element("value").Value.Trim(),
                        Description = state.Element("label").Value.Trim()
                    }).ToList();
                }
                catch (Exception)
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// An empty schema is accepted without contacting the ticketing system. Otherwise the
        /// instance is asked for its incident fields, and any exception or an empty field list
        /// counts as invalid. The check therefore needs the remote system to be reachable with the
        /// credentials already set on the instance.
        /// </summary>
        private static bool ValidateTableNameSchema(global::Entities.TicketingInstanceApiConnection ticketingInstance)
        {
            if (string.IsNullOrEmpty(ticketingInstance.TableNameSchema)) return true;
            try
            {
                // The field list is not kept; only its count and whether the call succeeds matter
                // here.
                List<TicketingTableFieldLabelName> incidentFields = ClientExecutorHolder.Holder.Client.GetIncidentFieldsForInstance(ticketingInstance);
                if (incidentFields.Count <= 0)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shared by every web method that takes form values: it turns the loose parameters into
        /// one connection object or throws an Exception whose message describes the problem. The
        /// XML checks run before any object is built. In edit mode the selected grid row supplies
        /// the id, stored password, user sys id and last update time. The schema check runs last so
        /// that the remote call uses those merged values. The action string is compared exactly
        /// with "edit"; any other value, including "add", skips the grid row.
        /// </summary>
        private static global::Entities.TicketingInstanceApiConnection GetInstanceApiConnection(Guid windowGuid, GridState grid, string name, string display_name, int typeticketingsystem, string sn_table_name, string username, string password, int defaultImpact, int defaultUrgency, int failureThreshold, string primaryAffectedService, string companyName, string companyId, string clientId, string publicKey, string privateKey, int is_https, int is_oauth, int port_number, int api_port_number, string stateOpenIncident, string stateCloseIncident, string resolutionCode, string resolutionNote, string custom_endpoint, string description_fieldname, int allowCloseIncident, int conditionCloseIncident, string statesListAllowCloseIncident, int successBackupDaysCloseIncident, int successBackupHoursCloseIncident, int maxNumFailuresDetail, int syncIncidentSystem, string usernameOpenIncident, string statesCodes, string closeCodes, string tablename_schema, string selrifen_id_fieldname, string selrifen_id_prefix, int retryRequest, int retryInterval, int utcTimeZone, string custom_endlinecharacter, int security_protocol, int use_proxyserver, string proxyserver_host, string proxyserver_port, string action)
        {
            if (!ValidateStatesCodes(statesCodes))
            {
                throw new Exception("States codes field has an invalid XML format");
            }
            if (!ValidateCloseCodes(closeCodes))
            {
                throw new Exception("Close codes field has an invalid XML format");
            }
            // The switch is read once so that both Encrypt calls in this method use the same
            // hashing mode.
            bool useSHA256Encryption = FeatureSwitchHelper.IsFeatureSwitchEnabled("EnableSHA256Encryption");
            global::Entities.TicketingInstanceApiConnection ticketingInstance = new global::Entities.TicketingInstanceApiConnection
            {
                InstanceName = name,
                DisplayName = display_name,
                TypeIntegration = typeticketingsystem,
                TableName = sn_table_name,
                UserName = username,
                Password = AESEncryption.Encrypt(password, ClientExecutorHolder.Holder.Client.GetEncryptionKey("911rem"), useSHA256Encryption),
                InstanceStatus = "active",
                DefaultImpact = defaultImpact,
                DefaultUrgency = defaultUrgency,
                FailureThreshold = failureThreshold,
                PrimaryAffectedService = primaryAffectedService,
                CompanyName = companyName,
                CompanyId = companyId,
                ClientId = clientId,
                PrivateKey = privateKey,
                PublicKey = publicKey,
                IsHTTPS = is_https == 1,
                IsOAuth = is_oauth == 1,
                PortNumber = port_number,
                APIPortNumber = api_port_number,
                StateOpenIncident = stateOpenIncident,
                StateCloseIncident = stateCloseIncident,
                ResolutionCode = resolutionCode,
                ResolutionNote = resolutionNote,
                CustomEndPoint = custom_endpoint,
                DescriptionFieldName = description_fieldname,
                AllowCloseIncident = allowCloseIncident == 1,
                ConditionCloseIncident = conditionCloseIncident,
                StatesListAllowCloseIncident = statesListAllowCloseIncident,
                SuccessBackupDaysCloseIncident = successBackupDaysCloseIncident,
                SuccessBackupHoursCloseIncident = successBackupHoursCloseIncident,
                MaxNumFailuresDetail = maxNumFailuresDetail,
                SyncWithIncidentSystem = syncIncidentSystem,
                UserNameOpenIncident = usernameOpenIncident,
                SelrifenIdFieldName = selrifen_id_fieldname ?? "u_selrifen_id",
                SelrifenIdPrefix = selrifen_id_prefix,
                StatesCodes = statesCodes,
                CloseCodes = closeCodes,
                TableNameSchema = tablename_schema,
                RetryRequest = retryRequest,
                RetryInterval = retryInterval,
                UTCTimeZone = utcTimeZone == 1, //true for utc, false for local
                CustomEndLineCharacter = custom_endlinecharacter,
                SecurityProtocol = security_protocol,
                UseProxyServer = use_proxyserver,
                ProxyServerHost = proxyserver_host,
                ProxyServerPort = proxyserver_port,
            };
            if (action == "edit")
            {
                // First throws InvalidOperationException when the grid has no selected row, so an
                // edit needs a selection. Only the first selected row is used.
                SQLiteDataReader item = GetSelectedRows(grid).First<SQLiteDataReader>();
                int id = item.GetInt32(item.GetOrdinal("snow_instance_api_connection_id"));
                DateTime lastUpdated = item.GetDateTime(item.GetOrdinal("Last Updated Time"));
                // A DBNull user sys id becomes an empty string instead of throwing.
                string userSysId = !item.IsDBNull(item.GetOrdinal("user_sys_id")) ? item.GetString(item.GetOrdinal("user_sys_id")) : "";
                // An empty password on edit means "keep the current one": the value from the row's
                // password column is used as stored, without encrypting it again. A non-empty
                // password is encrypted again from the plain parameter, which gives the same input
                // as the initializer above.
                if (string.IsNullOrEmpty(password))
                {
                    password = !item.IsDBNull(item.GetOrdinal("password")) ? item.GetString(item.GetOrdinal("password")) : "";
                }
                else
                {
                    password = AESEncryption.Encrypt(password, ClientExecutorHolder.Holder.Client.GetEncryptionKey("911rem"), useSHA256Encryption);
                }
                // The grid id lets UpdateTicketingInstance leave out the record's own entry when
                // it looks for duplicate names.
                ticketingInstance.InstanceId = id;
                ticketingInstance.Password = password;
                ticketingInstance.UserSysId = userSysId;
                ticketingInstance.LastCheckDateTime = lastUpdated;
            }

            // This runs after the edit merge, so the remote field lookup uses the row's password
            // when the form left it empty.
            if (!ValidateTableNameSchema(ticketingInstance))
            {
                throw new Exception("Table Schema invalid Json format. Format must have: Result: [ {label: label name, name: fieldname}]");
            }

            return ticketingInstance;
        }


        /// <summary>
        /// Builds the connection from the unsaved form values and runs one of two remote tests,
        /// returning its text result as JSON of the form {"result": ...}. Sync is forced to 1
        /// whatever the form says, and errors from building or checking the connection reach the
        /// caller as exceptions.
        /// </summary>
        [WebMethod]
        public string TestCreateIncident(Guid windowGuid, GridState grid, string name, string display_name, int typeticketingsystem, string sn_table_name, string username, string usernameOpenIncident, string password, int defaultImpact, int defaultUrgency, int failureThreshold, string primaryAffectedService, string companyName, string companyId, string clientId, string publicKey, string privateKey, int is_https, int is_oauth, int port_number, int api_port_number, string state_openincident, string state_closeincident, string resolution_code, string resolution_note, string custom_endpoint, string description_fieldname, int allow_closeincident, int condition_closeincident, string stateslist_allowcloseincident, int success_backupdays_closeincident, int success_backuphours_closeincident, int maxnum_failures_detail, string states_codes, string close_codes, string tablename_schema, string action, string selrifen_id_fieldname, string selrifen_id_prefix, int retryRequest, int retryInterval, int utcTimeZone, string custom_endlinecharacter, int security_protocol, int use_proxyserver, string proxyserver_host, string proxyserver_port, int only_testConnection)
        {
            global::Entities.TicketingInstanceApiConnection ticketingInstance = GetInstanceApiConnection(windowGuid, grid, name, display_name, typeticketingsystem, sn_table_name, username, password, defaultImpact, defaultUrgency, failureThreshold, primaryAffectedService, companyName, companyId, clientId, publicKey, privateKey, is_https, is_oauth, port_number, api_port_number, state_openincident, state_closeincident, resolution_code, resolution_note, custom_endpoint, description_fieldname, allow_closeincident, condition_closeincident, stateslist_allowcloseincident, success_backupdays_closeincident, success_backuphours_closeincident, maxnum_failures_detail, 1, usernameOpenIncident, states_codes, close_codes, tablename_schema, selrifen_id_fieldname, selrifen_id_prefix, retryRequest, retryInterval, utcTimeZone, custom_endlinecharacter, security_protocol, use_proxyserver, proxyserver_host, proxyserver_port, action);

            string result_api = string.Empty;
            // Mapping as written: only_testConnection equal to 0 calls TestTicketingConnection,
            // and any other value calls TestCreateIncident.
            if (only_testConnection == 0)
            {
                result_api = ClientExecutorHolder.Holder.Client.TestTicketingConnection(ticketingInstance);
            }
            else {
                result_api = ClientExecutorHolder.Holder.Client.TestCreateIncident(ticketingInstance);
            }


            var data = new Dictionary<string, string>();
            data["result"] = result_api;

            return JsonUtils.ToJSON((object)data, true);
        }

        /// <summary>
        /// Lists the supported ticketing system types, sorted by their description text.
        /// </summary>
        [WebMethod]
        public static List<TypeIntegrationTicketingSystem> getListTicketingSystem()
        {
            return ClientExecutorHolder.Holder.Client.GetListTypeIntegrationTicketingSystem().OrderBy(x => x.Description_Ticketingsystem).ToList();
        }

        /// <summary>
        /// Returns the same type list as getListTicketingSystem but in the order the client gives,
        /// without sorting.
        /// </summary>
        [WebMethod]
        public static List<TypeIntegrationTicketingSystem> getListStatesTicketingSystem()
        {
            return ClientExecutorHolder.Holder.Client.GetListTypeIntegrationTicketingSystem().ToList();
        }

        /// <summary>
        /// Only the type is set on a fresh connection object, with no credentials, host or grid
        /// row. The impacts the client returns can therefore depend only on the type passed in.
        /// </summary>
        [WebMethod]
        public static List<IncidentImpact> getListImpactsTicketingSystem(int typeticketingsystem)
        {
            global::Entities.TicketingInstanceApiConnection ticketingInstance = new global::Entities.TicketingInstanceApiConnection
            {
                TypeIntegration = typeticketingsystem,
            };
            return ClientExecutorHolder.Holder.Client.GetIncidentImpacts(ticketingInstance).ToList();
        }

        /// <summary>
        /// Builds the full connection from the form, passing sync as 1 and username as the
        /// open-incident user, and returns the urgencies the client reports for it. A failed XML or
        /// schema check throws before the lookup.
        /// </summary>
        [WebMethod]
        public static List<IncidentUrgency> getListUrgenciesTicketingSystem(Guid windowGuid, GridState grid, string name, string display_name, int typeticketingsystem, string sn_table_name, string username, string password, int defaultImpact, int defaultUrgency, int failureThreshold, string primaryAffectedService, string companyName, string companyId, string clientId, string publicKey, string privateKey, int is_https, int is_oauth, int port_number, int api_port_number, string state_openincident, string state_closeincident, string resolution_code, string resolution_note, string custom_endpoint, string description_fieldname, int allow_closeincident, int condition_closeincident, string stateslist_allowcloseincident, int success_backupdays_closeincident, int success_backuphours_closeincident, int maxnum_failures_detail, string states_codes, string close_codes, string tablename_schema, string selrifen_id_fieldname, string selrifen_id_prefix, int retryRequest, int retryInterval, int utcTimeZone, string custom_endlinecharacter, int security_protocol, int use_proxyserver, string proxyserver_host, string proxyserver_port, string action)
        {
            global::Entities.TicketingInstanceApiConnection ticketingInstance = GetInstanceApiConnection(windowGuid, grid, name, display_name, typeticketingsystem, sn_table_name, username, password, defaultImpact, defaultUrgency, failureThreshold, primaryAffectedService, companyName, companyId, clientId, publicKey, privateKey, is_https, is_oauth, port_number, api_port_number, state_openincident, state_closeincident, resolution_code, resolution_note, custom_endpoint, description_fieldname, allow_closeincident, condition_closeincident, stateslist_allowcloseincident, success_backupdays_closeincident, success_backuphours_closeincident, maxnum_failures_detail, 1, username, states_codes, close_codes, tablename_schema, selrifen_id_fieldname, selrifen_id_prefix, retryRequest, retryInterval, utcTimeZone, custom_endlinecharacter, security_protocol, use_proxyserver, proxyserver_host, proxyserver_port, action);

            return ClientExecutorHolder.Holder.Client.GetIncidentUrgencies(ticketingInstance).ToList();
        }

        /// <summary>
        /// Uses the same form-to-connection path as the urgency lookup and returns the incident
        /// states the client reads for that connection, in the client's order.
        /// </summary>
        [WebMethod]
        public static List<IncidentState> getListIncidentStates(Guid windowGuid, GridState grid, string name, string display_name, int typeticketingsystem, string sn_table_name, string username, string password, int defaultImpact, int defaultUrgency, int failureThreshold, string primaryAffectedService, string companyName, string companyId, string clientId, string publicKey, string privateKey, int is_https, int is_oauth, int port_number, int api_port_number, string state_openincident, string state_closeincident, string resolution_code, string resolution_note, string custom_endpoint, string description_fieldname, int allow_closeincident, int condition_closeincident, string stateslist_allowcloseincident, int success_backupdays_closeincident, int success_backuphours_closeincident, int maxnum_failures_detail, string states_codes, string close_codes, string tablename_schema, string selrifen_id_fieldname, string selrifen_id_prefix, int retryRequest, int retryInterval, int utcTimeZone, string custom_endlinecharacter, int security_protocol, int use_proxyserver, string proxyserver_host, string proxyserver_port, string action)
        {
            global::Entities.TicketingInstanceApiConnection ticketingInstance = GetInstanceApiConnection(windowGuid, grid, name, display_name, typeticketingsystem, sn_table_name, username, password, defaultImpact, defaultUrgency, failureThreshold, primaryAffectedService, companyName, companyId, clientId, publicKey, privateKey, is_https, is_oauth, port_number, api_port_number, state_openincident, state_closeincident, resolution_code, resolution_note, custom_endpoint, description_fieldname, allow_closeincident, condition_closeincident, stateslist_allowcloseincident, success_backupdays_closeincident, success_backuphours_closeincident, maxnum_failures_detail, 1, username, states_codes, close_codes, tablename_schema, selrifen_id_fieldname, selrifen_id_prefix, retryRequest, retryInterval, utcTimeZone, custom_endlinecharacter, security_protocol, use_proxyserver, proxyserver_host, proxyserver_port, action);

            List<IncidentState> states = ClientExecutorHolder.Holder.Client.GetIncidentStates(ticketingInstance).ToList();

            return states;
        }

        /// <summary>
        /// Builds the connection from the form the same way as the other lookups and returns the
        /// resolution codes the client reads for it, without sorting.
        /// </summary>
        [WebMethod]
        public static List<IncidentResolutionCode> getListIncidentResolutionCodes(Guid windowGuid, GridState grid, string name, string display_name, int typeticketingsystem, string sn_table_name, string username, string password, int defaultImpact, int defaultUrgency, int failureThreshold, string primaryAffectedService, string companyName, string companyId, string clientId, string publicKey, string privateKey, int is_https, int is_oauth, int port_number, int api_port_number, string state_openincident, string state_closeincident, string resolution_code, string resolution_note, string custom_endpoint, string description_fieldname, int allow_closeincident, int condition_closeincident, string stateslist_allowcloseincident, int success_backupdays_closeincident, int success_backuphours_closeincident, int maxnum_failures_detail, string states_codes, string close_codes, string tablename_schema, string selrifen_id_fieldname, string selrifen_id_prefix, int retryRequest, int retryInterval, int utcTimeZone, string custom_endlinecharacter, int security_protocol, int use_proxyserver, string proxyserver_host, string proxyserver_port, string action)
        {
            global::Entities.TicketingInstanceApiConnection ticketingInstance = GetInstanceApiConnection(windowGuid, grid, name, display_name, typeticketingsystem, sn_table_name, username, password, defaultImpact, defaultUrgency, failureThreshold, primaryAffectedService, companyName, companyId, clientId, publicKey, privateKey, is_https, is_oauth, port_number, api_port_number, state_openincident, state_closeincident, resolution_code, resolution_note, custom_endpoint, description_fieldname, allow_closeincident, condition_closeincident, stateslist_allowcloseincident, success_backupdays_closeincident, success_backuphours_closeincident, maxnum_failures_detail, 1, username, states_codes, close_codes, tablename_schema, selrifen_id_fieldname, selrifen_id_prefix, retryRequest, retryInterval, utcTimeZone, custom_endlinecharacter, security_protocol, use_proxyserver, proxyserver_host, proxyserver_port, action);

            List<IncidentResolutionCode> incidentResolutionCodes = ClientExecutorHolder.Holder.Client.GetIncidentResolutionCodes(ticketingInstance).ToList();

            return incidentResolutionCodes;
        }

        /// <summary>
        /// Reads the instance's incident fields and returns copies sorted by label, with each label
        /// followed by its field name in brackets. For example, label "Priority" with name
        /// "priority" becomes "Priority [priority]". Only FieldLabel and FieldName are set on the
        /// copies.
        /// </summary>
        [WebMethod]
        public static List<TicketingTableFieldLabelName> getListInstanceStaticFields(Guid windowGuid, GridState grid, string name, string display_name, int typeticketingsystem, string sn_table_name, string username, string password, int defaultImpact, int defaultUrgency, int failureThreshold, string primaryAffectedService, string companyName, string companyId, string clientId, string publicKey, string privateKey, int is_https, int is_oauth, int port_number, int api_port_number, string state_openincident, string state_closeincident, string resolution_code, string resolution_note, string custom_endpoint, string description_fieldname, int allow_closeincident, int condition_closeincident, string stateslist_allowcloseincident, int success_backupdays_closeincident, int success_backuphours_closeincident, int maxnum_failures_detail, string states_codes, string close_codes, string tablename_schema, string selrifen_id_fieldname, string selrifen_id_prefix, int retryRequest, int retryInterval, int utcTimeZone, string custom_endlinecharacter, int security_protocol, int use_proxyserver, string proxyserver_host, string proxyserver_port, string action)
        {
            global::Entities.TicketingInstanceApiConnection ticketingInstance = GetInstanceApiConnection(windowGuid, grid, name, display_name, typeticketingsystem, sn_table_name, username, password, defaultImpact, defaultUrgency, failureThreshold, primaryAffectedService, companyName, companyId, clientId, publicKey, privateKey, is_https, is_oauth, port_number, api_port_number, state_openincident, state_closeincident, resolution_code, resolution_note, custom_endpoint, description_fieldname, allow_closeincident, condition_closeincident, stateslist_allowcloseincident, success_backupdays_closeincident, success_backuphours_closeincident, maxnum_failures_detail, 1, username, states_codes, close_codes, tablename_schema, selrifen_id_fieldname, selrifen_id_prefix, retryRequest, retryInterval, utcTimeZone, custom_endlinecharacter, security_protocol, use_proxyserver, proxyserver_host, proxyserver_port, action);

            // When a table schema is set, the same client call has already run once inside the
            // schema check, so the fields are fetched twice.
            List<TicketingTableFieldLabelName> fields = ClientExecutorHolder.Holder.Client.GetIncidentFieldsForInstance(ticketingInstance);
            var newList = new List<TicketingTableFieldLabelName>();

            // OrderBy uses the default string comparer for the current culture, and it is a stable
            // sort, so equal labels keep their source order.
            foreach (var field in fields.OrderBy(f => f.FieldLabel))
            {
                newList.Add(new TicketingTableFieldLabelName() { FieldLabel = field.FieldLabel + " [" + field.FieldName + "]", FieldName = field.FieldName });
            }

            return newList;
        }

        /// <summary>
        /// Creates a new instance from the form. The action is fixed to "add", so no grid row is
        /// read and the password always comes from the parameter. Building and checking the
        /// connection happen first. Then the display name is compared by exact, case-sensitive
        /// equality against all active instances, and a match throws before anything is saved.
        /// </summary>
        [WebMethod]
        public void AddTicketingInstance(Guid windowGuid, GridState grid, string name, string display_name, int typeticketingsystem, string sn_table_name, string username, string password, int defaultImpact, int defaultUrgency, int failureThreshold, string primaryAffectedService, string companyName, string companyId, string clientId, string publicKey, string privateKey, int is_https, int is_oauth, int port_number, int api_port_number, string state_openincident, string state_closeincident, string resolution_code, string resolution_note, string custom_endpoint, string description_fieldname, int allow_closeincident, int condition_closeincident, string stateslist_allowcloseincident, int success_backupdays_closeincident, int success_backuphours_closeincident, int maxnum_failures_detail, int syncIncidentSystem, string usernameOpenIncident, string states_codes, string close_codes, string selrifen_id_fieldname, string selrifen_id_prefix, string tablename_schema, int retryRequest, int retryInterval, int utcTimeZone, string custom_endlinecharacter, int security_protocol, int use_proxyserver, string proxyserver_host, string proxyserver_port)
        {
            global::Entities.TicketingInstanceApiConnection ticketingInstance = GetInstanceApiConnection(windowGuid, grid, name, display_name, typeticketingsystem, sn_table_name, username, password, defaultImpact, defaultUrgency, failureThreshold, primaryAffectedService, companyName, companyId, clientId, publicKey, privateKey, is_https, is_oauth, port_number, api_port_number, state_openincident, state_closeincident, resolution_code, resolution_note, custom_endpoint, description_fieldname, allow_closeincident, condition_closeincident, stateslist_allowcloseincident, success_backupdays_closeincident, success_backuphours_closeincident, maxnum_failures_detail, syncIncidentSystem, usernameOpenIncident, states_codes, close_codes, tablename_schema, selrifen_id_fieldname, selrifen_id_prefix, retryRequest, retryInterval, utcTimeZone, custom_endlinecharacter, security_protocol, use_proxyserver, proxyserver_host, proxyserver_port, "add");

            List<TicketingInstanceApiConnection> instances = ClientExecutorHolder.Holder.Client.GetAllActiveTicketingInstances().ToList();

            // Only active instances are searched, so a display name used by an inactive instance
            // does not block the add.
            int countInstanceNameSerched = instances == null ? 0 : instances.Count(x => x.DisplayName == display_name);

            if (countInstanceNameSerched > 0)
            {
                throw new Exception("There is another active instance with the same Instance Name");
            }

            ClientExecutorHolder.Holder.Client.AddTicketingInstance(ticketingInstance);
        }

        /// <summary>
        /// Each item's id holds an XML fragment. It must contain at least one field element, and
        /// the first of those must have fieldName and fieldValue children. Otherwise First throws
        /// InvalidOperationException, or .Value on a missing child throws, and the exception goes
        /// to the caller. The raw fragment text is returned, not the parsed name and value, in
        /// input order.
        /// </summary>
        private List<string> GetResolutionFields_XML(List<IncidentResolutionRsp> dataResolutionFields)
        {
            List<string> retValues = new List<string>();

            foreach (var resolutionField in dataResolutionFields)
            {
                var strXmlResolutionfield = resolutionField.id;
                // Wrapping in a root lets a fragment with several sibling field elements parse.
                // Only the first one is checked.
                XDocument root = XDocument.Parse($"<root>{strXmlResolutionfield}</root>");
                var fieldList = root.Descendants("field").Select(field => new IncidentResolutionField
                {
                    FieldName = field.Element("fieldName").Value.Trim(),
                    FieldValue = field.Element("fieldValue").Value.Trim()
                }).First();
                // Parse either returns a document or throws, so when this line is reached the else
                // branch runs.
                if (root == null)
                {
                    throw new Exception("Resolution fields are invalid");
                }
                else
                {
                    retValues.Add(strXmlResolutionfield);
                }
            }

            return retValues;
        }

        /// <summary>
        /// Saves changes to the instance chosen in the grid. The action is fixed to "edit", so the
        /// grid row supplies the id and, when the password is empty, the stored password.
        /// Resolution fields, if given, are checked and stored as one comma-joined string. The
        /// duplicate name check then leaves out the record's own id, and only after that is the
        /// update sent.
        /// </summary>
        [WebMethod]
        public void UpdateTicketingInstance(Guid windowGuid, GridState grid, string name, string display_name, int typeticketingsystem, string sn_table_name, string username, string password, int defaultImpact, int defaultUrgency, int failureThreshold, string primaryAffectedService, string companyName, string companyId, string clientId, string publicKey, string privateKey, int is_https, int is_oauth, int port_number, int api_port_number, string state_openincident, string state_closeincident, string resolution_code, string resolution_note, string custom_endpoint, string description_fieldname, int allow_closeincident, int condition_closeincident, string stateslist_allowcloseincident, int success_backupdays_closeincident, int success_backuphours_closeincident, int maxnum_failures_detail, int syncIncidentSystem, string usernameOpenIncident, string states_codes, string close_codes, string tablename_schema, string selrifen_id_fieldname, string selrifen_id_prefix, List<IncidentResolutionRsp> dataResolutionFields, int retryRequest, int retryInterval, int utcTimeZone, string custom_endlinecharacter, int security_protocol, int use_proxyserver, string proxyserver_host, string proxyserver_port)
        {
            global::Entities.TicketingInstanceApiConnection SnowInstance = GetInstanceApiConnection(windowGuid, grid, name, display_name, typeticketingsystem, sn_table_name, username, password, defaultImpact, defaultUrgency, failureThreshold, primaryAffectedService, companyName, companyId, clientId, publicKey, privateKey, is_https, is_oauth, port_number, api_port_number, state_openincident, state_closeincident, resolution_code, resolution_note, custom_endpoint, description_fieldname, allow_closeincident, condition_closeincident, stateslist_allowcloseincident, success_backupdays_closeincident, success_backuphours_closeincident, maxnum_failures_detail, syncIncidentSystem, usernameOpenIncident, states_codes, close_codes, tablename_schema, selrifen_id_fieldname, selrifen_id_prefix, retryRequest, retryInterval, utcTimeZone, custom_endlinecharacter, security_protocol, use_proxyserver, proxyserver_host, proxyserver_port, "edit");

            // A null or empty list skips this block, so ResolutionFields is not assigned here in
            // that case.
            if (dataResolutionFields?.Count > 0)
            {
                var lstStrFields = GetResolutionFields_XML(dataResolutionFields);
                SnowInstance.ResolutionFields = String.Join(",", lstStrFields);
            }

            List<TicketingInstanceApiConnection> instances = ClientExecutorHolder.Holder.Client.GetAllActiveTicketingInstances().ToList();

            // The record's own id is left out, so saving without renaming does not collide with
            // itself. Another active instance with the same display name still throws.
            int countInstanceNameSerched = instances == null ? 0 : instances.Count(x => x.InstanceId != SnowInstance.InstanceId && x.DisplayName == display_name);

            if (countInstanceNameSerched > 0)
            {
                throw new Exception("There is another active instance with the same Instance Name");
            }

            ClientExecutorHolder.Holder.Client.UpdateTicketingInstance(SnowInstance);
        }
    }
}
