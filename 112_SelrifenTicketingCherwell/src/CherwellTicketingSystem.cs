/*
 * Connects the ticketing interface to the Cherwell REST API, and each public method builds a fresh
 * CherwellRestApiClient from the instance's credentials. Methods that write incidents first fetch
 * the business-object template so field values can be set by name. They then save the record,
 * re-read it by its public id and copy the server's values back onto the caller's
 * TicketingIncident. GetAllIncidentsToUpdate first refreshes and, if needed, persists the
 * instance's UserSysId. It then searches for incidents created by that user and modified recently,
 * and reads them in one batch. Impact, urgency and resolution options come from constants rather
 * than the server.
 */
using System;
using System.Collections.Generic;
using Selrifen.Ticketing.Cherwell.Api;
using Selrifen.Ticketing.Cherwell.Api.ResponseModels;
using Selrifen.Ticketing.Cherwell.Api.InputModels;
using Common;
using Cherwell = Selrifen.Ticketing.Cherwell.Api.ResponseModels;
using Entities;
using Entities.TicketingSystem;
using DAL.TicketingAPIDAL;
using Selrifen.Ticketing.Common;

namespace Selrifen.Ticketing.Cherwell
{
    public class CherwellTicketingSystem<T> : ITicketingSystem<T>
    {
        

        /// <summary>
        /// Builds the save payload for a new incident. Status, Priority, IncidentType, Description
        /// and the instance's PrimaryAffectedService field get defaults only when data lacks that
        /// key, and then every data entry is added, so each named field is set once. Fields the
        /// template lookup returns as null are dropped. Example: data {"Priority": 4} yields Status
        /// "New", IncidentType "Incident", the description, the service field, then Priority "4". A
        /// null data value would throw at ToString.
        /// </summary>
        private BusinessObjectIncidentRsp CreateBusinessObjectIncident(string objectId,
            TicketingInstanceApiConnection instance,
            TicketingIncident incident,
            BusinessObjectIncidentRsp incidentTemplate,
            Dictionary<string, object> data)
        {
            BusinessObjectIncidentRsp businessObject = new BusinessObjectIncidentRsp { BusObId = objectId };
            List<BusinessObjectFieldsRsp> fields = new List<BusinessObjectFieldsRsp>();
            BusinessObjectFieldsRsp field = new BusinessObjectFieldsRsp();
            if (!data.ContainsKey(CherwellConstants.Fields.Status))
            {
                field = incidentTemplate.SetFieldValueByName(CherwellConstants.Fields.Status, CherwellConstants.Fields.StatusValue);
                if (field != null) fields.Add(field);
            }

            if (!data.ContainsKey(CherwellConstants.Fields.Priority))
            {
                // Example: Priority 0 sends "2", while Priority 3 sends "3".
                field = incidentTemplate.SetFieldValueByName(CherwellConstants.Fields.Priority, incident.Priority == 0 ? CherwellConstants.Fields.PriorityValue : incident.Priority.ToString());
                if (field != null) fields.Add(field);
            }

            if (!data.ContainsKey(CherwellConstants.Fields.IncidentType))
            {
                field = incidentTemplate.SetFieldValueByName(CherwellConstants.Fields.IncidentType, CherwellConstants.Fields.IncidentTypeValue);
                if (field != null) fields.Add(field);
            }

            if (!data.ContainsKey(CherwellConstants.Fields.Description))
            {
                field = incidentTemplate.SetFieldValueByName(CherwellConstants.Fields.Description, incident.Description);
                if (field != null) fields.Add(field);
            }

            // PrimaryAffectedService holds a field name taken from the instance configuration, and
            // that field receives the incident's ShortDescription.
            if (!data.ContainsKey(instance.PrimaryAffectedService))
            {
                field = incidentTemplate.SetFieldValueByName(instance.PrimaryAffectedService, incident.ShortDescription);
                if (field != null) fields.Add(field);
            }

            foreach (KeyValuePair<string, object> fieldValue in data)
            {
                field = incidentTemplate.SetFieldValueByName(fieldValue.Key, fieldValue.Value.ToString());
                if (field != null)
                {
                    fields.Add(field);
                }
            }

            businessObject.Fields = fields;

            return businessObject;
        }

