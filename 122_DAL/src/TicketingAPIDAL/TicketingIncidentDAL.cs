/*
 * Stores and maintains ticketing incidents by calling stored procedures through inherited Execute
 * helpers. The helpers are reached via a lazily created Instance. Lookups go by internal id, by
 * sys_id, or by a list of sys_ids. The insert copies the generated id back onto the incident. The
 * two update paths first normalize the closed and resolved dates on the incident object and then
 * send the full field set, keyed either by instance and sys_id or by internal id. Other calls
 * delete incidents missing from a supplied sys_id set, bump the failure count, and list incidents
 * by instance or alert config.
 */
using Entities;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using Common.Enums;

namespace DAL.TicketingAPIDAL {
    public class TicketingIncidentDAL : ItemDAO<TicketingIncident, Materializator<TicketingIncident>> {

        protected TicketingIncidentDAL() { }

        public static TicketingIncidentDAL Instance {
            get {
                // The object is built on the first read of Instance. Every later read returns that
                // stored object, cast to this type.
                if (_instance == null) {
                    _instance = new TicketingIncidentDAL();
                }
                return (TicketingIncidentDAL)_instance;
            }
        }

        public TicketingIncident GetTicketIncidentById(int? incidentId) {
            var param = new List<SqlParameter>();

            param.AddInputParameter("@snow_incident_id", System.Data.SqlDbType.Int, incidentId);

            return this.Execute_Get("GetTicketIncidentById", param);
        }

        /// <summary>
        /// This looks up a single incident by its sys_id string.
        /// </summary>
        public TicketingIncident GetTicketIncidentBySysId(string sys_id) {
            var param = new List<SqlParameter>();

            param.AddInputParameter("@sys_id", System.Data.SqlDbType.VarChar, sys_id);

            return this.Execute_Get("GetTicketIncidentBySysId", param);
        }

        public List<TicketingIncident> GetTicketIncidentsBySysIdList(string[] sys_ids) {
            // All ids travel as one comma-joined VarChar, for example ["a1","b2"] becomes "a1,b2".
            // An empty array sends an empty string. string.Join throws on a null array.
            string sys_idsString = string.Join(",",sys_ids);
            var param = new List<SqlParameter>();
            param.AddInputParameter("@sys_ids", System.Data.SqlDbType.VarChar, sys_idsString);

            return this.Execute_GetList("GetTicketIncidentsBySysIdList", param);
        }

