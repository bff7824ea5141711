// Contains the implementation of public WCF services available in AppServer.
using System.ServiceModel.Activation;
using System.Security.Permissions;
using Entities;
using System.ServiceModel;
using System.IO;
using System;
using AppServer.BaseLayer;
using Common;
using BLL;
using Entities.Reports;
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Common.Security;
using System.Threading.Tasks;
using System.Security.Principal;

namespace AppServer.ServerLayer
{
	/// <summary>
	/// WCF (WindowsCommunicationFoundation) class SelrifenServerService
	/// </summary>
	[AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
	[ErrorHandlerBehavior(typeof(SelrifenErrorHandler))]
	public partial class SelrifenServerService : ISelrifenApplicationServer, IReportData
	{
		/// <summary>The contract's GetReportDataStream: waits for GetReportDataStreamAsync (see IReportData).</summary>
		public Stream GetReportDataStream(Guid reportGuid, Dictionary<string, QueryCriteriaItem> criteria, Guid operationGuid, string[] savedReport)
		{
			return GetReportDataStreamAsync(reportGuid, criteria, operationGuid, savedReport).GetAwaiter().GetResult();
		}

		/// <summary>
		/// GetReportDataStreamAsync web service method.
		/// This method is used to retrieve report data as a stream
		/// </summary>
		/// <returns>The result of the web service execution. It's a Stream object</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetReportDataStream")]
		public async Task<Stream> GetReportDataStreamAsync(Guid reportGuid, Dictionary<string, QueryCriteriaItem> criteria, Guid operationGuid, string[] savedReport)
		{
			var windowsContext = GetSecurityContext();
			var reportSecurityContext = GetReportSecurityContext(windowsContext);
			var unzonedClientsVisible = AreUnzonedClientsVisible(windowsContext);

			return await BLL.Reports.ReportBLL.GetReportDataStreamAsync(reportGuid, criteria, operationGuid, unzonedClientsVisible, reportSecurityContext, windowsContext, EReportDataActionType.GetData, savedReport);
		}

		/// <summary>
		/// CancelReport web service method.
		/// This method is used to cancel an operation
		/// </summary>
		/// <returns>A boolean indicating if the operation was successfully cancelled or not</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "CancelReport")]
		public bool CancelReport(Guid operationGuid)
		{
			return BLL.Reports.ReportBLL.CancelReport(operationGuid);
		}

		/// <summary>
		/// RunServerUpdate web service method.
		/// This method runs the server update process.
		/// </summary>
		/// <param name="nServerUID"></param>
		/// <param name="commandType"></param>
		/// <param name="fromDate"></param>
		/// <param name="toDate"></param>
		/// <param name="timeoutInSeconds"></param>
		/// <returns>An EDBResult value that indicates the result of the process</returns>
		/// This method is used to Run ServerUpdates
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RunServerUpdate")]
		public EDBResult RunServerUpdate(int nServerUID, string commandType, DateTime? fromDate, DateTime? toDate, string timeoutInSeconds)
		{
			Common.Log.Info(String.Format("RunServerUpdate called by {0}", UserName));

			return ServerBLL.RunServerUpdate(nServerUID, UserName, commandType, fromDate, toDate, timeoutInSeconds);
		}

		/// <summary>
		/// RunServerUpdate web service method.
		/// This method runs the server update process.
		/// </summary>
		/// <param name="nServerUID"></param>
		/// <param name="commandType"></param>
		/// <param name="fromDate"></param>
		/// <param name="toDate"></param>
		/// <param name="timeoutInSeconds"></param>
		/// <returns>An EDBResult value that indicates the result of the process</returns>
		/// This method is used to Run ServerUpdates
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RunServerUpdate")]
		public int RunUpdate(int nServerUID, string commandType, DateTime? fromDate, DateTime? toDate, string timeoutInSeconds)
		{
			Common.Log.Info(String.Format("RunServerUpdate called by {0}", UserName));

			return ServerBLL.RunUpdate(nServerUID, UserName, commandType, fromDate, toDate, timeoutInSeconds);
		}

		/// <summary>
		/// RunMultipleServerUpdates web service method.
		/// This method is used to run server updates for multiple servers
		/// </summary>
		/// <param name="commandType"></param>
		/// <param name="serverIds"></param>
		/// <param name="fromDate"></param>
		/// <param name="toDate"></param>
		/// <param name="timeoutInSeconds"></param>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RunMultipleServerUpdates")]
		public Dictionary<int, EDBResult> RunMultipleServerUpdates(string commandType, int[] serverIds, DateTime? fromDate, DateTime? toDate, string timeoutInSeconds)
		{
			Common.Log.Debug(String.Format("RunMultipleServerUpdate called by {0}", UserName));

			return ServerBLL.RunMultipleServerUpdates(UserName, commandType, serverIds, fromDate, toDate, timeoutInSeconds);
		}

		/// <summary>
		/// CollectLogCapture web service method.
		/// This method is used to  collect log capture for multiple servers
		/// </summary>
		/// <param name="commandType"></param>
		/// <param name="serverIds"></param>
		/// <returns>Result of collecting log capture for each server Id</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RunMultipleServerUpdates")]
		public Dictionary<int, EDBResult> CollectLogCapture(string commandType, int[] serverIds)
		{
			Common.Log.Debug(String.Format("CollectLogCapture called by {0}", UserName));

			return RenraVoBLL.CollectLogCapture(UserName, commandType, serverIds);
		}

		/// <summary>
		/// GetXMLServerPropertiesByServerId web service method.
		/// This method is used to retrieve properties of a server in XML format
		/// </summary>
		/// <param name="serverId"></param>
		/// <returns>The XML with properties for the specified server</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetXMLServerPropertiesByServerId")]
		public string GetXMLServerPropertiesByServerId(int serverId)
		{
			Common.Log.Debug(String.Format("GetXMLServerPropertiesByServerId called by {0}", UserName));

			return ServerBLL.GetXMLServerPropertiesByServerId(serverId);
		}

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "DeleteServers")]
		
