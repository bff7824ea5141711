/*
 * Adapts a Jira on-premises server to the ITicketingSystem contract. Operations that talk to Jira
 * build a new REST client per call through CreateJiraApiClient, whose base URL comes from a
 * template stored for the connection's integration type. Searches run JQL limited to the
 * configured project and the connection user, and their results are mapped to the common Incident
 * shape. Creation builds a CreateIssueInput from the incident plus an optional data dictionary
 * keyed by the Const field names. Closing walks the issue's available workflow transitions to find
 * one that reaches a done state. Impacts, urgencies, field labels and resolution codes come from
 * fixed tables rather than from the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Entities.TicketingSystem;
using Selrifen.Ticketing.Common;
using Selrifen.Ticketing.Common.Extensions;
using Selrifen.Ticketing.JiraOnPrem.InputModels;
using Selrifen.Ticketing.JiraOnPrem.ResponseModels;
using Entities;
using Common;
using DAL.TicketingAPIDAL;
using Assignee = Selrifen.Ticketing.JiraOnPrem.InputModels.Assignee;
using Newtonsoft.Json;
namespace Selrifen.Ticketing.JiraOnPrem
{
    /// <summary>
    /// Holds no fields, so every call depends only on its arguments and on what Jira returns.
    /// </summary>
    public class JiraOnPremTicketingSystem<T> : ITicketingSystem<T>
    {
        private string GetAPIURL(TicketingInstanceApiConnection instanceApi)
        {
            var integration = TypeIntegrationTicketingSystemDal.Instance
                        .GetTypeIntegrationTicketingSystemById(instanceApi.TypeIntegration);
            string apiUrl = integration.APIURL.Replace("{INSTANCENAME}", instanceApi.InstanceName)
                .Replace("{APIPORT}", instanceApi.APIPortNumber.ToString());
            if (!instanceApi.IsHTTPS) { apiUrl = apiUrl.Replace("https", "http"); }
            return apiUrl;
        }

        /// <summary>
        /// Returns null when the issue has no fields, and callers skip those issues. Active is true
        /// unless the resolution name is exactly "Done" (case-sensitive), so an unresolved issue
        /// counts as active. Priority and Urgency both come from the priority id: "3" gives 3, and
        /// a missing or non-numeric id gives 0. An updated timestamp that cannot be parsed falls
        /// back to the current UTC time.
        /// </summary>
        private static Selrifen.Ticketing.Common.Incident MapJiraIssueToIncident(SearchRspIssue issue)
        {
            if (issue.fields == null)
            {
                return null;
            }

            return new Selrifen.Ticketing.Common.Incident
            {
                Sys_id = issue.id,
                Number = issue.key,
                Short_description = issue.fields.summary,
                Description = issue.fields.description,
                State = issue.fields.status?.name,
                Active = issue.fields.resolution?.name != "Done",
                Opened_at = issue.fields.created,
                Sys_updated_on = issue.fields.updated.ToDotNetDate() ?? DateTime.UtcNow,

                // mapea categoría
                Category = issue.fields.issuetype?.name,
                
                // Assigned to
                Assigned_to_first_name = issue.fields.assignee?.displayName,
                // Mapear prioridad y urgencia si existen
                Priority = int.TryParse(issue.fields.priority?.id, out int issuePriority ) ? issuePriority : 0  ,
                Urgency = int.TryParse(issue.fields.priority?.id, out int issueUrgency ) ? issueUrgency : 0  ,
            };
        }

        /// <summary>
        /// Builds the common shape from a stored incident, not from Jira. Sys_id and Number both
        /// take the local numeric Id rather than the Jira key. Opened_at uses the default DateTime
        /// string format of the current culture.
        /// </summary>
        private static Selrifen.Ticketing.Common.Incident MapTicketingIncidentToIncident(TicketingIncident ticket) {
            return new Selrifen.Ticketing.Common.Incident {
                Sys_id = ticket.Id.ToString(),
                Number = ticket.Id.ToString(),
                Short_description = ticket.ShortDescription,
                Description = ticket.Description,
                Impact = ticket.Impact,
                Urgency = ticket.Urgency,
                Category = ticket.Category,
                Assigned_to_first_name = ticket.AssignedTo,
                State = ticket.State,
                Priority = ticket.Priority,
                Opened_at = ticket.CreatedDateTime.ToString(),
                Closed_at = ticket.ClosedDateTime,
                Resolved_at = ticket.ResolvedDateTime
            };
        }

        

        /// <summary>
        /// Yields null for a missing category; otherwise the category name becomes Description and
        /// its numeric id, as text, becomes Id.
        /// </summary>
        private static IncidentState? MapJiraStatusCategoryToIncidentState(StatusCategoryRsp category)
        {
            if (category == null)
                return null;

            var incidentState = new IncidentState()
            {
                Description = category.Name,
                Id = category.Id.ToString()
            };

            return incidentState;
        }
        /// <summary>
        /// incident.Number must hold the Jira issue key, as CreateIncident stores it, because
        /// transitions are fetched and posted by that key. Throws when no suitable transition
        /// exists, so nothing is sent in that case. The incident is returned as passed in; its
        /// local State is not changed here.
        /// </summary>
        private Entities.TicketingIncident UpdateIncidentStatusToDone(Entities.TicketingIncident incident,
            TicketingInstanceApiConnection instance,
            bool allowNonPrefixedDecryption,
            string targetStatusName,
            string comment)
        {
            var jiraApiClient = CreateJiraApiClient(instance, allowNonPrefixedDecryption);

            // Obtener las transiciones disponibles para el incidente actual
            var availableTransitions = jiraApiClient.GetAvailableTransitions(incident.Number);

            // Buscar una transición con el nombre del estado objetivo (por defecto "Done")
            var doneTransition = FindDoneTransition(availableTransitions, targetStatusName);

            if (doneTransition == null)
            {
                throw new InvalidOperationException($"Cannot find transition to '{targetStatusName}' status.");
            }

            // Ejecutar la transición usando positional args:
            jiraApiClient.TransitionIssue(incident.Number, doneTransition.Id, comment);
            return incident;
        }

        
        /// <summary>
        /// Picks a transition in three tiers, each returning the first match in server order.
        /// First, an exact name match on the transition or its target status. Second, any
        /// transition whose target status category key is done, unless the transition is named
        /// cancel. Third, a transition or target named after a common finished state. Example:
        /// given Start Progress (to In Progress) and Resolve Issue (to Resolved, category done)
        /// with target Done, tier one finds nothing and tier two returns Resolve Issue.
        /// </summary>
        private JiraTransitionRsp FindDoneTransition(List<JiraTransitionRsp> transitions, string targetStatusName)
        {
            // 1) Match exacto por nombre de la transición o del status destino
            var matchByName = transitions.FirstOrDefault(t =>
                string.Equals(t.Name, targetStatusName, StringComparison.CurrentCultureIgnoreCase) ||
                string.Equals(t.To?.Name, targetStatusName, StringComparison.CurrentCultureIgnoreCase));

            if (matchByName != null)
                return matchByName;

            // 2) Preferir transiciones cuyo destino está en categoría "done"
            var doneByCategory = transitions.FirstOrDefault(t =>
                string.Equals(t.To?.StatusCategory?.Key, "done", StringComparison.CurrentCultureIgnoreCase) &&
                !string.Equals(t.Name, "cancel", StringComparison.CurrentCultureIgnoreCase));

            if (doneByCategory != null)
                return doneByCategory;

            // 3) Nombres "done" comunes
            var commonDoneNames = new List<string>
            {
                "Done", "Resolved", "Closed", "Complete", "Completed", "Finish", "Fixed"
            };

            // The order of commonDoneNames does not set precedence; the first transition in the
            // server's list that matches any of the names wins.
            var doneByName = transitions.FirstOrDefault(t =>
                commonDoneNames.Any(name =>
                    string.Equals(t.Name, name, StringComparison.CurrentCultureIgnoreCase) ||
                    string.Equals(t.To?.Name, name, StringComparison.CurrentCultureIgnoreCase)));

            return doneByName /* may be null, y el caller lo maneja */;
        }

        /// <summary>
        /// The field-name constants are Jira REST field ids and also the keys that CreateIncident
        /// and GetDataCreateIncident look for in their data dictionary.
        /// </summary>
        public static class Const
        {
            public const string JiraLabelsFieldName = "labels";
            public const string JiraAssigneeFieldName = "assignee";
            public const string JiraReporterFieldName = "reporter";
            public const string JiraEnvironmentFieldName = "environment";
            public const string JiraOriginalEstimateFieldName = "originalEstimate";
            public const string JiraRemainingEstimateFieldName = "remainingEstimate";
            public const string JiraDueDateFieldName = "duedate";


            /// <summary>
            /// Maps each supported Jira field id to the label shown for it; GetTableFieldLabels
            /// exposes exactly these entries.
            /// </summary>
            public static readonly Dictionary<string, string> JiraStaticFields = new Dictionary<string, string>
            {
                { JiraLabelsFieldName, "Label" },
                { JiraAssigneeFieldName, "Assignee" },
                { JiraReporterFieldName, "Reporter" },
                { JiraEnvironmentFieldName, "Environment" },
                { JiraOriginalEstimateFieldName, "Original Estimate" },
                { JiraRemainingEstimateFieldName, "Remaining Estimate" },
                { JiraDueDateFieldName, "Due Date" },
            };

            /// <summary>
            /// Impact levels 1 to 3, each shown as its own number.
            /// </summary>
            public static readonly Dictionary<int, string> ImpactOptions = new Dictionary<int, string>
            {
                { 1, "1" },
                { 2, "2" },
                { 3, "3" }
            };

            /// <summary>
            /// Urgency levels 1 to 5, each shown as its own number.
            /// </summary>
            public static readonly Dictionary<int, string> UrgencyOptions = new Dictionary<int, string>
             {
                 { 1, "1" },
                 { 2, "2" },
                 { 3, "3" },
                 { 4, "4" },
                 { 5, "5" },
             };
        }


        /// <summary>
        /// Reports success whenever building the client, including the URL template lookup, does
        /// not throw; no API method is called on the client. A null instance makes
        /// CreateJiraApiClient throw, which surfaces here as the error string.
        /// </summary>
        public string TestConnection(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            try
            {
                var jiraApiClient = CreateJiraApiClient(instance, allowNonPrefixedDecryption);

            }
            catch (Exception ex)
            {

                return "Error connectin to Jira ResApi: " + ex.Message;
            }
            return "Connection to the server succeeded.";
        }

        public string GetUserSysId(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            // Uses the configured user name as the user id without calling Jira; the same name is
            // the creator filter in searches and the AssignedTo value after creation.
            return instance.UserName;
        }


        public List<TicketingTableFieldLabelName> GetTableFieldLabels(
            TicketingInstanceApiConnection instance,
            bool allowNonPrefixedDecryption)
        {
            var fields = new List<TicketingTableFieldLabelName>();

            // Recorre todas las claves/valores estáticos definidos (como labels, assignee…)
            foreach (var kv in Const.JiraStaticFields)
            {
                // Each entry is built with the display label first and the Jira field id second.
                fields.Add(new TicketingTableFieldLabelName(kv.Value, kv.Key));
            }

            return fields;
        }

        /// <summary>
        /// Built from the fixed ImpactOptions table, so id and name are the same digit string, for
        /// example ("2","2").
        /// </summary>
        public List<IncidentImpact> GetIncidentImpacts(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            var impacts = new List<IncidentImpact>();
            foreach (var x in Const.ImpactOptions)
            {
                impacts.Add(new IncidentImpact(x.Key.ToString(),x.Value));
            }

            return impacts;
        }

        /// <summary>
        /// Built from UrgencyOptions the same way, giving ids 1 to 5.
        /// </summary>
        public List<IncidentUrgency> GetIncidentUrgencies(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            var urgencies = new List<IncidentUrgency>();
            foreach (var x in Const.UrgencyOptions)
            {
                urgencies.Add(new IncidentUrgency(x.Key.ToString(), x.Value));
            }

            return urgencies;
        }

        /// <summary>
        /// Lists Jira status categories rather than individual statuses. A null or empty response
        /// yields a single placeholder state ("1","New") so callers always receive at least one
        /// state.
        /// </summary>
        public List<IncidentState> GetIncidentStates(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            // Instancia el cliente de API de Jira
          var jiraApiClient = CreateJiraApiClient(instance, allowNonPrefixedDecryption);
            // Crea la lista de respuesta de estados
            var states = new List<IncidentState>();
            // Llama a la API para obtener los (categorías de) estados
            var response = jiraApiClient.GetStatus();

            // Si la respuesta es vacía, deriva uno por defecto
            if (response == null || response.Count == 0)
            {
                return new List<IncidentState>
                {
                     new IncidentState("1","New")
                };
            }
            // Recorre las categorías devueltas y las mapea a IncidentState
            foreach (var category in response)
            {
                var selrifenState = MapJiraStatusCategoryToIncidentState(category);
                // Null categories map to no value and are skipped instead of adding an empty
                // state.
                if (selrifenState.HasValue)
                    states.Add(selrifenState.Value);
            }
            // Devuelve la lista final de states
            return states;
        }


        /// <summary>
        /// Jira resolutions are not queried; one fixed code is returned.
        /// </summary>
        public List<IncidentResolutionCode> GetIncidentResolutionCodes(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            var resolutionCodes = new List<IncidentResolutionCode>()
            {
                new IncidentResolutionCode("1","Undefined")
            };

            return resolutionCodes;
        }

        /// <summary>
        /// Finds issues in the configured project created by the connection user and updated after
        /// the last check, formatted to the minute. Subtracting a day widens the window, so a last
        /// check at 10:30 searches from 10:30 the previous day and issues seen before can come back
        /// again.
        /// </summary>
        public List<Common.Incident> GetAllIncidentsToUpdate(TicketingInstanceApiConnection instance,
            bool allowNonPrefixedDecryption)
        {
            var lastCheck = instance.LastCheckDateTime;
            lastCheck = lastCheck.AddDays(-1);
            var input = new SearchForIssuesInput
            {
                        jql = "project = " + instance.PrimaryAffectedService + " AND updated > '" + lastCheck.ToString("yyyy-MM-dd HH:mm") + "' AND creator = '" + instance.UserName + "'"
            };

            var jiraApiClient = CreateJiraApiClient(instance, allowNonPrefixedDecryption);
            var incidents = new List<Selrifen.Ticketing.Common.Incident>();

            var response = jiraApiClient.SearchForIssues(input);
            // A missing or empty issues list yields an empty result; issues without fields are
            // dropped by the mapper.
            if (response.issues?.Any() == true)
            {
                foreach (var issue in response.issues)
                {
                    var incident = MapJiraIssueToIncident(issue);
                    if (incident != null)
                        incidents.Add(incident);
                }
            }

            return incidents;
         
        }

        /// <summary>
        /// Returns Jira's numeric issue ids, not issue keys, for every issue in the project created
        /// by the connection user.
        /// </summary>
        public List<string> GetAllIncidentSysIdsByInstance(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            List<string> sysIds = new List<string>();

            var input = new SearchForIssuesInput
            {
                jql = "project = " + instance.PrimaryAffectedService + " AND creator = '" + instance.UserName + "'",
            };

            var jiraApiClient = CreateJiraApiClient(instance, allowNonPrefixedDecryption);
            var response = jiraApiClient.SearchForIssues(input);
            if (response.issues?.Any() == true)
                sysIds.AddRange(response.issues.Select(x => x.id));
            return sysIds;
        }

        /// <summary>
        /// The data dictionary must not be null, as it is read directly. Each optional field is set
        /// only when its key is present; a present but empty value sends null. Priority id comes
        /// from DefaultUrgency. After creation the local incident is overwritten with the new id
        /// and key and with fixed defaults rather than values read back from Jira.
        /// </summary>
        public TicketingIncident CreateIncident(TicketingIncident snowIncident, TicketingInstanceApiConnection instance,
            string cmdbConfigurationItem, bool allowNonPrefixedDecryption,
            Dictionary<string, object> data, bool testConnection = false)
        {
            var input = new CreateIssueInput
            {
                fields = new Fields
                {
                    project = new Project
                    {
                        key = instance.PrimaryAffectedService
                    },
                    summary = snowIncident.ShortDescription,
                    description = snowIncident.Description,
                    issuetype = new Issuetype
                    {
                        name = "[System] Incident"
                    },
                    priority = new Priority
                    {
                       id = instance.DefaultUrgency?.ToString()
                    }
                },
                
            };

            if (data.TryGetValue(JiraOnPremTicketingSystem<T>.Const.JiraLabelsFieldName, out var labelsVal))
            {
                // The value's string form becomes a single-element labels array.
                var label = labelsVal?.ToString();
                input.fields.labels = string.IsNullOrEmpty(label) ? null : new[] { label };
            }

            if (data.TryGetValue(Const.JiraAssigneeFieldName, out var assigneeVal))
            {
                var val = assigneeVal?.ToString();
                input.fields.assignee = string.IsNullOrEmpty(val)
                    ? null
                    : new Assignee { name = val.Trim() };
            }

            if (data.TryGetValue(Const.JiraReporterFieldName, out var reporterVal))
            {
                var val = reporterVal?.ToString();
                input.fields.reporter = string.IsNullOrEmpty(val)
                    ? null
                    : new InputModels.Reporter { name = val.Trim() };
            }

            if (data.TryGetValue(Const.JiraEnvironmentFieldName, out var envVal))
            {
                // environment es texto libre
                input.fields.environment = string.IsNullOrEmpty(envVal?.ToString()) ? null : envVal.ToString();
            }

            if (data.TryGetValue(Const.JiraOriginalEstimateFieldName, out var estVal))
            {
                // ensure timetracking exists if you set estimates independally
                if (input.fields.timetracking == null) input.fields.timetracking = new Timetracking();
                // Timetracking is created on first use so either estimate can be set alone, and
                // both estimates share the same object.
                input.fields.timetracking.originalEstimate = string.IsNullOrEmpty(estVal?.ToString()) ? null : estVal.ToString();
            }

            if (data.TryGetValue(Const.JiraRemainingEstimateFieldName, out var remVal))
            {
                if (input.fields.timetracking == null) input.fields.timetracking = new Timetracking();
                input.fields.timetracking.remainingEstimate = string.IsNullOrEmpty(remVal?.ToString()) ? null : remVal.ToString();
            }

            if (data.TryGetValue(Const.JiraDueDateFieldName, out var dueVal))

            {
                // A due date that cannot be parsed ends up null. Only the date part is sent.
                input.fields.duedate = dueVal is not null
                ? dueVal.ToString()?.ToDotNetDate()?.ToString("yyyy-MM-dd")
                : null;
            }

            var jiraApiClient = CreateJiraApiClient(instance, allowNonPrefixedDecryption);
            var response = jiraApiClient.CreateIssue(input);

            // Luego de crear el ticket: Agrega comentario interno highlight
            // La API no tiene un campo para eso.
            if (data.TryGetValue("DetailsForWorknotes", out var internalComment))
            {
                if (!string.IsNullOrEmpty(response.key))
                {
                    var inputComment = new AddCommentToIssueInput
                    {
                        body = internalComment.ToString()
                    };
                    jiraApiClient.AddCommentToIssue(inputComment, response.key);
                }
            }
            
            snowIncident.SysId = response.id;
            // Later transition, description and lookup calls address the issue by this key.
            snowIncident.Number = response.key;
            snowIncident.State = "To Do";
            snowIncident.Active = "True";
            snowIncident.CreatedDateTime = DateTime.UtcNow;
            snowIncident.LastChangeTime = DateTime.UtcNow;
            snowIncident.Category = "[System] Incident";
            snowIncident.AssignedTo = instance.UserName;
            // Priority and Urgency both take DefaultUrgency, or 0 when unset, matching the
            // priority id sent on creation.
            snowIncident.Priority = instance.DefaultUrgency ?? 0;
            snowIncident.Urgency = instance.DefaultUrgency ?? 0;


            return snowIncident;
        }

        public TicketingIncident UpdateIncidentDescription(Entities.TicketingIncident incident, string additionalDescription,
            TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, string worknotes = null)
        {
            // Appends without a separator and sends the whole resulting text as the new
            // description. The local incident is changed before the request, so it keeps the
            // appended text even if the update fails.
            incident.Description += additionalDescription;
            var jiraApiClient = CreateJiraApiClient(instance, allowNonPrefixedDecryption);
            var input = new CreateIssueInput
            {
                fields = new Fields
                {
                    description = incident.Description
                },
            };
            jiraApiClient.UpdateDescriptionIssue(input, incident.Number);
            // The worknote is sent as a separate comment only after the description update
            // returns.
            if (!string.IsNullOrEmpty(worknotes))
            {
                var inputComment = new AddCommentToIssueInput
                {
                    body = worknotes,
                };
                jiraApiClient.AddCommentToIssue(inputComment, incident.Number);
            }

            return incident;
        }

        // Instantiates the Jira ResApi client.
        private JiraOnPremRestApiClient CreateJiraApiClient(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            // A null connection is rejected before the URL template lookup. Each call gets its own
            // request manager carrying the URL, credentials and decryption flag.
            if (instance is null)
            {
                throw new ArgumentNullException(nameof(instance), "TicketingInstanceApiConnection cannot be null.");
            }
            return new JiraOnPremRestApiClient(new JiraOnPremRequestManager(GetAPIURL(instance), instance.UserName,
                instance.Password,
                allowNonPrefixedDecryption));
        }


        /// <summary>
        /// Each incident is moved to a transition matching Done, with a fixed comment. Any failure
        /// is logged and rethrown, so remaining incidents are not processed and incidents already
        /// transitioned in Jira are not returned. Results are mapped from the stored incidents, so
        /// their State is the value held before the transition.
        /// </summary>
        public List<Common.Incident> CloseIncidents(TicketingInstanceApiConnection instance,
            bool allowNonPrefixedDecryption
            , List<IncidentState> incidentStates, List<TicketingIncident> incidentsToClose)
        {
            var closedIncidents = new List<Common.Incident>();

            // Es la transition/status que debemos buscar
            var desiredState = "Done";

            foreach (var ticketIncident in incidentsToClose)
            {
                try
                {
                    var updatedIncident =
                        UpdateIncidentStatusToDone(ticketIncident,
                                                   instance,
                                                   allowNonPrefixedDecryption,
                                                   desiredState,
                                                   "Closed By Selrifen");
                    closedIncidents.Add(JiraOnPremTicketingSystem<T>.MapTicketingIncidentToIncident(updatedIncident));
                }
                catch (Exception ex)
                {
                    Log.Error($"Error closing incident {ticketIncident.Number} ({instance.InstanceName}) from Jira: {ex.Message}", ex);
                    throw;
                }
            }

            return closedIncidents;
        }

        
        List<Common.Incident> ITicketingSystem<T>.GetAllIncidentsbySelrifenId(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, int[] selrifenIds)
        {
            // Lookup by internal id is not offered by this integration and always throws.
            throw new NotSupportedException();
        }

       

        Dictionary<string, object> ITicketingSystem<T>.GetDataCreateIncident(TicketingInstanceApiConnection instance, TicketingIncident incident, Dictionary<string, object> data, string cmdbConfigurationItem)
        {
            // Builds the same payload as CreateIncident, with the same handling of optional data
            // keys, but sends nothing to Jira.
            var input = new CreateIssueInput
            {
                fields = new Fields
                {
                    project = new Project
                    {
                        key = instance.PrimaryAffectedService
                    },
                    summary = incident.ShortDescription,
                    description = incident.Description,
                    issuetype = new Issuetype
                    {
                        name = "[System] Incident"
                    },
                    priority = new Priority
                    {
                        id = instance.DefaultUrgency?.ToString()
                    }
                },

            };

            if (data.TryGetValue(JiraOnPremTicketingSystem<T>.Const.JiraLabelsFieldName, out var labelsVal))
            {
                var label = labelsVal?.ToString();
                input.fields.labels = string.IsNullOrEmpty(label) ? null : new[] { label };
            }

            if (data.TryGetValue(Const.JiraAssigneeFieldName, out var assigneeVal))
            {
                var val = assigneeVal?.ToString();
                input.fields.assignee = string.IsNullOrEmpty(val)
                    ? null
                    : new Assignee { name = val.Trim() };
            }

            if (data.TryGetValue(Const.JiraReporterFieldName, out var reporterVal))
            {
                var val = reporterVal?.ToString();
                input.fields.reporter = string.IsNullOrEmpty(val)
                    ? null
                    : new InputModels.Reporter { name = val.Trim() };
            }

            if (data.TryGetValue(Const.JiraEnvironmentFieldName, out var envVal))
            {
                // environment es texto libre
                input.fields.environment = string.IsNullOrEmpty(envVal?.ToString()) ? null : envVal.ToString();
            }

            if (data.TryGetValue(Const.JiraOriginalEstimateFieldName, out var estVal))
            {
                // ensure timetracking exists if you set estimates independally
                if (input.fields.timetracking == null) input.fields.timetracking = new Timetracking();
                input.fields.timetracking.originalEstimate = string.IsNullOrEmpty(estVal?.ToString()) ? null : estVal.ToString();
            }

            if (data.TryGetValue(Const.JiraRemainingEstimateFieldName, out var remVal))
            {
                if (input.fields.timetracking == null) input.fields.timetracking = new Timetracking();
                input.fields.timetracking.remainingEstimate = string.IsNullOrEmpty(remVal?.ToString()) ? null : remVal.ToString();
            }

            if (data.TryGetValue(Const.JiraDueDateFieldName, out var dueVal))

            {
                input.fields.duedate = dueVal is not null
                ? dueVal.ToString()?.ToDotNetDate()?.ToString("yyyy-MM-dd")
                : null;
            }

            // Serializing and deserializing turns the payload into a dictionary keyed by JSON
            // property names; nested objects such as fields arrive as Json.NET token objects
            // rather than the model types.
            var serializedInput = JsonConvert.SerializeObject(input);
            return JsonConvert.DeserializeObject<Dictionary<string, object>>(serializedInput);
        }

        Dictionary<string, object> ITicketingSystem<T>.GetDataCloseIncident(TicketingInstanceApiConnection instance, string closeDescription)
        {
            // Always throws; closing is handled through workflow transitions instead.
            throw new NotSupportedException();
        }

        public IssueTypeRsp GetIssueTypes(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            // Asks Jira for the issue types that can be created in the configured project.
            var input = new GetCreateMetadataIssueForProjectInput
            {
                ProjectIdOrKey = instance.PrimaryAffectedService
            };
            var jiraApiClient = CreateJiraApiClient(instance, allowNonPrefixedDecryption);

            var response = jiraApiClient.GetCreateMetadataIssueTypeForProject(input);
            return response;
        }

        public ITicketingSystemCanonicalIncidentReponse GetIncident(TicketingIncident incident,
            TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            // A missing incident or an empty Number is rejected before any client is built.
            if (incident == null || string.IsNullOrEmpty(incident.Number))
            {
                throw new ArgumentException("Incident Number must be provided.", nameof(incident));
            }

            try
            {
                var jiraApiClient = CreateJiraApiClient(instance, allowNonPrefixedDecryption);

                // Returns the canonical incident representation internally if needed by closing flow
                var jiraIncidentResponse = jiraApiClient.GetIssueById(incident.Number);
                // An absent issue is logged as a warning and returned as null rather than raised.
                if (jiraIncidentResponse == null)
                {
                    Log.Warn($"Incident with ID {incident.Number} not found on instance {instance.InstanceName}.");
                    return null;
                }

                return jiraIncidentResponse;
            }
            catch (Exception ex)
            {
                // Errors are logged with the issue key and instance name, then rethrown unchanged.
                Log.Error($"Error retrieving incident {incident.Number} ({instance.InstanceName}) from Jira: {ex.Message}", ex);
                throw;
            }
        }

        public bool IsIncidentActive(ITicketingSystemCanonicalIncidentReponse incident,
            TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
             // Only a Jira response carrying both a status and a status category can be judged;
             // anything else throws.
             if(incident is not JiraCanonicalIncidentResponseRoot jiraIncidentResponse || jiraIncidentResponse.Fields?.Status is null || jiraIncidentResponse.Fields?.Status.StatusCategory == null)
            {
                throw new InvalidOperationException("Incident response lacks required status information.");
            }
            // Activity is decided by status category key, not status name: key Done lowers to done
            // and gives false, while indeterminate or new gives true.
            var stateGroup = jiraIncidentResponse.Fields?.Status.StatusCategory.Key?.ToLower();
            return stateGroup != "done"; // Se asume "done" para cancel, reject, closed, resolved, done, fixed y completed.
              

        }
    }
}
