/*
 * Builds the data a Vue client needs for a report window: the criteria panel controls for a
 * derived report, and the action menu for a view. GetCriteriaPanelVueItems takes criteria from
 * session through GetWindowReportCriteria, or from the current saved report when there is one. It
 * copies and prunes them, then walks the report's SharedMetadataXml CriteriaShema nodes to emit
 * one control per CriteriaControl, attaching criteria, dependencies, defaults and options. It
 * hides controls for restricted users or disabled feature switches. GetActionMenuVueItems filters
 * a view's configured actions by type, alert rules and role, and nests "Menu"/"Menu2" actions
 * under one parent per MenuGroup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Xml.Linq;

using Common;
using Newtonsoft.Json;
using TormeVan.PelroRix;
using System.Text.RegularExpressions;
using SharedCommon.Constants;


namespace TormeVan
{
    public partial class SelrifenUI : ScriptingWebService, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
    {

        /// <summary>
        /// Returns one CriteriaPanelControl per CriteriaControl node, in document order. It works
        /// on the results of CloneQueryCriteriaItem rather than on the entries of criteriaValues,
        /// so the trimming, merging and UseCsv/Qualifier changes below act on those results.
        /// </summary>
        [System.Web.Services.WebMethod]
        public List<CriteriaPanelControl> GetCriteriaPanelVueItems(Guid windowGuid, Guid derivedReportGuid, string instanceID)
        {
            Logger logger = Logger.Instance;
            string detailedCaption = $" Window {windowGuid} and derived report {derivedReportGuid}";
            // Covers the whole call and is stopped just before the return.
            var perfMonWebCallTimer = logger.StartTimer("WebMethod call to GetCriteriaPanelVueItems." + detailedCaption);

            // Read once and used after each control is built, to decide whether it is hidden.
            var currentUserRole = GetCachedMostPrivilegedRole();

            // Control titles that stay visible for a RestrictedUser; they are matched
            // case-insensitively against each control's Title.
            string[] includedCriteriaControlsInRestrictedMode = new string[]
            {
                "Date Range", "Backup Clients", "Backup Client",
                "Backup Client Filter", "Zones", "Edit SQL", "Include Templates"
            };


            var panelControls = new List<CriteriaPanelControl>();
            // Session criteria are only the fallback; a saved report found next replaces them even
            // when its criteria are null, which leaves the stored set empty.
            var criteriaValues = logger.TimeFunction($"GetCriteriaPanelVueItems => GetWindowReportCriteria.{detailedCaption}", () => GetWindowReportCriteria(windowGuid, derivedReportGuid, instanceID));
            var panelResult = new XmlDocument();

            var savedReport = logger.TimeFunction($"GetCriteriaPanelVueItems => GetCurrentSavedReport{detailedCaption}", () => GetCurrentSavedReport(windowGuid, derivedReportGuid, instanceID));
            if (savedReport != null)
            {
                criteriaValues = savedReport.criteria;
            }

            var storedCriteriaValues = new Dictionary<string, QueryCriteriaItem>();
            if (criteriaValues != null)
            {
                using (var perfMon = logger.StartTimer("GetCriteriaPanelVueItems foreach key in storedCriteriaValues.Keys." + detailedCaption))
                {
                    foreach (var k in criteriaValues.Keys)
                    {
                        // Keys come from a dictionary, so Add cannot meet a duplicate here.
                        storedCriteriaValues.Add(k, CloneQueryCriteriaItem(criteriaValues[k]));
                    }
                }
            }

            using (var perfMon = logger.StartTimer("GetCriteriaPanelVueItems foreach criteriaItem in criteriaValues.Values." + detailedCaption))
            {
                foreach (var criteriaItem in storedCriteriaValues.Values)
                {
                    // Drops null and blank values. For example, ["A", "", null, " "] becomes
                    // ["A"].
                    criteriaItem.Values = new List<object>(criteriaItem.Values.Where(value => value != null && !string.IsNullOrWhiteSpace(value.ToString())).ToArray());
                }
            }

            // A criterion left with no values counts as not stored, so later lookups give it a
            // fresh QueryCriteriaItem instead of an empty one.
            storedCriteriaValues = storedCriteriaValues.Where(p => p.Value.Values.Count > 0).ToDictionary(p => p.Key, p => p.Value);

            Report derivedReport = logger.TimeFunction($"GetReportByGUID{detailedCaption}", () =>
            {
                return CommonUI.ClientExecutorHolder.Holder.Client.GetReportByGUID(derivedReportGuid, false);
            });

            // LoadXml throws if the report's metadata is not well-formed XML.
            panelResult.LoadXml(derivedReport.SharedMetadataXml);
            foreach (XmlNode node in panelResult.SelectNodes("root/CriteriaShema/CriteriaControl"))
            {
                // Attributes in this set map to typed properties and are kept out of Options. The
                // set is rebuilt per node because it may be changed just below.
                var knownAttributeNames = new HashSet<string>
                {
                    "ControlName",
                    "Title",
                    "Group",
                    "Order",
                    "UseCsv",
                    "IncludeTimeSelector"
                };

                // The config parameter is fetched once per CriteriaControl node. When it parses as
                // true, IncludeTimeSelector leaves the known set and so reaches the client through
                // Options; otherwise it is filtered out.
                if (bool.TryParse(logger.TimeFunction($"GetConfigParam{detailedCaption}", () => CommonUI.ClientExecutorHolder.Holder.Client.GetConfigParam("EnableCriteriaTimeSelector", false)), out bool enableCriteriaTimeSelector)
                    && enableCriteriaTimeSelector)
                    knownAttributeNames.Remove("IncludeTimeSelector");

                // ControlName must be present, because its Value is read without a null check. A
                // missing Order becomes 0, while a non-numeric Order makes int.Parse throw.
                var panelControl = new CriteriaPanelControl
                {
                    Type = node.Attributes["ControlName"].Value,
                    Title = node.Attributes["Title"]?.Value,
                    Description = GetCriteriaPanelControlDescription(node.Attributes["Title"]?.Value),
                    Group = node.Attributes["Group"]?.Value,
                    Order = node.Attributes["Order"] != null ? int.Parse(node.Attributes["Order"].Value) : 0,
                    Criteria = new List<CriteriaPanelControlCriteria>(),
                    Options = node.Attributes
                        .Cast<XmlAttribute>()
                        .Where(attribute => !knownAttributeNames.Contains(attribute.Name))
                        .ToDictionary(attribute => attribute.Name, attribute => attribute.Value),
                    Dependencies = new List<Dependency>()
                };

                // Each child node's ControlPropertyName attribute is read without a null check,
                // and only the first "Dependencies" child is used.
                XmlNode dependenciesNode = node.ChildNodes.Cast<XmlNode>().FirstOrDefault(t => t.Attributes["ControlPropertyName"].Value == "Dependencies");
                if (dependenciesNode != null)
                {
                    // A missing CriteriaName or EditableCriteriaName attribute counts as an empty
                    // list.
                    var dependencyList = dependenciesNode.Attributes["CriteriaName"]?.Value ?? string.Empty;
                    var editableDependencyList = dependenciesNode.Attributes["EditableCriteriaName"]?.Value ?? string.Empty;
                    var editableDependencies = editableDependencyList.Split(
                        new char[] { ',' },
                        StringSplitOptions.RemoveEmptyEntries)
                        .ToList();

                    // For example, CriteriaName="Zones,Clients" with
                    // EditableCriteriaName="Clients" gives Zones (not editable) and Clients
                    // (editable). Matching is exact and case-sensitive.
                    panelControl.Dependencies = dependencyList.Split(
                        new char[] { ',' },
                        StringSplitOptions.RemoveEmptyEntries)
                        .Select(p => new Dependency { Name = p, IsEditable = editableDependencies.Contains(p) })
                        .ToList();
                }

                // Every other child node describes one criterion of this control.
                foreach (XmlNode childNode in node.ChildNodes
                    .Cast<XmlNode>()
                    .Where(t => t.Attributes["ControlPropertyName"].Value != "Dependencies"))
                {
                    var criteriaName = childNode.Attributes["CriteriaName"].Value;

                    // With no stored entry under the exact name, stored keys of the form "name.X"
                    // that carry a Qualifier are folded into one entry. That entry is keyed by the
                    // part of criteriaName before its first dot, which is criteriaName itself when
                    // it has no dot.
                    if (!storedCriteriaValues.ContainsKey(criteriaName))
                    {
                        var newStoredCriteriaKeys = storedCriteriaValues
                            .Where(cr => !string.IsNullOrEmpty(cr.Value.Qualifier) && cr.Key.StartsWith($"{criteriaName}."))
                            .Select(cr => cr.Key).ToList();
                        if (newStoredCriteriaKeys.Any())
                        {
                            var multikeyCriteriaName = criteriaName.Split('.')[0];
                            foreach (var newStoredCriteriaKey in newStoredCriteriaKeys)
                            {
                                if (!storedCriteriaValues.ContainsKey(multikeyCriteriaName))
                                {
                                    // The first match is reused by reference under the merged key.
                                    // For example, "Client.Name" then "Client.Id" gives "Client"
                                    // holding Client.Name's object, with Client.Id's values
                                    // appended.
                                    storedCriteriaValues[multikeyCriteriaName] = storedCriteriaValues[newStoredCriteriaKey];
                                }
                                else
                                {
                                    var newValues = storedCriteriaValues[multikeyCriteriaName].Values.ToList();
                                    newValues.AddRange(storedCriteriaValues[newStoredCriteriaKey].Values);
                                    // Distinct keeps a value once when several qualified keys
                                    // carry it.
                                    storedCriteriaValues[multikeyCriteriaName].Values = new List<object>(newValues.Distinct().ToArray());
                                }
                                if (storedCriteriaValues.ContainsKey(newStoredCriteriaKey))
                                {
                                    if (storedCriteriaValues[newStoredCriteriaKey].DisplayValues != null)
                                    {
                                        // For the first key the merged entry is the same object as
                                        // the source, so its display values are added to
                                        // themselves and Distinct removes the copies.
                                        var newDisplayValues = storedCriteriaValues[multikeyCriteriaName].DisplayValues.ToList();
                                        newDisplayValues.AddRange(storedCriteriaValues[newStoredCriteriaKey].DisplayValues);
                                        storedCriteriaValues[multikeyCriteriaName].DisplayValues = new List<string>(newDisplayValues.Distinct().ToArray());
                                    }
                                    // After a merge, the merged entry always ends with a non-null
                                    // DisplayValues list.
                                    if (storedCriteriaValues[multikeyCriteriaName].DisplayValues == null)
                                    {
                                        storedCriteriaValues[multikeyCriteriaName].DisplayValues = new List<string> { };
                                    }
                                }
                                // The qualified key is removed so later criteria and controls no
                                // longer match it.
                                storedCriteriaValues.Remove(newStoredCriteriaKey);
                            }
                        }
                    }

                    // A criterion without stored data gets a new item holding only its Name.
                    var criteriaData = storedCriteriaValues.ContainsKey(criteriaName)
                        ? storedCriteriaValues[criteriaName]
                        : new QueryCriteriaItem { Name = criteriaName };
                    // UseCsv comes from the parent control node, so all criteria of one control
                    // share it; text other than a boolean makes bool.Parse throw.
                    criteriaData.UseCsv = node.Attributes["UseCsv"] != null && bool.Parse(node.Attributes["UseCsv"].Value);

                    // For list controls without a qualifier, the first qualifier the server
                    // reports is used, or null if it reports none. Any exception is swallowed and
                    // leaves the qualifier unset.
                    if (string.IsNullOrWhiteSpace(criteriaData.Qualifier) && panelControl.Type == "ListCriteriaControl")
                    {
                        try
                        {
                            var qualifiers = CommonUI.ClientExecutorHolder.Holder.Client.GetCriteriaQualifiers(criteriaName);
                            criteriaData.Qualifier = qualifiers.FirstOrDefault();
                        }
                        catch { }
                    }

                    var valueType = childNode.Attributes["ValueType"] != null ? childNode.Attributes["ValueType"].Value : string.Empty;
                    // Converted according to the child's ValueType; null when the child has no
                    // DefaultValue attribute.
                    var defaultValue = GetDefaultValue(childNode.Attributes, valueType);
                    var criteriaKnownAttributeNames = new HashSet<string>
                    {
                        "DefaultValue",
                        "ValueType",
                        "CriteriaName",
                        "ControlPropertyName"
                    };
                    // Options receive every attribute of the child except the four names above.
                    panelControl.Criteria.Add(new CriteriaPanelControlCriteria
                    {
                        Name = criteriaName,
                        Data = criteriaData,
                        Default = defaultValue,
                        Options = childNode.Attributes
                            .Cast<XmlAttribute>()
                            .Where(attribute => !criteriaKnownAttributeNames.Contains(attribute.Name))
                            .ToDictionary(attribute => attribute.Name, attribute => attribute.Value)
                    });
                }

                // A null Title is never in the list, so for a restricted user such a control is
                // hidden.
                if (currentUserRole == ERole.RestrictedUser
                    && !includedCriteriaControlsInRestrictedMode.Contains(panelControl.Title, StringComparer.OrdinalIgnoreCase))
                {
                    // Hidden controls are still returned, only flagged through Options.
                    panelControl.Options.AddOrUpdate("IsHidden", "True");
                }

                // A control with a FeatureSwitch option is hidden unless the config parameter it
                // names reads "true" in any letter case.
                if (panelControl.Options.ContainsKey("FeatureSwitch"))
                    if (!(CommonUI.ClientExecutorHolder.Holder.Client.GetConfigParam(panelControl.Options["FeatureSwitch"], false).ToUpper() == "TRUE"))
                    {
                        panelControl.Options.AddOrUpdate("IsHidden", "True");
                    }

                panelControls.Add(panelControl);
            }

            perfMonWebCallTimer.Stop();
            return panelControls;
        }


        /// <summary>
        /// Fixed help text for three titles; every other title, including null, gets an empty
        /// string.
        /// </summary>
        private string GetCriteriaPanelControlDescription(string title)
        {
            if (title == "Zones")
            {
                return "Zone filtering is applied within Zone Types with an OR clause, and across Zone Types with an AND clause.";
            }
            else if (title == "Include SLA Threshold" || title == "SLA Threshold Measure")
            {
                return "Only included with Zone grouping";
            }

            return string.Empty;
        }

        /// <summary>
        /// Splits DefaultValue on commas, trims each part and converts it. For example, "1, 2" with
        /// Number gives [1, 2], and "true,false" with Boolean gives [true, false]. Any other
        /// valueType keeps strings. Text that does not parse as the requested type throws.
        /// </summary>
        private static object[] GetDefaultValue(XmlAttributeCollection attributes, string valueType)
        {
            var attribute = attributes["DefaultValue"];
            return attribute?.Value.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries)
                .Select(t => t.Trim())
                .Select(t =>
                {
                    switch (valueType)
                    {
                        case "Number":
                            return (object)int.Parse(t);
                        case "Boolean":
                            return (object)bool.Parse(t);
                        default:
                            return t;
                    }
                })
                .ToArray();
        }

        [System.Web.Services.WebMethod]
        public ICollection<ActionMenuVueItem> GetActionMenuVueItems(string viewName, Guid derivedReportGuid)
        {
            // When HighCharts is enabled for the report, both trend wizards use the basic wizard's
            // menu setting and view definition.
            if (CommonUI.FeatureSwitchHelper.IsHighChartsEnabledForReport(derivedReportGuid))
            {
                if (viewName == "ReportWizardOccupancyTrends" || viewName == "ReportWizardBackupTrends")
                {
                    viewName = "ReportWizardBasic";
                }
            }

            var actionMenu = CommonUI.ClientExecutorHolder.Holder.Client.GetConfigParam("ActionMenu-" + viewName, false);

            // The menu is produced only when "ActionMenu-<view>" parses as true; a missing, empty
            // or non-boolean value yields an empty list.
            if (string.IsNullOrEmpty(actionMenu) || !bool.TryParse(actionMenu, out bool actionMenuIsEnabled) || !actionMenuIsEnabled)
            {
                return new List<ActionMenuVueItem>();
            }

            var view = CommonUI.UMPConfigurationManager.GetViewByName(viewName, CommonUI.UserConfig.Current.Configuration);
            // Actions are visited in configuration order, so top-level items and submenu entries
            // keep that order.
            var actionMenuItems = new List<ActionMenuVueItem>();
            var subMenus = new Dictionary<string, ActionMenuVueItem>();

            // Actions of any other type are skipped.
            var supportedTypes = new HashSet<string>
            {
                "Standalone",
                "Menu",
                "Menu2"
            };

            // Wizard views for which the fifth Function entry is "True" instead of "False".
            var unavailableColumnModalWizards = new HashSet<string>
            {
                "EmailScheduleWizard",
                "EditAlertWizardView",
                "RunServerManualUpdatesWizardView",
                "ReAssignSavedReportOwnerWizardView",
                "AddPriceWizard",
                "EditPriceWizard",
                "EditServerWizard",
                "AddServerWizard",
                "ClientPropertiesWizard",
                "IgnoreRangesToClientsStep",
                "NewScheduleWizard",
                "EditScheduleWizard",
                "AssignZoneToUsersWizard",
                "AssignReportsToRolesWizard",
                "EditCustomReportWizardView",
                "EditReportsListWizard",
                "AddRuleWizard",
                "EditRuleWizard",
                "CopyRuleWizard"
            };

            // Reports on which actions grouped under "AddAlertAllowed" may appear.
            var specialReportsForAlertAction = new HashSet<Guid>
            {
                ReportGUIDs.vCenterVMBackupActivity,
                ReportGUIDs.vCenterVMBackupFailures,
                ReportGUIDs.HealthCheckBackupActivity,
                ReportGUIDs.HealthCheckConsecutiveFailures,
                ReportGUIDs.HealthProtectedBytes,
                ReportGUIDs.HealthCheckBackupFailures,
                ReportGUIDs.HealthCheckRestoreActivity,
                ReportGUIDs.HealthCheckRestoreFailures,
                ReportGUIDs.vCenterVMRecoveryPoints,
                ReportGUIDs.VMBackupPerformanceDrilldown,
                ReportGUIDs.StorageUtilizationDetails
            };

            var currentUserRole = GetCachedMostPrivilegedRole();

            foreach (var action in view.Actions)
            {

                if (supportedTypes.Contains(action.Type))
                {

                    // An action without "AddAlertAllowed" in its Group passes both checks. One
                    // with it passes only on a listed report and for a user whose role is None or
                    // Operator.
                    if (!action.Group.Contains("AddAlertAllowed") || specialReportsForAlertAction.Contains(derivedReportGuid))
                    {
                        if (!action.Group.Contains("AddAlertAllowed") || currentUserRole == ERole.None || currentUserRole == ERole.Operator)
                        {

                            var serializedJsFunc = CommonUI.UMPConfigurationManager.SerializeAnAction(action);

                            var funcAsList = new List<string>();

                            var paramList = new StringBuilder();

                            // Joins each param's ViewField with commas. For example, fields
                            // ClientId and Date give "ClientId,Date"; no params give an empty
                            // string.
                            if (action.Params != null && action.Params.Length > 0)
                            {

                                foreach (var param in action.Params)
                                {

                                    if (paramList.Length > 0)
                                    {
                                        paramList.Append(",");
                                    }

                                    paramList.Append(param.ViewField);
                                }
                            }

                            // The Function entries carry no names, only positions: params, action
                            // name, serialized action, null, the unavailable-column flag, then
                            // "false". Changing their order changes their meaning.
                            funcAsList.Add(paramList.ToString());
                            funcAsList.Add(action.Name);
                            funcAsList.Add(serializedJsFunc);
                            funcAsList.Add(null);
                            funcAsList.Add(unavailableColumnModalWizards.Contains(action.ViewName) ? "True" : "False");
                            funcAsList.Add("false");

                            const string imageDir = "./images/toolbar/btn/";
                            // Uses ImageNameNewDesign when set, otherwise the action name. For
                            // example, an action named Export gets
                            // ./images/toolbar/btn/Export.png.
                            var imageUrl = imageDir + (string.IsNullOrEmpty(action.ImageNameNewDesign) ? action.Name + ".png" : action.ImageNameNewDesign);

                            // Items are typed "Standalone" even when placed inside a submenu; only
                            // the parent carries the Menu or Menu2 type.
                            var actionMenuItem = new ActionMenuVueItem
                            {
                                Title = action.Title,
                                Name = action.Name,
                                Type = "Standalone",
                                Function = funcAsList,
                                ImageUrl = imageUrl
                            };

                            if (action.Type == "Standalone")
                            {
                                actionMenuItems.Add(actionMenuItem);
                            }
                            else
                            { // Menu
                                // The first action of a MenuGroup creates its parent, fixes the
                                // parent's Type and its place in the top-level list; later actions
                                // of that group only add children.
                                if (!subMenus.TryGetValue(action.MenuGroup, out ActionMenuVueItem menu))
                                {
                                    menu = new ActionMenuVueItem
                                    {
                                        Title = action.MenuGroup,
                                        Type = action.Type,
                                        SubMenus = new List<ActionMenuVueItem>()
                                    };

                                    subMenus[action.MenuGroup] = menu;

                                    actionMenuItems.Add(menu);
                                }

                                // The first non-empty MenuGroupImageName seen in a group becomes
                                // the parent's image.
                                if (string.IsNullOrEmpty(menu.ImageUrl) && !string.IsNullOrEmpty(action.MenuGroupImageName))
                                {
                                    menu.ImageUrl = $"{imageDir}{action.MenuGroupImageName}";
                                }

                                menu.SubMenus.Add(actionMenuItem);
                            }
                        }
                    }
                }
            }

            return actionMenuItems;
        }

        /// <summary>
        /// Chooses between a window's per-instance saved report and its shared "criteria" entry.
        /// When neither exists it falls back to the empty-report criteria for the derived report.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static Dictionary<string, QueryCriteriaItem> GetWindowReportCriteria(Guid windowGuid, Guid derivedReportGuid, string instanceID, bool reCacheReport = false)
        {
            Dictionary<string, SavedReport> store = Common.SessionHelper.SessionHelper.Container.GetSavedReports(windowGuid, derivedReportGuid);
            SavedReport rptReport = null;
            Dictionary<string, QueryCriteriaItem> reportCriteria;
            // An instanceID that contains the report GUID as 32 hex digits without hyphens marks
            // this instance as the selected report.
            bool selectedReport = instanceID.Contains(derivedReportGuid.ToString("N"));

            // Only the selection runs under the shared session lock; the optional re-cache below
            // runs after the lock is released.
            lock (Common.SessionHelper.SessionContainer.GetCriteriaLock)
            {
                if (store.ContainsKey(instanceID))
                {
                    var seledtedReport = store[instanceID];
                    SavedReport criteria;
                    // Without a shared "criteria" entry, the instance entry is compared with
                    // itself.
                    if (store.ContainsKey("criteria"))
                    {
                        criteria = store["criteria"];
                    }
                    else
                    {
                        criteria = store[instanceID];
                    }


                    // The instance entry wins when it is the selected report, when the shared
                    // entry is null or a dashboard, or when it was updated later than the shared
                    // entry. Otherwise, for example with an older instance entry and a newer
                    // non-dashboard shared one, the shared entry wins.
                    if (selectedReport || criteria == null || (!selectedReport && criteria.isDashboard)
                        || (seledtedReport.datereportupdated > criteria.datereportupdated))
                    {
                        reportCriteria = seledtedReport.criteria;
                        rptReport = seledtedReport;
                    }
                    else
                    {
                        reportCriteria = criteria.criteria;
                        rptReport = criteria;
                    }
                }
                else if (store.ContainsKey("criteria"))
                {
                    reportCriteria = store["criteria"].criteria;
                    rptReport = store["criteria"];
                }
                else
                {
                    // Criteria are attached to the empty report only when one is returned; the
                    // criteria are returned either way.
                    reportCriteria = Common.SessionHelper.SessionHelper.Container.GetCriteriaForEmptyReport(derivedReportGuid);
                    rptReport = Common.SessionHelper.SessionHelper.Container.GetEmptyReport(derivedReportGuid);
                    if (rptReport != null)
                    {
                        rptReport.criteria = reportCriteria;
                    }
                }
            }

            // With reCacheReport, the chosen report is stored back under instanceID, keyed by its
            // own derived-type GUID rather than derivedReportGuid.
            if (reCacheReport && rptReport != null)
            {
                Common.SessionHelper.SessionHelper.Container.AddUpdateSavedReport(windowGuid, rptReport.reportderivedtype_guid, rptReport, instanceID);
            }

            return reportCriteria;
        }

        /// <summary>
        /// Returns the first item whose Id equals idValue in the list under qualifiedCriteriaName,
        /// or null when the key is absent, its list is null, or no item matches.
        /// </summary>
        private static LookupItem FindItemWithQualifiedNameAndId(Dictionary<string, List<LookupItem>> criteriaDict, string qualifiedCriteriaName, int idValue)
        {
            LookupItem matchItem = null;

            if (criteriaDict.ContainsKey(qualifiedCriteriaName))
            {
                var criteriaList = criteriaDict[qualifiedCriteriaName];
                if (criteriaList != null)
                {
                    matchItem = criteriaList.Find(x => x.Id == idValue);
                }
            }

            return matchItem;
        }
    }
}
