/*
 * Stores, reads and deletes ticketing instance connection settings, and collects stored passwords.
 * AddTicketingInstance and UpdateTicketingInstance each pass the whole settings object to a stored
 * procedure field by field, and the add returns the new id read back from an output parameter. The
 * other procedure calls key on InstanceId, sent as @snowinstance_id, or as @instanceid for the
 * alert count. GetAllTicketingInstancePasswords is the one method that runs inline SQL on its own
 * connection instead of going through the inherited procedure helpers.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Common.Enums;
using Entities;
using System.Data;

namespace DAL.TicketingAPIDAL
{
	public class TicketingInstanceApiDAL : ItemDAO<TicketingInstanceApiConnection, Materializator<TicketingInstanceApiConnection>>
	{
		/// <summary>
		/// Protected, so outside the class hierarchy the shared Instance object is the only way in.
		/// </summary>
		protected TicketingInstanceApiDAL()
		{
		}

		/// <summary>
		/// Builds the object on the first read and stores it in the inherited _instance field.
		/// Every read casts that field back, so all callers share one object.
		/// </summary>
		public static TicketingInstanceApiDAL Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new TicketingInstanceApiDAL();
				}
				return (TicketingInstanceApiDAL)_instance;
			}

		}

		public int AddTicketingInstance(TicketingInstanceApiConnection instance)
		{
			// Starts at -1 rather than the 0 the incident DAL adds use, so a caller tests for -1
			// to see that the procedure did not report OK.
			int instanceId = -1;
			var param = new List<SqlParameter>();
			// Argument names follow the procedure, not the property names. For example, TableName
			// goes as @sn_table_name and StatesCodes as @state_codes, so renaming a property
			// leaves these strings unchanged.
			param.AddInputParameter("@instance_name", System.Data.SqlDbType.VarChar, instance.InstanceName);
			param.AddInputParameter("@display_name", System.Data.SqlDbType.VarChar, instance.DisplayName);
			param.AddInputParameter("@user_name", System.Data.SqlDbType.VarChar, instance.UserName);
			param.AddInputParameter("@user_name_open_incident", System.Data.SqlDbType.VarChar, instance.UserNameOpenIncident);
			param.AddInputParameter("@typeintegration_id", System.Data.SqlDbType.Int, instance.TypeIntegration);
			param.AddInputParameter("@sn_table_name", System.Data.SqlDbType.VarChar, instance.TableName);
			param.AddInputParameter("@password", System.Data.SqlDbType.VarChar, instance.Password);
			param.AddInputParameter("@user_sys_id", System.Data.SqlDbType.VarChar, instance.UserSysId);
			param.AddInputParameter("@user_sys_id_open_incident", System.Data.SqlDbType.VarChar, instance.UserSysIdOpenIncident);
			param.AddInputParameter("@default_impact", System.Data.SqlDbType.Int, instance.DefaultImpact);
			param.AddInputParameter("@default_urgency", System.Data.SqlDbType.Int, instance.DefaultUrgency);
			param.AddInputParameter("@failure_threshold", System.Data.SqlDbType.Int, instance.FailureThreshold);
			param.AddInputParameter("@primary_affected_service", System.Data.SqlDbType.VarChar, instance.PrimaryAffectedService);

			// Bit arguments carry the boolean flags. SyncWithIncidentSystem and UseProxyServer
			// below are declared Int instead of Bit.
			param.AddInputParameter("@is_https", System.Data.SqlDbType.Bit, instance.IsHTTPS);
			param.AddInputParameter("@is_oauth", System.Data.SqlDbType.Bit, instance.IsOAuth);
			param.AddInputParameter("@port_number", System.Data.SqlDbType.Int, instance.PortNumber);
			param.AddInputParameter("@api_port_number", System.Data.SqlDbType.Int, instance.APIPortNumber);
			param.AddInputParameter("@company_name", System.Data.SqlDbType.VarChar, instance.CompanyName);
			param.AddInputParameter("@company_id", System.Data.SqlDbType.VarChar, instance.CompanyId);
			param.AddInputParameter("@client_Id", System.Data.SqlDbType.VarChar, instance.ClientId);
			param.AddInputParameter("@public_key", System.Data.SqlDbType.VarChar, instance.PublicKey);
			param.AddInputParameter("@private_key", System.Data.SqlDbType.VarChar, instance.PrivateKey);
			param.AddInputParameter("@state_openincident", System.Data.SqlDbType.VarChar, instance.StateOpenIncident);
			param.AddInputParameter("@state_closeincident", System.Data.SqlDbType.VarChar, instance.StateCloseIncident);
			param.AddInputParameter("@resolution_code", System.Data.SqlDbType.VarChar, instance.ResolutionCode);
			param.AddInputParameter("@resolution_note", System.Data.SqlDbType.VarChar, instance.ResolutionNote);
			param.AddInputParameter("@custom_endpoint", System.Data.SqlDbType.VarChar, instance.CustomEndPoint);
			param.AddInputParameter("@description_fieldname", System.Data.SqlDbType.VarChar, instance.DescriptionFieldName);


			param.AddInputParameter("@allow_closeincident", System.Data.SqlDbType.Bit, instance.AllowCloseIncident);
			param.AddInputParameter("@condition_closeincident", System.Data.SqlDbType.Int, instance.ConditionCloseIncident);
			param.AddInputParameter("@stateslist_allowcloseincident", System.Data.SqlDbType.VarChar, instance.StatesListAllowCloseIncident);
			// Days and hours for the successful-backup close condition travel as two separate Int
			// arguments.
			param.AddInputParameter("@success_backupdays_closeincident", System.Data.SqlDbType.Int, instance.SuccessBackupDaysCloseIncident);
			param.AddInputParameter("@success_backuphours_closeincident", System.Data.SqlDbType.Int, instance.SuccessBackupHoursCloseIncident);
			param.AddInputParameter("@maxnum_failures_detail", System.Data.SqlDbType.Int, instance.MaxNumFailuresDetail);
			param.AddInputParameter("@sync_withIncidentSystem", System.Data.SqlDbType.Int, instance.SyncWithIncidentSystem);
			param.AddInputParameter("@selrifen_id_fieldname", System.Data.SqlDbType.VarChar, instance.SelrifenIdFieldName);
			param.AddInputParameter("@selrifen_id_prefix", System.Data.SqlDbType.VarChar, instance.SelrifenIdPrefix);
			param.AddInputParameter("@state_codes", System.Data.SqlDbType.VarChar, instance.StatesCodes);
			param.AddInputParameter("@close_codes", System.Data.SqlDbType.VarChar, instance.CloseCodes);
			param.AddInputParameter("@tablename_schema", System.Data.SqlDbType.VarChar, instance.TableNameSchema);
			param.AddInputParameter("@resolution_fields", System.Data.SqlDbType.VarChar, instance.ResolutionFields);
			param.AddInputParameter("@retryRequest", System.Data.SqlDbType.Int, instance.RetryRequest);
			param.AddInputParameter("@retryInterval", System.Data.SqlDbType.Int, instance.RetryInterval);
			param.AddInputParameter("@UTCTimeZone", System.Data.SqlDbType.Bit, instance.UTCTimeZone);

			param.AddInputParameter("@custom_endlinecharacter", System.Data.SqlDbType.VarChar, instance.CustomEndLineCharacter);
			param.AddInputParameter("@security_protocol", System.Data.SqlDbType.Int, instance.SecurityProtocol);
			param.AddInputParameter("@use_proxyserver", System.Data.SqlDbType.Int, instance.UseProxyServer);
			param.AddInputParameter("@proxyserver_host", System.Data.SqlDbType.VarChar, instance.ProxyServerHost);
			// The proxy port is declared VarChar, while the other port numbers go as Int.
			param.AddInputParameter("@proxyserver_port", System.Data.SqlDbType.VarChar, instance.ProxyServerPort);

			// The two outputs must be added last and in this order. With 49 inputs the list holds
			// 51 parameters, so index 50 (Count - 1) is @errorcode and index 49 (Count - 2) is
			// @instance_id. An input added after them would shift both reads.
			param.AddOutputParameter("@instance_id", System.Data.SqlDbType.Int, null);
			param.AddOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);

			Execute_StoredProcedure("AddTicketingInstance", param);

			// The new id is copied out only when the error code is OK; any other code keeps -1.
			if ((EDBResult)param[param.Count - 1].Value == EDBResult.OK)
			{
				instanceId = (int)param[param.Count - 2].Value;
			}

			return instanceId;
		}


		public int UpdateTicketingInstance(TicketingInstanceApiConnection instance)
		{
			var param = new List<SqlParameter>();
			param.AddInputParameter("@snowinstance_id", System.Data.SqlDbType.Int, instance.InstanceId);
			param.AddInputParameter("@instance_name", System.Data.SqlDbType.VarChar, instance.InstanceName);
			param.AddInputParameter("@display_name", System.Data.SqlDbType.VarChar, instance.DisplayName);
			param.AddInputParameter("@typeintegration_id", System.Data.SqlDbType.Int, instance.TypeIntegration);
			param.AddInputParameter("@sn_table_name", System.Data.SqlDbType.VarChar, instance.TableName);
			param.AddInputParameter("@user_name", System.Data.SqlDbType.VarChar, instance.UserName);
			param.AddInputParameter("@user_name_open_incident", System.Data.SqlDbType.VarChar, instance.UserNameOpenIncident);
			param.AddInputParameter("@password", System.Data.SqlDbType.VarChar, instance.Password);
			param.AddInputParameter("@user_sys_id", System.Data.SqlDbType.VarChar, instance.UserSysId);
			param.AddInputParameter("@user_sys_id_open_incident", System.Data.SqlDbType.VarChar, instance.UserSysIdOpenIncident);
			param.AddInputParameter("@default_impact", System.Data.SqlDbType.Int, instance.DefaultImpact);
			param.AddInputParameter("@default_urgency", System.Data.SqlDbType.Int, instance.DefaultUrgency);
			param.AddInputParameter("@failure_threshold", System.Data.SqlDbType.Int, instance.FailureThreshold);
			param.AddInputParameter("@primary_affected_service", System.Data.SqlDbType.VarChar, instance.PrimaryAffectedService);

			param.AddInputParameter("@is_https", System.Data.SqlDbType.Bit, instance.IsHTTPS);
			param.AddInputParameter("@is_oauth", System.Data.SqlDbType.Bit, instance.IsOAuth);
			param.AddInputParameter("@port_number", System.Data.SqlDbType.Int, instance.PortNumber);
			param.AddInputParameter("@api_port_number", System.Data.SqlDbType.Int, instance.APIPortNumber);
			param.AddInputParameter("@company_name", System.Data.SqlDbType.VarChar, instance.CompanyName);
			param.AddInputParameter("@company_id", System.Data.SqlDbType.VarChar, instance.CompanyId);
			param.AddInputParameter("@client_Id", System.Data.SqlDbType.VarChar, instance.ClientId);
			param.AddInputParameter("@public_key", System.Data.SqlDbType.VarChar, instance.PublicKey);
			param.AddInputParameter("@private_key", System.Data.SqlDbType.VarChar, instance.PrivateKey);
			param.AddInputParameter("@state_openincident", System.Data.SqlDbType.VarChar, instance.StateOpenIncident);
			param.AddInputParameter("@state_closeincident", System.Data.SqlDbType.VarChar, instance.StateCloseIncident);
			param.AddInputParameter("@resolution_code", System.Data.SqlDbType.VarChar, instance.ResolutionCode);
			param.AddInputParameter("@resolution_note", System.Data.SqlDbType.VarChar, instance.ResolutionNote);
			param.AddInputParameter("@custom_endpoint", System.Data.SqlDbType.VarChar, instance.CustomEndPoint);
			param.AddInputParameter("@description_fieldname", System.Data.SqlDbType.VarChar, instance.DescriptionFieldName);

			param.AddInputParameter("@allow_closeincident", System.Data.SqlDbType.Bit, instance.AllowCloseIncident);
			param.AddInputParameter("@condition_closeincident", System.Data.SqlDbType.Int, instance.ConditionCloseIncident);
			param.AddInputParameter("@stateslist_allowcloseincident", System.Data.SqlDbType.VarChar, instance.StatesListAllowCloseIncident);
			param.AddInputParameter("@success_backupdays_closeincident", System.Data.SqlDbType.Int, instance.SuccessBackupDaysCloseIncident);
			param.AddInputParameter("@success_backuphours_closeincident", System.Data.SqlDbType.Int, instance.SuccessBackupHoursCloseIncident);
			param.AddInputParameter("@maxnum_failures_detail", System.Data.SqlDbType.Int, instance.MaxNumFailuresDetail);
			param.AddInputParameter("@sync_withIncidentSystem", System.Data.SqlDbType.Int, instance.SyncWithIncidentSystem);
			param.AddInputParameter("@selrifen_id_fieldname", System.Data.SqlDbType.VarChar, instance.SelrifenIdFieldName);
			param.AddInputParameter("@selrifen_id_prefix", System.Data.SqlDbType.VarChar, instance.SelrifenIdPrefix);
			param.AddInputParameter("@state_codes", System.Data.SqlDbType.VarChar, instance.StatesCodes);
			param.AddInputParameter("@close_codes", System.Data.SqlDbType.VarChar, instance.CloseCodes);
			param.AddInputParameter("@tablename_schema", System.Data.SqlDbType.VarChar, instance.TableNameSchema);
			param.AddInputParameter("@resolution_fields", System.Data.SqlDbType.VarChar, instance.ResolutionFields);
			param.AddInputParameter("@retryRequest", System.Data.SqlDbType.Int, instance.RetryRequest);
			param.AddInputParameter("@retryInterval", System.Data.SqlDbType.Int, instance.RetryInterval);
			param.AddInputParameter("@UTCTimeZone", System.Data.SqlDbType.Bit, instance.UTCTimeZone);

			param.AddInputParameter("@custom_endlinecharacter", System.Data.SqlDbType.VarChar, instance.CustomEndLineCharacter);
			param.AddInputParameter("@security_protocol", System.Data.SqlDbType.Int, instance.SecurityProtocol);
			param.AddInputParameter("@use_proxyserver", System.Data.SqlDbType.Int, instance.UseProxyServer);
			param.AddInputParameter("@proxyserver_host", System.Data.SqlDbType.VarChar, instance.ProxyServerHost);
			param.AddInputParameter("@proxyserver_port", System.Data.SqlDbType.VarChar, instance.ProxyServerPort);

			// Only the error code is declared as an output here; the method does not read it.
			param.AddOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);

			Execute_StoredProcedure("UpdateTicketingInstance", param);

			// Returns the id taken from the passed object, so the result is the same whatever the
			// procedure reports.
			return (int)instance.InstanceId;
		}


		/// <summary>
		/// Writes one timestamp for the instance. The DateTime is passed as given, with no
		/// conversion in this method.
		/// </summary>
		public void UpdateInstanceCheckDateTime(TicketingInstanceApiConnection instance, DateTime lastCheckedDateTime)
		{
			var param = new List<SqlParameter>();
			param.AddInputParameter("@snowinstance_id", System.Data.SqlDbType.Int, instance.InstanceId);
			param.AddInputParameter("@latest_check_datetime", System.Data.SqlDbType.DateTime, lastCheckedDateTime);
			Execute_StoredProcedure("UmpUpdateInstanceCheckDateTime", param);
		}


		public TicketingInstanceApiConnection GetTicketingInstanceById(int instance_id)
		{
			List<SqlParameter> param = new List<SqlParameter>();
			param.AddInputParameter("@snowinstance_id", System.Data.SqlDbType.Int, instance_id);
			// Reads one settings object by id through the inherited single-row helper.
			return Execute_Get("GetTicketingInstanceById", param);
		}


		/// <summary>
		/// Removes the instance with the object's InstanceId; the method reads no other property of
		/// the passed object.
		/// </summary>
		public void DeleteTicketingInstance(TicketingInstanceApiConnection instance)
		{
			List<SqlParameter> param = new List<SqlParameter>();
			param.AddInputParameter("@snowinstance_id", System.Data.SqlDbType.Int, instance.InstanceId);
			param.AddOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);
			Execute_StoredProcedure("DeleteTicketingInstanceById", param);
		}


		public int GetCountAlertsByInstanceId(TicketingInstanceApiConnection instance)
		{
			int alertsCount = 0;
			var param = new List<SqlParameter>();
			param.AddInputParameter("@instanceid", System.Data.SqlDbType.Int, instance.InstanceId);
			param.AddOutputParameter("@alertsByInstanceId", System.Data.SqlDbType.Int, 0);
			param.AddOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);
			Execute_StoredProcedure("GetCountAlertsByInstanceId", param);

			if ((EDBResult)param[param.Count - 1].Value == EDBResult.OK)
			{
				alertsCount = (int)param[param.Count - 2].Value;
			}
			return alertsCount;
		}


		public List<TicketingInstanceApiConnection> GetAllActiveTicketingInstances()
		{
			// Calls the list procedure with no parameters, so the procedure alone decides which
			// instances count as active.
			return Execute_GetList("GetAllActiveTicketingInstances");
		}


		/// <summary>
		/// Builds a map from each instance id, as text, to its stored password.
		/// </summary>
		public Dictionary<string, string> GetAllTicketingInstancePasswords()
		{
			Dictionary<string, string> pswds = new Dictionary<string, string>();
			// Converting the id column to VARCHAR lets GetString read it as the dictionary key.
			// Rows whose password is NULL or empty are filtered out, so an instance without a
			// password has no entry. The NOLOCK hint reads without waiting on locks held by other
			// transactions, so rows from uncommitted changes can be included.
			string selectStatement = "SELECT CONVERT(VARCHAR, snow_instance_api_connection_id) AS snow_instance_api_connection_id, password "
				+ "FROM zticket_instance_api_connection WITH (NOLOCK) "
				+ "WHERE password IS NOT NULL AND LEN(password) > 0";
			// The connection is obtained before the try, so a failure here does not reach the
			// finally block.
			SqlConnection dbCnn = DbHelper.GetConnection(null, "GetAllTicketingInstancePasswords");

			try
			{
				DataReaderAdapter rdr = DbHelper.ExecuteReaderEx(dbCnn, selectStatement);

				while (rdr.Read())
				{
					// Dictionary.Add throws on a repeated key, so two rows with the same id text
					// would end the read with an exception.
					pswds.Add(rdr.GetString("snow_instance_api_connection_id"), rdr.GetString("password"));
				}
				return pswds;
			}
			finally
			{
				// Closes the connection whether the loop finishes or throws; the dictionary is
				// returned only when the loop finishes.
				dbCnn.Close();
			}
		}
	}
}
