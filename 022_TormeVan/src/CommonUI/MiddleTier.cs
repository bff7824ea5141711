namespace TormeVan.CommonUI
{
   using global::AppServer.DataContracts;
   using TormeVan.PelroRix;
   using global::AppServer.BaseLayer;
   using Common;
   using global::Common;
   using Resources;
   using System;
   using System.Collections;
   using System.Collections.Generic;
   using System.Data;
   using System.IO;
   using System.Linq;
   using System.ServiceModel;
   using System.Web;
   using System.Web.UI;
   using System.Xml;
   using TormeVan.Security;

   /// <summary>
   /// Top-level interface to the middle tier. Every client having access to 
   /// this object has access to all server methods.
   /// Implements idisposible as the WCFClient can only be closed.
   /// </summary>
   public class MiddleTier : IDisposable
   {
		/// <summary>
		/// The WCF proxy behind nearly every method. It is created and replaced only inside
		/// ServerClient, under _serverClientLock; Dispose reads the field directly so that it never
		/// builds a proxy just to close it.
		/// </summary>
		private TormeVan.PelroRix.Server1Client _serverClient;
		/// <summary>
		/// Channel factory kept by ServiceFactory; null until that getter first runs, after which
		/// the same instance is returned on every later get.
		/// </summary>
		private ChannelFactory<ISelrifenApplicationServer> _serviceFactory;
		/// <summary>
		/// Endpoint configuration name read once per instance in the constructor from the
		/// EndpointConfigurationName app setting; every replacement proxy built by ServerClient
		/// uses this same name.
		/// </summary>
		private readonly string _endpointConfigurationName;

      #region Z Params
      /// <summary>
      /// Cache key for ConfigParamCache, pairing a parameter name with whether it is read
      /// encrypted. As a struct it compares by field values by default, so two keys with the same
      /// name and flag match, while the same name read plain and read encrypted gives two distinct
      /// cache entries.
      /// </summary>
      private struct ZParam
      {
         internal string Name { get; }
         internal bool Encrypted { get; }
         internal ZParam(string zParamName, bool encrypted)
         {
            Name = zParamName;
            Encrypted = encrypted;
         }
      }
      #endregion

      #region Constrctor
      /// <summary>
      /// Sets up per-instance state. The lock object has to exist before any ServerClient access.
      /// ConfigParamCache is created with GetConfigParam as its refresh method; because the
      /// delegate type is RefreshMethod&lt;ZParam, string&gt;, the compiler binds it to the private
      /// GetConfigParam(ZParam) overload rather than the public GetConfigParam(string, bool).
      /// </summary>
      public MiddleTier()
      {
         _serverClientLock = new object();
         this._endpointConfigurationName = System.Configuration.ConfigurationManager.AppSettings["EndpointConfigurationName"];
			ConfigParamCache = DataCache.Instance(new RefreshMethod<ZParam, string>(GetConfigParam), 60);
         PermissiveCertificatePolicy.Enact(string.Empty);
      }
      #endregion

      #region Private
      /// <summary>
      /// Guards the check-and-replace of _serverClient in ServerClient, so concurrent callers on
      /// the same instance do not each build and open their own proxy.
      /// </summary>
      private readonly object _serverClientLock;

      
		#endregion


		#region ServiceFactory
		/// <summary>
		/// On first get, builds a ChannelFactory for ISelrifenApplicationServer from the
		/// LocalServiceUrl app setting and the binding configuration named "NetTcpBinding_Server",
		/// and keeps it in _serviceFactory. The Uri constructor throws if the setting is missing or
		/// is not an absolute URI, and the binding constructor throws if no configuration of that
		/// name exists. Either failure stores nothing, so the next get tries again.
		/// </summary>
		public System.ServiceModel.ChannelFactory<AppServer.BaseLayer.ISelrifenApplicationServer> ServiceFactory
		{
			get
			{
				if (_serviceFactory == null)
				{
					var uri = new Uri(System.Configuration.ConfigurationManager.AppSettings["LocalServiceUrl"]);

					var address = new EndpointAddress(uri);
					var binding = new NetTcpBinding("NetTcpBinding_Server");
					var channelFactory = new ChannelFactory<ISelrifenApplicationServer>(binding, address);
					{
						// The reader quotas are swapped through reflection: a property named
						// ReaderQuotas is looked up on the endpoint's runtime binding type and set
						// to the new quotas object. This way the code does not depend on the
						// concrete binding class.
						var b = channelFactory.Endpoint.Binding;
						var q = new System.Xml.XmlDictionaryReaderQuotas();
						// The string, array and per-read byte limits are raised to Int32.MaxValue
						// so that large message content is not rejected by the XML reader.
						// MaxDepth and MaxNameTableCharCount are set to the fixed values shown.
						q.MaxStringContentLength = Int32.MaxValue;
						q.MaxArrayLength = Int32.MaxValue;
						q.MaxBytesPerRead = Int32.MaxValue;
						q.MaxDepth = 32;
						q.MaxNameTableCharCount = 16846;

						b.GetType().GetProperty("ReaderQuotas").SetValue(b, q, null);
					}

					// The factory is stored only after its quotas are replaced, so the cached
					// instance carries the raised limits.
					_serviceFactory = channelFactory;
				}

				return _serviceFactory;
			}
		}
		#endregion

		#region Server Client
		/// <summary>
		/// Returns the held proxy, first replacing it when it is null, disposed, faulted or closed.
		/// Proxies in the other states (Created, Opening, Opened, Closing) are returned as they
		/// are. The lock covers only obtaining the proxy, not the service calls callers then make
		/// on it.
		/// </summary>
		public TormeVan.PelroRix.Server1Client ServerClient
		{
			get
			{
				lock (_serverClientLock)
				{
					// The null test runs first so that the other tests never touch a missing
					// proxy. IsDisposed runs before the State comparisons, so a disposed object
					// short-circuits the condition and its State is not read again.
					if (_serverClient == null || IsDisposed(_serverClient) || _serverClient.State == CommunicationState.Faulted || _serverClient.State == CommunicationState.Closed)
					{
						try
						{
							// Abort tears the old channel down without a graceful handshake. Abort
							// and the following Close each sit in their own try block, so a
							// failure in either one still lets the code reach the new proxy below.
							_serverClient?.Abort();
						}
						catch
						{
							// ignore unable to Abort client object
						}

						try
						{
							_serverClient?.Close();
						}
						catch
						{
							// ignore unable to close client object
						}

						// The replacement is stored in the field before Open is called, so it is
						// the proxy that the next caller checks even if Open throws here.
						_serverClient = new TormeVan.PelroRix.Server1Client(_endpointConfigurationName);
						// WcfClientConfigurer.EnsureHeadersBehavior is called before Open, so
						// whatever it sets on the new proxy is in place before the channel is
						// opened.
						WcfClientConfigurer.EnsureHeadersBehavior(_serverClient);
						_serverClient.Open();
					}

					return _serverClient;
				}
			}
		}


		/// <summary>
		/// Probes a communication object by reading its State. An ObjectDisposedException from that
		/// read means disposed, a normal read means not disposed, and any other exception
		/// propagates to the caller. The value that was read is discarded.
		/// </summary>
		private bool IsDisposed(ICommunicationObject client)
		{
			try
			{
				var x = client.State;
				return false;
			}
			catch (ObjectDisposedException)
			{
				return true;
			}
		}
		#endregion

		/// <summary>
		/// Registers a startup script on the current page that passes the guid, as 32 hex digits
		/// with no hyphens, to window.top.RegisterAsyncCallback along with
		/// window.top.ShowAsyncCallbacksInfoError and 2000. Requests whose handler is not a Page
		/// get no script. HttpContext.Current must still be non-null, because its CurrentHandler is
		/// read first.
		/// </summary>
		protected void RegisterCllback(Guid guid)
      {
         //Ignore if there is no client
         if (HttpContext.Current.CurrentHandler is Page page)
         {
            // The script key is the same N-format guid under this object's runtime type.
            // ScriptManager registers a startup script only once per type and key, so calling this
            // twice with one guid on a page emits one script.
            ScriptManager.RegisterStartupScript(page, GetType(), guid.ToString("N"), string.Format("window.top.RegisterAsyncCallback('{0}', window.top.ShowAsyncCallbacksInfoError, 2000)", guid.ToString("N")), true);
         }
      }

      /// <summary>
      /// Turns a minutes string into a seconds string for the RunUpdate family. Null, empty and
      /// exactly "0" come back unchanged. Anything int.TryParse accepts is multiplied by 60, e.g.
      /// "15" gives "900" and "-2" gives "-120". Anything else, such as "1.5" or "abc", gives null.
      /// </summary>
      public string ConvertToSeconds(string timeoutInMinutes)
      {
			int x;

			// This is an exact string comparison, so "00" or " 0" skip it and go through the parse
			// instead; both still end as "0".
			if (string.IsNullOrEmpty(timeoutInMinutes) || timeoutInMinutes=="0")
				return timeoutInMinutes;

			x = 0;
         if (int.TryParse(timeoutInMinutes, out x))
            return (x * 60).ToString();
         else
            return null;
      }

      #region IMiddleTier Members

      /// <summary>
      /// Like most members that follow, this forwards straight to the proxy from ServerClient, so a
      /// call can first rebuild and reopen the connection if the held proxy was faulted, closed or
      /// disposed.
      /// </summary>
      public global::Entities.ScheduleGroupView[] GetScheduleGroupViewList(global::Common.Enums.EScheduleGroupType type)
      {
         return this.ServerClient.GetScheduleGroupViewList(type);
      }

      public global::Entities.ScheduleGroupForDisplay[] GetScheduleGroupList(global::Common.Enums.EScheduleGroupType type, bool showUnscheduled)
      {
         return this.ServerClient.GetScheduleGroupList(type, showUnscheduled);
      }

      public global::Entities.ScheduleGroup GetScheduleGroupById(int groupId)
      {
         return this.ServerClient.GetScheduleGroupById(groupId);
      }

      public global::Entities.ScheduleGroup GetScheduleGroupByName(string scheduleName)
      {
         return this.ServerClient.GetScheduleGroupByName(scheduleName);
      }

      public global::Entities.ServerSchedule[] GetServerSchedule(int serverId, string commandType)
      {
         return this.ServerClient.GetServerSchedule(serverId, commandType);
      }

      public global::Entities.ServerSchedule[] GetServerSchedulesByServerIds(string commandType, int[] serverIds)
      {
         return this.ServerClient.GetServerSchedulesByServerIds(commandType, serverIds);
      }

      public int[] GetDatabaseMaintenanceScheduleIds()
      {
         return this.ServerClient.GetDatabaseMaintenanceScheduleIds();
      }

      public global::Common.Enums.EDBResult AssignScheduleGroupToMultipleServers(int scheduleGroupId, Dictionary<string, int[]> servers)
      {
         return this.ServerClient.AssignScheduleGroupToMultipleServers(scheduleGroupId, servers);
      }

      public global::Entities.ServerWithScheduleGroupProperties[] GetServerWithScheduleGroupPropertiesList()
      {
         return this.ServerClient.GetServerWithScheduleGroupPropertiesList();
      }

      /// <summary>
      /// sg is passed by reference, so whatever the server sends back for it replaces the caller's
      /// object once the call returns.
      /// </summary>
      public global::Common.Enums.EDBResult SaveScheduleGroup(ref global::Entities.ScheduleGroup sg)
      {
         return this.ServerClient.SaveScheduleGroup(ref sg);
      }

      public global::Common.Enums.EDBResult DeleteScheduleGroup(int groupId)
      {
         return this.ServerClient.DeleteScheduleGroup(groupId);
      }

      public global::Common.PauseResumeScheduleResult PauseResumeAllSchedules()
      {
         return this.ServerClient.PauseResumeAllSchedules();
      }

      public global::Entities.Activity[] GetActivitiesByRequestId(int requestId)
      {
         return ServerClient.GetActivitiesByRequestId(requestId);
      }

      public global::Entities.Request[] GetRequestsByServerIdAndCommandType(int serverId, String commandType)
      {
         return this.ServerClient.GetRequestsByServerIdAndCommandType(serverId, commandType);
      }

      public global::Entities.Request GetRequestById(int requestId)
      {
         return this.ServerClient.GetRequestById(requestId);
      }

      public KeyValuePair<string, string>[] GetTextKeysAndDefaults(string fileText)
      {
         return this.ServerClient.GetTextKeysAndDefaults(fileText);
      }

      public string LoadTemplateFileText(String fileName)
      {
         return this.ServerClient.LoadTemplateFileText(fileName);
      }

      public string[] GetTicketTemplateFiles()
      {
         return this.ServerClient.GetTicketTemplateFiles();
      }

      public global::Entities.AlertConfig SetTemplateUserStrings(global::Entities.AlertConfig config, KeyValuePair<string, string>[] userStrings)
      {
         return this.ServerClient.SetTemplateUserStrings(config, userStrings);
      }

      public KeyValuePair<string, string>[] GetTemplateUserStrings(global::Entities.AlertConfig config)
      {
         return this.ServerClient.GetTemplateUserStrings(config);
      }

      public global::Entities.AlertConfig SetTemplateFileName(global::Entities.AlertConfig config, string fileName)
      {
         return this.ServerClient.SetTemplateFileName(config, fileName);
      }

      public string GetTemplateFileName(global::Entities.AlertConfig config)
      {
         return this.ServerClient.GetTemplateFileName(config);
      }

      public global::Entities.AlertConfigType[] GetAlertConfigTypes()
      {
         return this.ServerClient.GetAlertConfigTypes();
      }

      public int AddAlertConfig(global::Entities.AlertConfig config)
      {
         return this.ServerClient.AddAlertConfig(config);
      }

      public global::Entities.AlertConfig UpdateAlertConfig(AlertConfig config)
      {
         return ServerClient.UpdateAlertConfig(config);
      }

      /// <summary>
      /// The server's array is copied into a new List, so callers can add or remove items without
      /// touching any shared data.
      /// </summary>
      public List<global::Entities.AlertOutcomeType> GetAlertOutcomeTypes()
      {
         return this.ServerClient.GetAlertOutcomeTypes().ToList();
      }
		

      public global::Entities.AlertConfig GetAlertConfigById(int alertconfig_id)
      {
         return this.ServerClient.GetAlertConfigById(alertconfig_id);
      }

      public global::Entities.AlertConfig[] GetAlertDataForAllAlerts()
      {
         return this.ServerClient.GetAlertDataForAllAlerts();
      }

      public int DeleteAlertConfigById(int alertconfig_id)
      {
         return this.ServerClient.DeleteAlertConfigById(alertconfig_id);
      }

      public int GetInUseLicenseCount()
      {
         return this.ServerClient.GetInUseLicenseCount();
      }

      public global::Entities.Alert[] GetFiredAlertsByConfigId(int alertconfig_id)
      {
         return this.ServerClient.GetFiredAlertsByConfigId(alertconfig_id);
      }

      public global::Entities.Alert[] GetFiredAlerts()
      {
         return this.ServerClient.GetFiredAlerts();
      }

      public global::Entities.Alert AddAlert(global::Entities.Alert alert)
      {
         return this.ServerClient.AddAlert(alert);
      }

      public void LaunchAlertCalculation(int requestId, string commandType)
      {
         this.ServerClient.LaunchAlertCalculation(requestId, commandType);
      }

      /// <summary>
      /// Same array-to-List copy as GetAlertOutcomeTypes; the server call itself receives the
      /// AlertConfig unchanged.
      /// </summary>
      public List<TicketingIncidentCustomField> GetCustomIncidentFieldsForAlertConfig(global::Entities.AlertConfig alertConfig)
      {
         return this.ServerClient.GetCustomIncidentFieldsForAlertConfig(alertConfig).ToList();
      }

      public List<TicketingTableFieldLabelName> GetIncidentFieldsForInstance(TicketingInstanceApiConnection instance)
      {
         return this.ServerClient.GetIncidentFieldsForInstance(instance).ToList();
      }

      /// <summary>
      /// The list is converted to an array for the service call; a null list throws
      /// NullReferenceException before anything is sent.
      /// </summary>
      public void UmpSetCustomFieldAssignmentsByAlertConfig(List<TicketingIncidentCustomField> customFields, int alertconfigId)
      {
         this.ServerClient.UmpSetCustomFieldAssignmentsByAlertConfig(customFields.ToArray(), alertconfigId);
      }

      /// <summary>
      /// The timeout goes through ConvertToSeconds, so "10" reaches the server as "600". Null,
      /// empty or "0" pass unchanged, and a non-numeric value is sent as null.
      /// </summary>
      public global::Common.Enums.EDBResult RunServerUpdate(int nServerUID, string commandType, DateTime? fromDate, DateTime? toDate, string timeoutInMinutes)
      {
         string timeoutInSeconds = ConvertToSeconds(timeoutInMinutes);

         return this.ServerClient.RunServerUpdate(nServerUID, commandType, fromDate, toDate, timeoutInSeconds);
      }

      /// <summary>
      /// Same minutes-to-seconds conversion as RunServerUpdate; this variant returns the int the
      /// server gives back instead of an EDBResult.
      /// </summary>
      public int RunUpdate(int nServerUID, String commandType, DateTime? fromDate, DateTime? toDate, string timeoutInMinutes)
      {
         string timeoutInSeconds = ConvertToSeconds(timeoutInMinutes);
         return this.ServerClient.RunUpdate(nServerUID, commandType, fromDate, toDate, timeoutInSeconds);
      }

      /// <summary>
      /// One converted timeout is sent for the whole batch of server ids; the per-id results come
      /// back in the server's dictionary.
      /// </summary>
      public Dictionary<int, global::Common.Enums.EDBResult> RunMultipleServerUpdates(String commandType, int[] serverIds, DateTime? fromDate, DateTime? toDate, string timeoutInMinutes)
      {
         string timeoutInSeconds = ConvertToSeconds(timeoutInMinutes);
         return this.ServerClient.RunMultipleServerUpdates(commandType, serverIds, fromDate, toDate, timeoutInSeconds);
      }

		public Dictionary<int, EDBResult> CollectLogCapture(string commandType, int[] serverIds)
		{
			return ServerClient.CollectLogCapture(commandType, serverIds);
		}

      public String GetXMLServerPropertiesByServerId(int serverId)
      {
         return ServerClient.GetXMLServerPropertiesByServerId(serverId);
      }

      public global::Entities.Server GetServerById(int serverId)
      {
         return ServerClient.GetServerById(serverId);
      }

      public global::Entities.Server[] GetServersByIds(int[] serverIds)
      {
         return this.ServerClient.GetServersByIds(serverIds);
      }

      public Hashtable GetServerPropertiesByServerIds(int[] list)
      {
         return ServerClient.GetServerPropertiesByServerIds(list);
      }

      public global::Entities.BackupServerZoningAssignment[] GetBackupServerZoneAssignments(int[] serverIds)
      {
         return this.ServerClient.GetBackupServerZoneAssignments(serverIds);
      }

      public global::Common.Enums.EDBResult SetBackupServerZoneAssignments(BackupServerZoningAssignment[] zoningAssignment)
      {
         return this.ServerClient.SetBackupServerZoneAssignments(zoningAssignment);
      }

      public global::Common.Enums.EDBResult DeleteServers(int[] serverIds)
      {
         return this.ServerClient.DeleteServers(serverIds);
      }

      public string[] GetDuplicateServerNamesFromDB(int productId, string[] serverNames)
      {
         return this.ServerClient.GetDuplicateServerNamesFromDB(productId, serverNames);
      }

      public global::Entities.Server[] AddServers(Hashtable serverPropTable, global::Entities.Server[] servers)
      {
         return this.ServerClient.AddServers(serverPropTable, servers);
      }

      public global::Common.Enums.EDBResult EditServers(Hashtable serverPropTable, int[] servers)
      {
         return this.ServerClient.EditServers(serverPropTable, servers);
      }

      public void DecommissionServer(int[] serverIds)
      {
         this.ServerClient.DecommissionServer(serverIds);
      }

      public int[] TestServerConnection(int[] serverIds)
      {
         return ServerClient.TestServerConnection(serverIds);
      }

      public Dictionary<int, KeyValuePair<string, string>> CheckServerConnectionStatus(int[] requestIds)
      {
         return ServerClient.CheckServerConnectionStatus(requestIds);
      }

      /// <summary>
      /// Loads the backup product list from the server on each call, indexes it by ProductId in a
      /// new dictionary, and stores that dictionary in the application cache under
      /// CacheName_BackupProducts, where GetBackupProductById looks products up.
      /// </summary>
      public global::Entities.BackupProduct[] GetBackupProductList()
      {
         Dictionary<int, global::Entities.BackupProduct> list = System.Web.HttpContext.Current.Cache[SharedResources.CacheName_BackupProducts] as Dictionary<int, global::Entities.BackupProduct>;

         list = new Dictionary<int, global::Entities.BackupProduct>();

         foreach (var item in ServerClient.GetBackupProductList())
         {
            // Dictionary.Add throws ArgumentException if the server returns two products with the
            // same ProductId, and in that case nothing is stored in the cache.
            list.Add(item.ProductId, item);
         }

         // The cache entry is replaced on each call, so any product that GetBackupProductById
         // added to the previous dictionary has to be fetched again.
         System.Web.HttpContext.Current.Cache[SharedResources.CacheName_BackupProducts] = list;

         if (list == null)
         {
            throw new Exception("There are no Backup Products installed");
         }

         return list.Values.ToArray();
      }

      /// <summary>
      /// Looks one product up in the cached dictionary. When the cache entry is absent, it fills it
      /// through GetBackupProductList. An id still missing after that is fetched on its own and
      /// added to the same cached dictionary, so later lookups of that id are served from it.
      /// </summary>
      public global::Entities.BackupProduct GetBackupProductById(int productId)
      {
         Dictionary<int, global::Entities.BackupProduct> list = System.Web.HttpContext.Current.Cache[SharedResources.CacheName_BackupProducts] as Dictionary<int, global::Entities.BackupProduct>;

         if (list == null)
         {
            GetBackupProductList();
            list = System.Web.HttpContext.Current.Cache[SharedResources.CacheName_BackupProducts] as Dictionary<int, global::Entities.BackupProduct>;
         }

         if (!list.ContainsKey(productId))
         {
            list.Add(productId, ServerClient.GetBackupProductById(productId));
         }

         return list[productId];
      }

      public global::Entities.BackupProduct GetBackupProductByServerId(int serverId)
      {
         return ServerClient.GetBackupProductByServerId(serverId);
      }

      /// <summary>
      /// Copies the server's array into a new List&lt;string&gt;; the List constructor throws
      /// ArgumentNullException if the server returns null.
      /// </summary>
      public List<string> QueryValue(String request, String parms)
      {
         return new List<String>(ServerClient.QueryValue(request, parms));
      }

      /// <summary>
      /// Caches each product's properties-definition XML in a dictionary kept in the application
      /// cache, so the server is asked once per product id until the cache drops the dictionary.
      /// </summary>
      public String GetXMLPropertiesDefinitionByProductId(int productId)
      {
         Dictionary<int, String> list = System.Web.HttpContext.Current.Cache[SharedResources.CacheName_XMLPropertiesByProduct] as Dictionary<int, String>;

         // The empty dictionary is stored straight away, so callers that find it later share the
         // same instance and lock on the same object.
         if (list == null)
         {
            list = new Dictionary<int, String>();
            System.Web.HttpContext.Current.Cache[SharedResources.CacheName_XMLPropertiesByProduct] = list;
         }

         // Check, lock, check again. The outer test skips the lock on a cache hit. The inner test
         // stops a caller that waited on the lock from fetching an id that another thread added
         // meanwhile, which Add would reject with ArgumentException.
         if (!list.ContainsKey(productId))
         {
            lock (list)
            {
               if (!list.ContainsKey(productId))
               {
                  list.Add(productId, ServerClient.GetXMLPropertiesDefinitionByProductId(productId));
               }
            }
         }

         return list[productId];
      }

      public global::Entities.BackupProduct[] GetBackupProductsByServerIds(int[] list)
      {
         return ServerClient.GetBackupProductsByServerIds(list);
      }

      public global::Entities.ServerView[] GetServerViewList()
      {
         return ServerClient.GetServerViewList();
      }

      public global::Entities.ClientView[] GetClientViewList(int serverId)
      {
         return ServerClient.GetClientViewList(serverId);
      }

		public global::Entities.DatabaseOperation[] GetDatabaseOperationList(string commandType, EStatusCode statusCode, ESchedulingStatus isScheduled)
      {
         return this.ServerClient.GetDatabaseOperationList(commandType, statusCode, isScheduled);
      }

      public void CancelRequest(int[] requestIds)
      {
         ServerClient.CancelRequest(requestIds);
      }


      /// <summary>
      /// The server call is passed as the factory to CacheManager.GetOrAddAutoKey, which decides
      /// when it runs and under which key the result is kept.
      /// </summary>
      public String GetUIXMLMetadata()
      {
         return CommonUI.CacheManager.GetOrAddAutoKey(()=> { return ServerClient.GetUIXMLMetadata(); }, true);
			}

      /// <summary>
      /// On a miss, the list for the given flag is fetched and stored under that flag's key; later
      /// calls with the same flag are served from the application cache until it drops the entry.
      /// </summary>
      public global::Entities.TimeZone[] GetTimeZoneListWithParam(bool includeBackupServerTime)
      {
         // Need a separate cache for 'includeBackupServerTime' true and false
         string cacheName = includeBackupServerTime ? SharedResources.CacheName_TimeZones_WithLocal : SharedResources.CacheName_TimeZones;

         // caching object doesn't exist and is not being provided
         if (HttpContext.Current.Cache[cacheName] == null)
         {
            HttpContext.Current.Cache[cacheName] = this.ServerClient.GetTimeZoneListWithParam(includeBackupServerTime);
         }

         // The result is read back from the cache rather than taken from the server call, so
         // callers share the cached array instance. The as cast gives null if the entry holds some
         // other type.
         return System.Web.HttpContext.Current.Cache[cacheName] as global::Entities.TimeZone[];
      }

      /// <summary>
      /// Unlike GetTimeZoneListWithParam, this goes to the server on every call.
      /// </summary>
      public global::Entities.TimeZone[] GetTimeZoneList()
      {
         return this.ServerClient.GetTimeZoneList();
      }

      /// <summary>
      /// Same per-key pattern as GetXMLPropertiesDefinitionByProductId, keyed by command type name
      /// using the dictionary's default case-sensitive comparison. A null name makes ContainsKey
      /// throw ArgumentNullException.
      /// </summary>
      public global::Entities.CommandType GetCommandTypeByName(string name)
      {
         Dictionary<string, global::Entities.CommandType> list = HttpContext.Current.Cache[SharedResources.CacheName_CommandTypeByName] as Dictionary<string, global::Entities.CommandType>;

         if (list == null)
         {
            list = new Dictionary<string, global::Entities.CommandType>();
            System.Web.HttpContext.Current.Cache[SharedResources.CacheName_CommandTypeByName] = list;
         }

         if (!list.ContainsKey(name))
         {
            lock (list)
            {
               if (!list.ContainsKey(name))
               {
                  list.Add(name, ServerClient.GetCommandTypeByName(name));
               }
            }
         }

         return list[name];
      }

      /// <summary>
      /// Per-server cache of supported update types, built the same way as the lookups above. An
      /// entry stays until the application cache drops the whole dictionary, so later server-side
      /// changes for that id are not seen before then.
      /// </summary>
      public String[] GetUpdateTypesSupportedByServer(int serverId)
      {
         Dictionary<int, String[]> list = System.Web.HttpContext.Current.Cache[SharedResources.CacheName_TypeUpdatesByServers] as Dictionary<int, String[]>;

         if (list == null)
         {
            list = new Dictionary<int, String[]>();
            System.Web.HttpContext.Current.Cache[SharedResources.CacheName_TypeUpdatesByServers] = list;
         }

         if (!list.ContainsKey(serverId))
         {
            lock (list)
            {
               if (!list.ContainsKey(serverId))
               {
                  list.Add(serverId, ServerClient.GetUpdateTypesSupportedByServer(serverId));
               }
            }
         }

         return list[serverId];
      }

      /// <summary>
      /// Per-product cache of update types. Unlike the neighbouring lookups, the value inside the
      /// lock is fetched and written through the AddOrUpdate extension rather than being checked
      /// again first.
      /// </summary>
      public String[] GetServerUpdateTypesByProductId(int productId)
      {
         Dictionary<int, String[]> list = System.Web.HttpContext.Current.Cache[SharedResources.CacheName_TypeUpdatesByProducts] as Dictionary<int, String[]>;

         if (list == null)
         {
            list = new Dictionary<int, String[]>();
            System.Web.HttpContext.Current.Cache[SharedResources.CacheName_TypeUpdatesByProducts] = list;
         }

         if (!list.ContainsKey(productId))
         {
            lock (list)
            {
               list.AddOrUpdate(productId, ServerClient.GetServerUpdateTypesByProductId(productId));
            }
         }

         return list[productId];
      }

      /// <summary>
      /// Caches the full list of update types under one application-cache key and always returns
      /// what that key holds.
      /// </summary>
      public String[] GetAllPossibleTypesOfUpdate()
      {
         if (System.Web.HttpContext.Current.Cache[SharedResources.CacheName_TypeUpdates] == null)
         {
            System.Web.HttpContext.Current.Cache[SharedResources.CacheName_TypeUpdates] = ServerClient.GetAllPossibleTypesOfUpdate();
         }

         return System.Web.HttpContext.Current.Cache[SharedResources.CacheName_TypeUpdates] as string[];
      }

      public global::Entities.DUS[] GetDUSList()
      {
         return ServerClient.GetDUSList();
      }

      public Dictionary<string, string> GetFieldsWithDisplayNames(string typename)
      {
         return ServerClient.GetFieldsWithDisplayNames(typename);
      }

      /// <summary>
      /// Only the Opened and Faulted states get handling here; a null field or a proxy in any other
      /// state is left alone.
      /// </summary>
      public void Dispose()
      {
         // The client this one opened, if any (ServerClient would open a new one only to close it)
         if (_serverClient != null && (_serverClient.State == CommunicationState.Opened))
         {
            _serverClient.Close();
         }
         else if (_serverClient?.State == CommunicationState.Faulted)
         {
            // A faulted proxy is only traced. Either way the field keeps the old proxy, whose
            // Closed or Faulted state makes the next ServerClient access build a new one.
            System.Diagnostics.Trace.WriteLine(DateTime.Now.ToString() + " - " + SharedResources.ErrorMessage_Connection_IsInFaultState);
         }
      }

      public global::Entities.TimeZone GetTimeZoneByServerId(int serverId)
      {
         return ServerClient.GetTimeZoneByServerId(serverId);
      }

      public global::Entities.DUS GetDUSByServerId(int serverId)
      {
         return ServerClient.GetDUSByServerId(serverId);
      }

      public global::Entities.Server[] GetServerList()
      {
         return ServerClient.GetServerList();
      }

      public global::Entities.DUS[] GetDUSListForProducts(int[] productIds)
      {
			return ServerClient.GetDUSListForProducts(productIds);
      }

      /// <summary>
      /// Starts a dashboard mail job on the server, registers a page script for the guid the server
      /// returns through RegisterCllback, and returns that same guid to the caller.
      /// </summary>
      public Guid MailDashboard(string viewName, string messageBody, string fileTypes, bool includeReportURL, string[] adressees)
      {
         var guid = ServerClient.MailDashboard(viewName, messageBody, fileTypes, includeReportURL, adressees);
         RegisterCllback(guid);
         return guid;
      }

      /// <summary>
      /// Same pattern as MailDashboard: the server call comes first, then RegisterCllback with the
      /// returned guid.
      /// </summary>
      public Guid MailDashboardInfo(global::Entities.DashboardInfo dashboardInfo, string fileTypes, bool includeReportURL, string[] addressees)
      {
         var guid = ServerClient.MailDashboardInfo(dashboardInfo, fileTypes, includeReportURL, addressees);
         RegisterCllback(guid);
         return guid;
      }

      /// <summary>
      /// Same mail-then-register pattern, with an explicit subject and message body passed to the
      /// server.
      /// </summary>
      public Guid MailDashboardInfoDetailed(global::Entities.DashboardInfo dashboardInfo, string subject, string messageBody, string fileTypes, bool includeReportURL, string[] addressees)
      {
         var guid = ServerClient.MailDashboardInfoDetailed(dashboardInfo, subject, messageBody, fileTypes, includeReportURL, addressees);
         RegisterCllback(guid);
         return guid;
      }

      public global::Entities.DashboardEmailingSchedule GetDashboardEmailingSchedule(string dashboardName)
      {
         return ServerClient.GetDashboardEmailingSchedule(dashboardName);
      }

      public DashboardSettings DashboardSettingsRead()
      {
         return ServerClient.DashboardSettingsRead();
      }

      public void DashboardSettingsUpdate(DashboardSettings settings)
      {
         ServerClient.DashboardSettingsUpdate(settings);
      }

      public ExportUNCPathSettings ExportUNCPathSettingsRead()
      {
         return ServerClient.ExportUNCPathSettingsRead();
      }

      public void ExportUNCPathSettingsUpdate(ExportUNCPathSettings settings)
      {
         ServerClient.ExportUNCPathSettingsUpdate(settings);
      }

      public ExportProviderPathSettings ExportProviderPathSettingsRead()
      {
         return ServerClient.ExportProviderPathSettingsRead();
      }

      public void ExportProviderPathSettingsUpdate(ExportProviderPathSettings settings)
      {
         ServerClient.ExportProviderPathSettingsUpdate(settings);
      }

      public global::Entities.ResponseDefault ExportProviderPathSettingsTest(global::BLL.Config.Settings.ExportProvider.ExportProviderPathSettings settings)
      {
         return ServerClient.ExportProviderPathSettingsTest(settings);
      }
      
      /// <summary>
      /// Returns dashboard report data for a saved report. The data is served from CacheManager
      /// under "newdashboard_&lt;id&gt;" only when caching is allowed and no zone filter applies. A
      /// non-zero idEmailBloc replaces zones with that email bloc's ZoneIds, and any non-empty zone
      /// list turns caching off and adds a "Zones" criterion. For example, id 12 with no zones,
      /// bloc 0 and allowCache true uses key "newdashboard_12"; the same id with zones {3, 7} skips
      /// the cache and fetches data filtered by those two zones.
      /// </summary>
      public String GetDashboardCustomizationReportDataBySavedReportId(int savedReportId, bool allowCache, int[] zones, int idEmailBloc)
      {
         if (idEmailBloc != 0)
         {
            zones = GetEmailBlocById(idEmailBloc).ZoneIds.ToArray();
         }

         bool useZones = zones != null && zones.Length > 0;

         // The cache key carries only the saved report id, so a zone-filtered result must never be
         // read from or written to it.
         if (useZones)
         {
            allowCache = false;
         }

         if (!allowCache)
         {
            // The uncached path loads both the saved report and its data through
            // ClientExecutorHolder.Holder.Client, not through this instance's ServerClient.
            var savedreport = CommonUI.ClientExecutorHolder.Holder.Client.GetSavedReportById(savedReportId);

            // Add the Zone criteria if any
            if (useZones)
            {
               // The zone ids are boxed into a List<object> for the criterion's Values, with an
               // empty Qualifier, and the criterion is added to the loaded report's criteria
               // before the data request.
               var zoneFilter = new QueryCriteriaItem();
               zoneFilter.Name = "Zones";
               zoneFilter.Qualifier = "";
               zoneFilter.Values = new List<object>(zones.Select(t => (object)t).ToArray());
               savedreport.criteria.Add("Zones", zoneFilter);
            }

            return CommonUI.ClientExecutorHolder.Holder.Client.GetDashboardCustomizationReportData(savedreport);
         }

         // The cached path still loads the saved report through ClientExecutorHolder but fetches
         // the data through this instance's ServerClient, inside the factory handed to
         // CacheManager.GetOrAdd.
         return CacheManager.GetOrAdd("newdashboard_" + savedReportId.ToString(), () =>
         {
            var savedreport = CommonUI.ClientExecutorHolder.Holder.Client.GetSavedReportById(savedReportId);
            return ServerClient.GetDashboardCustomizationReportData(savedreport);
         }, true);
      }

      public string GetDashboardCustomizationReportData(SavedReport savedReport)
      {
         return ServerClient.GetDashboardCustomizationReportData(savedReport);
      }

      /// <summary>
      /// Fetches the dashboard customizations that the server returns for the current user's SID
      /// and most privileged role. The role is obtained by a separate call through
      /// ClientExecutorHolder.Holder.Client and sent as its enum name. The result is then filtered
      /// and sorted by GetDashboardCustomizationListAdapted.
      /// </summary>
      public global::Entities.DashboardCustomization[] GetDashboardCustomizationListForCurrentUser()
      {
         var sid = TormeVan.Security.SelrifenIdentity.GetUserSid();
         var role = CommonUI.ClientExecutorHolder.Holder.Client.GetMostPrivilegedRoleForCurrentUser().ToString();
         var result = ServerClient.GetDashboardCustomizationList(sid, role);

         return GetDashboardCustomizationListAdapted(result);
      }

      /// <summary>
      /// Filters and sorts a dashboard list. Items whose DashboardName matches
      /// "HealthCheckDashboardView" or "SLADashboardView", ignoring case, are dropped, and the rest
      /// are ordered by DashboardName. For example, "Zeta", "slaDashboardView" and "Alpha" give
      /// "Alpha", "Zeta". A null array or a null DashboardName throws NullReferenceException.
      /// </summary>
      public global::Entities.DashboardCustomization[] GetDashboardCustomizationListAdapted(global::Entities.DashboardCustomization[] allDashboardCustomization)
      {
         List<global::Entities.DashboardCustomization> result = new List<global::Entities.DashboardCustomization>();

         var dashboardToRemove = new[] { "HealthCheckDashboardView", "SLADashboardView" };

         foreach (var dashboardCustomization in allDashboardCustomization)
         {
            // ToUpper on both sides makes the comparison case-insensitive under the current
            // culture; a count of zero means the name matched neither excluded entry.
            var dashboardToRemoveWithSameName = dashboardToRemove.Where(t => t.ToUpper() == dashboardCustomization.DashboardName.ToUpper()).Count();

            if (dashboardToRemoveWithSameName == 0)
            {
               result.Add(dashboardCustomization);
            }
         }

         // OrderBy is stable, so dashboards with equal names keep the order the server sent them
         // in.
         result = result.OrderBy(t => t.DashboardName).ToList();

         return result.ToArray();
      }

      /// <summary>
      /// Uses the same SID and role lookup as GetDashboardCustomizationListForCurrentUser. Only the
      /// response's Dashboards list is filtered and sorted; the rest of the response is returned as
      /// the server sent it.
      /// </summary>
      public DashboardListResponse GetAllDashboardsCustomizationWithDefaultDefinitionForCurrentUser()
      {
         var sid = TormeVan.Security.SelrifenIdentity.GetUserSid();
         var role = CommonUI.ClientExecutorHolder.Holder.Client.GetMostPrivilegedRoleForCurrentUser().ToString();
         var result = ServerClient.GetAllDashboardsCustomizationWithDefaultDefinition(sid, role);
         result.Dashboards = GetDashboardCustomizationListAdapted(result.Dashboards.ToArray()).ToList();
         return result;
      }

      /// <summary>
      /// Fills in the current user's SID and role name, then delegates to the three-argument
      /// overload, which forwards them to the server unchanged.
      /// </summary>
      public DashboardDTO GetDashboardCustomizationDTO(int id)
      {
         var sid = TormeVan.Security.SelrifenIdentity.GetUserSid();
         var role = CommonUI.ClientExecutorHolder.Holder.Client.GetMostPrivilegedRoleForCurrentUser().ToString();
         return this.GetDashboardCustomizationDTO(sid, role, id);
      }

      public DashboardDTO GetDashboardCustomizationDTO(string sid, string role, int id)
      {
         return ServerClient.GetDashboardCustomizationDTO(sid, role, id);
      }

      public DashboardCustomizationDefault[] GetDashboardCustomizationDefault()
      {
         return ServerClient.GetDashboardCustomizationDefault();
      }

      public global::Entities.ResponseDefault RemoveDashboardCustomization(int id)
      {
         return ServerClient.RemoveDashboardCustomization(id);
      }

      /// <summary>
      /// The current user's SID is added to the call here, so callers pass only the dashboard id.
      /// </summary>
      public void RemoveDashboardToSchedule(int idDashboard)
      {
         ServerClient.RemoveDashboardToSchedule(idDashboard, SelrifenIdentity.GetUserSid());
      }

      /// <summary>
      /// The current user's SID is appended as the last argument; every other value is forwarded as
      /// given.
      /// </summary>
      public ResponseDefault SendEmailWithPdfInBase64Format(string to, string subject, string messageBody, string pdfFileName, string pdfBase64, string imageInBase64, int idDashboard)
      {
         return ServerClient.SendEmailWithPdfInBase64Format(to, subject, messageBody, pdfFileName, pdfBase64, imageInBase64, idDashboard, SelrifenIdentity.GetUserSid());
      }

      /// <summary>
      /// Overwrites request.sid with the current user's SID before sending. Any value the caller
      /// set is replaced, and the caller's object keeps the new value after the call.
      /// </summary>
      public global::Entities.ResponseDefault ScheduleDashboard(DashboardScheduleRequestDTO request)
      {
         request.sid = SelrifenIdentity.GetUserSid();
         return ServerClient.ScheduleDashboard(request);
      }

      public DashboardScheduleRequestDTO GetScheduleInformation(int idDashboard)
      {
         return ServerClient.GetScheduleInformation(idDashboard, SelrifenIdentity.GetUserSid());
      }

      /// <summary>
      /// Stamps the current user's SID and most privileged role name onto the caller's DTO,
      /// replacing any values it had, then sends it; the DTO keeps these values after the call.
      /// </summary>
      public global::Entities.Dashboards.SetDashboardCustomizationResponse SetDashboardCustomization(DashboardDTO dashboardDTO)
      {
         dashboardDTO.Sid = SelrifenIdentity.GetUserSid();
         dashboardDTO.Rolename = CommonUI.ClientExecutorHolder.Holder.Client.GetMostPrivilegedRoleForCurrentUser().ToString();
			return ServerClient.SetDashboardCustomization(dashboardDTO);
      }

      /// <summary>
      /// Same SID and role lookup as the dashboard list methods, forwarded together with the
      /// dashboard id.
      /// </summary>
      public ReportTypeDTO[] GetDashboardCustomizationsReportTypesWithSavedReportsRelated(int idDashboard)
      {
         var sid = TormeVan.Security.SelrifenIdentity.GetUserSid();
         var role = CommonUI.ClientExecutorHolder.Holder.Client.GetMostPrivilegedRoleForCurrentUser().ToString();
         return ServerClient.GetDashboardCustomizationsReportTypesWithSavedReportsRelated(sid, role, idDashboard);
      }

      public void SetDashboardEmailingSchedule(global::Entities.DashboardEmailingSchedule dashboardEmailingSchedule)
      {
         ServerClient.SetDashboardEmailingSchedule(dashboardEmailingSchedule);
      }

      public global::Entities.Reports.Report[] GetReportListByReportTypeId(int reportTypeId)
      {
         return ServerClient.GetReportListByReportTypeId(reportTypeId);
      }

      public global::Entities.Reports.Report[] GetReportDerivedTypes()
      {
         return ServerClient.GetReportDerivedTypes();
      }

      public global::Entities.Reports.Report[] GetReportListByDashboardName(string name)
      {
         return ServerClient.GetReportListByDashboardName(name);
      }

      /// <summary>
      /// Serves reports by GUID through CacheManager under "GetReportByGUID" plus the GUID in N
      /// format. With forceCacheUpdate, the server is asked directly and the result is stored with
      /// Insert under that key before being returned, so later non-forced calls for this GUID read
      /// the refreshed entry.
      /// </summary>
      public global::Entities.Reports.Report GetReportByGUID(System.Guid reportGUID, bool forceCacheUpdate = false)
      {
         var key = "GetReportByGUID" + reportGUID.ToString("N");

         if (forceCacheUpdate)
         {
            var forcedUpdatedReport = ServerClient.GetReportByGUID(reportGUID);
            CommonUI.CacheManager.Insert(key, forcedUpdatedReport);
            return forcedUpdatedReport;
         }

         return CommonUI.CacheManager.GetOrAdd(key, () =>
         {
            return ServerClient.GetReportByGUID(reportGUID);
         });
      }


      /// <summary>
      /// The server call is the factory for CacheManager.GetOrAdd under "GetReportById" plus the
      /// id, e.g. "GetReportById42".
      /// </summary>
      public global::Entities.Reports.Report GetReportById(int reportId)
      {
         return CommonUI.CacheManager.GetOrAdd("GetReportById" + reportId.ToString(), () =>
         {
            return ServerClient.GetReportById(reportId);
         });
      }

      public global::Entities.Reports.ReportBaseType[] GetAllReportBaseTypes()
      {
         return ServerClient.GetAllReportBaseTypes();
      }

      /// <summary>
      /// Cached the same way as GetReportById, e.g. under "GetReportBaseTypeById7" for id 7.
      /// </summary>
      public global::Entities.Reports.ReportBaseType GetReportBaseTypeById(int reportBaseTypeId)
      {
         return CommonUI.CacheManager.GetOrAdd("GetReportBaseTypeById" + reportBaseTypeId.ToString(), () =>
         {
            return ServerClient.GetReportBaseTypeById(reportBaseTypeId);
         });
      }

      /// <summary>
      /// Unlike the by-id lookup above, this goes to the server on every call.
      /// </summary>
      public global::Entities.Reports.ReportBaseType GetReportBaseTypeByGUID(Guid reportGUID)
      {
         return ServerClient.GetReportBaseTypeByGUID(reportGUID);
      }

      /// <summary>
      /// Report data is not cached here, unlike the report definitions above; each call reaches the
      /// server.
      /// </summary>
      public AppServer.DataContracts.ReportData GetReportData(Guid reportGUID, Dictionary<string, global::Entities.QueryCriteriaItem> criteria)
      {
         return ServerClient.GetReportData(reportGUID, criteria);
      }

      public Dictionary<string, QueryCriteriaItem> GetReportCriteriaDates(Guid reportGUID, Dictionary<string, global::Entities.QueryCriteriaItem> criteria)
      {
         return ServerClient.GetReportCriteriaDates(reportGUID, criteria);
      }

      public global::Entities.Reports.AdditionalInfoExportReport GetAdditionalInfoExportReport(global::Entities.Reports.SavedReport sr, bool loadReportData)
      {
         return ServerClient.GetAdditionalInfoExportReport(sr, loadReportData);
      }

      public String GetHighChartsData(global::Entities.Reports.SavedReport savedReport)
      {
         return ServerClient.GetHighChartsData(savedReport);
      }

      public DataSet TransformBarDataSet(DataSet unprocessedData, Guid reportGuid, Dictionary<string, global::Entities.QueryCriteriaItem> criteria)
      {
         return ServerClient.TransformBarDataSet(unprocessedData, reportGuid, criteria);
      }

      public AppServer.DataContracts.ReportGroups GetReportGroups(Guid reportGUID, Dictionary<string, global::Entities.QueryCriteriaItem> criteria)
      {
         return ServerClient.GetReportGroups(reportGUID, criteria);
      }

      public Dictionary<int, String> GetErrorSets()
      {
         return ServerClient.GetErrorSets();
      }

      public Dictionary<string, QueryCriteriaItem> ProcessCriteria(Guid reportGuid, Dictionary<string, QueryCriteriaItem> criteria)
      {
         return ServerClient.ProcessCriteria(reportGuid, criteria);
      }

      public Dictionary<int, String> GetUserErrorCategories()
      {
         return ServerClient.GetUserErrorCategories();
      }

      public Dictionary<int, KeyValuePair<int, String>[]> GetUserErrorMappings()
      {
         return ServerClient.GetUserErrorMappings();
      }

      public void UpdateUserErrorCategory(int categoryId, String categoryName)
      {
         ServerClient.UpdateUserErrorCategory(categoryId, categoryName);
      }

      public void DeleteUserErrorMapping(int categoryId, int productId, string errorCode)
      {
         ServerClient.DeleteUserErrorMapping(categoryId, productId, errorCode);
      }

      public void UpdateUserErrorMapping(int categoryId,
                                          int newProductId, int? oldProductId,
                                          string newErrorCode, string oldErrorCode)
      {
         ServerClient.UpdateUserErrorMapping(categoryId, newProductId, oldProductId,
                                             newErrorCode, oldErrorCode);
      }

      public int[] GetReportAnnotations(Guid cacheGuid)
      {
         return ServerClient.GetReportAnnotations(cacheGuid);
      }

      public string[] GetReportSlaImpacts(Guid cacheGuid)
      {
         return ServerClient.GetReportSlaImpacts(cacheGuid);
      }

      public void AddSavedReportToFavorites(int savedReportId)
      {
         ServerClient.AddSavedReportToFavorites(savedReportId);
      }

      public void RemoveSavedReportFromFavorites(int savedReportId)
      {
         ServerClient.RemoveSavedReportFromFavorites(savedReportId);
      }

      public bool IsSavedReportFavorite(int savedReportId)
      {
         return ServerClient.IsSavedReportFavorite(savedReportId);
      }

      public global::Entities.Reports.FavoriteSavedReportDto[] GetAllFavoritesSavedReports()
      {
         return ServerClient.GetAllFavoritesSavedReports();
      }

      public global::Entities.Reports.SavedReportRaw[] GetSavedReportsByTypeGUID(Guid reportderivedtype_guid)
      {
         return ServerClient.GetSavedReportsByTypeGUID(reportderivedtype_guid);
      }

      public global::Entities.Reports.SavedReportRaw[] GetAllCustomTabularSavedReports()
      {
         return ServerClient.GetAllCustomTabularSavedReports();
      }

      public global::Entities.Reports.SavedReportRaw[] GetAllSavedReports()
      {
         return ServerClient.GetAllSavedReports();
      }

      public global::Entities.Reports.SavedReportRaw[] GetAllPublicSavedReports()
      {
         return ServerClient.GetAllPublicSavedReports();
      }

      public global::Entities.Reports.SavedReport[] GetAllV54SavedReports()
      {
         return ServerClient.GetAllV54SavedReports();
      }

      public void UpdateV54SavedReports(global::Entities.Reports.SavedReport[] savedReports)
      {
         this.ServerClient.UpdateV54SavedReports(savedReports);
      }

      public void UpdateSavedReports(global::Entities.Reports.SavedReportRaw[] savedReportsRaw)
      {
         this.ServerClient.UpdateSavedReports(savedReportsRaw);
      }

      public global::Entities.Reports.SavedReport[] GetAllSavedReportsForZUser(int user_id)
      {
         return ServerClient.GetAllSavedReportsForZUser(user_id);
      }

      public global::Entities.Reports.SavedReport[] GetAllSavedReportsByReportSetId(int reportset_id)
      {
         return ServerClient.GetAllSavedReportsByReportSetId(reportset_id);
      }

      public global::Entities.Reports.SavedReport[] GetAllV54SavedReportsByReportSetId(int reportset_id)
      {
         return ServerClient.GetAllV54SavedReportsByReportSetId(reportset_id);
      }

      public global::Entities.Reports.ReportSet[] GetAllReportSetsForZUser(int user_id)
      {
         return ServerClient.GetAllReportSetsForZUser(user_id);
      }

      public global::Entities.Reports.ReportSet GetReportSetById(int reportset_id)
      {
         return ServerClient.GetReportSetById(reportset_id);
      }

      public global::Entities.Reports.CachedReport[] GetCachedReportInstances(int savedreport_id)
      {
         return ServerClient.GetCachedReportInstances(savedreport_id);
      }
      public void AddSavedReportCacheEntry(int savedreport_id, string cacheFileName)
      {
         ServerClient.AddSavedReportCacheEntry(savedreport_id, cacheFileName);
      }


      public global::Entities.Reports.SavedReportRaw[] GetSavedReportsByType(int reportderivedtype_id)
      {
         return ServerClient.GetSavedReportsByType(reportderivedtype_id);
      }

      public KeyValuePair<int, global::Common.Enums.EDBResult> SaveReport(global::Entities.Reports.SavedReport newReport, bool overwrite)
      {
         return ServerClient.SaveReport(newReport, overwrite);
      }

      public global::Common.Enums.EDBResult RenameReport(int savedReportId, string newReportName, string newReportDescription)
      {
         return ServerClient.RenameSavedReport(savedReportId, newReportName, newReportDescription);
      }

      public void SetGlobalReportAsDefault(int savedReportId)
      {
         ServerClient.SetGlobalReportAsDefault(savedReportId);
      }

      public void SetPrivateReportAsDefault(int savedReportId)
      {
         ServerClient.SetPrivateReportAsDefault(savedReportId);
      }

      #region Report Criteria

      /// <summary>
      /// scopingCriteria is optional and defaults to null, which is forwarded to the server as it
      /// is.
      /// </summary>
      public LookupItem[] GetCriteriaLookupItems(string criteriaName, string qualifier, string filter, Dictionary<string, global::Entities.QueryCriteriaItem> scopingCriteria = null)
      {
         return ServerClient.GetCriteriaLookupItems(criteriaName, qualifier, filter, scopingCriteria);
      }

      public string[] GetCriteriaQualifiers(string criteriaName)
      {
         return ServerClient.GetCriteriaQualifiers(criteriaName);
      }

      #endregion

      public global::Entities.Reports.SavedReport GetSavedReportById(int savedreport_id)
      {
         return ServerClient.GetSavedReportById(savedreport_id);
      }

      public global::Entities.Reports.SavedReport GetSavedReportByCommandObjectId(int commandobject_id)
      {
         return ServerClient.GetSavedReportByCommandObjectId(commandobject_id);
      }    

      public global::Entities.Reports.SavedReport GetSavedV54ReportById(int savedreport_id)
      {
         return ServerClient.GetSavedReportById(savedreport_id);
      }

      public global::Entities.Reports.SavedReportRaw GetSavedReportRawById(int savedreport_id)
      {
         return ServerClient.GetSavedReportRawById(savedreport_id);
      }

      /// <summary>
      /// params lets callers pass single ids, e.g. DeleteSavedReports(5), as well as an array.
      /// </summary>
      public global::Common.Enums.EDBResult DeleteSavedReports(params int[] savedreport_ids)
      {
         return ServerClient.DeleteSavedReports(savedreport_ids);
      }

      public global::Entities.Reports.SavedReport GetSavedReportByName(string savedreport_name, int derivedreport_id)
      {
         return ServerClient.GetSavedReportByName(savedreport_name, derivedreport_id);
      }

      public global::Entities.Reports.SavedReport GetLastSavedReportByTypeGUID(Guid reportderivedtype_guid)
      {
         return ServerClient.GetLastSavedReportByTypeGUID(reportderivedtype_guid);
      }

      public global::Entities.Reports.CustomReportTypeRaw[] GetCustomReportTypesList()
      {
         return ServerClient.GetCustomReportTypesList();
      }

      /// <summary>
      /// Fetches a custom report type. When its customreporttype_sum_columns holds XML, that XML is
      /// replaced with a comma-separated list of the first attribute value of each child of
      /// root/AdditionalSettings/ColumnsSettings. For example,
      /// &lt;root&gt;&lt;AdditionalSettings&gt;&lt;ColumnsSettings&gt;&lt;c n="Size"/&gt;&lt;c
      /// n="Files"/&gt;&lt;/ColumnsSettings&gt;&lt;/AdditionalSettings&gt;&lt;/root&gt; becomes
      /// "Size,Files". A null or empty field is left as it is.
      /// </summary>
      public global::Entities.Reports.CustomReportType GetCustomReportTypeById(int customreporttype_id)
      {
         var result = ServerClient.GetCustomReportTypeById(customreporttype_id);
         if (!string.IsNullOrEmpty(result.customreporttype_sum_columns))
         {
            List<string> items = new List<string>();
            string s = "";

            XmlDocument doc = new XmlDocument();
            // The field must be well-formed XML that contains the ColumnsSettings path, and each
            // child node must be an element with at least one attribute; otherwise LoadXml, the
            // ChildNodes access or the attribute index throws.
            doc.LoadXml(result.customreporttype_sum_columns);
            XmlNodeList xnList = doc.SelectSingleNode("root/AdditionalSettings/ColumnsSettings").ChildNodes;
            if (xnList != null)
            {
               foreach (var item in xnList)
               {
                  // Attributes[0] takes whichever attribute comes first on the element, whatever
                  // its name.
                  XmlAttribute attr = ((XmlNode)item).Attributes[0];
                  items.Add(attr.Value);
               }

               s = String.Join(",", items);
            }
            // A ColumnsSettings node with no children yields an empty string here.
            result.customreporttype_sum_columns = s;
         }
         return result;
      }

      public global::Common.Enums.EDBResult DeleteCustomReportTypes(params int[] customreporttype_ids)
      {
         return ServerClient.DeleteCustomReportTypes(customreporttype_ids);
      }

      public KeyValuePair<int, global::Common.Enums.EDBResult> SaveCustomReportType(global::Entities.Reports.CustomReportType newReport, bool overwrite)
      {
         return ServerClient.SaveCustomReportType(newReport, overwrite);
      }

      public int ReAssignSaveReportsOwner(int[] savedReportIds, int webUserId, int? accessSettings)
      {
         return ServerClient.ReAssignSaveReportsOwner(savedReportIds, webUserId, accessSettings);
      }

      public global::Entities.Group.UserEntity[] GetUserList()
      {
         return this.ServerClient.GetUserList();
      }

      /// <summary>
      /// Unlike the MailReportDetailed variants below, this returns nothing and registers no page
      /// script.
      /// </summary>
      public void MailReport(Guid reportGUID, Dictionary<string, global::Entities.QueryCriteriaItem> criteria, string fileTypes, bool includeCriteria, bool includeReportDescription, string reportDescription, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, params string[] addressees)
      {
         ServerClient.MailReport(reportGUID, criteria, fileTypes, includeCriteria, includeReportDescription, reportDescription, includeReportURL, zipFilesWhenSizeOver, addressees);
      }

      public void MailTestEmailMessage(string mailServerName, string subject, string port, string accountName, string password, string messageBody, string fromEmail, string fromName, bool requireSSL, bool startTLS, bool sendAnon, string toAddress, int authType, string tenantId, string clientId, string clientSecret)
      {
         ServerClient.MailTestEmailMessage(mailServerName, subject, port, accountName, password, messageBody, fromEmail, fromName, requireSSL, startTLS, sendAnon, toAddress, authType, tenantId, clientId, clientSecret);
      }

      /// <summary>
      /// Server call first, then RegisterCllback with the returned guid, which is also handed back
      /// to the caller.
      /// </summary>
      public Guid MailReportDetailed(Guid reportGUID, Dictionary<string, global::Entities.QueryCriteriaItem> criteria, string reportName, string subject, string messageBody, string fileTypes, bool includeCriteria, bool includeReportDescription, string reportDescription, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, params string[] addressees)
      {
         var guid = ServerClient.MailReportDetailed(reportGUID, criteria, reportName, subject, messageBody, fileTypes, includeCriteria, includeReportDescription, reportDescription, includeReportURL, zipFilesWhenSizeOver, addressees);
         RegisterCllback(guid);
         return guid;
      }

      /// <summary>
      /// Same mail-then-register pattern, with a second report GUID and its own criteria sent
      /// alongside the main ones.
      /// </summary>
      public Guid MailReportDetailedWithDetails(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria, string reportName, Guid reportDetailGuid, Dictionary<string, QueryCriteriaItem> criteriaDetail, string subject, string messageBody, string fileTypes, bool includeCriteria, bool includeReportDescription, string reportDescription, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, params string[] addressees)
      {
         var guid = ServerClient.MailReportDetailedWithDetails(reportGUID, criteria, reportName, reportDetailGuid, criteriaDetail, subject, messageBody, fileTypes, includeCriteria, includeReportDescription, reportDescription, includeReportURL, zipFilesWhenSizeOver, addressees);
         RegisterCllback(guid);
         return guid;
      }

      /// <summary>
      /// Same mail-then-register pattern for a saved report identified by id.
      /// </summary>
      public Guid MailSavedReport(int savedReportId, string mailedReportName, string fileTypes, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, string[] addressees)
      {
         var guid = ServerClient.MailSavedReport(savedReportId, mailedReportName, fileTypes, includeReportURL, zipFilesWhenSizeOver, addressees);
         RegisterCllback(guid);
         return guid;
      }

      /// <summary>
      /// Same as MailSavedReport, with an explicit subject and body.
      /// </summary>
      public Guid MailSavedReportWithSubject(int savedReportId, string mailedReportName, string subject, string body, string fileTypes, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, string[] addressees)
      {
         var guid = ServerClient.MailSavedReportWithSubject(savedReportId, mailedReportName, subject, body, fileTypes, includeReportURL, zipFilesWhenSizeOver, addressees);
         RegisterCllback(guid);
         return guid;
      }

      public System.TimeZoneInfo GetTimeZoneInfoById(int timezoneId)
      {
         return ServerClient.GetTimeZoneInfoById(timezoneId);
      }

      public SavedReport GetSavedReportByGuid(Guid savedreport_guid)
      {
         return ServerClient.GetSavedReportByGuid(savedreport_guid);
      }

      public global::BLL.ReportExp.EnumExportProviderConfiguration GetConfigurationProvider(bool exportEnabled, bool exportProviderEnabled)
      {
         return ServerClient.GetConfigurationProvider(exportEnabled, exportProviderEnabled);
      }

      public SavedReport GetDefaultSavedReportByTypeGUID(Guid reportderivedtype_guid)
      {
         return ServerClient.GetDefaultSavedReportByTypeGUID(reportderivedtype_guid);
      }

      public SavedReport GetDefaultTemplateByDerivedTypeGUID(Guid reportderivedtype_guid)
      {
         return ServerClient.GetDefaultTemplateByDerivedTypeGUID(reportderivedtype_guid);
      }

      public EDBResult SetEmailingSchedule(EmailingSchedule emailingSchedule)
      {
         return ServerClient.SetEmailingSchedule(emailingSchedule);
      }

		/// <summary>
		/// When requestId is omitted, -1 is forwarded as the default.
		/// </summary>
		public void MailScheduledObject(int commandObjectId, int requestId = -1)
      {
         ServerClient.MailScheduledObject(commandObjectId, requestId);
      }

      public EmailingSchedule GetEmailingSchedule(int emailedObjectCommandObjectId)
      {
         return ServerClient.GetEmailingSchedule(emailedObjectCommandObjectId);
      }

      public EmailingSchedule[] GetEmailingScheduleList(int reportDerivedTypeId)
      {
         return ServerClient.GetEmailingScheduleList(reportDerivedTypeId);
      }

      public EmailingSchedule[] GetDashboardEmailingScheduleList(int commandObjectId)
      {
         return ServerClient.GetDashboardEmailingScheduleList(commandObjectId);
      }

      public EmailingSchedule[] GetEmailingScheduleDetails(int commandObjectId)
      {
         return ServerClient.GetEmailingScheduleDetails(commandObjectId);
      }

      public void DeleteEmailingSchedule(int commandObjectId)
      {
         ServerClient.DeleteEmailingSchedule(commandObjectId);
      }

      public void RunScheduledReport(int commandObjectId)
      {
         ServerClient.RunScheduledReport(commandObjectId);
      }

      public void UpdateDefaultUNCPathForSchedule(string uncPath)
      {
         ServerClient.UpdateDefaultUNCPathForSchedule(uncPath);
      }

      public string ExportScheduleObject(int commandObjectId, int? requestId)
      {
         return ServerClient.ExportScheduleObject(commandObjectId, requestId);
      }

      public string UNCExportSingleReport(int savedReportId, string savedReportName, string fileTypes, string uncpath, int saveOption, int? requestId)
      {
         return ServerClient.UNCExportSingleReport(savedReportId, savedReportName, fileTypes, uncpath, saveOption, requestId);
      }

      public string UNCExportDashboard(string dashboardViewName, string fileTypes, string uncpath, int saveOption, int? requestId)
      {
         return ServerClient.UNCExportDashboard(dashboardViewName, fileTypes, uncpath, saveOption, requestId);
      }

      public String TestExport(String uncpath, String domain, String username, String password)
      {
         return this.ServerClient.TestExport(uncpath, domain, username, password);
      }
      public Guid AddAnnotation(Annotation annt, int[] clientIds, long[] backupIds)
      {
         return ServerClient.AddAnnotation(annt, clientIds, backupIds);
      }

      public void DeleteAnnotation(int annId)
      {
         ServerClient.DeleteAnnotation(annId);
      }

      public Annotation GetAnnotationById(int annId)
      {
         return ServerClient.GetAnnotationById(annId);
      }


      public Annotation[] GetAnnotationsByClientIdAndDateRange(int[] clientIds, DateTime startDate, DateTime endDate, int? timeZoneId)
      {
         return ServerClient.GetAnnotationsByClientIdAndDateRange(clientIds, startDate, endDate, timeZoneId);
      }

      public void SetDashboardCustomizationSettings(DashboardCustomization settings, DashboardMetadata[] dmlist, bool applyToMe, string[] groups, bool resetUserSettings, bool overwriteAllPersonalSettings)
      {
         ServerClient.SetDashboardCustomizationSettings(settings, dmlist, applyToMe, groups, resetUserSettings, overwriteAllPersonalSettings);
      }

      /// <summary>
      /// Settings reads and writes from here on go straight to the server without local caching,
      /// unlike configuration parameters, which pass through ConfigParamCache.
      /// </summary>
      public AdminCustomSqlSettings GetAdminCustomSqlSettings()
      {
         return ServerClient.GetAdminCustomSqlSettings();
      }

      public PruneSettings GetPruningSettings()
      {
         return ServerClient.GetPruningSettings();
      }

      public void SetPruningSettings(PruneSettings rps)
      {
         ServerClient.SetPruningSettings(rps);
      }

      public string GetAppServerLogPath()
      {
         return ServerClient.GetAppServerLogPath();
      }

      public string SetAppServerLogPath(string newLogPath)
      {
         return ServerClient.SetAppServerLogPath(newLogPath);
      }

      public string GetAppServerLogLevel()
      {
         return ServerClient.GetAppServerLogLevel();
      }

      public string SetAppServerLogLevel(string newLogLevel)
      {
         return ServerClient.SetAppServerLogLevel(newLogLevel);
      }

      public int GetDataCollectorUpdateMinutesBeforeTimeout()
      {
         return ServerClient.GetDataCollectorUpdateMinutesBeforeTimeout();
      }

      public int GetDataCollectorMaxChunkSize()
      {
         return ServerClient.GetDataCollectorMaxChunkSize();
      }

      public void SetDataCollectorUpdateMinutesBeforeTimeout(int updateMinutesBeforeTimeout)
      {
         ServerClient.SetDataCollectorUpdateMinutesBeforeTimeout(updateMinutesBeforeTimeout);
      }

      public void SetDataCollectorMaxChunkSizeHours(int maxChunkValueInt)
      {
         ServerClient.SetDataCollectorMaxChunkSizeHours(maxChunkValueInt);
      }

      public global::Entities.SlaSettings GetSlaZParams()
      {
			return null;
      }

      public void SetSlaZParams(global::Entities.SlaSettings settings)
      {
      }

      /// <summary>
      /// The Stream comes straight from the proxy; this method neither reads it nor closes it, so
      /// the caller owns it.
      /// </summary>
      public Stream GetSelectedDebugFiles(string[] debugFiles)
      {
         return ServerClient.GetSelectedDebugFiles(debugFiles);
      }

      public DataCollectorSettings[] GetDataCollectorZParams()
      {
         return ServerClient.GetDataCollectorZParams();
      }

      public void SetDataCollectorZParams(DataCollectorSettings[] settings)
      {
         ServerClient.SetDataCollectorZParams(settings);
      }

      public Dictionary<System.Guid, string> GetDisallowedReports(int userGroup)
      {
         return this.ServerClient.GetDisallowedReports(userGroup);
      }

      public void SetDisallowedReports(int userGroup, Dictionary<Guid, string> disallowedReports)
      {
         ServerClient.SetDisallowedReports(userGroup, disallowedReports);
      }

		public String SetEncryptionKey(string encryptionKey)
		{
			return ServerClient.SetEncryptionKey(encryptionKey);
		}

		public String GetEncryptionKey(string defaultEncryptionKey)
		{
			return ServerClient.GetEncryptionKey(defaultEncryptionKey);
		}

      public SharedReportRaw[] GetSharedReports()
      {
			return ServerClient.GetSharedReports();
      }

      /// <summary>
      /// The zone is passed by reference, so values the server sets on it come back in the caller's
      /// variable.
      /// </summary>
      public EDBResult AddZone(ref AppServer.DataContracts.Zone type)
      {
         return ServerClient.AddZone(ref type);
      }

      public void AddZonesRules(int productId, string serverName, string[] tenants)
      {
         ServerClient.AddZonesRules(productId, serverName, tenants);
      }

      public void UpdateZone(AppServer.DataContracts.Zone type)
      {
         ServerClient.UpdateZone(type);
      }

      public void DeleteZone(int id)
      {
         ServerClient.DeleteZone(id);
      }

      public AppServer.DataContracts.ZoneType GetZoneTypeByName(string name)
      {
         return ServerClient.GetZoneTypeByName(name);
      }

      public AppServer.DataContracts.Zone[] GetZonesByZoneType(int typeId, bool immediateChildrenOnly)
      {
         return ServerClient.GetZonesByZoneType(typeId, immediateChildrenOnly);
      }

      public Dictionary<string, int> GetClientCountZonesByZoneType(int typeId)
      {
         return ServerClient.GetClientCountZonesByZoneType(typeId);
      }

      public AppServer.DataContracts.Zone GetZoneById(int id)
      {
         return ServerClient.GetZoneById(id);
      }

      public AppServer.DataContracts.Zone GetZoneByName(string name)
      {
         return ServerClient.GetZoneByName(name);
      }

      public AppServer.DataContracts.Zone[] GetZonesByRuleId(int id)
      {
         return ServerClient.GetZonesByRuleId(id);
      }

      public AppServer.DataContracts.Zone[] SearchZones(string filter, int zoneTypeID)
      {
         return ServerClient.SearchZones(filter, zoneTypeID);
      }

      public String GetZoneEnforcementLevel()
      {
          return ServerClient.GetZoneEnforcementLevel();
      }

      public void SetZoneEnforcementLevel(String level)
      {
          ServerClient.SetZoneEnforcementLevel(level);
      }

      public AppServer.DataContracts.ZoneType[] GetZoneTypes()
      {
         return ServerClient.GetZoneTypes();
      }

      public void AddZoneType(AppServer.DataContracts.ZoneType type)
      {
         ServerClient.AddZoneType(type);
      }

      public void AddorUpdateAllZoneType(AppServer.DataContracts.ZoneType type, Zone[] zonesToInsert, Zone[] zonesToUpdate, int[] zonesToDelete)
      {
         ServerClient.AddorUpdateAllZoneType(type, zonesToInsert, zonesToUpdate, zonesToDelete);
      }

      public void UpdateZoneType(AppServer.DataContracts.ZoneType type)
      {
         ServerClient.UpdateZoneType(type);
      }

      public void DeleteZoneType(int id)
      {
         ServerClient.DeleteZoneType(id);
      }

      /// <summary>
      /// SLA profile methods forward directly to the proxy; none of their results is kept locally.
      /// </summary>
      public void AddSLAProfile(global::AppServer.DataContracts.SLAProfile slaProfile)
      {
         ServerClient.AddSLAProfile(slaProfile);
      }


      public AppServer.DataContracts.SLAProfile GetSLAProfileById(int id)
      {
         return ServerClient.GetSLAProfileById(id);
      }

      public AppServer.DataContracts.SLAProfile GetSLAProfileByName(string strName)
      {
         return ServerClient.GetSLAProfileByName(strName);
      }

      public AppServer.DataContracts.SLAProfile[] GetAllSLAProfiles()
      {
         return ServerClient.GetAllSLAProfiles();
      }

      public AppServer.DataContracts.SLAProfile[] GetNonArchivedSLAProfiles(string filter)
      {
         return ServerClient.GetNonArchivedSLAProfiles(filter);
      }

      public void UpdateSLAProfile(AppServer.DataContracts.SLAProfile slaProfile)
      {
         ServerClient.UpdateSLAProfile(slaProfile);
      }

      public void ArchiveSLAProfile(int id)
      {
         ServerClient.ArchiveSLAProfile(id);
      }

      public void RunSLACalculation()
      {
         ServerClient.RunSLACalculation();
      }

      public void PruneSlaDetails(DateTime pruneDate)
      {
         ServerClient.PruneSlaDetails(pruneDate);
      }

      public int GetBackupDayOffsetHour()
      {
         return ServerClient.GetBackupDayOffsetHour();
      }

      public void SetBackupDayOffsetHour(int nBackupDayOffsetHour)
      {
         ServerClient.SetBackupDayOffsetHour(nBackupDayOffsetHour);
      }

      public AppServer.DataContracts.Client[] GetAssignedClientsBySLAProfile(int id)
      {
         return ServerClient.GetAssignedClientsBySLAProfile(id);
      }

      public AppServer.DataContracts.Client GetClientById(int id)
      {
         return ServerClient.GetClientById(id);
      }

      public AppServer.DataContracts.Client[] GetClientsByClientIds(string[] clients)
      {
         return ServerClient.GetClientsByClientIds(clients);
      }

      public bool IsPriceListAssigned(int[] pricelistIds)
      {
         return ServerClient.IsPriceListAssigned(pricelistIds);
      }

      public global::Common.Enums.EDBResult DeletePriceList(int priceListId)
      {
         return ServerClient.DeletePriceList(priceListId);
      }

      public global::Common.Enums.EDBResult SavePriceList(global::Entities.PriceList pl)
      {
         return ServerClient.SavePriceList(pl);
      }

      public global::Entities.PriceList GetPriceListById(int priceListId)
      {
         return ServerClient.GetPriceListById(priceListId);
      }

      public global::Entities.PriceList[] GetAllPriceLists(string filter)
      {
         return ServerClient.GetAllPriceLists(filter);
      }

      public AppServer.DataContracts.Client[] GetClientsByPriceListId(int priceListId)
      {
         return ServerClient.GetClientsByPriceListId(priceListId);
      }

      public AppServer.DataContracts.Client[] GetClientsNotAssignedToPriceLists(string clientNamePattern)
      {
         return ServerClient.GetClientsNotAssignedToPriceLists(clientNamePattern);
      }

      public AppServer.DataContracts.Client[] GetClientsNotAssignedToSLA(string clientNamePattern)
      {
         return ServerClient.GetClientsNotAssignedToSLA(clientNamePattern);
      }

      public global::Entities.ClientZone[] GetZonesAssignedToClients(int[] clientIds)
      {
         return ServerClient.GetZonesAssignedToClients(clientIds);
      }

      public Dictionary<string, AssignedItem[]> GetItemsAssignedToClients(int[] clientIds)
      {
         return ServerClient.GetItemsAssignedToClients(clientIds);
      }

      public void SaveItemsAssignedToClients(int[] clientIds, Dictionary<string, AssignedItem[]> assignedItems, Dictionary<string, AssignedItem[]> unassignedItems)
      {
         ServerClient.SaveItemsAssignedToClients(clientIds, assignedItems, unassignedItems);
      }

      public void SetClientIgnores(ClientIgnore[] ignores)
      {
         ServerClient.SetClientIgnores(ignores);
      }

      public ClientIgnore[] GetIgnoredClientRanges(int[] clientIds)
      {
         return ServerClient.GetIgnoredClientRanges(clientIds);
      }

      public AppServer.DataContracts.ClientListSerialized GetClientsByFqZone(string fqZone)
      {
         return ServerClient.GetClientsByFqZone(fqZone);
      }

      public AppServer.DataContracts.Client[] GetClientsByZoneType(string typeName)
      {
         return ServerClient.GetClientsByZoneType(typeName);
      }

      public AppServer.DataContracts.Client[] GetClientsByNamePatternAndZone(string namePattern, int zoneID, int zoneTypeID)
      {
         return ServerClient.GetClientsByNamePatternAndZone(namePattern, zoneID, zoneTypeID);
      }

      public TargetWithIgnoreDate[] GetTargetsByClientIds(int[] clientIds)
      {
         return ServerClient.GetTargetsByClientIds(clientIds);
      }

      public TargetRenamingRule[] GetTargetRenamingRules(int[] clientIds)
      {
         return ServerClient.GetTargetRenamingRules(clientIds);
      }

      public void SetTargetRenamingRules(TargetRenamingRule[] rules)
      {
         ServerClient.SetTargetRenamingRules(rules);
      }

      public EDBResult SaveIgnoreDateForTargets(int[] targetIds, DateTime? ignoreUntilDate)
      {
         return ServerClient.SaveIgnoreDateForTargets(targetIds, ignoreUntilDate);
      }

      /// <summary>
      /// The answer comes from the server on each call and is not cached in this class.
      /// </summary>
      public bool IsAdmin()
      {
         return ServerClient.IsAdmin();
      }

      public global::Entities.Group.GroupInfo[] GetAllGroups()
      {
         return ServerClient.GetAllGroups();
      }

      public AppServer.DataContracts.UserInfo[] GetUsersByGroupName(string groupName)
      {
         return ServerClient.GetUsersByGroupName(groupName);
      }

      public void AddUsers(string groupName, AppServer.DataContracts.UserInfo[] users)
      {
         ServerClient.AddUsers(groupName, users);
      }

      public void CopyZonesBetweenUsers(string UserSidFrom, string UserSidTo)
      {
         ServerClient.CopyZonesBetweenUsers(UserSidFrom, UserSidTo);
      }
      
      public void RemoveUsers(string currentUserSid, string action, string groupName, string[] sids)
      {
         ServerClient.RemoveUsers(currentUserSid, action, groupName, sids);
      }

      public AppServer.DataContracts.UserInfo[] FindUsers(string filter, string userName, string password)
      {
         return ServerClient.FindUsers(filter, userName, password);
      }

      public string GetUserEmailFromActiveDirectory(string username, string sid)
      {
         return this.ServerClient.GetUserEmailFromActiveDirectory(username, sid);
      }

      public AppServer.DataContracts.UserInfo[] GetUsersBySIDS(string[] sids)
      {
         return ServerClient.GetUsersBySIDS(sids);
      }

      /// <summary>
      /// Looks up one user through the batch call with a one-element SID array. FirstOrDefault
      /// gives null when the server returns no match, and a null array from the server throws
      /// ArgumentNullException.
      /// </summary>
      public AppServer.DataContracts.UserInfo GetUserBySID(string sid)
      {
         return this.ServerClient.GetUsersBySIDS(new string[] { sid }).FirstOrDefault();
      }

      public AppServer.DataContracts.UserInfo GetUserBySidNoCache(string sid)
      {
         return this.ServerClient.GetUserBySidNoCache(sid);
      }

      public bool UserExistsInSelrifen(string sid)
      {
         return this.ServerClient.UserExistsInSelrifen(sid);
      }

      public bool PrincipalRecognizedInSelrifen(string sid, string logonName)
      {
         return ServerClient.PrincipalRecognizedInSelrifen(sid, logonName);
      }

      /// <summary>
      /// Resolves the current user's SID through SelrifenIdentity and looks it up with
      /// GetUserBySID, so no match also gives null here.
      /// </summary>
      public AppServer.DataContracts.UserInfo GetCurrentUserInfo()
      {
         return this.GetUserBySID(TormeVan.Security.SelrifenIdentity.GetUserSid());
      }

      public global::Common.Enums.ERole GetMostPrivilegedRoleForCurrentUser()
      {
         return ServerClient.GetMostPrivilegedRoleForCurrentUser();
      }

      public bool GetDarkModeFlagForCurrentUser()
      {
         return ServerClient.GetDarkModeFlagForCurrentUser();
      }

      public void UpdateDarkModeFlagForCurrentUser(bool darkMode)
      {
         ServerClient.UpdateDarkModeFlagForCurrentUser(darkMode);
      }

      public void UpdateUserZoneAssignment(string sid, int[] zonesIds, EUserZoneAssignmentType userZoneAssignmentType, bool removeExistingAssignments)
      {
         ServerClient.UpdateUserZoneAssignment(sid, zonesIds, userZoneAssignmentType, removeExistingAssignments);
      }

      public string[] GetVersions()
      {
         return this.ServerClient.GetVersions();
      }

      public (string, string) GetVersionsEx()
      {
         string appVersion = null;
         string dbVersion = null;

         var versions = this.ServerClient.GetVersions();
         var separatingChars = new char[] { ':' };
         foreach (var version in versions)
         {
           if (!string.IsNullOrEmpty(version))
            {
               // A count of 2 keeps any further colons inside the value, e.g. "Application
               // Version:1:2" gives "1:2".
               var parts = version.Split(separatingChars, 2);
               if (parts.Length >= 2)
               {
                  if (parts[0] == "Application Version")
                  {
                     appVersion = parts[1];
                  }
                  else if (parts[0] == "Database Version")
                  {
                     dbVersion = parts[1];
                  }
               }
            }
         }

         return (appVersion, dbVersion);
      }

      public string GetDatabaseBuildLabelString()
      {
         return ServerClient.GetDatabaseBuildLabelString();
      }

      /// <summary>
      /// The server call is the factory for CacheManager.GetOrAddAutoKey, so the license array is
      /// kept under CacheManager's own key.
      /// </summary>
      public License[] GetProductLicenses()
      {
         return CacheManager.GetOrAddAutoKey(()=> { return ServerClient.GetProductLicenses(); });
      }

      public int GetLicenseUsage()
      {
         return ServerClient.GetLicenseUsage();
      }

      public EDBResult AddProductKey(string key)
      {
         return ServerClient.AddProductKey(key);
      }

      public void DeleteProductKey(string key)
      {
         ServerClient.DeleteProductKey(key);
      }

      public void SaveSQLServerSettings(string serverName, string databaseName, bool winAuth, string login, string password, int timeout, int maxConnections)
      {
         ServerClient.SaveSQLServerSettings(serverName, databaseName, winAuth, login, password, timeout, maxConnections);
      }

      public string GetSQLServerSettings()
      {
         return ServerClient.GetSQLServerSettings();
      }


      /// <summary>
      /// MiddleTier.GetConfigParam method is used throughout the UI code, both from
      /// within this, WebUI project, and in ascx files from the SiteSpecific project.
      /// Caching of config params is done here (not in App Server as part of 
      /// BL.GetConfigParam method) because in some cases (for example, ServersProperties.ascx)
      /// name of the param is not known at the time of .ascx compilation.
      /// If the name of the param is known, you should call MiddleTier.GetConfigParam()
      /// <string,string> version of the method in order to get configparam from the cache,
      /// not from the server cache.
      /// </summary>
      public string GetConfigParam(string name, bool isEncrypted=false)
      {
         if (isEncrypted)
         {
            // Always need to reload from the server since the record can change between reads
            ConfigParamCache.Refresh(new ZParam(name, isEncrypted));
         }
         // Values come from ConfigParamCache, whose refresh method is the private
         // GetConfigParam(ZParam). The key pairs name and flag, so the same name read plain and
         // read encrypted are separate entries.
         return ConfigParamCache[new ZParam(name, isEncrypted)];
      }

		//get param by hostnodeId instead of default hostnodeId
		public String GetConfigParamForHost(string name, bool isEncrypted, int hostnodeId)
		{
			// Host-specific reads bypass ConfigParamCache and go to the server each time.
			return ServerClient.GetConfigParamForHost(name, isEncrypted, hostnodeId);
		}


      /// <summary>
      /// Refresh method given to ConfigParamCache in the constructor; it unpacks the key and asks
      /// the server for that one parameter.
      /// </summary>
      private string GetConfigParam(ZParam zparam)
      {
         return ServerClient.GetConfigParam(zparam.Name, zparam.Encrypted);
      }

      /// <summary>
      /// Fetches several parameters in one server call and writes each result into ConfigParamCache
      /// under its name and the given flag, so the cache holds them for later GetConfigParam calls.
      /// The server's dictionary itself is returned.
      /// </summary>
      public Dictionary<string, string> GetConfigParams(string[] paramNames, bool isEncrypted = false)
      {
         var list = ServerClient.GetConfigParams(paramNames, isEncrypted);

         foreach (var item in list)
         {
            // Writing through the cache indexer replaces any entry already held for that key with
            // the value just fetched.
            ConfigParamCache[new ZParam(item.Key, isEncrypted)] = item.Value;
         }

         return list;
      }

      // Cache of config params
      IDataCache<ZParam, string> ConfigParamCache { get; }

      /// <summary>
      /// Writes the new value on the server, then refreshes the matching cache entry so that later
      /// GetConfigParam reads see it. Only the entry for the given isEncrypted flag is refreshed.
      /// </summary>
      public void UpdateConfigParam(string name, string value, bool isEncrypted)
      {
         ServerClient.UpdateConfigParam(name, value, isEncrypted);

         ConfigParamCache.Refresh(new ZParam(name, isEncrypted));
      }

		public void UpdateConfigParamForHost(string name, string value, bool isEncrypted, int hostnodeId)
		{
			// The host-specific update leaves ConfigParamCache untouched.
			ServerClient.UpdateConfigParamForHost(name, value, isEncrypted, hostnodeId);
		}


		public bool IsLicensed()
      {
         return ServerClient.IsLicensed();
      }

      public bool ScheduleAwsMeteringRequest()
      {
         return ServerClient.ScheduleAwsMeteringRequest();
      }

		  public bool IsLicensedWithNonProductKey()
		{
			return ServerClient.IsLicensedWithNonProductKey();
		}

      public global::Entities.Dashboard GetDashboardByName(string name)
      {
         return ServerClient.GetDashboardByName(name);
      }

      public void AssignClientsToZone(int[] clientIds, string zoneFqName)
      {
      }

      public CallbackInfo GetCallbackInfo(System.Guid guid)
      {
         return ServerClient.GetCallbackInfo(guid);
      }


      public void CancelCallback(System.Guid operationGuid)
      {
         ServerClient.CancelCallback(operationGuid);
      }

      public void UpdateCurrentLicenseUsageCount()
      {
         ServerClient.UpdateCurrentLicenseUsageCount();
      }

      public void EmailLicenseAndUsageRollup(string filetypes, string addresses, bool includeCriteria, bool includeReportDescription, string subject, string messageBody)
      {
         ServerClient.EmailLicenseAndUsageRollup(filetypes, addresses, includeCriteria, includeReportDescription, subject, messageBody);
      }

      /// <summary>
      /// As with GetSelectedDebugFiles, the returned stream belongs to the caller to read and
      /// close.
      /// </summary>
      public Stream ExportLicenseAndUsageRollup(string filetypes)
      {
         return ServerClient.ExportLicenseAndUsageRollup(filetypes);
      }

      public bool CanRequestFeedback(string userSId)
      {
         return ServerClient.CanRequestFeedback(userSId);
      }

      public void UserDismissedFeedback(string userSId, bool delayNextPrompt)
      {
         ServerClient.UserDismissedFeedback(userSId, delayNextPrompt);
      }

      public void UserProvidedFeedback(string userSId, int score, string feedback, bool delayNextPrompt)
      {
         ServerClient.UserProvidedFeedback(userSId, score, feedback, delayNextPrompt);
      }

      public void LogHelpButtonClick(string currentReport)
      {
         ServerClient.LogHelpButtonClick(currentReport);
      }

      #endregion

      #region Rule engine

      /// <summary>
      /// Rule engine methods forward one-to-one to the proxy; none is cached here, so each call
      /// reaches the server.
      /// </summary>
      public global::Entities.Rule GetRuleById(int id)
      {
         return ServerClient.GetRuleById(id);
      }

      public global::Entities.Rule[] GetRulesByGroupId(int groupId)
      {
         return ServerClient.GetRulesByGroupId(groupId);
      }

      public Dictionary<string, object> AddRule(global::Entities.Rule rule)
      {
         return ServerClient.AddRule(rule);
      }

      public global::Common.Enums.EDBResult UpdateRule(global::Entities.Rule rule)
      {
         return ServerClient.UpdateRule(rule);
      }

      public void DeleteRules(int[] ruleIds)
      {
         ServerClient.DeleteRules(ruleIds);
      }

      public bool MoveUpRule(int[] ruleIds)
      {
         return ServerClient.MoveUpRule(ruleIds);
      }

      public bool MoveDownRule(int[] ruleIds)
      {
         return ServerClient.MoveDownRule(ruleIds);
      }

      public void MoveToRule(int[] selRuleIds, int positionEnum, int innerSelRuleId, int selGroupId)
      {
         ServerClient.MoveToRule(selRuleIds, positionEnum, innerSelRuleId, selGroupId);
      }

      public void GenerateSearchClientPattern(int ruleId)
      {
         ServerClient.GenerateSearchClientPattern(ruleId);
      }

      public void ApplyRules(string action)
      {
         ServerClient.ApplyRules(action);
      }

      public void ApplyRulesOnClients(string action, int[] clientIds)
      {
         ServerClient.ApplyRulesOnClients(action, clientIds);
      }

      public void RunScheduledActionNow(int lastRequestId, string commandType, int commandtype_id, String opType, int serviceCode, int schedulegroup_id, String dcs_name)
      {
         ServerClient.RunScheduledActionNow(lastRequestId, commandType, commandtype_id, opType, serviceCode, schedulegroup_id, dcs_name);
      }

      public bool IsReportTabularType(Guid reportGuid)
      {
        return ServerClient.IsReportTabularType(reportGuid);
      }

    public global::Entities.RuleGroup[] GetRuleGroups()
      {
         return ServerClient.GetRuleGroups();
      }

      public global::Common.Enums.EDBResult AddRuleGroup(global::Entities.RuleGroup ruleGroup)
      {
         return ServerClient.AddRuleGroup(ruleGroup);
      }

      public global::Common.Enums.EDBResult UpdateRuleGroup(global::Entities.RuleGroup ruleGroup)
      {
         return ServerClient.UpdateRuleGroup(ruleGroup);
      }

      public void DeleteRuleGroup(int[] groupIds)
      {
         ServerClient.DeleteRuleGroup(groupIds);
      }


      public global::Entities.RuleGroup[] GetRuleGroupsByIds(int[] groupIds)
      {
         return ServerClient.GetRuleGroupsByIds(groupIds);
      }

      public global::Entities.RuleGroup GetRuleGroupByEval(int evalOrder)
      {
         return ServerClient.GetRuleGroupByEval(evalOrder);
      }

      public void MoveUpRuleGroup(int[] groupIds)
      {
         ServerClient.MoveUpRuleGroup(groupIds);
      }

      public void MoveDownRuleGroup(int[] groupIds)
      {
         ServerClient.MoveDownRuleGroup(groupIds);
      }

      public void MoveToRuleGroup(int groupToMoveId, int position, int innerSelGroupId)
      {
         ServerClient.MoveToRuleGroup(groupToMoveId, position, innerSelGroupId);
      }

      /// <summary>
      /// serverGroup is passed by reference, so values the server assigns come back in the caller's
      /// variable.
      /// </summary>
      public EDBResult AddServerGroup(ref ServerGroup serverGroup)
      {
         return ServerClient.AddServerGroup(ref serverGroup);
      }

      public EDBResult UpdateServerGroup(ServerGroup serverGroup)
      {
         ServerClient.UpdateServerGroup(serverGroup);

         // The update result is not returned by the server, so EDBResult.OK is returned by default
         return EDBResult.OK;
      }

      public void DeleteServerGroups(int[] groupIds)
      {
         ServerClient.DeleteServerGroups(groupIds);
      }

      public ServerGroup[] GetServerGroupsByIds(int[] groupIds)
      {
         return ServerClient.GetServerGroupsByIds(groupIds);
      }

      public ServerGroup[] GetServerGroupList()
      {
         return ServerClient.GetServerGroupList();
      }

      //UC034 - Bulk Add Servers
      public string[] BulkAddServers(string csvContent)
      {
         return ServerClient.BulkAddServers(csvContent);
      }

      public string[] BulkAddServersCsvFile(string csvContent, bool preview)
      {
         return ServerClient.BulkAddServersCsvFile(csvContent, preview);
      }

      public string[] BatchAddRDCS(string csvContent)
      {
         return ServerClient.BatchAddRDCS(csvContent);
      }

      public string BuildCSVTemplateForBulkAddServers(String backupProductName, int? dusId)
      {
        return ServerClient.BuildCSVTemplateForBulkAddServers(backupProductName, dusId);
      }

      public int GetMaxZQueryCriteriaId()
      {
      return ServerClient.GetMaxZQueryCriteriaId();
      }

      public int AddZQueryCriteria(global::Entities.ZQueryCriteria[] zqcs)
      {
         return ServerClient.AddZQueryCriteria(zqcs);
      }

      public global::Entities.ZQueryCriteria[] GetZQueryCriteriaSetById(int zqcsId)
      {
         return ServerClient.GetZQueryCriteriaSetById(zqcsId);
      }

      public void DeleteZQueryCriteriaSet(int zqcsId)
      {
         ServerClient.DeleteZQueryCriteriaSet(zqcsId);
      }

      public Dictionary<string, QueryCriteriaItem> GetRuleCriteria(int id)
      {
         return ServerClient.GetRuleCriteria(id);
      }

      public int AddRuleCriteria(Dictionary<string, QueryCriteriaItem> criteria)
      {
         return ServerClient.AddRuleCriteria(criteria);
      }

      public void UpdateRuleCriteria(int id, Dictionary<string, QueryCriteriaItem> criteria)
      {
         ServerClient.UpdateRuleCriteria(id, criteria);
      }

      public void DeleteRuleCriteria(int id)
      {
         ServerClient.DeleteRuleCriteria(id);
      }

      public string CriteriaToXml(Dictionary<string, QueryCriteriaItem> critieraDict)
      {
         return ServerClient.CriteriaToXML(critieraDict);
      }
      #endregion Rule engine

      #region Rule engine zone methods

      /// <summary>
      /// Rule zone methods likewise forward directly; criteria dictionaries go to the server
      /// unchanged.
      /// </summary>
      public global::Entities.RuleZone[] GetRuleZones(int ruleId)
      {
         return ServerClient.GetRuleZones(ruleId);
      }

      public void AddRuleZones(global::Entities.RuleZone[] ruleZones)
      {
         ServerClient.AddRuleZones(ruleZones);
      }

      public void DeleteRuleZones(int ruleId)
      {
         ServerClient.DeleteRuleZones(ruleId);
      }

      public Dictionary<string, QueryCriteriaItem> GetRuleZoneCriteria(int ruleId)
      {
         return ServerClient.GetRuleZoneCriteria(ruleId);
      }

      public void AddRuleZoneCriteria(int ruleId, Dictionary<string, QueryCriteriaItem> criteria)
      {
         ServerClient.AddRuleZoneCriteria(ruleId, criteria);
      }

      public void DeleteRuleZoneCriteria(int ruleId)
      {
         ServerClient.DeleteRuleZoneCriteria(ruleId);
      }

      #endregion Rule engine zone methods


      #region Users and roles

      public global::Common.Enums.EDBResult AddNonDomainUser(global::Entities.Group.ZUserEntity nonDomainUser)
      {
         return ServerClient.AddNonDomainUser(nonDomainUser);
      }

      public ZUserInfo FindNonDomainUser(string userName)
      {
         return ServerClient.FindNonDomainUser(userName);
      }

      public ZUserInfo FindNonDomainUserByUserId(int user_id)
      {
         return ServerClient.FindNonDomainUserByUserId(user_id);
      }

      public void UpdateNonDomainUser(global::Entities.Group.ZUserEntity nonDomainUser)
      {
         ServerClient.UpdateNonDomainUser(nonDomainUser);
      }

      public void DeleteNonDomainUser(int userId, String userName)
      {
         ServerClient.DeleteNonDomainUser(userId, userName);
      }

      public EDBResult DeleteNonDomainUsers(int[] userIds)
      {
         return ServerClient.DeleteNonDomainUsers(userIds);
      }

      public int LoginNonDomainUser(string userName, string password)
      {
         return ServerClient.LoginNonDomainUser(userName, password);
      }

      public EDBResult AssignUsersToRole(int roleId, int[] userIds)
      {
         return ServerClient.AssignUsersToRole(roleId, userIds);
      }

      public EDBResult UnassignUsersFromRole(int roleId, int[] userIds)
      {
         return ServerClient.UnassignUsersFromRole(roleId, userIds);
      }

      public EDBResult UpdateZUserZoneAssignment(int user_id, int[] zonesIds)
      {
         return ServerClient.UpdateZUserZoneAssignment(user_id, zonesIds);
      }

      // Sharepoint
      public global::Entities.ResponseDefault SharepointApiBLLValidateLogin(global::BLL.ReportExp.API.DTO.LoginDTO dto)
      {
         return ServerClient.SharepointApiBLLValidateLogin(dto);
      }

      public global::BLL.ReportExp.API.DTO.SiteDTO[] SharepointApiBLLGetSites(global::BLL.ReportExp.API.DTO.LoginDTO dto)
      {
         return ServerClient.SharepointApiBLLGetSites(dto);
      }

      public global::BLL.ReportExp.API.DTO.DriverDTO[] SharepointApiBLLGetDrivers(global::BLL.ReportExp.API.DTO.LoginDTO dto, string siteId)
      {
         return ServerClient.SharepointApiBLLGetDrivers(dto, siteId);
      }

      public global::BLL.ReportExp.API.DTO.ItemDTO[] SharepointApiBLLGetDriverFolders(global::BLL.ReportExp.API.DTO.LoginDTO dto, string driverId, string folderPath)
      {
         return ServerClient.SharepointApiBLLGetDriverFolders(dto, driverId, folderPath);
      }

      public global::BLL.ReportExp.API.DTO.FolderLinkResponse SharepointApiBLLGetFolderLink(global::BLL.ReportExp.API.DTO.LoginDTO dto, string driverId, string folderPath)
      {
         return ServerClient.SharepointApiBLLGetFolderLink(dto, driverId, folderPath);
      }

      public bool IsUncPathLoginConfigured()
      {
         return ServerClient.IsUncPathLoginConfigured();
      }

      public global::Entities.Owner GetOwnerById(int id)
      {
         return ServerClient.GetOwnerById(id);
      }

      public global::Entities.Owner[] GetOwners()
      {
         return ServerClient.GetOwners();
      }

      public global::Entities.Group.ZRoleEntity[] GetZRoles()
      {
         return ServerClient.GetZRoles();
      }

      public global::Entities.Group.ZRoleEntity[] GetZRolesAssignedToUser(int userId)
      {
         return ServerClient.GetZRolesAssignedToUser(userId);
      }
      public global::Common.Enums.EDBResult AddZRole(global::Entities.Group.ZRoleEntity zRole)
      {
         return ServerClient.AddZRole(zRole);
      }

      public global::Common.Enums.EDBResult UpdateZRole(global::Entities.Group.ZRoleEntity zRole)
      {
         return ServerClient.UpdateZRole(zRole);
      }

      public global::Common.Enums.EDBResult DeleteZRole(int[] roleIds)
      {
         return ServerClient.DeleteZRole(roleIds);
      }
      public global::Common.Enums.EDBResult AssignReportSetsToRoles(int[] roleIds, int[] reportSetIds)
      {
         return ServerClient.AssignReportSetsToRoles(roleIds, reportSetIds);
      }

      public global::Common.Enums.EDBResult AssignSavedReportToQualifiers(int[] qualifierIds, int[] savedReportIds)
      {
         return EDBResult.OK;
      }


      public global::Common.Enums.EDBResult UnassignReportSetsFromRoles(int[] roleIds, int[] reportSetIds)
      {
         return ServerClient.UnassignReportSetsFromRoles(roleIds, reportSetIds);
      }

      public global::Entities.Group.ZReportSetEntity[] GetZReportSets()
      {
         return ServerClient.GetZReportSets();
      }

      public global::Entities.Group.ZReportSetEntity[] GetZReportSetsAssignedToRole(int roleId)
      {
         return ServerClient.GetZReportSetsAssignedToRole(roleId);
      }

      public global::Common.Enums.EDBResult AddZReportSet(global::Entities.Group.ZReportSetEntity zReportSet)
      {
         return ServerClient.AddZReportSet(zReportSet);
      }

      public global::Common.Enums.EDBResult UpdateZReportSet(global::Entities.Group.ZReportSetEntity zReportSet)
      {
         return ServerClient.UpdateZReportSet(zReportSet);
      }

      public global::Common.Enums.EDBResult DeleteZReportSet(int[] reportSetIds)
      {
         return ServerClient.DeleteZReportSet(reportSetIds);
      }

      public global::Common.Enums.EDBResult AssignSavedReportsToReportSets(int[] reportSetIds, int[] savedReportIds)
      {
         return ServerClient.AssignSavedReportsToReportSets(reportSetIds, savedReportIds);
      }

      public global::Common.Enums.EDBResult AssignV54SavedReportsToReportSets(int[] reportSetIds, int[] savedReportIds)
      {
         return ServerClient.AssignV54SavedReportsToReportSets(reportSetIds, savedReportIds);
      }

      public global::Common.Enums.EDBResult UnassignSavedReportsFromReportSets(int[] reportSetIds, int[] savedReportIds)
      {
         return ServerClient.UnassignSavedReportsFromReportSets(reportSetIds, savedReportIds);
      }

      public global::Common.Enums.EDBResult UnassignV54SavedReportsFromReportSets(int[] reportSetIds, int[] savedReportIds)
      {
         return ServerClient.UnassignV54SavedReportsFromReportSets(reportSetIds, savedReportIds);
      }

      public global::Common.Enums.EDBResult AssignV54SavedReportToQualifier(int qualifierId, int[] savedReportIds)
      {
         return ServerClient.AssignV54SavedReportToQualifier(qualifierId, savedReportIds);
      }

      public global::Common.Enums.EDBResult AssignV20SavedReportToQualifier(int qualifierId, int[] savedReportIds)
      {
         return ServerClient.AssignV20SavedReportToQualifier(qualifierId, savedReportIds);
      }


      #endregion

      #region "Report Tweaks"


      /// <summary>
      /// Copies the caller's column list into new ColumnInfo objects that carry only DataType,
      /// Name, InUse and Ordinal, then sends them as an array together with the metadata, view
      /// state, grouping and criteria. A null columnList throws NullReferenceException in the copy
      /// step.
      /// </summary>
      public string PopulateDynamicColumns(string sharedMetadataXml, string viewState, string groupBy, List<global::Common.ColumnInfo> columnList, Dictionary<string, QueryCriteriaItem> reportCriteria)
      {
         List<global::Common.ColumnInfo> bsColumnList = ConvertToPelroRixColumnInfo(columnList);
         global::Common.ColumnInfo[] bsColumnInfoArray = bsColumnList != null ? bsColumnList.ToArray() : null;
         return ServerClient.PopulateDynamicColumns(sharedMetadataXml, viewState, groupBy, bsColumnInfoArray, reportCriteria);
      }

      /// <summary>
      /// Builds a new list holding one new ColumnInfo per input column, in the same order.
      /// Properties other than the four copied keep their defaults, and the caller's objects are
      /// neither sent nor changed.
      /// </summary>
      private List<global::Common.ColumnInfo> ConvertToPelroRixColumnInfo(List<global::Common.ColumnInfo> columnList)
      {
         List<global::Common.ColumnInfo> bsColumnList = new List<global::Common.ColumnInfo>();
         foreach (global::Common.ColumnInfo column in columnList)
         {
            global::Common.ColumnInfo bsColumn = new global::Common.ColumnInfo
            {
               DataType = column.DataType,
               Name = column.Name,
               InUse = column.InUse,
               Ordinal = column.Ordinal
            };
            bsColumnList.Add(bsColumn);
         }

         return bsColumnList;
      }

      public EDBResult SetEffectiveDDDate(serverPolicyPair[] serverPolicyPairs, System.DateTime date)
      {
         return ServerClient.SetEffectiveDDDate(serverPolicyPairs, date);
      }

      #endregion "Report Tweaks"

      #region "Save Report Data to Cube"

      public String GetReportCriteriaHTMLString(int criteriaId)
      {
         return ServerClient.GetReportCriteriaHTMLString(criteriaId);
      }

      public void SetReportDataCriteriaSavedReport(int savedreportId, Guid reportGuid, Guid operationGuid)
      {
         ServerClient.SetReportDataCriteriaSavedReport(savedreportId, reportGuid, operationGuid);
      }
      #endregion

      #region Custom Reporting
      public void SetCustomViewForReporting(string customView)
      {
         ServerClient.SetCustomViewForReporting(customView);
      }

      #endregion


      #region image replacement
      public Dictionary<string, string> GetAllActiveImages()
      {
         return ServerClient.GetAllActiveImages();
      }

      public string GetImage(string name, bool factoryDefault=false)
      {
         return ServerClient.GetImage(name, factoryDefault);
      }

      public void SetImage(string id, string base64File)
      {
         ServerClient.SetImage(id, base64File);
      }

      #endregion

      #region "Socks""

      /// <summary>
      /// Socks server and rule methods forward directly; the EDBResult returned by the add and
      /// update calls is the server's own.
      /// </summary>
      public global::Common.Enums.EDBResult AddSocksServer(global::Entities.SocksServer socksServer)
      {
         return ServerClient.AddSocksServer(socksServer);
      }

      public global::Common.Enums.EDBResult UpdateSocksServer(global::Entities.SocksServer socksServer)
      {
         return ServerClient.UpdateSocksServer(socksServer);
      }

      public global::Entities.SocksServer GetSocksServerById(int id)
      {
         return ServerClient.GetSocksServerById(id);
      }

      public global::Entities.SocksServer[] GetSocksServerList()
      {
         return ServerClient.GetSocksServerList();
      }

      public void DeleteSocksServers(int[] ids)
      {
         ServerClient.DeleteSocksServers(ids);
      }

      public global::Entities.TypeIntegrationTicketingSystem GetTypeIntegrationTicketingSystemById(int typeIntegration_id)
      {
         return ServerClient.GetTypeIntegrationTicketingSystemById(typeIntegration_id);
      }

      public global::Entities.TypeIntegrationTicketingSystem[] GetListTypeIntegrationTicketingSystem()
      {
         return ServerClient.GetListTypeIntegrationTicketingSystem();
      }

      public global::Entities.TicketingSystem.IncidentImpact[] GetIncidentImpacts(global::Entities.TicketingInstanceApiConnection snowInstance)
      {
         return ServerClient.GetIncidentImpacts(snowInstance);

      }

      public global::Entities.TicketingSystem.IncidentUrgency[] GetIncidentUrgencies(global::Entities.TicketingInstanceApiConnection snowInstance)
      {
         return ServerClient.GetIncidentUrgencies(snowInstance);
      } 
      public global::Entities.TicketingSystem.IncidentState[] GetIncidentStates(global::Entities.TicketingInstanceApiConnection snowInstance)
      {
         return ServerClient.GetIncidentStates(snowInstance);
      } 
      public global::Entities.TicketingSystem.IncidentResolutionCode[] GetIncidentResolutionCodes(global::Entities.TicketingInstanceApiConnection snowInstance)
      {
         return ServerClient.GetIncidentResolutionCodes(snowInstance);
      }

      public string TestTicketingConnection(global::Entities.TicketingInstanceApiConnection SnowInstance)
      {
         return ServerClient.TestTicketingConnection(SnowInstance);
      }

      public string TestCreateIncident(global::Entities.TicketingInstanceApiConnection SnowInstance)
      {
         return ServerClient.TestCreateIncident(SnowInstance);
      }

      public string TestCreateIncidentFromStaticFields(global::Entities.TicketingInstanceApiConnection SnowInstance, List<global::Entities.TicketingIncidentCustomField> staticCustomFields)
      {
         return ServerClient.TestCreateIncidentFromStaticFields(SnowInstance, staticCustomFields.ToArray());
      }

      public int AddTicketingInstance(global::Entities.TicketingInstanceApiConnection instance)
      {
         return ServerClient.AddTicketingInstance(instance);
      }

      public int UpdateTicketingInstance(global::Entities.TicketingInstanceApiConnection instance)
      {
         return ServerClient.UpdateTicketingInstance(instance);
      }

      public void DeleteTicketingInstances(int[] ids)
      {
         ServerClient.DeleteTicketingInstances(ids);
      }


      public global::Entities.TicketingInstanceApiConnection GetTicketingInstanceById(int ticketingInstanceId)
      {
         return ServerClient.GetTicketingInstanceById(ticketingInstanceId);
      }

      public global::Entities.TicketingInstanceApiConnection[] GetAllActiveTicketingInstances()
      {
         return ServerClient.GetAllActiveTicketingInstances();
      }


      public global::Entities.CmdbPartialClient[] GetCurrentMappedCmdbClients(int client_id)
      {
         return ServerClient.GetCurrentMappedCmdbClients(client_id);
      }

      public global::Entities.SelrifenPartialClient[] GetCurrentMappedSelrifenClients(int cmdb_client_id)
      {
         return ServerClient.GetCurrentMappedSelrifenClients(cmdb_client_id);
      }

      public global::Entities.CmdbPartialClient[] GetCmdbClientsNotMappedToSelrifenClientAndUnmapped(int client_id)
      {
         return ServerClient.GetCmdbClientsNotMappedToSelrifenClientAndUnmapped(client_id);
      }

      public global::Entities.SelrifenPartialClient[] GetSelrifenClientsNotMappedToCmdbClientAndUnmapped(int client_id)
      {
         return ServerClient.GetSelrifenClientsNotMappedToCmdbClientAndUnmapped(client_id);
      }

      public void SetCmdbToSelrifenClientMapping(int[] client_ids, int client_id)
      {
         ServerClient.SetCmdbToSelrifenClientMapping(client_ids, client_id);
      }

      public void SetSelrifenToCmdbClientMapping(int[] client_ids, int client_id)
      {
         ServerClient.SetSelrifenToCmdbClientMapping(client_ids, client_id);
      }
      public void IgnoreClientMappings(int[] clientIds, string reportGuid)
      {
         ServerClient.IgnoreClientMappings(clientIds, reportGuid);
      }
      public void RestoreClientMappings(int[] clientIds, string reportGuid)
      {
         ServerClient.RestoreClientMappings(clientIds, reportGuid);
      }




      public global::Common.Enums.EDBResult AddSocksRule(global::Entities.SocksRule socksRule)
      {
         return ServerClient.AddSocksRule(socksRule);
      }

      public global::Common.Enums.EDBResult UpdateSocksRule(global::Entities.SocksRule socksRule)
      {
         return ServerClient.UpdateSocksRule(socksRule);
      }

      public global::Entities.SocksRule GetSocksRuleById(int id)
      {
         return ServerClient.GetSocksRuleById(id);
      }

      public void DeleteSocksRules(int[] ids)
      {
         ServerClient.DeleteSocksRules(ids);
      }

      public global::Common.Enums.EDBResult AddSocksRuleGroup(global::Entities.SocksRuleGroup socksRuleGroup)
      {
         return ServerClient.AddSocksRuleGroup(socksRuleGroup);
      }

      public global::Common.Enums.EDBResult UpdateSocksRuleGroup(global::Entities.SocksRuleGroup socksRuleGroup)
      {
         return ServerClient.UpdateSocksRuleGroup(socksRuleGroup);
      }

      public global::Entities.SocksRuleGroup GetSocksRuleGroupById(int id)
      {
         return ServerClient.GetSocksRuleGroupById(id);
      }

      public global::Entities.SocksRuleGroup[] GetSocksRuleGroupList()
      {
         return ServerClient.GetSocksRuleGroupList();
      }

      public void DeleteSocksRuleGroups(int[] ids)
      {
         ServerClient.DeleteSocksRuleGroups(ids);
      }

      public void ApplyAllSocksRules()
      {
         ServerClient.ApplyAllSocksRules();
      }

      public global::Common.Enums.EDBResult SaveEmailBloc(global::Entities.EmailBloc emailBloc)
      {
         return ServerClient.SaveEmailBloc(emailBloc);
      }

      public global::Entities.EmailBloc GetEmailBlocById(int id)
      {
         return ServerClient.GetEmailBlocById(id);
      }

      /// <summary>
      /// Returns an empty list when the server refuses access with SecurityAccessDeniedException,
      /// so callers without permission see no email blocs instead of an error. Every other
      /// exception is rethrown unchanged.
      /// </summary>
      public List<global::Entities.EmailBloc> GetEmailBlocsList()
      {
         try
         {
            return ServerClient.GetEmailBlocsList().ToList();
         }
         catch (SecurityAccessDeniedException)
         {
            return new List<EmailBloc>();
         }
         catch (Exception)
         {
            throw;
         }

      }

      /// <summary>
      /// The id list is converted to an array for the call; a null list throws before anything is
      /// sent.
      /// </summary>
      public void DeleteEmailBlocs(List<int> ids)
      {
         ServerClient.DeleteEmailBlocs(ids.ToArray());
      }

      public global::Common.Enums.EDBResult AddDUSRDC(global::Entities.DUS dusRDC)
      {
         return ServerClient.AddDUSRDC(dusRDC);
      }

      public global::Common.Enums.EDBResult UpdateDUSRDC(global::Entities.DUS dusRDC)
      {
         return ServerClient.UpdateDUSRDC(dusRDC);
      }

      public global::Entities.DUS GetDUSbyHostId(int id)
      {
         return ServerClient.GetDUSByHostId(id);
      }

      public EDBResult ToggleDUSRDC(bool enable, params int[] hostIds)
      {
         return ServerClient.ToggleDUSRDC(enable, hostIds);
      }

      public EDBResult PushNotificationPackage(int hostNodeId, int packageId, DateTime startDatetime)
      {
         return ServerClient.PushNotificationPackage(hostNodeId, packageId, startDatetime);
      }

      public EDBResult CancelPackage(int packageId, int destinationHostNodeId)
      {
         return ServerClient.CancelPackage(packageId, destinationHostNodeId);
      }

      public EDBResult PushChangeRdcsStatusNotification(int destinationHostNodeId, ERemoteDcsActionType remoteDcsActionType, string userSid)
      {
         return ServerClient.PushChangeRdcsStatusNotification(destinationHostNodeId, remoteDcsActionType, userSid);
      }


      #endregion

      #region Salesforce
         public global::Entities.SalesforceAccountUsersInfo GetAccountUsersInfo()
                {
            return this.ServerClient.GetAccountUsersInfo();
                }

         public int SaveSupportTicket(SupportTicket supportTicket)
         {
            return this.ServerClient.SaveSupportTicket(supportTicket);
         }

         public void CreateCaseInSalesforce(int supportTicketId)
         {
            this.ServerClient.CreateCaseInSalesforce(supportTicketId);
         }

         public void CreateCaseInSalesforceFromEmail(int supportTicketId)
         {
            this.ServerClient.CreateCaseInSalesforceFromEmail(supportTicketId);
         }

         public void UploadSupportTicketAttachmentsToSalesforce(int supportTicketId)
         {
            this.ServerClient.UploadSupportTicketAttachmentsToSalesforce(supportTicketId);
         }

         public SupportTicket GetSupportTicketById(int supportTicketId)
         {
         return this.ServerClient.GetSupportTicketById(supportTicketId);
         }

      #endregion

      #region Tag Reporting
      public AdminTagReportEntity GetAdminTagReport()
      {
         return ServerClient.GetAdminTagReport();
      }

      public Tag GetTagById(long id)
      {
         return ServerClient.GetTagById(id);
      }

      public Tag GetTagByKey(string key)
      {
         return ServerClient.GetTagByKey(key);
      }

      /// <summary>
      /// Returns 0 when the server accepts the tag and -1 when the failure message contains
      /// "already exists". Any other failure is rethrown as a new Exception that carries the
      /// original message.
      /// </summary>
      public int AddManualTag(Tag tag)
      {
         try
         {
            ServerClient.AddManualTag(tag);
            return 0;
         }
         catch (Exception ex)
         {
            if (ex.Message.Contains("already exists"))
               return -1;
            throw new Exception(ex.Message);
         }
      }

      public void DeleteTags(int[] tagsToDelete)
      {
         ServerClient.DeleteTags(tagsToDelete);
      }

      public void UpdateTagZoning(Tag tag)
      {
         ServerClient.UpdateTagZoning(tag);
      }

      #endregion

      #region Audit Log

      /// <summary>
      /// The change list is converted to an array for the call; a null list throws before anything
      /// is sent.
      /// </summary>
      public void AddAuditLogEntry(EAuditLogActionType actionType, EAuditLogEntityType entityType, int? entityId, List<AuditLogChange> auditLogChanges)
      {
         ServerClient.AddAuditLogEntry(actionType, entityType, entityId, auditLogChanges.ToArray());
      }

      #endregion

      #region RDC Upgrade
      /// <summary>
      /// True when GetUpgradableRdcItems finds at least one host; each call repeats the version
      /// query and the DUS list fetch.
      /// </summary>
      public bool IsRdcUpgradeRequired()
      {
        return GetUpgradableRdcItems().Any();
      }

      /// <summary>
      /// Compares each candidate host's reported version with the second item of GetVersionsEx,
      /// which comes from the "Database Version" entry. It collects the hosts found behind that
      /// version or marked as upgrading.
      /// </summary>
      public List<DUS> GetUpgradableRdcItems()
      {
         // find the current app server version
         var currentVersion = GetVersionsEx().Item2.Split('.');
         var majorVersion = int.Parse(currentVersion[0]);
         var minorVersion = int.Parse(currentVersion[1]);
         var patch1Version = int.Parse(currentVersion[2]);
         var patch2Version = int.Parse(currentVersion[3]);

         // check all dus items to see if they have an older RDC version running.
         // Only check dus items that are enabled, are RDCS hosts, are started or upgrading, and
         //  have a version that is not null, empty or "not set".
         var dusList = GetDUSList().ToList().Where(d => d.IsEnabled &&
                                                   d.IsRdcHostnode &&
                                                   ("Started".Equals(d.Status, StringComparison.InvariantCultureIgnoreCase) || //RDCS' status reported by Parser (started)
                                                    "Upgrading".Equals(d.Status, StringComparison.InvariantCultureIgnoreCase)) &&
                                                   !String.IsNullOrEmpty(d.Version) &&
                                                   d.Version != "not set").ToList();
         var upgradeableList = new List<DUS>();
         foreach( var dus in dusList )
         {
            // Only the text before the first space of the host's version is parsed, so anything
            // after a space is ignored. It too needs four numeric parts, or int.Parse or the index
            // throws for the whole call.
            var dusVersion = dus.Version.Split(' ')[0].Split('.');
            var dus1 = int.Parse(dusVersion[0]);
            var dus2 = int.Parse(dusVersion[1]);
            var dus3 = int.Parse(dusVersion[2]);
            var dus4 = int.Parse(dusVersion[3]);

            if ( dus1 < majorVersion || dus2 < minorVersion || dus3 < patch1Version || dus4 < patch2Version || dus.Status == "Upgrading")
               upgradeableList.Add(dus);
         }

         return upgradeableList;
      }

      public Package GetLatestDcfuRdcPackage()
      {
         return ServerClient.GetLatestDcfuRdcPackage();
      }

      public List<Package> GetRdcUpgradePackageList()
      {
         return ServerClient.GetRdcUpgradePackageList().ToList();
      }

      public List<DcfuExchangePackage> GetDcfuExchangePackagesList()
      {
         return ServerClient.GetDcfuExchangePackagesList().ToList();
      }
      #endregion

      #region ML Stuff

      public void MLSaveUserFeedbacks(global::Entities.MachineLearning.UserFeedbackEntity[] feedbacks, string type)
      {
         ServerClient.MLSaveUserFeedbacks(feedbacks, type);
      }

      public void MLSaveUserFeedback(DateTime JobLocalDatetime, int TargetId, int LevelId, int BackupPolicyId, bool ConfidenceLevel, string type)
      {
         ServerClient.MLSaveUserFeedback(JobLocalDatetime, TargetId, LevelId, BackupPolicyId, ConfidenceLevel, type);
      }

      public void MLStorageSaveUserFeedback(DateTime Date, int ServerId, string StorageUnit, bool ConfidenceLevel)
      {
         ServerClient.MLStorageSaveUserFeedback(Date, ServerId, StorageUnit, ConfidenceLevel);
      }

      public void MLUpdateMissedBackupPrediction(long predictionId, DateTime feedbackDate)
      {
         ServerClient.MLUpdateMissedBackupPrediction(predictionId, feedbackDate);
      }

      #endregion ML
   }
}