        /// <summary>
        /// Copies the re-read server record onto the caller's incident and returns that same
        /// object. When the response has no BusObId, the incident comes back unchanged and the
        /// empty ticketCreated is discarded. A null incidentRsp would throw.
        /// </summary>
        private TicketingIncident GetIncidentCreated(TicketingInstanceApiConnection cherwellInstance,
            TicketingIncident incident,
            BusinessObjectIncidentRsp incidentRsp)
        {
            TicketingIncident ticketCreated = new TicketingIncident();
            if (incidentRsp.BusObId != null)
            {
                ticketCreated = incidentRsp.MapToTicketingIncident(cherwellInstance);
                incident.SysId = ticketCreated.SysId;
                incident.Number = ticketCreated.Number;                
                incident.State = ticketCreated.State;
                incident.Active = ticketCreated.Active;
                incident.CreatedDateTime = ticketCreated.CreatedDateTime;
                incident.LastChangeTime = ticketCreated.LastChangeTime;
                incident.Category = ticketCreated.Category;
                incident.AssignmentGroup = ticketCreated.AssignmentGroup;
                incident.AssignedTo = ticketCreated.AssignedTo;
                incident.Description = ticketCreated.Description;
                incident.ShortDescription = ticketCreated.ShortDescription;
                incident.CloseNotes = ticketCreated.CloseNotes;
                incident.ClosedDateTime = ticketCreated.ClosedDateTime;
                incident.ResolvedDateTime = ticketCreated.ResolvedDateTime;
                incident.Priority = ticketCreated.Priority;
            }

            return incident;
        }

        /// <summary>
        /// Only a non-null id that differs from the stored one replaces UserSysId, and only then is
        /// the instance written back through the DAL. A failed lookup (null) keeps the stored id
        /// and skips the write.
        /// </summary>
        private TicketingInstanceApiConnection SetInstanceSetting(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            var changed = false;
            var userSysId = GetUserSysId(instance, allowNonPrefixedDecryption);
            if (userSysId != null && userSysId != instance.UserSysId)
            {
                instance.UserSysId = userSysId;
                changed = true;
            }

            if (changed)
                TicketingInstanceApiDAL.Instance.UpdateTicketingInstance(instance);
            return instance;
        }

        /// <summary>
        /// The connection counts as good when the client builds and exposes a non-empty
        /// BusinessObjectId. Any exception is turned into an error string instead of propagating.
        /// </summary>
        public string TestConnection(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            try
            {
                CherwellRestApiClient cherwellRestApiClient = new CherwellRestApiClient(instance.InstanceName, instance.ClientId, instance.UserName, instance.Password, allowNonPrefixedDecryption);
                var businessObjectId = cherwellRestApiClient.BusinessObjectId;
                if (string.IsNullOrEmpty(businessObjectId))
                {
                    return "Error connection to Cherwell RestApi";
                }
            }
            catch (Exception exception)
            {
                return "Error connection to Cherwell RestApi: " + exception.Message;
            }

            return "Connection to the server succeeded.";
        }

        /// <summary>
        /// Returns the login user's RecordId, or null when the account is locked or the user
        /// reports an error. If GetUserByLogin returns null, reading RecordId throws, and the catch
        /// turns that into a logged error and null as well.
        /// </summary>
        public string GetUserSysId(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            try
            {
                CherwellRestApiClient cherwellRestApiClient = new CherwellRestApiClient(instance.InstanceName, instance.ClientId, instance.UserName, instance.Password, allowNonPrefixedDecryption);
                var user = cherwellRestApiClient.GetUserByLogin();
                if (user != null)
                {
                    if (user.AccountLocked)
                    {
                        Log.Error($"The username {user.DisplayName} is locked. {user?.Error}");
                        return null;
                    }
                    if (user?.HasError == true)
                    {
                        Log.Error($"Error getting username {user.DisplayName}. Error:{user?.Error}");
                        return null;
                    }
                }

                return user.RecordId;
            }
            catch (Exception e)
            {
                Log.Error("Error getting the ServiceNow setting instance: " + instance.InstanceName + " - " + e.Message, e);
                return null;
            }
        }