		public EDBResult DeleteServers(params int[] serverIds)
		{
			//SID is currently used via triggers to track who did updates. Triggers expect SID.
			//Selrifen database ServerTrk currently stores username up to 30 characters so makes sense to keep that consistent for auditing here
			string sid = CallerIdentity.GetEffectiveUserSid();
			string localUserName = UserName;

			Common.Log.Debug(String.Format("DeleteServers called by {0}", localUserName));

			return ServerBLL.DeleteServers(localUserName, sid, serverIds);
		}

 
		[PrincipalPermission(SecurityAction.Demand, Authenticated =true, Role ="TestServerConnection")]
		public int[] TestServerConnection(params int[] serverIds) 
		{
			Common.Log.Debug(String.Format("TestServerConnection called by {0}", UserName));

			return ServerBLL.TestServerConnection(UserName, serverIds);
		}


		/// <summary>
		/// GetDuplicateServerNamesFromDB web service method.
		/// This method is used get a server name list of the existing server with the duplicate name
		/// </summary>
		/// <param name="productId"></param>
		/// <param name="serverNames"></param>
		/// <returns></returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetDuplicateServerNamesFromDB")]
		public List<String> GetDuplicateServerNamesFromDB(int productId, params String[] serverNames)
		{
			Common.Log.Debug(String.Format("GetDuplicateServerNamesFromDB called by {0}", UserName));

			return ServerBLL.GetDuplicateServerNamesFromDB(productId, serverNames);
		}

		/// <summary>
		/// AddServers web service method.
		/// This method is used to add servers and properties strings to the database. Also adds server properties string tables.
		/// </summary>
		/// <param name="serverPropTable"></param>
		/// <param name="servers"></param>
		/// <returns></returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public List<Server> AddServers(System.Collections.Hashtable serverPropTable, params Server[] servers)
		{
			Common.Log.Debug(String.Format("AddServers called by {0}", UserName));
			string sid = CallerIdentity.GetEffectiveUserSid();

			return ServerPropertiesBLL.AddServers(serverPropTable, sid, servers);
		}

