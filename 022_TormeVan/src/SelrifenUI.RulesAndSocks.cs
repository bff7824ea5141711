/*
 * Exposes web methods that turn selections in client-side grids and form values into calls on the
 * shared service client at CommonUI.ClientExecutorHolder.Holder.Client, and returns that client's
 * results. Most grid-driven methods walk the rows from GetSelectedRows, read an id column by name
 * and send the ids as one array; the rule and rule-group ones keep only positive ids. Rule and
 * rule-group moves both go through GetMovePosition, which turns radio-button keys into a
 * RuleConstants.Position and checks that an anchor row exists. CollectLogCapture groups servers by
 * command type, runs one collection per type, and turns the per-server error codes into a message.
 * The other methods pass Socks, email bloc and DUS objects through, or build lookup tables from
 * enums.
 */
using System;
using System.Collections.Generic;
using System.Web.Services;
using System.Linq;
using System.Web.Script.Serialization;
using System.Text;
using TormeVan.CommonUI;
using System.IO;
using System.Data.SQLite;
using TormeVan.PelroRix;
using Common;
using Common.Crypto;
using System.Data;
using System.Data.Common;
using Entities;
using SharedCommon.Constants;
using TormeVan.Common;
using Common.Extensions;

namespace TormeVan
{
    public partial class SelrifenUI : ScriptingWebService, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
    {
        #region Rule Management

      
        /// <summary>
        /// The groups are sorted by EvaluationOrder, ascending, before serializing, so the caller
        /// gets them in evaluation order and not in the order the client returned them.
        /// </summary>
        [WebMethod]
        public string GetRuleGroupsJSON()
        {
            List<RuleGroup> returnList = CommonUI.ClientExecutorHolder.Holder.Client.GetRuleGroups().OrderBy(x => x.EvaluationOrder).ToList();
            return JsonUtils.ToJSON(returnList, true);
        }

        /// <summary>
        /// Builds one array of rule ids from the selected rows and returns the client's bool
        /// unchanged. If every selected row has an id of zero or less, an empty array is still
        /// sent.
        /// </summary>
        [WebMethod]
        public bool MoveUpRules(GridState grid)
        {
            List<int> rulesIds = new List<int>();

            foreach (DbDataReader row in GetSelectedRows(grid))
            {
                int id = row.GetInt32(row.GetOrdinal("Rule ID"));
                // Rows whose Rule ID is zero or negative are left out of the request.
                if (id > 0)
                {
                    rulesIds.Add(id);
                }
            }

            return CommonUI.ClientExecutorHolder.Holder.Client.MoveUpRule(rulesIds.ToArray());
        }

        /// <summary>
        /// Same collection as MoveUpRules, sent to MoveDownRule. The positive-id filter applies
        /// here too.
        /// </summary>
        [WebMethod]
        public bool MoveDownRules(GridState grid)
        {
            List<int> rulesIds = new List<int>();

            foreach (DbDataReader row in GetSelectedRows(grid))
            {
                int id = row.GetInt32(row.GetOrdinal("Rule ID"));
                if (id > 0)
                {
                    rulesIds.Add(id);
                }
            }

            return CommonUI.ClientExecutorHolder.Holder.Client.MoveDownRule(rulesIds.ToArray());
        }

        /// <summary>
        /// grid holds the rules to move and innerGrid the anchor rule. Only the first selected
        /// anchor row is used. The method returns true whenever the client call returns without
        /// throwing, whatever that call did.
        /// </summary>
        [WebMethod]
        public bool MoveRulesTo(string positionOptions, int groupId, GridState grid, GridState innerGrid)
        {
            List<int> rulesIds = new List<int>();

            foreach (DbDataReader row in GetSelectedRows(grid))
            {
                int id = row.GetInt32(row.GetOrdinal("Rule ID"));
                if (id > 0)
                {
                    rulesIds.Add(id);
                }
            }
            // innerRow is null when innerGrid has nothing selected. That null leads to the -1
            // anchor id below and to the Above/Below check inside GetMovePosition.
            var innerRow = GetSelectedRows(innerGrid).Count() != 0 ? GetSelectedRows(innerGrid).First() : null;
            // -1 is what the client receives as the anchor id when no anchor row is selected.
            int innerRuleId = -1;
            if (innerRow != null)
            {
                innerRuleId = innerRow.GetInt32(innerRow.GetOrdinal("Rule ID"));
            }

            // This has to run after innerRow is resolved, because GetMovePosition throws for Above
            // or Below when innerRow is null.
            var position = GetMovePosition(positionOptions,innerRow);

            CommonUI.ClientExecutorHolder.Holder.Client.MoveToRule(rulesIds.ToArray(), (int)position, innerRuleId, groupId);
            return true;
        }