        /// <summary>
        /// Pairs each template field's DisplayName with its Name, in template order. Unlike
        /// TestConnection, exceptions from the client propagate to the caller.
        /// </summary>
        public List<TicketingTableFieldLabelName> GetTableFieldLabels(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            CherwellRestApiClient cherwellRestApiClient = new CherwellRestApiClient(instance.InstanceName, instance.ClientId, instance.UserName, instance.Password, allowNonPrefixedDecryption);
            var incidentTemplate = cherwellRestApiClient.GetBusinessObjectTemplateFields();
            var fieldLabels = new List<TicketingTableFieldLabelName>();
            foreach (var field in incidentTemplate.Fields)
            {
                TicketingTableFieldLabelName fieldLabel = new TicketingTableFieldLabelName(field.DisplayName, field.Name);
                fieldLabels.Add(fieldLabel);
            }
             
            return fieldLabels;
        }
        /// <summary>
        /// Built from CherwellConstants without a server call, so the instance and flag do not
        /// affect the result. The first entry is ("1", "Company").
        /// </summary>
        public List<IncidentImpact> GetIncidentImpacts(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            List<IncidentImpact> impacts = new List<IncidentImpact>();
            foreach (var impactOption in CherwellConstants.ImpactOptions)
            {
                impacts.Add(new IncidentImpact(impactOption.Key.ToString(), impactOption.Value));
            }
            
            return impacts;
        }
        /// <summary>
        /// Built from constants like impacts, giving ("1", "High"), ("2", "Medium") and ("3",
        /// "Low").
        /// </summary>
        public List<IncidentUrgency> GetIncidentUrgencies(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            List<IncidentUrgency> urgencies = new List<IncidentUrgency>();
            foreach (var urgencyOption in CherwellConstants.UrgencyOptions)
            {
                urgencies.Add(new IncidentUrgency(urgencyOption.Key.ToString(), urgencyOption.Value));
            }
            
            return urgencies;
        }

        /// <summary>
        /// Returns a single ("1", "Undefined") code.
        /// </summary>
        public List<IncidentResolutionCode> GetIncidentResolutionCodes(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            List<IncidentResolutionCode> codes = new List<IncidentResolutionCode>
            {
                new IncidentResolutionCode("1", "Undefined")
            };

            return codes;
        }

        /// <summary>
        /// Cherwell returns states as plain strings, so each string serves as both Id and
        /// Description.
        /// </summary>
        public List<IncidentState> GetIncidentStates(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            CherwellRestApiClient cherwellRestApiClient = new CherwellRestApiClient(instance.InstanceName, instance.ClientId, instance.UserName, instance.Password, allowNonPrefixedDecryption);
            var listStates = cherwellRestApiClient.GetIncidentStates();
            var states = new List<IncidentState>();
            foreach (var state in listStates)
            {
                states.Add(new IncidentState { Id = state, Description = state });
            }

            return states;
        }

        public List<Incident> CloseIncidents(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, List<IncidentState> incidentStates, List<TicketingIncident> incidentsToClose)
        { 
            return null;
        }

        /// <summary>
        /// The order matters: the template is needed to build the fields, the save returns the
        /// public id, and the re-read by that id supplies server-assigned values such as SysId and
        /// Number, which GetIncidentCreated copies onto snowIncident.
        /// </summary>
        public TicketingIncident CreateIncident(TicketingIncident snowIncident, TicketingInstanceApiConnection instance, string cmdbConfigurationItem,
                                                bool allowNonPrefixedDecryption, Dictionary<string, object> data, bool testConnection = false)
        {
            CherwellRestApiClient cherwellRestApiClient = new CherwellRestApiClient(instance.InstanceName, instance.ClientId, instance.UserName, instance.Password, allowNonPrefixedDecryption);
            var incidentTemplate = cherwellRestApiClient.GetBusinessObjectTemplateFields();
            var incident = CreateBusinessObjectIncident(cherwellRestApiClient.BusinessObjectId, instance, snowIncident, incidentTemplate, data);
            var incidentCreated = cherwellRestApiClient.SaveBusinessObject(incident);
            var incidentRsp = cherwellRestApiClient.GetBusinessObjectIncident(incidentCreated.BusObPublicId);
            snowIncident = GetIncidentCreated(instance, snowIncident, incidentRsp);
            return snowIncident;
        }

