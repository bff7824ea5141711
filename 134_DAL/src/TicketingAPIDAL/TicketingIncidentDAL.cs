/*
 * Stores and reads ticketing incidents through stored procedures. It offers lookups by numeric id,
 * by one external sys_id or by a comma-joined list of them, and an insert that reports back the
 * new id. It also has two updates keyed by instance and sys_id or by numeric id, a delete of an
 * instance's incidents whose sys_id is not in a given list, a failure-count update and two
 * filtered list queries. Both update paths first normalize the resolved and closed dates in place,
 * so the caller's object changes before anything is sent.
 */
using Common.Enums;
using Common.Extensions.Serialize;
using Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace DAL.TicketingAPIDAL
{
    /// <summary>
    /// Declares TicketingAPI generic methods to retrieve information from database, generally a collection of entities.
    /// </summary>
    public class TicketingIncidentDAL : ItemDAO<TicketingIncident,
        Materializator<TicketingIncident>>
    {
        protected TicketingIncidentDAL()
        {
        }

        public static TicketingIncidentDAL Instance
        {
            get
            {
                if (_instance is null)
                {
                    _instance = new TicketingIncidentDAL();
                }
                return (TicketingIncidentDAL)_instance;
            }
        }


        public TicketingIncident GetTicketIncidentById(int? incidentId)
        {
            List<SqlParameter> _params = new List<SqlParameter>();
            _params.AddInputParameter("@snow_incident_id", SqlDbType.Int, incidentId);
            return Execute_Get("GetTicketIncidentById", _params);
        }

        public TicketingIncident GetTicketIncidentBySysId(string sys_id)
        {
            List<SqlParameter> _params = new List<SqlParameter>();
            _params.AddInputParameter("@sys_id", SqlDbType.VarChar, sys_id);
            return Execute_Get("GetTicketIncidentBySysId", _params);
        }

        /// <summary>
        /// The ids travel as one comma-separated VarChar: {"a1","b2"} becomes "a1,b2", so an id
        /// that contains a comma reads as two ids. A null array makes string.Join throw
        /// ArgumentNullException, and an empty array sends an empty string.
        /// </summary>
        public List<TicketingIncident> GetTicketIncidentsBySysIdList(string[] sys_ids)
        {
            string sysIds = string.Join(",", sys_ids);
            List<SqlParameter> _params = new List<SqlParameter>();
            _params.AddInputParameter("@sys_ids", SqlDbType.VarChar, sysIds);
            return Execute_GetList("GetTicketIncidentsBySysIdList", _params);
        }

        public void AddTicketIncident(TicketingIncident incident)
        {
            List<SqlParameter> _params = new List<SqlParameter>();
            // The output parameters are read back by position below, so @incident_id must stay
            // first and @errorcode must stay last.
            _params.AddOutputParameter("@incident_id", SqlDbType.Int, 0);
            _params.AddInputParameter("@snow_instance_id", SqlDbType.Int, incident.InstanceId);
            _params.AddInputParameter("@sn_table_name", SqlDbType.VarChar, incident.TableName);
            _params.AddInputParameter("@sys_id", SqlDbType.VarChar, incident.SysId);
            _params.AddInputParameter("@number", SqlDbType.VarChar, incident.Number);
            _params.AddInputParameter("@state", SqlDbType.VarChar, incident.State);
            _params.AddInputParameter("@active", SqlDbType.VarChar, incident.Active);
            _params.AddInputParameter("@created_time", SqlDbType.DateTime, incident.CreatedDateTime);
            _params.AddInputParameter("@last_snow_update_time", SqlDbType.DateTime, incident.LastChangeTime);
            _params.AddInputParameter("@category", SqlDbType.VarChar, incident.Category);
            _params.AddInputParameter("@priority", SqlDbType.Int, incident.Priority);
            _params.AddInputParameter("@urgency", SqlDbType.Int, incident.Urgency);
            // Impact is stored under @severity, and both update methods map it the same way.
            _params.AddInputParameter("@severity", SqlDbType.Int, incident.Impact);
            _params.AddInputParameter("@close_code", SqlDbType.VarChar, incident.CloseCode);
            _params.AddInputParameter("@description", SqlDbType.VarChar, incident.Description);
            _params.AddInputParameter("@short_description", SqlDbType.VarChar, incident.ShortDescription);
            _params.AddInputParameter("@assignment_group", SqlDbType.VarChar, incident.AssignmentGroup);
            _params.AddInputParameter("@assigned_to", SqlDbType.VarChar, incident.AssignedTo);
            _params.AddInputParameter("@alertassetstate_id", SqlDbType.Int, incident.AlertassetstateId);
            _params.AddInputParameter("@alertconfig_id", SqlDbType.Int, incident.AlertConfigId);
            _params.AddInputParameter("@number_of_failures", SqlDbType.Int, incident.NumberOfFailures);
            _params.AddOutputParameter("@errorcode", SqlDbType.Int, 0);
            Execute_StoredProcedure("AddTicketIncident", _params);
            // The error code is cast to EDBResult directly from the value of the last parameter.
            EDBResult resultCode = (EDBResult)_params[_params.Count - 1].Value;
            // Only a new incident (Id 0) gets its id filled in, and only on SUCCESS. An incident
            // that already has an Id keeps it. On any other result code the object is left as it
            // was, and no exception is raised here.
            if (incident.Id == 0 && resultCode == EDBResult.SUCCESS)
            {
                incident.Id = (int)_params[0].Value;
            }
        }

        /// <summary>
        /// Fills in a missing resolution date. When State contains RESOLVED in any letter case and
        /// ResolvedDateTime still equals the SQL minimum, LastChangeTime is used instead. For
        /// example, State "Resolved" with an unset date returns LastChangeTime, while State "Open"
        /// returns ResolvedDateTime unchanged. A null State throws NullReferenceException.
        /// </summary>
        private static DateTime GetResolvedDateIncident(TicketingIncident incident)
        {
            if (incident.State.ToUpper().Contains("RESOLVED") && incident.ResolvedDateTime == SqlDateTime.MinValue.Value)
            {
                return incident.LastChangeTime;
            }
            else
            {
                return incident.ResolvedDateTime;
            }
        }

        /// <summary>
        /// Applies the same rule to closure: a CLOSED state with ClosedDateTime at the SQL minimum
        /// takes LastChangeTime, and otherwise the stored closed date is kept.
        /// </summary>
        private static DateTime GetCloseDateIncident(TicketingIncident incident)
        {
            if (incident.State.ToUpper().Contains("CLOSED") && incident.ClosedDateTime == SqlDateTime.MinValue.Value)
            {
                return incident.LastChangeTime;
            }
            else
            {
                return incident.ClosedDateTime;
            }
        }

        public void UpdateTicketIncidentBySysId(TicketingIncident incident)
        {
            // Raises any date below what SQL DateTime can hold, such as default(DateTime), to
            // SqlDateTime.MinValue. This must run before the two helpers, because they test for
            // equality with that minimum. A default date left unclamped would not be replaced, and
            // it would fail as a DateTime parameter.
            if (incident.ClosedDateTime < SqlDateTime.MinValue.Value) { incident.ClosedDateTime = SqlDateTime.MinValue.Value; }
            if (incident.ResolvedDateTime < SqlDateTime.MinValue.Value) { incident.ResolvedDateTime = SqlDateTime.MinValue.Value; }
            // Each helper reads only its own date plus State and LastChangeTime, so the two
            // results do not depend on each other.
            incident.ResolvedDateTime = GetResolvedDateIncident(incident);
            incident.ClosedDateTime = GetCloseDateIncident(incident);

            List<SqlParameter> _params = new List<SqlParameter>();
            // The row is found by instance id and sys_id. Creation time, the alert ids and the
            // failure count from the insert are not sent, while close notes and both normalized
            // dates are.
            _params.AddInputParameter("@instance_id", SqlDbType.Int, incident.InstanceId);
            _params.AddInputParameter("@sys_id", SqlDbType.VarChar, incident.SysId);
            _params.AddInputParameter("@number", SqlDbType.VarChar, incident.Number);
            _params.AddInputParameter("@state", SqlDbType.VarChar, incident.State);
            _params.AddInputParameter("@active", SqlDbType.VarChar, incident.Active);
            _params.AddInputParameter("@last_snow_update_time", SqlDbType.DateTime, incident.LastChangeTime);
            _params.AddInputParameter("@category", SqlDbType.VarChar, incident.Category);
            _params.AddInputParameter("@priority", SqlDbType.Int, incident.Priority);
            _params.AddInputParameter("@urgency", SqlDbType.Int, incident.Urgency);
            _params.AddInputParameter("@severity", SqlDbType.Int, incident.Impact);
            _params.AddInputParameter("@close_code", SqlDbType.VarChar, incident.CloseCode);
            _params.AddInputParameter("@close_notes", SqlDbType.VarChar, incident.CloseNotes);
            _params.AddInputParameter("@closed_date", SqlDbType.DateTime, incident.ClosedDateTime);
            _params.AddInputParameter("@resolved_date", SqlDbType.DateTime, incident.ResolvedDateTime);
            _params.AddInputParameter("@description", SqlDbType.VarChar, incident.Description);
            _params.AddInputParameter("@short_description", SqlDbType.VarChar, incident.ShortDescription);
            _params.AddInputParameter("@assignment_group", SqlDbType.VarChar, incident.AssignmentGroup);
            _params.AddInputParameter("@assigned_to", SqlDbType.VarChar, incident.AssignedTo);
            // @errorcode is requested as output, but unlike AddTicketIncident this method does not
            // read it back.
            _params.AddOutputParameter("@errorcode", SqlDbType.Int, 0);
            Execute_StoredProcedure("UpdateTicketIncident", _params);
        }

        public void UpdateTicketIncidentBySelrifenId(TicketingIncident incident)
        {
            if (incident.ClosedDateTime < SqlDateTime.MinValue.Value) { incident.ClosedDateTime = SqlDateTime.MinValue.Value; }
            if (incident.ResolvedDateTime < SqlDateTime.MinValue.Value) { incident.ResolvedDateTime = SqlDateTime.MinValue.Value; }
            incident.ResolvedDateTime = GetResolvedDateIncident(incident);
            incident.ClosedDateTime = GetCloseDateIncident(incident);

            List<SqlParameter> _params = new List<SqlParameter>();
            _params.AddInputParameter("@snow_incident_id", SqlDbType.Int, incident.Id);
            _params.AddInputParameter("@sys_id", SqlDbType.VarChar, incident.SysId);
            _params.AddInputParameter("@number", SqlDbType.VarChar, incident.Number);
            _params.AddInputParameter("@state", SqlDbType.VarChar, incident.State);
            _params.AddInputParameter("@active", SqlDbType.VarChar, incident.Active);
            _params.AddInputParameter("@last_snow_update_time", SqlDbType.DateTime, incident.LastChangeTime);
            _params.AddInputParameter("@category", SqlDbType.VarChar, incident.Category);
            _params.AddInputParameter("@priority", SqlDbType.Int, incident.Priority);
            _params.AddInputParameter("@urgency", SqlDbType.Int, incident.Urgency);
            _params.AddInputParameter("@severity", SqlDbType.Int, incident.Impact);
            _params.AddInputParameter("@close_code", SqlDbType.VarChar, incident.CloseCode);
            _params.AddInputParameter("@close_notes", SqlDbType.VarChar, incident.CloseNotes);
            _params.AddInputParameter("@closed_date", SqlDbType.DateTime, incident.ClosedDateTime);
            _params.AddInputParameter("@resolved_date", SqlDbType.DateTime, incident.ResolvedDateTime);
            _params.AddInputParameter("@description", SqlDbType.VarChar, incident.Description);
            _params.AddInputParameter("@short_description", SqlDbType.VarChar, incident.ShortDescription);
            _params.AddInputParameter("@assignment_group", SqlDbType.VarChar, incident.AssignmentGroup);
            _params.AddInputParameter("@assigned_to", SqlDbType.VarChar, incident.AssignedTo);
            _params.AddOutputParameter("@errorcode", SqlDbType.Int, 0);
            Execute_StoredProcedure("UpdateTicketIncidentBySelrifenId", _params);
        }

        public void DeleteTicketIncidentsNotInSysIdList(int instanceId, List<string> sysIds)
        {
            // Builds a one-column table of sys_ids that is passed as a table-valued (Structured)
            // parameter, so its single string column must match the table type the procedure
            // declares. An empty list sends an empty table, and a null list throws
            // NullReferenceException.
            DataTable dt = new DataTable();
            dt.Columns.Add("sys_id", typeof(string));
            sysIds.ForEach(x => dt.Rows.Add(x));
            List<SqlParameter> _params = new List<SqlParameter>();
            _params.AddInputParameter("@instance_id", SqlDbType.Int, instanceId);
            _params.AddInputParameter("@sys_ids", SqlDbType.Structured, dt);
            Execute_StoredProcedure("DeleteTicketIncidentNotInSysIdList", _params);
        }

        /// <summary>
        /// Only the incident's Id is sent; every other field on the object is ignored.
        /// </summary>
        public void UpdateTicketIncidentNumFailures(TicketingIncident incident)
        {
            List<SqlParameter> _params = new List<SqlParameter>();
            _params.AddInputParameter("@snow_incident_id", SqlDbType.Int, incident.Id);
            Execute_StoredProcedure("UpdateTicketIncidentNumFailures", _params);
        }

        public List<TicketingIncident> GetTicketIncidentsWithoutIncidentNumber(int instanceId)
        {
            List<SqlParameter> _params = new List<SqlParameter>();
            // This procedure takes @instanceId rather than the @instance_id used elsewhere, and
            // the name must match the procedure's parameter.
            _params.AddInputParameter("@instanceId", SqlDbType.Int, instanceId);
            return Execute_GetList("GetTicketIncidentsWithoutIncidentNumber", _params);
        }

        public List<TicketingIncident> GetActiveIncidentsForDataCollectionAlerts(int alertConfigId, int instanceId)
        {
            List<SqlParameter> _params = new List<SqlParameter>();
            // Filters by both instance and alert configuration id. The method takes the alert
            // config id first, which is the reverse of the order in which the parameters are
            // added.
            _params.AddInputParameter("@instance_id", SqlDbType.Int, instanceId);
            _params.AddInputParameter("@alertConfigId", SqlDbType.Int, alertConfigId);
            return Execute_GetList("GetActiveIncidentsForDataCollectionAlerts", _params);
        }


    }
}
