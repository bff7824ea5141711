/*
 * Stores and lists error entries tied to incident queue records through a singleton created on
 * first use. AddTicketIncidentQueueError sends the queue id with an error code and message.
 * GetListTicketIncidentQueueErrors fetches the entries for one alert configuration id. Neither
 * method reads any output back.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Entities;
using Common.Enums;

namespace DAL.TicketingAPIDAL
{
	public class IncidentQueueErrorSystemDal : ItemDAO<IncidentQueueError, Materializator<IncidentQueueError>>
	{
		protected IncidentQueueErrorSystemDal()
		{
		}

		public static IncidentQueueErrorSystemDal Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new IncidentQueueErrorSystemDal();
				}
				return (IncidentQueueErrorSystemDal)_instance;
			}

		}

		public void AddTicketIncidentQueueError(IncidentQueueError incidentError)
		{
			var param = new List<SqlParameter>();
			param.AddInputParameter("@incidentqueue_id", System.Data.SqlDbType.Int, incidentError.IncidentQueue_Id);
			// The error code is declared to the procedure as VarChar, unlike the Int @errorcode
			// outputs used elsewhere.
			param.AddInputParameter("@errorCodeIncident", System.Data.SqlDbType.VarChar, incidentError.ErrorCode);
			param.AddInputParameter("@errorMessageIncident", System.Data.SqlDbType.VarChar, incidentError.ErrorMessage);

			Execute_StoredProcedure("AddTicketIncidentQueueErrors", param);
		}

		public List<IncidentQueueError> GetListTicketIncidentQueueErrors(int alertConfig_Id)
		{
			var param = new List<SqlParameter>();
			param.AddInputParameter("@alertconfig_id", System.Data.SqlDbType.Int, alertConfig_Id);
			return Execute_GetList("GetListTicketIncidentQueueErrors", param);
		}
	}
}
