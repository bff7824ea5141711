/*
 * Stores and reads incident events through stored procedures, using the generic item-access base
 * for list reads. AddIncidentEvent sends one event and reads the new id and an error code back
 * from output parameters. The two query methods each pass one integer filter and return the mapped
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Common.Enums;
using Entities;

namespace DAL.TicketingIncidentsDAL
{
    /// <summary>
    /// Incident Event DAL handles Incident Event data access
    /// </summary>
    public class IncidentEventDAL : ItemDAO<IncidentEvent, Materializator<IncidentEvent>>
    {
        protected IncidentEventDAL()
        {
        }

        /// <summary>
        /// Hides the base Instance and reuses the inherited _instance field, creating the object on
        /// first access and casting it back to this type.
        /// </summary>
        public new static IncidentEventDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IncidentEventDAL();
                }

                return (IncidentEventDAL)_instance;
            }
        }

        /// <summary>
        /// Returns the new event id, or 0 when the error code is anything other than SUCCESS, so 0
        /// means the event was not added.
        /// </summary>
        public long AddIncidentEvent(IncidentEvent incidentEvent)
        {
            long incidentEventId = 0;

            var paramList = new List<SqlParameter>();

            paramList.AddInputParameter("@event_type", SqlDbType.Int, incidentEvent.EventType);
            paramList.AddInputParameter("@snow_incident_id", SqlDbType.Int, incidentEvent.IncidentId);
            paramList.AddInputParameter("@backup_id", SqlDbType.BigInt, incidentEvent.BackupId);
            paramList.AddInputParameter("@created_date", SqlDbType.DateTime, incidentEvent.CreatedDate);
            paramList.AddInputParameter("@mapped_fields", SqlDbType.NVarChar, incidentEvent.MappedFields);
            // The order of these two output parameters matters, because the code below reads the
            // error code as the last entry and the id as the entry before it.
            paramList.AddOutputParameter("@incidentEventId", SqlDbType.BigInt);
            paramList.AddOutputParameter("@errorcode", SqlDbType.Int, 0);

            Execute_StoredProcedure("AddIncidentEvent", paramList);

            EDBResult result = (EDBResult)paramList[paramList.Count - 1].Value;

            if(result == EDBResult.SUCCESS)
            {
                // Read only after success; on failure the id output is left unread.
                incidentEventId = (long) paramList[paramList.Count - 2].Value;
            }

            return incidentEventId;
        }
        public List<IncidentEvent> GetIncidentEventByIncidentId(int incidentId)
        {
            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@incidentId", SqlDbType.Int, incidentId);

            return Execute_GetList("GetIncidentEventByIncidentId", paramList);

        }

        public List<IncidentEvent> GetAllIncidentEventsToSend(int instanceId)
        {
            var paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@instanceId", SqlDbType.Int, instanceId);

            return Execute_GetList("GetAllIncidentEventsToSend", paramList);
        }

    }
}