		/// <summary>
		/// BulkAddServers web service method.
		/// This method is to add servers from a CSV string containing them
		/// </summary>
		/// <param name="csvContent"></param>
		/// <returns></returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public string[] BulkAddServers(string csvContent) => BulkAddServersCsvFile(csvContent, false);

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public string[] BulkAddServersCsvFile(string csvContent, bool preview)
		{
			Common.Log.Debug(String.Format("BulkAddServers called by {0}", UserName));
			string sid = CallerIdentity.GetEffectiveUserSid();

			return ServerPropertiesBLL.BulkAddServers(csvContent, sid, preview);
		}

		/// <summary>
		/// BatchAddRDCS web service method.
		/// This method is to add or update remote DCS from an CSV contents.
		/// </summary>
		/// <param name="csvContent">Content of CSV file that contains a list of remote DCS</param>
		/// <returns>Returns an array of messages for errors that occur while processing remote dcs in CSV</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public string[] BatchAddRDCS(string csvContent)
		{
			Common.Log.Debug($"{nameof(BatchAddRDCS)} called by {UserName}");
			string sid = CallerIdentity.GetEffectiveUserSid();

			return DusBLL.BatchAddRDCS(csvContent, sid);
		}

		/// <summary>
		/// BuildCSVTemplateForBulkAddServers web service method.
		/// Compile a CSV template for STANDARD and DCFU bulk server import builds (to later be used by the client)
		/// </summary>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public string BuildCSVTemplateForBulkAddServers(string backupProductName, int? dusId)
		{
			Common.Log.Debug(String.Format("BuildCSVTemplateForBulkAddServers called by {0}", UserName));
			return ServerPropertiesBLL.BuildCSVTemplateForBulkAddServers(backupProductName, dusId);
		}

		/// <summary>
		/// EditServers web service method.
		/// This methos is used to update server properties strings in the database. 
		/// </summary>
		/// <param name="serverPropTable"></param>
		/// <param name="servers"></param>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "EditServers")]
		public EDBResult EditServers(System.Collections.Hashtable serverPropTable, params int[] servers)
		{
			Common.Log.Debug(String.Format("EditServers called by {0}", UserName));

			string sid = CallerIdentity.GetEffectiveUserSid();

			return ServerPropertiesBLL.EditServers(serverPropTable, sid, servers);
		}

		/// <summary>
		/// CheckServerConnectionStatus web service method.
		/// This method returns the connection status of the server
		/// </summary>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "CheckServerConnectionStatus")]
		public Dictionary<int, KeyValuePair<string, string>> CheckServerConnectionStatus(params int[] requestIds)
		{
			Common.Log.Debug(String.Format("CheckServerConnectionStatus called by {0}", UserName));

			return ServerBLL.CheckServerConnectionStatus(requestIds);
		}

		/// <summary>
		/// GetServerById web service method.
		/// This method is used to get a server by Id
		/// </summary>
		/// <param name="serverId"></param>
		/// <returns>A Server object</returns>
		public Server GetServerById(int serverId)
		{
			Common.Log.Debug(String.Format("GetServerById called by {0}", UserName));
			return ServerBLL.GetServerById(serverId);
		}

		/// <summary>
		/// GetServersByIds web service method.
		/// This method is used to get servers by Ids
		/// </summary>
		/// <param name="serverIds"></param>
		/// <returns>A Server List</returns>
		public List<Server> GetServersByIds(int[] serverIds)
		{
			Common.Log.Debug(String.Format("GetServersByIds called by {0}", UserName));
			return ServerBLL.GetServersByIds(serverIds);
		}

