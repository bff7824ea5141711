/*
 * Implements the rule editor's web methods: saving a rule with its criteria, zone assignments and
 * audit trail, loading a rule back into a DTO, listing rule groups and zone types, and a few
 * page-level services such as the top-right menu data and bulk server CSV uploads. A save runs
 * AddEditRule, then ProcessRuleAddEdit, which first calls SaveDataToMemory to turn the RuleDTO
 * into a RuleDataContainer. It then writes the criteria set, the rule, the zone criteria and the
 * zone rows in that order through ClientExecutorHolder.Holder.Client. Along the way it collects
 * AuditLogChange entries through AddToChanges and writes them as one audit log entry at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Services;
using TormeVan.CommonUI;
using TormeVan.DTO;
using TormeVan.Security;
using SharedCommon.Constants;
using TormeVan.Controls.Wizards;

namespace TormeVan
{
    public partial class SelrifenUI : ScriptingWebService
    {
        /// <summary>
        /// Converts the incoming DTO into a RuleDataContainer holding the rule fields, a
        /// zone-assignment dictionary and a rule-criteria dictionary, which ProcessRuleAddEdit then
        /// reads.
        /// </summary>
        private RuleDataContainer SaveDataToMemory(RuleDTO rule)
        {
            var data = new RuleDataContainer();

            data.GroupIndex = rule.groupID;
            data.RuleName = rule.name;
            // Only positive values are copied. Zero or a negative value leaves EvaluationOrder at
            // whatever RuleDataContainer starts with, and the same holds for QueryCriteriaSetId
            // below.
            if (rule.evaluationOrder > 0)
            {
                data.EvaluationOrder = rule.evaluationOrder;
            }

            if (rule.qcsId > 0)
            {
                data.QueryCriteriaSetId = rule.qcsId;
            }

            // Converts the scope to its enum's integer value by parsing its text form. Enum.Parse
            // throws ArgumentException if the text is neither a member name nor a number.
            data.SearchScopeIndex = (int)Enum.Parse(typeof(RuleConstants.SearchScopes), rule.searchScope.ToString());
            data.ZoneAssignment = new Dictionary<string, global::Entities.QueryCriteriaItem>();

            if (rule.selectedZones.Count > 0)
            {
                string[] splitConfig = { "\\" };
                foreach (var selectedZone in rule.selectedZones)
                {
                    // Uses the text before the first backslash of the fully qualified zone name as
                    // the grouping key. A name with no backslash is used whole.
                    var selectedZoneKey = selectedZone.fqZoneName.Split(splitConfig, StringSplitOptions.None).First();
                    var entityDbName = $"{RuleConstants.RuleCriteriaNames.ZonesNonVm}.{selectedZoneKey}";

                    // Collects the ids of every selected zone that shares this key. For example,
                    // zones "Region\East" (id 4) and "Region\West" (id 7) both give key "Region"
                    // and the id array [4, 7].
                    var selectedZoneIds = rule.selectedZones.Where(x => x.fqZoneName.Split(splitConfig, StringSplitOptions.None).First() == selectedZoneKey).Select(x => x.id).ToArray();
                    // Ensures one entry per key. The first zone of a group creates the entry with
                    // all the group's ids, and later zones of the same group are skipped, so no
                    // duplicate-key exception is raised by Add.
                    if (data.ZoneAssignment.Count(x => x.Key == entityDbName) == 0)
                    {
                        data.ZoneAssignment.Add(entityDbName, new global::Entities.QueryCriteriaItem
                        {
                            Name = RuleConstants.RuleCriteriaNames.ZonesNonVm,
                            Qualifier = selectedZoneKey,
                            Values = new List<object>(selectedZoneIds.Cast<object>().ToArray())
                        });
                    }
                }
            }

            if (!string.IsNullOrEmpty(rule.searchFilter))
            {
                // Translates user wildcards into LIKE-style patterns. The order matters: literal
                // underscores are escaped as "[_]" before '?' becomes '_', so the new '_' is not
                // escaped. For example, "ab_c?*" becomes "ab_c?%", then "ab[_]c?%", then
                // "ab[_]c_%".
                data.SearchTerm = rule.searchFilter.Replace('*', '%');
                data.SearchTerm = data.SearchTerm.Replace("_", "[_]");
                data.SearchTerm = data.SearchTerm.Replace('?', '_');
                // SearchFilter keeps the user's text, only trimmed, for storing on the rule.
                // SearchTerm is the translated pattern used as the criterion value.
                data.SearchFilter = rule.searchFilter.Trim();
            }

            data.RuleCriteria = new Dictionary<string, global::Entities.QueryCriteriaItem>();
            // The Search criterion is added only when a non-empty term was produced, so a null or
            // empty filter leaves RuleCriteria empty at this point.
            if (data.SearchTerm != null && data.SearchTerm.Length > 0)
            {
                data.RuleCriteria.Add(RuleConstants.RuleCriteriaNames.Search, new global::Entities.QueryCriteriaItem
                {
                    Name = RuleConstants.RuleCriteriaNames.Search,
                    DisplayValues = new List<string>(new[] { data.SearchTerm }),
                    Values = new List<object> { data.SearchTerm }
                });
            }

            data.OwnerIndex = 1; // The value will be send when the feature will be used in the new UI
            data.PriceListIndex = 1; // The value will be send when the feature will be used in the new UI
            data.SLAProfileIndex = 1; // The value will be send when the feature will be used in the new UI
            data.TimeZoneIndex = -1; // The value will be send when the feature will be used in the new UI

            return data;
        }

        /// <summary>
        /// Appends one audit row. Add mode passes null as the old value, and edit mode passes the
        /// stored value from before the update.
        /// </summary>
        private void AddToChanges(List<global::Entities.AuditLogChange> changes, string dbColumnName, string friendlyName, string value, string oldValue)
        {
            changes.Add(new global::Entities.AuditLogChange
            {
                DbColumnName = dbColumnName,
                FriendlyName = friendlyName,
                Value = value,
                OldValue = oldValue
            });
        }

        /// <summary>
        /// Flattens every value of every non-null criteria item into one RuleZone row per value,
        /// all with the given rule id. Each value is cast to int, which throws InvalidCastException
        /// for values that are not boxed ints. The ref lists are only added to, never reassigned.
        /// </summary>
        private void RuleZoneFromCriteria(int RuleId, ref List<global::Entities.RuleZone> ruleZones, ref Dictionary<string, global::Entities.QueryCriteriaItem> criteria)
        {
            foreach (KeyValuePair<string, global::Entities.QueryCriteriaItem> item in criteria)
            {
                if (item.Value != null)
                {
                    foreach (int value in item.Value.Values)
                    {
                        ruleZones.Add(new global::Entities.RuleZone
                        {
                            RuleID = RuleId,
                            ZoneID = value
                        });
                    }
                }
            }
        }

        [WebMethod]
        [RequestObject]
        public global::Entities.ClientZone[] GetZonesAssignedToClients(int[] clientIds)
        {
            // Returns the client's zone lookup unchanged.
            return ClientExecutorHolder.Holder.Client.GetZonesAssignedToClients(clientIds);
        }

        public void ProccessBackupClientZoneAssignment(BackupClientDTO backupClientDTO)
        {
            try
            {
                SaveChanges.SaveBackupClient(backupClientDTO);
            }
            catch(ApplicationException ex)
            {
                // An ApplicationException is rethrown as a plain Exception carrying the same
                // message, and any other exception propagates as it is.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Saves a new rule or updates an existing one. Failures surface as ApplicationException
        /// with a user-facing message, some of which contain HTML markup.
        /// </summary>
        public void ProcessRuleAddEdit(RuleDTO ruleDTO)
        {
            var data = SaveDataToMemory(ruleDTO);
            // A positive id selects Edit mode with that id. Zero or a negative id selects Add mode
            // with ruleId 0 until AddRule returns the new identity.
            int ruleId = ruleDTO.id > 0 ? ruleDTO.id : 0;
            string mode = ruleDTO.id > 0 ? "Edit" : "Add";

            // Add new query criteria set
            global::Entities.Rule rule = new global::Entities.Rule();
            rule.GroupID = data.GroupIndex;
            rule.EvaluationOrder = data.EvaluationOrder;
            rule.Name = data.RuleName.Trim();
            rule.QcsID = data.QueryCriteriaSetId;
            rule.OwnerID = data.OwnerIndex;
            rule.PriceListID = data.PriceListIndex;
            rule.SlaProfileID = data.SLAProfileIndex;
            rule.SearchFilter = data.SearchFilter;
            rule.TimeZoneID = data.TimeZoneIndex; // This field is to be used when the UI is done.

            // Result from add methods
            global::Common.Enums.EDBResult result = global::Common.Enums.EDBResult.OK;

            // Add rule criteria set
            Dictionary<string, global::Entities.QueryCriteriaItem> ruleCriteria = data.RuleCriteria;
            // ruleCriteria is the same dictionary object as data.RuleCriteria, so this adds the
            // SearchScope criterion into the container as well. The display value is looked up by
            // the enum member's name, while the stored value is its integer.
            if (data.SearchScopeIndex >= 0)
            {
                string search_scope = Enum.GetName(typeof(RuleConstants.SearchScopes), data.SearchScopeIndex);
                ruleCriteria.Add(RuleConstants.RuleCriteriaNames.SearchScope, new global::Entities.QueryCriteriaItem
                {
                    Name = RuleConstants.RuleCriteriaNames.SearchScope,
                    DisplayValues = new List<string>(new[] { SearchScopeMapping[search_scope] }),
                    Values = new List<object> { data.SearchScopeIndex }
                });
            }
            var oldRulecriteriaXml = string.Empty;
            if (mode == "Edit")
            {
                // In Edit mode the old criteria XML is read from the criteria set id the client
                // sent, before a new set is created, so the two can be compared for the audit log.
                oldRulecriteriaXml = ClientExecutorHolder.Holder.Client.CriteriaToXml(ClientExecutorHolder.Holder.Client.GetRuleCriteria(rule.QcsID));
            }
            string rulecriteriaXml = ClientExecutorHolder.Holder.Client.CriteriaToXml(ruleCriteria);
            var auditLogChanges = new List<global::Entities.AuditLogChange>();
            // Always creates a new criteria set. Both the Add and the Edit branch point the rule
            // at this new id.
            int rulecriteriaId = ClientExecutorHolder.Holder.Client.AddRuleCriteria(ruleCriteria);

            // Add zone assignements for query criteria
            Dictionary<string, global::Entities.QueryCriteriaItem> zoneCriteria = data.ZoneAssignment;

            foreach (KeyValuePair<string, global::Entities.QueryCriteriaItem> criteria in zoneCriteria)
            {
                // A zone type with cardinality 1 allows only one zone per rule. For example, two
                // ids grouped under such a qualifier throw, with the qualifier HTML-encoded inside
                // bold markup.
                if (ClientExecutorHolder.Holder.Client.GetZoneTypeByName(criteria.Value.Qualifier).Cardinality == 1 && criteria.Value.Values.Count() > 1)
                {
                    throw new ApplicationException(string.Format("A zone assignment in <b>{0}</b> violates the cardinality.", HttpUtility.HtmlEncode(criteria.Value.Qualifier)));
                }
            }

            if (mode == string.Empty)
            {
                mode = "Add";
            }

            // Do add rule
            if (mode == "Add" ||
                mode == "Copy")
            {
                // Add the new rulecriteria to the API rule
                rule.QcsID = rulecriteriaId;

                //ADD NEW RULE
                var ruleResult = ClientExecutorHolder.Holder.Client.AddRule(rule);
                // AddRule returns a keyed collection, so the result code and the new rule identity
                // are read from its "EDBResult" and "ruleID" entries by cast.
                result = (global::Common.Enums.EDBResult)ruleResult["EDBResult"];
                ruleId = (int)ruleResult["ruleID"]; // Get rule identity

                // Need to creat a second query due to a potential bug in the API where it doesn't fill
                // the evaluation order correctly
                var evaluationOrder = ClientExecutorHolder.Holder.Client.GetRuleById(ruleId).EvaluationOrder;

                // For a new rule every column is logged with a null old value. Owner and time zone
                // are written as "NULL" when they have no value.
                AddToChanges(auditLogChanges, "dbo.zrulecriteria.rulecriteria_id", "Rule Criteria ID", rulecriteriaId.ToString(), null);
                AddToChanges(auditLogChanges, "dbo.zrulecriteria.rulecriteria_xml", "Rule Criteria XML", global::Common.Utils.FormatAuditLogXml(rulecriteriaXml), null);

                AddToChanges(auditLogChanges, "dbo.zrule.rule_id", "Rule ID", ruleId.ToString(), null);
                AddToChanges(auditLogChanges, "dbo.zrule.rulename", "Rule Name", rule.Name, null);
                AddToChanges(auditLogChanges, "dbo.zrule.evaluationorder", "Evaluation Order", evaluationOrder.ToString(), null);
                AddToChanges(auditLogChanges, "dbo.zrule.querycriteriaset_id", "Rule Criteria ID", rulecriteriaId.ToString(), null);
                AddToChanges(auditLogChanges, "dbo.zrule.owner_id", "Owner ID", rule.OwnerID.HasValue ? rule.OwnerID.ToString() : "NULL", null);
                AddToChanges(auditLogChanges, "dbo.zrule.pricelist_id", "Price List ID", rule.PriceListID.ToString(), null);
                AddToChanges(auditLogChanges, "dbo.zrule.slaprofile_id", "SLA Profile ID", rule.SlaProfileID.ToString(), null);
                AddToChanges(auditLogChanges, "dbo.zrule.group_id", "Group ID", rule.GroupID.ToString(), null);
                AddToChanges(auditLogChanges, "dbo.zrule.timezone_id", "Time Zone ID", rule.TimeZoneID.HasValue ? rule.TimeZoneID.ToString() : "NULL", null);
                AddToChanges(auditLogChanges, "dbo.zrule.search_filter", "Search Filter", rule.SearchFilter, null);
            }
            else if (mode == "Edit")
            {
                // Edit existing query criteria set
                rule.ID = ruleId;
                // Only the criteria set reference changes here; the rest of the rule's fields come
                // from the DTO.
                rule.QcsID = rulecriteriaId;

                // Keep a reference to the old rule before we modify it.
                var ruleOld = ClientExecutorHolder.Holder.Client.GetRuleById(ruleId);

                // Perform the edit
                result = ClientExecutorHolder.Holder.Client.UpdateRule(rule);

                // Refresh new rule from API to see saved updated values.
                rule = ClientExecutorHolder.Holder.Client.GetRuleById(ruleId);

                // From here on, only fields whose stored value differs between ruleOld and the
                // re-read rule are logged, so an edit that changes nothing adds no rows.
                if (rulecriteriaXml != oldRulecriteriaXml)
                {
                    AddToChanges(auditLogChanges, "dbo.zrulecriteria.rulecriteria_xml", "Rule Criteria XML", global::Common.Utils.FormatAuditLogXml(rulecriteriaXml), global::Common.Utils.FormatAuditLogXml(oldRulecriteriaXml));
                }

                if (rule.Name != ruleOld.Name)
                {
                    AddToChanges(auditLogChanges, "dbo.zrule.rulename", "Rule Name", rule.Name, ruleOld.Name);
                }

                if (rule.EvaluationOrder != ruleOld.EvaluationOrder)
                {
                    AddToChanges(auditLogChanges, "dbo.zrule.evaluationorder", "Evaluation Order", rule.EvaluationOrder.ToString(), ruleOld.EvaluationOrder.ToString());
                }
                
                if (rule.QcsID != ruleOld.QcsID)
                {
                    AddToChanges(auditLogChanges, "dbo.zrule.querycriteriaset_id", "Rule Criteria ID", rule.QcsID.ToString(), ruleOld.QcsID.ToString());
                }

                if (rule.PriceListID != ruleOld.PriceListID)
                {
                    AddToChanges(auditLogChanges, "dbo.zrule.pricelist_id", "Price List ID", rule.PriceListID.ToString(), ruleOld.PriceListID.ToString());
                }

                if (rule.SlaProfileID != ruleOld.SlaProfileID)
                {
                    AddToChanges(auditLogChanges, "dbo.zrule.slaprofile_id", "SLA Profile ID", rule.SlaProfileID.ToString(), ruleOld.SlaProfileID.ToString());
                }

                if (rule.GroupID != ruleOld.GroupID)
                {
                    AddToChanges(auditLogChanges, "dbo.zrule.group_id", "Group ID", rule.GroupID.ToString(), ruleOld.GroupID.ToString());
                }

                if (rule.TimeZoneID != ruleOld.TimeZoneID)
                {
                    AddToChanges(auditLogChanges, "dbo.zrule.timezone_id", "Time Zone ID", rule.TimeZoneID.ToString(), ruleOld.TimeZoneID.ToString());
                }

                if (rule.SearchFilter != ruleOld.SearchFilter)
                {
                    AddToChanges(auditLogChanges, "dbo.zrule.search_filter", "Search Filter", rule.SearchFilter, ruleOld.SearchFilter);
                }
            }

            // Process Results
            if (result != global::Common.Enums.EDBResult.OK)
            {
                // delete the criteria if there was an error
                ClientExecutorHolder.Holder.Client.DeleteRuleCriteria(rulecriteriaId);

                // Before these checks, the criteria set created for this save is deleted. The
                // result code then selects the message, and mode is lowercased to give "add" or
                // "edit" in the general case.
                if (result == global::Common.Enums.EDBResult.NameCollision)
                {
                    throw new ApplicationException(string.Format("A rule with the name {0} already exists. Please enter a new name.", rule.Name));
                }
                else if (result == global::Common.Enums.EDBResult.InsertFailed)
                {
                    throw new ApplicationException("Failed to insert the rule. Please try again.");
                }
                else
                {
                    throw new ApplicationException(string.Format("Failed to {0} rule. Please try again.", mode.ToLower()));
                }
            }

            // Zone rows are built only after a successful save, so a new rule uses the identity
            // returned by AddRule.
            List<global::Entities.RuleZone> ruleZones = new List<global::Entities.RuleZone>();
            RuleZoneFromCriteria(ruleId, ref ruleZones, ref zoneCriteria);

            // Save zone criteria
            var oldRuleZoneCriteriaXml = "";
            if (mode == "Edit")
            {
                // The old zone criteria are read before the delete below, because the delete
                // removes them.
                oldRuleZoneCriteriaXml = ClientExecutorHolder.Holder.Client.CriteriaToXml(ClientExecutorHolder.Holder.Client.GetRuleZoneCriteria(ruleId));
            }
            string ruleZoneCriteriaXml = ClientExecutorHolder.Holder.Client.CriteriaToXml(zoneCriteria);
            // Zone criteria are replaced wholesale: all existing ones for the rule are deleted,
            // then the new dictionary is added.
            ClientExecutorHolder.Holder.Client.DeleteRuleZoneCriteria(ruleId);
            ClientExecutorHolder.Holder.Client.AddRuleZoneCriteria(ruleId, zoneCriteria);

            // New rules always log their zone criteria. Edits log them only when the XML text
            // changed.
            if (mode == "Add" || mode == "Copy")
            {
                AddToChanges(auditLogChanges, "dbo.zrulezonecriteria.rule_id", "Rule ID", ruleId.ToString(), null);
                AddToChanges(auditLogChanges, "dbo.zrulezonecriteria.rulezonecriteria_xml", "Rule Zone Criteria XML", global::Common.Utils.FormatAuditLogXml(ruleZoneCriteriaXml), null);
            }
            else if (mode == "Edit" && ruleZoneCriteriaXml != oldRuleZoneCriteriaXml)
            {
                AddToChanges(auditLogChanges, "dbo.zrulezonecriteria.rulezonecriteria_xml", "Rule Zone Criteria XML", global::Common.Utils.FormatAuditLogXml(ruleZoneCriteriaXml), global::Common.Utils.FormatAuditLogXml(oldRuleZoneCriteriaXml));
            }

            // Save rule zone
            var oldRuleZones = ClientExecutorHolder.Holder.Client.GetRuleZones(ruleId).ToList();
            // Zone rows are replaced the same way, after the old list has been captured for
            // comparison.
            ClientExecutorHolder.Holder.Client.DeleteRuleZones(ruleId);
            ClientExecutorHolder.Holder.Client.AddRuleZones(ruleZones.ToArray());

            // && binds tighter than ||, so this reads as Add, or Copy, or (Edit and the zone id
            // lists differ). A new rule always logs its zones, and an edit logs them only when the
            // id lists are not equal.
            if (mode == "Add" || mode == "Copy" || mode == "Edit" && global::Common.Utils.AreIdListsEqual(ruleZones.Select(it => it.ZoneID).ToList(), oldRuleZones.Select(it => it.ZoneID).ToList()) == false)
            {
                foreach (global::Entities.RuleZone ruleZone in ruleZones)
                {
                    AddToChanges(auditLogChanges, "dbo.zrulezone.rule_id", "Rule ID", ruleZone.RuleID.ToString(), null);
                    AddToChanges(auditLogChanges, "dbo.zrulezone.zone_id", "Zone ID", ruleZone.ZoneID.ToString(), null);
                }
            }

            // Force Re-evaluation as soon as possible for this rule by generating search clients.
            ClientExecutorHolder.Holder.Client.GenerateSearchClientPattern(ruleId);

            // Save audit log
            var auditLogActionResult = (mode == "Add" || mode == "Copy") ? global::Common.Enums.EAuditLogActionType.AddedEntity : global::Common.Enums.EAuditLogActionType.UpdatedEntity;
            // Add always yields entries, so only an edit with no detected differences skips the
            // audit log write.
            if (auditLogChanges.Any())
            {
                ClientExecutorHolder.Holder.Client.AddAuditLogEntry(auditLogActionResult, global::Common.Enums.EAuditLogEntityType.Rule, ruleId, auditLogChanges);
            }
        }        

        [WebMethod]
        [RequestObject]
        public bool AddEditRule(RuleDTO request)
        {
            // Always returns true; any failure reaches the caller as the exception thrown by
            // ProcessRuleAddEdit.
            ProcessRuleAddEdit(request);       
            return true;
        }

        [WebMethod]
        [RequestObject]
        public bool EditBackupClientZones(BackupClientDTO request)
        {
            // Always returns true; failures surface as the Exception rethrown by
            // ProccessBackupClientZoneAssignment.
            ProccessBackupClientZoneAssignment(request);
            return true;
        }

        [WebMethod]
        public List<global::Entities.RuleGroup> GetGroupsForRules()
        {
            
            // Returns the groups sorted ascending by EvaluationOrder.
            return ClientExecutorHolder
                .Holder
                .Client
                .GetRuleGroups()
                .OrderBy(x => x.EvaluationOrder)
                .ToList();
        }

        [WebMethod]
        public RuleDTO GetRuleById(int ruleId)
        {
            var rule = ClientExecutorHolder.Holder.Client.GetRuleById(ruleId);

            // Looks up the SearchScope criterion in the rule's criteria set by key. There is at
            // most one match because the key comes from a dictionary.
            var searchScope = ClientExecutorHolder
                .Holder
                .Client
                .GetRuleCriteria(rule.QcsID)
                .Where(x => x.Key == RuleConstants.RuleCriteriaNames.SearchScope)
                .ToList();

            // The scope is read by parsing the first value's text, and -1 means the rule has no
            // SearchScope criterion. A -1 sent back on save skips the scope block in
            // ProcessRuleAddEdit, because that block requires an index of 0 or more.
            int searchScopeId = searchScope.Count > 0 ? int.Parse(searchScope[0].Value.Values[0].ToString()) : -1;

            List<ZoneDTO> allZones = new List<ZoneDTO>();
            // Each zone assigned to the rule is copied field by field into a ZoneDTO.
            allZones.AddRange(ClientExecutorHolder.Holder.Client
                .GetZonesByRuleId(rule.ID)
                .Select(zone =>
                    new ZoneDTO(
                        zone.ID,
                        zone.Name,
                        zone.Description,
                        zone.FqName,
                        zone.ParentId,
                        zone.TypeId,
                        zone.HasChildren
                    )
                )
            );
            
            // Builds the DTO from the stored rule, the parsed scope index and the assigned zones.
            return new RuleDTO(rule.ID, rule.Name, rule.GroupID, rule.OwnerID, searchScopeId, rule.SearchFilter, rule.EvaluationOrder, rule.QcsID, allZones);
        }

        /// <summary>
        /// This builds a DTO listing every zone of the type. The second list is empty and the flag
        /// is false. Private, so that the handler's lookup of the web method AddZoneType by name
        /// (ScriptingWebService, public methods) finds SelrifenUI.UsersAndZones.asmx.cs's one only.
        /// </summary>
        private ZoneTypeDTO AddZoneType(AppServer.DataContracts.ZoneType zoneType)
        {
            List<ZoneDTO> zoneList = new List<ZoneDTO>();
            // Copies every zone returned for this zone type into a ZoneDTO, in the order the
            // client returns them.
            zoneList.AddRange(ClientExecutorHolder
                .Holder
                .Client
                .GetZonesByZoneType(zoneType.ID, false)
                .Select(zone =>
                    new ZoneDTO(
                        zone.ID,
                        zone.Name,
                        zone.Description,
                        zone.FqName,
                        zone.ParentId,
                        zone.TypeId,
                        zone.HasChildren
                    )
                )
            );


            return new ZoneTypeDTO(
                zoneType.ID,
                zoneType.Name, 
                zoneType.Description,
                zoneType.MaxDepth,
                zoneType.Cardinality,
                zoneType.HasChildren,
                zoneList,
                new List<ZoneDTO>(),
                false
            );
        }

        [WebMethod]
        public List<ZoneTypeDTO> GetZoneTypesForRules()
        {

            List<ZoneTypeDTO> allZones = new List<ZoneTypeDTO>();
            
            // Produces one ZoneTypeDTO per zone type. Each one makes its own zone lookup through
            // AddZoneType, so the number of client calls grows with the number of zone types.
            allZones.AddRange(ClientExecutorHolder
                .Holder
                .Client
                .GetZoneTypes()
                .Select( zoneType => {
                    return AddZoneType(zoneType);
                })
            );

            return allZones;
        }


        [WebMethod]
        public static TopRightMenuData GetTopRightMenuData()
        {
            // Get the logged in username
            var userNameForWindowsAuth = Security.SelrifenIdentity.GetUserName().Split('\\'); // For Windows authentication, need to split off the domain if it exists
            // Takes the last backslash-separated segment. For example, "CORP\jdoe" gives "jdoe",
            // and a name with no backslash is kept whole.
            string userName = userNameForWindowsAuth[userNameForWindowsAuth.Length - 1];
            var (appVersion, releaseVersion) = ClientExecutorHolder.Holder.Client.GetVersionsEx();

            // Get the App version trimmed of surrounding whitespace
            string noPlusSignAppVersion = appVersion.Trim();

            // Resolve is user role
            bool isAdminRole = GetCachedMostPrivilegedRole() == global::Common.Enums.ERole.Administrator;

            // Check dark mode flag for the logged user.
            var darkModeIsOn = ClientExecutorHolder.Holder.Client.GetDarkModeFlagForCurrentUser();

            return new TopRightMenuData()
            {
                UserName = userName,
                AppVersion = noPlusSignAppVersion,
                IsAdminRole = isAdminRole,
                DarkMode = darkModeIsOn
            };
        }

        [WebMethod]
        public static void UpdateDarkModeFlagForCurrentUser(bool darkMode)
        {
            // Forwards the flag to the client for the current user.
            ClientExecutorHolder.Holder.Client.UpdateDarkModeFlagForCurrentUser(darkMode);
        }

        [WebMethod]
        public static string UploadServerPropertiesCSVFiles(HttpFileCollection files)
        {
            // Reads all of the first uploaded file as text; there must be at least one file, or
            // files[0] fails.
            var sr = new StreamReader(files[0].InputStream);
            string csvText = sr.ReadToEnd();

            string[] result = ClientExecutorHolder.Holder.Client.BulkAddServers(csvText);
            // Expects at least two strings back. result[0] is shown in red and result[1] in green,
            // both HTML-encoded before going into the markup.
            return $@"<p style=""color:#FF0000;word-break:break-all;"">{HttpUtility.HtmlEncode(result[0])}</p><p style=""color:#006400;;word-break:break-all"">{HttpUtility.HtmlEncode(result[1])}</p>";
        }

        [WebMethod]
        public static string[] BulkAddServersCsvFilePreview(HttpFileCollection files)
        {
            var sr = new StreamReader(files[0].InputStream);
            string csvText = sr.ReadToEnd();

            // Same as BulkAddServersCsvFile except that it passes true as the second argument.
            return ClientExecutorHolder.Holder.Client.BulkAddServersCsvFile(csvText, true);

        }

        [WebMethod]
        public static string[] BulkAddServersCsvFile(HttpFileCollection files)
        {
            var sr = new StreamReader(files[0].InputStream);
            string csvText = sr.ReadToEnd();

            // Passes false where BulkAddServersCsvFilePreview passes true; otherwise the two
            // methods are identical.
            return ClientExecutorHolder.Holder.Client.BulkAddServersCsvFile(csvText, false);
        }
    }
}