        /// <summary>
        /// On success this fills in incident.Id from the generated key, but only when the incident
        /// arrives with Id 0.
        /// </summary>
        public void AddTicketIncident(TicketingIncident incident) {
            var param = new List<SqlParameter>();

            // @incident_id must stay the first parameter, because the code after execution reads
            // the generated id from param[0].
            param.AddOutputParameter("@incident_id", SqlDbType.Int, 0);
            param.AddInputParameter("@snow_instance_id", System.Data.SqlDbType.Int, incident.InstanceId);
            param.AddInputParameter("@sn_table_name", System.Data.SqlDbType.VarChar, incident.TableName);
            param.AddInputParameter("@sys_id", System.Data.SqlDbType.VarChar, incident.SysId);
            param.AddInputParameter("@number", System.Data.SqlDbType.VarChar, incident.Number);
            param.AddInputParameter("@state", System.Data.SqlDbType.VarChar, incident.State);
            param.AddInputParameter("@active", System.Data.SqlDbType.VarChar, incident.Active);
            param.AddInputParameter("@created_time", System.Data.SqlDbType.DateTime, incident.CreatedDateTime);
            param.AddInputParameter("@last_snow_update_time", System.Data.SqlDbType.DateTime, incident.LastChangeTime);
            param.AddInputParameter("@category", System.Data.SqlDbType.VarChar, incident.Category);
            param.AddInputParameter("@priority", System.Data.SqlDbType.Int, incident.Priority);
            param.AddInputParameter("@urgency", System.Data.SqlDbType.Int, incident.Urgency);
            param.AddInputParameter("@severity", System.Data.SqlDbType.Int, incident.Impact);
            param.AddInputParameter("@close_code", System.Data.SqlDbType.VarChar, incident.CloseCode);
            param.AddInputParameter("@description", System.Data.SqlDbType.VarChar, incident.Description);
            param.AddInputParameter("@short_description", System.Data.SqlDbType.VarChar, incident.ShortDescription);
            param.AddInputParameter("@assignment_group", System.Data.SqlDbType.VarChar, incident.AssignmentGroup);
            param.AddInputParameter("@assigned_to", System.Data.SqlDbType.VarChar, incident.AssignedTo);
            param.AddInputParameter("@alertassetstate_id", System.Data.SqlDbType.Int, incident.AlertassetstateId);
            param.AddInputParameter("@alertconfig_id", System.Data.SqlDbType.Int, incident.AlertConfigId);
            param.AddInputParameter("@number_of_failures", System.Data.SqlDbType.Int, incident.NumberOfFailures);

            // @errorcode must be the last parameter added, because its value is read back by
            // position as param[Count-1].
            param.AddOutputParameter("@errorcode", System.Data.SqlDbType.Int, (int)EDBResult.Success);

            this.Execute_StoredProcedure("AddTicketIncident", param);

            // The output value is cast to EDBResult. If another parameter were appended after
            // @errorcode, this would read the wrong value.
            EDBResult err = (EDBResult)param[param.Count-1].Value;

            // Both conditions are required. An incident that already has an id keeps it, and a
            // failed insert leaves Id at 0.
            if (incident.Id == 0 && err == EDBResult.Success)
            {
                incident.Id = (int) param[0].Value;
            }
        }

        /// <summary>
        /// If the new state is 'Resolved', and the previous ticket's resolved date was not populated because SNOW did not share the resolved date information,
        /// then we set the resolved date to the value of the last snow update time.
        /// </summary>
        /// <param name="incident"></param>
        /// <returns></returns>
        private static DateTime GetResolvedDateIncident(TicketingIncident incident)
        {
            // State must not be null, since ToUpper is called on it. The match is a substring
            // test, so "Resolved" and "RESOLVED - pending" both qualify. Only a resolved date
            // still equal to SqlDateTime.MinValue is replaced with LastChangeTime.
            if (incident.State.ToUpper().Contains("RESOLVED") && incident.ResolvedDateTime == (DateTime)SqlDateTime.MinValue)
            {
                return incident.LastChangeTime;
            }
            return incident.ResolvedDateTime;
        }

        /// <summary>
        /// If the new state is 'CLOSED', and the previous ticket's closed date was not populated because SNOW did not share the closed date information,
        /// then we set the closed date to the value of the last snow update time.
        /// </summary>
        /// <param name="incident"></param>
        /// <returns></returns>
        private static DateTime GetCloseDateIncident(TicketingIncident incident)
        {
            // This uses the same rule as the resolved date, applied to "CLOSED" and
            // ClosedDateTime. Any other state returns the stored date unchanged.
            if (incident.State.ToUpper().Contains("CLOSED") && incident.ClosedDateTime == (DateTime)SqlDateTime.MinValue)
            {
                return incident.LastChangeTime;
            }
            return incident.ClosedDateTime;
        }