        /// <summary>
        /// Puts the selected rules at the end of groupId. No position options are read, and the
        /// anchor id is fixed at 0, unlike the -1 that MoveRulesTo uses.
        /// </summary>
        [WebMethod]
        public void MoveRulesToGroup(int groupId, GridState grid)
        {
            List<int> ruleIds = new List<int>();
            foreach (DbDataReader row in GetSelectedRows(grid))
            {
                int id = row.GetInt32(row.GetOrdinal("Rule ID"));
                if (id > 0)
                {
                    ruleIds.Add(id);
                }
            }

            // The position is always Last here, so the moved rules follow whatever the group
            // already holds.
            var position = RuleConstants.Position.Last;

            CommonUI.ClientExecutorHolder.Holder.Client.MoveToRule(ruleIds.ToArray(), (int)position, 0, groupId);
        }

        /// <summary>
        /// Deletes every selected rule with a positive Rule ID in a single client call. Rows with
        /// non-positive ids are skipped silently.
        /// </summary>
        [WebMethod]
        public void DeleteRules(GridState grid)
        {
            List<int> rulesIds = new List<int>();

            foreach (DbDataReader row in GetSelectedRows(grid))
            {
                int id = row.GetInt32(row.GetOrdinal("Rule ID"));
                if (id > 0)
                {
                    rulesIds.Add(id);
                }
            }

            CommonUI.ClientExecutorHolder.Holder.Client.DeleteRules(rulesIds.ToArray());
        }

        /// <summary>
        /// Reads the Group ID column, not Rule ID, so the list named rulesIds actually holds group
        /// ids. Non-positive ids are dropped the same way as for rules.
        /// </summary>
        [WebMethod]
        public void MoveUpRuleGroup(GridState grid)
        {
            List<int> rulesIds = new List<int>();

            foreach (DbDataReader row in GetSelectedRows(grid))
            {
                int id = row.GetInt32(row.GetOrdinal("Group ID"));
                if (id > 0)
                {
                    rulesIds.Add(id);
                }
            }

            CommonUI.ClientExecutorHolder.Holder.Client.MoveUpRuleGroup(rulesIds.ToArray());
        }

        /// <summary>
        /// Mirror of MoveUpRuleGroup that calls MoveDownRuleGroup.
        /// </summary>
        [WebMethod]
        public void MoveDownRuleGroup(GridState grid)
        {
            List<int> rulesIds = new List<int>();

            foreach (DbDataReader row in GetSelectedRows(grid))
            {
                int id = row.GetInt32(row.GetOrdinal("Group ID"));
                if (id > 0)
                {
                    rulesIds.Add(id);
                }
            }

            CommonUI.ClientExecutorHolder.Holder.Client.MoveDownRuleGroup(rulesIds.ToArray());
        }

        /// <summary>
        /// positionOptions is a JSON object, and only its keys are checked; their values are never
        /// read. The validation runs first, so choosing Above or Below with no anchor row throws
        /// ArgumentException before any position is picked. The key checks then run in the order
        /// First, Last, Below, Above, and a later match overwrites an earlier one. For example,
        /// {"rbPosFirst":..,"rbPosAbove":..} gives Above. An empty object {} matches no key and
        /// stays at the default, Last.
        /// </summary>
        public RuleConstants.Position GetMovePosition(string positionOptions, SQLiteDataReader innerRow)
        {
            var jsSerializer = new JavaScriptSerializer();
            var moveOptions = jsSerializer.Deserialize<Dictionary<string, string>>(positionOptions);
            if (moveOptions.ContainsKey("rbPosBelow") || moveOptions.ContainsKey("rbPosAbove"))
            {
                if (innerRow == null)
                {
                    throw new ArgumentException("Please select a rule group to move above/below.");
                }
            }
            // Last is the default when no known key is present.
            RuleConstants.Position position = RuleConstants.Position.Last;
            if (moveOptions.ContainsKey("rbPosFirst"))
            {
                position = RuleConstants.Position.First;
            }
            if (moveOptions.ContainsKey("rbPosLast"))
            {
                position = RuleConstants.Position.Last;
            }
            if (moveOptions.ContainsKey("rbPosBelow"))
            {
                position = RuleConstants.Position.Below;
            }
            if (moveOptions.ContainsKey("rbPosAbove"))
            {
                position = RuleConstants.Position.Above;
            }

            return position;
        }