        public List<Incident> GetAllIncidentsToUpdate(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            // Runs before the search is built because it may replace UserSysId, which the creator
            // filter below uses.
            instance = SetInstanceSetting(instance, allowNonPrefixedDecryption);
            CherwellRestApiClient cherwellRestApiClient = new CherwellRestApiClient(instance.InstanceName, instance.ClientId, instance.UserName, instance.Password, allowNonPrefixedDecryption);
            var incidentTemplate = cherwellRestApiClient.GetBusinessObjectTemplateFields();
            var searchBusinessObject = new SearchBusinessObject { BusObId = cherwellRestApiClient.BusinessObjectId, Filters = new List<SearchBusinessObjectFilter>() };
            // Restricts results to records whose CreatedByID equals the integration user. If the
            // template has no field with that name, Find returns null and reading FieldId throws.
            var fieldName = incidentTemplate.Fields.Find(x => x.Name.Equals("CreatedByID")).FieldId;
            searchBusinessObject.Filters.Add(new SearchBusinessObjectFilter { FieldId = fieldName, Operator = "eq", Value = instance.UserSysId });
            //Added a last modified filter
            var lastCheckDateTime = instance.LastCheckDateTime.AddHours(-4);
            // The window starts 4 hours before LastCheckDateTime. Example: a last check at 14:30
            // gives 10:30, formatted with a 12-hour clock and the current culture's AM/PM
            // designator, such as "10:30 AM" after the date.
            fieldName = incidentTemplate.Fields.Find(x => x.Name.Equals("LastModifiedDateTime")).FieldId;
            searchBusinessObject.Filters.Add(new SearchBusinessObjectFilter { FieldId = fieldName, Operator = "gt", Value = lastCheckDateTime.ToString("MM/dd/yyyy hh:mm tt") });
            var searchResults = cherwellRestApiClient.GetSearchResults(searchBusinessObject);
            // A null result or zero rows makes the method return null rather than an empty list.
            if (searchResults?.TotalRows > 0)
            {
                // Each search hit is turned into a read request identified by its object id,
                // public id and record id. StopOnError is set to true on the batch.
                var searchBusinessObjectbatch = new SearchBusinessObjectBatch { StopOnError = true, ReadRequests = new List<BusinessObjectIncidentRsp>() };
                foreach (var incident in searchResults.BusinessObjects)
                {
                    searchBusinessObjectbatch.ReadRequests.Add(new BusinessObjectIncidentRsp { BusObId = incident.BusObId, BusObPublicId = incident.BusObPublicId, BusObRecId = incident.BusObRecId });
                }
                // Each record returned by the batch call is mapped to an Incident with the
                // instance's settings.
                var incidents = cherwellRestApiClient.GetBusinessobjectBatch(searchBusinessObjectbatch);
                var ticketingInvidents = new List<Incident>();
                foreach (var incident in incidents)
                {
                    ticketingInvidents.Add(incident.MapToIncident(instance)); 
                }

                return ticketingInvidents;
            }

            return null;
        }

        public List<string> GetAllIncidentSysIdsByInstance(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            return null;
        }

        /// <summary>
        /// Appends additionalDescription and then worknotes to the existing Description, each after
        /// a newline, and skips empty parts. Example: "A", "B", "C" becomes "A\nB\nC". Only the
        /// Description field is sent, and the record is targeted by the incident's Number as public
        /// id and SysId as record id.
        /// </summary>
        public TicketingIncident UpdateIncidentDescription(TicketingIncident incident, string additionalDescription, 
                                                            TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption,
                                                            string worknotes = null)
        {
            CherwellRestApiClient cherwellRestApiClient = new CherwellRestApiClient(instance.InstanceName, instance.ClientId, instance.UserName, instance.Password, allowNonPrefixedDecryption);
            var incidentTemplate = cherwellRestApiClient.GetBusinessObjectTemplateFields();
            string description = incident.Description;
            if (!string.IsNullOrEmpty(additionalDescription))
                description = description + '\n' + additionalDescription;
            if (!string.IsNullOrEmpty(worknotes))
                description = description + '\n' + worknotes; //If worknotes are available then worknotes should be added to description

            List<BusinessObjectFieldsRsp> fields = new List<BusinessObjectFieldsRsp>();
            var field = incidentTemplate.SetFieldValueByName(CherwellConstants.Fields.Description, description);
            if (field != null) fields.Add(field);

            var businessObject = new BusinessObjectIncidentRsp
            {
                BusObId = cherwellRestApiClient.BusinessObjectId,
                BusObPublicId = incident.Number,
                BusObRecId = incident.SysId,
                Fields = fields
            };
            // Like CreateIncident, the record is saved, re-read by the returned public id and
            // copied back onto the incident.
            var incidentCreated = cherwellRestApiClient.SaveBusinessObject(businessObject);
            var incidentRsp = cherwellRestApiClient.GetBusinessObjectIncident(incidentCreated.BusObPublicId);
            incident = GetIncidentCreated(instance, incident, incidentRsp);
            return incident;
        }

        /// <summary>
        /// Explicit interface implementations like this one can only be called through an
        /// ITicketingSystem&lt;T&gt; reference.
        /// </summary>
        List<Incident> ITicketingSystem<T>.GetAllIncidentsbySelrifenId(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, int[] selrifenIds)
        {
            throw new NotSupportedException();
        }

        Dictionary<string, object> ITicketingSystem<T>.GetDataCreateIncident(TicketingInstanceApiConnection instance, TicketingIncident incident, Dictionary<string, object> data, string cmdbConfigurationItem)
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