        /// <summary>
        /// This changes the passed incident's ClosedDateTime and ResolvedDateTime before sending
        /// them, so callers see the adjusted dates afterwards.
        /// </summary>
        public void UpdateTicketIncidentBySysId(TicketingIncident incident) {

            // A date below the SQL datetime range, such as an unset default DateTime, is raised to
            // SqlDateTime.MinValue. That keeps it sendable as SqlDbType.DateTime and lets the
            // equality check in the helpers recognize it.
            if (incident.ClosedDateTime < (DateTime)SqlDateTime.MinValue)
            {
                incident.ClosedDateTime = SqlDateTime.MinValue.Value;
            }

            if (incident.ResolvedDateTime < (DateTime)SqlDateTime.MinValue)
            {
                incident.ResolvedDateTime = SqlDateTime.MinValue.Value;
            }

            // These calls must run after the clamping. For example, a Closed incident with a
            // default ClosedDateTime is first raised to SqlDateTime.MinValue and then replaced
            // with LastChangeTime. Without the clamp, the default value would not equal
            // SqlDateTime.MinValue and would be left as is.
            incident.ResolvedDateTime = GetResolvedDateIncident(incident);
            incident.ClosedDateTime = GetCloseDateIncident(incident);

            var param = new List<SqlParameter>();

            // The row is identified by instance and sys_id. Created time, table name, alert ids
            // and failure count are not sent, so this call does not change them.
            param.AddInputParameter("@instance_id", SqlDbType.Int, incident.InstanceId);

            param.AddInputParameter("@sys_id", System.Data.SqlDbType.VarChar, incident.SysId);

            param.AddInputParameter("@number", System.Data.SqlDbType.VarChar, incident.Number);
            param.AddInputParameter("@state", System.Data.SqlDbType.VarChar, incident.State);
            param.AddInputParameter("@active", System.Data.SqlDbType.VarChar, incident.Active);
            param.AddInputParameter("@last_snow_update_time", System.Data.SqlDbType.DateTime, incident.LastChangeTime);
            param.AddInputParameter("@category", System.Data.SqlDbType.VarChar, incident.Category);
            param.AddInputParameter("@priority", System.Data.SqlDbType.Int, incident.Priority);
            param.AddInputParameter("@urgency", System.Data.SqlDbType.Int, incident.Urgency);
            param.AddInputParameter("@severity", System.Data.SqlDbType.Int, incident.Impact);
            param.AddInputParameter("@close_code", System.Data.SqlDbType.VarChar, incident.CloseCode);
            param.AddInputParameter("@close_notes", System.Data.SqlDbType.VarChar, incident.CloseNotes);
            param.AddInputParameter("@closed_date", System.Data.SqlDbType.DateTime, incident.ClosedDateTime);
            param.AddInputParameter("@resolved_date", System.Data.SqlDbType.DateTime, incident.ResolvedDateTime);
            param.AddInputParameter("@description", System.Data.SqlDbType.VarChar, incident.Description);
            param.AddInputParameter("@short_description", System.Data.SqlDbType.VarChar, incident.ShortDescription);
            param.AddInputParameter("@assignment_group", System.Data.SqlDbType.VarChar, incident.AssignmentGroup);
            param.AddInputParameter("@assigned_to", System.Data.SqlDbType.VarChar, incident.AssignedTo);

            param.AddOutputParameter("@errorcode", System.Data.SqlDbType.Int, (int)EDBResult.Success);

            this.Execute_StoredProcedure("UpdateTicketIncident", param);
        }