        /// <summary>
        /// Only the first selected group is moved. If grid has nothing selected, LINQ First throws
        /// InvalidOperationException before the client is called. With no anchor group selected,
        /// innerGroupId stays -1.
        /// </summary>
        [WebMethod]
        public void MoveRuleGroupTo(string positionOptions, GridState grid, GridState innerGrid)
        {
            var row = GetSelectedRows(grid).First();
            int id = row.GetInt32(row.GetOrdinal("Group ID"));

            var innerRow = GetSelectedRows(innerGrid).Count() != 0 ? GetSelectedRows(innerGrid).First() : null;
            int innerGroupId = -1;
            if (innerRow != null)
            {
                innerGroupId = innerRow.GetInt32(innerRow.GetOrdinal("Group ID"));
            }

            // The anchor must be resolved first, because the Above/Below check depends on
            // innerRow.
            var position = GetMovePosition(positionOptions, innerRow);
            CommonUI.ClientExecutorHolder.Holder.Client.MoveToRuleGroup(id, (int)position, innerGroupId);
        }

        /// <summary>
        /// A name that is null, empty or only whitespace returns UpdateFailed without calling the
        /// client. Any other name is sent exactly as given, without trimming.
        /// </summary>
        [WebMethod]
        public EDBResult AddRuleGroup(string ruleGroupName)
        {
            if (string.IsNullOrWhiteSpace(ruleGroupName))
            {
                return EDBResult.UpdateFailed;
            }
            else
            {
                var newRuleGroup = new global::Entities.RuleGroup() { Name = ruleGroupName};

                return CommonUI.ClientExecutorHolder.Holder.Client.AddRuleGroup(newRuleGroup);
            }
        }

        /// <summary>
        /// Every selected group with a positive id must have a Rule Count of 0. The throw happens
        /// while the id list is still being built, so one non-empty group cancels the whole
        /// request, including empty groups selected before it.
        /// </summary>
        [WebMethod]
        public void DeleteRuleGroup(GridState grid)
        {
            List<int> rulesGroupIds = new List<int>();


            foreach (DbDataReader row in GetSelectedRows(grid))
            {
                // Group Name is read for every row, before the id check, because it is needed for
                // the error message.
                string groupName = row.GetString(row.GetOrdinal("Group Name"));
                int id = row.GetInt32(row.GetOrdinal("Group ID"));
                
                if (id > 0)
                {
                    if (row.GetInt32(row.GetOrdinal("Rule Count")) == 0)
                    {
                        rulesGroupIds.Add(id);
                    }
                    else
                    {
                        // The group's name is placed at the start of the message so the caller can
                        // see which group blocked the delete.
                        throw new InvalidOperationException(groupName + " still contains rules. Either delete or move all rules from this group before deleting.");
                    }
                }
            }

            CommonUI.ClientExecutorHolder.Holder.Client.DeleteRuleGroup(rulesGroupIds.ToArray());
        }


        /// <summary>
        /// Loads the stored group, changes only its Name, and sends the whole object back, so every
        /// other field keeps its stored value. First throws if the client finds no group with
        /// ruleGroupId.
        /// </summary>
        [WebMethod]
        public EDBResult EditRuleGroup(int ruleGroupId, string ruleGroupName)
        {
            // The same blank-name rule as AddRuleGroup; no lookup is made for a rejected name.
            if (string.IsNullOrWhiteSpace(ruleGroupName))
            {
                return EDBResult.UpdateFailed;
            }
            else
            {
                var updatedRuleGroup = CommonUI.ClientExecutorHolder.Holder.Client.GetRuleGroupsByIds(new int[] { ruleGroupId }).First();
                updatedRuleGroup.Name = ruleGroupName;
                return CommonUI.ClientExecutorHolder.Holder.Client.UpdateRuleGroup(updatedRuleGroup);
            }
        }

        /// <summary>
        /// The action string is passed through without any check.
        /// </summary>
        [WebMethod]
        public void ApplyRules(string action)
        {
            CommonUI.ClientExecutorHolder.Holder.Client.ApplyRules(action);                
        }

        /// <summary>
        /// Reads the client_id column and keeps only positive ids, then applies the action to those
        /// clients in one call.
        /// </summary>
        [WebMethod]
        public void ApplyRulesOnClients(GridState grid, string action)
        {
            List<int> clientIds = new List<int>();
            foreach (DbDataReader row in GetSelectedRows(grid))
            {
                int id = row.GetInt32(row.GetOrdinal("client_id"));
                if (id > 0)
                {
                    clientIds.Add(id);
                }
            }
            CommonUI.ClientExecutorHolder.Holder.Client.ApplyRulesOnClients(action, clientIds.ToArray());
        }

