/*
 * Manages the incident queue. AddTicketIncidentQueue inserts an entry and returns its new id.
 * UpdateTicketIncidentQueue later attaches an incident number and generation time to an entry,
 * keyed on IncidentQueue_Id and sent under the same @incidentqueue_id name the add reads back.
 * GetListTicketIncidentQueue lists the entries for one alert configuration.
 * DeleteTicketIncidentQueue calls a removal procedure with no arguments.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Entities;
using Common.Enums;

namespace DAL.TicketingAPIDAL
{
	public class IncidentQueueSystemDal : ItemDAO<IncidentQueue, Materializator<IncidentQueue>>
	{
		protected IncidentQueueSystemDal()
		{
		}

		public static IncidentQueueSystemDal Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new IncidentQueueSystemDal();
				}
				return (IncidentQueueSystemDal)_instance;
			}
		}

		public int AddTicketIncidentQueue(IncidentQueue incident)
		{
			int incidentQueue_Id = 0;

			var param = new List<SqlParameter>();
			param.AddInputParameter("@alertstate_id", System.Data.SqlDbType.Int, incident.AlertState_Id);
			param.AddInputParameter("@entity_name", System.Data.SqlDbType.VarChar, incident.EntityName);
			param.AddInputParameter("@alertconfig_id", System.Data.SqlDbType.Int, incident.AlertConfig_Id);
			param.AddInputParameter("@insertion_time", System.Data.SqlDbType.DateTime, incident.InsertionTime);

			param.AddOutputParameter("@incidentqueue_id", System.Data.SqlDbType.Int, null);
			param.AddOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);

			Execute_StoredProcedure("AddTicketIncidentQueue", param);

			// Reads the outputs by position. 4 inputs plus 2 outputs make 6 parameters, so index 5
			// is @errorcode and index 4 is @incidentqueue_id. Any result other than OK leaves the
			// return value at 0.
			if ((EDBResult)param[param.Count - 1].Value == EDBResult.OK)
			{
				incidentQueue_Id = (int)param[param.Count - 2].Value;
			}

			return incidentQueue_Id;
		}

		public void UpdateTicketIncidentQueue(IncidentQueue incident)
		{
			var param = new List<SqlParameter>();
			param.AddInputParameter("@incidentqueue_id", System.Data.SqlDbType.Int, incident.IncidentQueue_Id);
			param.AddInputParameter("@incident_number", System.Data.SqlDbType.VarChar, incident.IncidentNumber);
			param.AddInputParameter("@generation_time", System.Data.SqlDbType.DateTime, incident.GenerationTime);

			Execute_StoredProcedure("UpdateTicketIncidentQueue", param);
		}

		/// <summary>
		/// Sends an empty parameter list, so which rows are removed is decided by the procedure
		/// alone.
		/// </summary>
		public void DeleteTicketIncidentQueue()
		{
			var param = new List<SqlParameter>();
			Execute_StoredProcedure("DeleteTicketIncidentQueue", param);
		}

		public List<IncidentQueue> GetListTicketIncidentQueue(int alertConfig_Id)
		{
			var param = new List<SqlParameter>();
			param.AddInputParameter("@alertconfig_id", System.Data.SqlDbType.Int, alertConfig_Id);
			return Execute_GetList("GetListTicketIncidentQueue", param);
		}

	}
}
