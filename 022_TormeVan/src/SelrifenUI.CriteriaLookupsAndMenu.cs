/*
 * Serves the browser client's web-service calls for report favorites, configuration parameters,
 * criteria lookup lists and the navigation menu. Most methods pass straight through to the service
 * client at ClientExecutorHolder.Holder.Client. The lookup methods return key/label pairs: plain
 * criteria come from lookup items, "GroupByList" comes from report column metadata, and paged
 * criteria are run as a saved report stored in the session and read through GetReportData.
 * GetNavigationMenu walks every space in the user's UMP configuration and filters its actions by
 * product-presence queries, SLA configuration, EnableCondition config parameters and licensing.
 * When the licence is V2 it groups the surviving actions into sub-menus and puts enabled entries
 * before disabled ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.SessionState;
using System.Xml.Linq;
using System.Xml.XPath;
using TormeVan.PelroRix;
using TormeVan.Common.SessionHelper;
using TormeVan.CommonUI;
using TormeVan.Controls.CriteriaFX;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using System.Configuration;
using SharedCommon;
using Common;
using Common.Extensions;
using System.Collections.Concurrent;

namespace TormeVan
{
    public partial class SelrifenUI : ScriptingWebService, IReadOnlySessionState
    {
        private const string binaryFileTypePrefix = "base64+";

        private const string ModuleLicenseLastGoodCacheKeyPrefix = "ModuleLicenseLastGood.";

        private Dictionary<string, BackupProduct> _products;
        private const string MostPrivilegedRoleCacheKeyPrefix = "SelrifenCachedMostPrivilegedRole:";
        private const int CachedRoleMinutes = 10;

        [WebMethod]
        public static void AddSavedReportToFavorites(int savedReportId)
        {
            // The service client handles the favorite state; nothing is cached here.
            ClientExecutorHolder.Holder.Client.AddSavedReportToFavorites(savedReportId);
        }

        [WebMethod]
        public static void RemoveSavedReportFromFavorites(int savedReportId)
        {
            ClientExecutorHolder.Holder.Client.RemoveSavedReportFromFavorites(savedReportId);
        }

        [WebMethod]
        public static bool IsSavedReportFavorite(int savedReportId)
        {
            return ClientExecutorHolder.Holder.Client.IsSavedReportFavorite(savedReportId);
        }

        [WebMethod]
        public static List<FavoriteSavedReportDto> GetAllFavoritesSavedReports()
        {
            FavoriteSavedReportDto[] reports = ClientExecutorHolder.Holder.Client.GetAllFavoritesSavedReports();
            // A null array from the service is passed on as null, not turned into an empty list,
            // so callers must handle both null and empty.
            if (reports == null)
            {
                return null;
            }

            return reports.ToList();
        }

        [WebMethod]
        public static string GetConfigParam(string zParamName, bool encrypted)
        {
            // zParamName and the encrypted flag are passed on unchanged.
            return ClientExecutorHolder.Holder.Client.GetConfigParam(zParamName, encrypted);
        }

        [WebMethod]
        public static void UpdateConfigParam(string name, string value, bool encrypted)
        {
            ClientExecutorHolder.Holder.Client.UpdateConfigParam(name, value, encrypted);
        }

        [WebMethod]
        public List<KeyValuePair<int, string>> GetErrorSets()
        {
            // The service's error sets are copied into a list of id/name pairs for serialization.
            return ClientExecutorHolder.Holder.Client.GetErrorSets().ToList();
        }

        [WebMethod]
        public string[] GetCriteriaQualifiers(string criteriaName)
        {
            return ClientExecutorHolder.Holder.Client.GetCriteriaQualifiers(criteriaName);
        }

        public static List<KeyValuePair<object, string>> GroupByList(string reportGuid)
        {
            // reportGuid must be a valid GUID string, or the Guid constructor throws before any
            // service call is made.
            Report reportDefinition = ClientExecutorHolder.Holder.Client.GetReportByGUID(new Guid(reportGuid), false);
            XElement reportInterfaceMetadata = XElement.Parse(reportDefinition.ReportInterfaceMetadataXml);
            XElement reportMetadata = XElement.Parse(reportDefinition.SharedMetadataXml);

            List<KeyValuePair<object, string>> selectableColumns = new List<KeyValuePair<object, string>>();
            // The "None" entry always comes first, so the list is never empty even when the report
            // defines no columns.
            selectableColumns.Add(new KeyValuePair<object, string>("None", "None"));
            // Displayable columns of report
            foreach (var column in reportMetadata.XPathSelectElements("AdditionalSettings/ColumnsSettings/Column"))
            {
                // Don't show column if group="False"
                XAttribute groupColumn = column.Attribute(XName.Get("group"));
                // Both attribute checks ignore case, so group="FALSE" also excludes the column,
                // and a column with neither attribute is included.
                if (groupColumn == null || groupColumn.Value.ToLowerInvariant() != "false")
                {
                    // Don't show column if hidden="true"
                    XAttribute hiddenColumn = column.Attribute(XName.Get("hidden"));
                    if (hiddenColumn == null || hiddenColumn.Value.ToLowerInvariant() != "true")
                    {
                        XAttribute name = column.Attribute(XName.Get("name"));
                        XAttribute label = column.Attribute(XName.Get("label"));
                        // An empty or missing label falls back to the column name; for example,
                        // <Column name="Site" label=""/> gives ("Site", "Site").
                        if (label == null || String.IsNullOrEmpty(label.Value))
                        {
                            label = name;
                        }

                        selectableColumns.Add(new KeyValuePair<object, string>(name.Value, label.Value));
                    }
                }
            }

            // Selectable columns that will not always display in report interface
            foreach (LookupItem selectableColumn in ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems("ZoneTypes", String.Empty, String.Empty, null))
            {
                // Zone types are added after the report columns and use their name as both key and
                // label.
                selectableColumns.Add(new KeyValuePair<object, string>(selectableColumn.Name, selectableColumn.Name));
            }

            return selectableColumns;
        }

        /// <summary>
        /// This is an async paged implementation of GetCriteriaLookupItems for paged criteria. 
        /// </summary>
        /// <param name="request"> string value containing different criteria values.
        /// counter argument will be 
        /// obj["criteriaName"].Value<string>(),
        /// obj["criteriaPage"].Value<long>(),
        /// obj["criteriaRowsPerPage"].Value<long>(),
        /// obj["qualifier"].Value<string>(),
        /// obj["fltr"].Value<string>()
        /// </param>
        /// <returns>PagedCriteriaPageResponse which contain the records and totalRecords</returns>
        [WebMethod]
        [RequestObject]
        public PagedCriteriaResponse GetCriteriaLookupItemsPaged(PagedCriteriaRequest request, string jsonRequest)
        {
            long totalRecords = 0;
            // Session key for the saved report behind this criteria; for example, criteriaName
            // "UsersPaged" gives "UsersPagedReport".
            string savedReportinstanceID = request.criteriaName + "Report";
            var records = new List<KeyValuePair<object, string>>();
            // A caller with no cacheGuid gets a new one, which is returned in the response so
            // later page requests can send it back.
            Guid cacheGuid = !string.IsNullOrEmpty(request.cacheGuid) ? new Guid(request.cacheGuid) : Guid.NewGuid();

            string[] qualifiers = new[] { request.qualifier };

            // If qualifier is not 'All' then make web service call with specific qualifier
            if (request.qualifier == "All")
            {
                // "All" expands to every qualifier the service lists for this criteria.
                qualifiers = ClientExecutorHolder.Holder.Client.GetCriteriaQualifiers(request.criteriaName);
                if (!qualifiers.Any())
                {
                    // With no qualifiers, a single empty qualifier is used so the loop still makes
                    // one lookup call.
                    qualifiers = new string[] { string.Empty };
                }
            }

            foreach (var qual in qualifiers)
            {
                LookupItem[] result = ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems(request.criteriaName, qual, request.filter, request.scopingCriteria);

                // Qualifiers with no lookup items add nothing to the response.
                if (result.Length == 0)
                {
                    continue;
                }

                // Only results whose first item has Id -1000 are read as a report reference; that
                // item's Name holds the report GUID. Rows come from that report, not from the
                // lookup items themselves.
                if (result[0].Id == -1000)
                {
                    var reportGUID = Guid.Parse(result[0].Name);
                    // windowGuid must be a valid GUID string, or this throws.
                    var windowGuid = new Guid(request.windowGuid);

                    Dictionary<string, SavedReport> sessionReports = SessionHelper.Container.GetSavedReports(windowGuid, reportGUID);
                    SavedReport sessionReport = null;

                    // Add the text filter
                    var textFilter = new QueryCriteriaItem()
                    {
                        Name = "TextFilter",
                        IsTextFilter = true,
                        Values = new List<object>(new[] { request.filter })
                    };

                    // The qualifier is stored as its own criteria item, so each qualifier pass
                    // runs the report with different criteria.
                    var qualifierFilter = new QueryCriteriaItem()
                    {
                        Name = "Qualifier",
                        IsTextFilter = false,
                        Values = new List<object>(new[] { qual })
                    };

                    // The request's scopingCriteria dictionary is changed in place. The TextFilter
                    // and Qualifier entries are overwritten on each qualifier pass, and this
                    // dictionary becomes the session report's criteria below.
                    if (request.scopingCriteria == null)
                    {
                        request.scopingCriteria = new Dictionary<string, QueryCriteriaItem>();
                    }
                    request.scopingCriteria["TextFilter"] = textFilter;
                    request.scopingCriteria["Qualifier"] = qualifierFilter;
            
                    //Step 1: Update the session
                    lock (SessionContainer.GetCriteriaLock)
                    {
                        // forceRefresh is true only when a report already saved in the session is
                        // reused, so a criteria change on it produces a new cacheGuid.
                        bool forceRefresh = false;

                        if (sessionReports.ContainsKey(savedReportinstanceID))
                        {
                            // Lookup order: the report saved under this criteria's instance id,
                            // then one saved as "criteria", then the empty-report template with
                            // its metadata criteria, then the service's default template.
                            sessionReport = sessionReports[savedReportinstanceID];
                            forceRefresh = true;
                        }
                        // This added due to case where session report by name criteria exist, but for some reason, service return it in embedded
                        // e.g. when grid criteria is open for the first time
                        else if (sessionReports.ContainsKey("criteria"))
                        {
                            // Reuses the report saved under the "criteria" key.
                            sessionReport = sessionReports["criteria"];
                            forceRefresh = true;
                        }
                        else
                        {
                            var fctCriteria = SessionHelper.Container.GetCriteriaForEmptyReport(reportGUID);
                            // A template report gets the criteria defined in its metadata, so the
                            // comparison below measures the request against those defaults.
                            sessionReport = SessionHelper.Container.GetEmptyReport(reportGUID);

                            //Update the Template to have the criteria setup from metadata
                            if (sessionReport != null)
                            {
                                sessionReport.criteria = fctCriteria;
                            }
                        }

                        // if report doesn't exist... 
                        if (sessionReport == null)
                        {
                        // ...pull the default template from the service
                        sessionReport = ClientExecutorHolder.Holder.Client.GetDefaultTemplateByDerivedTypeGUID(reportGUID)
                                ?? throw new ApplicationException("Internal Error in GetReportData: Could not find a default template but a default template is required for " + reportGUID);
                        }
                        // Add the criteria only if they are not equal
                        if (!BaseCriteriaHolder.CompareCriteriaSets(sessionReport.criteria, request.scopingCriteria))
                        {
                            // For example, a reused session report whose text filter changes from
                            // "a" to "ab" gets a new cacheGuid here. A template report keeps the
                            // incoming cacheGuid.
                            sessionReport.criteria = request.scopingCriteria;
                            cacheGuid = forceRefresh ? Guid.NewGuid() : cacheGuid;
                        }

                        // The report is saved under the instance id even when it was found under
                        // "criteria". The whole read-compare-write step runs inside the lock so
                        // concurrent requests do not overwrite each other's session report.
                        SessionHelper.Container.AddUpdateSavedReport(windowGuid, reportGUID, sessionReport, savedReportinstanceID);

                    }
                    
                    // The page and row counts come from the caller, and no grid filters are
                    // applied; all filtering is done through the criteria set above.
                    var reportRequest = new ReportGridRequest
                    {
                        reportGuid = reportGUID,
                        windowGuid = windowGuid,
                        instanceID = savedReportinstanceID,
                        cacheGuid = cacheGuid,
                        page = request.page,
                        rows = request.rows,
                        filters = null
                    };

                    //Step 2: Make the call
                    var reportData = GetReportData(reportRequest, string.Empty);

                    //Step 3: Record processing
                    foreach (var row in reportData.Rows)
                    {
                        // The first cell of each row is the key and the second, as a string, is
                        // the label.
                        records.Add(new KeyValuePair<object, string>(row.Cell[0], row.Cell[1].ToString()));
                    }

                    // Step 4: Assign the records
                    totalRecords = reportData.Records;
                }
            }

            // currentPageRecords counts every pair collected across qualifiers.
            return new PagedCriteriaResponse()
            {
                records = records,
                cacheGuid = cacheGuid,
                totalRecords = totalRecords,
                currentPage = request.page,
                currentPageRecords = records.LongCount()
            };
        }

        [WebMethod]
        public List<KeyValuePair<object, string>> GetCriteriaLookupItemsById(string criteriaName, List<long> ids)
        {
            List<KeyValuePair<object, string>> resultRecords = new List<KeyValuePair<object, string>>();
            // No results, return an empty list
            if (string.IsNullOrEmpty(criteriaName) || ids == null || ids.Count == 0)
            {
                return resultRecords;
            }

            // Mapping used to find the correct id lookup criteria based on the paged criteria
            IdLookupForPagedCriteria idLookupCriteria = null;
            if (_idLookupMapping.ContainsKey(criteriaName))
            {
                // A mapped entry chooses both the lookup criteria and the filter name; the null
                // check below covers a mapping entry that holds null.
                idLookupCriteria = _idLookupMapping[criteriaName];
            }
            else
            {
                // Without a mapping, "Paged" is removed from the name; for example, "UsersPaged"
                // looks up "Users" and filters on "Users".
                idLookupCriteria = new IdLookupForPagedCriteria
                {
                    IdLookupCriteriaName = criteriaName.Replace("Paged", string.Empty),
                    FilterName = criteriaName.Replace("Paged", string.Empty)
                };
            }
            
            if(idLookupCriteria != null)
            {
                // Create the scoping criteria items to restrict the quick lookup by ids
                var scopingCriteria = new Dictionary<string, QueryCriteriaItem>();
                var idCriteriaItem = new QueryCriteriaItem()
                {
                    Name = idLookupCriteria.FilterName,
                    IsTextFilter = false,
                    IsNegated = false,
                    Values = new List<object>(ids.Select(i => (object)i).ToArray())
                };
                scopingCriteria.Add(idLookupCriteria.FilterName, idCriteriaItem);

                // Get the lookup items for the current set of ids
                ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems(idLookupCriteria.IdLookupCriteriaName, String.Empty, String.Empty, scopingCriteria)
                    .ForEach(x => resultRecords.Add(new KeyValuePair<object, string>(x.Id, x.Name)));
            }

            return resultRecords;
        }

        [WebMethod]
        public static List<KeyValuePair<object, string>> GetCriteriaLookupItems(string criteriaName, string qualifier, string filter, Dictionary<string, QueryCriteriaItem> scopingCriteria)
        {
            // For "GroupByList", the qualifier argument carries the report GUID string instead of
            // a qualifier.
            if (criteriaName == "GroupByList")
            {
                return GroupByList(qualifier);
            }

            Dictionary<object, string> lookupItemValues = new Dictionary<object, string>();
            List<LookupItem> lookupItems = new List<LookupItem>();

            string[] qualifiers = new[] { qualifier };

			// If qualifier is not 'All' then make web service call with specific qualifier
			if (qualifier == "All")
            {
                // Same "All" expansion as the paged lookup: every listed qualifier, or a single
                // empty qualifier when none are listed.
                qualifiers = ClientExecutorHolder.Holder.Client.GetCriteriaQualifiers(criteriaName);
                if (!qualifiers.Any())
                {
                    qualifiers = new string[] { string.Empty };
                }
            }

            foreach (var qual in qualifiers)
            {
                LookupItem[] result = ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems(criteriaName, qual, filter, scopingCriteria);
                // Items from all qualifiers are merged before keys are chosen, so one qualifier's
                // non-zero ids switch the whole result to id keys.
                lookupItems.AddRange(result);
            }
            
            // If some lookup values have a non-zero id, the results are keyed by id; otherwise they are keyed by name
            // (Sometimes the service call does not put the ids in the result set even when the id is included in the query,
            // in cases of aggregation, for example)
            if (lookupItems != null)
            {
                // For example, items (0,"A") and (5,"B") are keyed 0 and 5. Items (0,"A") and
                // (0,"B") are keyed "A" and "B".
                bool hasRealValues = lookupItems.Any(p => p.Id != 0);

                foreach (LookupItem lookupItem in lookupItems)
                {
                    object resultName;
                    if (hasRealValues)
                    {
                       resultName = lookupItem.Id;
                    }
                    else
                    {
                       resultName = lookupItem.Name;
                    }

                    // Duplicate keys keep the first item's name; for example, the same id under
                    // two qualifiers appears once.
                    if (!lookupItemValues.ContainsKey(resultName))
                    {
                        lookupItemValues.Add(resultName, lookupItem.Name);
                    }
                }
            }

            return lookupItemValues.ToList();
        }

        /// <summary>
        /// Create navigation menu item - if license is basics and report is not allowed for basics, link will have no url
        /// </summary>
        private NavigationMenuLink CreateNavigationMenuLink(Action action, string icon)
        {
            // The link is disabled only when its first parameter is named "ReportGUID", the cached
            // licence is Basics, and that GUID is not a Basics report. A first-parameter value
            // that is not a GUID throws here.
            bool isLicenseDisabled = action.Params != null && action.Params.Length > 0 && action.Params[0].Name == "ReportGUID"
                && SharedCommon.Constants.LicenseType.CachedIsBasics && !SharedCommon.Constants.ReportGUIDs.BasicsReports.Contains(new System.Guid(action.Params[0].Value));

            return new NavigationMenuLink
            {
                Title = action.Title,
                Description = action.Description,
                Url = isLicenseDisabled ? string.Empty : $"#&&TargetView={action.Name}",
                IconUrl = icon,
                Tag = action.Tag,
                DisableReason = null
            };
        }

        [WebMethod]
        public ICollection<NavigationMenuItem> GetNavigationMenu()
        {
            var log = Logger.Instance;
            IPerfMon t = log.StartTimer("Webmethod call GetNavigationMenu");
            // Dictionary to store product-enabled status
            var productEnabledStatus = new Dictionary<string, bool>();
            bool isSlaConfigured = false;

            // Each key is a service query; a non-empty answer enables every product listed for it.
            // For example, "hasTSM" enables both TSM and SpectrumProtectPlus.
            var productCheckNameMap = new Dictionary<string, string[]>
            {
                { "hasDPM", new[] { "DPM", "AzureOnPremise" }},
                { "hasvCenter", new[] { "vCenter" }},
                { "hasNBU", new[] { "NetBackup" }},
                { "hasTSM", new[] { "TSM","SpectrumProtectPlus" }},
                { "hasCohesity", new[] { "Cohesity" }},
                { "hasVeeam", new[] { "Veeam" }},
                { "hasAvamar", new[] { "Avamar" }},
                { "hasDataDomain", new[] { "DataDomain" }},
                { "hasStoreOnce", new[] { "StoreOnce" }},
                { "hasZerto", new[] { "Zerto" }},
                { "hasVAST", new[] { "VAST" }}
            };

            // Batch check product enabled status
            using (IPerfMon slaPerfMon = log.StartTimer("GetNavigationMenu foreach productCheckPair in productCheckNameMap"))
            {
                foreach (var productCheckPair in productCheckNameMap)
                {
                    // One QueryValue call per map entry, each timed separately.
                    var result = log.TimeFunction($"QueryValue called for {productCheckPair.Key}", () => ClientExecutorHolder.Holder.Client.QueryValue(productCheckPair.Key, ""));
                    
                    if (result.Count > 0)
                    {
                        foreach (var product in productCheckPair.Value) productEnabledStatus[product] = true;
                    }
                    else
                    {
                        foreach (var product in productCheckPair.Value) productEnabledStatus[product] = false;
                    }
                }
            }

            var slaConfiguredResult = log.TimeFunction("QueryValue called for slaConfigured", () => ClientExecutorHolder.Holder.Client.QueryValue("slaConfigured", ""));
           
            if (slaConfiguredResult.Count > 0)
            {
                // An unparsable first value leaves isSlaConfigured false, because TryParse writes
                // false on failure.
                bool.TryParse(slaConfiguredResult.First(), out isSlaConfigured);
            }

            //Default UMP file is obtained using new Applogic API
            UMPConfig umpConfiguration = UserConfig.Current.Configuration;
            // Decides whether disabled actions are left out or shown greyed out with
            // "NotLicensed".
            bool isLicenseV2 = CommonUI.ModuleLicenseUtil.GetLicenseModules(null, null, null).IsLicenseV2();

            var navMenu = new List<NavigationMenuItem>();
            int spacesCount = CommonUI.UMPConfigurationManager.SpacesCount(umpConfiguration);
            using (var rr = log.StartTimer("GetNavigationMenu for spacesCount"))
            {
                for (int spaceIndex = 0; spaceIndex < spacesCount; spaceIndex++)
                {
                    Space currentSpace = CommonUI.UMPConfigurationManager.GetSpaceByIndex(spaceIndex, umpConfiguration);
                    // Dictionary to store actions by category
                    var categorizedActions = new Dictionary<string, List<NavigationMenuLink>>
                    {
                        { "shared", new List<NavigationMenuLink>() } // "shared" has no submenu
                    };
                    // Track if all actions in a sub-menu are license-disabled
                    var allSubMenuActionsDisabled = new SortedDictionary<string, bool>();
                                     
                    log.Info("Initializing categorizedActions and allSubMenuActionsDisabled");

                    NavigationMenuItem menu = new NavigationMenuItem
                    {
                        Title = currentSpace.Name,
                        Links = new List<NavigationMenuLink>(),
                        SubMenus = new List<NavigationMenuItem>()
                    };
                    // Actions hidden by an EnableCondition are collected here and removed from the
                    // space after the loop.
                    HashSet<Action> actionsToRemove = new HashSet<Action>();
                    using (var f = log.StartTimer("GetNavigationMenu foreach action in space.Actions"))
                    {
                        foreach (var action in currentSpace.Actions)
                        {
                            // Assign "shared" category if null or empty
                            if (string.IsNullOrWhiteSpace(action.Category))
                                action.Category = "shared";

                            bool show = false;

                            //Check if product can have multiple values
                            if (action.Product.Contains(","))
                            {
                                // A comma-separated product list is shown if any listed product is
                                // enabled. Products missing from the map are skipped, so "Foo,Bar"
                                // stays hidden.
                                var productsArray = action.Product.Split(',');

                                foreach (var product in productsArray)
                                {
                                    if (productEnabledStatus.TryGetValue(product, out var enabled))
                                    {
                                        show = enabled;

                                        if (show)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            // SLA actions appear only if SLA has been configured; SLAConfig itself is always shown
                            if (action.Name.Contains("SLA"))
                            {
                                // This branch can only turn show on. A single-product action with
                                // "SLA" in its name is hidden unless SLA is configured or the
                                // action is SLAConfig, because the product check below is skipped.
                                if (isSlaConfigured || action.Name.Equals("SLAConfig"))
                                {
                                    show = true;
                                }
                            }
                            else if (!action.Product.Contains(","))
                            {
                                // A single product the map does not know is always shown; a known
                                // one follows its query result.
                                show = !productEnabledStatus.Keys.Contains(action.Product) || productEnabledStatus[action.Product];
                            }


                            // Retrieve the EnableCondition parameter of the action; a leading "!" inverts it
                            var condParam = CommonUI.UMPConfigurationManager.GetActionParameterByParameterName(action, "EnableCondition");

                            if (!string.IsNullOrEmpty(condParam))
                            {
                                var condInverse = false;

                                if (condParam.StartsWith("!"))
                                {
                                    condParam = condParam.Substring(1);
                                    condInverse = true;
                                }

                                var val = Logger.Instance.TimeFunction($"GetNavigationMenu => GetConfigParam({condParam})", () => ClientExecutorHolder.Holder.Client.GetConfigParam(condParam, false));

                                // An empty or non-boolean config value leaves show unchanged and
                                // does not mark the action for removal.
                                if (!string.IsNullOrEmpty(val) && bool.TryParse(val, out var condBoolResult))
                                {
                                    show = condInverse ? !condBoolResult : condBoolResult;

                                    if (!show)
                                    {
                                        actionsToRemove.Add(action);
                                    }
                                }
                            }

                            if (!show)
                            {
                                log.Info($"Skipping inaccessible action {action.Title} (Enabled: {action.Enabled}, Category: {action.Category}, Product: {action.Product})");
                                continue;
                            }

                            // If license and action is disabled - we show menu item grayed out
                            bool isActionDisabled = !action.Enabled;
                            // Without a V2 licence, a disabled action is dropped without a log
                            // entry. With V2 it is kept as a greyed-out link.
                            if (!isActionDisabled || isLicenseV2)
                            {
                                // Group actions by category
                                if (action.Category != "shared")
                                {
                                    // An enabled action marks its category as having at least one
                                    // usable link.
                                    if (!isActionDisabled)
                                    {
                                        // Ensure the category exists in categorizedActions
                                        if (!categorizedActions.ContainsKey(action.Category))
                                        {
                                            categorizedActions[action.Category] = new List<NavigationMenuLink>();
                                        }
                                        // Mark sub-menu as not disabled because at least one action is enabled
                                        allSubMenuActionsDisabled[action.Category] = false;
                                        log.Info($"Set allSubMenuActionsDisabled[{action.Category}] = false for action {action.Title}");
                                    }
                                    else
                                    {
                                        log.Info($"Action {action.Title} in category {action.Category} is disabled");
                                    }
                                }

                                // Spaces in the image name are encoded as %20 so the path works as
                                // a URL.
                                var iconName = $"./images/nav_pane/spaces_new_design/{action.ImageNameNewDesign}.png".Replace(" ", "%20");

                                // Ensure the category exists in categorizedActions
                                if (!categorizedActions.ContainsKey(action.Category))
                                {
                                    categorizedActions[action.Category] = new List<NavigationMenuLink>();
                                    // Reached only when a disabled action is the first in its
                                    // category; a later enabled action in that category resets the
                                    // flag to false.
                                    allSubMenuActionsDisabled[action.Category] = true; // Initialize as true, set to false if enabled action found
                                    log.Info($"Initialized category {action.Category} with allSubMenuActionsDisabled = true");
                                }

                                if (action.Name.Contains("Chargeback"))
                                {
                                    // Chargeback actions are left out completely under a Basics
                                    // licence. Their category may already exist with no links, and
                                    // the Count filter below drops it.
                                    if (!SharedCommon.Constants.LicenseType.CachedIsBasics)
                                    {
                                        var chargebackLink = CreateNavigationMenuLink(action, iconName);
                                        if(isActionDisabled && isLicenseV2)
                                        {
                                            // Marks the link as licence-disabled and greys it out.
                                            chargebackLink.LicenseDisabled = true;
                                            chargebackLink.DisableReason = "NotLicensed";
                                        }
                                        categorizedActions[action.Category].Add(chargebackLink);
                                    }
                                }
                                else
                                {
                                    var link = CreateNavigationMenuLink(action, iconName);
                                    if(isActionDisabled && isLicenseV2)
                                    {
                                        link.LicenseDisabled = true;
                                        link.DisableReason = "NotLicensed";
                                    }
                                    categorizedActions[action.Category].Add(link);
                                }
                            }
                        }
                    }

                    // Remove the actions that were marked for removal
                    if (actionsToRemove.Any())
                    {
                        // Rebuilds the space's action array without the actions hidden by
                        // EnableCondition.
                        currentSpace.Actions = currentSpace.Actions.Where(a => !actionsToRemove.Contains(a)).ToArray();
                    }

                    // Add actions without a category directly to the main menu
                    menu.Links = categorizedActions["shared"];

                    // Create sub-menus for custom categories
                    menu.SubMenus = categorizedActions
                        .Where(entry => entry.Key != "shared" && entry.Value.Count > 0)
                        .Select(cat =>
                        {
                            bool subMenuDisabled = allSubMenuActionsDisabled[cat.Key];
                            log.Info($"Sub-menu {cat.Key} is {(subMenuDisabled ? "disabled" : "enabled")} with {cat.Value.Count} links");
                            
                            return new NavigationMenuItem
                            {
                                Title = cat.Key,
                                Links = cat.Value,
                                Category = cat.Key,
                                LicenseDisabled = subMenuDisabled,
                                DisableReason = subMenuDisabled ? "NotLicensed" : null
                            };
                        })
                        .ToList();

                    // Check if all sub-menus and links are disabled
                    if (isLicenseV2)
                    {
                        if (menu.SubMenus.Any() || menu.Links.Any()) // Only check if there are items to evaluate
                        {
                            // A side with no items counts as disabled. For example, a menu with
                            // only sub-menus is disabled when each of their links is disabled.
                            bool allSubMenusDisabled = !menu.SubMenus.Any() || menu.SubMenus.All(sub =>
                            {
                                var subCategory = sub.Category ?? sub.Title; // Use the sub-menu's own category
                                if (!categorizedActions.ContainsKey(subCategory))
                                {
                                    log.Warn($"Category {subCategory} not found in categorizedActions for sub-menu {sub.Title}");
                                    // A sub-menu whose category cannot be found counts as
                                    // disabled.
                                    return true;
                                }
                                var areAllLinksDisabled = categorizedActions[subCategory].All(link => link.LicenseDisabled);
                                log.Info($"Sub-menu {sub.Title} (category: {subCategory}) has all links disabled: {areAllLinksDisabled}");
                                return areAllLinksDisabled;
                            });
                            bool allLinksDisabled = !menu.Links.Any() || menu.Links.All(link => link.LicenseDisabled);
                            log.Info($"Parent menu {menu.Title} has all sub-menus disabled: {allSubMenusDisabled}, all links disabled: {allLinksDisabled}");
                            if (allSubMenusDisabled && allLinksDisabled)
                            {
                                menu.LicenseDisabled = true;
                                menu.DisableReason = "NotLicensed";
                            }
                        }
                    }
                    // Only add the menu if it has actionable items
                    if (menu.Links.Count > 0 || menu.SubMenus.Count > 0)
                    {
                        navMenu.Add(menu);
                    }
                }
            } 
            // The timer stops before the V2 reordering step.
            t.Stop();

            // Reorder navigation menu for v2
            if (isLicenseV2)
            {
                log.Info("Reordering navigation menu for v2: enabled items first");
                // OrderBy is a stable sort, so enabled menus keep their configuration order ahead
                // of disabled ones, which also keep theirs.
                navMenu = navMenu.OrderBy(menu => menu.LicenseDisabled).ToList(); // false (enabled) before true (disabled)
                log.Info($"Reordered {navMenu.Count} top-level menu items");
                foreach (var menu in navMenu)
                {
                    // Each top-level menu is then passed to ReorderMenuItem.
                    ReorderMenuItem(menu);
                }
            }

            return navMenu;
        }

        private static int RowsToReadBeforeRendering
        {
            get
            {
                // int.MinValue marks the value as not yet read; the setting is parsed on first use
                // and kept in the static field.
                if (_rowsToReadBeforeRendering == int.MinValue)
                {
                    if (!int.TryParse(ConfigurationManager.AppSettings["RowsToReadBeforeRendering"], out _rowsToReadBeforeRendering))
                    {
                        // A missing or non-integer setting gives 200 instead of the 0 that
                        // TryParse leaves on failure.
                        _rowsToReadBeforeRendering = 200;
                    }
                }

                return _rowsToReadBeforeRendering;
            }
        }

        private bool? _isMultipleReportEnabled;

        public const string TraceDusEnabled = "TraceBrDusEnabled";
        public const string TracePruneEnabled = "TraceBrPruneEnabled";
        public const string TraceReportGen = "TraceBrHtmGenEnabled";
        public const string TraceApplyRules = "TraceBrRuleEnabled";
        public const string TraceClientIgnoreUpdate = "TraceBrCiuEnabled";
        public const string TraceLevelExtInfo = "TraceLevelExtInfo";
    }
}