        #endregion

        #region Log Capture

        /// <summary>
        /// The file names arrive as a JSON string array. The stream the client returns is written
        /// to the HTTP response as base64. The headers are written first because they must go out
        /// before any body data. The response is named as a zip with a fixed base name.
        /// </summary>
        [WebMethod]
        [HtmlMethod()]
        public void DownloadLogCaptureFiles(string fileNamesJson, string fileType)
        {
            var jsSerializer = new JavaScriptSerializer();
            var fileNamesString = jsSerializer.Deserialize<string[]>(fileNamesJson);

            Stream logFile = CommonUI.ClientExecutorHolder.Holder.Client.GetSelectedDebugFiles(fileNamesString);

            WriteHeadersToResponse(fileType, "zip", "Selrifen_Log_and_Capture");
            WriteBase64DataToResponse(logFile);
        }


        /// <summary>
        /// Same download as DownloadLogCaptureFiles, but the file names come from the selected rows
        /// of a cached report grid. That grid is identified by the window, report, instance and
        /// cache keys, and the name is read from each row's File Name column.
        /// </summary>
        [WebMethod]
        [HtmlMethod()]
        public void DownloadLogCaptures(Guid windowGuid, Guid reportGuid, string instanceID, Guid cacheGuid, string fileType)
        {
            List<string> fileNames = new List<string>();

            foreach (DbDataReader row in GetSelectedRows(windowGuid, reportGuid, instanceID, cacheGuid))
            {
                fileNames.Add(row.GetString(row.GetOrdinal("File Name")));
            }

            var logCaptureFiles = CommonUI.ClientExecutorHolder.Holder.Client.GetSelectedDebugFiles(fileNames.ToArray());

            WriteHeadersToResponse(fileType, "zip", "Selrifen_Log_and_Capture");
            WriteBase64DataToResponse(logCaptureFiles);
        }


        /// <summary>
        /// Returns an empty string when nothing needs reporting, otherwise the text of the
        /// failures. The collections run once per distinct command type, so each server is
        /// collected under the command found in its row.
        /// </summary>
        [WebMethod]
        public string CollectLogCapture(GridState grid)
        {
            Dictionary<string, List<int>> commandTypeServerIds = new Dictionary<string, List<int>>();

            foreach (DbDataReader row in GetSelectedRows(grid))
            {
                string commandType = row.GetString(row.GetOrdinal("commandType"));
                //to map actual service command to command in stored procedure
                commandType = "BoSup" + commandType;

                // The key is created before the server id is checked, so a command type whose rows
                // all have non-positive ids still gets an empty list. That type is still sent to
                // CollectLogCapture with an empty array.
                if (!commandTypeServerIds.ContainsKey(commandType))
                {
                    commandTypeServerIds[commandType] = new List<int>();
                }

                // Only positive server ids are queued for collection.
                int id = row.GetInt32(row.GetOrdinal("serverId"));
                if (id > 0)
                {
                    commandTypeServerIds[commandType].Add(id);
                }
            }

            // Holds each command type's per-server results so they can be tallied after all the
            // collections have run.
            Dictionary<string, Dictionary<int, EDBResult>> result = new Dictionary<string, Dictionary<int, EDBResult>>();

            foreach (string cmdType in commandTypeServerIds.Keys)
            {
                var output = CommonUI.ClientExecutorHolder.Holder.Client.CollectLogCapture(cmdType, commandTypeServerIds[cmdType].ToArray());
                result[cmdType] = output;
            }

            //serverids list by edbresult
            Dictionary<EDBResult, List<int>> edbErrorResultsCount = new Dictionary<EDBResult, List<int>>();
            //loop through each result row so we can get a count of all the indvidual error results, instead of a comibned result for all servers
            //this is needed because we are running multiple collections based on befin command
            foreach (string cmdType in commandTypeServerIds.Keys)
            {
                // Skips command types that had no positive server ids, so no result is looked up
                // for them.
                if (commandTypeServerIds[cmdType] != null && commandTypeServerIds[cmdType].Count > 0)
                {
                    foreach (int id in result[cmdType].Keys)
                    {
                        EDBResult retVal = result[cmdType][id];
                        // OK and ServerAlreadyInQueue both count as success, so a server that was
                        // already queued is not reported.
                        if (retVal != EDBResult.OK
                            && retVal != EDBResult.ServerAlreadyInQueue)
                        {
                            if (edbErrorResultsCount.ContainsKey(retVal))
                            {
                                // A server that fails with the same code under two command types
                                // is listed once for that code.
                                if (!edbErrorResultsCount[retVal].Contains(id))
                                {
                                    edbErrorResultsCount[retVal].Add(id);
                                }
                            }
                            else
                            {
                                List<int> ids = new List<int>();
                                edbErrorResultsCount[retVal] = ids;
                                ids.Add(id);
                            }
                        }
                    }
                }
            }
            // Only DUSNotEnabled and InsertFailed produce text. Other failure codes are tallied
            // but add nothing, so the result can be empty even when some collections failed.
            StringBuilder v = new StringBuilder();
            if (edbErrorResultsCount.Count > 0)
            {
                foreach (EDBResult returnVal in edbErrorResultsCount.Keys)
                {
                    if (returnVal == EDBResult.DUSNotEnabled)
                    {
                        // For example, servers 3 and 5 failing with DUSNotEnabled give "...for
                        // server IDs: 3, 5" followed by a blank line.
                        v.Append(string.Format("Collection could not be started.  Data Collection Server is either not running or not assigned for server IDs: {0}\n\n", string.Join(", ", edbErrorResultsCount[returnVal])));

                    }
                    if (returnVal == EDBResult.InsertFailed)
                    {
                        v.Append(string.Format("Failed to insert requests in database for the following Server IDs: {0}\n\n",string.Join(", ", edbErrorResultsCount[returnVal])));
                    }
                }
            }

            return v.ToString();
        }

