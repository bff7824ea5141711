/*
 * Reads and writes incident data-collection alert records through a singleton created on first
 * use. The read sends an alert data-collection id and gets back a list of records. The write
 * passes every field of one record to a stored procedure. Both build a SqlParameter list with the
 * AddInputParameter and AddOutputParameter extensions and hand it, with a procedure name, to the
 * inherited execution helpers, so each argument string must match the procedure's own argument
 * name.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Entities.TicketingSystem;

namespace DAL.TicketingAPIDAL
{
	public class IncidentDataCollectionAlertDAL : ItemDAO<IncidentDataCollectionAlert, Materializator<IncidentDataCollectionAlert>>
	{
		/// <summary>
		/// The constructor is protected, so outside code reaches this class only through Instance
		/// and the one object it holds.
		/// </summary>
		protected IncidentDataCollectionAlertDAL()
		{
		}

		/// <summary>
		/// Creates the object on the first read and stores it in the inherited _instance field.
		/// Each later read returns that same stored object, cast back to this type.
		/// </summary>
		public static IncidentDataCollectionAlertDAL Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new IncidentDataCollectionAlertDAL();
				}
				return (IncidentDataCollectionAlertDAL)_instance;
			}

		}

		public List<IncidentDataCollectionAlert> GetIncidentDataCollectionAlertByAlertDCId(int alertDataCollectionId)
		{
			List<SqlParameter> param = new List<SqlParameter>();
			param.AddInputParameter("@alertDataCollectionId", System.Data.SqlDbType.Int, alertDataCollectionId);
			return Execute_GetList("GetIncidentDataCollectionAlertByAlertDCId", param);
		}

		public void AddTicketIncidentDataCollectionAlert(IncidentDataCollectionAlert incident)
		{
			List<SqlParameter> parm = new List<SqlParameter>();
			parm.AddInputParameter("@incident_id", System.Data.SqlDbType.Int, incident.IncidentId);
			parm.AddInputParameter("@alert_datacollection_id", System.Data.SqlDbType.Int, incident.AlertsDataCollectionId);
			parm.AddInputParameter("@request_id", System.Data.SqlDbType.Int, incident.RequestId);
			parm.AddInputParameter("@alert_datetime", System.Data.SqlDbType.DateTime, incident.AlertDatetime);
			parm.AddInputParameter("@commandtype_id", System.Data.SqlDbType.Int, incident.CommandTypeId);
			parm.AddInputParameter("@server_id", System.Data.SqlDbType.Int, incident.ServerId);
			parm.AddInputParameter("@datacollection_datetime", System.Data.SqlDbType.DateTime, incident.DataCollectionDatetime);
			parm.AddInputParameter("@datacollection_started", System.Data.SqlDbType.DateTime, incident.DataCollectionStarted);
			parm.AddInputParameter("@datacollection_finished", System.Data.SqlDbType.DateTime, incident.DataCollectionFinished);
			parm.AddInputParameter("@datacollection_queued", System.Data.SqlDbType.DateTime, incident.DataCollectionQueued);
			parm.AddInputParameter("@schedule_id", System.Data.SqlDbType.Int, incident.ScheduleId);
			parm.AddInputParameter("@datacollection_message", System.Data.SqlDbType.VarChar, incident.ErrorMessage);
			parm.AddOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);

			Execute_StoredProcedure("AddTicketIncidentDataCollectionAlert", parm);
		}

	}
}
