using System.Collections.Generic;
using TicketingInstanceApiConnection = Entities.TicketingInstanceApiConnection;
using TicketingTableFieldLabelName = Entities.TicketingTableFieldLabelName;
using TicketingIncident = Entities.TicketingIncident;
using TicketingSystem = Entities.TicketingSystem;

namespace Selrifen.Ticketing.Common
{
    /// <summary>
    ///     Defines all Ticketing system interactions
    /// </summary>
    public interface ITicketingSystem<T>
    {
        /// <summary>
        ///     Get User SysId
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="allowNonPrefixedDecryption"></param>
        /// <returns></returns>
        string GetUserSysId(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption);

        /// <summary>
        ///     Test Connection
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="allowNonPrefixedDecryption"></param>
        /// <returns></returns>
        string TestConnection(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption);

        /// <summary>
        ///     Get All Table Field Labels
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="allowNonPrefixedDecryption"></param>
        /// <returns></returns>
        List<TicketingTableFieldLabelName> GetTableFieldLabels(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption);

        /// <summary>
        ///     Get Incident Impacts
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="allowNonPrefixedDecryption"></param>
        /// <returns></returns>
        List<TicketingSystem.IncidentImpact> GetIncidentImpacts(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption);

        /// <summary>
        ///     Get Incident Urgencies
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="allowNonPrefixedDecryption"></param>
        /// <returns></returns>
        List<TicketingSystem.IncidentUrgency> GetIncidentUrgencies(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption);

        /// <summary>
        ///     Get Incident States
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="allowNonPrefixedDecryption"></param>
        /// <returns></returns>
        List<TicketingSystem.IncidentState> GetIncidentStates(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption);

        /// <summary>
        ///     Get Incident Resolution Codes
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="allowNonPrefixedDecryption"></param>
        /// <returns></returns>
        List<TicketingSystem.IncidentResolutionCode> GetIncidentResolutionCodes(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption);

        /// <summary>
        ///     Get all incidents to update for Selrifen (states other than New or Closed)
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="allowNonPrefixedDecryption"></param>
        /// <returns></returns>
        List<Incident> GetAllIncidentsToUpdate(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption);

        /// <summary>
        ///     Get all incidents by Selrifen Id
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="selrifenIds"></param>
        /// <param name="allowNonPrefixedDecryption"></param>
        /// <returns></returns>
        List<Incident> GetAllIncidentsbySelrifenId(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, int[] selrifenIds);

        /// <summary>
        ///     Get all Incidents Sys Ids by Instance
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="allowNonPrefixedDecryption"></param>
        /// <returns></returns>
        List<string> GetAllIncidentSysIdsByInstance(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption);

        /// <summary>
        ///     Creates an Incident in the Ticketing Incident
        /// </summary>
        /// <param name="snowIncident"></param>
        /// <param name="instance"></param>
        /// <param name="cmdbConfigurationItem"></param>
        /// <param name="allowNonPrefixedDecryption"></param>
        /// <param name="data"></param>
        /// <param name="testConnection"></param>
        /// <returns></returns>
        TicketingIncident CreateIncident(TicketingIncident snowIncident, TicketingInstanceApiConnection instance,
            string cmdbConfigurationItem, bool allowNonPrefixedDecryption, Dictionary<string, object> data,
            bool testConnection = false);

        /// <summary>
        /// close an incidet in the Ticketing system instance
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="allowNonPrefixedDecryption"></param>
        /// <param name="incidentStates"></param>
        /// <param name="incidentsToClose"></param>
        /// <returns></returns>
        List<Incident> CloseIncidents(TicketingInstanceApiConnection instance,
            bool allowNonPrefixedDecryption, List<TicketingSystem.IncidentState> incidentStates,
            List<TicketingIncident> incidentsToClose);

        /// <summary>
        ///     Update Incident Description
        /// </summary>
        /// <param name="incident"></param>
        /// <param name="additionalDescription"></param>
        /// <param name="instance"></param>
        /// <param name="allowNonPrefixedDecryption"></param>
        /// <param name="worknotes"></param>
        /// <returns></returns>
        TicketingIncident UpdateIncidentDescription(TicketingIncident incident, string additionalDescription,
            TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, string worknotes = null);

        /// <summary>
        ///     Get an incident
        /// </summary>
        /// <param name="incident"></param>
        /// <param name="instance"></param>
        /// <param name="allowNonPrefixedDecryption"></param>
        /// <returns></returns>
        ITicketingSystemCanonicalIncidentReponse GetIncident(TicketingIncident incident,
            TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption);

        /// <summary>
        ///     Create the Data Dictionary to help with creating incidents
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="incident"></param>
        /// <param name="data"></param>
        /// <param name="cmdbConfigurationItem"></param>
        /// <returns></returns>
        Dictionary<string, object> GetDataCreateIncident(TicketingInstanceApiConnection instance,
            TicketingIncident incident, Dictionary<string, object> data, string cmdbConfigurationItem = null);

        /// <summary>
        ///     Create the Data Dictionary to help with closing incidents
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="closeDescription"></param>
        /// <returns></returns>
        Dictionary<string, object> GetDataCloseIncident(TicketingInstanceApiConnection instance, string closeDescription);

        /// <summary>
        ///     Return whether or not incident is active
        /// </summary>
        /// <param name="incident"></param>
        /// <param name="instance"></param>
        /// <param name="allowNonPrefixedDecryption"></param>
        /// <returns></returns>
        bool IsIncidentActive(ITicketingSystemCanonicalIncidentReponse incident, TicketingInstanceApiConnection instance,
            bool allowNonPrefixedDecryption);
    }
}