        /// <summary>
        /// Starts the SLA calculation on the client; nothing comes back.
        /// </summary>
        [WebMethod]
        public void RunSLACalculation()
        {
            CommonUI.ClientExecutorHolder.Holder.Client.RunSLACalculation();
        }

        #endregion

        /// <summary>
        /// Builds one server/policy pair per selected row, with no filtering and no removal of
        /// duplicates, and sets the same date on all of them.
        /// </summary>
        [WebMethod]
        public EDBResult SetEffectiveDDDate(GridState grid, DateTime date)
        {
            List<serverPolicyPair> serverpolicies = new List<serverPolicyPair>();
            foreach (DbDataReader row in GetSelectedRows(grid))
            {
                // Convert.ToInt32 over GetValue accepts any numeric column type, unlike GetInt32.
                int serverId = Convert.ToInt32(row.GetValue(row.GetOrdinal("server_id")));
                // The as-cast gives a null policy name when the column holds DBNull or any value
                // that is not a string.
                string policyName = row.GetValue(row.GetOrdinal("Policy Name")) as string;
                serverpolicies.Add(new serverPolicyPair { serverID = serverId, policyName = policyName});
            }

            return CommonUI.ClientExecutorHolder.Holder.Client.SetEffectiveDDDate(serverpolicies.ToArray(), date);
        }

        [WebMethod]
        public string GetReportCriteriaHTMLString(string criteriaId)
        {
            // int.Parse throws FormatException for non-numeric input and OverflowException for
            // values outside the int range, before the client is called.
            int id = int.Parse(criteriaId);
            return CommonUI.ClientExecutorHolder.Holder.Client.GetReportCriteriaHTMLString(id);
        }

        [WebMethod]
        public string RunManualServerUpdates(string serializedAction, string actionParams, bool isExpanded,
            int? collectionTimeout, string fromDate, string toDate, string fromTime, string toTime, string selectedTimeZone)
        {
            // The serialized action is deserialized and its parameters are parsed into a list, all
            // before the license check runs.
            List<SelrifenEventParam> actionParamList = ParseActionParams(UMPConfigurationManager.DeserializeAnAction(serializedAction), actionParams);

            ModuleLicenseStatus moduleLicenseStatus = GetModuleLicenseStatusInternal(false);
            // When the license status could not be loaded, the method logs a warning and returns
            // an empty string. No update runs, and unlicensed parameters are never let through.
            if (moduleLicenseStatus.LicenseStatusLoadFailed)
            {
                Log.Warn("RunManualServerUpdates skipped: license status unavailable.");
                return string.Empty;
            }

            // Removes the parameters that the current license status does not allow. The date,
            // time and time-zone strings are then passed on unchanged.
            actionParamList = LicenseFeatureWebMethodUtil.FilterByLicense(actionParamList, moduleLicenseStatus);

            return UpdateTypeUtil.RunManualServerUpdates(actionParamList, isExpanded, collectionTimeout, fromDate, toDate, fromTime, toTime, selectedTimeZone);
        }