        /// <summary>
        /// This normalizes dates in the same order as UpdateTicketIncidentBySysId, including the
        /// change to the caller's object. It differs only in how the row is keyed and in the
        /// procedure it calls.
        /// </summary>
        public void UpdateTicketIncidentBySelrifenId(TicketingIncident incident) {
            if (incident.ClosedDateTime < (DateTime)SqlDateTime.MinValue)
            {
                incident.ClosedDateTime = SqlDateTime.MinValue.Value;
            }

            if (incident.ResolvedDateTime < (DateTime)SqlDateTime.MinValue)
            {
                incident.ResolvedDateTime = SqlDateTime.MinValue.Value;
            }

            incident.ResolvedDateTime = GetResolvedDateIncident(incident);

            incident.ClosedDateTime = GetCloseDateIncident(incident);

            var param = new List<SqlParameter>();

            // The internal incident id is the key here, and no instance id is passed.
            param.AddInputParameter("@snow_incident_id", System.Data.SqlDbType.Int, incident.Id);

            param.AddInputParameter("@sys_id", System.Data.SqlDbType.VarChar, incident.SysId);

            param.AddInputParameter("@number", System.Data.SqlDbType.VarChar, incident.Number);
            param.AddInputParameter("@state", System.Data.SqlDbType.VarChar, incident.State);
            param.AddInputParameter("@active", System.Data.SqlDbType.VarChar, incident.Active);
            param.AddInputParameter("@last_snow_update_time", System.Data.SqlDbType.DateTime, incident.LastChangeTime);
            param.AddInputParameter("@category", System.Data.SqlDbType.VarChar, incident.Category);
            param.AddInputParameter("@priority", System.Data.SqlDbType.Int, incident.Priority);
            param.AddInputParameter("@urgency", System.Data.SqlDbType.Int, incident.Urgency);
            param.AddInputParameter("@severity", System.Data.SqlDbType.Int, incident.Impact);
            param.AddInputParameter("@close_code", System.Data.SqlDbType.VarChar, incident.CloseCode);
            param.AddInputParameter("@close_notes", System.Data.SqlDbType.VarChar, incident.CloseNotes);
            param.AddInputParameter("@closed_date", System.Data.SqlDbType.DateTime, incident.ClosedDateTime);
            param.AddInputParameter("@resolved_date", System.Data.SqlDbType.DateTime, incident.ResolvedDateTime);
            param.AddInputParameter("@description", System.Data.SqlDbType.VarChar, incident.Description);
            param.AddInputParameter("@short_description", System.Data.SqlDbType.VarChar, incident.ShortDescription);
            param.AddInputParameter("@assignment_group", System.Data.SqlDbType.VarChar, incident.AssignmentGroup);
            param.AddInputParameter("@assigned_to", System.Data.SqlDbType.VarChar, incident.AssignedTo);

            param.AddOutputParameter("@errorcode", System.Data.SqlDbType.Int, (int)EDBResult.Success);

            this.Execute_StoredProcedure("UpdateTicketIncidentBySelrifenId", param);
            
        }

        /// <summary>
        /// This method deletes Incidents that Ump has that do not appear in SNOW
        /// </summary>
        /// <param name="sysIds"></param>
        public void DeleteTicketIncidentsNotInSysIdList(int instanceId, List<string> sysIds){
            // The sys_ids go as a one-column table-valued parameter in list order. An empty list
            // sends an empty table, and the procedure then receives no ids to keep.
            DataTable dt =new DataTable();
            dt.Columns.Add("sys_id", typeof(string));
            sysIds.ForEach(x=>{
                dt.Rows.Add(x);
            });
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@instance_id", SqlDbType.Int, instanceId);
            // @errorcode is not added here, unlike the insert and update calls.
            parameters.AddInputParameter("@sys_ids", System.Data.SqlDbType.Structured, dt);
            Execute_StoredProcedure("DeleteTicketIncidentNotInSysIdList",parameters);
        }
        /// <summary>
        /// Only the incident's Id is sent. Any change to the failure count is made by the
        /// procedure, and the in-memory incident is left unchanged.
        /// </summary>
        public void UpdateTicketIncidentNumFailures(TicketingIncident incident)
        {
            var param = new List<SqlParameter>();

            param.AddInputParameter("@snow_incident_id", System.Data.SqlDbType.Int, incident.Id);

            this.Execute_StoredProcedure("UpdateTicketIncidentNumFailures", param);
        }

        public List<TicketingIncident> GetTicketIncidentsWithoutIncidentNumber(int instanceId)
        {
            var param = new List<SqlParameter>();
            param.AddInputParameter("@instanceId", SqlDbType.Int, instanceId);

            return this.Execute_GetList("GetTicketIncidentsWithoutIncidentNumber", param);
        }

        /// <summary>
        /// Both the instance and the alert configuration filter the rows returned, giving the
        /// active incidents of one data-collection alert.
        /// </summary>
        public List<TicketingIncident> GetActiveIncidentsForDataCollectionAlerts(int alertConfigId, int instanceId) {
            var param = new List<SqlParameter>();

            param.AddInputParameter("@instance_id", SqlDbType.Int, instanceId);
            param.AddInputParameter("@alertConfigId", SqlDbType.Int, alertConfigId);

            return this.Execute_GetList("GetActiveIncidentsForDataCollectionAlerts", param);
        }
    }
}