		/// <summary>
		///	GetServerPropertiesByServerIds web service method.
		/// This method gets the properties for the identified server.
		/// </summary>
		/// <param name="list"></param>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetServerPropertiesByServerIds")]
		public System.Collections.Hashtable GetServerPropertiesByServerIds(params int[] list)
		{
			Common.Log.Debug(String.Format("GetServerPropertiesByServerIds called by {0}", UserName));

			return ServerPropertiesBLL.GetServerPropertiesByServerIds(list);
		}


        
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public List<BackupServerZoningAssignment> GetBackupServerZoneAssignments(params int[] serverIds)
		{
			Common.Log.Debug(String.Format("GetBackupServerZoneAssignments called by {0}", UserName));

			return BackupServerZoningAssignmentBLL.GetBackupServerZoneAssignments(serverIds);
		}

        
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public EDBResult SetBackupServerZoneAssignments(BackupServerZoningAssignment[] zoningAssignment)
		{
			Common.Log.Debug(String.Format("SetBackupServerZoneAssignment called by {0}", UserName));
			if (zoningAssignment == null) { return EDBResult.NONE; }

			for (int i = 0; i < zoningAssignment.Length; i++)
			{
				var assignment = zoningAssignment[i];

				assignment.UserName = UserName;
				assignment.DateUpdated = DateTime.Now;
			}

			string sid = CallerIdentity.GetEffectiveUserSid();
			return BackupServerZoningAssignmentBLL.SetBackupServerZoneAssignments(zoningAssignment, sid);
		}

		/// <summary>
		/// DecommissionServer web service method.
		/// This method is used to decommission a server
		/// </summary>
		/// <param name="serverIds"></param>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "DecommissionServers")]
		public void DecommissionServers(params int[] serverIds)
		{
			Common.Log.Debug(String.Format("DecommissionServers called by {0}", UserName));
			ServerBLL.DecommissionServers(serverIds);
		}


		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetServerWithScheduleGroupPropertiesList")]
		public List<ServerWithScheduleGroupProperties> GetServerWithScheduleGroupPropertiesList()
		{
			Common.Log.Debug(String.Format("GetServerWithScheduleGroupPropertiesList called by {0}", UserName));
			return ServerBLL.GetServerWithScheduleGroupPropertiesList();
		}

		
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public HashSet<string> GetUpdateTypesSupportedByServer(int serverId)
		{
			Common.Log.Debug(String.Format("GetUpdateTypesSupportedByServer called by {0}", UserName));
			return ServerBLL.GetUpdateTypesSupportedByServer(serverId);
		}
		
		/// <summary>
		/// GetServerList web service method
		/// This method returns a list of Server objects
		/// </summary>
		public List<Server> GetServerList()
		{
			Common.Log.Debug(String.Format("GetServerList called by {0}", UserName));
			return ServerBLL.GetServerList();
		}

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public EDBResult SetEffectiveDDDate(List<serverPolicyPair> serverPolicyPairs, DateTime date)
        {
            Common.Log.Debug(String.Format("SetEffectiveDDDate called by {0}", UserName));
            return ServerBLL.SetEffectiveDDDate(serverPolicyPairs, date);
        }

        /// <summary>
        ///	GetReportCriteriaHTMLString web service method.
        /// This method is used to return MetricS ReportCriteria as HTML to client App and Email. 
        /// </summary>
        /// <param name="criteriaId"></param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetReportData")]
		public string GetReportCriteriaHTMLString(int criteriaId)
		{
			Common.Log.Debug(String.Format("GetReportCriteriaHTMLString called by {0}", UserName));
			return BLL.ProductMetrics.ReportExecutionDataBLL.GetReportCriteriaHTMLString(criteriaId);
		}

		/// <summary>
		/// SetReportDataCriteriaSavedReport
		/// </summary>
		/// <param name="savedreportId"></param>
		/// <param name="reportGuid"></param>
		/// <param name="operationGuid"></param>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetReportData")]
		public void SetReportDataCriteriaSavedReport(int savedreportId, Guid reportGuid, Guid operationGuid)
		{
			Common.Log.Debug(String.Format("SetReportDataCriteriaSavedReport called by {0}", UserName));
			BLL.ProductMetrics.ReportExecutionDataBLL.SetReportDataCriteriaSavedReport(savedreportId, reportGuid, operationGuid);
		}
		
