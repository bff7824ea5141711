using TormeVan.PelroRix;
using TormeVan.DTO;
using SharedCommon.Constants;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.IO;
using System.Configuration;
using System.Runtime.CompilerServices;

namespace TormeVan.CommonUI
{
    /// <summary>
    /// This class is used to cache items via the web cache
    /// </summary>
    public static class CacheManager
    {
        /// <summary>
        /// Fallback of one minute, used when CacheExpirationInMinutes is missing or not an integer.
        /// </summary>
        private const int _cacheExpiredFallback = 1;
        /// <summary>
        /// -1 means the setting has not been read yet. A configured value of -1 would be read again
        /// on every call.
        /// </summary>
        private static int _cacheExpired = -1;

        private static string SessionId
        {
            get
            {
                var context = HttpContext.Current;
                // Without a session, private keys get no prefix and so are shared between callers.
                if (context == null || context.Session == null)
                    return String.Empty;
                return context.Session.SessionID;
            }
        }

        /// <summary>
        /// Read once and kept for the life of the app domain, so a config change takes effect only
        /// after a restart.
        /// </summary>
        public static int CacheExpired
        {
            get
            {
                if (_cacheExpired != -1)
                    return _cacheExpired;
                int value;
                if (!int.TryParse(ConfigurationManager.AppSettings["CacheExpirationInMinutes"], out value))
                    value = _cacheExpiredFallback;
                _cacheExpired = value;
                return _cacheExpired;
            }
        }

        /// <summary>
        /// A private key is prefixed with the session id. For example, session "abc" and key "X.Y"
        /// give "abcX.Y", which is lower-cased before use.
        /// </summary>
        private static string GetScopedKey(string key, bool isPrivate = true)
        {
            return (isPrivate ? SessionId : String.Empty) + key;
        }

        public static T Get<T>(string key, bool isPrivate = true)
        {
            if (HttpContext.Current == null)
                return default(T);

            key = GetScopedKey(key, isPrivate).ToLower();
            object value = HttpContext.Current.Cache[key];
            // A stored value of another type is returned as default(T), not cast.
            return value is T ? (T)value : default(T);
        }

        /// <summary>
        /// Null values are never stored, because a null result from Get means the key is missing.
        /// </summary>
        public static void Insert(string key, object value, bool isPrivate = true)
        {
            if (value == null || HttpContext.Current == null)
                return;
            key = GetScopedKey(key, isPrivate).ToLower();
            // Absolute expiry of CacheExpired minutes from insertion, with no sliding renewal.
            HttpContext.Current.Cache.Insert(key, value, null, DateTime.Now.AddMinutes(CacheExpired), TimeSpan.Zero);
        }

        public static void Remove(string key, bool isPrivate = true)
        {
            if (HttpContext.Current == null)
                return;
            key = GetScopedKey(key, isPrivate).ToLower();
            HttpContext.Current.Cache.Remove(key);
        }

        /// <summary>
        /// Removes entries while enumerating the same cache.
        /// </summary>
        public static void Clear()
        {
            if (HttpContext.Current == null)
                return;
            Cache cache = HttpContext.Current.Cache;
            var enumerator = cache.GetEnumerator();
            while (enumerator.MoveNext())
            {
                cache.Remove(enumerator.Key.ToString());
            }
        }

        /// <summary>
        /// Return value for given key.
        /// If the value not existed in cache then call the valueFactory and add the result into cache
        /// </summary>
        /// <typeparam name="T">Return type of valueFactory as well as the return type of this function</typeparam>
        /// <param name="key"></param>
        /// <param name="isPrivate"></param>
        /// <param name="valueFactory">function used for the computation of value</param>
        /// <returns></returns>
        public static T GetOrAdd<T>(string key, Func<T> valueFactory, bool isPrivate = true)
        {
            // A cached value type equal to default (for example false or 0) is not null, so it
            // counts as a hit. A factory that returns null is called again on every request.
            T value = Get<T>(key, isPrivate);
            if (value == null || !IsCached<T>(key, isPrivate))
            {
                value = valueFactory();
                if (value != null)
                    Insert(key, value, isPrivate);
            }
            return value;
        }

        private static bool IsCached<T>(string key, bool isPrivate)
        {
            return HttpContext.Current != null
                && HttpContext.Current.Cache[GetScopedKey(key, isPrivate).ToLower()] is T;
        }

        /// <summary>
        /// GetOrAdd version which auto generate the cache key accordingly
        /// </summary>
        public static T GetOrAddAutoKey<T>(Func<T> valueFactory
                                            , bool isPrivate = true
                                            , [CallerMemberName] string callerMethod = null
                                            , [CallerFilePath] string callerFilePath = null)
        {
            string keyPrefix = Path.GetFileNameWithoutExtension(callerFilePath) ?? "UnknownType";
            return CacheManager.GetOrAdd(keyPrefix + "." + callerMethod, valueFactory, isPrivate);
        }
    }