        #region Socks Server
        /// <summary>
        /// The Socks server methods in this region pass the entity or id straight to the client and
        /// return its result unchanged.
        /// </summary>
        [WebMethod]
        public EDBResult AddSocksServer(SocksServer socksServer)
        {
            return CommonUI.ClientExecutorHolder.Holder.Client.AddSocksServer(socksServer);
        }

        [WebMethod]
        public EDBResult UpdateSocksServer(SocksServer socksServer)
        {
            return CommonUI.ClientExecutorHolder.Holder.Client.UpdateSocksServer(socksServer);
        }

        [WebMethod]
        public SocksServer GetSocksServerById(int id)
        {
            return CommonUI.ClientExecutorHolder.Holder.Client.GetSocksServerById(id);
        }

        [WebMethod]
        public global::Entities.SocksServer[] GetSocksServerList()
        {
            return CommonUI.ClientExecutorHolder.Holder.Client.GetSocksServerList();
        }

        /// <summary>
        /// Unlike the rule deletes, every selected row's socks_proxy_server_id is sent, including
        /// non-positive ids.
        /// </summary>
        [WebMethod]
        public void DeleteSocksServers(GridState grid)
        {
            List<int> socksServerIds = new List<int>();

            foreach (DbDataReader row in GetSelectedRows(grid))
            {
                int id = row.GetInt32(row.GetOrdinal("socks_proxy_server_id"));
                socksServerIds.Add(id);
            }

            CommonUI.ClientExecutorHolder.Holder.Client.DeleteSocksServers(socksServerIds.ToArray());
        }
        #endregion

        #region Socks Rule
        [WebMethod]
        public EDBResult AddSocksRule(SocksRule socksRule)
        {
            return CommonUI.ClientExecutorHolder.Holder.Client.AddSocksRule(socksRule);
        }

        [WebMethod]
        public EDBResult UpdateSocksRule(SocksRule socksRule)
        {
            return CommonUI.ClientExecutorHolder.Holder.Client.UpdateSocksRule(socksRule);
        }

        [WebMethod]
        public SocksRule GetSocksRuleById(int id)
        {
            return CommonUI.ClientExecutorHolder.Holder.Client.GetSocksRuleById(id);
        }

        /// <summary>
        /// Every selected row's rule_id is sent, with no positive-id filter.
        /// </summary>
        [WebMethod]
        public void DeleteSocksRules(GridState grid)
        {
            List<int> socksRuleIds = new List<int>();

            foreach (DbDataReader row in GetSelectedRows(grid))
            {
                int id = row.GetInt32(row.GetOrdinal("rule_id"));
                socksRuleIds.Add(id);
            }

            CommonUI.ClientExecutorHolder.Holder.Client.DeleteSocksRules(socksRuleIds.ToArray());
        }
        #endregion


        #region Socks Rule Group
        [WebMethod]
        public EDBResult AddSocksRuleGroup(SocksRuleGroup socksRuleGroup)
        {
            return CommonUI.ClientExecutorHolder.Holder.Client.AddSocksRuleGroup(socksRuleGroup);
        }

        [WebMethod]
        public EDBResult UpdateSocksRuleGroup(SocksRuleGroup socksRuleGroup)
        {
            return CommonUI.ClientExecutorHolder.Holder.Client.UpdateSocksRuleGroup(socksRuleGroup);
        }

        [WebMethod]
        public SocksRuleGroup GetSocksRuleGroupById(int id)
        {
            return CommonUI.ClientExecutorHolder.Holder.Client.GetSocksRuleGroupById(id);
        }

        [WebMethod]
        public SocksRuleGroup[] GetSocksRuleGroupList()
        {
            return CommonUI.ClientExecutorHolder.Holder.Client.GetSocksRuleGroupList();
        }

        /// <summary>
        /// Every selected row's rule_group_id is sent, with no positive-id filter.
        /// </summary>
        [WebMethod]
        public void DeleteSocksRuleGroups(GridState grid)
        {
            List<int> socksRuleGroupIds = new List<int>();

            foreach (DbDataReader row in GetSelectedRows(grid))
            {
                int id = row.GetInt32(row.GetOrdinal("rule_group_id"));
                socksRuleGroupIds.Add(id);
            }

            CommonUI.ClientExecutorHolder.Holder.Client.DeleteSocksRuleGroups(socksRuleGroupIds.ToArray());
        }
        #endregion


