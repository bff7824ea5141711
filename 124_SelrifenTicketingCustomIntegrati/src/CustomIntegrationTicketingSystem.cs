using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Common;
using Entities;
using Entities.TicketingSystem;
using Newtonsoft.Json.Linq;
using Selrifen.Ticketing.Common;
using Selrifen.Ticketing.CustomIntegration.ResponseModels;

namespace Selrifen.Ticketing.CustomIntegration
{
    /// <summary>
    /// Custom integration: incidents go out as JSON POSTs to the instance's own endpoint
    /// (CustomEndPoint), shaped by the field mapping kept as XML in TableNameSchema. The endpoint
    /// only receives: such an instance always works by events (CreateEvent), so updates and closes
    /// are stored as events for the other side to take, and nothing is read back from it.
    /// </summary>
    public class CustomIntegrationTicketingSystem<T> : ITicketingSystem<T>
    {
        private const string DESCRIPTION_FIELDNAME = "description";
        private const string STATE = "state";

        // Response fields (operationType Response) name where the endpoint's answer holds these.
        private const string NUMBER_FIELDNAME = "number";
        private const string SYSID_FIELDNAME = "sysid";

        private static readonly Dictionary<int, string> ImpactOptions = new Dictionary<int, string>
        {
            { 1, "1 - High" },
            { 2, "2 - Medium" },
            { 3, "3 - Low" }
        };

        private static readonly Dictionary<int, string> UrgencyOptions = new Dictionary<int, string>
        {
            { 1, "1 - High" },
            { 2, "2 - Medium" },
            { 3, "3 - Low" }
        };

        /// <summary>
        /// Builds the request manager, which decrypts the password; nothing is sent, because the
        /// endpoint takes only new incidents.
        /// </summary>
        public string TestConnection(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            try
            {
                new CustomIntegrationRequestManager(instance, null, allowNonPrefixedDecryption);
            }
            catch (Exception ex)
            {
                Log.Error("Error Custom Integration Test Connection: " + instance.CustomEndPoint + " - " + ex.Message, ex);
                return "Error Custom Integration Test Connection: " + instance.CustomEndPoint + " - " + ex.Message;
            }
            return Constants.CONNECTION_SUCCESS_MSG;
        }

        /// <summary>
        /// The configured user name serves as the user's sys id.
        /// </summary>
        public string GetUserSysId(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            return instance.UserName;
        }

        /// <summary>
        /// The body fields the mapping posts, each with its label.
        /// </summary>
        public List<TicketingTableFieldLabelName> GetTableFieldLabels(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            return JsonPayLoad.GetJsonPostFields(instance.TableNameSchema, JsonPayLoad.Body)
                .Select(f => new TicketingTableFieldLabelName(f.FieldLabel, f.FieldName))
                .ToList();
        }

        public List<IncidentImpact> GetIncidentImpacts(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            return ImpactOptions.Select(x => new IncidentImpact(x.Key.ToString(), x.Value)).ToList();
        }

        public List<IncidentUrgency> GetIncidentUrgencies(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            return UrgencyOptions.Select(x => new IncidentUrgency(x.Key.ToString(), x.Value)).ToList();
        }

        /// <summary>
        /// StatesCodes holds state elements with value and label children; without any, the single
        /// state "1 - New" is returned.
        /// </summary>
        public List<IncidentState> GetIncidentStates(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            var states = new List<IncidentState>();
            if (!string.IsNullOrEmpty(instance.StatesCodes))
            {
                states = XDocument.Parse("<root>" + instance.StatesCodes + "</root>").Descendants(STATE)
                    .Select(state => new IncidentState(state.Element("value").Value.Trim(), state.Element("label").Value.Trim()))
                    .ToList();
            }

            if (states.Count == 0)
                states.Add(new IncidentState("1", "New"));

            return states;
        }

        public List<IncidentResolutionCode> GetIncidentResolutionCodes(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            return new List<IncidentResolutionCode> { new IncidentResolutionCode("1", "Undefined") };
        }

        /// <summary>
        /// The endpoint is not read from, so there are no remote changes to apply.
        /// </summary>
        public List<Incident> GetAllIncidentsToUpdate(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            return new List<Incident>();
        }

        public List<Incident> GetAllIncidentsbySelrifenId(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, int[] selrifenIds)
        {
            return new List<Incident>();
        }