    /// <summary>
    /// Holds the actions of the group that contains a given report, for navigating between related reports
    /// </summary>
    public class RelatedReportsNavigation
    {
        private string relatedGroup;
        private List<Action> relatedReportActions;
        private Dictionary<string, string> relatedReportDictionary = new Dictionary<string, string>();
        private int selectedIndex = -1;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { selectedIndex = value; }
        }

        public string RelatedGroup
        {
            get { return relatedGroup; }
            set { relatedGroup = value; }
        }

        public List<Action> RelatedReportActions
        {
            get { return relatedReportActions; }
            set { relatedReportActions = value; }
        }

        public Dictionary<string, string> RelatedReportDictionary
        {
            get { return relatedReportDictionary; }
            set { relatedReportDictionary = value; }
        }

        public Action CurrentAction { get; set; }

        public RelatedReportsNavigation()
        {
        }

        /// <summary>
        /// Finds the action that references the given report and collects all actions of its space
        /// </summary>
        /// <param name="ReportGUID">The report to look for</param>
        /// <param name="config">The UI configuration</param>
        /// <returns>The navigation data, or null if the report is not referenced</returns>
        public static RelatedReportsNavigation GetRelatedReportsNavigation(Guid ReportGUID, UMPConfig config)
        {
            RelatedReportsNavigation navigation = null;
            if (config != null)
            {
                List<Action> actions = new List<Action>();
                Dictionary<string, string> titles = new Dictionary<string, string>();
                int spaceIndex = -1;
                foreach (Space space in config.Spaces)
                {
                    spaceIndex++;
                    int actionIndex = -1;
                    foreach (Action action in space.Actions)
                    {
                        actionIndex++;
                        if (action.Params == null || action.Params.Length == 0)
                            continue;

                        foreach (Param param in action.Params)
                        {
                            if (string.Compare(param.Value, ReportGUID.ToString(), true) != 0)
                                continue;

                            foreach (Action related in config.Spaces[spaceIndex].Actions)
                            {
                                actions.Add(related);
                                // Dictionary.Add throws if two actions in the space share a name.
                                titles.Add(related.Name, related.Title);
                            }

                            navigation = new RelatedReportsNavigation();
                            navigation.CurrentAction = action;
                            navigation.RelatedGroup = space.Name;
                            navigation.relatedReportActions = actions;
                            navigation.RelatedReportDictionary = titles;
                            navigation.selectedIndex = actionIndex;
                            return navigation;
                        }
                    }
                }
            }
            return navigation;
        }
    }

    /// <summary>
    ///  This class contains functions for saving the changes a user does after closing a wizard
    /// </summary>
    public static class SaveChanges
    {
        /// <summary>
        /// This function saves the changes a user makes while editing a set of backup clients, creates new hastables and sets the ids and the assigned items accordingly 
        /// </summary>
        /// <param name="dataContainer"> Holds the assigned items and the ids that will get modified</param>
        /// <returns></returns>
        public static bool SaveBackupClient(BackupClientDTO dataContainer)
        {
            List<AssignedItem> saveOneAssignedItems = new List<AssignedItem>();
            foreach (var zone in dataContainer.AssignedZones.Zones)
            {
                saveOneAssignedItems.Add(new AssignedItem() { Id = zone.Id, ParentId = zone.ParentId, Name = zone.Name, checkedState = ECheckedState.Checked });
            }
            Dictionary<string, AssignedItem[]> first = new Dictionary<string, AssignedItem[]>();
            first.Add("Zones", saveOneAssignedItems.ToArray());

            List<AssignedItem> saveTwoAssignedItems = new List<AssignedItem>();
            Dictionary<string, AssignedItem[]> second = new Dictionary<string, AssignedItem[]>();
            foreach (var zone in dataContainer.UnassignedZones.Zones)
            {
                saveTwoAssignedItems.Add(new AssignedItem() { Id = zone.Id, ParentId = zone.ParentId, Name = zone.Name, checkedState = ECheckedState.Checked });
            }
            second.Add("Zones", saveTwoAssignedItems.ToArray());
            int[] ids = dataContainer.ClientIds;

            ClientExecutorHolder.Holder.Client.SaveItemsAssignedToClients(ids, first, second);
            return true;
        }
        /// <summary>
        ///  This function saves the changes for any kind of wizard, the desision for which function will do the actual saving is based on the name of the wizard
        /// </summary>
        /// <param name="uniqWizardName"> the name of the wizard which has the save changes request </param>
        /// <param name="wizardType"> Add/Edit type of the wizard </param>
        /// <param name="dataContainer"> the data collected by the wizard </param>
        public static object SaveWizardChanges(string uniqWizardName, TypeOfWizard wizardType, Hashtable dataContainer)
        {
            object result = null;
            switch (uniqWizardName)
            {
                case "AddServerWizard":
                    
                    if (wizardType == TypeOfWizard.Add)
                    {
                        List<Server> servers = dataContainer["ServerNames"] as List<Server>;
                        Hashtable productData = dataContainer["SavedServersData"] as Hashtable;
                        // ProductId is expected to be an int array; only its first element is
                        // used.
                        int productId = ((int[])dataContainer["ProductId"])[0];
                        result = SaveChanges.AddServers(servers, productData, productId);
                    }
                
                    break;
                case "AddScheduleWizard":
                   
                    if (wizardType == TypeOfWizard.Add)
                    {
                        ScheduleGroup group = dataContainer["Schedule"] as ScheduleGroup;

                        // SaveScheduleGroup takes the group by ref, so the returned group may
                        // carry values set by the service, such as a new id.
                        EDBResult res = ClientExecutorHolder.Holder.Client.SaveScheduleGroup(ref group);
                        result = new object[] { group, res };
                    }
                    break;
                case "EditServerWizard":
                    if (wizardType == TypeOfWizard.Edit)
                    {
                        List<Server> servers = dataContainer["ServerNames"] as List<Server>;
                        Hashtable productData = dataContainer["SavedServersData"] as Hashtable;
                        result = SaveChanges.EditServers(servers, productData);
                    }
                    break;
                case "EditReportsListWizard":
                    if (wizardType == TypeOfWizard.Add)
                    {
                        Dictionary<string, string> reports = dataContainer["ReportsList"] as Dictionary<string, string>;
                        UserResultRegister.SetResult("ReportsList", reports);
                        result = new object[] { reports };
                    }
                    break;
                case "EditScheduleWizard":
                    if (wizardType == TypeOfWizard.Edit)
                    {
                        ScheduleGroup group = dataContainer["Schedule"] as ScheduleGroup;

                        EDBResult res = ClientExecutorHolder.Holder.Client.SaveScheduleGroup(ref group);
                        
                        result = new object[] { group, res };
                    }
                    break;
                case "EditPriceWizard":
                // Price lists are saved for both Add and Edit without checking wizardType.
                case "AddPriceWizard":
                    PriceList priceList = dataContainer["PriceData"] as PriceList;
                    EDBResult r = ClientExecutorHolder.Holder.Client.SavePriceList(priceList);
                    result = new object[] { priceList, r };
                    break;
                case "ClientPropertiesWizard":
                    Dictionary<string, AssignedItem[]> listOne = dataContainer["PropertiesUnAssignedListStorage"] as Dictionary<string, AssignedItem[]>;
                    Dictionary<string, AssignedItem[]> listTwo = dataContainer["PropertiesAssignedListStorage"] as Dictionary<string, AssignedItem[]>;
                    int[] ids = dataContainer["PropertiesIdsListStorage"] as int[];

                    // The assigned list is passed before the unassigned one, matching
                    // SaveBackupClient's order.
                    ClientExecutorHolder.Holder.Client.SaveItemsAssignedToClients(ids, listTwo, listOne);
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        ///  This function saves servers lists for edit/add wizards
        /// </summary>
        /// <param name="servers"> List of servers </param>
        /// <param name="table"> Seriliazed tables from the wizard </param>
        /// <param name="productId"> Product Id which the server(s) is to be added to </param>
        /// <returns> the list of servers modified by the wizard, ex new ids, etc </returns>
        public static object AddServers(List<Server> servers, Hashtable table, int productId)
        {
            Server[] serversResult = null;

            if (servers == null || table == null)
                return null;


            if (servers.Count > 0 && servers[0].Id != null)
            {
                List<int> ids = new List<int>();
                for (int j = 0; j < servers.Count; j++)
                {
                    if (servers[j].Id != null)
                        ids.Add((int)servers[j].Id);
                }

                EDBResult result = ClientExecutorHolder.Holder.Client.EditServers(table, ids.ToArray());
                if (result != EDBResult.OK)
                {
                    throw new Exception(result.ToString());
                }
                else
                {
                    for (int i = 0; i < servers.Count; i++)
                    {
                        if (servers[i].Id != null)
                            servers[i] = ClientExecutorHolder.Holder.Client.GetServerById((int)servers[i].Id);
                    }
                }
                return servers;
            }


            List<string> serverNames = new List<string>();
            foreach (Server item in servers)
            {
                serverNames.Add(item.FqName);
            }

            List<string> duplicateNames = new List<string>();
            duplicateNames.AddRange(ClientExecutorHolder.Holder.Client.GetDuplicateServerNamesFromDB(productId, serverNames.ToArray()));

            // Nothing is added if any name already exists for the product; the names found are
            // listed in the thrown message.
            if (duplicateNames.Count == 0)
            {
                serversResult = ClientExecutorHolder.Holder.Client.AddServers(table, servers.ToArray());
                if (serversResult != null)
                {
                    // The caller's list is replaced in place, so it picks up the service-assigned
                    // ids.
                    servers.Clear();
                    servers.AddRange(serversResult);
                }
                return servers;
            }
            else
            {
                StringBuilder message = new StringBuilder();
                message.Append(Resources.SharedResources.ErrorMessage_DuplicateServersNames);
                foreach (string duplicateName in duplicateNames)
                    message.AppendFormat("{0}; ", duplicateName);

                throw new Exception(message.ToString());
            }
        }

        /// <summary>
        ///   This function  saves server lists for editing wizards
        /// </summary>
        /// <param name="servers"> A list of the servers to be saved</param>
        /// <param name="table"> The container of serialized tables from the wizards</param>
        /// <returns>all the results</returns>
        public static object EditServers(List<Server> servers, Hashtable table)
        {
            if (servers == null || table == null)
                return null;

            List<int> ids = new List<int>();
            foreach (Server item in servers)
            {
                ids.Add((int)item.Id);
            }

            EDBResult result = ClientExecutorHolder.Holder.Client.EditServers(table, ids.ToArray());
            if (result != EDBResult.OK)
            {
                throw new Exception(result.ToString());
            }
            else
            {
                for (int i = 0; i < servers.Count; i++)
                {
                    servers[i] = ClientExecutorHolder.Holder.Client.GetServerById((int)servers[i].Id);
                }
            }

            return servers;
        }

        /// <summary>
        ///   This function saves savereport list for editing wizard. this function will not be marged with EditServers due to the difference of redirect data and save type.
        /// </summary>
        /// <param name="reports"> A list of the report to be saved</param>
        /// <returns>all the results</returns>
        public static object EditReportList(List<SavedReport> reports)
        {
            if (reports == null)
                return null;

            List<int> ids = new List<int>();
            foreach (SavedReport item in reports)
            {
                ids.Add(item.savedreport_id);
            }

            EDBResult result = EDBResult.UpdateFailed;
            if (result != EDBResult.OK)
            {
                throw new Exception(result.ToString());
            }
            else
            {
                for (int i = 0; i < reports.Count; i++)
                {
                    reports[i] = ClientExecutorHolder.Holder.Client.GetSavedReportById((int)reports[i].savedreport_id);
                }
            }

            return reports;
        }

        /// <summary>
        ///   Initiates the update of servers with the type(s) of update(s) appropriate for the given servers
        /// </summary>
        /// <param name="servers"> List of the Servers </param>
        private static void RunUpdates(List<Server> servers)
        {
            List<int> servId = new List<int>();
            foreach (global::Entities.Server s in servers)
            {
                if (s.Id != null)
                    servId.Add((int)s.Id);
            }

            var serversGroups = servers.GroupBy(server => server.ProductId);
            Dictionary<string, List<int>> updateRelatedServers = new Dictionary<string, List<int>>();
            foreach (var group in serversGroups)
            {
                var updates = ClientExecutorHolder.Holder.Client.GetServerUpdateTypesByProductId(group.Key);
                foreach (string update in updates)
                {
                    if (!updateRelatedServers.ContainsKey(update))
                        updateRelatedServers.Add(update, new List<int>());

                    foreach (var server in group)
                    {
                        if (server.Id != null)
                            updateRelatedServers[update].Add((int)server.Id);
                    }
                }
            }

            foreach (KeyValuePair<string, List<int>> updateTypeAndServers in updateRelatedServers)
            {
                ClientExecutorHolder.Holder.Client.RunMultipleServerUpdates(updateTypeAndServers.Key, updateTypeAndServers.Value.ToArray(), null, null, null);
            }
        }

        /// <summary>
        /// Saves the changes (server names) for edit and add servers wizards
        /// </summary>
        /// <param name="servers">List of added/edited servers</param>
        /// <param name="table">Wizard's saved data to be sent to server for saving</param>
        /// <param name="typeWizardControl">Add/Edit enum to determine which type of save action</param>
        /// <param name="productId">Id of product to which new servers should be added to. Only valid if the type of action is Add. Otherwise this argument is ignored.</param>
        /// <param name="runUpdates">True to run updates, false to skip.</param>
        /// <returns></returns>
        public static bool SaveChangesServers(List<Server> servers, Hashtable table, TypeOfWizard typeWizardControl, int productId, bool runUpdates)
        {
            switch (typeWizardControl)
            {
                case TypeOfWizard.Add:
                    SaveChanges.AddServers(servers, table, productId);
                    break;
                case TypeOfWizard.Edit:
                    SaveChanges.EditServers(servers, table);
                    break;
            }
            if (runUpdates)
            {
                SaveChanges.RunUpdates(servers);
            }

            return false;
        }
    }
}