        /// <summary>
        /// Applies all Socks rules at once; it takes no selection.
        /// </summary>
        [WebMethod]
        public void ApplyAllSocksRules()
        {
            CommonUI.ClientExecutorHolder.Holder.Client.ApplyAllSocksRules();
        }

        /// <summary>
        /// These lookup endpoints each build their list from an enum through GetLookupItems.
        /// </summary>
        [WebMethod]
        public List<LookupItem> GetSocksServerTypeLUT()
        {
            return GetLookupItems<ESocksServerType>();
        }

        [WebMethod]
        public List<LookupItem> GetSocksServerAuthenticationTypeLUT()
        {
            return GetLookupItems<ESocksServerAuthenticationType>();
        }

        [WebMethod]
        public List<LookupItem> GetSocksServerDnsResolutionTypeLUT()
        {
            return GetLookupItems<ESocksServerDnsResolutionType>();
        }

        [WebMethod]
        public List<LookupItem> GetSocksServerKerberosProtectionLevelLUT()
        {
            return GetLookupItems<ESocksServerKerberosProtectionLevel>();
        }

        /// <summary>
        /// Adds and updates both go through this one save call, which returns the client's result.
        /// </summary>
        [WebMethod]
        public EDBResult SaveEmailBloc(EmailBloc emailBloc)
        {
            return CommonUI.ClientExecutorHolder.Holder.Client.SaveEmailBloc(emailBloc);
        }

        [WebMethod]
        public EmailBloc GetEmailBlocById(int id)
        {
            return CommonUI.ClientExecutorHolder.Holder.Client.GetEmailBlocById(id);
        }

        /// <summary>
        /// The ids are passed to the client as the List itself, not converted to an array as in the
        /// other deletes.
        /// </summary>
        [WebMethod]
        public void DeleteEmailBlocs(GridState grid)
        {
            List<int> emailBlocIds = new List<int>();

            foreach (DbDataReader row in GetSelectedRows(grid))
            {
                int id = row.GetInt32(row.GetOrdinal("emailbloc_id"));
                emailBlocIds.Add(id);
            }

            CommonUI.ClientExecutorHolder.Holder.Client.DeleteEmailBlocs(emailBlocIds);
        }

        #region DUS RDC
        /// <summary>
        /// The action string is compared with ordinal, case-sensitive Equals. Any action other than
        /// "Add" or "Edit" returns OK without calling the client, and a null action throws
        /// NullReferenceException.
        /// </summary>
        [WebMethod]
        public EDBResult SaveDUSRDC(DUS dusRDC, string action, bool rdcSecretModified)
        {
            var retVal = EDBResult.OK;
            if (action.Equals("Add"))
            {
                // A fresh GUID string becomes the installation id for each added DUS, replacing
                // any value the caller sent.
                dusRDC.InstallationId = Guid.NewGuid().ToString();
                // The secret is encrypted here, so the client only ever receives the encrypted
                // form on add.
                dusRDC.RdcSecret = AESEncryption.Encrypt(dusRDC.RdcSecret, AESEncryption.RdcSecreyKey, true);
                retVal = CommonUI.ClientExecutorHolder.Holder.Client.AddDUSRDC(dusRDC);
            }
            else if (action.Equals("Edit"))
            {
                // The secret is re-encrypted only when the caller marks it as changed. Otherwise
                // RdcSecret is passed on exactly as it arrived.
                if (rdcSecretModified)
                {
                    dusRDC.RdcSecret = AESEncryption.Encrypt(dusRDC.RdcSecret, AESEncryption.RdcSecreyKey, true);
                }

                retVal = CommonUI.ClientExecutorHolder.Holder.Client.UpdateDUSRDC(dusRDC);
            }

            return retVal;
        }

        [WebMethod]
        public DUS GetDUSbyHostId(int id)
        {
            return CommonUI.ClientExecutorHolder.Holder.Client.GetDUSbyHostId(id);
        }

