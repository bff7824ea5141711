namespace BLL
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Data.SqlTypes;
	using System.Text;
	using Selrifen.Ticketing;
	using Selrifen.Ticketing.Common;
	using Common;
	using DAL;
	using DAL.AlertCalculationDAL;
	using DAL.TicketingAPIDAL;
	using DAL.TicketingIncidentsDAL;
	using Entities;
	using Entities.TicketingSystem;
	using Entities.Zone;
	using Newtonsoft.Json;
	using CommonUtils = Common.Utils;


	/// <summary>
	/// Almost every member is static; the only per-object state is _gotNewIncidentStatus. That
	/// makes the object itself a one-shot cache: a fresh instance refreshes remote incident
	/// statuses at most once, on its first CreateOrUpdateIncidents call that finds related open
	/// incidents.
	/// </summary>
	public class TicketingIncidentBLL
	{
		#region constants
		/// <summary>
		/// These four values are the EntityType tags written on TicketingIncidentEntity rows, one
		/// per escalation tier. The Where filters below compare against them exactly, so a stored
		/// tag that differs in case or spelling is never counted or matched.
		/// </summary>
		private const string TARGET_LEVEL_STRING = "target_level";
		private const string TARGET_STRING = "target";
		private const string CLIENT_STRING = "client";
		private const string SERVER_STRING = "server";
		/// <summary>
		/// DATACOLLECTION is the only public tag. CreateIncident gives it its own short description
		/// and skips the appended error list for it. GetAditionalIncidentDescription gives it its
		/// own one-line wording.
		/// </summary>
		public const string DATACOLLECTION = "datacollection";
		/// <summary>
		/// Passed as entityType when the incident being updated belongs to the alert's own entity
		/// rather than to a parent tier; GetAditionalIncidentDescription has a dedicated "this"
		/// wording for it.
		/// </summary>
		private const string THIS_ENTITY_STRING = "this";
		/// <summary>
		/// Compared with the lowercased FieldType of each custom field in CreateIncident, so
		/// "Static" and "STATIC" also match.
		/// </summary>
		private const string STATIC_STRING = "static";
        private const string DYNAMIC_STRING = "dynamic";
        /// <summary>
        /// Written into UserSysId and UserSysIdOpenIncident whenever the user lookup on add or
        /// update does not yield a usable id.
        /// </summary>
        private const string UNKNOWN_SYSID_STRING = "Unknown";
		/// <summary>
		/// Formatted with the failure count and appended by CreateDescriptionErrorLogs on the
		/// update where the count equals MaxNumFailuresDetail; the leading and trailing newlines
		/// set it apart from the error lines.
		/// </summary>
		private const string MAX_NUM_FAILURE_REACHED = "\n -- Maximum number of failures reached:  {0} -- \n";
        /// <summary>
        /// State stored on incidents created for event-based instances. At that point they have no
        /// remote SysId or Number yet.
        /// </summary>
        private const string SELRIFEN_STATUS = "ONLY_IN_SELRIFEN";
        /// <summary>
        /// Name of the configuration parameter that Update_ITSMFR_ToCreateEvent sets to "TRUE" or
        /// "FALSE".
        /// </summary>
        private const string FR_ITSM_CREATEEVENT = "ITSMInstanceCreateEvent";
        #endregion

        /// <summary>
        /// Set to true by GetOpenIncidentsWithLatestStatus after its remote refresh; nothing shown
        /// resets it, so later calls on the same object use the local rows as they stand.
        /// </summary>
        private bool _gotNewIncidentStatus {get; set;}
        
        #region Constructor

        public TicketingIncidentBLL()
		{
			_gotNewIncidentStatus = false;
        }
		#endregion

		private bool GotNewIncidentStatus()
		{
			return _gotNewIncidentStatus;
		}

		/// <summary>
		/// Keeps FR_ITSM_CREATEEVENT in step after an instance is added, updated or deleted. If the
		/// given instance creates events the parameter is set to TRUE at once. Otherwise the answer
		/// is recomputed over all active instances, so switching events off on one instance still
		/// leaves TRUE while another instance creates them. Passing null, as
		/// DeleteTicketingInstances does, always takes the recompute path.
		/// </summary>
		private static void Update_ITSMFR_ToCreateEvent(TicketingInstanceApiConnection instance )
		{
			// The caller's effective SID is recorded as the user making the configuration change.
			string authenticatedUserSid = Common.Security.CallerIdentity.GetEffectiveUserSid();
			if (instance != null && instance.CreateEvent())
				ConfigParamBLL.UpdateConfigParam(FR_ITSM_CREATEEVENT, "TRUE", false, authenticatedUserSid);
			else
			{
				var instances = GetAllActiveTicketingInstances();
				// A null instance list yields "FALSE", as does a list where no instance's
				// CreateEvent() returns true.
				var existInstanceCreatingEvent = instances != null && instances.Count(x => x.CreateEvent()) > 0 ? "TRUE" : "FALSE";
				ConfigParamBLL.UpdateConfigParam(FR_ITSM_CREATEEVENT, existInstanceCreatingEvent, false, authenticatedUserSid);
			}
		}

		#region Ticketing Failures

		/// <summary>
		/// Records that an incident could not be raised for an alert state, keyed by alert config,
		/// server, client and asset, with the timestamp in UTC.
		/// </summary>
		public void AddIncidentFailed(AlertAssetState alertState, Exception e)
		{
			IncidentFailed incidentFailed = new IncidentFailed();
            incidentFailed.AlertConfig_Id = alertState.AlertConfigId;
            incidentFailed.InsertionTime = DateTime.UtcNow;
            // Needs at least one BackupJob entry, since First() throws on an empty list. Only the
            // first entry's BackupId is kept, so a state with several failed backups is stored
            // under just one of them.
            incidentFailed.BackupId = alertState.BackupJob.First().BackupId;
            incidentFailed.ServerId = alertState.ServerId;
            incidentFailed.ClientId = alertState.ClientId;
            incidentFailed.AssetId = alertState.AssetId;

			// Only the top-level exception message is stored; inner exception text and the stack
			// trace are not.
			incidentFailed.ErrorMessage = e.Message;
			IncidentFailedSystemDAL.Instance.AddIncidentFailed(incidentFailed);
        }
		#endregion


		/// <summary>
		/// Stages an alert state's errors so CreateIncidentsFromErrorQueue can later replay them:
		/// one queue row per call, then one error row per BackupJobErrorInfo. An alertStateId of -1
		/// stores nothing. An empty error list still stores the queue row. A null list fails at the
		/// foreach, after the queue row has already been written.
		/// </summary>
		public static void AddTicketErrorQueue(

			int alertStateId,
            string entityName,
			int alertConfigId,
			List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo> alertBackupMessageCodes
			)
		{
			if (alertStateId != -1)
			{
				var incidentQueue = new IncidentQueue()
				{
					AlertConfig_Id = alertConfigId,
					AlertState_Id = alertStateId,
					EntityName = entityName,
					InsertionTime = DateTime.UtcNow,
				};
				// The id returned by the insert becomes the IncidentQueue_Id foreign key on every
				// error row below, so the queue row must be written before the loop.
				incidentQueue.IncidentQueue_Id = IncidentQueueSystemDal.Instance.AddTicketIncidentQueue(incidentQueue);

				var incidentQueueError = IncidentQueueErrorSystemDal.Instance;
				foreach (var alertBackupMessageCode in alertBackupMessageCodes)
				{
					var ticketIncidentQueue = new IncidentQueueError();
					ticketIncidentQueue.IncidentQueue_Id = incidentQueue.IncidentQueue_Id;
					ticketIncidentQueue.ErrorCode = alertBackupMessageCode.ErrorCode;
					ticketIncidentQueue.ErrorMessage = alertBackupMessageCode.ErrorMessage;

					incidentQueueError.AddTicketIncidentQueueError(ticketIncidentQueue);
				}
			}
		}
		/// <summary>
		/// Replays the staged queue for one alert config. It first calls DeleteTicketIncidentQueue,
		/// then loads the queue rows, their errors and the matching alert asset states in three
		/// reads. Next it rebuilds each row's error list and sends it through
		/// CreateOrUpdateIncidents. Rows that produced an incident with a number are marked as
		/// generated. Nothing happens when there are no queue rows or no alert asset states.
		/// </summary>
		public static void CreateIncidentsFromErrorQueue(AlertConfig alertConfig)
		{
			// clear up the queue and recreate everything for this execution of alert
			IncidentQueueSystemDal.Instance.DeleteTicketIncidentQueue();

			// Loaded after the delete call, so only the rows that call left in place are replayed.
			var listTicketIncidentQueue = IncidentQueueSystemDal.Instance.GetListTicketIncidentQueue(alertConfig.AlertConfigId);
			if (listTicketIncidentQueue != null && listTicketIncidentQueue.Count > 0)
			{
				var listTicketIncidentQueueError = IncidentQueueErrorSystemDal.Instance.GetListTicketIncidentQueueErrors(alertConfig.AlertConfigId);
				var listAlertAssetState = AlertStateDAL.Instance.GetAlertAssetStatesByIncidentQueue(alertConfig.AlertConfigId);

				if (listAlertAssetState != null && listAlertAssetState.Count > 0)
				{
					foreach (var incidentQueue in listTicketIncidentQueue)
					{
						// First() throws if no loaded alert asset state has the queue row's
						// AlertState_Id, which stops the rest of the replay.
						var alertAssetState = listAlertAssetState.First(x => x.AlertStateId == incidentQueue.AlertState_Id);

							// create a list of backupjobsinfo in order to still have access to the error messages for a given state
							List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo> alertBackupMessageCodes = new List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo>();
							// Errors were loaded once for the whole alert config; this in-memory
							// filter keeps only those staged under this queue row, in the order
							// the DAL returned them.
							var listTicketIncidentQueueErrors = listTicketIncidentQueueError.Where(x => x.IncidentQueue_Id == incidentQueue.IncidentQueue_Id);
							foreach (var incidentQueueError in listTicketIncidentQueueErrors)
							{
								BackupErrorMessageAndCodeDAL.BackupJobErrorInfo errorInfo = new BackupErrorMessageAndCodeDAL.BackupJobErrorInfo()
								{
									ErrorCode = incidentQueueError.ErrorCode,
									ErrorMessage = incidentQueueError.ErrorMessage,															
								};
								alertBackupMessageCodes.Add(errorInfo);
							}

							// do not need to call get incident, already done as part of IdentifyOpenIncidents
							var incident = new TicketingIncidentBLL().CreateOrUpdateIncidents(alertAssetState, incidentQueue.EntityName, alertConfig, incidentQueue.AlertState_Id, alertBackupMessageCodes);

						// update ticket incident queue with record for generated incident
						if (incident != null && incident.Number != string.Empty)
						{
							// Rows whose incident has an empty Number are left unmarked.
							// CreateIncidentForEvent sets Number to empty on event-based
							// instances, so newly created incidents there do not mark their queue
							// row.
							incidentQueue.IncidentNumber = incident.Number;
							incidentQueue.IncidentGenerated = true;
							incidentQueue.GenerationTime = DateTime.UtcNow;
							IncidentQueueSystemDal.Instance.UpdateTicketIncidentQueue(incidentQueue);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the open incidents the local tables link to this alert state, refreshed once per
		/// object from the remote system. When the first read finds any and no refresh has been
		/// done yet, it pulls every incident update for the instance and writes them locally. It
		/// then reads again, so incidents the remote system has since changed are seen with their
		/// new state. With no related incidents no remote call is made.
		/// </summary>
		public List<TicketingIncidentEntity> GetOpenIncidentsWithLatestStatus(AlertAssetState alertState, TicketingInstanceApiConnection instance)
		{
			// get all active, known incidents that are related to this alert
			List<TicketingIncidentEntity> relatedOpenIncidents = IncidentEntityDAL.Instance.IdentifyOpenIncidents(alertState, instance);
            // Count() on the List and the GotNewIncidentStatus() check run before any network
            // call, so objects that already refreshed, or alerts with nothing open, cost only the
            // local read.
            if (relatedOpenIncidents != null && relatedOpenIncidents.Count() > 0 && !GotNewIncidentStatus())
			{
				// get latest states of active incidents
				var incidents = TicketingApiClient.GetAllIncidentUpdates(instance, ConfigParamBLL.AllowNonPrefixedDecryption());
				UpdateMultipleIncidents(instance, incidents);
				// Set after the local update succeeds; if GetAllIncidentUpdates or
				// UpdateMultipleIncidents throws, the flag stays false and the next call retries.
				_gotNewIncidentStatus = true;
				// call again to get the updated incidents
				relatedOpenIncidents = IncidentEntityDAL.Instance.IdentifyOpenIncidents(alertState, instance);
			}
			return relatedOpenIncidents;
		}

		/// <summary>
		/// Drops from alertState.BackupJob every backup already linked to an incident on this
		/// instance, so a backup reported again by a later alert run is not ticketed twice. The
		/// list is changed in place and the same object is returned. Example: BackupJob ids 10, 11,
		/// 12 with 11 already linked leave 10 and 12.
		/// </summary>
		private AlertAssetState ExcludeDuplicateBackups(TicketingInstanceApiConnection ticketingInstance, AlertAssetState alertState)
		{
            var backupListFromAlert = new List<long>();
			// A null alertState or an empty BackupJob skips the lookup; a null alertState is
			// returned as null.
			if (alertState?.BackupJob.Count > 0)
			{
				backupListFromAlert = alertState.BackupJob.Select(x => x.BackupId).ToList();
            
				// Only the ids from this alert are sent, so the DAL returns the subset already
				// linked on this instance. InstanceId must have a value.
				var backupIdsInDb = IncidentBackupDAL.Instance.GetBackupIdsByInstance(ticketingInstance.InstanceId.Value, backupListFromAlert);						
				if (backupIdsInDb != null)
				{				
					foreach (var ticketingIncidentBackup in backupIdsInDb)
					{												
						// The Count check only gates the removal. RemoveAll takes out every entry
						// with that BackupId, including repeated entries for the same backup.
						if (alertState.BackupJob.Count(x => x.BackupId == ticketingIncidentBackup.BackupId) > 0)
						{
							alertState.BackupJob.RemoveAll(x => x.BackupId == ticketingIncidentBackup.BackupId);
						}
					}
				}
			}
			return alertState;
		}
						
		/// <summary>
		/// Main entry for one alert state. It resolves the ticketing instance through the alert
		/// config stored under alertState.AlertConfigId and gathers related open incidents. It then
		/// removes already-ticketed backups and hands off to the handler for the most specific
		/// entity id present. Returns null when the config has no instance id, when every backup
		/// was already ticketed, or when none of LevelId, AssetId, ClientId or ServerId is
		/// positive.
		/// </summary>
		public TicketingIncident CreateOrUpdateIncidents(AlertAssetState alertState, string entityName, AlertConfig alertConfig, int alertStateId, List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo> alertBackupMessageCodes)
		{						
			// The instance is found through the config loaded here by alertState.AlertConfigId.
			// The alertConfig argument is only passed on, where it supplies the alert name,
			// urgency, impact and custom fields for new incidents.
			var alertConfigObject = AlertConfigDAL.Instance.GetAlertConfigById(alertState.AlertConfigId);			
			// A null SnowInstanceId reads as 0 here, so both null and 0 end with the error log and
			// a null result.
			if (alertConfigObject.SnowInstanceId.GetValueOrDefault() == 0)
			{
				Common.Log.Error($"The InstanceId related to the AlertConfigId {alertState.AlertConfigId} it doesn't exist or it doesn't active anymore.");				
				return null;
			}

			var instance = TicketingInstanceApiDAL.Instance.GetTicketingInstanceById(alertConfigObject.SnowInstanceId.Value);			
			var relatedOpenIncidents = new List<TicketingIncidentEntity>();
			
			// Custom integrations skip the lookup and keep the empty list. Every handler below
			// then finds no open incident and takes its creation branch, and the threshold counts
			// start from zero on every call.
			if (!instance.IsCustomIntegration()) relatedOpenIncidents = GetOpenIncidentsWithLatestStatus(alertState, instance);

			// Runs after the related-incident lookup, which was made with the full BackupJob list.
			// Only the remaining backups are described, linked and evented below.
			alertState = ExcludeDuplicateBackups(instance, alertState);
			
			// Every backup in this alert already belongs to an incident on this instance, so there
			// is nothing new to report.
			if (alertState.BackupJob.Count() == 0) return null;				

			TicketingIncident createdIncident = null;

			// The checks go from most to least specific and only the first positive id counts.
			// Example: LevelId 3 with AssetId 7 takes the target/level path even though AssetId is
			// also set.
			if (alertState.LevelId > 0)
			{
				createdIncident = CreateOrUpdateIncidentForTargetForLevel(relatedOpenIncidents, instance, alertState, entityName, alertConfig, alertStateId, alertBackupMessageCodes);
			}
			else if (alertState.AssetId > 0)
			{
				createdIncident = CreateOrUpdateIncidentForTarget(relatedOpenIncidents, instance, alertState, entityName, alertConfig, alertStateId, alertBackupMessageCodes);
			}
			else if (alertState.ClientId > 0)
			{
				createdIncident = CreateOrUpdateIncidentForClient(relatedOpenIncidents, instance, alertState, entityName, THIS_ENTITY_STRING, alertConfig, alertStateId, alertBackupMessageCodes);
				// The client and server handlers return null after updating an existing incident;
				// this lookup returns that existing incident so the caller still receives one.
				if(createdIncident == null)
                {
					createdIncident = GetIncidentRelatedByClient(relatedOpenIncidents, alertState);
				}
			}
			else if (alertState.ServerId > 0)
			{
				createdIncident = CreateOrUpdateIncidentForServer(relatedOpenIncidents, instance, alertState, entityName, THIS_ENTITY_STRING, alertConfig, alertStateId, alertBackupMessageCodes);
				if (createdIncident == null)
				{
					createdIncident = GetIncidentRelatedByServer(relatedOpenIncidents, alertState);
				}
			}
			return createdIncident;
		}

		/// <summary>
		/// Finds the first open client-tier entity for the alert's ClientId and loads its incident
		/// row; returns null when there is none. The two methods below do the same for the target
		/// tier, matching TargetId to AssetId, and for the server tier, matching ServerId.
		/// </summary>
		public static TicketingIncident GetIncidentRelatedByClient(List<TicketingIncidentEntity> relatedIncidents, AlertAssetState alertState)
        {
			var relatedClientIncidents = relatedIncidents.Where(x => x.EntityType == CLIENT_STRING).ToList();
			var incidentEntity = relatedClientIncidents.FirstOrDefault(x => x.ClientId == alertState.ClientId);
			if (incidentEntity != null)
			{
				return TicketingIncidentDAL.Instance.GetTicketIncidentById(incidentEntity.IncidentId);
			}
            return null;
		}

		public static TicketingIncident GetIncidentRelatedByTarget(List<TicketingIncidentEntity> relatedIncidents, AlertAssetState alertState)
		{
			var relatedTargetIncidents = relatedIncidents.Where(x => x.EntityType == TARGET_STRING).ToList();
			var incidentEntity = relatedTargetIncidents.FirstOrDefault(x => x.TargetId == alertState.AssetId);
			if (incidentEntity != null)
			{
				return TicketingIncidentDAL.Instance.GetTicketIncidentById(incidentEntity.IncidentId);
			}
			return null;
		}

		public static TicketingIncident GetIncidentRelatedByServer(List<TicketingIncidentEntity> relatedIncidents, AlertAssetState alertState)
		{
			var relatedServerIncidents = relatedIncidents.Where(x => x.EntityType == SERVER_STRING).ToList();
			var incidentEntity = relatedServerIncidents.FirstOrDefault(x => x.ServerId == alertState.ServerId);
			if (incidentEntity != null)
			{
				return TicketingIncidentDAL.Instance.GetTicketIncidentById(incidentEntity.IncidentId);
			}
			return null;
		}

		/// <summary>
		/// Bottom tier of the escalation. If an open target/level entity exists for the same asset
		/// and level, that incident is updated. Otherwise the open target/level entities in
		/// relatedIncidents are counted, a new incident is created while the count is below
		/// FailureThreshold, and escalation to the target tier starts once count + 1 reaches it.
		/// Example with threshold 3: counts 0 and 1 create and return; count 2 creates, escalates
		/// and annotates all three; count 3 creates nothing and escalates without annotating.
		/// </summary>
		public static TicketingIncident CreateOrUpdateIncidentForTargetForLevel(List<TicketingIncidentEntity> relatedIncidents, TicketingInstanceApiConnection instance, AlertAssetState alertState, string entityName, AlertConfig alertConfig, int alertStateId, List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo> alertBackupMessageCodes)
		{
			var relatedTargetLevelIncidents = relatedIncidents.Where(x => x.EntityType == TARGET_LEVEL_STRING).ToList();
			var incidentEntity = relatedTargetLevelIncidents.FirstOrDefault(x => x.TargetId == alertState.AssetId && x.LevelId == alertState.LevelId);

			// incident related to this asset already exists, update
			if (incidentEntity != null)
			{
				// THIS_ENTITY_STRING is passed because the incident being updated belongs to this
				// alert's own target and level.
				return UpdateSingleEntityIncident(instance, alertState, incidentEntity, alertBackupMessageCodes, THIS_ENTITY_STRING);
			}
			else //we need to create the incident for target/level
			{
				TicketingIncident createdIncident = null;
				// Taken before the Add below, so the checks that follow use the number of open
				// incidents that existed before this call.
				var relatedCount = relatedTargetLevelIncidents.Count;

				if (relatedTargetLevelIncidents.Count < instance.FailureThreshold)
				{
					createdIncident = CreateIncident(instance, TARGET_LEVEL_STRING, alertState, entityName, alertConfig, alertStateId, alertBackupMessageCodes);
					// CreateIncident has already saved the entity row; this copy only adds the new
					// incident to the in-memory list that UpdateRelatedIncidents walks.
					incidentEntity = new TicketingIncidentEntity(createdIncident.Id, TARGET_LEVEL_STRING, alertState.ServerId, alertState.ClientId, alertState.AssetId, alertState.LevelId, alertState.LastJobDateTimeLocal);
					relatedTargetLevelIncidents.Add(incidentEntity);
				}

				// createdIncident is still null here only when the count was already at the
				// threshold, and in that case count + 1 is never below it, so null is never
				// returned from this branch.
				if (relatedCount + 1 < instance.FailureThreshold)
				{
					return createdIncident;
				}	// time to create the target incident	

				// TARGET_STRING goes in as entityName. The target wording in CreateIncident builds
				// its short description from the backup's names, not from entityName.
				createdIncident = CreateOrUpdateIncidentForTarget(relatedIncidents, instance, alertState, TARGET_STRING, alertConfig, alertStateId, alertBackupMessageCodes);
				// Null means the target path gave back no incident. The alert's existing open
				// target incident is returned instead, which may itself be null.
				if (createdIncident == null)
                {
					return GetIncidentRelatedByTarget(relatedIncidents, alertState);
				}

				// Only the call that makes the count reach the threshold exactly annotates the
				// lower-tier incidents. Later calls, whose count is already higher, leave them
				// alone, so each incident gets the note at most once.
				if (relatedCount + 1 == instance.FailureThreshold)
				{
					// add any related target/level incident descriptions of target incident creation
					UpdateRelatedIncidents(instance, createdIncident, relatedTargetLevelIncidents, TARGET_STRING, alertState);
				}
				return createdIncident;
			}
		}
				
		/// <summary>
		/// Second tier, with the same shape as the target/level method: update the open target
		/// incident for this AssetId, or create one and escalate to the client tier once the open
		/// target count plus this one reaches FailureThreshold. Example with threshold 2: with no
		/// open targets it creates and returns; with one it creates a second, escalates to the
		/// client and annotates both target incidents.
		/// </summary>
		public static TicketingIncident CreateOrUpdateIncidentForTarget(List<TicketingIncidentEntity> relatedIncidents, TicketingInstanceApiConnection instance, AlertAssetState alertState, string entityName, AlertConfig alertConfig, int alertStateId, List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo> alertBackupMessageCodes)
		{
			var relatedTargetIncidents = relatedIncidents.Where(x => x.EntityType == TARGET_STRING).ToList();
			var incidentEntity = relatedTargetIncidents.FirstOrDefault(x => x.TargetId == alertState.AssetId);

			// incident related to this asset already exists, update
			if (incidentEntity != null)
			{
				return UpdateSingleEntityIncident(instance, alertState, incidentEntity, alertBackupMessageCodes, THIS_ENTITY_STRING);
			}
			else //we need to create the incident for target
			{
				TicketingIncident createdIncident = null;
				var relatedCount = relatedTargetIncidents.Count;

				if (relatedTargetIncidents.Count < instance.FailureThreshold)
				{
					createdIncident = CreateIncident(instance, TARGET_STRING, alertState, entityName, alertConfig, alertStateId, alertBackupMessageCodes);
					incidentEntity = new TicketingIncidentEntity(createdIncident.Id, TARGET_STRING, alertState.ServerId, alertState.ClientId, alertState.AssetId, alertState.LevelId, alertState.LastJobDateTimeLocal);
					relatedTargetIncidents.Add(incidentEntity);
				}

				if (relatedCount + 1 < instance.FailureThreshold)
				{
					return createdIncident;
				}	// time to create the client incident	
								
				// The client record is loaded only on escalation, to supply its ClientFqName as
				// the entity name for a new client incident. A missing client throws at the next
				// line.
				var client = ClientDAL.Instance.GetClientById(alertState.ClientId);
				var clientFqname = client.ClientFqName;

				// When the client handler updates an existing client incident it returns null, and
				// the fallback below fetches that incident.
				createdIncident = CreateOrUpdateIncidentForClient(relatedIncidents, instance, alertState, clientFqname, TARGET_STRING, alertConfig, alertStateId, alertBackupMessageCodes);
				if (createdIncident == null)
				{
					return GetIncidentRelatedByClient(relatedIncidents, alertState);
				}

				if (relatedCount + 1 == instance.FailureThreshold)
				{
					// add any related target incident descriptions of client incident creation
					UpdateRelatedIncidents(instance, createdIncident, relatedTargetIncidents, CLIENT_STRING, alertState);
				}
				return createdIncident;
			}
		}

		/// <summary>
		/// Third tier. Unlike the lower tiers, updating an existing client incident returns null
		/// rather than the updated incident, and callers fetch it again with
		/// GetIncidentRelatedByClient. Creation and escalation to the server tier follow the same
		/// count-against-FailureThreshold rule as the tiers below.
		/// </summary>
		public static TicketingIncident CreateOrUpdateIncidentForClient(List<TicketingIncidentEntity> relatedIncidents, TicketingInstanceApiConnection instance, AlertAssetState alertState, string entityName, string entityType, AlertConfig alertConfig, int alertStateId, List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo> alertBackupMessageCodes)
		{
			var relatedClientIncidents = relatedIncidents.Where(x => x.EntityType == CLIENT_STRING).ToList();
			var incidentEntity = relatedClientIncidents.FirstOrDefault(x => x.ClientId == alertState.ClientId);

			// incident related to this asset already exists, update
			if (incidentEntity != null)
			{
				UpdateSingleEntityIncident(instance, alertState, incidentEntity, alertBackupMessageCodes, entityType);
				return null;
			}
			else //we need to create the incident for client
			{
				TicketingIncident createdIncident = null;
				// Counted before this call's own incident is added, as in the lower tiers, so the
				// comparisons below see the prior number.
				var relatedCount = relatedClientIncidents.Count;

				if (relatedClientIncidents.Count < instance.FailureThreshold)
				{
					createdIncident = CreateIncident(instance, CLIENT_STRING, alertState, entityName, alertConfig, alertStateId, alertBackupMessageCodes);
					incidentEntity = new TicketingIncidentEntity(createdIncident.Id, CLIENT_STRING, alertState.ServerId, alertState.ClientId, alertState.AssetId, alertState.LevelId, alertState.LastJobDateTimeLocal);
					relatedClientIncidents.Add(incidentEntity);
				}

				if (relatedCount + 1 < instance.FailureThreshold)
				{
					return createdIncident;
				}	// time to create the server incident	
				
				// The server record supplies FqName as the entity name for a new server incident.
				// It is loaded only when escalation is due.
				var server = ServerDAL.Instance.GetServerById(alertState.ServerId);
				var serverFqname = server.FqName;

				createdIncident = CreateOrUpdateIncidentForServer(relatedIncidents, instance, alertState, serverFqname, CLIENT_STRING, alertConfig, alertStateId, alertBackupMessageCodes);
				if (createdIncident == null)
				{
					return GetIncidentRelatedByServer(relatedIncidents, alertState);
				}

				if (relatedCount + 1 == instance.FailureThreshold)
				{
					// add any related client incident descriptions of server incident creation
					UpdateRelatedIncidents(instance, createdIncident, relatedClientIncidents, SERVER_STRING, alertState);
				}
				return createdIncident;
			}
		}

		/// <summary>
		/// Top tier, with no threshold: it updates the open incident for this ServerId and returns
		/// null, or always creates a new server incident and returns it.
		/// </summary>
		public static TicketingIncident CreateOrUpdateIncidentForServer(List<TicketingIncidentEntity> relatedIncidents, TicketingInstanceApiConnection instance, AlertAssetState alertState, string entityName, string entityType, AlertConfig alertConfig, int alertStateId, List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo> alertBackupMessageCodes)
		{
			var relatedServerIncidents = relatedIncidents.Where(x => x.EntityType == SERVER_STRING).ToList();
			var incidentEntity = relatedServerIncidents.FirstOrDefault(x => x.ServerId == alertState.ServerId);

			// incident related to this asset already exists, update
			if (incidentEntity != null)
			{
				UpdateSingleEntityIncident(instance, alertState, incidentEntity, alertBackupMessageCodes, entityType);
				return null;
			}
			else //we need to create the incident for server
			{
				// always create a server incident
				TicketingIncident createdIncident = CreateIncident(instance, SERVER_STRING, alertState, entityName, alertConfig, alertStateId, alertBackupMessageCodes);
				incidentEntity = new TicketingIncidentEntity(createdIncident.Id, SERVER_STRING, alertState.ServerId, alertState.ClientId, alertState.AssetId, alertState.LevelId, alertState.LastJobDateTimeLocal);
				return createdIncident;
			}
		}

		/// <summary>
		/// Builds the text appended to an existing incident for one more failed backup. The wording
		/// is chosen by entityType: the "this" form, the target-and-level form, a one-line
		/// data-collection form, or the general parent-tier form. Target and target_level types
		/// leave out the word "backup". UpdateSingleEntityIncident passes the stored entity's own
		/// EntityType, so a target_level incident always gets the target-and-level wording with the
		/// job time and backup id.
		/// </summary>
		private static string GetAditionalIncidentDescription(string  entityType,AlertAssetStateBackupDetail alertAssetStateBackupInfo)
		{
			var backuptextAdded = entityType == TARGET_STRING || entityType == TARGET_LEVEL_STRING ? string.Empty : "backup ";
			if (entityType == THIS_ENTITY_STRING)
				return string.Format("\nAdditional failure occurred on this {0}{1} at {2}. Target: {3}. The backup_id is {4}.\n", backuptextAdded, entityType, alertAssetStateBackupInfo.JobDateTime, alertAssetStateBackupInfo.TargetName, alertAssetStateBackupInfo.BackupId);
			else if (entityType == TARGET_LEVEL_STRING)
				return string.Format("\nAdditional failure occurred for this backup target and level at {0}. The backup_id is {1}.\n", alertAssetStateBackupInfo.JobDateTime, alertAssetStateBackupInfo.BackupId);
			else if (entityType == DATACOLLECTION)
				return "\nAdditional data collection failure occurred at " + alertAssetStateBackupInfo.JobDateTime + ".\n";
			else
				return string.Format("\nAdditional failure occurred on a {0}{1} backed up by this backup {2} at {3}. Target: {4}. The backup_id is {5}.\n", backuptextAdded, entityType, entityType, alertAssetStateBackupInfo.JobDateTime,alertAssetStateBackupInfo.TargetName,alertAssetStateBackupInfo.BackupId);

		}

		/// <summary>
		/// Adds one more failure to an existing incident. The stored incident's NumberOfFailures is
		/// raised by one. While the new count is at most MaxNumFailuresDetail, a description with
		/// one line per backup plus the error list is sent remotely, queued as events, or both.
		/// Past that limit only the count changes. Example with a limit of 5: a stored count of 4
		/// sends details plus the maximum-reached line; a stored count of 5 sends nothing and just
		/// stores 6.
		/// </summary>
		public static TicketingIncident UpdateSingleEntityIncident(TicketingInstanceApiConnection instance, AlertAssetState alertState, TicketingIncidentEntity incidentToUpdate, List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo> alertBackupMessageCodes,string entityType)
		{
			var snowIncident = TicketingIncidentDAL.Instance.GetTicketIncidentById(incidentToUpdate.IncidentId);
			// Returned as-is, carrying only NumberOfFailures, when the instance neither creates
			// incidents nor events.
			TicketingIncident updatedIncident = new TicketingIncident();
			// update failure count
			var numberOfFailures = snowIncident.NumberOfFailures + 1;
			if (numberOfFailures <= instance.MaxNumFailuresDetail)
			{
				var backuptextAdded = incidentToUpdate.EntityType == TARGET_STRING || entityType == TARGET_STRING ? string.Empty : "backup ";
				StringBuilder strBuilder = new StringBuilder();
				foreach (AlertAssetStateBackupDetail alertAssetStateBackupInfo in alertState.BackupJob)
				{
					strBuilder.Append(GetAditionalIncidentDescription(incidentToUpdate.EntityType, alertAssetStateBackupInfo));					
				}
                
				var incidentDescription =
					  strBuilder.ToString();
				// The flag is true only on the update whose count equals the limit exactly, so the
				// maximum-reached line is written once.
				var description = CreateDescriptionErrorLogs(incidentDescription, alertBackupMessageCodes, numberOfFailures == instance.MaxNumFailuresDetail, numberOfFailures);

				// send to incident system
				if (instance.CreateIncident())
				{
					// The remote reply replaces updatedIncident. InstanceId is set on it before
					// the local row is updated through its SysId, and the alert's Worknotes go
					// with the update.
					updatedIncident = TicketingApiClient.UpdateIncidentDescription(snowIncident, description, instance, ConfigParamBLL.AllowNonPrefixedDecryption(), alertState.Worknotes);
					updatedIncident.InstanceId = instance.InstanceId.Value;
					TicketingIncidentDAL.Instance.UpdateTicketIncidentBySysId(updatedIncident);					
					foreach (AlertAssetStateBackupDetail alertAssetStateBackupInfo in alertState.BackupJob)
					{
						// Linking each backup lets ExcludeDuplicateBackups skip it on later runs.
						IncidentBackupDAL.Instance.AddIncidentBackup(instance.InstanceId.Value, new TicketingIncidentBackup { IncidentId = snowIncident.Id, BackupId = alertAssetStateBackupInfo.BackupId });
					}
				}
				if (instance.CreateEvent())
				{
					// When both modes are on, this branch runs last, so the stored incident, not
					// the remote reply, is what the caller gets back.
					updatedIncident = snowIncident;
					UpdateIncidentEvent(instance, snowIncident, alertState, description);
				}
			}

			else
				updatedIncident = snowIncident;

			// always pass to db
			snowIncident.NumberOfFailures = numberOfFailures;
			// Written on every call, including past the detail limit, so the stored count keeps
			// growing and later calls stay in the "no details" branch.
			TicketingIncidentDAL.Instance.UpdateTicketIncidentNumFailures(snowIncident);
			updatedIncident.NumberOfFailures = numberOfFailures;
			return updatedIncident;
		}

		/// <summary>
		/// Appends a header line and then every distinct error as "prefix code | message". The
		/// HashSet drops exact duplicates. "[Triggered Failure] " overrides "[Ignored] " when both
		/// flags are set. Example: two ignored errors with the same code and message produce one
		/// "[Ignored] code | message" line. When numFailuresReached is true, the maximum line is
		/// added with maxFailure, which callers pass as the current count. A null error list
		/// throws.
		/// </summary>
		private static string CreateDescriptionErrorLogs(string descriptionStart, List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo> alertBackupMessageCodes, bool numFailuresReached, int maxFailure)
		{
			var descriptionBuilder = new StringBuilder(descriptionStart);
			descriptionBuilder.AppendLine("Errors encountered on last data collection:");

			HashSet<string> exceptions = new HashSet<string>();

			foreach (BackupErrorMessageAndCodeDAL.BackupJobErrorInfo errorInfo in alertBackupMessageCodes)
			{
                string isIgnored = errorInfo.isIgnored == true ? "[Ignored] " : "";
				if (errorInfo.isTriggered == true)
					isIgnored = "[Triggered Failure] ";
				exceptions.Add($"{isIgnored}{errorInfo.ErrorCode} | {errorInfo.ErrorMessage}");
			}
			foreach (string ex in exceptions)
			{
				descriptionBuilder.AppendLine(ex);	
			}
			if (numFailuresReached)
				descriptionBuilder.AppendLine(string.Format(MAX_NUM_FAILURE_REACHED, maxFailure));
			return descriptionBuilder.ToString();
		}

		/// <summary>
		/// Called once, when a parent-tier incident has just been created at the threshold. Each
		/// lower-tier incident in the list gets a note naming the tier that crossed the threshold,
		/// the new incident's Number and the parent tier, and the current backups are linked to it.
		/// On event-based instances the new incident's Number is empty at this point, so the note
		/// carries no number.
		/// </summary>
		public static void UpdateRelatedIncidents(TicketingInstanceApiConnection instance, TicketingIncident newIncident, List<TicketingIncidentEntity> relatedIncidents,string entityType,AlertAssetState alertState)
        {
			foreach (var entity in relatedIncidents)
			{				
				// The entities hold only ids, so each incident row is reloaded for the API call
				// and for its SysId.
				var incidentRelated = TicketingIncidentDAL.Instance.GetTicketIncidentById(entity.IncidentId);				
				// Example: entity.EntityType "target", Number "INC1" and entityType "client" give
				// "target level failure threshold reached. Incident INC1 created for client level
				// parent.", wrapped in newlines.
				string description = string.Format("\n{0} level failure threshold reached. Incident {1} created for {2} level parent.\n",entity.EntityType, newIncident.Number, entityType);

				if (instance.CreateIncident())
				{
					// Unlike UpdateSingleEntityIncident, no work notes are passed with this
					// update.
					var updatedIncident = TicketingApiClient.UpdateIncidentDescription(incidentRelated, description, instance, ConfigParamBLL.AllowNonPrefixedDecryption());
					updatedIncident.InstanceId = instance.InstanceId.Value;
					TicketingIncidentDAL.Instance.UpdateTicketIncidentBySysId(updatedIncident);
					foreach (AlertAssetStateBackupDetail alertAssetStateBackupInfo in alertState.BackupJob)
					{
						IncidentBackupDAL.Instance.AddIncidentBackup(instance.InstanceId.Value, new TicketingIncidentBackup { IncidentId = incidentRelated.Id, BackupId = alertAssetStateBackupInfo.BackupId });	
					}
				}
                if (instance.CreateEvent())
                {
                    UpdateIncidentEvent(instance, incidentRelated, alertState, description);
                }
            }
        }

        /// <summary>
        /// Records one UPDATE event per backup carrying the given description, and links each
        /// backup to the incident using the incident's own InstanceId. The same jsonData is passed
        /// for every backup. CreateEvent removes and adds keys on that dictionary itself, so each
        /// event is serialized from it as earlier calls left it, plus this backup's data.
        /// </summary>
        private static void UpdateIncidentEvent(TicketingInstanceApiConnection ticketingInstanceApiConnection, TicketingIncident incident, AlertAssetState alertState, string description)
        {
            Dictionary<string, object> jsonData = new Dictionary<string, object>
            {
                { "Description", description }
            };
            foreach (AlertAssetStateBackupDetail alertAssetStateBackupInfo in alertState.BackupJob)
            {
                IncidentEventDAL.Instance.AddIncidentEvent(CreateEvent(ticketingInstanceApiConnection, IncidentEventType.UPDATE, incident.Id, alertAssetStateBackupInfo, jsonData));
                IncidentBackupDAL.Instance.AddIncidentBackup(incident.InstanceId, new TicketingIncidentBackup { IncidentId = incident.Id, BackupId = alertAssetStateBackupInfo.BackupId });
			}
        }

        /// <summary>
        /// Returns whatever text TicketingApiClient.TestConnection produces; the decryption flag is
        /// read from configuration on each call.
        /// </summary>
        public static string TestTicketingConnection(TicketingInstanceApiConnection instance)
		{
			return TicketingApiClient.TestConnection(instance, ConfigParamBLL.AllowNonPrefixedDecryption());
		}

		/// <summary>
		/// Creates a real ticket with the instance's default urgency and impact and no custom
		/// fields, and reports the result as text instead of throwing. The DefaultUrgency and
		/// DefaultImpact Value reads happen before the try block, so a missing default throws to
		/// the caller rather than becoming a failure message.
		/// </summary>
		public static string TestCreateIncident(TicketingInstanceApiConnection instance) 
		{
			const string descriptionForTest = @"TEST - This incident was created to test the integration from the Selrifen application - TEST";
			var testIncident = new TicketingIncident()
			{
				Urgency = instance.DefaultUrgency.Value,
				Impact = instance.DefaultImpact.Value,
				ShortDescription = descriptionForTest,
				Description = descriptionForTest,
				CreatedDateTime = DateTime.Now,
				TableName = instance.TableName
			};
			try
			{
				testIncident = TicketingApiClient.CreateIncident(testIncident, instance, string.Empty, ConfigParamBLL.AllowNonPrefixedDecryption(), new Dictionary<string, object>(), true);
				// A created ticket without a Number counts as failure just as a null reply does.
				if (testIncident != null && testIncident.Number != null) return "Successfully created connection, and created test ticket #" + testIncident.Number;
				else return "Test failed. Incident was not created.";
			}
			catch (Exception ex)
			{
				// Example: a message "Request failed" with inner "Timeout" becomes "Request failed
				// - Timeout"; without an inner exception only the outer message is used.
				string errorMessage = $"{ex.Message}{(ex.InnerException == null ? "" : $" - {ex.InnerException.Message}")}";
				Log.Error($"Test failed with error: {errorMessage}", ex);
				return $"Test failed with error: {errorMessage}";
			}
		}

		/// <summary>
		/// Like TestCreateIncident, but it sends the given static custom fields keyed by
		/// SnFieldName. The defaults are read inside the try here, so a missing default becomes a
		/// failure message. A repeated SnFieldName makes Dictionary.Add throw, which is also
		/// reported as a failed test.
		/// </summary>
		public static string TestCreateIncidentFromStaticFields(TicketingInstanceApiConnection instance, List<TicketingIncidentCustomField> staticCustomFields)
		{
			
			try
			{
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				foreach (var field in staticCustomFields )
                {
					dictionary.Add(field.SnFieldName, field.ValueToPopulate);
				}
				
				const string testDescriptionForTest = @"TEST - incident was created to test the integration and the static fields from Selrifen application.";
				var testIncident = new TicketingIncident()
				{
					Urgency = instance.DefaultUrgency.Value,
					Impact = instance.DefaultImpact.Value,
					ShortDescription = testDescriptionForTest,
					Description = testDescriptionForTest,
					CreatedDateTime = DateTime.Now,
					TableName = instance.TableName
				};
				testIncident = TicketingApiClient.CreateIncident(testIncident, instance, string.Empty, ConfigParamBLL.AllowNonPrefixedDecryption(),dictionary, false);
				if (testIncident != null && testIncident.Number != null) return "Successfully created connection, and created test ticket #" + testIncident.Number;
				else return "Test failed. Incident was not created.";
			}
			catch (Exception ex)
			{
				string errorMessage = $"{ex.Message}{(ex.InnerException == null ? "" : $" - {ex.InnerException.Message}")}";
				Log.Error($"Test failed with error: {errorMessage}", ex);
				return $"Test failed with error: {errorMessage}";
			}
		}

		/// <summary>
		/// Raises a new incident. It picks urgency and impact, builds the description and the short
		/// description for the tier, and collects custom fields. It then sends the incident to the
		/// remote system and/or prepares it for events, saves it locally, links its backups and
		/// saves its entity row, and for event-based instances records the events. The returned
		/// object is the one saved locally.
		/// </summary>
		public static TicketingIncident CreateIncident(
			TicketingInstanceApiConnection instance, 
			string entityType, 
			AlertAssetState alertState, 
			string entityName, 
			AlertConfig alertConfig, 
			int alertStateId, 
			 List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo> alertBackupMessageCodes,
			string description = null)
		{
			 int urgency=0, impact=0;
			
			// if alertConfig contains an Urgency use it, if not use the given Instance default.
			urgency = alertConfig.DefaultUrgency > 0 && alertConfig.DefaultUrgency < 4 ? alertConfig.DefaultUrgency.Value : instance.DefaultUrgency.Value;
			// if alertConfig contains an Impact use it, if not use the given Instance default.
			impact = alertConfig.DefaultImpact > 0 && alertConfig.DefaultImpact < 4 ? alertConfig.DefaultImpact.Value : instance.DefaultImpact.Value;

			// A null description starts an empty builder; a given text comes first and the
			// generated lines follow it.
			StringBuilder descriptionBuilder = new StringBuilder(description);
			descriptionBuilder.AppendLine("This incident was generated by alert \"" + alertConfig.AlertName + "\" in the Selrifen Application.\n");            
 
			string clientName = string.Empty,
				   serverName = string.Empty,
				   targetName = string.Empty,
				   levelName = string.Empty;

			// populate object info for more descriptive incident creation
			if (alertState != null)
			{
				foreach (AlertAssetStateBackupDetail backupInfo in alertState.BackupJob)
				{
						// The first non-empty server and client names across the backups are kept.
						// For target/level, every backup overwrites target and level names while
						// levelName is still empty, so a backup with no LevelName lets the next
						// one replace both.
						serverName = string.IsNullOrEmpty(serverName) ? backupInfo.ServerName : serverName;
						clientName = string.IsNullOrEmpty(clientName) ? backupInfo.ClientName : clientName;
						if (entityType == TARGET_STRING && string.IsNullOrEmpty(targetName))
							targetName = backupInfo.TargetName ?? "";
						if (entityType == TARGET_LEVEL_STRING && string.IsNullOrEmpty(levelName))
						{
							targetName = backupInfo.TargetName ?? "";
							levelName = backupInfo.LevelName ?? "";
						}

						// One line per backup, each value wrapped by the instance's delimiter
						// character.
						descriptionBuilder.AppendLine($"JobDateTime:{instance.GetDelimiterChar()} {backupInfo.JobDateTime}{instance.GetDelimiterChar()}. Target:{instance.GetDelimiterChar()} {backupInfo.TargetName}{instance.GetDelimiterChar()}. Selrifen backup_id{instance.GetDelimiterChar()} {backupInfo.BackupId}{instance.GetDelimiterChar()}.");
                }
			}
			string errorMessage = string.Empty;
			string entityNameToShow = entityName;
            // Selects the short description by tier. The four job-failure tiers use the names
            // gathered above, data collection uses entityName as the server name, and any other
            // type shows entityType and entityName. errorMessage stays empty only in that default
            // case.
            switch (entityType)
			{
				case TARGET_LEVEL_STRING:
					entityNameToShow = $"Job failure on Client:{instance.GetDelimiterChar()} {clientName} {instance.GetDelimiterChar()}" +
												$"on Backup Server:{instance.GetDelimiterChar()} {serverName} {instance.GetDelimiterChar()}" +
												$"on Target:{instance.GetDelimiterChar()} {targetName}{instance.GetDelimiterChar()}, Backup Level:{instance.GetDelimiterChar()} {levelName}{instance.GetDelimiterChar()}.";
					// For every job-failure tier the client name is what the API client receives
					// as errorMessage, including the server tier.
					errorMessage = clientName;
					break;
				case TARGET_STRING:
					entityNameToShow = $"Job failure on Client:{instance.GetDelimiterChar()} {clientName}{instance.GetDelimiterChar()}" +
												$" on Backup Server: {instance.GetDelimiterChar()}{serverName}{instance.GetDelimiterChar()}" +
												$" on Target:{instance.GetDelimiterChar()} {targetName}{instance.GetDelimiterChar()}.";
					errorMessage = clientName;
					break;
				case CLIENT_STRING:
					entityNameToShow = $"Job failure on Client:{instance.GetDelimiterChar()} {clientName} {instance.GetDelimiterChar()}" +
												$"on Backup Server:{instance.GetDelimiterChar()} {serverName}{instance.GetDelimiterChar()}.";
					errorMessage = clientName;
					break;
				case SERVER_STRING:
					entityNameToShow = $"Job failure on Backup Server:{instance.GetDelimiterChar()} {serverName}{instance.GetDelimiterChar()}.";
					errorMessage = clientName;
					break;
				case DATACOLLECTION:
					serverName = entityName;
					entityNameToShow = $"Selrifen data collection failure on Backup Server: {instance.GetDelimiterChar()} {serverName}{instance.GetDelimiterChar()}.";
					errorMessage = serverName;
					break;
				default:
					entityNameToShow = $"Job failure on {instance.GetDelimiterChar()}{entityType} {entityName}{instance.GetDelimiterChar()}.";
					break;
			}

			// Data collection skips this step, so its stored description is just the description
			// argument; the builder's generated lines are discarded.
			if(entityType != DATACOLLECTION)
			// append full exceptions to bottom of description
				description = CreateDescriptionErrorLogs(descriptionBuilder.ToString(), alertBackupMessageCodes, false, 0);
			
			var createdIncident = new TicketingIncident()
			{
				Urgency = urgency,
				Impact = impact,
				Description = description,
				ShortDescription = entityNameToShow,
				AlertassetstateId = alertStateId,
				AlertConfigId = alertConfig.AlertConfigId,
				TableName = instance.TableName
			};

			// One remote field-label lookup happens per created incident, inside
			// GetCustomIncidentFieldsForAlertConfig. For each SnFieldName the first field seen
			// wins. Static fields send their configured value. Dynamic fields send the
			// alphabetically first child zone name for the alert's client and the field's zone
			// type, or are left out with a debug log when there is none.
			var customFields = GetCustomIncidentFieldsForAlertConfig(alertConfig);
			var dictionary = new Dictionary<string, object>();
			foreach (TicketingIncidentCustomField field in customFields)
			{
				if (field.FieldType.ToLower() == STATIC_STRING)
				{		
					if (!dictionary.ContainsKey(field.SnFieldName))
                    {
						dictionary.Add(field.SnFieldName, field.ValueToPopulate);	
                    }
				}
				else if (field.FieldType.ToLower() == DYNAMIC_STRING)
				{
					var zoneList = ZoneBLL.GetChildZonesByZoneTypeAndClient(field.ZonetypeId, alertState.ClientId);					
					if (zoneList.Count > 0)
					{
						var dynamicZone = zoneList.OrderBy(z => z.Name).ToList().First();
						if (!dictionary.ContainsKey(field.SnFieldName))
                        {
							dictionary.Add(field.SnFieldName, dynamicZone.Name);
                        }
					}
					else
					{
						Log.Debug($"No zone assignments found for {alertState.ClientId} in zonetype {field.ZonetypeId}. {field.SnFieldName} incident field will not be populated.");
					}										
				}
			}
			// Work notes and worknote details are added only when no custom field already used
			// those keys; empty values are never added.
			if (!dictionary.ContainsKey("work_notes") && !String.IsNullOrEmpty(alertState?.Worknotes))
			{
				dictionary.Add("work_notes", alertState.Worknotes);
			}
			if (!dictionary.ContainsKey("DetailsForWorknotes") && !String.IsNullOrEmpty(alertConfig?.DetailsForWorknotes))
			{
				dictionary.Add("DetailsForWorknotes", alertConfig.DetailsForWorknotes);
			}			
            if (instance.CreateIncident())
			{
				// The remote reply replaces the local object, so the Id and Number used below are
				// those returned by the API client.
				createdIncident = TicketingApiClient.CreateIncident(createdIncident, instance, errorMessage, ConfigParamBLL.AllowNonPrefixedDecryption(), dictionary);
			}
			// On event-based instances SysId and Number are blanked and the state is set to
			// SELRIFEN_STATUS. When both modes are on this runs after the remote create and clears
			// the number it returned.
			if (instance.CreateEvent()) createdIncident = CreateIncidentForEvent(createdIncident, instance);
			createdIncident.InstanceId = instance.InstanceId.Value;
			// The Id used below for backup links, the entity row and the events is taken from
			// createdIncident after this save.
			TicketingIncidentDAL.Instance.AddTicketIncident(createdIncident);
			
			if (alertState != null)
			{
				foreach (AlertAssetStateBackupDetail backupInfo in alertState.BackupJob)
				{
					IncidentBackupDAL.Instance.AddIncidentBackup(instance.InstanceId.Value, new TicketingIncidentBackup { IncidentId = createdIncident.Id, BackupId = backupInfo.BackupId });
				}

				// This entity row is what IdentifyOpenIncidents finds on later runs, which drives
				// the update branches and the tier counts above.
				var entity = new TicketingIncidentEntity(createdIncident.Id, entityType, alertState.ServerId, alertState.ClientId, alertState.AssetId, alertState.LevelId, alertState.LastJobDateTimeLocal);
				IncidentEntityDAL.Instance.AddTicketIncidentEntity(entity);
			}

			if (instance.CreateEvent())
			{
				Log.Info($"{"ITSM: "} Creating New incident event for IncidentId {createdIncident.Id}");
				Dictionary<string, object> jsonData = TicketingApiClient.GetDataCreateIncident(instance, createdIncident, dictionary, errorMessage);
				// A null alertState or BackupJob gives one NEW event with BackupId 0. An empty but
				// non-null BackupJob makes the loop run zero times, so no event is recorded.
				if (alertState?.BackupJob != null)
				{
					// The first backup gets the NEW event with the full create data; every later
					// one gets an UPDATE event carrying only its additional-failure line. Example:
					// three backups give NEW, UPDATE, UPDATE.
					var type = IncidentEventType.NEW;
					foreach (AlertAssetStateBackupDetail alertAssetStateBackupInfo in alertState.BackupJob)
					{
						if(type == IncidentEventType.UPDATE)
						{
							jsonData = new Dictionary<string, object>
							{
								{ "Description", GetAditionalIncidentDescription(entityType, alertAssetStateBackupInfo) ?? "" }
							};
						}
						long idEventCreated = IncidentEventDAL.Instance.AddIncidentEvent(CreateEvent(instance, type, createdIncident.Id, alertAssetStateBackupInfo, jsonData));
						Log.Info($"{"ITSM: "} Incident Event Created - Incident Id: {createdIncident.Id} Event Id {idEventCreated}");
						type = IncidentEventType.UPDATE;
					}
				}
				else
				{					
					long idEventCreated =IncidentEventDAL.Instance.AddIncidentEvent(CreateEvent(instance, IncidentEventType.NEW, createdIncident.Id, null, jsonData));
					Log.Info($"{"ITSM: "} Incident Event Created - Incident Id: {createdIncident.Id} Event Id {idEventCreated}");
				}
			}
			return createdIncident;
		}


		/// <summary>
		/// Adds a value under a possibly dotted key by building nested dictionaries. Example:
		/// "a.b.c" with "v" on an empty map gives {"a": {"b": {"c": "v"}}}. When the first segment
		/// already exists, its value is merged into rather than replaced. A plain key is added
		/// directly and throws if that key is already present.
		/// </summary>
		private static Dictionary<string, object> AddFieldToDictionary(Dictionary<string, object> jsonData, string key, string value)
		{
			int totalPointChar = key.Count(s => s == '.');
			if (totalPointChar == 0)
			{
				jsonData.Add(key, value);
				return jsonData;
			}
			else
			{
				var arrayKeys = key.Split('.');
				Dictionary<string, object> json = new Dictionary<string, object>();
				var keyToFind = arrayKeys[0];
				if (jsonData.ContainsKey(keyToFind))
				{
					jsonData.TryGetValue(keyToFind, out object dataObtained);
					jsonData.Remove(keyToFind);
					// The JSON round trip turns whatever object was stored under the first segment
					// into a fresh Dictionary<string, object> that can take the remaining path.
					var jsonObtainedString = JsonConvert.SerializeObject(dataObtained);
					json = JsonConvert.DeserializeObject<Dictionary<string, object>>(jsonObtainedString);
				}
				// Strips the first segment and its dot before recursing. Example: "a.b.c" becomes
				// "b.c", then "c", where the value is finally added.
				json = AddFieldToDictionary(json, key.Remove(0, keyToFind.Length + 1), value);
				// The old entry was removed above, so re-adding the merged dictionary under the
				// same key cannot collide.
				jsonData.Add(keyToFind, json);
				return jsonData;
			}
		}

		/// <summary>
		/// Builds an event row from the given data. Work-note keys are removed. When a backup is
		/// given, its id, BackupData and custom fields are added and numbered fields are
		/// consolidated; without one the event gets BackupId 0. The removals and additions act on
		/// the caller's dictionary, not on a copy.
		/// </summary>
		private static IncidentEvent CreateEvent(TicketingInstanceApiConnection ticketingInstanceApiConnection, IncidentEventType eventType, int IncidentId, AlertAssetStateBackupDetail alertAssetStateBackupDetail, Dictionary<string, object> data)
		{
			IncidentEvent incidentEvent = new IncidentEvent();
            incidentEvent.EventType = (int)eventType;
			incidentEvent.CreatedDate = DateTime.Now;
            incidentEvent.IncidentId = IncidentId;
			// Both worknote keys are removed only when "work_notes" is present;
			// "DetailsForWorknotes" alone is kept.
			if (data.ContainsKey("work_notes"))
			{
				data.Remove("work_notes");
				data.Remove("DetailsForWorknotes");
            }
			if (alertAssetStateBackupDetail != null) {
				incidentEvent.BackupId = alertAssetStateBackupDetail.BackupId;
				if (alertAssetStateBackupDetail.BackupData?.Count() > 0)
				{
					if (data.ContainsKey("BackupData")) data.Remove("BackupData");
					data.Add("BackupData", alertAssetStateBackupDetail.BackupData);
				}				
				if (alertAssetStateBackupDetail.JsonCustomFields != null)
				{
					foreach (KeyValuePair<string, string> entry in alertAssetStateBackupDetail.JsonCustomFields)
					{						
						// A top-level key equal to the full custom-field name is dropped first, so
						// a plain key can be re-added; dotted keys are merged by
						// AddFieldToDictionary.
						if (data.ContainsKey(entry.Key)) data.Remove(entry.Key);

						data = AddFieldToDictionary(data, entry.Key, entry.Value);
					}
				}
				data = ticketingInstanceApiConnection.ConsolidateNumberedFields(data);
			}
			else incidentEvent.BackupId= 0;

			// Null-valued entries are left out of the stored JSON.
			incidentEvent.MappedFields = JsonConvert.SerializeObject(data, Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
			if (!string.IsNullOrEmpty(ticketingInstanceApiConnection.CustomEndLineCharacter))
			{
				var customEndLine = ticketingInstanceApiConnection.CustomEndLineCharacter;
				// JSON escapes line breaks as the two-character sequences backslash-r and
				// backslash-n. These text replacements drop every backslash-r and turn every
				// backslash-n into the custom string. Example: a value "a" CR LF "b" with custom
				// "<br>" is stored as a<br>b.
				incidentEvent.MappedFields = incidentEvent.MappedFields.Replace(@"\r", "");
				incidentEvent.MappedFields = incidentEvent.MappedFields.Replace(@"\n", customEndLine);
			}

			return incidentEvent;
		}	

		/// <summary>
		/// Prepares an incident for an event-based instance. No remote record exists yet, so SysId
		/// and Number are blank, the state is SELRIFEN_STATUS, the active flag is "True" and both
		/// times are local now. The same object is returned.
		/// </summary>
		private static TicketingIncident CreateIncidentForEvent (TicketingIncident incident,TicketingInstanceApiConnection instance)
        {
			incident.InstanceId = instance.InstanceId.Value;
			incident.SysId = string.Empty;
			incident.Number = string.Empty;			
			incident.State = SELRIFEN_STATUS;
			incident.Active = bool.TrueString;
			incident.CreatedDateTime = DateTime.Now;			
			incident.LastChangeTime = DateTime.Now;
            incident.Category = string.Empty;
            incident.CloseNotes = string.Empty;
            incident.AssignmentGroup = string.Empty;
            incident.AssignedTo = string.Empty;
			incident.TableName = instance.TableName;
			return incident;
        }
		#region Ticketing pull open incidents Data

		/// <summary>
		/// Periodic sync for one instance. Event-based instances first match local rows that have
		/// no incident number against remote records by their local ids. Then all remote updates
		/// are written back and the check time is recorded. When allowed, the full remote sys id
		/// list goes to DeleteTicketIncidentsNotInSysIdList. Last comes the optional close pass.
		/// </summary>
		public static void PullAllIncidentUpdateInfo(int instanceId)
		{
			var instance = TicketingInstanceApiDAL.Instance.GetTicketingInstanceById(instanceId);
			Common.Log.Info($"ITSM:  >>>PullAllIncidentUpdateInfo: Instance Name: {instance.InstanceName}");

			if (instance.CreateEvent())
			{
				Common.Log.Info($"ITSM:  >>>PullAllIncidentUpdateInfo: Create Events");
				// This runs before the bulk update below, so rows created for events have their
				// remote identifiers written before rows are updated by SysId.
				var ticketIncidents = TicketingIncidentDAL.Instance.GetTicketIncidentsWithoutIncidentNumber(instanceId);
				if (ticketIncidents?.Count > 0)
				{
					// The local incident ids go to the API client as an array for the lookup.
					var instancesIncidents = TicketingApiClient.GetAllIncidentsbySelrifenId(instance, ConfigParamBLL.AllowNonPrefixedDecryption(), ticketIncidents.Select(x => x.Id).ToList().ToArray());
					if (instancesIncidents?.Count > 0)
					{
						// SetUpdatedIncidentInfo maps remote records back to local rows by
						// SelrifenId, which fills the SysId and Number left blank at event
						// creation.
						ticketIncidents = SetUpdatedIncidentInfo(instance, instancesIncidents);
						foreach (var ticketIncident in ticketIncidents)
						{
							TicketingIncidentDAL.Instance.UpdateTicketIncidentBySelrifenId(ticketIncident);
						}
					}
				}
			}

			Common.Log.Info($"ITSM:  >>>PullAllIncidentUpdateInfo: Getting All IncidentsUpdate: {instance.InstanceName}");
			var snowIncidents = TicketingApiClient.GetAllIncidentUpdates(instance, ConfigParamBLL.AllowNonPrefixedDecryption());
			Common.Log.Info($"{"ITSM: "} >>>PullAllIncidentUpdateInfo: Total Incidents to Update got for instance: {instance.InstanceName} - {snowIncidents?.Count ?? 0}");
			UpdateMultipleIncidents(instance, snowIncidents);
			// The check time is stored in UTC after the bulk update, whether or not any incidents
			// came back.
			TicketingInstanceApiDAL.Instance.UpdateInstanceCheckDateTime(instance, DateTime.UtcNow);

			bool isConnectWiseAndAllowGetDeletedIncidents = instance.TypeIntegration == (int)TicketingSystemType.ConnectWise && ConfigParamBLL.GetConfigFlagViaCache("QueryDeletedIncidents", false, null);

			// Non-ConnectWise types are always allowed; ConnectWise is allowed only when the
			// QueryDeletedIncidents flag is on, which defaults to false.
			bool InstanceAllowed = instance.TypeIntegration != (int)TicketingSystemType.ConnectWise || isConnectWiseAndAllowGetDeletedIncidents;
			List<string> sysIdsSelrifen = null;

			if (InstanceAllowed)
			{
				Common.Log.Info($"ITSM:  >>>PullAllIncidentUpdateInfo>>GetAllIncidentSysIdsByInstance for instance: {instance.InstanceName}");
				sysIdsSelrifen = TicketingApiClient.GetAllIncidentSysIdsByInstance(instance, ConfigParamBLL.AllowNonPrefixedDecryption());
			}

			// Null, from a disallowed type or from the API, skips the delete call. An empty but
			// non-null list still reaches it.
			if (sysIdsSelrifen != null)
			{
				Common.Log.Info($"{"ITSM: "} >>>PullAllIncidentUpdateInfo>>DeleteTicketIncidentsNotInSysIdList for instance: {instance.InstanceName} - Count: {sysIdsSelrifen.Count}");
				TicketingIncidentDAL.Instance.DeleteTicketIncidentsNotInSysIdList(instanceId, sysIdsSelrifen);
			}
			// The close pass runs only when this flag is on; it defaults to false.
			if (ConfigParamBLL.GetConfigFlagViaCache("EnableServiceNowNewSettings", false, null))
				CloseActiveIncidents(instance);
		}
		#endregion
		#region Ticketing close incident data processes

		/// <summary>
		/// Closes incidents whose failures have cleared. It needs AllowCloseIncident, reads the
		/// remote state list, and keeps the states whose Id appears in
		/// StatesListAllowCloseIncident. It then gathers backup-failure and data-collection
		/// candidates in those states and sends them together to SendToCloseIncidents.
		/// </summary>
		public static void CloseActiveIncidents(TicketingInstanceApiConnection instance)
		{
			if (!instance.AllowCloseIncident)
				return;
			Common.Log.Info($"ITSM:  >>>PullAllIncidentUpdateInfo>>CloseActiveIncidents for: {instance.InstanceName}");
			var incidentStates = GetIncidentStates(instance);
			// Entries are split on commas without trimming, so "1, 2" yields "1" and " 2", and "
			// 2" matches no Id "2".
			var StatesListAllowCloseIncident = instance.StatesListAllowCloseIncident.Split(',').ToList();
			// States are matched by Id here, but the candidate queries below match incidents by
			// the state's Description.
			var incidentStatesAllowClose = incidentStates.Where(z => StatesListAllowCloseIncident.Any(y => y == z.Id)).ToList();
			var toCloseIncidents = new List<TicketingIncident>();

			//Get backup failure incidents
			Common.Log.Info($"{"ITSM: "} >>>PullAllIncidentUpdateInfo>>GetBackupFailureIncidentsToClose for: {instance.InstanceName}");
			var backupFailureToCloseIncidents = GetBackupFailureIncidentsToClose(instance, incidentStatesAllowClose);
			if (backupFailureToCloseIncidents != null && backupFailureToCloseIncidents.Any())
				toCloseIncidents.AddRange(backupFailureToCloseIncidents);

			//Get all active data collection incidents           
			var dataCollectionToCloseIncidents = GetDataCollectionIncidentsToClose(instance, incidentStatesAllowClose);
			if (dataCollectionToCloseIncidents != null && dataCollectionToCloseIncidents.Any())
				toCloseIncidents.AddRange(dataCollectionToCloseIncidents);

			if (toCloseIncidents.Count() > 0)
			{
				SendToCloseIncidents(instance, toCloseIncidents, incidentStates);
			}
		}

		/// <summary>
		/// Collects backup-failure incidents that may close. The look-back window is
		/// SuccessBackupHoursCloseIncident when it is nonzero, else SuccessBackupDaysCloseIncident
		/// times 24. Example: hours 0 and days 2 give 48. Condition 1 closes when successes equal
		/// failures in the window; condition 2 closes on any success. Each chosen incident carries
		/// a close description and its backup details for the events.
		/// </summary>
		private static List<TicketingIncident> GetBackupFailureIncidentsToClose(TicketingInstanceApiConnection instance, List<IncidentState> incidentStatesAllowClose)
		{
			var toCloseIncidents = new List<TicketingIncident>();
			if (!instance.AllowCloseIncident || (instance.SuccessBackupHoursCloseIncident == 0 && instance.SuccessBackupDaysCloseIncident == 0))
				return toCloseIncidents;

			var hours = instance.SuccessBackupHoursCloseIncident.Value;
			if (hours == 0)
				hours = instance.SuccessBackupDaysCloseIncident.Value * 24;

			Common.Log.Info($"{"ITSM: "} >> GetBackupFailureIncidentsToClose >> GetTotalJobsByIncident for instance {instance.InstanceName}");
			// A null result from the DAL becomes an empty list, and only incidents whose State
			// matches an allowed state's Description remain.
			var totalJobByIncidents = JobsByIncidentDAL.Instance.GetTotalJobsByIncident(instance.InstanceId.Value, hours)?.Where(i => incidentStatesAllowClose.Any(y => y.Description == i.State)).ToList() ?? new List<JobsByIncident>();
			Common.Log.Info($"{"ITSM: "} >> GetBackupFailureIncidentsToClose >> Total active incidents to validate {totalJobByIncidents?.Count ?? 0}");
			foreach (var incident in totalJobByIncidents)
			{
				// && binds tighter than ||, so the two lines are separate alternatives. Example: 3
				// successes and 3 failures pass condition 1; 1 success and 5 failures pass
				// condition 2 only.
				if (instance.ConditionCloseIncident == 1 && incident.TotalJobSuccess == incident.TotalJobFailure ||
					instance.ConditionCloseIncident == 2 && incident.TotalJobSuccess > 0)
				{
					Common.Log.Info($"{"ITSM: "} >> GetBackupFailureIncidentsToClose >> GetBackupJobsByIncidentId instanceId: {instance.InstanceId} - {incident.IncidentId} - {hours}");					
					var backupJobByIncident = BackupJobIncidentDAL.Instance.GetBackupJobsByIncidentId(instance.InstanceId.Value, incident.IncidentId, hours);
					Common.Log.Info($"{"ITSM: "} >> GetBackupFailureIncidentsToClose >> GetBackupJobsByIncidentId total backupJobByIncident: {backupJobByIncident?.Count ?? 0}");
					string newCloseDescription = string.Empty;
					AlertAssetState assetState = new AlertAssetState();
					assetState.BackupJob = new List<AlertAssetStateBackupDetail>();
					foreach (var backup in backupJobByIncident)
					{
						newCloseDescription += $"{backup.CloseDescription()}\n";
						assetState.BackupJob.Add(backup.GetDataForCloseDescription());
					}
					// No jobs in the window means no description, and then the incident is not
					// closed.
					if (!string.IsNullOrEmpty(newCloseDescription))
					{						
						toCloseIncidents.Add(new TicketingIncident { Id = incident.IncidentId, SysId = incident.SysId, Number = incident.Number, Description = newCloseDescription, AlertAssetState = assetState });
					}
				}
			}
			Common.Log.Info($"{"ITSM: "} >> GetBackupFailureIncidentsToClose >> Total Incidents to Close: {toCloseIncidents?.Count ?? 0} ");
			return toCloseIncidents;
		}
		/// <summary>
		/// Collects data-collection incidents to close. The DAL may return several rows per
		/// incident. Any failed row for an incident id keeps that incident open; otherwise the
		/// first successful row adds one close entry per incident Number. Before the close
		/// description is built, the row's end time is converted from UTC to the server's time
		/// zone.
		/// </summary>
		private static List<TicketingIncident> GetDataCollectionIncidentsToClose(TicketingInstanceApiConnection instance, List<IncidentState> incidentStatesAllowClose)
		{
			Common.Log.Info($"{"ITSM: "} >>>GetDataCollectionIncidentsToClose>>GetActiveDataCollectionIncidents for: {instance.InstanceName}");
			var toCloseIncidents = new List<TicketingIncident>();
			var dataCollectionIncidents = DataCollectionIncidentDAL.Instance.GetActiveDataCollectionIncidents(instance.InstanceId.Value)?.Where(i => incidentStatesAllowClose.Any(y => y.Description == i.State)).ToList() ?? new List<DataCollectionIncident>();
			// With nothing left after the state filter, no time zone lookups are made.
			if (dataCollectionIncidents?.Any() == false)
				return toCloseIncidents;

			foreach (var incident in dataCollectionIncidents)
			{
				if (incident.DataCollectionFailed() || dataCollectionIncidents.Exists(x => x.InstanceId == incident.InstanceId && x.IncidentId == incident.IncidentId && x.DataCollectionFailed()))
					continue; //do nothing if any event of the dataCollectionIncident is failure
				else if (incident.DataCollectionSuccess() && !toCloseIncidents.Exists(x => x.Number == incident.Number))  //just any event success
				{
					var timeZone = TimeZoneBLL.GetTimeZoneByServerId(incident.ServerId);
					var timeZoneInfo = TimeZoneBLL.GetTimeZoneInfoById(timeZone.Id);
					if (!incident.ExecutionEndTime.HasValue) // if value is null, use the current UTC time for the conversion in the next line.
						incident.ExecutionEndTime = DateTime.UtcNow;
					// ExecutionEndTime is treated as UTC and replaced in place with the server's
					// local time before CloseDescription is called on the same row.
					incident.ExecutionEndTime = TimeZoneInfo.ConvertTimeFromUtc(incident.ExecutionEndTime.Value, timeZoneInfo);

					toCloseIncidents.Add(new TicketingIncident { Id = incident.IncidentId, InstanceId = incident.InstanceId, SysId = incident.SysId, Number = incident.Number, Description = incident.CloseDescription() });
				}
			};
			return toCloseIncidents;
		}

		/// <summary>
		/// Sends the close. Incident-based instances close remotely through the API client, and the
		/// replies are written back through UpdateMultipleIncidents. Event-based instances get
		/// CLOSE events only for incidents that have none yet: one per backup detail when the
		/// candidate carries an AlertAssetState, otherwise a single event with BackupId 0, as for
		/// data-collection candidates.
		/// </summary>
		public static void SendToCloseIncidents(
		   TicketingInstanceApiConnection instance,
		   List<TicketingIncident> incidentsToClose,
		   List<IncidentState> incidentStates)
		{
			if (instance.CreateIncident())
			{

				var updatedIncidents = TicketingApiClient.CloseIncidents(instance, ConfigParamBLL.AllowNonPrefixedDecryption(), incidentStates, incidentsToClose);
				if (updatedIncidents != null && updatedIncidents.Count() > 0)
				{
					UpdateMultipleIncidents(instance, updatedIncidents);
				}
			}
			
			if (instance.CreateEvent())
			{
				foreach (TicketingIncident incidentFailure in incidentsToClose)
				{
					var incidentEvents = IncidentEventDAL.Instance.GetIncidentEventByIncidentId(incidentFailure.Id);
					// A null event list makes the whole expression null, which is not equal to 0,
					// so no close event is written in that case.
					if (incidentEvents?.Where(i => i.EventType == (int)IncidentEventType.CLOSE).ToList()?.Count() == 0)
					{
						Log.Info($"{"ITSM: "} Creating New Close event for IncidentId: {incidentFailure.Id}");
						// This dictionary is shared by the loop below and CreateEvent edits it for
						// each backup in turn.
						Dictionary<string, object> jsonData = TicketingApiClient.GetDataCloseIncident(instance, incidentFailure.Description);
						if (incidentFailure?.AlertAssetState?.BackupJob != null)
						{
							foreach (AlertAssetStateBackupDetail alertAssetStateBackupInfo in incidentFailure.AlertAssetState.BackupJob)
							{
								long idEventCreated = IncidentEventDAL.Instance.AddIncidentEvent(CreateEvent(instance, IncidentEventType.CLOSE, incidentFailure.Id, alertAssetStateBackupInfo, jsonData));
								Log.Info($"{"ITSM: "} Incident Close Event has been created - IncidentId: {incidentFailure.Id} EventId: {idEventCreated}");
							}
						}
						else
						{
							long idEventCreated = IncidentEventDAL.Instance.AddIncidentEvent(CreateEvent(instance, IncidentEventType.CLOSE, incidentFailure.Id, null, jsonData));
							Log.Info($"{"ITSM: "} Incident Close Event has been created - IncidentId: {incidentFailure.Id} EventId: {idEventCreated}");
						}
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Writes remote incident records into the local table, matched by SysId; a null or empty
		/// list does nothing.
		/// </summary>
		public static void UpdateMultipleIncidents(TicketingInstanceApiConnection instance, List<Selrifen.Ticketing.Common.Incident> snowIncidents)
		{
			if (snowIncidents != null && snowIncidents.Count() > 0)
			{
				Common.Log.Info($">>>UpdateMultipleIncidents: Instance Name: {instance.InstanceName}");
				List<TicketingIncident> ticketingIncidents = SetUpdatedIncidentInfo(instance, snowIncidents);
				foreach (var ticketIncident in ticketingIncidents)
				{
					TicketingIncidentDAL.Instance.UpdateTicketIncidentBySysId(ticketIncident);
				}
			}
		}

		/// <summary>
		/// Maps remote records to local incident rows keyed by SelrifenId, with 0 when missing.
		/// DateTime.Parse throws on an unparseable Opened_at.
		/// </summary>
		private static List<TicketingIncident> SetUpdatedIncidentInfo(
			TicketingInstanceApiConnection instance,
			List<Selrifen.Ticketing.Common.Incident> snowIncidents)
		{
		   // One output row per remote record, in the same order, so a record without a local id
		   // is still updated by SysId.
		   List<TicketingIncident> ticketingIncidents = new List<TicketingIncident>();
			foreach (var snowIncident in snowIncidents)
			{
				ticketingIncidents.Add(new TicketingIncident()
				{
					InstanceId = instance.InstanceId.Value,
					Id = snowIncident.SelrifenId.GetValueOrDefault(),
					SysId = snowIncident.Sys_id,
					Number = snowIncident.Number,
					State = snowIncident.State,
					Active = snowIncident.Active.ToString(),
					CreatedDateTime = DateTime.Parse(snowIncident.Opened_at),
					LastChangeTime = snowIncident.Sys_updated_on,
					CloseNotes = snowIncident.Close_notes ?? string.Empty,
					Category = snowIncident.Category,
					Priority = snowIncident.Priority,
					Urgency = snowIncident.Urgency,
					Impact = snowIncident.Severity,
					CloseCode = snowIncident.Close_code,
					ResolvedDateTime = snowIncident.Resolved_at.HasValue ? snowIncident.Resolved_at.Value : SqlDateTime.MinValue.Value,
					ClosedDateTime = snowIncident.Closed_at.HasValue ? snowIncident.Closed_at.Value : SqlDateTime.MinValue.Value,
					Description = snowIncident.Description,
					ShortDescription = snowIncident.Short_description,
					AssignmentGroup = snowIncident.Assignment_group_name,
					AssignedTo = $"{snowIncident.Assigned_to_first_name} {snowIncident.Assigned_to_last_name}"
				});
			}
			return ticketingIncidents;
		}

		/// <summary>
		/// Thin pass-throughs to the DALs; the two list versions below copy the result with ToList,
		/// which throws if the DAL returns null.
		/// </summary>
		public static TypeIntegrationTicketingSystem GetTypeIntegrationTicketingSystemById(int typeIntegration_id)
		{
			var instances = TypeIntegrationTicketingSystemDal.Instance.GetTypeIntegrationTicketingSystemById(typeIntegration_id);
			return instances;
		}

		public static List<TypeIntegrationTicketingSystem> GetListTypeIntegrationTicketingSystem()
		{
			var instances = TypeIntegrationTicketingSystemDal.Instance.GetListTypeIntegrationTicketingSystem();
			return instances.ToList();
		}

		public static List<TicketingInstanceApiConnection> GetAllActiveTicketingInstances()
		{
			var instances = TicketingInstanceApiDAL.Instance.GetAllActiveTicketingInstances();
			return instances.ToList();
		}
		public static TicketingInstanceApiConnection GetTicketingInstanceById(int instanceId)
		{
			return TicketingInstanceApiDAL.Instance.GetTicketingInstanceById(instanceId);
		}

		/// <summary>
		/// Only ConnectWise integrations fetch their company list into TableNameSchema. A failure
		/// is logged and swallowed, so the save continues with whatever TableNameSchema the object
		/// already held. The same object is returned.
		/// </summary>
		private static TicketingInstanceApiConnection GetConnectWiseCompanies(TicketingInstanceApiConnection instance)
		{
			if(instance.TypeIntegration == (int)TicketingSystemType.ConnectWise)
            {
				try
				{
					instance.TableNameSchema = TicketingApiClient.GetConnectWiseCompanies(instance);
				}
				catch (Exception e)
				{
					Common.Log.Error($"Error getting ConnectWiseCompanies ", e);
				}
			}
			return instance;

		}

		/// <summary>
		/// Null or empty stays as it is, so the audit still shows whether a secret was set; any
		/// other value becomes the fixed mask. Example: "" stays "", "abc" becomes "********".
		/// </summary>
		private static string MaskAuditSecret(string value)
		{
			return string.IsNullOrEmpty(value) ? value : "********";
		}

		/// <summary>
		/// Saves a new instance. It resolves the user sys ids through the API client, fetches
		/// ConnectWise companies, saves, updates the event-creation flag, and writes an audit entry
		/// listing every field as a new value with null old values. Returns the new id.
		/// </summary>
		public static int AddTicketingInstance(TicketingInstanceApiConnection instance, string userSid)
		{			
			var userInfo = TicketingApiClient.PopulateUserSysID(instance,ConfigParamBLL.AllowNonPrefixedDecryption());
			// The API reply replaces the instance only when the caller already supplied both sys
			// id fields.
			if (userInfo != null && instance.UserSysId != null && instance.UserSysIdOpenIncident != null)
			{
				instance = userInfo;
			}
			else
			{
				// The caller's UserSysId is kept only if the lookup returned something; otherwise
				// it becomes UNKNOWN_SYSID_STRING and an error is logged.
				instance.UserSysId = userInfo != null && instance.UserSysId != null ? instance.UserSysId : UNKNOWN_SYSID_STRING;
				instance.UserSysIdOpenIncident = UNKNOWN_SYSID_STRING;
				if(instance.UserSysId == UNKNOWN_SYSID_STRING)
					Log.Error($"User Sys ID for User name {instance.UserName} is Unknown for Instance: {instance.DisplayName} . The system will be unable to pull updates until user Sys Id is set.");
			}

			instance = GetConnectWiseCompanies(instance);

			// Final rule for the open-incident id, overriding the branch above: same user names
			// copy UserSysId, otherwise UNKNOWN_SYSID_STRING. Example: both names "svc" copy
			// UserSysId.
			instance.UserSysIdOpenIncident = instance.UserName == instance.UserNameOpenIncident ? instance.UserSysId : UNKNOWN_SYSID_STRING;
			var id = TicketingInstanceApiDAL.Instance.AddTicketingInstance(instance);
			// Runs after the save, so a recompute over active instances can include this one.
			Update_ITSMFR_ToCreateEvent(instance);
			// The password and private key go through MaskAuditSecret; every other field is logged
			// as entered.
			var changedValues = new List<AuditLogChange>
			{
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.snow_instance_api_connection_id",
					"Instance ID",
					id.ToString(),
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.instance_name",
					"Instance Name",
					instance.InstanceName,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.display_name",
					"Display Name",
					instance.DisplayName,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.typeintegration_id",
					"Integration Type ID",
					instance.TypeIntegration.ToString(),
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.user_name",
					"User Name",
					instance.UserName,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.user_name_open_incident",
					"User Name Open Incident",
					instance.UserNameOpenIncident,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.sn_table_name",
					"Table Name",
					instance.TableName,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.password",
					"Password",
					MaskAuditSecret(instance.Password),
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.user_sys_id",
					"User Sys ID",
					instance.UserSysId,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.user_sys_id_open_incident",
					"User Sys ID Open Incident",
					instance.UserSysIdOpenIncident,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.default_impact",
					"Default Impact",
					CommonUtils.GetAuditNullableValue(instance.DefaultImpact),
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.default_urgency",
					"Default Urgency",
					CommonUtils.GetAuditNullableValue(instance.DefaultUrgency),
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.failure_threshold",
					"Failure Threshold",
					CommonUtils.GetAuditNullableValue(instance.FailureThreshold),
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.default_primary_affected_service",
					"Primary Affected Service",
					instance.PrimaryAffectedService,
					null),
                new AuditLogChange(
					@"dbo.zticket_instance_api_connection.is_https",
					"HTTPS Enabled",
					instance.IsHTTPS.ToString(),
					null),
                new AuditLogChange(
					@"dbo.zticket_instance_api_connection.is_oauth",
					"Use OAuth 2.0",
					instance.IsOAuth.ToString(),
					null),
                new AuditLogChange(
					@"dbo.zticket_instance_api_connection.port_number",
					"API Port Number",
					CommonUtils.GetAuditNullableValue(instance.APIPortNumber),
					null),                
                new AuditLogChange(
					@"dbo.zticket_instance_api_connection.company_name",
					"Company Name",
					instance.CompanyName,
					null),
                new AuditLogChange(
					@"dbo.zticket_instance_api_connection.company_id",
					"Company ID",
					instance.CompanyId,
					null),
                new AuditLogChange(
					@"dbo.zticket_instance_api_connection.client_Id",
					"Client ID",
					instance.ClientId,
					null),
                new AuditLogChange(
					@"dbo.zticket_instance_api_connection.public_key",
					"Public Key",
					instance.PublicKey,
					null),
                new AuditLogChange(
					@"dbo.zticket_instance_api_connection.private_key",
					"Private Key",
					MaskAuditSecret(instance.PrivateKey),
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.state_openincident",
					"State Open Incident",
					instance.StateOpenIncident,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.state_closeincident",
					"State Close Incident",
					instance.StateCloseIncident,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.resolution_code",
					"Resolution Code",
					instance.ResolutionCode,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.resolution_note",
					"Resolution Note",
					instance.ResolutionNote,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.custom_endpoint",
					"Custom Endpoint",
					instance.CustomEndPoint,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.description_fieldname",
					"Description Field Name",
					instance.DescriptionFieldName,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.allow_closeincident",
					"Allow Close Incident",
					instance.AllowCloseIncident.ToString(),
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.condition_closeincident",
					"Condition Close Incident",
					CommonUtils.GetAuditNullableValue(instance.ConditionCloseIncident),
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.stateslist_allowcloseincident",
					"States List Allow Condition Close Incident",
					instance.StatesListAllowCloseIncident,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.success_backupdays_closeincident",
					"Success Backup Days Close Incident",
					CommonUtils.GetAuditNullableValue(instance.SuccessBackupDaysCloseIncident),
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.success_backuphours_closeincident",
					"Success Backup Hours Close Incident",
					CommonUtils.GetAuditNullableValue(instance.SuccessBackupHoursCloseIncident),
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.maxnum_failures_detail",
					"Max Number of Failures with Full Details",
					CommonUtils.GetAuditNullableValue(instance.MaxNumFailuresDetail),
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.sync_withIncidentSystem",
					"Sync With Incident System",
					instance.SyncWithIncidentSystem.ToString(),
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.selrifen_id_fieldname",
					"Selrifen ID Field Name",
					instance.SelrifenIdFieldName,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.selrifen_id_prefix",
					"Selrifen ID Prefix",
					instance.SelrifenIdPrefix,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.states_codes",
					"States Codes",
					instance.StatesCodes,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.close_codes",
					"Close Codes",
					instance.CloseCodes,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.tablename_schema",
					"Table Name Schema",
					instance.TableNameSchema,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.resolution_fields",
					"Resolution Fields",
					instance.ResolutionFields,
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.retryRequest",
					"Retry Request",
					instance.RetryRequest.ToString(),
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.retryInterval",
					"Retry Interval",
					instance.RetryInterval.ToString(),
					null),
				new AuditLogChange(
					@"dbo.zticket_instance_api_connection.utcTimeZone",
					"Is UTC Time Zone",
					instance.UTCTimeZone.ToString(),
					null)				
			};

			// The audit entry is tied to the new instance id.
			AuditLogBLL.AddAuditLogEntry(
				userSid,
				Common.Enums.EAuditLogActionType.AddEntity,
				Common.Enums.EAuditLogEntityType.SnowInstanceApiConnection,
				id,
				changedValues);
			return id;
		}

		/// <summary>
		/// Saves changes to an existing instance. It resolves the sys ids with update-specific
		/// rules, reads the stored copy before saving, fetches ConnectWise companies and saves. It
		/// then refreshes the event-creation flag and audits only the fields that differ from the
		/// stored copy. Returns the DAL's result.
		/// </summary>
		public static int UpdateTicketingInstance(TicketingInstanceApiConnection instance, string userSid)
		{
			var userInfo = TicketingApiClient.PopulateUserSysID(instance, ConfigParamBLL.AllowNonPrefixedDecryption());
			// The reply is adopted only when the lookup returned something and the caller supplied
			// a UserSysId; otherwise UserSysId becomes UNKNOWN_SYSID_STRING.
			if (userInfo != null && instance.UserSysId != null)
			{
				instance = userInfo;
            }
			else
            {
				instance.UserSysId = UNKNOWN_SYSID_STRING;				
				Log.Error($"User Sys ID for User name {instance.UserName} is Unknown for Instance: {instance.DisplayName} . The system will be unable to pull updates until user Sys Id is set.");				
			}
			// Same user names copy UserSysId. For ServiceNow instances with a custom endpoint that
			// create incidents, UserSysId is used as well. In every other case the caller's value
			// is kept, or becomes UNKNOWN_SYSID_STRING when null.
			if (instance.UserName == instance.UserNameOpenIncident)
				instance.UserSysIdOpenIncident = instance.UserSysId;
			else if(instance.IsServiceNow())
            {
				if(!string.IsNullOrEmpty(instance.CustomEndPoint) && instance.CreateIncident() && instance.UserName != instance.UserNameOpenIncident)
					instance.UserSysIdOpenIncident = instance.UserSysId ?? UNKNOWN_SYSID_STRING;
				else
					instance.UserSysIdOpenIncident = instance.UserSysIdOpenIncident ?? UNKNOWN_SYSID_STRING;
			}
			else
				instance.UserSysIdOpenIncident = instance.UserSysIdOpenIncident ?? UNKNOWN_SYSID_STRING;
			// Read before the update below so the comparisons see the stored values; moving it
			// after the save would produce an empty audit.
			var before = GetTicketingInstanceById(instance.InstanceId.Value);

			instance = GetConnectWiseCompanies(instance);

			var result = TicketingInstanceApiDAL.Instance.UpdateTicketingInstance(instance);
			Update_ITSMFR_ToCreateEvent(instance);
			var changedValues = new List<AuditLogChange>();

			if (instance.InstanceName != before.InstanceName)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.instance_name",
						"Instance Name",
						instance.InstanceName,
						before.InstanceName));

			if (instance.DisplayName != before.DisplayName)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.display_name",
						"Display Name",
						instance.DisplayName,
						before.DisplayName));

			if (instance.TypeIntegration != before.TypeIntegration)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.typeintegration_id",
						"Integration Type ID",
						instance.TypeIntegration.ToString(),
						before.TypeIntegration.ToString()));

			if (instance.UserName != before.UserName)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.user_name",
						"User Name",
						instance.UserName,
						before.UserName));

			if (instance.UserNameOpenIncident != before.UserNameOpenIncident)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.user_name_open_incident",
						"User Name Open Incident",
						instance.UserNameOpenIncident,
						before.UserNameOpenIncident));

			if (instance.TableName != before.TableName)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.sn_table_name",
						"Table Name",
						instance.TableName,
						before.TableName));

			// Raw values decide whether the password changed, but only masked values are logged,
			// so a change between two non-empty passwords shows the mask on both sides.
			if (instance.Password != before.Password)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.password",
						"Password",
						MaskAuditSecret(instance.Password),
						MaskAuditSecret(before.Password)));

			if (instance.UserSysId != before.UserSysId)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.user_sys_id",
						"User Sys ID",
						instance.UserSysId,
						before.UserSysId));

			if (instance.UserSysIdOpenIncident != before.UserSysIdOpenIncident)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.user_sys_id_open_incident",
						"User Sys ID Open Incident",
						instance.UserSysIdOpenIncident,
						before.UserSysIdOpenIncident));

			if (instance.DefaultImpact != before.DefaultImpact)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.default_impact",
						"Default Impact",
						CommonUtils.GetAuditNullableValue(instance.DefaultImpact),
						CommonUtils.GetAuditNullableValue(before.DefaultImpact)));

			if (instance.DefaultUrgency != before.DefaultUrgency)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.default_urgency",
						"Default Urgency",
						CommonUtils.GetAuditNullableValue(instance.DefaultUrgency),
						CommonUtils.GetAuditNullableValue(before.DefaultUrgency)));

			if (instance.FailureThreshold != before.FailureThreshold)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.failure_threshold",
						"Failure Threshold",
						CommonUtils.GetAuditNullableValue(instance.FailureThreshold),
						CommonUtils.GetAuditNullableValue(before.FailureThreshold)));

			if (instance.PrimaryAffectedService != before.PrimaryAffectedService)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.default_primary_affected_service",
						"Primary Affected Service",
						instance.PrimaryAffectedService,
						before.PrimaryAffectedService));

            if (instance.IsHTTPS != before.IsHTTPS)
                changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.is_https",
						"HTTPS Enabled",
						instance.IsHTTPS.ToString(),
						before.IsHTTPS.ToString()));

            if (instance.IsOAuth != before.IsOAuth)
                changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.is_oauth",
						"Use OAuth 2.0",
						instance.IsOAuth.ToString(),
						before.IsOAuth.ToString()));

            if (instance.APIPortNumber != before.APIPortNumber)
                changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.port_number",
						"API Port Number",
						CommonUtils.GetAuditNullableValue(instance.APIPortNumber),
						CommonUtils.GetAuditNullableValue(before.APIPortNumber)));

            if (instance.CompanyName != before.CompanyName)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.company_name",
						"Company Name",
						instance.CompanyName,
						before.CompanyName));

			if (instance.CompanyId != before.CompanyId)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.company_id",
						"Company ID",
						instance.CompanyId,
						before.CompanyId));

			if (instance.ClientId != before.ClientId)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.client_Id",
						"Client ID",
						instance.ClientId,
						before.ClientId));

			if (instance.PublicKey != before.PublicKey)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.public_key",
						"Public Key",
						instance.PublicKey,
						before.PublicKey));

			if (instance.PrivateKey != before.PrivateKey)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.private_key",
						"Private Key",
						MaskAuditSecret(instance.PrivateKey),
						MaskAuditSecret(before.PrivateKey)));

			if (instance.StateOpenIncident != before.StateOpenIncident)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.state_openincident",
						"State Open Incident",
						instance.StateOpenIncident,
						before.StateOpenIncident));

			if (instance.StateCloseIncident != before.StateCloseIncident)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.state_closeincident",
						"State Close Incident",
						instance.StateCloseIncident,
						before.StateCloseIncident));

			if (instance.ResolutionCode != before.ResolutionCode)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.resolution_code",
						"Resolution Code",
						instance.ResolutionCode,
						before.ResolutionCode));

			if (instance.ResolutionNote != before.ResolutionNote)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.resolution_note",
						"Resolution Note",
						instance.ResolutionNote,
						before.ResolutionNote));

			if (instance.CustomEndPoint != before.CustomEndPoint)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.custom_endpoint",
						"Custom Endpoint",
						instance.CustomEndPoint,
						before.CustomEndPoint));

			if (instance.DescriptionFieldName != before.DescriptionFieldName)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.description_fieldname",
						"Description Field Name",
						instance.DescriptionFieldName,
						before.DescriptionFieldName));

			if (instance.AllowCloseIncident != before.AllowCloseIncident)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.allow_closeincident",
						"Allow Close Incident",
						instance.AllowCloseIncident.ToString(),
						before.AllowCloseIncident.ToString()));

			if (instance.ConditionCloseIncident != before.ConditionCloseIncident)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.condition_closeincident",
						"Condition Close Incident",
						CommonUtils.GetAuditNullableValue(instance.ConditionCloseIncident),
						CommonUtils.GetAuditNullableValue(before.ConditionCloseIncident)));

			if (instance.StatesListAllowCloseIncident != before.StatesListAllowCloseIncident)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.stateslist_allowcloseincident",
						"States List Allow Condition Close Incident",
						instance.StatesListAllowCloseIncident,
						before.StatesListAllowCloseIncident));

			if (instance.SuccessBackupDaysCloseIncident != before.SuccessBackupDaysCloseIncident)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.success_backupdays_closeincident",
						"Success Backup Days Close Incident",
						CommonUtils.GetAuditNullableValue(instance.SuccessBackupDaysCloseIncident),
						CommonUtils.GetAuditNullableValue(before.SuccessBackupDaysCloseIncident)));

			if (instance.SuccessBackupHoursCloseIncident != before.SuccessBackupHoursCloseIncident)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.success_backuphours_closeincident",
						"Success Backup Hours Close Incident",
						CommonUtils.GetAuditNullableValue(instance.SuccessBackupHoursCloseIncident),
						CommonUtils.GetAuditNullableValue(before.SuccessBackupHoursCloseIncident)));

			if (instance.MaxNumFailuresDetail != before.MaxNumFailuresDetail)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.maxnum_failures_detail",
						"Max Number of Failures with Full Details",
						CommonUtils.GetAuditNullableValue(instance.MaxNumFailuresDetail),
						CommonUtils.GetAuditNullableValue(before.MaxNumFailuresDetail)));


			if (instance.SyncWithIncidentSystem != before.SyncWithIncidentSystem)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.sync_withIncidentSystem",
						"Sync With Incident System",
						instance.SyncWithIncidentSystem.ToString(),
						before.SyncWithIncidentSystem.ToString()));

			if (instance.SelrifenIdFieldName != before.SelrifenIdFieldName)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.selrifen_id_fieldname",
						"Selrifen ID Field Name",
						instance.SelrifenIdFieldName,
						before.SelrifenIdFieldName));

			if (instance.SelrifenIdPrefix != before.SelrifenIdPrefix)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.selrifen_id_prefix",
						"Selrifen ID Prefix",
						instance.SelrifenIdPrefix,
						before.SelrifenIdPrefix));

			if (instance.StatesCodes != before.StatesCodes)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.states_codes",
						"States Codes",
						instance.StatesCodes,
						before.StatesCodes));

			if (instance.CloseCodes != before.CloseCodes)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.close_codes",
						"Close Codes",
						instance.CloseCodes,
						before.CloseCodes));

			if (instance.TableNameSchema != before.TableNameSchema)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.tablename_schema",
						"Table Name Schema",
						instance.TableNameSchema,
						before.TableNameSchema));

            if (instance.ResolutionFields != before.ResolutionFields)
                changedValues.Add(
                    new AuditLogChange(
                        @"dbo.zticket_instance_api_connection.resolution_fields",
                        "Resolution Fields",
                        instance.ResolutionFields,
                        before.ResolutionFields));

            if (instance.RetryRequest != before.RetryRequest)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.retryRequest",
						"Retry Request",
						instance.RetryRequest.ToString(),
						before.RetryRequest.ToString()));

			if (instance.RetryInterval != before.RetryInterval)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.retryInterval",
						"Retry Interval",
						instance.RetryInterval.ToString(),
						before.RetryInterval.ToString()));

			if (instance.UTCTimeZone != before.UTCTimeZone)
				changedValues.Add(
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.utcTimeZone",
						"Is UTC Time Zone",
						instance.UTCTimeZone.ToString(),
						before.UTCTimeZone.ToString()));
			// No audit entry is written when nothing changed. Entries written here use entity id 0
			// rather than the instance id.
			if (changedValues.Any())
				AuditLogBLL.AddAuditLogEntry(
					userSid,
					Common.Enums.EAuditLogActionType.EditEntity,
					Common.Enums.EAuditLogEntityType.SnowInstanceApiConnection,
					0,
					changedValues);
			return result;
		}

		/// <summary>
		/// Deletes instances in list order, writing one audit entry each. It throws at the first
		/// instance that alerts still use; instances earlier in the list stay deleted and audited,
		/// and later ones are not attempted.
		/// </summary>
		public static void DeleteTicketingInstances(List<int> ids, string userSid)
		{
			foreach (int id in ids)
			{
				var instance = TicketingInstanceApiDAL.Instance.GetTicketingInstanceById(id);
				if (TicketingInstanceApiDAL.Instance.GetCountAlertsByInstanceId(instance) > 0)
				{
					throw new Exception($"The Instance {instance.DisplayName} can't be deleted, there are any alerts that are using it.");
				}
				TicketingInstanceApiDAL.Instance.DeleteTicketingInstance(instance);
				// Null forces the event-creation flag to be recomputed over the instances still
				// active.
				Update_ITSMFR_ToCreateEvent(null);
				AuditLogBLL.AddAuditLogEntry(
				userSid,
				Common.Enums.EAuditLogActionType.DeleteEntity,
				Common.Enums.EAuditLogEntityType.SnowInstanceApiConnection,
				id,
				new List<AuditLogChange>
				{
					new AuditLogChange(
						@"dbo.zticket_instance_api_connection.snow_instance_api_connection_id",
						"Instance ID",
						id.ToString(),
						id.ToString())
				});
			}
		}

		/// <summary>
		/// These lookups pass straight to the API client with the decryption flag read from
		/// configuration on each call.
		/// </summary>
		public static List<TicketingTableFieldLabelName> GetIncidentFieldsForInstance(TicketingInstanceApiConnection instance)
		{
			return TicketingApiClient.GetTableFieldLabels(instance, ConfigParamBLL.AllowNonPrefixedDecryption());
		}

		public static List<IncidentImpact> GetIncidentImpacts(TicketingInstanceApiConnection instance)
		{
			return TicketingApiClient.GetImpacts(instance, ConfigParamBLL.AllowNonPrefixedDecryption());
		}

		public static List<IncidentUrgency> GetIncidentUrgencies(TicketingInstanceApiConnection instance)
		{
			return TicketingApiClient.GetUrgencies(instance, ConfigParamBLL.AllowNonPrefixedDecryption());
		}
		public static List<IncidentState> GetIncidentStates(TicketingInstanceApiConnection instance)
		{
			return TicketingApiClient.GetIncidentStates(instance, ConfigParamBLL.AllowNonPrefixedDecryption());
		}

		public static List<IncidentResolutionCode> GetIncidentResolutionCodes(TicketingInstanceApiConnection instance)
		{
			return TicketingApiClient.GetIncidentResolutionCodes(instance, ConfigParamBLL.AllowNonPrefixedDecryption());
		}

		/// <summary>
		/// Loads the custom field assignments for an alert config and fills each SnFieldLabel from
		/// the instance's remote field list. Needs SnowInstanceId to have a value, and makes one
		/// remote call per invocation.
		/// </summary>
		public static List<TicketingIncidentCustomField> GetCustomIncidentFieldsForAlertConfig(AlertConfig alertConfig) 
		{
			List<TicketingIncidentCustomField> ticketingIncidentCustomFields = new List<TicketingIncidentCustomField>();
			ticketingIncidentCustomFields = IncidentCustomFieldDAL.Instance.UmpGetCustomFieldAssignmentsByAlertConfig(alertConfig.AlertConfigId);

			var instance = TicketingInstanceApiDAL.Instance.GetTicketingInstanceById(alertConfig.SnowInstanceId.Value);
			var ticketFieldsLabelNames = GetIncidentFieldsForInstance(instance);
			foreach (var field in ticketingIncidentCustomFields)
			{
				var fieldName = ticketFieldsLabelNames.FirstOrDefault(f => f.FieldName == field.SnFieldName);
				// FirstOrDefault yields default(TicketingTableFieldLabelName) when no remote field
				// has this name; such fields keep their existing label.
				if (!fieldName.Equals(default(TicketingTableFieldLabelName)))
				{
					field.SnFieldLabel = fieldName.FieldLabel;
				}				
			}
			return ticketingIncidentCustomFields;
		}

		/// <summary>
		/// Passes the list and alert config id straight to the DAL, which stores the assignments.
		/// </summary>
		public static void UmpSetCustomFieldAssignmentsByAlertConfig(List<TicketingIncidentCustomField> customFields, int alertconfigId)
        {
			IncidentCustomFieldDAL.Instance.UmpSetCustomFieldAssignmentsByAlertConfig(customFields, alertconfigId);			
		}

		public static Dictionary<string, string> GetAllTicketingInstancePasswords()
        {
			return TicketingInstanceApiDAL.Instance.GetAllTicketingInstancePasswords();
		}
	}
}