        /// <summary>
        /// Null: the remote ids cannot be listed, so no local incident is taken for deleted.
        /// </summary>
        public List<string> GetAllIncidentSysIdsByInstance(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            return null;
        }

        /// <summary>
        /// Posts the incident to the endpoint and reads the number and sys id from the answer
        /// through the mapping's Response fields (selrifenFieldName "number" and "sysid"); without
        /// them the incident comes back without a number.
        /// </summary>
        public TicketingIncident CreateIncident(TicketingIncident snowIncident, TicketingInstanceApiConnection instance, string cmdbConfigurationItem, bool allowNonPrefixedDecryption, Dictionary<string, object> data, bool testConnection = false)
        {
            data = GetDataCreateIncident(instance, snowIncident, data, cmdbConfigurationItem);

            var apiClient = new CustomIntegrationRestApiClient(new CustomIntegrationRequestManager(instance, null, allowNonPrefixedDecryption));
            string response = apiClient.CreateIncident(string.Empty, data, null);
            Log.Info($"ITSM:  - Custom Integration: Incident posted to {instance.CustomEndPoint}");

            JObject answer = null;
            try
            {
                answer = JObject.Parse(response);
            }
            catch (Exception ex)
            {
                Log.Warn($"ITSM:  - Custom Integration: the answer is not a JSON object: {ex.Message}");
            }

            if (answer != null)
            {
                foreach (var field in JsonPayLoad.GetJsonResponseFields(instance.TableNameSchema))
                {
                    var value = answer.GetValue(field.FieldName, StringComparison.OrdinalIgnoreCase)?.ToString();
                    if (field.SelrifenFieldName == NUMBER_FIELDNAME)
                        snowIncident.Number = value;
                    else if (field.SelrifenFieldName == SYSID_FIELDNAME)
                        snowIncident.SysId = value;
                }
            }

            snowIncident.Active = "True";
            snowIncident.CreatedDateTime = DateTime.UtcNow;
            snowIncident.LastChangeTime = DateTime.UtcNow;
            return snowIncident;
        }

        /// <summary>
        /// Adds the incident's own fields unless the caller's data already holds them; the
        /// description goes under the instance's description field.
        /// </summary>
        public Dictionary<string, object> GetDataCreateIncident(TicketingInstanceApiConnection instance, TicketingIncident incident, Dictionary<string, object> data, string cmdbConfigurationItem = null)
        {
            string descriptionFieldName = string.IsNullOrEmpty(instance.DescriptionFieldName) ? DESCRIPTION_FIELDNAME : instance.DescriptionFieldName;
            if (!data.ContainsKey("short_description"))
                data.Add("short_description", incident.ShortDescription);
            if (!data.ContainsKey(descriptionFieldName))
                data.Add(descriptionFieldName, incident.Description);
            if (!data.ContainsKey("impact"))
                data.Add("impact", incident.Impact);
            if (!data.ContainsKey("urgency"))
                data.Add("urgency", incident.Urgency);
            return data;
        }

        /// <summary>
        /// The close text goes under the instance's resolution note field and the close state
        /// under "state", each only when the instance names it.
        /// </summary>
        public Dictionary<string, object> GetDataCloseIncident(TicketingInstanceApiConnection instance, string closeDescription)
        {
            var data = new Dictionary<string, object>();
            string msg = string.IsNullOrEmpty(closeDescription) ? Constants.DEFAULT_RESOLUTION_NOTE : closeDescription;
            if (!string.IsNullOrEmpty(instance.ResolutionNote))
                data.Add(instance.ResolutionNote, msg);
            if (!string.IsNullOrEmpty(instance.StateCloseIncident) && !data.ContainsKey(STATE))
                data.Add(STATE, instance.StateCloseIncident);
            return data;
        }

        /// <summary>
        /// Closing is sent as a CLOSE event, not to the endpoint; null is returned.
        /// </summary>
        public List<Incident> CloseIncidents(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, List<IncidentState> incidentStates, List<TicketingIncident> incidentsToClose)
        {
            return null;
        }

        /// <summary>
        /// Updates are sent as UPDATE events, not to the endpoint.
        /// </summary>
        public TicketingIncident UpdateIncidentDescription(TicketingIncident incident, string additionalDescription, TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, string worknotes = null)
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
