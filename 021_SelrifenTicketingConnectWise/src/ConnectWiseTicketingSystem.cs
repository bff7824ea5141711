/*
 * Connects the generic ticketing interface to ConnectWise. Nearly every operation builds a fresh
 * ConnectWiseRestApiClient from the instance connection settings and talks to ConnectWise through
 * it. The instance also carries shared state: CreateIncident stores the serialized company list in
 * TableNameSchema, and GetDataCreateIncident later reads it to turn company names into
 * identifiers. Creating a ticket flattens caller data into ConnectWise's nested JSON shape before
 * posting it. Syncing and closing both use the same resolved-state list, which GetResolvedStates
 * derives from the configured StatesCodes XML and the StateCloseIncident id list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using Newtonsoft.Json;
using Common;
using Selrifen.Ticketing.Common;
using Entities.Enums;
using TicketingSystem = Entities.TicketingSystem;
using System.Xml.Linq;

namespace Selrifen.Ticketing.ConnectWise
{
    public class ConnectWiseTicketingSystem<T> : Common.ITicketingSystem<T>
    {
        /// <summary>
        /// Wraps the configured user name in double quotes inside the enteredBy conditions used by
        /// the sync queries.
        /// </summary>
        private const String quote = "\"";
        private const String OnPremCodeBase = "v4_6_release";
        private const String ConnectWiseTSM = "ConnectWise:";

        #region Fields customized by Configuration
        /// <summary>
        /// Field keys shared by the label listing and the create payload builder, with their
        /// display labels and the JSON property each nested field is sent under.
        /// </summary>
        public static class Const
        {
            public const string CompanyFieldName = "company";
            public const string SiteNameFieldName = "siteName";
            public const string CountryFieldName = "country";
            public const string DepartmentFieldName = "department";
            public const string LocationFieldName = "location";
            public const string ServiceLocationFieldName = "serviceLocation";
            public const string ContactNameFieldName = "contactName";
            public const string BoardFieldName = "board";
            public const string TypeFieldName = "type";
            public const string SubTypeFieldName = "subType";
            public const string TeamFieldName = "team";
            public const string OwnerFieldName = "owner";

            /// <summary>
            /// Listed as labels only; GetDataCreateIncident does not wrap these, so their values
            /// reach the API unchanged.
            /// </summary>
            public static readonly Dictionary<String, String> ConnectWiseStaticFieldsOneLevel = new Dictionary<string, string> {
                { SiteNameFieldName,"Site Name" }, { ContactNameFieldName, "Contact Name" }
            };

            /// <summary>
            /// Each key here must also be in ConnectWiseStaticJsonName, because
            /// GetDataCreateIncident looks it up with the indexer, which throws for a missing key.
            /// </summary>
            public static readonly Dictionary<String, String> ConnectWiseStaticFieldsMultiLevel = new Dictionary<string, string> {
                { CompanyFieldName, "Company" }, { BoardFieldName, "Board" }, { CountryFieldName, "Country" }, {DepartmentFieldName, "Department"},
                { LocationFieldName, "Location" }, { OwnerFieldName, "Owner Identifier" }, { ServiceLocationFieldName, "Service Location" },
                { TeamFieldName , "Team" } , { TypeFieldName, "Type" }, { SubTypeFieldName, "Subtype" }
            };
            /// <summary>
            /// Property used inside the nested object, so a company value becomes {"identifier":
            /// ...} and a board value becomes {"name": ...}.
            /// </summary>
            public static readonly Dictionary<String, String> ConnectWiseStaticJsonName = new Dictionary<string, string> {
                { CompanyFieldName, "identifier" }, { BoardFieldName, "name" }, { CountryFieldName, "name" }, {DepartmentFieldName, "name"},
                { LocationFieldName, "name" }, { OwnerFieldName, "identifier" }, { ServiceLocationFieldName, "name" }, { TeamFieldName , "name" },
                { TypeFieldName, "name" }, { SubTypeFieldName, "name" }
            };

            public static readonly Dictionary<Int32, String> ImpactOptions = new Dictionary<Int32, String>
            {
                {1,"1 - High" },{2,"2 - Medium" },{3,"3 - Low" }
            };

            public static readonly Dictionary<Int32, String> UrgencyOptions = new Dictionary<Int32, String>
            {
                {1,"1 - High" },{2,"2 - Medium" },{3,"3 - Low" }
            };
            #endregion
        }

        /// <summary>
        /// Builds the conditions for tickets entered by the configured user and updated no earlier
        /// than one day before the last check, so consecutive windows overlap. The invariant
        /// culture keeps the slashes in yyyy/MM/dd from being replaced by a locale date separator.
        /// </summary>
        private static string GetQueryByDate(Entities.TicketingInstanceApiConnection instance)
        {
            var previousDay = instance.LastCheckDateTime.AddDays(-1);
            var dayAsString = previousDay.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
            return $"enteredBy={quote}{instance.UserName}{quote} and _info/lastUpdated >=[{dayAsString}]";
        }

        /// <summary>
        /// Posts an internal note that is also flagged as a detail description, and returns the new
        /// note id. A response that carries an error code makes it throw, so callers either let the
        /// error propagate or catch it per ticket.
        /// </summary>
        int AddNote(int ticketId, ConnectWiseRestApiClient connectWiseRestApiClient, Boolean allowNonPrefixedDecryption, string description, bool isResolutionNote)
        {
            var noteData = new Dictionary<String, Object> {
                { "ticketId", ticketId },
                { "text", description },
                { "internalFlag", true },
                { "detailDescriptionFlag", true },
                { "internalAnalysisFlag", false }
            };
            // Only CloseIncidents passes true here; UpdateIncidentDescription always adds a plain
            // note.
            if (isResolutionNote) noteData.Add("resolutionFlag", true);

            TicketNoteRsp ticketRsp = connectWiseRestApiClient.AddNoteToTicket(ticketId, noteData);

            // A non-null Code is treated as an API error body, not a created note.
            if (ticketRsp.Code != null)
            {
                throw new Exception($"ConnectWiseAPI did not return a valid result, note was not added: Error: {ticketRsp.Code} - {ticketRsp.Message}");
            }

            return ticketRsp.Id;
        }

        /// <summary>
        /// Uses the first note the API returns as the resolution note. A null or empty list yields
        /// an empty TicketNoteRsp whose Text is null, which the caller turns into an empty string.
        /// </summary>
        TicketNoteRsp GetResolutionNote(TicketingInstanceApiConnection connectWiseInstance, Boolean allowNonPrefixedDecryption, int ticketId)
        {
            var connectWiseRestApiClient = new ConnectWiseRestApiClient(connectWiseInstance);
            List<TicketNoteRsp> noteList = connectWiseRestApiClient.GetTicketNotes(ticketId);
            if (noteList != null && noteList?.Count() > 0)
            {
                return noteList[0];
            }
            return new TicketNoteRsp();
        }

        /// <summary>
        /// Keeps the caller's incident if one is given, and only takes the summary as
        /// ShortDescription when it must create a new one. The numeric ticket id fills both SysId
        /// and Number, which later calls parse back with Int32.Parse.
        /// </summary>
        Entities.TicketingIncident MapToTicketIncident(Entities.TicketingIncident incident, TicketRsp ticket)
        {
            if (incident == null)
            {
                incident = new TicketingIncident();
                incident.ShortDescription = ticket.Summary;
            }
            incident.SysId = ticket.Id.ToString();
            incident.Number = ticket.Id.ToString();
            incident.State=ticket.Status.Name;
            incident.Active = "true";
            incident.CreatedDateTime = ticket.Info.DateEntered;
            incident.LastChangeTime = ticket.Info.LastUpdated;
            incident.Category = ticket.RecordType;
            incident.AssignmentGroup = String.Empty;
            incident.AssignedTo = String.Empty;
            return incident;
        }

        /// <summary>
        /// TableNameSchema holds the JSON array written by GetCompanies; a null instance or an
        /// empty schema gives an empty list.
        /// </summary>
        private List<CompanyRsp> ParseCompanies(TicketingInstanceApiConnection connectWiseInstance)
        {
            List<CompanyRsp> companies = new List<CompanyRsp>();
            if (!String.IsNullOrEmpty(connectWiseInstance?.TableNameSchema))
                companies = JsonConvert.DeserializeObject<List<CompanyRsp>>(connectWiseInstance.TableNameSchema);

            return companies;
        }

        /// <summary>
        /// Fetches companies 1000 per page (id, identifier and name only) until a page comes back
        /// null or empty, and returns them as JSON. With 2300 companies, pages 1 to 3 return 1000,
        /// 1000 and 300, and page 4 comes back empty, so four requests are made. Returns an empty
        /// string when there are none, which TestConnection reports as an error.
        /// </summary>
        public string GetCompanies(TicketingInstanceApiConnection connectWiseInstance)
        {
            var connectWiseRestApiClient = new ConnectWiseRestApiClient(connectWiseInstance);

            var companyList = new List<CompanyRsp>();
            var page = 1;
            while (page != 0)
            {
                Dictionary<string, string> filter = new Dictionary<string, string>
                {
                    { "pagesize", "1000" },
                    { "page", page.ToString() },
                    { "fields", "id,identifier,name" }
                };

                var pageList = connectWiseRestApiClient.GetCompanies(filter);
                if (pageList == null || pageList?.Count() == 0) page = 0;
                else
                {
                    companyList.AddRange(pageList);
                    page++;
                }
            }
            if (!companyList.Any()) return String.Empty;

            return JsonConvert.SerializeObject(companyList);
        }

        /// <summary>
        /// Mutates and returns the caller's dictionary. It fills summary, priority and company
        /// defaults, merges work notes into initialDescription, then rewrites each flat multi-level
        /// field value into the nested object ConnectWise expects.
        /// </summary>
        public Dictionary<string, Object> GetDataCreateIncident(TicketingInstanceApiConnection connectWiseInstance, Entities.TicketingIncident incident, Dictionary<string, Object> data, string cmdbConfigurationItem = null)
        {
            // True when company was filled from CompanyId just above. That value is already
            // nested, so the loop below must skip it instead of wrapping its string form again.
            var isCompanyFromDictionary = false;

            if (!data.ContainsKey("summary"))
            {
                // A summary longer than 100 characters is cut to its first 100; a shorter one is
                // sent whole.
                data.Add("summary", incident.ShortDescription.Length <= 100 ? incident.ShortDescription : incident.ShortDescription.Substring(0, 100));
            }
            if (!data.ContainsKey("priority"))
            {
                var priority = new Dictionary<string, Object>();
                priority.Add("id", connectWiseInstance.DefaultUrgency);
                data.Add("priority", priority);
            }
            if (!data.ContainsKey("company"))
            {
                var company = new Dictionary<string, Object>();
                company.Add("identifier", connectWiseInstance.CompanyId);
                data.Add("company", company);
                isCompanyFromDictionary = true;
            }

            // work_notes is not a ConnectWise field, so it is taken out of the payload and carried
            // into the description text instead.
            var workNotes = String.Empty;
            const string workNotesField = "work_notes";
            const string detailedDescription = "initialDescription";
            if (data.ContainsKey(workNotesField))
            {
                if (data.TryGetValue(workNotesField, out var value))
                {
                    workNotes = value.ToString();
                    data.Remove(workNotesField);
                }
            }

            // An initialDescription supplied by the caller overrides the incident's Description.
            // The key is removed and then re-added with the merged text, because Add throws on a
            // duplicate key. Example: "Disk full" plus work notes "Checked" becomes "Disk
            // full\nChecked".
            var initialDescription = incident.Description;
            if (data.ContainsKey(detailedDescription))
            {
                if (data.TryGetValue(detailedDescription, out var value))
                {
                    initialDescription = value.ToString();
                }
                data.Remove(detailedDescription);
            }
            if (!String.IsNullOrEmpty(workNotes)) initialDescription += ($"\n{workNotes}");
            data.Add(detailedDescription, initialDescription);

            // Example: data["board"] = "Service" is replaced with data["board"] = {"name":
            // "Service"}. Keys absent from data are left untouched.
            foreach (var field in Const.ConnectWiseStaticFieldsMultiLevel)
            {
                if (field.Key.Equals(Const.CompanyFieldName) & isCompanyFromDictionary) continue;
                if (data.ContainsKey(field.Key))
                {
                    if (data.TryGetValue(field.Key, out var value))
                    {
                        string strName = value.ToString();
                        // Removed before the nested value is added under the same key, since Add
                        // would otherwise throw.
                        data.Remove(field.Key);
                        Dictionary<string, object> fieldData = new Dictionary<string, object>();
                        var jsonField = Const.ConnectWiseStaticJsonName[field.Key];

                        // A company is supplied by display name and must be sent by identifier, so
                        // it is looked up in the cached list with an exact, case-sensitive match
                        // on Name.
                        if (field.Key.Equals(Const.CompanyFieldName))
                        {
                            List<CompanyRsp> companies = ParseCompanies(connectWiseInstance);

                            strName = companies?.Find((x) => x.Name.Equals(strName))?.Identifier;
                            // If there is no match, or the cache is empty, the ticket falls back
                            // to the default CompanyId and a warning is logged.
                            if (String.IsNullOrEmpty(strName))
                            {
                                strName = connectWiseInstance.CompanyId;
                                Log.Warn($"ConnectWise API: It was not possible to get CompanyId related to the company name {value.ToString()}. Set Company for the ticket with the Default Value {connectWiseInstance.CompanyId}");
                            }
                        }

                        fieldData.Add(jsonField, strName);
                        data.Add(field.Key, fieldData);
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Reports the outcome as a message string instead of throwing; any exception is logged and
        /// returned as text. Priorities are checked first, then companies are fetched, and only
        /// after that is a single error-shaped priority entry turned into its error message.
        /// </summary>
        public String TestConnection(TicketingInstanceApiConnection connectWiseInstance, Boolean allowNonPrefixedDecryption)
        {
            try
            {
                var connectWiseRestApiClient = new ConnectWiseRestApiClient(connectWiseInstance);

                List<PriorityRsp> priorities = connectWiseRestApiClient.GetPriorities();
                if (!priorities.Any())
                {
                    return "Error: there is no possible to get Priorities check roles in your ConnectWise instance.";
                }
                var companyList = GetCompanies(connectWiseInstance);
                if (String.IsNullOrEmpty(companyList))
                {
                    return "Error: there is no possible to get Companies check roles in your ConnectWise instance.";
                }
                if (priorities.Count() == 1 && priorities[0].IsError())
                {
                    return priorities[0].ErrorMessage();
                }
            }
            catch (Exception ex)
            {
                var message = $"ConnectWise API: An error occurred: {ex.Message}";
                Log.Error(message, ex);
                return message;
            }
            return "Connection to the server succeeded.";
        }

        /// <summary>
        /// The configured user name serves as the user identity, and it is the same value the
        /// enteredBy filters use.
        /// </summary>
        public String GetUserSysId(TicketingInstanceApiConnection connectWiseInstance, Boolean allowNonPrefixedDecryption)
        {
            return connectWiseInstance.UserName;
        }

        /// <summary>
        /// Returns twelve labels: the two one-level fields followed by the ten multi-level fields,
        /// each pairing its display label with its field key.
        /// </summary>
        public List<TicketingTableFieldLabelName> GetTableFieldLabels(TicketingInstanceApiConnection instance, Boolean allownon)
        {
            List<TicketingTableFieldLabelName> labels = new List<TicketingTableFieldLabelName>();

            foreach (var item in Const.ConnectWiseStaticFieldsOneLevel)
            {
                labels.Add(new TicketingTableFieldLabelName(item.Value, item.Key));
            }

            foreach (var item in Const.ConnectWiseStaticFieldsMultiLevel)
            {
                labels.Add(new TicketingTableFieldLabelName(item.Value, item.Key));
            }

            return labels;
        }

        /// <summary>
        /// Impacts come from the fixed three-entry table, with each key converted to a string id.
        /// </summary>
        public List<Entities.TicketingSystem.IncidentImpact> GetIncidentImpacts(TicketingInstanceApiConnection connectWiseInstance, Boolean allowNonPrefixedDecryption)
        {
            List<Entities.TicketingSystem.IncidentImpact> impacts = new List<TicketingSystem.IncidentImpact>();

            foreach (var item in Const.ImpactOptions)
            {
                impacts.Add(new TicketingSystem.IncidentImpact(item.Key.ToString(), item.Value));
            }

            return impacts;
        }

        /// <summary>
        /// Urgencies are the live ConnectWise priorities, using the priority id as the urgency id.
        /// With no InstanceName, or if the request fails (the error is logged), the list is empty.
        /// </summary>
        public List<TicketingSystem.IncidentUrgency> GetIncidentUrgencies(TicketingInstanceApiConnection connectWiseInstance, Boolean allowNonPrefixedDecryption)
        {
            List<TicketingSystem.IncidentUrgency> urgencies = new List<TicketingSystem.IncidentUrgency>();
            if (!String.IsNullOrEmpty(connectWiseInstance.InstanceName))
            {
                try
                {
                    ConnectWiseRestApiClient connectWiseRestApiClient = new ConnectWiseRestApiClient(connectWiseInstance);
                    //getting potential urgency options
                    List<PriorityRsp> priorities = connectWiseRestApiClient.GetPriorities();
                    foreach (PriorityRsp priorityRsp in priorities)
                    {
                        urgencies.Add(new Entities.TicketingSystem.IncidentUrgency() { Id = priorityRsp.Id.ToString(), Description = priorityRsp.Name });
                    }
                }
                catch (Exception ex)
                {
                    Log.Error($"ConnectWise Rest Api: Error to GetPriorities", ex);
                }
            }

            // Sorted by priority name, not by id.
            List<Entities.TicketingSystem.IncidentUrgency> orderedList = urgencies.OrderBy((x) => x.Description).ToList();

            return orderedList;
        }

        /// <summary>
        /// StatesCodes is an XML fragment of repeated
        /// &lt;state&gt;&lt;value/&gt;&lt;label/&gt;&lt;/state&gt; elements, so it is wrapped in a
        /// root element to make it parse as one document. For example,
        /// &lt;state&gt;&lt;value&gt;5&lt;/value&gt;&lt;label&gt;Closed&lt;/label&gt;&lt;/state&gt;
        /// gives Id "5" and Description "Closed".
        /// </summary>
        public List<TicketingSystem.IncidentState> GetIncidentStates(TicketingInstanceApiConnection connectWiseInstance, Boolean allowNonPrefixedDecryption)
        {
            List<TicketingSystem.IncidentState> states = new List<TicketingSystem.IncidentState>();

            if (!String.IsNullOrEmpty(connectWiseInstance.StatesCodes))
            {
                var doc = XDocument.Parse(@"<root>" + connectWiseInstance.StatesCodes + "</root>");
                states = doc.Descendants("state")
                      .Select((state) => new TicketingSystem.IncidentState()
                      {
                          Id = state.Element("value").Value.Trim(),
                          Description = state.Element("label").Value.Trim()
                      })
                      .ToList();
            }

            // A null or empty result falls back to a single "1"/"New" state.
            if (!states?.Any() ?? true)
                states = new List<TicketingSystem.IncidentState>() { new TicketingSystem.IncidentState("1", "New") };

            return states;
        }

        public List<TicketingSystem.IncidentResolutionCode> GetIncidentResolutionCodes(TicketingInstanceApiConnection connectWiseInstance, Boolean allowNonPrefixedDecryption)
        {
            List<TicketingSystem.IncidentResolutionCode> resolutions = new List<TicketingSystem.IncidentResolutionCode>() { new TicketingSystem.IncidentResolutionCode("1", "Undefined") };

            return resolutions;
        }

        /// <summary>
        /// StateCloseIncident is a comma-separated list of state ids. Entries are lowercased but
        /// not trimmed, and each must equal a state Id exactly. For states 1 New, 5 Closed and 6
        /// Resolved with "5,6", the result is ["closed", "resolved"]. When only the single fallback
        /// state exists, the result is empty.
        /// </summary>
        private List<String> GetResolvedStates(TicketingInstanceApiConnection connectWiseInstance, Boolean allowNonPrefixedDecryption)
        {
            List<Entities.TicketingSystem.IncidentState> states = GetIncidentStates(connectWiseInstance, allowNonPrefixedDecryption);
            List<string> resolvedStates = new List<string>();
            if (states?.Count > 1 && !string.IsNullOrEmpty(connectWiseInstance.StateCloseIncident))
            {
                List<string> stateClose = connectWiseInstance.StateCloseIncident.ToLower().Split(',').ToList();
                resolvedStates = states.Where((x) => stateClose.Any((y) => { return x.Id == y; })).Select((i) => i.Description.ToLower()).ToList();
            }
            return resolvedStates;
        }

        /// <summary>
        /// Pages through this user's recently updated tickets, 100 per page with a reduced field
        /// list, until a page comes back null or empty. The resolved-state list is computed once
        /// for all of them. Each resolved ticket is marked inactive, its state becomes the close
        /// code, and its first note becomes the close notes, which costs one extra request per
        /// resolved ticket.
        /// </summary>
        public List<Selrifen.Ticketing.Common.Incident> GetAllIncidentsToUpdate(TicketingInstanceApiConnection connectWiseInstance, Boolean allowNonPrefixedDecryption)
        {
            var connectWiseRestApiClient = new ConnectWiseRestApiClient(connectWiseInstance);
            List<Selrifen.Ticketing.Common.Incident> output = new List<Selrifen.Ticketing.Common.Incident>();
            var ticketRspList = new List<TicketRsp>();
            var query = GetQueryByDate(connectWiseInstance);
            var fields = "id,status/name,status/id,summary,recordType,priority,severity,impact,closedDate,dateResolved,initialResolution,_info/dateEntered,_info/lastUpdated";

            var page = 1;
            while (page != 0)
            {
                Dictionary<string, string> filter = new Dictionary<string, string>
                {
                    { "pagesize", "100" },
                    { "page", page.ToString() },
                    { "conditions", query },
                    { "fields", fields }
                };

                var pageList = connectWiseRestApiClient.GetTickets(filter);
                if (pageList == null || pageList?.Count() == 0) page = 0;
                else
                {
                    ticketRspList.AddRange(pageList);
                    page++;
                }
            }

            var resolvedStates = GetResolvedStates(connectWiseInstance, allowNonPrefixedDecryption);

            foreach (TicketRsp ticketRsp in ticketRspList)
            {
                var incident = ticketRsp.ToIncident(resolvedStates, connectWiseInstance.StateCloseIncident);
                if (ticketRsp.Status.IsResolved(resolvedStates, connectWiseInstance.StateCloseIncident))
                {
                    incident.Active = false;
                    incident.Close_code = incident.State;
                    // Number must be numeric here, because Int32.Parse throws otherwise and ends
                    // the whole sync.
                    var resolutionNote = GetResolutionNote(connectWiseInstance, allowNonPrefixedDecryption, Int32.Parse(incident.Number));
                    incident.Close_notes = resolutionNote?.Text ?? String.Empty;
                }
                output.Add(incident);
            }

            return output;
        }

        /// <summary>
        /// Collects the ids of every ticket entered by the configured user, with no date limit,
        /// 1000 per page. The loop ends only through the return when a page comes back null or
        /// empty.
        /// </summary>
        public List<string> GetAllIncidentSysIdsByInstance(TicketingInstanceApiConnection connectWiseInstance, Boolean allowNonPrefixedDecryption)
        {
            List<string> output = new List<string>();
            var connectWiseRestApiClient = new ConnectWiseRestApiClient(connectWiseInstance);
            var page = 1;

            while (page != 0)
            {
                Dictionary<string, string> filter = new Dictionary<string, string>
                {
                    { "pagesize", "1000" },
                    { "page", page.ToString() },
                    { "conditions", $"enteredBy={quote}{connectWiseInstance.UserName}{quote}" },
                    { "fields", "id" }
                };

                var ticketRspList = connectWiseRestApiClient.GetTickets(filter);
                if (ticketRspList == null || ticketRspList.Count == 0) return output;

                output.AddRange(ticketRspList.Select(x => x.Id.ToString()).ToList());
                page++;
            }

            return output;
        }

        /// <summary>
        /// Loads the company cache into the caller's instance object if it is empty, so that
        /// company names in data can be mapped. An empty result leaves the cache empty, and the
        /// companies are fetched again on the next call. For a test connection the raw API error is
        /// thrown; otherwise it is wrapped with context.
        /// </summary>
        public TicketingIncident CreateIncident(TicketingIncident snowIncident, TicketingInstanceApiConnection connectWiseInstance, string cmdbConfigurationItem, Boolean allowNonPrefixedDecryption, Dictionary<string, object> data, bool testConnection = false)
        {
            ConnectWiseRestApiClient connectWiseRestApiClient = new ConnectWiseRestApiClient(connectWiseInstance);
            if (String.IsNullOrEmpty(connectWiseInstance.TableNameSchema)) { connectWiseInstance.TableNameSchema = GetCompanies(connectWiseInstance); }
            data = GetDataCreateIncident(connectWiseInstance, snowIncident, data);

            TicketRsp ticketRsp = connectWiseRestApiClient.CreateTicket(data);

            if (ticketRsp.Code != null)
            {
                var message = ticketRsp.GetErrorMessage();
                if (testConnection)
                {
                    throw new Exception(message);
                }
                throw new Exception($"ConnectWise API did not return a valid result, incident was not generated. Error {message}");
            }

            Log.Info($"ConnectWise API: Incident Created {ticketRsp.Id}");
            snowIncident = MapToTicketIncident(snowIncident, ticketRsp);

            return snowIncident;
        }

        /// <summary>
        /// Adds the text as a plain note, then appends it to the local Description with no
        /// separator ("A" + "B" gives "AB"). If AddNote throws, the local Description is left
        /// unchanged.
        /// </summary>
        public Entities.TicketingIncident UpdateIncidentDescription(TicketingIncident incident, string additionalDescription, TicketingInstanceApiConnection connectWiseInstance, Boolean allowNonPrefixedDecryption, string worknotes = null)
        {
            ConnectWiseRestApiClient connectWiseRestApiClient = new ConnectWiseRestApiClient(connectWiseInstance);

            int noteId = AddNote(Int32.Parse(incident.Number), connectWiseRestApiClient, allowNonPrefixedDecryption, additionalDescription, false);
            incident.Description += (additionalDescription);
            return incident;
        }

        /// <summary>
        /// Returns null without any request when the id is empty or not an integer.
        /// </summary>
        private TicketRsp GetTicketById(ConnectWiseRestApiClient connectWiseRestApiClient, string ticketId)
        {
            int id = 0;
            if (String.IsNullOrEmpty(ticketId) || !Int32.TryParse(ticketId, out id))
                return null;

            return connectWiseRestApiClient.GetTicketyById(id);
        }

        /// <summary>
        /// Closes each ticket by looking it up by SysId, adding the incident Description as a
        /// resolution note, and sending the close payload. Missing tickets and per-ticket failures
        /// are logged and skipped. If the close request throws, the note has already been added.
        /// The method returns null instead of an empty list when nothing was closed.
        /// </summary>
        public List<Selrifen.Ticketing.Common.Incident> CloseIncidents(TicketingInstanceApiConnection connectWiseInstance, Boolean allowNonPrefixedDecryption, List<TicketingSystem.IncidentState> incidentStates, List<TicketingIncident> incidentsToClose)
        {
            List<Selrifen.Ticketing.Common.Incident> closeList = new List<Selrifen.Ticketing.Common.Incident>();
            ConnectWiseRestApiClient connectWiseRestApiClient = new ConnectWiseRestApiClient(connectWiseInstance);
            var resolvedStates = GetResolvedStates(connectWiseInstance, allowNonPrefixedDecryption);

            // The first resolved state, in StatesCodes order and lowercased, is used as the target
            // status; with none configured, each ticket keeps its current status name.
            String closeState = resolvedStates.Count() > 0 ? resolvedStates[0] : string.Empty;

            foreach (Entities.TicketingIncident incident in incidentsToClose)
            {
                TicketRsp connectWiseTicketRsp = GetTicketById(connectWiseRestApiClient, incident.SysId);
                if (connectWiseTicketRsp == null || connectWiseTicketRsp.TicketNotFound())
                {
                    Log.Error($"ConnectWise API: ticketId {incident.SysId} Not Found {connectWiseTicketRsp?.Code} - {connectWiseTicketRsp?.Message}");
                    continue;
                }
                try
                {
                    // Set on the fetched ticket before GetDataToCloseTicket runs, because that
                    // method copies Status.Name into the payload.
                    connectWiseTicketRsp.Status.Name = string.IsNullOrEmpty(closeState) ? connectWiseTicketRsp.Status.Name : closeState;
                    Dictionary<string, object> data = GetDataToCloseTicket(connectWiseTicketRsp);
                    // The lookup uses SysId while the note uses Number; MapToTicketIncident sets
                    // both to the same ticket id.
                    int noteId = AddNote(Int32.Parse(incident.Number), connectWiseRestApiClient, allowNonPrefixedDecryption, incident.Description, true);
                    connectWiseTicketRsp = connectWiseRestApiClient.CloseTicket(connectWiseTicketRsp.Id, data);
                    closeList.Add(connectWiseTicketRsp.ToIncident(resolvedStates, connectWiseInstance.StateCloseIncident));
                }
                catch (Exception ex)
                {
                    Log.Error($"ConnectWise API: Error Closing ticketId {incident.SysId} {ex.Message}", ex);
                }
            }
            return closeList == null || closeList.Count() == 0 ? null : closeList;
        }

        /// <summary>
        /// Rebuilds the update payload from the fetched ticket: status and board by name, priority
        /// and team by id, company by identifier. A ticket without Priority, Board, Company or Team
        /// throws here, and that failure is caught per ticket in CloseIncidents.
        /// </summary>
        private Dictionary<string, object> GetDataToCloseTicket(TicketRsp ticket)
        {
            var data = new Dictionary<string, object>();
            data.Add("id", ticket.Id);
            data.Add("summary", ticket.Summary);
            data.Add("status", new Dictionary<string, string>() { { "name", ticket.Status.Name } });
            data.Add("severity", ticket.Severity);
            data.Add("impact", ticket.Impact);
            data.Add("priority", new Dictionary<string, int>() { { "id", ticket.Priority.Id } });
            data.Add("board", new Dictionary<string, string> { { "name", ticket.Board.Name } });
            data.Add("company", new Dictionary<string, string>() { { "identifier", ticket.Company.Identifier } });
            data.Add("team", new Dictionary<string, int>() { { "id", ticket.Team.Id } });

            return data;
        }

        /// <summary>
        /// Reachable only through the interface, and always throws.
        /// </summary>
        List<Common.Incident> ITicketingSystem<T>.GetAllIncidentsbySelrifenId(TicketingInstanceApiConnection connectWiseInstance, Boolean allowNonPrefixedDecryption, Int32[] selrifenIds)
        {
            throw new NotSupportedException();
        }

        Dictionary<string, object> ITicketingSystem<T>.GetDataCloseIncident(TicketingInstanceApiConnection connectWiseInstance, string closeDescription)
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Returns the ticket as the canonical response, or null when SysId is not a valid integer.
        /// </summary>
        public Common.ITicketingSystemCanonicalIncidentReponse GetIncident(TicketingIncident incident, TicketingInstanceApiConnection instance, Boolean allowNonPrefixedDecryption)
        {
            ConnectWiseRestApiClient connectWiseRestApiClient = new ConnectWiseRestApiClient(instance);
            return GetTicketById(connectWiseRestApiClient, incident.SysId);
        }

        /// <summary>
        /// A null response, or one that is not a TicketRsp, counts as inactive. Otherwise the
        /// ticket is active unless its status matches one of the resolved states.
        /// </summary>
        public bool IsIncidentActive(Common.ITicketingSystemCanonicalIncidentReponse incident, TicketingInstanceApiConnection instance, Boolean allowNonPrefixedDecryption)
        {
            var connectWiseTicketRsp = incident as TicketRsp;
            if (connectWiseTicketRsp == null)
            {
                return false;
            }
            var resolvedStates = GetResolvedStates(instance, allowNonPrefixedDecryption);
            return !connectWiseTicketRsp.Status.IsResolved(resolvedStates, instance.StateCloseIncident);
        }
    }
}
