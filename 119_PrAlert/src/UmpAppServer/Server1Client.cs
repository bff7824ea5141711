namespace PrAlert.UmpAppServer {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class Server1Client : System.ServiceModel.ClientBase<PrAlert.UmpAppServer.Server1>, PrAlert.UmpAppServer.Server1 {
        
        public Server1Client() {
        }
        
        public Server1Client(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public Server1Client(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Server1Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Server1Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void DeleteSocksServers(int[] id) {
            base.Channel.DeleteSocksServers(id);
        }
        
        public PrAlert.DAL.EDBResult AddSocksRule(PrAlert.UmpAppServer.SocksRule socksRule) {
            return base.Channel.AddSocksRule(socksRule);
        }
        
        public PrAlert.DAL.EDBResult UpdateSocksRule(PrAlert.UmpAppServer.SocksRule socksRule) {
            return base.Channel.UpdateSocksRule(socksRule);
        }
        
        public PrAlert.UmpAppServer.SocksRule GetSocksRuleById(int id) {
            return base.Channel.GetSocksRuleById(id);
        }
        
        public void DeleteSocksRules(int[] ids) {
            base.Channel.DeleteSocksRules(ids);
        }
        
        public PrAlert.DAL.EDBResult AddSocksRuleGroup(PrAlert.UmpAppServer.SocksRuleGroup socksRuleGroup) {
            return base.Channel.AddSocksRuleGroup(socksRuleGroup);
        }
        
        public PrAlert.DAL.EDBResult UpdateSocksRuleGroup(PrAlert.UmpAppServer.SocksRuleGroup socksRuleGroup) {
            return base.Channel.UpdateSocksRuleGroup(socksRuleGroup);
        }
        
        public PrAlert.UmpAppServer.SocksRuleGroup[] GetSocksRuleGroupList() {
            return base.Channel.GetSocksRuleGroupList();
        }
        
        public PrAlert.UmpAppServer.SocksRuleGroup GetSocksRuleGroupById(int id) {
            return base.Channel.GetSocksRuleGroupById(id);
        }
        
        public void DeleteSocksRuleGroups(int[] ids) {
            base.Channel.DeleteSocksRuleGroups(ids);
        }
        
        public void ApplyAllSocksRules() {
            base.Channel.ApplyAllSocksRules();
        }
        
        public PrAlert.UmpAppServer.Rule GetRuleById(int id) {
            return base.Channel.GetRuleById(id);
        }
        
        public PrAlert.UmpAppServer.Rule[] GetRulesByGroupId(int groupId) {
            return base.Channel.GetRulesByGroupId(groupId);
        }
        
        public System.Collections.Generic.Dictionary<string, object> AddRule(PrAlert.UmpAppServer.Rule rule) {
            return base.Channel.AddRule(rule);
        }
        
        public PrAlert.DAL.EDBResult UpdateRule(PrAlert.UmpAppServer.Rule rule) {
            return base.Channel.UpdateRule(rule);
        }
        
        public void DeleteRules(int[] ruleIds) {
            base.Channel.DeleteRules(ruleIds);
        }
        
        public bool MoveUpRule(int[] ruleIds) {
            return base.Channel.MoveUpRule(ruleIds);
        }
        
        public bool MoveDownRule(int[] ruleIds) {
            return base.Channel.MoveDownRule(ruleIds);
        }
        
        public void MoveToRule(int[] ruleIds, int positionEnum, int innerSelfRuleId, int selGroupId) {
            base.Channel.MoveToRule(ruleIds, positionEnum, innerSelfRuleId, selGroupId);
        }
        
        public void GenerateSearchClientPattern(int ruleId) {
            base.Channel.GenerateSearchClientPattern(ruleId);
        }
        
        public void ApplyRules(string action) {
            base.Channel.ApplyRules(action);
        }
        
        public void ApplyRulesOnClients(string action, int[] clientIds) {
            base.Channel.ApplyRulesOnClients(action, clientIds);
        }
        
        public int LaunchRulesForExe(string commandtype, int requestId) {
            return base.Channel.LaunchRulesForExe(commandtype, requestId);
        }
        
        public PrAlert.UmpAppServer.RuleGroup[] GetRuleGroups() {
            return base.Channel.GetRuleGroups();
        }
        
        public PrAlert.DAL.EDBResult AddRuleGroup(PrAlert.UmpAppServer.RuleGroup ruleGroup) {
            return base.Channel.AddRuleGroup(ruleGroup);
        }
        
        public PrAlert.DAL.EDBResult UpdateRuleGroup(PrAlert.UmpAppServer.RuleGroup ruleGroup) {
            return base.Channel.UpdateRuleGroup(ruleGroup);
        }
        
        public void DeleteRuleGroup(int[] groupIds) {
            base.Channel.DeleteRuleGroup(groupIds);
        }
        
        public PrAlert.UmpAppServer.RuleGroup[] GetRuleGroupsByIds(int[] groupIds) {
            return base.Channel.GetRuleGroupsByIds(groupIds);
        }
        
        public PrAlert.UmpAppServer.RuleGroup GetRuleGroupByEval(int evalOrder) {
            return base.Channel.GetRuleGroupByEval(evalOrder);
        }
        
        public void MoveUpRuleGroup(int[] groupIds) {
            base.Channel.MoveUpRuleGroup(groupIds);
        }
        
        public void MoveDownRuleGroup(int[] groupIds) {
            base.Channel.MoveDownRuleGroup(groupIds);
        }
        
        public void MoveToRuleGroup(int groupToMoveId, int positionEnum, int posRefRuleId) {
            base.Channel.MoveToRuleGroup(groupToMoveId, positionEnum, posRefRuleId);
        }
        
        public int GetMaxZQueryCriteriaId() {
            return base.Channel.GetMaxZQueryCriteriaId();
        }
        
        public int AddZQueryCriteria(PrAlert.UmpAppServer.ZQueryCriteria[] zqcs) {
            return base.Channel.AddZQueryCriteria(zqcs);
        }
        
        public PrAlert.UmpAppServer.ZQueryCriteria[] GetZQueryCriteriaSetById(int zqcsId) {
            return base.Channel.GetZQueryCriteriaSetById(zqcsId);
        }
        
        public void DeleteZQueryCriteriaSet(int zqcsId) {
            base.Channel.DeleteZQueryCriteriaSet(zqcsId);
        }
        
        public System.Collections.Generic.Dictionary<string, PrAlert.UmpAppServer.QueryCriteriaItem> GetRuleCriteria(int id) {
            return base.Channel.GetRuleCriteria(id);
        }
        
        public int AddRuleCriteria(System.Collections.Generic.Dictionary<string, PrAlert.UmpAppServer.QueryCriteriaItem> criteria) {
            return base.Channel.AddRuleCriteria(criteria);
        }
        
        public void UpdateRuleCriteria(int id, System.Collections.Generic.Dictionary<string, PrAlert.UmpAppServer.QueryCriteriaItem> criteria) {
            base.Channel.UpdateRuleCriteria(id, criteria);
        }
        
        public void DeleteRuleCriteria(int id) {
            base.Channel.DeleteRuleCriteria(id);
        }
        
        public PrAlert.UmpAppServer.RuleZone[] GetRuleZones(int ruleId) {
            return base.Channel.GetRuleZones(ruleId);
        }
        
        public void AddRuleZones(PrAlert.UmpAppServer.RuleZone[] ruleZones) {
            base.Channel.AddRuleZones(ruleZones);
        }
        
        public void DeleteRuleZones(int ruleId) {
            base.Channel.DeleteRuleZones(ruleId);
        }
        
        public System.Collections.Generic.Dictionary<string, PrAlert.UmpAppServer.QueryCriteriaItem> GetRuleZoneCriteria(int ruleId) {
            return base.Channel.GetRuleZoneCriteria(ruleId);
        }
        
        public void AddRuleZoneCriteria(int ruleId, System.Collections.Generic.Dictionary<string, PrAlert.UmpAppServer.QueryCriteriaItem> criteria) {
            base.Channel.AddRuleZoneCriteria(ruleId, criteria);
        }
        
        public void DeleteRuleZoneCriteria(int ruleId) {
            base.Channel.DeleteRuleZoneCriteria(ruleId);
        }
        
        public PrAlert.UmpAppServer.Owner[] GetOwners() {
            return base.Channel.GetOwners();
        }
        
        public PrAlert.UmpAppServer.Owner GetOwnerById(int id) {
            return base.Channel.GetOwnerById(id);
        }
        
        public PrAlert.DAL.EDBResult AddNonDomainUser(PrAlert.UmpAppServer.ZUserEntity nonDomainUser) {
            return base.Channel.AddNonDomainUser(nonDomainUser);
        }
        
        public PrAlert.UmpAppServer.ZUserEntity FindNonDomainUser(string userName) {
            return base.Channel.FindNonDomainUser(userName);
        }
        
        public PrAlert.UmpAppServer.ZUserEntity FindNonDomainUserByUserId(int user_id) {
            return base.Channel.FindNonDomainUserByUserId(user_id);
        }
        
        public void UpdateNonDomainUser(PrAlert.UmpAppServer.ZUserEntity nonDomainUser) {
            base.Channel.UpdateNonDomainUser(nonDomainUser);
        }
        
        public void DeleteNonDomainUser(int userId, string userName) {
            base.Channel.DeleteNonDomainUser(userId, userName);
        }
        
        public PrAlert.DAL.EDBResult DeleteNonDomainUsers(int[] userIds) {
            return base.Channel.DeleteNonDomainUsers(userIds);
        }
        
        public int LoginNonDomainUser(string userName, string password) {
            return base.Channel.LoginNonDomainUser(userName, password);
        }
        
        public PrAlert.DAL.EDBResult AssignUsersToRole(int roleId, int[] userIds) {
            return base.Channel.AssignUsersToRole(roleId, userIds);
        }
        
        public PrAlert.DAL.EDBResult UnassignUsersFromRole(int roleId, int[] userIds) {
            return base.Channel.UnassignUsersFromRole(roleId, userIds);
        }
        
        public PrAlert.UmpAppServer.ZRoleEntity[] GetZRoles() {
            return base.Channel.GetZRoles();
        }
        
        public PrAlert.DAL.EDBResult AddZRole(PrAlert.UmpAppServer.ZRoleEntity zRole) {
            return base.Channel.AddZRole(zRole);
        }
        
        public PrAlert.DAL.EDBResult UpdateZRole(PrAlert.UmpAppServer.ZRoleEntity zRole) {
            return base.Channel.UpdateZRole(zRole);
        }
        
        public PrAlert.DAL.EDBResult DeleteZRole(int[] roleIds) {
            return base.Channel.DeleteZRole(roleIds);
        }
        
        public PrAlert.DAL.EDBResult AssignReportSetsToRoles(int[] roleIds, int[] reportSetIds) {
            return base.Channel.AssignReportSetsToRoles(roleIds, reportSetIds);
        }
        
        public PrAlert.DAL.EDBResult UnassignReportSetsFromRoles(int[] roleIds, int[] reportSetIds) {
            return base.Channel.UnassignReportSetsFromRoles(roleIds, reportSetIds);
        }
        
        public PrAlert.UmpAppServer.ZReportSetEntity[] GetZReportSets() {
            return base.Channel.GetZReportSets();
        }
        
        public PrAlert.DAL.EDBResult AddZReportSet(PrAlert.UmpAppServer.ZReportSetEntity zReportSet) {
            return base.Channel.AddZReportSet(zReportSet);
        }
        
        public PrAlert.DAL.EDBResult UpdateZReportSet(PrAlert.UmpAppServer.ZReportSetEntity zReportSet) {
            return base.Channel.UpdateZReportSet(zReportSet);
        }
        
        public PrAlert.DAL.EDBResult DeleteZReportSet(int[] reportSetIds) {
            return base.Channel.DeleteZReportSet(reportSetIds);
        }
        
        public PrAlert.DAL.EDBResult AssignSavedReportsToReportSets(int[] reportSetIds, int[] savedReportIds) {
            return base.Channel.AssignSavedReportsToReportSets(reportSetIds, savedReportIds);
        }
        
        public PrAlert.DAL.EDBResult UnassignSavedReportsFromReportSets(int[] reportSetIds, int[] savedReportIds) {
            return base.Channel.UnassignSavedReportsFromReportSets(reportSetIds, savedReportIds);
        }
        
        public int LaunchDbMaintenancePruning(int requestId) {
            return base.Channel.LaunchDbMaintenancePruning(requestId);
        }
        
        public int LaunchSelteNor(int requestId) {
            return base.Channel.LaunchSelteNor(requestId);
        }
        
        public int LaunchBackupProductStatisticsRollup(int requestId) {
            return base.Channel.LaunchBackupProductStatisticsRollup(requestId);
        }
        
        public bool CanRequestFeedback(string userSId) {
            return base.Channel.CanRequestFeedback(userSId);
        }
        
        public void UserDismissedFeedback(string userSId, bool delayNextPrompt) {
            base.Channel.UserDismissedFeedback(userSId, delayNextPrompt);
        }
        
        public void UserProvidedFeedback(string userSId, int score, string feedback, bool delayNextPrompt) {
            base.Channel.UserProvidedFeedback(userSId, score, feedback, delayNextPrompt);
        }
        
        public void LogHelpButtonClick(string currentReport) {
            base.Channel.LogHelpButtonClick(currentReport);
        }
        
        public int LaunchRenraVoForExe(string commandtype, string taskType, string serverName, string engineName, System.IO.MemoryStream ms, int requestId) {
            return base.Channel.LaunchRenraVoForExe(commandtype, taskType, serverName, engineName, ms, requestId);
        }
        
        public PrAlert.DAL.EDBResult DeleteCustomReportTypes(int[] customreporttype_ids) {
            return base.Channel.DeleteCustomReportTypes(customreporttype_ids);
        }
        
        public System.Collections.Generic.KeyValuePair<int, PrAlert.DAL.EDBResult> SaveCustomReportType(PrAlert.UmpAppServer.CustomReportType newReport, bool overwrite) {
            return base.Channel.SaveCustomReportType(newReport, overwrite);
        }
        
        public int ReAssignSaveReportsOwner(int[] saveReportIds, int webUserId, System.Nullable<int> accessSettings) {
            return base.Channel.ReAssignSaveReportsOwner(saveReportIds, webUserId, accessSettings);
        }
        
        public PrAlert.UmpAppServer.UserEntity[] GetUserList() {
            return base.Channel.GetUserList();
        }
        
        public string PopulateDynamicColumns(string sharedMetadataXml, string viewState, string groupBy, PrAlert.UmpAppServer.ColumnInfo[] columnList, System.Collections.Generic.Dictionary<string, PrAlert.UmpAppServer.QueryCriteriaItem> reportCriteria) {
            return base.Channel.PopulateDynamicColumns(sharedMetadataXml, viewState, groupBy, columnList, reportCriteria);
        }
        
        public PrAlert.UmpAppServer.LookupItem[] GetCriteriaLookupItems(string criteriaName, string qualifier, string filter, System.Collections.Generic.Dictionary<string, PrAlert.UmpAppServer.QueryCriteriaItem> scopingCriteria) {
            return base.Channel.GetCriteriaLookupItems(criteriaName, qualifier, filter, scopingCriteria);
        }
        
        public string[] GetCriteriaQualifiers(string qualifierProcName) {
            return base.Channel.GetCriteriaQualifiers(qualifierProcName);
        }
        
        public PrAlert.UmpAppServer.ZoneType[] GetZoneTypes() {
            return base.Channel.GetZoneTypes();
        }
        
        public PrAlert.UmpAppServer.ZoneType GetZoneTypeById(int id) {
            return base.Channel.GetZoneTypeById(id);
        }
        
        public PrAlert.UmpAppServer.ZoneType GetZoneTypeByName(string name) {
            return base.Channel.GetZoneTypeByName(name);
        }
        
        public PrAlert.UmpAppServer.Zone GetZoneById(int id) {
            return base.Channel.GetZoneById(id);
        }
        
        public PrAlert.UmpAppServer.Zone GetZoneByName(string fqName) {
            return base.Channel.GetZoneByName(fqName);
        }
        
        public PrAlert.UmpAppServer.Zone[] GetZonesByRuleId(int id) {
            return base.Channel.GetZonesByRuleId(id);
        }
        
        public PrAlert.UmpAppServer.Zone[] GetZonesByZoneType(int typeId, bool immediateChildrenOnly) {
            return base.Channel.GetZonesByZoneType(typeId, immediateChildrenOnly);
        }
        
        public void AddZoneType(PrAlert.UmpAppServer.ZoneType type) {
            base.Channel.AddZoneType(type);
        }
        
        public void UpdateZoneType(PrAlert.UmpAppServer.ZoneType type) {
            base.Channel.UpdateZoneType(type);
        }
        
        public void DeleteZoneType(int id) {
            base.Channel.DeleteZoneType(id);
        }
        
        public PrAlert.UmpAppServer.Zone[] GetZonesByParent(int parentId) {
            return base.Channel.GetZonesByParent(parentId);
        }
        
        public PrAlert.DAL.EDBResult AddZone(ref PrAlert.UmpAppServer.Zone type) {
            return base.Channel.AddZone(ref type);
        }
        
        public void UpdateZone(PrAlert.UmpAppServer.Zone zone) {
            base.Channel.UpdateZone(zone);
        }
        
        public void DeleteZone(int id) {
            base.Channel.DeleteZone(id);
        }
        
        public PrAlert.UmpAppServer.Zone[] SearchZones(string filter, int zoneTypeID) {
            return base.Channel.SearchZones(filter, zoneTypeID);
        }
        
        public void SetZoneEnforcementLevel(string level) {
            base.Channel.SetZoneEnforcementLevel(level);
        }
        
        public string GetZoneEnforcementLevel() {
            return base.Channel.GetZoneEnforcementLevel();
        }
        
        public void AddSLAProfile(PrAlert.UmpAppServer.SLAProfile slaProfile) {
            base.Channel.AddSLAProfile(slaProfile);
        }
        
        public PrAlert.UmpAppServer.SLAProfile GetSLAProfileById(int id) {
            return base.Channel.GetSLAProfileById(id);
        }
        
        public PrAlert.UmpAppServer.SLAProfile GetSLAProfileByName(string strName) {
            return base.Channel.GetSLAProfileByName(strName);
        }
        
        public PrAlert.UmpAppServer.SLAProfile[] GetAllSLAProfiles() {
            return base.Channel.GetAllSLAProfiles();
        }
        
        public PrAlert.UmpAppServer.SLAProfile[] GetNonArchivedSLAProfiles(string filter) {
            return base.Channel.GetNonArchivedSLAProfiles(filter);
        }
        
        public void UpdateSLAProfile(PrAlert.UmpAppServer.SLAProfile slaProfile) {
            base.Channel.UpdateSLAProfile(slaProfile);
        }
        
        public void ArchiveSLAProfile(int id) {
            base.Channel.ArchiveSLAProfile(id);
        }
        
        public void RunSLACalculation() {
            base.Channel.RunSLACalculation();
        }
        
        public void PruneSlaDetails(System.DateTime pruneDate) {
            base.Channel.PruneSlaDetails(pruneDate);
        }
        
        public int GetBackupDayOffsetHour() {
            return base.Channel.GetBackupDayOffsetHour();
        }
        
        public void SetBackupDayOffsetHour(int nBackupDayOffsetHour) {
            base.Channel.SetBackupDayOffsetHour(nBackupDayOffsetHour);
        }
        
        public PrAlert.UmpAppServer.Client[] GetAssignedClientsBySLAProfile(int id) {
            return base.Channel.GetAssignedClientsBySLAProfile(id);
        }
        
        public PrAlert.UmpAppServer.TargetWithIgnoreDate[] GetTargetsByClientIds(int[] clientIds) {
            return base.Channel.GetTargetsByClientIds(clientIds);
        }
        
        public PrAlert.DAL.EDBResult SaveIgnoreDateForTargets(int[] targetIds, System.Nullable<System.DateTime> ignoreUntilDate) {
            return base.Channel.SaveIgnoreDateForTargets(targetIds, ignoreUntilDate);
        }
        
        public PrAlert.UmpAppServer.TargetRenamingRule[] GetTargetRenamingRules(int[] clientIds) {
            return base.Channel.GetTargetRenamingRules(clientIds);
        }
        
        public void SetTargetRenamingRules(PrAlert.UmpAppServer.TargetRenamingRule[] rules) {
            base.Channel.SetTargetRenamingRules(rules);
        }
        
        public PrAlert.UmpAppServer.Client[] GetClientsByZoneType(string typeName) {
            return base.Channel.GetClientsByZoneType(typeName);
        }
        
        public PrAlert.UmpAppServer.ClientListSerialized GetClientsByFqZone(string fqZone) {
            return base.Channel.GetClientsByFqZone(fqZone);
        }
        
        public PrAlert.UmpAppServer.Client GetClientById(int id) {
            return base.Channel.GetClientById(id);
        }
        
        public PrAlert.UmpAppServer.Client[] GetClientsByClientIds(string[] clientIds) {
            return base.Channel.GetClientsByClientIds(clientIds);
        }
        
        public PrAlert.UmpAppServer.Client[] GetClientsByNamePatternAndZone(string namePattern, int zoneID, int zoneTypeID) {
            return base.Channel.GetClientsByNamePatternAndZone(namePattern, zoneID, zoneTypeID);
        }
        
        public PrAlert.UmpAppServer.Client[] GetClientsByPriceListId(int priceListId) {
            return base.Channel.GetClientsByPriceListId(priceListId);
        }
        
        public PrAlert.UmpAppServer.Client[] GetClientsNotAssignedToPriceLists(string clientNamePattern) {
            return base.Channel.GetClientsNotAssignedToPriceLists(clientNamePattern);
        }
        
        public PrAlert.UmpAppServer.Client[] GetClientsNotAssignedToSLA(string clientNamePattern) {
            return base.Channel.GetClientsNotAssignedToSLA(clientNamePattern);
        }
        
        public System.Collections.Generic.Dictionary<string, PrAlert.UmpAppServer.AssignedItem[]> GetItemsAssignedToClients(int[] clientIds) {
            return base.Channel.GetItemsAssignedToClients(clientIds);
        }
        
        public void SaveItemsAssignedToClients(int[] clientIds, System.Collections.Generic.Dictionary<string, PrAlert.UmpAppServer.AssignedItem[]> assignedItems, System.Collections.Generic.Dictionary<string, PrAlert.UmpAppServer.AssignedItem[]> unassignedItems) {
            base.Channel.SaveItemsAssignedToClients(clientIds, assignedItems, unassignedItems);
        }
        
        public void SetClientIgnores(PrAlert.UmpAppServer.ClientIgnore[] ignores) {
            base.Channel.SetClientIgnores(ignores);
        }
        
        public System.Guid AddAnnotation(PrAlert.UmpAppServer.Annotation annt, int[] clientIds, long[] backupIds) {
            return base.Channel.AddAnnotation(annt, clientIds, backupIds);
        }
        
        public PrAlert.UmpAppServer.Annotation GetAnnotationById(int annId) {
            return base.Channel.GetAnnotationById(annId);
        }
        
        public void DeleteAnnotation(int annId) {
            base.Channel.DeleteAnnotation(annId);
        }
        
        public PrAlert.UmpAppServer.Annotation[] GetAnnotationsByClientIdAndDateRange(int[] clientIds, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> timeZoneId) {
            return base.Channel.GetAnnotationsByClientIdAndDateRange(clientIds, dateFrom, dateTo, timeZoneId);
        }
        
        public PrAlert.UmpAppServer.PriceList[] GetAllPriceLists(string filter) {
            return base.Channel.GetAllPriceLists(filter);
        }
        
        public PrAlert.UmpAppServer.PriceList GetPriceListById(int priceListId) {
            return base.Channel.GetPriceListById(priceListId);
        }
        
        public PrAlert.DAL.EDBResult SavePriceList(PrAlert.UmpAppServer.PriceList pl) {
            return base.Channel.SavePriceList(pl);
        }
        
        public PrAlert.DAL.EDBResult DeletePriceList(int priceListId) {
            return base.Channel.DeletePriceList(priceListId);
        }
        
        public bool IsPriceListAssigned(int[] priceListIds) {
            return base.Channel.IsPriceListAssigned(priceListIds);
        }
        
        public string[] GetVersions() {
            return base.Channel.GetVersions();
        }
        
        public string GetDatabaseBuildLabelString() {
            return base.Channel.GetDatabaseBuildLabelString();
        }
        
        public PrAlert.UmpAppServer.License[] GetProductLicenses() {
            return base.Channel.GetProductLicenses();
        }
        
        public PrAlert.DAL.EDBResult AddProductKey(string key) {
            return base.Channel.AddProductKey(key);
        }
        
        public void DeleteProductKey(string key) {
            base.Channel.DeleteProductKey(key);
        }
        
        public void SaveSQLServerSettings(string serverName, string databaseName, bool winAuth, string login, string password, int timeout, int maxConnections) {
            base.Channel.SaveSQLServerSettings(serverName, databaseName, winAuth, login, password, timeout, maxConnections);
        }
        
        public string GetSQLServerSettings() {
            return base.Channel.GetSQLServerSettings();
        }
        
        public string GetConfigParam(string name, bool isEncrypted) {
            return base.Channel.GetConfigParam(name, isEncrypted);
        }
        
        public string[] QueryValue(string request, string parms) {
            return base.Channel.QueryValue(request, parms);
        }
        
        public string GetConfigParamForHost(string name, bool isEncrypted, int hostnodeId) {
            return base.Channel.GetConfigParamForHost(name, isEncrypted, hostnodeId);
        }
        
        public void UpdateConfigParam(string name, string value, bool isEncrypted) {
            base.Channel.UpdateConfigParam(name, value, isEncrypted);
        }
        
        public void UpdateConfigParamForHost(string name, string value, bool isEncrypted, int hostnodeId) {
            base.Channel.UpdateConfigParamForHost(name, value, isEncrypted, hostnodeId);
        }
        
        public int GetInUseLicenseCount() {
            return base.Channel.GetInUseLicenseCount();
        }
        
        public void UpdateCurrentLicenseUsageCount() {
            base.Channel.UpdateCurrentLicenseUsageCount();
        }
        
        public void EmailLicenseAndUsageRollup(string filetypes, string addresses, bool includeCriteria) {
            base.Channel.EmailLicenseAndUsageRollup(filetypes, addresses, includeCriteria);
        }
        
        public void EmailLicenseAndUsageRollupNoAddress(string filetypes) {
            base.Channel.EmailLicenseAndUsageRollupNoAddress(filetypes);
        }
        
        public System.IO.Stream ExportLicenseAndUsageRollup(string filetypes) {
            return base.Channel.ExportLicenseAndUsageRollup(filetypes);
        }
        
        public PrAlert.UmpAppServer.CallbackInfo GetCallbackInfo(System.Guid guid) {
            return base.Channel.GetCallbackInfo(guid);
        }
        
        public void CancelCallback(System.Guid operationGuid) {
            base.Channel.CancelCallback(operationGuid);
        }
        
        public System.Collections.Generic.Dictionary<System.Guid, string> GetDisallowedReports(int userGroup) {
            return base.Channel.GetDisallowedReports(userGroup);
        }
        
        public void SetDisallowedReports(int userGroup, System.Collections.Generic.Dictionary<System.Guid, string> disallowedReports) {
            base.Channel.SetDisallowedReports(userGroup, disallowedReports);
        }
        
        public PrAlert.DAL.EDBResult AddSocksServer(PrAlert.UmpAppServer.SocksServer socksServer) {
            return base.Channel.AddSocksServer(socksServer);
        }
        
        public PrAlert.DAL.EDBResult UpdateSocksServer(PrAlert.UmpAppServer.SocksServer socksServer) {
            return base.Channel.UpdateSocksServer(socksServer);
        }
        
        public PrAlert.UmpAppServer.SocksServer GetSocksServerById(int id) {
            return base.Channel.GetSocksServerById(id);
        }
        
        public PrAlert.UmpAppServer.SocksServer[] GetSocksServerList() {
            return base.Channel.GetSocksServerList();
        }
        
        public PrAlert.UmpAppServer.AlertConfig[] GetAlertDataForAllAlerts() {
            return base.Channel.GetAlertDataForAllAlerts();
        }
        
        public int DeleteAlertConfigById(int alertconfig_id) {
            return base.Channel.DeleteAlertConfigById(alertconfig_id);
        }
        
        public PrAlert.UmpAppServer.Alert[] GetFiredAlertsByConfigId(int alertconfig_id) {
            return base.Channel.GetFiredAlertsByConfigId(alertconfig_id);
        }
        
        public PrAlert.UmpAppServer.Alert[] GetFiredAlerts() {
            return base.Channel.GetFiredAlerts();
        }
        
        public PrAlert.UmpAppServer.Alert AddAlert(PrAlert.UmpAppServer.Alert alert) {
            return base.Channel.AddAlert(alert);
        }
        
        public void LaunchAlertCalculation(int requestId, string commandtype) {
            base.Channel.LaunchAlertCalculation(requestId, commandtype);
        }
        
        public PrAlert.UmpAppServer.Report[] GetReportListByReportTypeId(int reportTypeId) {
            return base.Channel.GetReportListByReportTypeId(reportTypeId);
        }
        
        public PrAlert.UmpAppServer.Report[] GetReportListByDashboardName(string name) {
            return base.Channel.GetReportListByDashboardName(name);
        }
        
        public PrAlert.UmpAppServer.Report[] GetReportDerivedTypes() {
            return base.Channel.GetReportDerivedTypes();
        }
        
        public PrAlert.UmpAppServer.Report GetReportByGUID(System.Guid reportGUID) {
            return base.Channel.GetReportByGUID(reportGUID);
        }
        
        public PrAlert.UmpAppServer.Report GetReportById(int reportId) {
            return base.Channel.GetReportById(reportId);
        }
        
        public PrAlert.UmpAppServer.ReportBaseType[] GetAllReportBaseTypes() {
            return base.Channel.GetAllReportBaseTypes();
        }
        
        public PrAlert.UmpAppServer.ReportBaseType GetReportBaseTypeById(int reportBaseTypeId) {
            return base.Channel.GetReportBaseTypeById(reportBaseTypeId);
        }
        
        public PrAlert.UmpAppServer.ReportBaseType GetReportBaseTypeByGUID(System.Guid reportGUID) {
            return base.Channel.GetReportBaseTypeByGUID(reportGUID);
        }
        
        public System.Collections.Generic.Dictionary<int, string> GetErrorSets() {
            return base.Channel.GetErrorSets();
        }
        
        public PrAlert.UmpAppServer.ReportData GetReportData(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, PrAlert.UmpAppServer.QueryCriteriaItem> criteria) {
            return base.Channel.GetReportData(reportGUID, criteria);
        }
        
        public System.Data.DataSet TransformBarDataSet(System.Data.DataSet unprocessedData, System.Guid reportGUID, System.Collections.Generic.Dictionary<string, PrAlert.UmpAppServer.QueryCriteriaItem> criteria) {
            return base.Channel.TransformBarDataSet(unprocessedData, reportGUID, criteria);
        }
        
        public PrAlert.UmpAppServer.ReportGroups GetReportGroups(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, PrAlert.UmpAppServer.QueryCriteriaItem> criteria) {
            return base.Channel.GetReportGroups(reportGUID, criteria);
        }
        
        public int[] GetReportAnnotations(System.Guid cacheGuid) {
            return base.Channel.GetReportAnnotations(cacheGuid);
        }
        
        public string[] GetReportSlaImpacts(System.Guid cacheGuid) {
            return base.Channel.GetReportSlaImpacts(cacheGuid);
        }
        
        public System.Collections.Generic.Dictionary<string, PrAlert.UmpAppServer.QueryCriteriaItem> ProcessCriteria(System.Guid reportGuid, System.Collections.Generic.Dictionary<string, PrAlert.UmpAppServer.QueryCriteriaItem> criteria) {
            return base.Channel.ProcessCriteria(reportGuid, criteria);
        }
        
        public PrAlert.UmpAppServer.SavedReportRaw[] GetAllCustomTabularSavedReports() {
            return base.Channel.GetAllCustomTabularSavedReports();
        }
        
        public PrAlert.UmpAppServer.SavedReportRaw[] GetAllSavedReports() {
            return base.Channel.GetAllSavedReports();
        }
        
        public PrAlert.UmpAppServer.SavedReport[] GetAllSavedReportsForZUser(int user_id) {
            return base.Channel.GetAllSavedReportsForZUser(user_id);
        }
        
        public PrAlert.UmpAppServer.ReportSet[] GetAllReportSetsForZUser(int user_id) {
            return base.Channel.GetAllReportSetsForZUser(user_id);
        }
        
        public PrAlert.UmpAppServer.ReportSet GetReportSetById(int reportset_id) {
            return base.Channel.GetReportSetById(reportset_id);
        }
        
        public PrAlert.UmpAppServer.SavedReport[] GetAllSavedReportsByReportSetId(int reportset_id) {
            return base.Channel.GetAllSavedReportsByReportSetId(reportset_id);
        }
        
        public PrAlert.UmpAppServer.CachedReport[] GetCachedReportInstances(int savedreport_id) {
            return base.Channel.GetCachedReportInstances(savedreport_id);
        }
        
        public PrAlert.UmpAppServer.SavedReport GetSavedReportById(int savedreport_id) {
            return base.Channel.GetSavedReportById(savedreport_id);
        }
        
        public PrAlert.UmpAppServer.SavedReportRaw GetSavedReportRawById(int savedreport_id) {
            return base.Channel.GetSavedReportRawById(savedreport_id);
        }
        
        public PrAlert.DAL.EDBResult DeleteSavedReports(int[] savedreport_ids) {
            return base.Channel.DeleteSavedReports(savedreport_ids);
        }
        
        public PrAlert.UmpAppServer.SavedReport GetSavedReportByName(string savedreport_name, int derivedreport_id) {
            return base.Channel.GetSavedReportByName(savedreport_name, derivedreport_id);
        }
        
        public PrAlert.UmpAppServer.SavedReport GetSavedReportByGuid(System.Guid savedreport_guid) {
            return base.Channel.GetSavedReportByGuid(savedreport_guid);
        }
        
        public PrAlert.UmpAppServer.SavedReport GetDefaultSavedReportByTypeGUID(System.Guid reportderivedtype_guid) {
            return base.Channel.GetDefaultSavedReportByTypeGUID(reportderivedtype_guid);
        }
        
        public PrAlert.UmpAppServer.SavedReport GetDefaultTemplateByDerivedTypeGUID(System.Guid reportderivedtype_guid) {
            return base.Channel.GetDefaultTemplateByDerivedTypeGUID(reportderivedtype_guid);
        }
        
        public PrAlert.UmpAppServer.SavedReport GetLastSavedReportByTypeGUID(System.Guid reportderivedtype_guid) {
            return base.Channel.GetLastSavedReportByTypeGUID(reportderivedtype_guid);
        }
        
        public PrAlert.UmpAppServer.SavedReportRaw[] GetSavedReportsByType(int reportderivedtype_id) {
            return base.Channel.GetSavedReportsByType(reportderivedtype_id);
        }
        
        public PrAlert.UmpAppServer.SavedReportRaw[] GetSavedReportsByTypeGUID(System.Guid reportderivedtype_guid) {
            return base.Channel.GetSavedReportsByTypeGUID(reportderivedtype_guid);
        }
        
        public System.Collections.Generic.KeyValuePair<int, PrAlert.DAL.EDBResult> SaveReport(PrAlert.UmpAppServer.SavedReport newReport, bool overwrite) {
            return base.Channel.SaveReport(newReport, overwrite);
        }
        
        public void SetGlobalReportAsDefault(int savedReportId) {
            base.Channel.SetGlobalReportAsDefault(savedReportId);
        }
        
        public void SetPrivateReportAsDefault(int savedReportId) {
            base.Channel.SetPrivateReportAsDefault(savedReportId);
        }
        
        public PrAlert.UmpAppServer.PruneSettings GetPruningSettings() {
            return base.Channel.GetPruningSettings();
        }
        
        public PrAlert.UmpAppServer.AdminCustomSqlSettings GetAdminCustomSqlSettings() {
            return base.Channel.GetAdminCustomSqlSettings();
        }
        
        public PrAlert.UmpAppServer.DataCollectorSettings[] GetDataCollectorZParams() {
            return base.Channel.GetDataCollectorZParams();
        }
        
        public PrAlert.UmpAppServer.SlaSettings GetSlaZParams() {
            return base.Channel.GetSlaZParams();
        }
        
        public int GetDataCollectorUpdateMinutesBeforeTimeout() {
            return base.Channel.GetDataCollectorUpdateMinutesBeforeTimeout();
        }
        
        public int GetDataCollectorMaxChunkSize() {
            return base.Channel.GetDataCollectorMaxChunkSize();
        }
        
        public string GetAppServerLogPath() {
            return base.Channel.GetAppServerLogPath();
        }
        
        public string GetAppServerLogLevel() {
            return base.Channel.GetAppServerLogLevel();
        }
        
        public void SetDataCollectorZParams(PrAlert.UmpAppServer.DataCollectorSettings[] settings) {
            base.Channel.SetDataCollectorZParams(settings);
        }
        
        public void SetSlaZParams(PrAlert.UmpAppServer.SlaSettings settings) {
            base.Channel.SetSlaZParams(settings);
        }
        
        public void SetDataCollectorUpdateMinutesBeforeTimeout(int minutesBeforeTimeout) {
            base.Channel.SetDataCollectorUpdateMinutesBeforeTimeout(minutesBeforeTimeout);
        }
        
        public void SetDataCollectorMaxChunkSizeHours(int maxChunkValueInt) {
            base.Channel.SetDataCollectorMaxChunkSizeHours(maxChunkValueInt);
        }
        
        public string SetAppServerLogPath(string newLogPath) {
            return base.Channel.SetAppServerLogPath(newLogPath);
        }
        
        public string SetAppServerLogLevel(string newLogLevel) {
            return base.Channel.SetAppServerLogLevel(newLogLevel);
        }
        
        public void SetPruningSettings(PrAlert.UmpAppServer.PruneSettings rps) {
            base.Channel.SetPruningSettings(rps);
        }
        
        public void AddSavedReportCacheEntry(int savedreport_id, string cacheFileName) {
            base.Channel.AddSavedReportCacheEntry(savedreport_id, cacheFileName);
        }
        
        public PrAlert.UmpAppServer.SharedReportRaw[] GetSharedReports() {
            return base.Channel.GetSharedReports();
        }
        
        public System.Guid MailDashboard(string viewName, string messageBody, string fileTypes, bool includeReportURL, string[] addresses) {
            return base.Channel.MailDashboard(viewName, messageBody, fileTypes, includeReportURL, addresses);
        }
        
        public System.Guid MailDashboardInfo(PrAlert.UmpAppServer.DashboardInfo dashboardInfo, string fileTypes, bool includeReportURL, string[] addresses) {
            return base.Channel.MailDashboardInfo(dashboardInfo, fileTypes, includeReportURL, addresses);
        }
        
        public System.Guid MailDashboardInfoDetailed(PrAlert.UmpAppServer.DashboardInfo dashboardInfo, string subject, string messageBody, string fileTypes, bool includeReportURL, string[] addressees) {
            return base.Channel.MailDashboardInfoDetailed(dashboardInfo, subject, messageBody, fileTypes, includeReportURL, addressees);
        }
        
        public PrAlert.UmpAppServer.DashboardEmailingSchedule GetDashboardEmailingSchedule(string viewName) {
            return base.Channel.GetDashboardEmailingSchedule(viewName);
        }
        
        public void SetDashboardEmailingSchedule(PrAlert.UmpAppServer.DashboardEmailingSchedule reportEmailingSchedule) {
            base.Channel.SetDashboardEmailingSchedule(reportEmailingSchedule);
        }
        
        public void MailReport(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, PrAlert.UmpAppServer.QueryCriteriaItem> criteria, string fileTypes, bool includeReportURL, string[] addressees) {
            base.Channel.MailReport(reportGUID, criteria, fileTypes, includeReportURL, addressees);
        }
        
        public void MailTestEmailMessage(string mailServerName, string subject, string port, string accountName, string password, string messageBody, string fromEmail, string fromName, bool requireSSL, bool sendAnon, string toAddress) {
            base.Channel.MailTestEmailMessage(mailServerName, subject, port, accountName, password, messageBody, fromEmail, fromName, requireSSL, sendAnon, toAddress);
        }
        
        public System.Guid MailReportDetailed(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, PrAlert.UmpAppServer.QueryCriteriaItem> criteria, string reportName, string subject, string messageBody, string fileTypes, bool includeReportURL, string[] addressees) {
            return base.Channel.MailReportDetailed(reportGUID, criteria, reportName, subject, messageBody, fileTypes, includeReportURL, addressees);
        }
        
        public System.Guid MailSavedReport(int savedReportId, string mailedReportName, string fileTypes, bool includeReportUrl, string[] addressees) {
            return base.Channel.MailSavedReport(savedReportId, mailedReportName, fileTypes, includeReportUrl, addressees);
        }
        
        public System.Guid MailSavedReportWithSubject(int savedReportId, string mailedReportName, string subject, string messageBody, string fileTypes, bool includeReportUrl, string[] addressees) {
            return base.Channel.MailSavedReportWithSubject(savedReportId, mailedReportName, subject, messageBody, fileTypes, includeReportUrl, addressees);
        }
        
        public string MailScheduledObject(int commandObjectId, int requestId) {
            return base.Channel.MailScheduledObject(commandObjectId, requestId);
        }
        
        public PrAlert.DAL.EDBResult SetEmailingSchedule(PrAlert.UmpAppServer.EmailingSchedule emailingSchedule) {
            return base.Channel.SetEmailingSchedule(emailingSchedule);
        }
        
        public PrAlert.UmpAppServer.EmailingSchedule GetEmailingSchedule(int emailedObjectCommandObjectId) {
            return base.Channel.GetEmailingSchedule(emailedObjectCommandObjectId);
        }
        
        public PrAlert.UmpAppServer.EmailingSchedule[] GetDashboardEmailingScheduleList(int commandObjectId) {
            return base.Channel.GetDashboardEmailingScheduleList(commandObjectId);
        }
        
        public PrAlert.UmpAppServer.EmailingSchedule[] GetEmailingScheduleDetails(int commandObjectId) {
            return base.Channel.GetEmailingScheduleDetails(commandObjectId);
        }
        
        public PrAlert.UmpAppServer.EmailingSchedule[] GetEmailingScheduleList(int reportDerivedTypeId) {
            return base.Channel.GetEmailingScheduleList(reportDerivedTypeId);
        }
        
        public void DeleteEmailingSchedule(int commandObjectId) {
            base.Channel.DeleteEmailingSchedule(commandObjectId);
        }
        
        public void RunScheduledReport(int commandObjectId) {
            base.Channel.RunScheduledReport(commandObjectId);
        }
        
        public void UpdateDefaultUNCPathForSchedule(string uncPath) {
            base.Channel.UpdateDefaultUNCPathForSchedule(uncPath);
        }
        
        public string ExportScheduleObject(int scheduleCommandObjectId, System.Nullable<int> requestId) {
            return base.Channel.ExportScheduleObject(scheduleCommandObjectId, requestId);
        }
        
        public string ExportScheduleObjectAltaVex(int scheduleCommandObjectId, System.Nullable<int> requestId) {
            return base.Channel.ExportScheduleObjectAltaVex(scheduleCommandObjectId, requestId);
        }
        
        public string UNCExportSingleReport(int savedReportId, string savedReportName, string fileTypes, string uncpath, int saveOption, System.Nullable<int> requestId) {
            return base.Channel.UNCExportSingleReport(savedReportId, savedReportName, fileTypes, uncpath, saveOption, requestId);
        }
        
        public string UNCExportDashboard(string dashboardViewName, string fileTypes, string uncpath, int saveOption, System.Nullable<int> requestId) {
            return base.Channel.UNCExportDashboard(dashboardViewName, fileTypes, uncpath, saveOption, requestId);
        }
        
        public string TestExport(string uncpath, string domain, string username, string password) {
            return base.Channel.TestExport(uncpath, domain, username, password);
        }
        
        public PrAlert.UmpAppServer.Dashboard GetDashboardByName(string name) {
            return base.Channel.GetDashboardByName(name);
        }
        
        public PrAlert.UmpAppServer.CustomReportTypeRaw[] GetCustomReportTypesList() {
            return base.Channel.GetCustomReportTypesList();
        }
        
        public PrAlert.UmpAppServer.CustomReportType GetCustomReportTypeById(int customreporttype_id) {
            return base.Channel.GetCustomReportTypeById(customreporttype_id);
        }
        
        public PrAlert.DAL.EDBResult RunServerUpdate(int nServerUID, string commandType, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, string timeout) {
            return base.Channel.RunServerUpdate(nServerUID, commandType, fromDate, toDate, timeout);
        }
        
        public System.Collections.Generic.Dictionary<int, PrAlert.DAL.EDBResult> RunMultipleServerUpdates(string commandType, int[] serverIds, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, string timeout) {
            return base.Channel.RunMultipleServerUpdates(commandType, serverIds, fromDate, toDate, timeout);
        }
        
        public System.Collections.Generic.Dictionary<int, PrAlert.DAL.EDBResult> CollectLogCapture(string commandType, int[] serverIds) {
            return base.Channel.CollectLogCapture(commandType, serverIds);
        }
        
        public string GetXMLServerPropertiesByServerId(int serverId) {
            return base.Channel.GetXMLServerPropertiesByServerId(serverId);
        }
        
        public PrAlert.DAL.EDBResult DeleteServers(int[] serverIds) {
            return base.Channel.DeleteServers(serverIds);
        }
        
        public int[] TestServerConnection(int[] serverIds) {
            return base.Channel.TestServerConnection(serverIds);
        }
        
        public string[] GetDuplicateServerNamesFromDB(int productId, string[] serverNames) {
            return base.Channel.GetDuplicateServerNamesFromDB(productId, serverNames);
        }
        
        public PrAlert.UmpAppServer.Server[] AddServers(System.Collections.Generic.Dictionary<object, object> serverPropTable, PrAlert.UmpAppServer.Server[] servers) {
            return base.Channel.AddServers(serverPropTable, servers);
        }
        
        public PrAlert.DAL.EDBResult EditServers(System.Collections.Generic.Dictionary<object, object> serverPropTable, int[] servers) {
            return base.Channel.EditServers(serverPropTable, servers);
        }
        
        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<string, string>> CheckServerConnectionStatus(int[] requestIds) {
            return base.Channel.CheckServerConnectionStatus(requestIds);
        }
        
        public PrAlert.UmpAppServer.Server GetServerById(int serverId) {
            return base.Channel.GetServerById(serverId);
        }
        
        public System.Collections.Generic.Dictionary<object, object> GetServerPropertiesByServerIds(int[] list) {
            return base.Channel.GetServerPropertiesByServerIds(list);
        }
        
        public void DecommissionServer(int[] serverIds) {
            base.Channel.DecommissionServer(serverIds);
        }
        
        public PrAlert.UmpAppServer.ServerWithScheduleGroupProperties[] GetServerWithScheduleGroupPropertiesList() {
            return base.Channel.GetServerWithScheduleGroupPropertiesList();
        }
        
        public string[] GetUpdateTypesSupportedByServer(int serverId) {
            return base.Channel.GetUpdateTypesSupportedByServer(serverId);
        }
        
        public PrAlert.UmpAppServer.Server[] GetServerList() {
            return base.Channel.GetServerList();
        }
        
        public PrAlert.DAL.EDBResult SetEffectiveDDDate(PrAlert.UmpAppServer.serverPolicyPair[] serverPolicyPairs, System.DateTime date) {
            return base.Channel.SetEffectiveDDDate(serverPolicyPairs, date);
        }
        
        public string GetReportCriteriaHTMLString(int criteriaId) {
            return base.Channel.GetReportCriteriaHTMLString(criteriaId);
        }
        
        public void SetReportDataCriteriaSavedReport(int savedreportId, System.Guid reportGuid, System.Guid operationGuid) {
            base.Channel.SetReportDataCriteriaSavedReport(savedreportId, reportGuid, operationGuid);
        }
        
        public PrAlert.UmpAppServer.ServerView[] GetServerViewList() {
            return base.Channel.GetServerViewList();
        }
        
        public PrAlert.DAL.EDBResult AddServerGroup(ref PrAlert.UmpAppServer.ServerGroup type) {
            return base.Channel.AddServerGroup(ref type);
        }
        
        public void UpdateServerGroup(PrAlert.UmpAppServer.ServerGroup servergroup) {
            base.Channel.UpdateServerGroup(servergroup);
        }
        
        public void DeleteServerGroups(int[] groupIds) {
            base.Channel.DeleteServerGroups(groupIds);
        }
        
        public PrAlert.UmpAppServer.ServerGroup[] GetServerGroupsByIds(int[] groupIds) {
            return base.Channel.GetServerGroupsByIds(groupIds);
        }
        
        public PrAlert.UmpAppServer.ServerGroup[] GetServerGroupList() {
            return base.Channel.GetServerGroupList();
        }
        
        public PrAlert.UmpAppServer.ClientView[] GetClientViewList(int serverId) {
            return base.Channel.GetClientViewList(serverId);
        }
        
        public PrAlert.UmpAppServer.DatabaseOperation[] GetDatabaseOperationList(string commandType, PrAlert.UmpAppServer.EStatusCode statusCode, PrAlert.UmpAppServer.ESchedulingStatus isScheduled) {
            return base.Channel.GetDatabaseOperationList(commandType, statusCode, isScheduled);
        }
        
        public void CancelRequest(int[] requestIds) {
            base.Channel.CancelRequest(requestIds);
        }
        
        public PrAlert.UmpAppServer.BackupProduct[] GetBackupProductList() {
            return base.Channel.GetBackupProductList();
        }
        
        public PrAlert.UmpAppServer.BackupProduct GetBackupProductById(int productId) {
            return base.Channel.GetBackupProductById(productId);
        }
        
        public PrAlert.UmpAppServer.BackupProduct GetBackupProductByServerId(int serverId) {
            return base.Channel.GetBackupProductByServerId(serverId);
        }
        
        public string[] GetServerUpdateTypesByProductId(int productId) {
            return base.Channel.GetServerUpdateTypesByProductId(productId);
        }
        
        public PrAlert.UmpAppServer.BackupProduct[] GetBackupProductsByServerIds(int[] list) {
            return base.Channel.GetBackupProductsByServerIds(list);
        }
        
        public string GetXMLPropertiesDefinitionByProductId(int productId) {
            return base.Channel.GetXMLPropertiesDefinitionByProductId(productId);
        }
        
        public string[] GetAllPossibleTypesOfUpdate() {
            return base.Channel.GetAllPossibleTypesOfUpdate();
        }
        
        public PrAlert.UmpAppServer.DUS[] GetDUSList() {
            return base.Channel.GetDUSList();
        }
        
        public PrAlert.UmpAppServer.DUS[] GetDUSListForProducts(int[] productIds) {
            return base.Channel.GetDUSListForProducts(productIds);
        }
        
        public PrAlert.UmpAppServer.DUS GetDUSByServerId(int serverId) {
            return base.Channel.GetDUSByServerId(serverId);
        }
        
        public PrAlert.UmpAppServer.ServerSchedule[] GetServerSchedule(int serverId, string commandType) {
            return base.Channel.GetServerSchedule(serverId, commandType);
        }
        
        public PrAlert.UmpAppServer.ServerSchedule[] GetServerSchedulesByServerIds(string commandType, int[] serverIds) {
            return base.Channel.GetServerSchedulesByServerIds(commandType, serverIds);
        }
        
        public PrAlert.UmpAppServer.ScheduleGroup GetScheduleGroupById(int groupId) {
            return base.Channel.GetScheduleGroupById(groupId);
        }
        
        public PrAlert.UmpAppServer.ScheduleGroup GetScheduleGroupByName(string scheduleName) {
            return base.Channel.GetScheduleGroupByName(scheduleName);
        }
        
        public PrAlert.DAL.EDBResult SaveScheduleGroup(ref PrAlert.UmpAppServer.ScheduleGroup sg) {
            return base.Channel.SaveScheduleGroup(ref sg);
        }
        
        public PrAlert.DAL.EDBResult DeleteScheduleGroup(int groupId) {
            return base.Channel.DeleteScheduleGroup(groupId);
        }
        
        public PrAlert.UmpAppServer.ScheduleGroupView[] GetScheduleGroupViewList(PrAlert.UmpAppServer.EScheduleGroupType type) {
            return base.Channel.GetScheduleGroupViewList(type);
        }
        
        public PrAlert.UmpAppServer.ScheduleGroupForDisplay[] GetScheduleGroupList(PrAlert.UmpAppServer.EScheduleGroupType type, bool showUnscheduled) {
            return base.Channel.GetScheduleGroupList(type, showUnscheduled);
        }
        
        public PrAlert.DAL.EDBResult AssignScheduleGroupToMultipleServers(int scheduleGroupId, System.Collections.Generic.Dictionary<string, int[]> servers) {
            return base.Channel.AssignScheduleGroupToMultipleServers(scheduleGroupId, servers);
        }
        
        public int[] GetDatabaseMaintenanceScheduleIds() {
            return base.Channel.GetDatabaseMaintenanceScheduleIds();
        }
        
        public PrAlert.UmpAppServer.PauseResumeScheduleResult PauseResumeAllSchedules() {
            return base.Channel.PauseResumeAllSchedules();
        }
        
        public System.TimeZoneInfo GetTimeZoneInfoById(int timezoneId) {
            return base.Channel.GetTimeZoneInfoById(timezoneId);
        }
        
        public PrAlert.UmpAppServer.TimeZone[] GetTimeZoneList() {
            return base.Channel.GetTimeZoneList();
        }
        
        public PrAlert.UmpAppServer.TimeZone[] GetTimeZoneListWithParam(bool getLogicalTimeZones) {
            return base.Channel.GetTimeZoneListWithParam(getLogicalTimeZones);
        }
        
        public PrAlert.UmpAppServer.TimeZone GetTimeZoneByServerId(int serverId) {
            return base.Channel.GetTimeZoneByServerId(serverId);
        }
        
        public void SetDashboardCustomizationSettings(PrAlert.UmpAppServer.DashboardCustomization settings, PrAlert.UmpAppServer.DashboardMetadata[] dmlist, bool applyToMe, string[] groups, bool resetUserSettings, bool overwriteAllPersonalSettings) {
            base.Channel.SetDashboardCustomizationSettings(settings, dmlist, applyToMe, groups, resetUserSettings, overwriteAllPersonalSettings);
        }
        
        public string GetUIXMLMetadata() {
            return base.Channel.GetUIXMLMetadata();
        }
        
        public bool IsAdmin() {
            return base.Channel.IsAdmin();
        }
        
        public PrAlert.UmpAppServer.GroupInfo[] GetAllGroups() {
            return base.Channel.GetAllGroups();
        }
        
        public PrAlert.UmpAppServer.UserInfo[] GetUsersByGroupName(string groupName) {
            return base.Channel.GetUsersByGroupName(groupName);
        }
        
        public void AddUsers(string groupName, PrAlert.UmpAppServer.UserInfo[] users) {
            base.Channel.AddUsers(groupName, users);
        }
        
        public void RemoveUsers(string currentUserSid, string action, string groupName, string[] sids) {
            base.Channel.RemoveUsers(currentUserSid, action, groupName, sids);
        }
        
        public PrAlert.UmpAppServer.UserInfo[] FindUsers(string filter, string userName, string password) {
            return base.Channel.FindUsers(filter, userName, password);
        }
        
        public PrAlert.UmpAppServer.ERole GetMostPrivilegedRoleForCurrentUser() {
            return base.Channel.GetMostPrivilegedRoleForCurrentUser();
        }
        
        public PrAlert.UmpAppServer.UserInfo[] GetUsersBySIDS(string[] sids) {
            return base.Channel.GetUsersBySIDS(sids);
        }
        
        public void UpdateUserZoneAssignment(string sid, int[] zonesIds) {
            base.Channel.UpdateUserZoneAssignment(sid, zonesIds);
        }
        
        public PrAlert.UmpAppServer.CommandType GetCommandTypeByName(string name) {
            return base.Channel.GetCommandTypeByName(name);
        }
        
        public PrAlert.UmpAppServer.Activity[] GetActivitiesByRequestId(int requestId) {
            return base.Channel.GetActivitiesByRequestId(requestId);
        }
        
        public PrAlert.UmpAppServer.Request[] GetRequestsByServerIdAndCommandType(int serverId, string commandType) {
            return base.Channel.GetRequestsByServerIdAndCommandType(serverId, commandType);
        }
        
        public PrAlert.UmpAppServer.Request GetRequestById(int requestId) {
            return base.Channel.GetRequestById(requestId);
        }
        
        public System.Collections.Generic.Dictionary<string, string> GetFieldsWithDisplayNames(string typename) {
            return base.Channel.GetFieldsWithDisplayNames(typename);
        }
        
        public System.Collections.Generic.Dictionary<int, string> GetUserErrorCategories() {
            return base.Channel.GetUserErrorCategories();
        }
        
        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<int, string>[]> GetUserErrorMappings() {
            return base.Channel.GetUserErrorMappings();
        }
        
        public void UpdateUserErrorCategory(int categoryId, string categoryName) {
            base.Channel.UpdateUserErrorCategory(categoryId, categoryName);
        }
        
        public void DeleteUserErrorMapping(int categoryId, int productId, string errorCode) {
            base.Channel.DeleteUserErrorMapping(categoryId, productId, errorCode);
        }
        
        public void UpdateUserErrorMapping(int categoryId, int newProductId, System.Nullable<int> oldProductId, string newErrorCode, string oldErrorCode) {
            base.Channel.UpdateUserErrorMapping(categoryId, newProductId, oldProductId, newErrorCode, oldErrorCode);
        }
        
        public string[] GetTicketTemplateFiles() {
            return base.Channel.GetTicketTemplateFiles();
        }
        
        public string LoadTemplateFileText(string fileName) {
            return base.Channel.LoadTemplateFileText(fileName);
        }
        
        public System.Collections.Generic.KeyValuePair<string, string>[] GetTextKeysAndDefaults(string fileText) {
            return base.Channel.GetTextKeysAndDefaults(fileText);
        }
        
        public string GetTemplateFileName(PrAlert.UmpAppServer.AlertConfig config) {
            return base.Channel.GetTemplateFileName(config);
        }
        
        public PrAlert.UmpAppServer.AlertConfig SetTemplateFileName(PrAlert.UmpAppServer.AlertConfig config, string fileName) {
            return base.Channel.SetTemplateFileName(config, fileName);
        }
        
        public System.Collections.Generic.KeyValuePair<string, string>[] GetTemplateUserStrings(PrAlert.UmpAppServer.AlertConfig config) {
            return base.Channel.GetTemplateUserStrings(config);
        }
        
        public PrAlert.UmpAppServer.AlertConfig SetTemplateUserStrings(PrAlert.UmpAppServer.AlertConfig config, System.Collections.Generic.KeyValuePair<string, string>[] userStrings) {
            return base.Channel.SetTemplateUserStrings(config, userStrings);
        }
        
        public PrAlert.UmpAppServer.AlertConfigType[] GetAlertConfigTypes() {
            return base.Channel.GetAlertConfigTypes();
        }
        
        public PrAlert.UmpAppServer.AlertConfig AddAlertConfig(PrAlert.UmpAppServer.AlertConfig config) {
            return base.Channel.AddAlertConfig(config);
        }
        
        public PrAlert.UmpAppServer.AlertConfig UpdateAlertConfig(PrAlert.UmpAppServer.AlertConfig config) {
            return base.Channel.UpdateAlertConfig(config);
        }
        
        public PrAlert.UmpAppServer.AlertConfig GetAlertConfigById(int alertconfig_id) {
            return base.Channel.GetAlertConfigById(alertconfig_id);
        }
    }
}
