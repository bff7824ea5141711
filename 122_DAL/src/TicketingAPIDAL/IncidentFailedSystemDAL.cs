/*
 * Writes one failed-incident record and returns the new record's id. AddIncidentFailed passes the
 * entity's fields and two output parameters to a stored procedure. It then reads the outputs back
 * by their position at the end of the list and returns 0 when the error code is not OK.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Entities;
using Common.Enums;

namespace DAL.TicketingAPIDAL
{
	public class IncidentFailedSystemDAL : ItemDAO<IncidentFailed, Materializator<IncidentFailed>>
	{
		protected IncidentFailedSystemDAL()
		{
		}

		public static IncidentFailedSystemDAL Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new IncidentFailedSystemDAL();
				}
				return (IncidentFailedSystemDAL)_instance;
			}

		}

		public int AddIncidentFailed(IncidentFailed incidentFailed)
		{
			int incidentFailed_Id = 0;

			var param = new List<SqlParameter>();
			param.AddInputParameter("@alertconfig_id", System.Data.SqlDbType.Int, incidentFailed.AlertConfig_Id);
			param.AddInputParameter("@insertion_time", System.Data.SqlDbType.DateTime, incidentFailed.InsertionTime);
			param.AddInputParameter("@backup_id", System.Data.SqlDbType.BigInt, incidentFailed.BackupId);
			param.AddInputParameter("@server_id", System.Data.SqlDbType.Int, incidentFailed.ServerId);
			param.AddInputParameter("@client_id", System.Data.SqlDbType.Int, incidentFailed.ClientId);
			param.AddInputParameter("@asset_id", System.Data.SqlDbType.Int, incidentFailed.AssetId);
			param.AddInputParameter("@error_message", System.Data.SqlDbType.VarChar, incidentFailed.ErrorMessage);

			param.AddOutputParameter("@incidentFailed_Id", System.Data.SqlDbType.Int, null);
			param.AddOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);

			Execute_StoredProcedure("AddTicketIncidentFailed", param);

			// Outputs are read by index. With 7 inputs and 2 outputs, index 8 (Count - 1) is
			// @errorcode and index 7 (Count - 2) is @incidentFailed_Id, so both outputs must stay
			// the last two parameters, in this order.
			if ((EDBResult)param[param.Count - 1].Value == EDBResult.OK)
			{
				incidentFailed_Id = (int)param[param.Count - 2].Value;
			}

			return incidentFailed_Id;
		}
	}
}