        /// <summary>
        /// Only the first selected row is used, and LINQ First throws when nothing is selected. The
        /// row's stored is_enabled flag is inverted and sent for its hostnode_id alone.
        /// </summary>
        [WebMethod]
        public EDBResult ToggleDUSRDC(GridState grid)
        {
            DbDataReader row = GetSelectedRows(grid).First();
            var isEnabled = !row.GetBoolean(row.GetOrdinal("is_enabled"));
            var id = row.GetInt32(row.GetOrdinal("hostnode_id"));
            return CommonUI.ClientExecutorHolder.Holder.Client.ToggleDUSRDC(isEnabled, new int[] { id });
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns a new array on each call, so a caller that changes the returned array does not
        /// affect later checks.
        /// </summary>
        private char[] GetRestrictedZoneCharacters()
        {
            char[] restrictedChars = new char[] {
                (char)92, /* \ */
                (char)60,  /* < */
                (char)62,  /* > */
                (char)91, /* [ */
                (char)93, /* ] */
                (char) 39, /* ' */
                (char) 34 }; /* " */

            return restrictedChars;
        }


        /// <summary>
        /// Null or empty names return false. Otherwise, any single restricted character anywhere
        /// makes the result true. For example, "a&lt;b" has '&lt;' at index 1, so IndexOfAny
        /// returns 1 and the method returns true.
        /// </summary>
        private bool HasRestrictedZoneCharacters(string name)
        {
            char[] restrictedChars = GetRestrictedZoneCharacters();
            if (!string.IsNullOrEmpty(name) && name.IndexOfAny(restrictedChars) > -1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Splits instanceID on '_', drops the first segment and parses each remaining one as an
        /// int into the BackupClients criteria. For example, "x_12_40" gives [12, 40]. A string
        /// with no underscore gives an empty list. An empty or non-numeric segment makes int.Parse
        /// throw, and a null instanceID throws at Split.
        /// </summary>
        private Dictionary<string, QueryCriteriaItem> CreatedAnnotatedReportCriteria(string instanceID)
        {
            var annotatedReportCriteria = new Dictionary<string, QueryCriteriaItem>();
            QueryCriteriaItem backupClients = new QueryCriteriaItem();
            string[] instanceIDs = instanceID.Split('_');
            // The list is presized to one slot per segment after the first, so the indexed
            // assignment below stays in range.
            backupClients.Values = new List<object>(new Object[instanceIDs.Length - 1]);
            for (int i = 1; i < instanceIDs.Length; i++)
            {
                backupClients.Values[i - 1] = int.Parse(instanceIDs[i]);
            }
            annotatedReportCriteria.Add("BackupClients", backupClients);

            return annotatedReportCriteria;
        }

        /// <summary>
        /// Changes groupByParameters in place. Every aggregated column switches to MIN only when
        /// the PessimisticRollup criterion's first value parses as the boolean true. A value that
        /// fails to parse leaves pess false, so nothing changes.
        /// </summary>
        private void UpdateAggregateFunctionForPessimisticRollup(GroupByParams groupByParameters, Dictionary<string, QueryCriteriaItem> reportCriteria)
        {
            if (reportCriteria != null
                 && reportCriteria.ContainsKey("PessimisticRollup")
                 && groupByParameters != null && groupByParameters.groupOps != null)
            {
                var pessimisticCriteria = reportCriteria["PessimisticRollup"];
                if (pessimisticCriteria != null)
                {
                    bool pess;
                    // bool.TryParse ignores case, so "True" and "true" both turn the rollup on. An
                    // empty Values list would throw before the parse.
                    bool.TryParse(pessimisticCriteria.Values[0].ToString(), out pess);

                    if (pess)
                    {
                        foreach (ColumnProperties colprop in groupByParameters.groupOps.Values)
                        {
                            if (colprop != null && colprop.IsAggregatedField)
                            {
                                colprop.AggregateFunctionName = "MIN";
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Makes one LookupItem per enum member, in the order Enum.GetValues returns them. The Id
        /// comes from unboxing the value as int, which throws InvalidCastException for an enum
        /// whose underlying type is not int. The Name comes from the GetDescription extension.
        /// </summary>
        private static List<LookupItem> GetLookupItems<TEnum>() where TEnum : struct
        {
            var retVal = new List<LookupItem>();
            foreach (var item in Enum.GetValues(typeof(TEnum)))
            {
                retVal.Add(new LookupItem { Id = (int)item, Name = ((TEnum)item).GetDescription() });
            }

            return retVal;
        }
        #endregion

        #region ISFeatureSwitch
        /// <summary>
        /// A static method that returns the feature switch's boolean state as the string "True" or
        /// "False".
        /// </summary>
        [WebMethod]
        public static string GetISFeatureSwithEnabled(string FeatureSwitchName)
        {
            return CommonUI.FeatureSwitchHelper.IsFeatureSwitchEnabled(FeatureSwitchName).ToString();
        }
        #endregion
    }
}