		/// <summary>
		/// GetServerViewList web service method.
		/// This method is used to retrieve all servers data
		/// </summary>
		/// <returns>The result of the web service execution. It's a List{ServerView} object</returns>

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetServerViewList")]
		public List<ServerView> GetServerViewList()
		{
			Common.Log.Debug(String.Format("GetServerViewList called by {0}", UserName));
			return ServerViewBLL.GetServerViewList(GetSecurityContext());
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public EDBResult AddServerGroup(ref ServerGroup servergroup)
		{
			Common.Log.Debug(String.Format("AddServerGroup called by {0}", UserName));
			string sid = CallerIdentity.GetEffectiveUserSid();
			return ServerGroupBLL.Add(ref servergroup, sid);
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public void UpdateServerGroup(ServerGroup servergroup)
		{
			Common.Log.Debug(String.Format("Update called by {0}", UserName));
			string sid = CallerIdentity.GetEffectiveUserSid();
			ServerGroupBLL.Update(servergroup, sid);
		}


		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public void DeleteServerGroups(List<int> groupIds)
		{
			Common.Log.Debug(String.Format("DeleteServerGroup called by {0}", UserName));
			string sid = CallerIdentity.GetEffectiveUserSid();
			ServerGroupBLL.Delete(groupIds, sid);
		}


		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public List<ServerGroup> GetServerGroupsByIds(List<int> groupIds)
		{
			Common.Log.Debug(String.Format("GetServerGroupsByIds called by {0}", UserName));
			return ServerGroupBLL.GetServerGroupsByIds(groupIds);
		}


		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public List<ServerGroup> GetServerGroupList()
		{
			Common.Log.Debug(String.Format("GetServerGroupList called by {0}", UserName));
			return ServerGroupBLL.GetServerGroupList();
		}

		/// <summary>
		/// GetClientViewList web service method.
		/// This method is used to retrieve all clients data
		/// </summary>
		/// <returns>The result of the web service execution. It's a List{ClientView} object</returns>

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetClientViewList")]
		public List<ClientView> GetClientViewList(int serverId)
		{
			Common.Log.Debug(String.Format("GetClientViewList called by {0}", UserName));
			return ClientViewBLL.GetClientViewList(serverId, GetSecurityContext());
		}

		/// <summary>
		/// GetDatabaseOperationList web service method.
		/// Returns a list of DatabaseOperation objects
		/// </summary>
		/// <param name="commandType"></param>
		/// <param name="statusCode"></param>
		/// <param name="isScheduled"></param>
		/// <returns>List<DatabaseOperation></returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetDatabaseOperationList")]
		public List<DatabaseOperation> GetDatabaseOperationList(string commandType, EStatusCode statusCode, ESchedulingStatus isScheduled)
		{
			Common.Log.Debug(String.Format("GetDatabaseOperationList called by {0}", UserName));
			return DatabaseOperationBLL.GetDatabaseOperationList(commandType, statusCode, isScheduled, GetSecurityContext());
		}

		/// <summary>
		/// CancelRequest web service method.
		/// This method is used to cancel a server update request
		/// </summary>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "CancelRequest")]
		public void CancelRequest(int[] requestIds)
		{
			Common.Log.Debug(String.Format("CancelRequest called by {0}", UserName));
			DatabaseOperationBLL.CancelRequest(requestIds, UserName);
		}

		/// <summary>
		/// GetServerSchedule web service method
		/// </summary>
		/// <returns>List<ServerSchedule></returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetServerSchedule")]
		public List<ServerSchedule> GetServerSchedule(int serverId, string commandType)
		{
			Common.Log.Debug(String.Format("GetServerSchedule called by {0}", UserName));
			return ServerScheduleBLL.GetServerSchedule(serverId, commandType);
		}


		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetServerSchedulesByServerIds")]
		public List<ServerSchedule> GetServerSchedulesByServerIds(string commandType, params int[] serverIds)
		{
			Common.Log.Debug(String.Format("GetServerSchedulesByServerIds called by {0}", UserName));
			return ServerScheduleBLL.GetServerSchedulesByServerIds(commandType, serverIds);
		}


		/// <summary>
		/// GetScheduleGroupById web service method
		/// This method returns the schedule group information of a specified group id
		/// </summary>
		/// <param name="groupId"></param>
		/// <returns>ScheduleGroup</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetScheduleGroupById")]
		public ScheduleGroup GetScheduleGroupById(int groupId)
		{
			Common.Log.Debug(String.Format("GetScheduleGroupById called by {0}", UserName));
			return ScheduleGroupBLL.GetScheduleGroupById(groupId);
		}


		/// <summary>
		/// SaveScheduleGroup web service method
		/// This method saves the specified schedule group to the database
		/// </summary>
		/// <param name="sg"></param>
		/// <returns>EDBResult</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SaveScheduleGroup")]
		public EDBResult SaveScheduleGroup(ref ScheduleGroup sg)
		{
			string userName = UserName;
			Common.Log.Debug(String.Format("SaveScheduleGroup called by {0}", userName));
			//SID is currently used via triggers to track who did updates. Triggers expect SID.
			//Selrifen database ServerTrk currently stores username up to 30 characters so makes sense to keep that consistent for auditing here
			string sid = CallerIdentity.GetEffectiveUserSid();

			return ScheduleGroupBLL.SaveScheduleGroup(sg, sid);
		}
		/// <summary>
		/// DeleteScheduleGroup web service method.
		/// This method deletes a schedule group of a specified group id
		/// </summary>
		/// <param name="groupId"></param>
		/// <returns>EDBResult</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "DeleteScheduleGroup")]
		public EDBResult DeleteScheduleGroup(int groupId)
		{
			string userName = UserName;
			Common.Log.Debug(String.Format("DeleteScheduleGroup called by {0}", userName));
			//SID is currently used via triggers to track who did updates. Triggers expect SID.
			//Selrifen database ServerTrk currently stores username up to 30 characters so makes sense to keep that consistent for auditing here
			string sid = CallerIdentity.GetEffectiveUserSid();

			return ScheduleGroupBLL.DeleteScheduleGroup(groupId, sid);
		}


		/// <summary>
		/// GetScheduleGroupViewList web service method.
		/// This method is used to get a list of schedule group views.
		/// </summary>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetScheduleGroupViewList")]
		public List<ScheduleGroupView> GetScheduleGroupViewList(EScheduleGroupType type)
		{
			Common.Log.Debug(String.Format("GetScheduleGroupViewList called by {0}", UserName));
			return ScheduleGroupBLL.GetScheduleGroupViewList(type);
		}

		/// <summary>
		/// GetScheduleGroupList method
		/// GetScheduleGroupList will return back a schedule group list for Backup, Vaulting, Server History and Reporter type.
		/// If showUnschedule, will only show unscheduled group of specified type; otherwise, will show all type of scheduled group.
		/// Return as list of ScheduleGroupForDisplay.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="showUnscheduled"></param>
		/// <returns>List<ScheduleGroupForDisplay></returns>
		public List<ScheduleGroupForDisplay> GetScheduleGroupList(EScheduleGroupType type,
																  bool showUnscheduled)
		{
			Common.Log.Debug(String.Format("GetScheduleGroupList called by {0}", UserName));
			return ScheduleGroupBLL.GetScheduleGroupList(type, showUnscheduled);
		}

		public ScheduleGroup GetScheduleGroupByName(string scheduleName)
		{
			Common.Log.Debug(String.Format("GetScheduleGroupListByName called by {0}", UserName));
			return ScheduleGroupBLL.GetScheduleGroupByName(scheduleName);
		}


		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AssignScheduleGroupToMultipleServers")]
		public EDBResult AssignScheduleGroupToMultipleServers(int scheduleGroupId, Dictionary<string, int[]> servers)
		{
			Common.Log.Debug(String.Format("AssignScheduleGroupToMultipleServers called by {0}", UserName));
			return ScheduleGroupBLL.AssignScheduleGroupToMultipleServers(scheduleGroupId, servers);
		}

		/// <summary>
		/// GetDatabaseMaintenanceScheduleIds web service method.
		/// This method returns a List of ServerSchedule schedule id as Database Maintenance.
		/// </summary>
		public List<int> GetDatabaseMaintenanceScheduleIds()
		{
			Common.Log.Debug(String.Format("GetDatabaseMaintenanceScheduleIds called by {0}", UserName));
			return ScheduleGroupBLL.GetDatabaseMaintenanceScheduleIds();
		}

		/// <summary>
		/// PauseResumeAllSchedules web service method.
		/// This method pause or resume all schedule group
		/// </summary>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SaveScheduleGroup")]
		public PauseResumeScheduleResult PauseResumeAllSchedules()
		{
			Common.Log.Debug(String.Format("PauseResumeAllSchedules called by {0}", UserName));
			return ScheduleGroupBLL.PauseResumeAllSchedules();
		}

		
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetBackupProductList")]
		public List<BackupProduct> GetBackupProductList()
		{
			Common.Log.Debug(String.Format("GetBackupProductList called by {0}", UserName));
			return BackupProductBLL.GetBackupProductList();
		}
        
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetBackupProductById")]
		public BackupProduct GetBackupProductById(int productId)
		{
			Common.Log.Debug(String.Format("GetBackupProductById called by {0}", UserName));
			return BackupProductBLL.GetBackupProductById(productId);
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetBackupProductByServerId")]
		public BackupProduct GetBackupProductByServerId(int serverId)
		{
			Common.Log.Debug(String.Format("GetBackupProductByServerId called by {0}", UserName));
			return BackupProductBLL.GetBackupProductByServerId(serverId);
		}
		
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetServerUpdateTypesByProductId")]
		public HashSet<string> GetServerUpdateTypesByProductId(int productId)
		{
			Common.Log.Debug(String.Format("GetServerUpdateTypesByProductId called by {0}", UserName));
			return BackupProductBLL.GetServerUpdateTypesByProductId(productId);
		}


		public List<BackupProduct> GetBackupProductsByServerIds(params int[] list)
		{
			Common.Log.Debug(String.Format("GetBackupProductsByServerIds called by {0}", UserName));
			return BackupProductBLL.GetBackupProductsByServerIds(list);
		}
		
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetXMLPropertiesDefinitionByProductId")]
		public string GetXMLPropertiesDefinitionByProductId(int productId)
		{
			Common.Log.Debug(String.Format("GetXMLPropertiesDefinitionByProductId called by {0}", UserName));
			return BackupProductBLL.GetXMLPropertiesDefinitionByProductId(productId);
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetAllPossibleTypesOfUpdate")]
		public HashSet<string> GetAllPossibleTypesOfUpdate()
		{
			Common.Log.Debug(String.Format("GetAllPossibleTypesOfUpdate called by {0}", UserName));
			return BackupProductBLL.GetAllPossibleTypesOfUpdate();
		}

        [PrincipalPermission(SecurityAction.Demand, Authenticated =true, Role = "GetDUSList")]
		public List<DUS> GetDUSList()
		{
			Common.Log.Debug(String.Format("GetDUSList called by {0}", UserName));
			return DusBLL.GetDUSList();
		}

        [PrincipalPermission(SecurityAction.Demand, Authenticated =true, Role = "GetDUSListForProducts")]
		public List<DUS> GetDUSListForProducts(int[] productIds)
        {
			Common.Log.Debug(String.Format("GetDUSListForProducts called by {0}", UserName));
			return DusBLL.GetDUSListForProducts(productIds);
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated =true, Role ="GetDUSByServerId")]
		public DUS GetDUSByServerId(int serverId)
        {
			Common.Log.Debug(String.Format("GetDUSByServerId called by {0}", UserName));
			return DusBLL.GetDUSByServerId(serverId);
		}

        /// <summary>
		/// AddRDCS web service method.
		/// This method is to add or update remote DCS from an RDC object.
		/// </summary>
		/// <param name="dusRDC"></param>
		/// <returns>EDBResult</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public EDBResult AddDUSRDC(DUS dusRDC)
		{
			Common.Log.Debug(String.Format("AddRDC called by {0}", UserName));
			//SID is currently used via triggers to track who did updates. Triggers expect SID.
			//Selrifen database ServerTrk currently stores username up to 30 characters so makes sense to keep that consistent for auditing here
			string sid = CallerIdentity.GetEffectiveUserSid();

			return DusBLL.AddDUSRDC(dusRDC, sid);
		}

		/// <summary>
		/// UpdateRDC method.
		/// This method updates an RDC
		/// </summary>
		/// <param name="dusRDC"></param>
		/// <returns>EDBResult</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public EDBResult UpdateDUSRDC(DUS dusRDC)
		{
			Common.Log.Debug(String.Format("UpdateRDC called by {0}", UserName));
			//SID is currently used via triggers to track who did updates. Triggers expect SID.
			//Selrifen database ServerTrk currently stores username up to 30 characters so makes sense to keep that consistent for auditing here
			string sid = CallerIdentity.GetEffectiveUserSid();

			return DusBLL.UpdateDUSRDC(dusRDC, sid);
		}

        /// <summary>
		/// GetDUSByHostId web service method.
		/// This method is used to get an RDC by Host ID
		/// </summary>
		/// <param name="hostId"></param>
		/// <returns>An RDC object</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public DUS GetDUSByHostId(int hostId)
		{
			Common.Log.Debug(String.Format("GetDUSbyHostId called by {0}", UserName));
			return DusBLL.GetDUSbyHostId(hostId);
		}

		/// <summary>
		/// Toggle RDCs On/Off
		/// </summary>
		/// <param name="hostIds"></param>
		/// <returns></returns>
		//Note: this method is a bit deceiving. It doesn't delete. This method only enables or disables RDCs
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "DeleteServers")]
		public EDBResult ToggleDUSRDC(bool enable, params int[] hostIds)
		{
			Common.Log.Debug("ToggleDUSRDC called by " + UserName);

			//SID is currently used via triggers to track who did updates. Triggers expect SID.
			//Selrifen database ServerTrk currently stores username up to 30 characters so makes sense to keep that consistent for auditing here
			string sid = CallerIdentity.GetEffectiveUserSid();

			return DusBLL.ToggleDUSRDC(enable, hostIds, sid);
		}

		/// <summary>
		/// PushNotificationPackage web service method.
		/// This method pushes a notification to the specified UMP client.
		/// </summary>
		/// <param name="hostNodeId"></param>
		/// <param name="packageId"></param>
		/// <returns></returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "PushNotificationPackage")]
		public EDBResult PushNotificationPackage(int hostNodeId, int packageId, DateTime startDatetime)
		{
			Common.Log.Debug(String.Format("PushNotificationPackage called by {0}", UserName));
			return BLL.Package.UmpPushNotificationPackage(hostNodeId, packageId, startDatetime);
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "PushNotificationPackage")]
		public EDBResult CancelPackage(int packageId, int destinationHostNodeId)
		{
			Common.Log.Debug(String.Format("CancelPackage called by {0}", UserName));
			return BLL.Package.CancelPackage(packageId, destinationHostNodeId);
		}

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "PushNotificationPackage")]
		public EDBResult PushChangeRdcsStatusNotification(int destinationHostNodeId, ERemoteDcsActionType remoteDcsActionType, string userSid)
		{
			Common.Log.Debug(String.Format("PushChangeRdcsStatusNotification called by {0}", UserName));
			return BLL.Package.PushChangeRdcsStatusNotification(destinationHostNodeId, remoteDcsActionType, userSid);
		}

		/// <summary>
		/// GetLatestDcfuRdcPackage method
		/// This method retrieves the latest DCFU RDC package
		/// </summary>
		/// <returns></returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "PushNotificationPackage")]
		public Entities.Package GetLatestDcfuRdcPackage()
		{
			Common.Log.Debug(String.Format("GetLatestDcfuRdcPackage called by {0}", UserName));
			return BLL.Package.GetLatestDcfuRdcPackage();
		}
	}
}
