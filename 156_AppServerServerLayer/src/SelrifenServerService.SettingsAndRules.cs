/*
 * Service operations for licensing, SQL Server and configuration settings, asynchronous callback
 * status, report security, SharePoint browsing, socks servers and rules, email blocs and the rule
 * editor. Most methods declare a PrincipalPermission role demand, which the runtime checks before
 * the body runs. They then log the caller name at debug level and pass their arguments to a static
 * BLL class, returning its result unchanged. The only state these methods share is the "LICENSES"
 * entry in _cacheHelper: IsLicensed fills it, and AddProductKey and DeleteProductKey clear it.
 * Methods that change rules, rule groups, email blocs or config values also pass the caller's
 * effective SID from CallerIdentity.
 */
namespace AppServer.ServerLayer
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Activation;
    using System.Security.Permissions;
    using System.ServiceModel.Security;
    using Common;
    using Common.Enums;
    using BLL;
    using BLL.Security;
    using Entities;

    using AppServer.ServerLayer.DataMapper;
    using AppServer.DataContracts;
    using AppServer.ServerLayer.WebServiceProxies;
    using System.IdentityModel.Selectors;
    using BLL.ReportExp.API.DTO;
    using BLL.ReportExp;
    using AppServer.ServerLayer.Interfaces;
    using Common.Security;

    public partial class SelrifenServerService : AppServer.BaseLayer.ISelrifenApplicationServer, AppServer.BaseLayer.IReportData
    {
        #region Licensing Functions

        /// <summary>
        /// Checks to see if there current product key license count
        /// has not been exceeded
        /// </summary>
        /// <returns>true if within license count, false if not</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "IsLicensed")]
        public bool IsLicensed()
        {
            // UserName is read only for the log line; the license decision below does not depend
            // on who is calling.
            Log.Debug(String.Format("IsLicensed called by {0}", UserName));
            // Product licenses are read from the shared cache first, so repeated calls do not
            // reach GeneralSettingsBLL. The same "LICENSES" key is removed by AddProductKey and
            // DeleteProductKey, so a key change is seen on the next call rather than after the
            // entry expires.
            var licenses = _cacheHelper.GetFromCache<List<License>>("LICENSES");

            // Null covers three cases: the entry was never loaded, it expired, or a key change
            // removed it. In each case the list is reloaded from the settings store.
            if(licenses == null)
            {
                licenses = GeneralSettingsBLL.GetProductLicenses();
                // The reloaded list gets an absolute expiry 1800 seconds ahead. For example, a
                // load at 09:00 stays cached until 09:30 unless a product key is added or deleted
                // before then.
                _cacheHelper.AddToCache("LICENSES", licenses, DateTimeOffset.Now.AddSeconds(1800));
            }


            // The within-count decision is made by LicenseBLL from the list, whether that list
            // came from the cache or was just reloaded.
            return LicenseBLL.IsLicensed(licenses);
        }

        /// <summary>
        /// Unlike IsLicensed, no role demand is declared here and the cached LICENSES entry is not
        /// read; the answer comes directly from LicenseBLL.
        /// </summary>
        public bool IsSecurityModuleLicensed()
        {
            Log.Debug(String.Format("IsSecurityModuleLicensed called by {0}",
                UserName));
            return LicenseBLL.IsSecurityModuleLicensed();
        }

        /// <summary>
        /// Like IsSecurityModuleLicensed, this has no role demand and does not use the license
        /// cache.
        /// </summary>
        public bool IsStorageModuleLicensed()
        {
            Log.Debug(String.Format("IsStorageModuleLicensed called by {0}", 
                UserName));
            return LicenseBLL.IsStorageModuleLicensed();
        }

        /// <summary>
        /// Check to see if there are any product licenses for non-product keys(non-preprod or non-production)
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "IsLicensedWithNonProductKey")]
        public bool IsLicensedWithNonProductKey()
        {
            // The log text says "IsLicenseWithNonProductKey" rather than the method name, so
            // search logs for that spelling. This check does not read the cached LICENSES entry.
            Log.Debug(String.Format("IsLicenseWithNonProductKey called by {0}", UserName));
            return LicenseBLL.IsLicenseWithNonProductKey();
        }

        /// <summary>
        /// A caller without the AddProductKey role gets a security exception from the role demand
        /// before the body runs, so the cache is left untouched in that case.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddProductKey")]
        public EDBResult AddProductKey(string key)
        {
            Log.Debug(String.Format("AddProductKey called by {0}", UserName));
            // The cache entry is dropped before the key is stored, so the next IsLicensed call
            // reloads the list. If the BLL returns a failure result, the entry is still gone,
            // which only causes one extra reload.
            _cacheHelper.RemoveFromCache("LICENSES");
            return GeneralSettingsBLL.AddProductKey(key);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "DeleteProductKey")]
        public void DeleteProductKey(string key)
        {
            Log.Debug(String.Format("DeleteProductKey called by {0}", UserName));
            // As in AddProductKey, the cached list is removed first, so a deleted key stops
            // counting on the next IsLicensed call.
            _cacheHelper.RemoveFromCache("LICENSES");
            GeneralSettingsBLL.DeleteProductKey(key);
        }

        #endregion

        #region General Settings

        /// <summary>
        /// All connection values, including the timeout and the connection limit, are passed
        /// through without any range check in this method.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SaveSQLServerSettings")]
        public void SaveSQLServerSettings(string serverName, string databaseName, bool winAuth, string login, string password, int timeout, int maxConnections)
        {
            Log.Debug(String.Format("SaveSQLServerSettings called by {0}", UserName));
            GeneralSettingsBLL.SaveSQLServerSettings(serverName, databaseName, winAuth, login, password, timeout, maxConnections);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetSQLServerSettings")]
        public string GetSQLServerSettings()
        {
            // The settings come back as a single string built by GeneralSettingsBLL; no parsing
            // happens at this layer.
            Log.Debug(String.Format("GetSQLServerSettings called by {0}", UserName));
            return GeneralSettingsBLL.GetSQLServerSettings();
        }
        #endregion

        #region Config Settings
        
        /// <summary>
        /// The isEncrypted flag is passed unchanged; what it changes about the returned value is
        /// decided inside ConfigParamBLL.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetConfigParam")]
        public String GetConfigParam(string name, bool isEncrypted)
        {
            Log.Debug(String.Format("GetConfigParam called by {0}", UserName));
            return ConfigParamBLL.GetConfigParam(name, isEncrypted);
        }
        /// <summary>
        /// This method has no role demand and writes no log line. The token is judged entirely by
        /// DashboardExportTokenValidationBLL, and its result object is returned as is.
        /// </summary>
        public DashboardExportTokenValidationResult ValidateDashboardExportToken(string token)
        {
            return DashboardExportTokenValidationBLL.ValidateToken(token);
        }
        /// <summary>
        /// The batch form demands the same GetConfigParam role as the single read, so it exposes
        /// nothing a caller could not get one name at a time.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetConfigParam")]
        public Dictionary<string, string> GetConfigParams(IEnumerable<string> paramNames, bool isEncrypted)
        {
            Log.Debug(String.Format("GetConfigParams called by {0}", UserName));
            
            // Empty input yields an empty dictionary. A null paramNames throws when the foreach
            // starts, before any lookup is made.
            Dictionary<string, string> result = new Dictionary<string, string>();
            
            // Each name costs one separate ConfigParamBLL call, and the same isEncrypted flag
            // applies to every name in the batch.
            foreach (string param in paramNames)
            {
                string value = ConfigParamBLL.GetConfigParam(param, isEncrypted);
                // The indexer is used instead of Add, so a repeated name overwrites rather than
                // throws. For example, names ["a","a","b"] give a two-entry result. A null name
                // throws ArgumentNullException here.
                result[param] = value;
            }

            return result;
        }

        /// <summary>
        /// QueryValue is guarded by the GetConfigParam role. Both strings are handed to
        /// ConfigParamBLL as they arrive.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetConfigParam")]
        public List<string> QueryValue(string request,string parms)
        {
            Log.Debug("QueryValue called by " + UserName);
            return ConfigParamBLL.QueryValue(request,parms);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetConfigParam")]
        public String GetConfigParamForHost(string name, bool isEncrypted,int hostNodeId)
        {
            Log.Debug("GetConfigParamForHost called by " + UserName);
            // The lookup is wrapped in a lambda so that it runs inside Logger.TimeFunction, under
            // a label holding the name, for example "GetConfigParamForHost(Timeout)". The lambda's
            // string is what is returned to the caller.
            return Logger.Instance.TimeFunction("GetConfigParamForHost(" + name + ")", () => ConfigParamBLL.GetConfigParam(name, isEncrypted, hostNodeId));

        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "UpdateConfigParam")]
        public void UpdateConfigParam(string name, string value, bool isEncrypted)
        {
            Log.Debug(String.Format("UpdateConfigParam called by {0}", UserName));
            // The caller's effective SID is resolved here at the service boundary and passed down,
            // so ConfigParamBLL receives who made the change.
            string effectiveUserSid = CallerIdentity.GetEffectiveUserSid();
            ConfigParamBLL.UpdateConfigParam(name, value, isEncrypted, effectiveUserSid);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "UpdateConfigParam")]
        public void UpdateConfigParamForHost(string name, string value, bool isEncrypted, int hostnodeId)
        {
            // This per-host variant demands the same UpdateConfigParam role and passes the same
            // SID, plus the target host node id.
            Log.Debug(String.Format("UpdateConfigParamForHost called by {0}", UserName));
            string effectiveUserSid = CallerIdentity.GetEffectiveUserSid();
            ConfigParamBLL.UpdateConfigParam(name, value, isEncrypted, effectiveUserSid,hostnodeId);
        }
        
        #endregion

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetInUseLicenseCount")]
        public int GetInUseLicenseCount()
        {
            Log.Debug(String.Format("GetInUseLicenseCount called by {0}", UserName));
            // The in-use count comes straight from LicenseBLL and is not derived from the cached
            // LICENSES list.
            return LicenseBLL.GetInUseLicenseCount();
        }

        /// <summary>
        /// No role demand is declared on this method; it only logs the caller and tells LicenseBLL
        /// to refresh its usage count.
        /// </summary>
        public void UpdateCurrentLicenseUsageCount()
        {
            Log.Debug(String.Format("UpdateCurrentLicenseUsageCount called by {0}", UserName));
            LicenseBLL.UpdateCurrentLicenseUsageCount();
        }

        /// <summary>
        /// Converts the processor's callback data into the service data contract. The two
        /// CallbackState enums are separate types with matching member names, so each value is
        /// mapped by name rather than cast. A null callbackData throws at the first property read.
        /// </summary>
        private CallbackInfo MapCallbackDataToDataContract(Common.AsyncCallbackProcessor.CallbackData callbackData)
        {
            var result = new CallbackInfo();
            // ErrorMessage is copied whatever the state is, so an InProgress or Success result may
            // still carry a message.
            result.ErrorMessage = callbackData.ErrorMessage;

            // A state matching none of the three cases leaves result.State at its default value. A
            // new state added to the processor enum needs a case here.
            switch (callbackData.State)
            {
                case Common.AsyncCallbackProcessor.CallbackState.InProgress:
                    result.State = AppServer.DataContracts.CallbackState.InProgress;
                    break;
                case Common.AsyncCallbackProcessor.CallbackState.Success:
                    result.State = AppServer.DataContracts.CallbackState.Success;
                    break;
                case Common.AsyncCallbackProcessor.CallbackState.Error:
                    result.State = AppServer.DataContracts.CallbackState.Error;
                    break;
            }

            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetCallbackInfo")]
        public CallbackInfo GetCallbackInfo(Guid guid)
        {
            Log.Debug(String.Format("GetCallbackInfo called by {0}", UserName));
            // The operation is looked up by guid on the singleton AsyncCallbackProcessor, and
            // whatever it returns is passed straight to the mapper.
            Common.AsyncCallbackProcessor.CallbackData data = Common.AsyncCallbackProcessor.AsyncCallbackProcessor.Instance.GetCallbackData(guid);
            return MapCallbackDataToDataContract(data);
        }

        /// <summary>
        /// Cancelling demands the same GetCallbackInfo role as reading status, so any caller
        /// allowed to poll an operation may also cancel it.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetCallbackInfo")]
        public void CancelCallback(Guid operationGuid)
        {
            Log.Debug(String.Format("CancelCallback called by {0}", UserName));
            Common.AsyncCallbackProcessor.AsyncCallbackProcessor.Instance.CancelCallback(operationGuid);
        }

        /// <summary>
        /// Reading the disallowed reports for a user group needs the
        /// GetMostPrivilegedRoleForCurrentUser role. Changing them needs AssignReportSecurity
        /// instead.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetMostPrivilegedRoleForCurrentUser")]
        public Dictionary<Guid, String> GetDisallowedReports(int userGroup)
        {
            Log.Debug(String.Format("GetDisallowedReports called by {0}", UserName));
            return ReportSecurityBLL.GetDisallowedReports(userGroup);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AssignReportSecurity")]
        public void SetDisallowedReports(int userGroup, Dictionary<Guid, String> disallowedReports)
        {
            // The whole dictionary, keyed by report Guid, is handed over in one call for the given
            // user group.
            Log.Debug(String.Format("SetDisallowedReports called by {0}", UserName));
            ReportSecurityBLL.SetDisallowedReports(userGroup, disallowedReports);
        }

        #region Sharepoint Methods

        /// <summary>
        /// The SharePoint methods declare no role demand and write no log line. Each passes the
        /// login DTO and its ids to SharepointApiBLL and returns that result unchanged.
        /// </summary>
        public ResponseDefault SharepointApiBLLValidateLogin(LoginDTO dto)
        {
            return SharepointApiBLL.ValidateLogin(dto);
        }

        public List<SiteDTO> SharepointApiBLLGetSites(LoginDTO dto)
        {
            return SharepointApiBLL.GetSites(dto);
        }

        public List<DriverDTO> SharepointApiBLLGetDrivers(LoginDTO dto, string siteId)
        {
            return SharepointApiBLL.GetDrivers(dto, siteId);
        }

        /// <summary>
        /// The driver id and folder path are passed as strings, with no checking at this layer.
        /// </summary>
        public List<ItemDTO> SharepointApiBLLGetDriverFolders(LoginDTO dto, string driverId, string folderPath)
        {
            return SharepointApiBLL.GetDriverFolders(dto, driverId, folderPath);
        }

        public FolderLinkResponse SharepointApiBLLGetFolderLink(LoginDTO dto, string driverId, string folderPath)
        {
            return SharepointApiBLL.GetFolderLink(dto, driverId, folderPath);
        }

        #endregion Sharepoint Methods

        #region Server Manager

        #region ServerManagerSocks

        /// <summary>
        /// Socks servers, socks rules, rule groups and email blocs all demand the AddServers role,
        /// including for read-only calls such as lookups and lists.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public EDBResult AddSocksServer(SocksServer socksServer)
        {
            Log.Debug(string.Format("AddSocksServer called by {0}", UserName));
            // The EDBResult from SocksServerBLL is returned unchanged, so callers must inspect it
            // to learn whether the add succeeded.
            return SocksServerBLL.Add(socksServer);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public EDBResult UpdateSocksServer(SocksServer socksServer)
        {
            Log.Debug(string.Format("UpdateSocksServer called by {0}", UserName));
            return SocksServerBLL.Update(socksServer);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public SocksServer GetSocksServerById(int id)
        {
            Log.Debug(string.Format("GetSocksServerById called by {0}", UserName));
            return SocksServerBLL.GetById(id);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public List<SocksServer> GetSocksServerList() 
        {
            Log.Debug(string.Format("GetSocksServerList called by {0}", UserName));
            return SocksServerBLL.GetSocksServerList();
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public void DeleteSocksServers(List<Int32> ids)
        {
            Log.Debug(string.Format("DeleteSocksServer called by {0}", UserName));
            // The whole id list goes to SocksServerBLL in one call. The log line says
            // "DeleteSocksServer" in the singular.
            SocksServerBLL.Delete(ids);
        }

        #endregion ServerManagerSocks

        #region ServerManagerSocksRules

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public EDBResult AddSocksRule(SocksRule socksRule)
        {
            Log.Debug(string.Format("AddSocksRule called by {0}", UserName));
            // Socks rules follow the same pattern as socks servers. No caller SID is passed for
            // any socks operation.
            return SocksRulesBLL.Add(socksRule);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public EDBResult UpdateSocksRule(SocksRule socksRule)
        {
            Log.Debug(string.Format("UpdateSocksRule called by {0}", UserName));
            return SocksRulesBLL.Update(socksRule);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public SocksRule GetSocksRuleById(int id)
        {
            Log.Debug(string.Format("GetSocksRuleById called by {0}", UserName));
            return SocksRulesBLL.GetById(id);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public void DeleteSocksRules(List<Int32> ids)
        {
            Log.Debug(string.Format("DeleteSocksRule called by {0}", UserName));
            // The log text is "DeleteSocksRule" while the method deletes every id in the list.
            SocksRulesBLL.Delete(ids);
        }

        #endregion ServerManagerSocksRules

        #region ServerManagerSocksRulesGroups

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public EDBResult AddSocksRuleGroup(SocksRuleGroup socksRuleGroup)
        {
            Log.Debug(string.Format("AddSocksRuleGroup called by {0}", UserName));

            // Rule groups are added and updated through SocksRuleGroupBLL, and the result is
            // returned without change.
            return SocksRuleGroupBLL.Add(socksRuleGroup);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public EDBResult UpdateSocksRuleGroup(SocksRuleGroup socksRuleGroup)
        {
            Log.Debug(string.Format("UpdateSocksRuleGroup called by {0}", UserName));

            return SocksRuleGroupBLL.Update(socksRuleGroup);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public List<SocksRuleGroup> GetSocksRuleGroupList()
        {
            Log.Debug(string.Format("GetSocksRuleGroupList called by {0}", UserName));
            return SocksRuleGroupBLL.GetList();
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public SocksRuleGroup GetSocksRuleGroupById(int id)
        {
            Log.Debug(string.Format("GetSocksRuleGroupById called by {0}", UserName));
            return SocksRuleGroupBLL.GetById(id);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public void DeleteSocksRuleGroups(List<Int32> ids)
        {
            Log.Debug(string.Format("DeleteSocksRuleGroups called by {0}", UserName));
            SocksRuleGroupBLL.Delete(ids);
        }

        /// <summary>
        /// ApplyAllSocksRules takes no arguments. It sits with the rule group methods but calls
        /// SocksRulesBLL.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public void ApplyAllSocksRules()
        {
            Log.Debug(string.Format("ApplyAllSocksRules called by {0}", UserName));
            SocksRulesBLL.ApplyAllSocksRules();
        }

        #endregion ServerManagerSocksRulesGroups

        #region ServerManagerEmailBlocs

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public EmailBloc GetEmailBlocById(int id)
        {
            Log.Debug(string.Format("GetEmailBlocById called by {0}", UserName));
            return EmailBlocBLL.GetById(id);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public List<EmailBloc> GetEmailBlocsList()
        {
            Log.Debug(string.Format("GetEmailBlocsList called by {0}", UserName));
            return EmailBlocBLL.GetEmailBlocsList();
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public EDBResult SaveEmailBloc(EmailBloc emailBloc)
        {
            Log.Debug(string.Format("SaveEmailBloc called by {0}", UserName));
            // Unlike the socks methods, email bloc save and delete pass the caller's effective SID
            // to EmailBlocBLL.
            return EmailBlocBLL.Save(emailBloc, CallerIdentity.GetEffectiveUserSid());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public void DeleteEmailBlocs(List<Int32> ids)
        {
            Log.Debug(string.Format("DeleteEmailBlocs called by {0}", UserName));
            // All listed email blocs are deleted in one BLL call under the caller's SID.
            EmailBlocBLL.Delete(ids, CallerIdentity.GetEffectiveUserSid());
        }

        #endregion ServerManagerEmailBlocs

        #endregion Server Manager

        #region Rule Editor

        /// <summary>
        /// Every rule editor operation with a role demand uses the single RuleEditor role, for
        /// reads and writes alike.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public Rule GetRuleById(int id)
        {
            Log.Debug(String.Format("GetRuleById called by {0}", UserName));
            return RuleBLL.GetRuleById(id);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public List<Rule> GetRulesByGroupId(int groupId)
        {
            Log.Debug(String.Format("GetRulesByGroupId called by {0}", UserName));
            return RuleBLL.GetRulesByGroupId(groupId);
        }

        /// <summary>
        /// This raw add has no role demand and writes no log line. It passes the tenant, both XML
        /// criteria strings, the zone id and the server id to RuleBLL.AddRule and returns that int.
        /// </summary>
        public int AddRuleRawWithCriteria(string tenant, string criteriaXML, string zoneCriteriaXML, int ZoneID, int serverId)
        {
            return RuleBLL.AddRule(tenant, criteriaXML, zoneCriteriaXML, ZoneID, serverId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public Dictionary<String, Object> AddRule(Rule rule)
        {
            Log.Debug(String.Format("AddRule called by {0}", UserName));
            // AddRule returns RuleBLL.Add's dictionary unchanged, and unlike UpdateRule it does
            // not pass the caller SID.
            return RuleBLL.Add(rule);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public EDBResult UpdateRule(Rule rule)
        {
            Log.Debug(String.Format("UpdateRule called by {0}", UserName));
            string effectiveUserSid = CallerIdentity.GetEffectiveUserSid();
            // The literal true is passed through to RuleBLL.Update. RuleGroupBLL.Update in
            // UpdateRuleGroup is called the same way.
            return RuleBLL.Update(rule, true, effectiveUserSid);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public void DeleteRules(List<Int32> ruleIds)
        {
            Log.Debug(String.Format("DeleteRules called by {0}", UserName));
            RuleBLL.Delete(ruleIds, CallerIdentity.GetEffectiveUserSid());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public bool MoveUpRule(List<Int32> ruleIds)
        {
            Log.Debug(String.Format("MoveUpRule called by {0}", UserName));
            string effectiveUserSid = CallerIdentity.GetEffectiveUserSid();
            // The bool from RuleBLL.MoveUp is returned to the caller unchanged. MoveDownRule below
            // follows the same shape.
            return RuleBLL.MoveUp(ruleIds, effectiveUserSid);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public bool MoveDownRule(List<Int32> ruleIds)
        {
            Log.Debug(String.Format("MoveDownRule called by {0}", UserName));
            string effectiveUserSid = CallerIdentity.GetEffectiveUserSid();
            return RuleBLL.MoveDown(ruleIds, effectiveUserSid);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public void MoveToRule(List<Int32> ruleIds, Int32 positionEnum, Int32 innerSelfRuleId, Int32 selGroupId)
        {
            Log.Debug(String.Format("MoveToRule called by {0}", UserName));
            string effectiveUserSid = CallerIdentity.GetEffectiveUserSid();
            // positionEnum travels as a plain Int32, so any integer reaches RuleBLL.MoveRuleTo
            // without an enum check at this layer.
            RuleBLL.MoveRuleTo(ruleIds, positionEnum, innerSelfRuleId, selGroupId, effectiveUserSid);
        }

        /// <summary>
        /// This method has no role demand, yet it still resolves and passes the caller SID.
        /// </summary>
        public void GenerateSearchClientPattern(Int32 ruleId)
        {
            Log.Debug(String.Format("GenerateSearchClientPattern called by {0}", UserName));
            string effectiveUserSid = CallerIdentity.GetEffectiveUserSid();
            RuleBLL.GenerateSearchClientPattern(ruleId, effectiveUserSid);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public void ApplyRules(String action)
        {
            Log.Debug(String.Format("ApplyRules called by {0}", UserName));
            // The action string is passed to RuleBLL.ApplyRules as given. ApplyRulesOnClients
            // below adds a list of client ids.
            RuleBLL.ApplyRules(action);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public void ApplyRulesOnClients(String action, List<Int32> clientIds)
        {
            Log.Debug(String.Format("ApplyRulesOnClients called by {0}", UserName));
            RuleBLL.ApplyRulesOnClients(action, clientIds);
        }

        /// <summary>
        /// This method has no role demand. The requestId appears only in the log line; the run
        /// itself is chosen by commandtype alone.
        /// </summary>
        public Int32 LaunchRulesForExe(String commandtype, Int32 requestId)
        {
            Log.Debug(String.Format("LaunchRulesForExe({0} {1}) called by {2}", commandtype, requestId, UserName));
            // The product version check runs first, and the rules only start after it returns.
            CheckProductVersion(true);
            // The rules run synchronously, so the int result is not returned until the incremental
            // run finishes.
            return RuleBLL.RunRulesIncrementalSynchronous(commandtype);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public void RunScheduledActionNow(Int32 lastRequestId, String commandType, Int32 commandtype_id, String opType, Int32 serviceCode, Int32 schedulegroup_id, String dcs_name)
        {
            // UserName is read once into a local, so the log line and the DusBLL call use the same
            // value.
            String user = UserName;
            // This call logs at Info rather than Debug, recording the command type and dcs_name
            // along with the caller.
            Log.Info(String.Format("RunScheduledActionNow called by {0} for {1} on {2}", user, commandType, dcs_name));
            DusBLL.RunScheduledActionNow(lastRequestId, user, commandType);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public List<RuleGroup> GetRuleGroups()
        {
            Log.Debug(String.Format("GetRuleGroups called by {0}", UserName));
            return RuleGroupBLL.GetRuleGroups();
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public EDBResult AddRuleGroup(RuleGroup ruleGroup)
        {
            Log.Debug(String.Format("AddRuleGroup called by {0}", UserName));
            string effectiveUserSid = CallerIdentity.GetEffectiveUserSid();
            return RuleGroupBLL.Add(ruleGroup, effectiveUserSid);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public EDBResult UpdateRuleGroup(RuleGroup ruleGroup)
        {
            Log.Debug(String.Format("UpdateRuleGroup called by {0}", UserName));
            string effectiveUserSid = CallerIdentity.GetEffectiveUserSid();
            return RuleGroupBLL.Update(ruleGroup, true, effectiveUserSid);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public void DeleteRuleGroup(List<Int32> groupIds)
        {
            Log.Debug(String.Format("DeleteRuleGroup called by {0}", UserName));
            string effectiveUserSid = CallerIdentity.GetEffectiveUserSid();

            // Group deletion passes a freshly resolved caller SID with the whole id list.
            RuleGroupBLL.Delete(groupIds, CallerIdentity.GetEffectiveUserSid());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public List<RuleGroup> GetRuleGroupsByIds(List<Int32> groupIds)
        {
            Log.Debug(String.Format("GetRuleGroupsByIds called by {0}", UserName));
            return RuleGroupBLL.GetRuleGroupsByIds(groupIds);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public RuleGroup GetRuleGroupByEval(int evalOrder)
        {
            Log.Debug(String.Format("GetRuleGroupByEval called by {0}", UserName));
            // Groups are looked up by their evaluation order, not by id.
            return RuleGroupBLL.GetRuleGroupByEval(evalOrder);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public void MoveUpRuleGroup(List<Int32> groupIds)
        {
            Log.Debug(String.Format("MoveUpRuleGroup called by {0}", UserName));
            // Moving groups up or down returns nothing, unlike the rule moves, which return the
            // BLL's bool.
            RuleGroupBLL.MoveUp(groupIds, CallerIdentity.GetEffectiveUserSid());
        }


        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public void MoveDownRuleGroup(List<Int32> groupIds)
        {
            Log.Debug(String.Format("MoveDownRuleGroup called by {0}", UserName));
            RuleGroupBLL.MoveDown(groupIds, CallerIdentity.GetEffectiveUserSid());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public void MoveToRuleGroup(int groupToMoveId, int positionEnum, int posRefRuleId)
        {
            Log.Debug(String.Format("MoveToRuleGroup called by {0}", UserName));
            // The position is given by an int code plus a reference id, both passed through
            // together with the caller SID.
            RuleGroupBLL.MoveTo(groupToMoveId, positionEnum, posRefRuleId, CallerIdentity.GetEffectiveUserSid());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public int GetMaxZQueryCriteriaId()
        {
            Log.Debug(String.Format("GetMaxZQueryCriteriaId called by {0}", UserName));
            // Returns the highest ZQueryCriteria id known to ZQueryCriteriaBLL. No caller SID is
            // involved in any ZQueryCriteria call.
            return ZQueryCriteriaBLL.GetMaxId();
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public int AddZQueryCriteria(List<ZQueryCriteria> zqcs)
        {
            Log.Debug(String.Format("AddZQueryCriteria called by {0}", UserName));
            // The whole criteria list is added in one call, and the int from ZQueryCriteriaBLL.Add
            // is returned.
            return ZQueryCriteriaBLL.Add(zqcs);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public List<ZQueryCriteria> GetZQueryCriteriaSetById(Int32 zqcsId)
        {
            Log.Debug(String.Format("GetZQueryCriteriaSetById called by {0}", UserName));
            // The criteria set is fetched as a list by its set id.
            return ZQueryCriteriaBLL.GetZQueryCriteriaSetById(zqcsId);
        }
        #endregion

    }
}
