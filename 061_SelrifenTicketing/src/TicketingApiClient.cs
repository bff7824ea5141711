/*
 * Static entry points that callers use for every ticketing operation on a configured connection.
 * Nearly every method logs the request with the connection's names, asks the factory for the
 * matching system typed to Incident, and hands the same arguments to that system's method. Because
 * of this, each call repeats the integration-type lookup, and an unknown type throws from the
 * factory before any remote work begins. The client keeps no state between calls. The exceptions
 * are the ConnectWise company lookup, which builds its system directly, and the two data-building
 * methods, which write no log entry.
 */
using Selrifen.Ticketing.Common;
using Selrifen.Ticketing.ConnectWise;
using Common;
using Entities;
using Entities.TicketingSystem;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.Ticketing
{
    public class TicketingApiClient
    {
        /// <summary>
        /// Ignores the connection's integration type and always uses the ConnectWise
        /// implementation, so the factory lookup is skipped here.
        /// </summary>
        public static string GetConnectWiseCompanies(TicketingInstanceApiConnection instance)
        {
            // The interpolation reads instance members, so a null instance throws here in every
            // method that logs first.
            Log.Info($"ITSM:  Getting Companies for ticketing instance {instance.InstanceName} - Instance Name: {instance.DisplayName}");

            var connectwise = new ConnectWiseTicketingSystem<Incident>();
            return connectwise.GetCompanies(instance);
        }

        /// <summary>
        /// The allowNonPrefixedDecryption flag is passed through unchanged, here and in the methods
        /// below. The client never reads it.
        /// </summary>
        public static List<Incident> GetAllIncidentUpdates(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            Log.Info($"ITSM:  Getting All Incident Updates for ticketing instance {instance.InstanceName} - Instance Name: {instance.DisplayName}");

            var ticketingSys = FactoryTicketingSystem<Incident>.Create(instance);

            return ticketingSys.GetAllIncidentsToUpdate(instance, allowNonPrefixedDecryption);
        }

        /// <summary>
        /// Passes the selrifenIds array to the system as given. The client does not check it for
        /// null or empty values.
        /// </summary>
        public static List<Incident> GetAllIncidentsbySelrifenId(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, int[] selrifenIds)
        {
            Log.Info($"ITSM:  Getting All Incident By Selrifen_Id fieldName for ticketing instance {instance.InstanceName} - Instance Name: {instance.DisplayName}");

            var ticketingSys = FactoryTicketingSystem<Incident>.Create(instance);

            return ticketingSys.GetAllIncidentsbySelrifenId(instance, allowNonPrefixedDecryption, selrifenIds);

        }

        public static List<string> GetAllIncidentSysIdsByInstance(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            Log.Info($"ITSM:  Getting All Incident SysIds for ticketing instance {instance.InstanceName} - Instance Name: {instance.DisplayName}");

            var ticketingSys = FactoryTicketingSystem<Incident>.Create(instance);

            return ticketingSys.GetAllIncidentSysIdsByInstance(instance, allowNonPrefixedDecryption);
        }

        /// <summary>
        /// The worknotes argument defaults to null and is forwarded as is. The caller receives
        /// whatever incident the system returns.
        /// </summary>
        public static TicketingIncident UpdateIncidentDescription(TicketingIncident incident, string additionalDescription, TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, string worknotes = null)
        {
            Log.Info($"ITSM:  Updating Incident Description for ticketing instance {instance.InstanceName} - Instance Name: {instance.DisplayName}");

            var ticketingSys = FactoryTicketingSystem<Incident>.Create(instance);

            return ticketingSys.UpdateIncidentDescription(incident, additionalDescription, instance, allowNonPrefixedDecryption, worknotes);
        }

        /// <summary>
        /// The testConnection argument defaults to false. It is forwarded with the other arguments,
        /// so the chosen system decides how a test create differs from a real one.
        /// </summary>
        public static TicketingIncident CreateIncident(TicketingIncident snowIncident, TicketingInstanceApiConnection instance, string cmdbConfigurationItem, bool allowNonPrefixedDecryption, Dictionary<string, object> data, bool testConnection = false)
        {
            Log.Info($"ITSM:  Creating New Incident for ticketing instance {instance.InstanceName} - Instance Name: {instance.DisplayName}");

            var ticketingSys = FactoryTicketingSystem<Incident>.Create(instance);

            return ticketingSys.CreateIncident(snowIncident, instance, cmdbConfigurationItem, allowNonPrefixedDecryption, data, testConnection);
        }

        public static string TestConnection(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            Log.Info($"ITSM:  Testing Connection for ticketing instance {instance.InstanceName} - Instance Name: {instance.DisplayName}");

            var ticketingSys = FactoryTicketingSystem<Incident>.Create(instance);

            return ticketingSys.TestConnection(instance, allowNonPrefixedDecryption);
        }

        /// <summary>
        /// Changes the caller's own instance by setting UserSysId, then returns that same object
        /// rather than a copy.
        /// </summary>
        public static TicketingInstanceApiConnection PopulateUserSysID(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            Log.Info($"ITSM:  Getting UserId for instance ticketing instance {instance.InstanceName} - Instance Name: {instance.DisplayName} - UserName: {instance.UserName}");

            var ticketingSys = FactoryTicketingSystem<Incident>.Create(instance);

            // The value is assigned whatever the system returns, so a null result replaces any
            // UserSysId already on the instance.
            instance.UserSysId = ticketingSys.GetUserSysId(instance, allowNonPrefixedDecryption);

            return instance;
        }

        public static List<TicketingTableFieldLabelName> GetTableFieldLabels(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            Log.Info($"ITSM:  Getting Static Fields for ticketing instance {instance.InstanceName} - Instance Name: {instance.DisplayName}");

            var ticketingSys = FactoryTicketingSystem<Incident>.Create(instance);

            var tableFields = ticketingSys.GetTableFieldLabels(instance, allowNonPrefixedDecryption);

            // A null result stays null instead of becoming an empty list. Otherwise labels are
            // sorted with the default string comparer, and labels that are equal keep their
            // original order because OrderBy is stable.
            return tableFields == null ? null : tableFields.OrderBy(x => x.FieldLabel).ToList();
        }

        public static List<IncidentImpact> GetImpacts(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            Log.Info($"ITSM:  Getting Impact List for ticketing instance {instance.InstanceName} - Instance Name: {instance.DisplayName}");

            var ticketingSys = FactoryTicketingSystem<Incident>.Create(instance);

            return ticketingSys.GetIncidentImpacts(instance, allowNonPrefixedDecryption);
        }

        public static List<IncidentUrgency> GetUrgencies(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            Log.Info($"ITSM:  Getting Urgencies List for ticketing instance {instance.InstanceName} - Instance Name: {instance.DisplayName}");

            var ticketingSys = FactoryTicketingSystem<Incident>.Create(instance);

            return ticketingSys.GetIncidentUrgencies(instance, allowNonPrefixedDecryption);
        }

        public static List<IncidentState> GetIncidentStates(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            Log.Info($"ITSM:  Getting States Lists for ticketing instance {instance.InstanceName} - Instance Name: {instance.DisplayName}");

            var ticketingSys = FactoryTicketingSystem<Incident>.Create(instance);

            return ticketingSys.GetIncidentStates(instance, allowNonPrefixedDecryption);
        }

        public static List<IncidentResolutionCode> GetIncidentResolutionCodes(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            Log.Info($"ITSM:  Getting Resolution Codes for ticketing instance {instance.InstanceName} - Instance Name: {instance.DisplayName}");

            var ticketingSys = FactoryTicketingSystem<Incident>.Create(instance);

            return ticketingSys.GetIncidentResolutionCodes(instance, allowNonPrefixedDecryption);
        }

        /// <summary>
        /// The incidentStates and incidentsToClose lists are forwarded unchanged. Any mapping of
        /// states to closures happens inside the chosen system.
        /// </summary>
        public static List<Incident> CloseIncidents(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, List<IncidentState> incidentStates, List<TicketingIncident> incidentsToClose)
        {
            // The null-conditional Count() lets a null incidentsToClose be logged with a blank
            // count instead of throwing. The null list is still passed on to the system.
            Log.Info($"ITSM:  Sending To Close { incidentsToClose?.Count() } Incidents for ticketing instance {instance.InstanceName} - Instance Name: {instance.DisplayName}");

            var ticketingSys = FactoryTicketingSystem<Incident>.Create(instance);

            return ticketingSys.CloseIncidents(instance, allowNonPrefixedDecryption, incidentStates, incidentsToClose);
        }

        /// <summary>
        /// Only builds the close-request payload from the description and does not send it. Unlike
        /// most methods here, it writes no log entry.
        /// </summary>
        public static Dictionary<string, object> GetDataCloseIncident(TicketingInstanceApiConnection instance, string closeDescription)
        {
            var ticketingSys = FactoryTicketingSystem<Incident>.Create(instance);

            return ticketingSys.GetDataCloseIncident(instance, closeDescription);
        }

        /// <summary>
        /// Builds the create payload from the incident, the caller's data dictionary and an
        /// optional configuration item, which defaults to null. As with the close payload, nothing
        /// is sent and nothing is logged.
        /// </summary>
        public static Dictionary<string, object> GetDataCreateIncident(TicketingInstanceApiConnection instance, TicketingIncident incident, Dictionary<string, object> data, string cmdbConfigurationItem = null)
        {
            var ticketingSys = FactoryTicketingSystem<Incident>.Create(instance);

            return ticketingSys.GetDataCreateIncident(instance, incident, data, cmdbConfigurationItem);
        }
    }
}
