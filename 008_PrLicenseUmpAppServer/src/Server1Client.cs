namespace PrLicense.UmpAppServer
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class Server1Client : System.ServiceModel.ClientBase<Server1>, Server1
    {

        #region Constructors

        public Server1Client()
        {
        }

        public Server1Client(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }

        public Server1Client(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public Server1Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public Server1Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        #endregion

        #region OperationContracts

        public void AddRuleZones(RuleZone[] ruleZones)
        {
            this.Channel.AddRuleZones(ruleZones);
        }

        public void DeleteRuleZones(int ruleId)
        {
            this.Channel.DeleteRuleZones(ruleId);
        }

        public System.Collections.Generic.Dictionary<string, QueryCriteriaItem> GetRuleZoneCriteria(int ruleId)
        {
            return this.Channel.GetRuleZoneCriteria(ruleId);
        }

        public void AddRuleZoneCriteria(int ruleId, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria)
        {
            this.Channel.AddRuleZoneCriteria(ruleId, criteria);
        }

        public void DeleteRuleZoneCriteria(int ruleId)
        {
            this.Channel.DeleteRuleZoneCriteria(ruleId);
        }

        public Owner[] GetOwners()
        {
            return this.Channel.GetOwners();
        }

        public Owner GetOwnerById(int id)
        {
            return this.Channel.GetOwnerById(id);
        }

        public Common.Enums.EDBResult AddNonDomainUser(ZUserEntity nonDomainUser)
        {
            return this.Channel.AddNonDomainUser(nonDomainUser);
        }

        public ZUserEntity FindNonDomainUser(string userName)
        {
            return this.Channel.FindNonDomainUser(userName);
        }

        public ZUserEntity FindNonDomainUserByUserId(int user_id)
        {
            return this.Channel.FindNonDomainUserByUserId(user_id);
        }

        public void UpdateNonDomainUser(ZUserEntity nonDomainUser)
        {
            this.Channel.UpdateNonDomainUser(nonDomainUser);
        }

        public void DeleteNonDomainUser(int userId, string userName)
        {
            this.Channel.DeleteNonDomainUser(userId, userName);
        }

        public Common.Enums.EDBResult DeleteNonDomainUsers(int[] userIds)
        {
            return this.Channel.DeleteNonDomainUsers(userIds);
        }

        public int LoginNonDomainUser(string userName, string password)
        {
            return this.Channel.LoginNonDomainUser(userName, password);
        }

        public Common.Enums.EDBResult AssignUsersToRole(int roleId, int[] userIds)
        {
            return this.Channel.AssignUsersToRole(roleId, userIds);
        }

        public Common.Enums.EDBResult UnassignUsersFromRole(int roleId, int[] userIds)
        {
            return this.Channel.UnassignUsersFromRole(roleId, userIds);
        }

        public ZRoleEntity[] GetZRoles()
        {
            return this.Channel.GetZRoles();
        }

        public Common.Enums.EDBResult AddZRole(ZRoleEntity zRole)
        {
            return this.Channel.AddZRole(zRole);
        }

        public Common.Enums.EDBResult UpdateZRole(ZRoleEntity zRole)
        {
            return this.Channel.UpdateZRole(zRole);
        }

        public Common.Enums.EDBResult DeleteZRole(int[] roleIds)
        {
            return this.Channel.DeleteZRole(roleIds);
        }

        public Common.Enums.EDBResult AssignReportSetsToRoles(int[] roleIds, int[] reportSetIds)
        {
            return this.Channel.AssignReportSetsToRoles(roleIds, reportSetIds);
        }

        public Common.Enums.EDBResult UnassignReportSetsFromRoles(int[] roleIds, int[] reportSetIds)
        {
            return this.Channel.UnassignReportSetsFromRoles(roleIds, reportSetIds);
        }

        public ZReportSetEntity[] GetZReportSets()
        {
            return this.Channel.GetZReportSets();
        }

        public Common.Enums.EDBResult AddZReportSet(ZReportSetEntity zReportSet)
        {
            return this.Channel.AddZReportSet(zReportSet);
        }

        public Common.Enums.EDBResult UpdateZReportSet(ZReportSetEntity zReportSet)
        {
            return this.Channel.UpdateZReportSet(zReportSet);
        }

        public Common.Enums.EDBResult DeleteZReportSet(int[] reportSetIds)
        {
            return this.Channel.DeleteZReportSet(reportSetIds);
        }

        public Common.Enums.EDBResult AssignSavedReportsToReportSets(int[] reportSetIds, int[] savedReportIds)
        {
            return this.Channel.AssignSavedReportsToReportSets(reportSetIds, savedReportIds);
        }

        public Common.Enums.EDBResult UnassignSavedReportsFromReportSets(int[] reportSetIds, int[] savedReportIds)
        {
            return this.Channel.UnassignSavedReportsFromReportSets(reportSetIds, savedReportIds);
        }

        public int LaunchDbMaintenancePruning(int requestId)
        {
            return this.Channel.LaunchDbMaintenancePruning(requestId);
        }

        public Client[] GetClientsByZoneType(string typeName)
        {
            return this.Channel.GetClientsByZoneType(typeName);
        }

        public ClientListSerialized GetClientsByFqZone(string fqZone)
        {
            return this.Channel.GetClientsByFqZone(fqZone);
        }

        public Client GetClientById(int id)
        {
            return this.Channel.GetClientById(id);
        }

        public Client[] GetClientsByClientIds(string[] clientIds)
        {
            return this.Channel.GetClientsByClientIds(clientIds);
        }

        public Client[] GetClientsByNamePatternAndZone(string namePattern, int zoneID, int zoneTypeID)
        {
            return this.Channel.GetClientsByNamePatternAndZone(namePattern, zoneID, zoneTypeID);
        }

        public Client[] GetClientsByPriceListId(int priceListId)
        {
            return this.Channel.GetClientsByPriceListId(priceListId);
        }

        public Client[] GetClientsNotAssignedToPriceLists(string clientNamePattern)
        {
            return this.Channel.GetClientsNotAssignedToPriceLists(clientNamePattern);
        }

        public Client[] GetClientsNotAssignedToSLA(string clientNamePattern)
        {
            return this.Channel.GetClientsNotAssignedToSLA(clientNamePattern);
        }

        public System.Collections.Generic.Dictionary<string, AssignedItem[]> GetItemsAssignedToClients(int[] clientIds)
        {
            return this.Channel.GetItemsAssignedToClients(clientIds);
        }

        public void SaveItemsAssignedToClients(int[] clientIds, System.Collections.Generic.Dictionary<string, AssignedItem[]> assignedItems, System.Collections.Generic.Dictionary<string, AssignedItem[]> unassignedItems)
        {
            this.Channel.SaveItemsAssignedToClients(clientIds, assignedItems, unassignedItems);
        }

        public void SetClientIgnores(ClientIgnore[] ignores)
        {
            this.Channel.SetClientIgnores(ignores);
        }

        public System.Guid AddAnnotation(Annotation annt, int[] clientIds)
        {
            return this.Channel.AddAnnotation(annt, clientIds);
        }

        public Annotation GetAnnotationById(int annId)
        {
            return this.Channel.GetAnnotationById(annId);
        }

        public void DeleteAnnotation(int annId)
        {
            this.Channel.DeleteAnnotation(annId);
        }

        public Annotation[] GetAnnotationsByClientIdAndDateRange(int[] clientIds, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> timeZoneId)
        {
            return this.Channel.GetAnnotationsByClientIdAndDateRange(clientIds, dateFrom, dateTo, timeZoneId);
        }

        public PriceList[] GetAllPriceLists(string filter)
        {
            return this.Channel.GetAllPriceLists(filter);
        }

        public PriceList GetPriceListById(int priceListId)
        {
            return this.Channel.GetPriceListById(priceListId);
        }

        public Common.Enums.EDBResult SavePriceList(PriceList pl)
        {
            return this.Channel.SavePriceList(pl);
        }

        public Common.Enums.EDBResult DeletePriceList(int priceListId)
        {
            return this.Channel.DeletePriceList(priceListId);
        }

        public string[] GetVersions()
        {
            return this.Channel.GetVersions();
        }

        public License[] GetProductLicenses()
        {
            return this.Channel.GetProductLicenses();
        }

        public Common.Enums.EDBResult AddProductKey(string key)
        {
            return this.Channel.AddProductKey(key);
        }

        public void DeleteProductKey(string key)
        {
            this.Channel.DeleteProductKey(key);
        }

        public void SaveSQLServerSettings(string serverName, string databaseName, bool winAuth, string login, string password, int timeout, int maxConnections)
        {
            this.Channel.SaveSQLServerSettings(serverName, databaseName, winAuth, login, password, timeout, maxConnections);
        }

        public string GetSQLServerSettings()
        {
            return this.Channel.GetSQLServerSettings();
        }

        public string GetConfigParam(string name, bool isEncrypted)
        {
            return this.Channel.GetConfigParam(name, isEncrypted);
        }

        public string GetConfigParamForHost(string name, bool isEncrypted, int hostnodeId)
        {
            return this.Channel.GetConfigParamForHost(name, isEncrypted, hostnodeId);
        }

        public void UpdateConfigParam(string name, string value, bool isEncrypted)
        {
            this.Channel.UpdateConfigParam(name, value, isEncrypted);
        }

        public void UpdateConfigParamForHost(string name, string value, bool isEncrypted, int hostnodeId)
        {
            this.Channel.UpdateConfigParamForHost(name, value, isEncrypted, hostnodeId);
        }

        public int GetInUseLicenseCount()
        {
            return this.Channel.GetInUseLicenseCount();
        }

        public void UpdateCurrentLicenseUsageCount()
        {
            this.Channel.UpdateCurrentLicenseUsageCount();
        }

        public CallbackInfo GetCallbackInfo(System.Guid guid)
        {
            return this.Channel.GetCallbackInfo(guid);
        }

        public void CancelCallback(System.Guid operationGuid)
        {
            this.Channel.CancelCallback(operationGuid);
        }

        public System.Collections.Generic.Dictionary<System.Guid, string> GetDisallowedReports(int userGroup)
        {
            return this.Channel.GetDisallowedReports(userGroup);
        }

        public void SetDisallowedReports(int userGroup, System.Collections.Generic.Dictionary<System.Guid, string> disallowedReports)
        {
            this.Channel.SetDisallowedReports(userGroup, disallowedReports);
        }

        public Rule GetRuleById(int id)
        {
            return this.Channel.GetRuleById(id);
        }

        public Rule[] GetRulesByGroupId(int groupId)
        {
            return this.Channel.GetRulesByGroupId(groupId);
        }

        public System.Collections.Generic.Dictionary<string, object> AddRule(Rule rule)
        {
            return this.Channel.AddRule(rule);
        }

        public Common.Enums.EDBResult UpdateRule(Rule rule)
        {
            return this.Channel.UpdateRule(rule);
        }

        public void DeleteRules(int[] ruleIds)
        {
            this.Channel.DeleteRules(ruleIds);
        }

        public bool MoveUpRule(int[] ruleIds)
        {
            return this.Channel.MoveUpRule(ruleIds);
        }

        public bool MoveDownRule(int[] ruleIds)
        {
            return this.Channel.MoveDownRule(ruleIds);
        }

        public void MoveToRule(int[] ruleIds, int positionEnum, int innerSelfRuleId, int selGroupId)
        {
            this.Channel.MoveToRule(ruleIds, positionEnum, innerSelfRuleId, selGroupId);
        }

        public void GenerateSearchClientPattern(int ruleId)
        {
            this.Channel.GenerateSearchClientPattern(ruleId);
        }

        public void ApplyRules()
        {
            this.Channel.ApplyRules();
        }

        public void ApplyRulesOnClients(int[] clientIds)
        {
            this.Channel.ApplyRulesOnClients(clientIds);
        }

        public RuleGroup[] GetRuleGroups()
        {
            return this.Channel.GetRuleGroups();
        }

        public Common.Enums.EDBResult AddRuleGroup(RuleGroup ruleGroup)
        {
            return this.Channel.AddRuleGroup(ruleGroup);
        }

        public Common.Enums.EDBResult UpdateRuleGroup(RuleGroup ruleGroup)
        {
            return this.Channel.UpdateRuleGroup(ruleGroup);
        }

        public void DeleteRuleGroup(int[] groupIds)
        {
            this.Channel.DeleteRuleGroup(groupIds);
        }

        public RuleGroup[] GetRuleGroupsByIds(int[] groupIds)
        {
            return this.Channel.GetRuleGroupsByIds(groupIds);
        }

        public RuleGroup GetRuleGroupByEval(int evalOrder)
        {
            return this.Channel.GetRuleGroupByEval(evalOrder);
        }

        public void MoveUpRuleGroup(int[] groupIds)
        {
            this.Channel.MoveUpRuleGroup(groupIds);
        }

        public void MoveDownRuleGroup(int[] groupIds)
        {
            this.Channel.MoveDownRuleGroup(groupIds);
        }

        public void MoveToRuleGroup(int groupToMoveId, int positionEnum, int posRefRuleId)
        {
            this.Channel.MoveToRuleGroup(groupToMoveId, positionEnum, posRefRuleId);
        }

        public int GetMaxZQueryCriteriaId()
        {
            return this.Channel.GetMaxZQueryCriteriaId();
        }

        public int AddZQueryCriteria(ZQueryCriteria[] zqcs)
        {
            return this.Channel.AddZQueryCriteria(zqcs);
        }

        public ZQueryCriteria[] GetZQueryCriteriaSetById(int zqcsId)
        {
            return this.Channel.GetZQueryCriteriaSetById(zqcsId);
        }

        public void DeleteZQueryCriteriaSet(int zqcsId)
        {
            this.Channel.DeleteZQueryCriteriaSet(zqcsId);
        }

        public System.Collections.Generic.Dictionary<string, QueryCriteriaItem> GetRuleCriteria(int id)
        {
            return this.Channel.GetRuleCriteria(id);
        }

        public int AddRuleCriteria(System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria)
        {
            return this.Channel.AddRuleCriteria(criteria);
        }

        public void UpdateRuleCriteria(int id, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria)
        {
            this.Channel.UpdateRuleCriteria(id, criteria);
        }

        public void DeleteRuleCriteria(int id)
        {
            this.Channel.DeleteRuleCriteria(id);
        }

        public RuleZone[] GetRuleZones(int ruleId)
        {
            return this.Channel.GetRuleZones(ruleId);
        }

        public void AddSavedReportCacheEntry(int savedreport_id, string cacheFileName)
        {
            this.Channel.AddSavedReportCacheEntry(savedreport_id, cacheFileName);
        }

        public System.Guid MailDashboard(string viewName, string messageBody, string fileTypes, string[] adressees)
        {
            return this.Channel.MailDashboard(viewName, messageBody, fileTypes, adressees);
        }

        public System.Guid MailDashboardInfo(DashboardInfo dashboardInfo, string fileTypes, string[] addressees)
        {
            return this.Channel.MailDashboardInfo(dashboardInfo, fileTypes, addressees);
        }

        public System.Guid MailDashboardInfoDetailed(DashboardInfo dashboardInfo, string subject, string messageBody, string fileTypes, string[] addressees)
        {
            return this.Channel.MailDashboardInfoDetailed(dashboardInfo, subject, messageBody, fileTypes, addressees);
        }

        public DashboardEmailingSchedule GetDashboardEmailingSchedule(string viewName)
        {
            return this.Channel.GetDashboardEmailingSchedule(viewName);
        }

        public void SetDashboardEmailingSchedule(DashboardEmailingSchedule reportEmailingSchedule)
        {
            this.Channel.SetDashboardEmailingSchedule(reportEmailingSchedule);
        }

        public void MailReport(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria, string fileTypes, string[] addressees)
        {
            this.Channel.MailReport(reportGUID, criteria, fileTypes, addressees);
        }

        public void MailTestEmailMessage(string mailServerName, string subject, string port, string accountName, string password, string messageBody, string fromEmail, string fromName, string toAddress)
        {
            this.Channel.MailTestEmailMessage(mailServerName, subject, port, accountName, password, messageBody, fromEmail, fromName, toAddress);
        }

        public System.Guid MailReportDetailed(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria, string subject, string messageBody, string fileTypes, string[] addressees)
        {
            return this.Channel.MailReportDetailed(reportGUID, criteria, subject, messageBody, fileTypes, addressees);
        }

        public System.Guid MailSavedReport(int savedReportId, string mailedReportName, string fileTypes, string[] addressees)
        {
            return this.Channel.MailSavedReport(savedReportId, mailedReportName, fileTypes, addressees);
        }

        public System.Guid MailSavedReportWithSubject(int savedReportId, string mailedReportName, string subject, string messageBody, string fileTypes, string[] addressees)
        {
            return this.Channel.MailSavedReportWithSubject(savedReportId, mailedReportName, subject, messageBody, fileTypes, addressees);
        }

        public void MailScheduledObject(int commandObjectId, int requestId)
        {
            this.Channel.MailScheduledObject(commandObjectId, requestId);
        }

        public Common.Enums.EDBResult SetEmailingSchedule(EmailingSchedule emailingSchedule)
        {
            return this.Channel.SetEmailingSchedule(emailingSchedule);
        }

        public EmailingSchedule GetEmailingSchedule(int emailedObjectCommandObjectId)
        {
            return this.Channel.GetEmailingSchedule(emailedObjectCommandObjectId);
        }

        public EmailingSchedule[] GetDashboardEmailingScheduleList(int commandObjectId)
        {
            return this.Channel.GetDashboardEmailingScheduleList(commandObjectId);
        }

        public EmailingSchedule[] GetEmailingScheduleDetails(int commandObjectId)
        {
            return this.Channel.GetEmailingScheduleDetails(commandObjectId);
        }

        public EmailingSchedule[] GetEmailingScheduleList(int reportDerivedTypeId)
        {
            return this.Channel.GetEmailingScheduleList(reportDerivedTypeId);
        }

        public void DeleteEmailingSchedule(int commandObjectId)
        {
            this.Channel.DeleteEmailingSchedule(commandObjectId);
        }

        public void UpdateDefaultUNCPathForSchedule(string uncPath)
        {
            this.Channel.UpdateDefaultUNCPathForSchedule(uncPath);
        }

        public string ExportScheduleObject(int scheduleCommandObjectId, System.Nullable<int> requestId)
        {
            return this.Channel.ExportScheduleObject(scheduleCommandObjectId, requestId);
        }

        public string UNCExportSingleReport(int savedReportId, string savedReportName, string fileTypes, string uncpath, int saveOption, System.Nullable<int> requestId)
        {
            return this.Channel.UNCExportSingleReport(savedReportId, savedReportName, fileTypes, uncpath, saveOption, requestId);
        }

        public string UNCExportDashboard(string dashboardViewName, string fileTypes, string uncpath, int saveOption, System.Nullable<int> requestId)
        {
            return this.Channel.UNCExportDashboard(dashboardViewName, fileTypes, uncpath, saveOption, requestId);
        }

        public string TestExport(string uncpath, string domain, string username, string password)
        {
            return this.Channel.TestExport(uncpath, domain, username, password);
        }

        public Dashboard GetDashboardByName(string name)
        {
            return this.Channel.GetDashboardByName(name);
        }

        public CustomReportTypeRaw[] GetCustomReportTypesList()
        {
            return this.Channel.GetCustomReportTypesList();
        }

        public CustomReportType GetCustomReportTypeById(int customreporttype_id)
        {
            return this.Channel.GetCustomReportTypeById(customreporttype_id);
        }

        public Common.Enums.EDBResult DeleteCustomReportTypes(int[] customreporttype_ids)
        {
            return this.Channel.DeleteCustomReportTypes(customreporttype_ids);
        }

        public System.Collections.Generic.KeyValuePair<int, Common.Enums.EDBResult> SaveCustomReportType(CustomReportType newReport, bool overwrite)
        {
            return this.Channel.SaveCustomReportType(newReport, overwrite);
        }

        public int ReAssignSaveReportsOwner(int[] saveReportIds, int webUserId, System.Nullable<int> accessSettings)
        {
            return this.Channel.ReAssignSaveReportsOwner(saveReportIds, webUserId, accessSettings);
        }

        public UserEntity[] GetUserList()
        {
            return this.Channel.GetUserList();
        }

        public LookupItem[] GetCriteriaLookupItems(string criteriaName, string qualifier, string filter, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> scopingCriteria)
        {
            return this.Channel.GetCriteriaLookupItems(criteriaName, qualifier, filter, scopingCriteria);
        }

        public string[] GetCriteriaQualifiers(string qualifierProcName)
        {
            return this.Channel.GetCriteriaQualifiers(qualifierProcName);
        }

        public ZoneType[] GetZoneTypes()
        {
            return this.Channel.GetZoneTypes();
        }

        public ZoneType GetZoneTypeById(int id)
        {
            return this.Channel.GetZoneTypeById(id);
        }

        public ZoneType GetZoneTypeByName(string name)
        {
            return this.Channel.GetZoneTypeByName(name);
        }

        public Zone GetZoneById(int id)
        {
            return this.Channel.GetZoneById(id);
        }

        public Zone GetZoneByName(string fqName)
        {
            return this.Channel.GetZoneByName(fqName);
        }

        public Zone[] GetZonesByRuleId(int id)
        {
            return this.Channel.GetZonesByRuleId(id);
        }

        public Zone[] GetZonesByZoneType(int typeId, bool immediateChildrenOnly)
        {
            return this.Channel.GetZonesByZoneType(typeId, immediateChildrenOnly);
        }

        public void AddZoneType(ZoneType type)
        {
            this.Channel.AddZoneType(type);
        }

        public void UpdateZoneType(ZoneType type)
        {
            this.Channel.UpdateZoneType(type);
        }

        public void DeleteZoneType(int id)
        {
            this.Channel.DeleteZoneType(id);
        }

        public Zone[] GetZonesByParent(int parentId)
        {
            return this.Channel.GetZonesByParent(parentId);
        }

        public Common.Enums.EDBResult AddZone(ref Zone type)
        {
            return this.Channel.AddZone(ref type);
        }

        public void UpdateZone(Zone zone)
        {
            this.Channel.UpdateZone(zone);
        }

        public void DeleteZone(int id)
        {
            this.Channel.DeleteZone(id);
        }

        public Zone[] SearchZones(string filter, int zoneTypeID)
        {
            return this.Channel.SearchZones(filter, zoneTypeID);
        }

        public void SetZoneEnforcementLevel(string level)
        {
            this.Channel.SetZoneEnforcementLevel(level);
        }

        public string GetZoneEnforcementLevel()
        {
            return this.Channel.GetZoneEnforcementLevel();
        }

        public void AddSLAProfile(SLAProfile slaProfile)
        {
            this.Channel.AddSLAProfile(slaProfile);
        }

        public SLAProfile GetSLAProfileById(int id)
        {
            return this.Channel.GetSLAProfileById(id);
        }

        public SLAProfile GetSLAProfileByName(string strName)
        {
            return this.Channel.GetSLAProfileByName(strName);
        }

        public SLAProfile[] GetAllSLAProfiles()
        {
            return this.Channel.GetAllSLAProfiles();
        }

        public SLAProfile[] GetNonArchivedSLAProfiles(string filter)
        {
            return this.Channel.GetNonArchivedSLAProfiles(filter);
        }

        public void UpdateSLAProfile(SLAProfile slaProfile)
        {
            this.Channel.UpdateSLAProfile(slaProfile);
        }

        public void ArchiveSLAProfile(int id)
        {
            this.Channel.ArchiveSLAProfile(id);
        }

        public void PruneSlaDetails(System.DateTime pruneDate)
        {
            this.Channel.PruneSlaDetails(pruneDate);
        }

        public int GetBackupDayOffsetHour()
        {
            return this.Channel.GetBackupDayOffsetHour();
        }

        public void SetBackupDayOffsetHour(int nBackupDayOffsetHour)
        {
            this.Channel.SetBackupDayOffsetHour(nBackupDayOffsetHour);
        }

        public Client[] GetAssignedClientsBySLAProfile(int id)
        {
            return this.Channel.GetAssignedClientsBySLAProfile(id);
        }

        public TargetWithIgnoreDate[] GetTargetsByClientIds(int[] clientIds)
        {
            return this.Channel.GetTargetsByClientIds(clientIds);
        }

        public Common.Enums.EDBResult SaveIgnoreDateForTargets(int[] targetIds, System.Nullable<System.DateTime> ignoreUntilDate)
        {
            return this.Channel.SaveIgnoreDateForTargets(targetIds, ignoreUntilDate);
        }

        public TargetRenamingRule[] GetTargetRenamingRules(int[] clientIds)
        {
            return this.Channel.GetTargetRenamingRules(clientIds);
        }

        public void SetTargetRenamingRules(TargetRenamingRule[] rules)
        {
            this.Channel.SetTargetRenamingRules(rules);
        }

        public string LoadTemplateFileText(string fileName)
        {
            return this.Channel.LoadTemplateFileText(fileName);
        }

        public System.Collections.Generic.KeyValuePair<string, string>[] GetTextKeysAndDefaults(string fileText)
        {
            return this.Channel.GetTextKeysAndDefaults(fileText);
        }

        public string GetTemplateFileName(AlertConfig config)
        {
            return this.Channel.GetTemplateFileName(config);
        }

        public AlertConfig SetTemplateFileName(AlertConfig config, string fileName)
        {
            return this.Channel.SetTemplateFileName(config, fileName);
        }

        public System.Collections.Generic.KeyValuePair<string, string>[] GetTemplateUserStrings(AlertConfig config)
        {
            return this.Channel.GetTemplateUserStrings(config);
        }

        public AlertConfig SetTemplateUserStrings(AlertConfig config, System.Collections.Generic.KeyValuePair<string, string>[] userStrings)
        {
            return this.Channel.SetTemplateUserStrings(config, userStrings);
        }

        public AlertConfigType[] GetAlertConfigTypes()
        {
            return this.Channel.GetAlertConfigTypes();
        }

        public AlertConfig AddAlertConfig(AlertConfig config)
        {
            return this.Channel.AddAlertConfig(config);
        }

        public AlertConfig UpdateAlertConfig(AlertConfig config)
        {
            return this.Channel.UpdateAlertConfig(config);
        }

        public AlertConfig GetAlertConfigById(int alertconfig_id)
        {
            return this.Channel.GetAlertConfigById(alertconfig_id);
        }

        public AlertConfig[] GetAlertDataForAllAlerts()
        {
            return this.Channel.GetAlertDataForAllAlerts();
        }

        public int DeleteAlertConfigById(int alertconfig_id)
        {
            return this.Channel.DeleteAlertConfigById(alertconfig_id);
        }

        public Alert[] GetFiredAlertsByConfigId(int alertconfig_id)
        {
            return this.Channel.GetFiredAlertsByConfigId(alertconfig_id);
        }

        public Alert[] GetFiredAlerts()
        {
            return this.Channel.GetFiredAlerts();
        }

        public Alert AddAlert(Alert alert)
        {
            return this.Channel.AddAlert(alert);
        }

        public void LaunchAlertCalculation(int requestId)
        {
            this.Channel.LaunchAlertCalculation(requestId);
        }

        public Report[] GetReportListByReportTypeId(int reportTypeId)
        {
            return this.Channel.GetReportListByReportTypeId(reportTypeId);
        }

        public Report[] GetReportListByDashboardName(string name)
        {
            return this.Channel.GetReportListByDashboardName(name);
        }

        public Report[] GetReportDerivedTypes()
        {
            return this.Channel.GetReportDerivedTypes();
        }

        public Report GetReportByGUID(System.Guid reportGUID)
        {
            return this.Channel.GetReportByGUID(reportGUID);
        }

        public Report GetReportById(int reportId)
        {
            return this.Channel.GetReportById(reportId);
        }

        public ReportBaseType[] GetAllReportBaseTypes()
        {
            return this.Channel.GetAllReportBaseTypes();
        }

        public ReportBaseType GetReportBaseTypeById(int reportBaseTypeId)
        {
            return this.Channel.GetReportBaseTypeById(reportBaseTypeId);
        }

        public ReportBaseType GetReportBaseTypeByGUID(System.Guid reportGUID)
        {
            return this.Channel.GetReportBaseTypeByGUID(reportGUID);
        }

        public System.Collections.Generic.Dictionary<int, string> GetErrorSets()
        {
            return this.Channel.GetErrorSets();
        }

        public ReportData GetReportData(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria)
        {
            return this.Channel.GetReportData(reportGUID, criteria);
        }

        public System.Data.DataSet TransformBarDataSet(System.Data.DataSet unprocessedData, System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria)
        {
            return this.Channel.TransformBarDataSet(unprocessedData, reportGUID, criteria);
        }

        public ReportGroups GetReportGroups(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria)
        {
            return this.Channel.GetReportGroups(reportGUID, criteria);
        }

        public int[] GetReportAnnotations(System.Guid cacheGuid)
        {
            return this.Channel.GetReportAnnotations(cacheGuid);
        }

        public string[] GetReportSlaImpacts(System.Guid cacheGuid)
        {
            return this.Channel.GetReportSlaImpacts(cacheGuid);
        }

        public System.Collections.Generic.Dictionary<string, QueryCriteriaItem> ProcessCriteria(System.Guid reportGuid, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria)
        {
            return this.Channel.ProcessCriteria(reportGuid, criteria);
        }

        public SavedReportRaw[] GetAllCustomTabularSavedReports()
        {
            return this.Channel.GetAllCustomTabularSavedReports();
        }

        public SavedReportRaw[] GetAllSavedReports()
        {
            return this.Channel.GetAllSavedReports();
        }

        public SavedReport[] GetAllSavedReportsForZUser(int user_id)
        {
            return this.Channel.GetAllSavedReportsForZUser(user_id);
        }

        public ReportSet[] GetAllReportSetsForZUser(int user_id)
        {
            return this.Channel.GetAllReportSetsForZUser(user_id);
        }

        public ReportSet GetReportSetById(int reportset_id)
        {
            return this.Channel.GetReportSetById(reportset_id);
        }

        public SavedReport[] GetAllSavedReportsByReportSetId(int reportset_id)
        {
            return this.Channel.GetAllSavedReportsByReportSetId(reportset_id);
        }

        public CachedReport[] GetCachedReportInstances(int savedreport_id)
        {
            return this.Channel.GetCachedReportInstances(savedreport_id);
        }

        public SavedReport GetSavedReportById(int savedreport_id)
        {
            return this.Channel.GetSavedReportById(savedreport_id);
        }

        public SavedReportRaw GetSavedReportRawById(int savedreport_id)
        {
            return this.Channel.GetSavedReportRawById(savedreport_id);
        }

        public Common.Enums.EDBResult DeleteSavedReports(int[] savedreport_ids)
        {
            return this.Channel.DeleteSavedReports(savedreport_ids);
        }

        public SavedReport GetSavedReportByName(string savedreport_name, int derivedreport_id)
        {
            return this.Channel.GetSavedReportByName(savedreport_name, derivedreport_id);
        }

        public SavedReport GetSavedReportByGuid(System.Guid savedreport_guid)
        {
            return this.Channel.GetSavedReportByGuid(savedreport_guid);
        }

        public SavedReport GetDefaultSavedReportByTypeGUID(System.Guid reportderivedtype_guid)
        {
            return this.Channel.GetDefaultSavedReportByTypeGUID(reportderivedtype_guid);
        }

        public SavedReport GetDefaultTemplateByDerivedTypeGUID(System.Guid reportderivedtype_guid)
        {
            return this.Channel.GetDefaultTemplateByDerivedTypeGUID(reportderivedtype_guid);
        }

        public SavedReport GetLastSavedReportByTypeGUID(System.Guid reportderivedtype_guid)
        {
            return this.Channel.GetLastSavedReportByTypeGUID(reportderivedtype_guid);
        }

        public SavedReportRaw[] GetSavedReportsByType(int reportderivedtype_id)
        {
            return this.Channel.GetSavedReportsByType(reportderivedtype_id);
        }

        public SavedReportRaw[] GetSavedReportsByTypeGUID(System.Guid reportderivedtype_guid)
        {
            return this.Channel.GetSavedReportsByTypeGUID(reportderivedtype_guid);
        }

        public System.Collections.Generic.KeyValuePair<int, Common.Enums.EDBResult> SaveReport(SavedReport newReport, bool overwrite)
        {
            return this.Channel.SaveReport(newReport, overwrite);
        }

        public void SetGlobalReportAsDefault(int savedReportId)
        {
            this.Channel.SetGlobalReportAsDefault(savedReportId);
        }

        public void SetPrivateReportAsDefault(int savedReportId)
        {
            this.Channel.SetPrivateReportAsDefault(savedReportId);
        }

        public PruneSettings GetPruningSettings()
        {
            return this.Channel.GetPruningSettings();
        }

        public AdminCustomSqlSettings GetAdminCustomSqlSettings()
        {
            return this.Channel.GetAdminCustomSqlSettings();
        }

        public DataCollectorSettings[] GetDataCollectorZParams()
        {
            return this.Channel.GetDataCollectorZParams();
        }

        public SlaSettings GetSlaZParams()
        {
            return this.Channel.GetSlaZParams();
        }

        public int GetDataCollectorUpdateMinutesBeforeTimeout()
        {
            return this.Channel.GetDataCollectorUpdateMinutesBeforeTimeout();
        }

        public string GetAppServerLogPath()
        {
            return this.Channel.GetAppServerLogPath();
        }

        public string GetAppServerLogLevel()
        {
            return this.Channel.GetAppServerLogLevel();
        }

        public void SetDataCollectorZParams(DataCollectorSettings[] settings)
        {
            this.Channel.SetDataCollectorZParams(settings);
        }

        public void SetSlaZParams(SlaSettings settings)
        {
            this.Channel.SetSlaZParams(settings);
        }

        public void SetDataCollectorUpdateMinutesBeforeTimeout(int minutesBeforeTimeout)
        {
            this.Channel.SetDataCollectorUpdateMinutesBeforeTimeout(minutesBeforeTimeout);
        }

        public string SetAppServerLogPath(string newLogPath)
        {
            return this.Channel.SetAppServerLogPath(newLogPath);
        }

        public string SetAppServerLogLevel(string newLogLevel)
        {
            return this.Channel.SetAppServerLogLevel(newLogLevel);
        }

        public void SetPruningSettings(PruneSettings rps)
        {
            this.Channel.SetPruningSettings(rps);
        }

        public Common.Enums.EDBResult RunServerUpdate(int nServerUID, string commandType, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate)
        {
            return this.Channel.RunServerUpdate(nServerUID, commandType, fromDate, toDate);
        }

        public System.Collections.Generic.Dictionary<int, Common.Enums.EDBResult> RunMultipleServerUpdates(string commandType, int[] serverIds, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate)
        {
            return this.Channel.RunMultipleServerUpdates(commandType, serverIds, fromDate, toDate);
        }

        public string GetXMLServerPropertiesByServerId(int serverId)
        {
            return this.Channel.GetXMLServerPropertiesByServerId(serverId);
        }

        public Common.Enums.EDBResult DeleteServers(int[] serverIds)
        {
            return this.Channel.DeleteServers(serverIds);
        }

        public int[] TestServerConnection(int[] serverIds)
        {
            return this.Channel.TestServerConnection(serverIds);
        }

        public string[] GetDuplicateServerNamesFromDB(int productId, string[] serverNames)
        {
            return this.Channel.GetDuplicateServerNamesFromDB(productId, serverNames);
        }

        public Server[] AddServers(System.Collections.Generic.Dictionary<object, object> serverPropTable, Server[] servers)
        {
            return this.Channel.AddServers(serverPropTable, servers);
        }

        public Common.Enums.EDBResult EditServers(System.Collections.Generic.Dictionary<object, object> serverPropTable, int[] servers)
        {
            return this.Channel.EditServers(serverPropTable, servers);
        }

        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<string, string>> CheckServerConnectionStatus(int[] requestIds)
        {
            return this.Channel.CheckServerConnectionStatus(requestIds);
        }

        public Server GetServerById(int serverId)
        {
            return this.Channel.GetServerById(serverId);
        }

        public System.Collections.Generic.Dictionary<object, object> GetServerPropertiesByServerIds(int[] list)
        {
            return this.Channel.GetServerPropertiesByServerIds(list);
        }

        public void DecommissionServer(int[] serverIds)
        {
            this.Channel.DecommissionServer(serverIds);
        }

        public ServerWithScheduleGroupProperties[] GetServerWithScheduleGroupPropertiesList()
        {
            return this.Channel.GetServerWithScheduleGroupPropertiesList();
        }

        public string[] GetUpdateTypesSupportedByServer(int serverId)
        {
            return this.Channel.GetUpdateTypesSupportedByServer(serverId);
        }

        public Server[] GetServerList()
        {
            return this.Channel.GetServerList();
        }

        public ServerView[] GetServerViewList()
        {
            return this.Channel.GetServerViewList();
        }

        public ClientView[] GetClientViewList(int serverId)
        {
            return this.Channel.GetClientViewList(serverId);
        }

        public DatabaseOperation[] GetDatabaseOperationList(string commandType, Common.Enums.EStatusCode statusCode, Common.Enums.ESchedulingStatus isScheduled)
        {
            return this.Channel.GetDatabaseOperationList(commandType, statusCode, isScheduled);
        }

        public void CancelRequest(int[] requestIds)
        {
            this.Channel.CancelRequest(requestIds);
        }

        public BackupProduct[] GetBackupProductList()
        {
            return this.Channel.GetBackupProductList();
        }

        public BackupProduct GetBackupProductById(int productId)
        {
            return this.Channel.GetBackupProductById(productId);
        }

        public BackupProduct GetBackupProductByServerId(int serverId)
        {
            return this.Channel.GetBackupProductByServerId(serverId);
        }

        public string[] GetServerUpdateTypesByProductId(int productId)
        {
            return this.Channel.GetServerUpdateTypesByProductId(productId);
        }

        public BackupProduct[] GetBackupProductsByServerIds(int[] list)
        {
            return this.Channel.GetBackupProductsByServerIds(list);
        }

        public string GetXMLPropertiesDefinitionByProductId(int productId)
        {
            return this.Channel.GetXMLPropertiesDefinitionByProductId(productId);
        }

        public string[] GetAllPossibleTypesOfUpdate()
        {
            return this.Channel.GetAllPossibleTypesOfUpdate();
        }

        public DUS[] GetDUSList()
        {
            return this.Channel.GetDUSList();
        }

        public DUS[] GetDUSListForProducts(int[] productIds)
        {
            return this.Channel.GetDUSListForProducts(productIds);
        }

        public DUS GetDUSByServerId(int serverId)
        {
            return this.Channel.GetDUSByServerId(serverId);
        }

        public ServerSchedule[] GetServerSchedule(int serverId, string commandType)
        {
            return this.Channel.GetServerSchedule(serverId, commandType);
        }

        public ServerSchedule[] GetServerSchedulesByServerIds(string commandType, int[] serverIds)
        {
            return this.Channel.GetServerSchedulesByServerIds(commandType, serverIds);
        }

        public ScheduleGroup GetScheduleGroupById(int groupId)
        {
            return this.Channel.GetScheduleGroupById(groupId);
        }

        public Common.Enums.EDBResult SaveScheduleGroup(ref ScheduleGroup sg)
        {
            return this.Channel.SaveScheduleGroup(ref sg);
        }

        public Common.Enums.EDBResult DeleteScheduleGroup(int groupId)
        {
            return this.Channel.DeleteScheduleGroup(groupId);
        }

        public ScheduleGroupView[] GetScheduleGroupViewList(Common.Enums.EScheduleGroupType type)
        {
            return this.Channel.GetScheduleGroupViewList(type);
        }

        public ScheduleGroupForDisplay[] GetScheduleGroupList(Common.Enums.EScheduleGroupType type, bool showUnscheduled)
        {
            return this.Channel.GetScheduleGroupList(type, showUnscheduled);
        }

        public Common.Enums.EDBResult AssignScheduleGroupToMultipleServers(int scheduleGroupId, System.Collections.Generic.Dictionary<string, int[]> servers)
        {
            return this.Channel.AssignScheduleGroupToMultipleServers(scheduleGroupId, servers);
        }

        public int[] GetDatabaseMaintenanceScheduleIds()
        {
            return this.Channel.GetDatabaseMaintenanceScheduleIds();
        }

        public System.TimeZoneInfo GetTimeZoneInfoById(int timezoneId)
        {
            return this.Channel.GetTimeZoneInfoById(timezoneId);
        }

        public TimeZone[] GetTimeZoneList()
        {
            return this.Channel.GetTimeZoneList();
        }

        public TimeZone[] GetTimeZoneListWithParam(bool getLogicalTimeZones)
        {
            return this.Channel.GetTimeZoneListWithParam(getLogicalTimeZones);
        }

        public TimeZone GetTimeZoneByServerId(int serverId)
        {
            return this.Channel.GetTimeZoneByServerId(serverId);
        }

        public void SetDashboardCustomizationSettings(DashboardCustomization settings, DashboardMetadata[] dmlist, bool applyToMe, string[] groups, bool resetUserSettings, bool overwriteAllPersonalSettings)
        {
            this.Channel.SetDashboardCustomizationSettings(settings, dmlist, applyToMe, groups, resetUserSettings, overwriteAllPersonalSettings);
        }

        public string GetUIXMLMetadata()
        {
            return this.Channel.GetUIXMLMetadata();
        }

        public bool IsAdmin()
        {
            return this.Channel.IsAdmin();
        }

        public GroupInfo[] GetAllGroups()
        {
            return this.Channel.GetAllGroups();
        }

        public UserInfo[] GetUsersByGroupName(string groupName)
        {
            return this.Channel.GetUsersByGroupName(groupName);
        }

        public void AddUsers(string groupName, UserInfo[] users)
        {
            this.Channel.AddUsers(groupName, users);
        }

        public void RemoveUsers(string groupName, string[] sids)
        {
            this.Channel.RemoveUsers(groupName, sids);
        }

        public UserInfo[] FindUsers(string filter, string userName, string password)
        {
            return this.Channel.FindUsers(filter, userName, password);
        }

        public Common.Enums.ERole GetMostPrivilegedRoleForCurrentUser()
        {
            return this.Channel.GetMostPrivilegedRoleForCurrentUser();
        }

        public UserInfo[] GetUsersBySIDS(string[] sids)
        {
            return this.Channel.GetUsersBySIDS(sids);
        }

        public void UpdateUserZoneAssignment(string sid, int[] zonesIds)
        {
            this.Channel.UpdateUserZoneAssignment(sid, zonesIds);
        }

        public CommandType GetCommandTypeByName(string name)
        {
            return this.Channel.GetCommandTypeByName(name);
        }

        public Activity[] GetActivitiesByRequestId(int requestId)
        {
            return this.Channel.GetActivitiesByRequestId(requestId);
        }

        public Request[] GetRequestsByServerIdAndCommandType(int serverId, string commandType)
        {
            return this.Channel.GetRequestsByServerIdAndCommandType(serverId, commandType);
        }

        public Request GetRequestById(int requestId)
        {
            return this.Channel.GetRequestById(requestId);
        }

        public System.Collections.Generic.Dictionary<string, string> GetFieldsWithDisplayNames(string typename)
        {
            return this.Channel.GetFieldsWithDisplayNames(typename);
        }

        public System.Collections.Generic.Dictionary<int, string> GetUserErrorCategories()
        {
            return this.Channel.GetUserErrorCategories();
        }

        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<int, string>[]> GetUserErrorMappings()
        {
            return this.Channel.GetUserErrorMappings();
        }

        public void UpdateUserErrorCategory(int categoryId, string categoryName)
        {
            this.Channel.UpdateUserErrorCategory(categoryId, categoryName);
        }

        public void DeleteUserErrorMapping(int categoryId, int productId, string errorCode)
        {
            this.Channel.DeleteUserErrorMapping(categoryId, productId, errorCode);
        }

        public void UpdateUserErrorMapping(int categoryId, int newProductId, System.Nullable<int> oldProductId, string newErrorCode, string oldErrorCode)
        {
            this.Channel.UpdateUserErrorMapping(categoryId, newProductId, oldProductId, newErrorCode, oldErrorCode);
        }

        public string[] GetTicketTemplateFiles()
        {
            return this.Channel.GetTicketTemplateFiles();
        }

        #endregion
    }
}
