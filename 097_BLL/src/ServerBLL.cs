/*
 * Business-layer calls for servers, all static. Most methods pass straight to ServerDAL.Instance;
 * a few add logic of their own. One merges a server's schema XML and values XML into a single
 * document, and one reads capability flags from XML. Another finds repeated names within a request
 * before it asks the database. The add and delete paths write audit-log entries around the DAL
 * call. Both XML readers pass the property dictionary through
 * ServerPropertiesBLL.DoPasswordDecryption before they read any entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Common;
using Common.Enums;
using DAL;
using Entities;

namespace BLL
{
    public class ServerBLL{
        public static Server GetServerById(int serverId)
        {
            return ServerDAL.Instance.GetServerById(serverId);
        }

        public static EDBResult RunServerUpdate(int serverId, string requestorName, string commandType, DateTime? fromDate, DateTime? toDate, string timeoutInSeconds)
        {
            return ServerDAL.Instance.RunServerUpdate(serverId, requestorName, commandType, fromDate, toDate, timeoutInSeconds);
        }

        public static int RunUpdate(int serverId, string requestorName, string commandType, DateTime? fromDate, DateTime? toDate, string timeoutInSeconds)
        {
            return ServerDAL.Instance.RunUpdate(serverId, requestorName, commandType, fromDate, toDate, timeoutInSeconds);
        }

        /// <summary>
        /// Returns null, not an empty dictionary, when no ids are given. The updates run one after
        /// another in array order. A repeated id makes Dictionary.Add throw ArgumentException after
        /// that id's second update has already run, and updates that already ran are not undone.
        /// </summary>
        public static Dictionary<int,EDBResult> RunMultipleServerUpdates(string requestorName, string commandType, int[] serverIds, DateTime? fromDate, DateTime? toDate, string timeoutInSeconds)
        {
            if (serverIds == null || serverIds.Length == 0)
            {
                return null;
            }

            Dictionary<int, Common.Enums.EDBResult> result = new Dictionary<int, Common.Enums.EDBResult>();
            for (int i = 0; i < serverIds.Length; i++)
            {
                result.Add(serverIds[i], ServerDAL.Instance.RunServerUpdate(serverIds[i], requestorName, commandType, fromDate, toDate, timeoutInSeconds));
            }

            return result;
        }

        /// <summary>
        /// The dictionary from the DAL is handed to DoPasswordDecryption before "Values" is read.
        /// If the dictionary has no "Values" key, the indexer throws KeyNotFoundException.
        /// </summary>
        public static string GetXMLValuesByServerId(int serverId)
        {
            Dictionary<string, string> xmls = ServerDAL.Instance.GetXMLServerPropertiesByServerId(serverId);
            ServerPropertiesBLL.DoPasswordDecryption(xmls);
            return xmls["Values"];
        }

        /// <summary>
        /// The schema document becomes the result: each of its Property elements gets a value
        /// attribute taken from the values document. For example, a schema Property with propid="5"
        /// and default="10" gets value="10" when the values XML has no propid 5, its stored value
        /// when there is one, and "" when neither exists.
        /// </summary>
        public static string GetXMLServerPropertiesByServerId(int serverId)
        {
            Dictionary<string, string> xmls = ServerDAL.Instance.GetXMLServerPropertiesByServerId(serverId);
            ServerPropertiesBLL.DoPasswordDecryption(xmls);

            XmlDocument schemaDoc = new XmlDocument();
            XmlDocument valuesDoc = new XmlDocument();

            schemaDoc.LoadXml(xmls["Schema"]);
            valuesDoc.LoadXml(xmls["Values"]);

            XmlNodeList properties = schemaDoc.SelectNodes("*/Property");

            foreach (XmlNode property in properties)
            {
                // Properties are matched by propid alone, and SelectSingleNode takes the first
                // matching Property in the values document.
                string xpath = "*/Property[@propid='" + property.Attributes["propid"].Value + "']";
                XmlNode value = valuesDoc.SelectSingleNode(xpath);
                // The attribute is created by schemaDoc because a node can only be appended within
                // the document that created it. An attribute made by valuesDoc would be rejected
                // here.
                XmlAttribute valAttr = schemaDoc.CreateAttribute("value");
                if (value != null)
                {
                    valAttr.Value = value.Attributes["value"].Value;
                }
                else if (property.Attributes["default"] != null)
                {
                    valAttr.Value = property.Attributes["default"].Value;
                }
                else
                {
                    valAttr.Value = string.Empty;
                }
                // If the schema Property already has a value attribute,
                // XmlAttributeCollection.Append removes it and adds the new one, so the merged
                // value always wins.
                property.Attributes.Append(valAttr);
            }

            // Preprocessing runs after the merge, so it sees the resolved values rather than the
            // bare schema.
            BackupProductBLL.DoServerPropertiesPreprocessing(schemaDoc);

            return schemaDoc.InnerXml;
        }

        /// <summary>
        /// Integration deactivation is started first, and each call is fire-and-forget. Task.Run is
        /// not awaited, so deactivation can overlap the database delete, and its exceptions are not
        /// observed by this method.
        /// </summary>
        public static EDBResult DeleteServers(string requestorName, string user_sid, params int[] serverIds)
        {
            foreach (int serverId in serverIds)
            {
                var server = GetServerById(serverId);
                // The properties dictionary is declared inside the loop, so each background task
                // captures the dictionary for its own server.
                var properties = ServerPropertiesBLL.GetServerPropertiesByServerIds(new int[] { serverId });
                if (properties.ContainsKey("AcronisCyberCloud"))
                {
                    Task.Run(() => new AcronisCloudIntegration.RequestManager(properties).DeactivateIntegration());
                }
            }

            // All ids are deleted in one DAL call. After that, one audit entry is written for
            // every requested id, independent of the returned EDBResult.
            var result = ServerDAL.Instance.DeleteServers(requestorName, user_sid, serverIds);
            foreach(int id in serverIds)
            {
                AuditLogBLL.AddAuditLogEntry(user_sid, EAuditLogActionType.Delete, EAuditLogEntityType.Server, id,
                    new List<AuditLogChange> {
                        new AuditLogChange("dbo.servers.server_id", "Server ID", id.ToString(), id.ToString())
                    });
            }

            return result;    
        }

        public static int[] TestServerConnection(string requestorName, params int[] serverIds)
        {
            return ServerDAL.Instance.TestServerConnection(requestorName, serverIds);
        }

        /// <summary>
        /// serverColl is enumerated three times (ToList, the DAL call and the audit loop), so it
        /// must give the same items on each pass. The lambda lowercases FqName on the items
        /// themselves, so the DAL and the audit both see the lowercased name.
        /// </summary>
        public static List<Server> AddServers(IEnumerable<ServerWithProperties> serverColl, string user_sid)
        {
            serverColl.ToList().ForEach(elem => elem.Server.FqName = elem.Server.FqName.ToLowerInvariant());
            List<Server> servers = ServerDAL.Instance.AddServers(serverColl, user_sid);

            // A null list from the DAL means no audit entries are written at all.
            if (servers != null)
            {
                foreach (ServerWithProperties server in serverColl)
                {
                    // A new change list for each server, so its audit entry carries only its own changes.
                    List<AuditLogChange> changes = new List<AuditLogChange>();
                    // Server.Id is read from the input items after AddServers has returned.
                    changes.Add(new AuditLogChange("dbo.servers.server_id", "Server ID", server.Server.Id.ToString()));
                    changes.Add(new AuditLogChange("dbo.servers.serverfqname", "Server Name", server.Server.FqName));
                    changes.Add(new AuditLogChange("dbo.servers.product_id", "Product ID", server.Server.ProductId.ToString()));
                    changes.Add(new AuditLogChange("dbo.servers.hostnode_id", "DCS ID", server.DusId.ToString()));
                    changes.Add(new AuditLogChange("dbo.servers.timezone_id", "Time Zone ID", server.TimeZoneId.ToString()));
                    changes.Add(new AuditLogChange("dbo.servers.pluginproperties", "Server Properties XML", Utils.FormatAuditLogXml(server.PluginProperties)));
                    changes.Add(new AuditLogChange("dbo.servers.updatedays", "Initial data collection days back", server.UpdateDays.ToString()));
                    // The chunk size is logged only when one was supplied. The other fields are
                    // logged even when empty.
                    if (server.ChunkSizeHours.HasValue) {
                        changes.Add(new AuditLogChange("dbo.servers.backup_collect_chunksize_hours", "Backup Collection Chunk Size (hours)", server.ChunkSizeHours.ToString()));
                    }
                    // When the product does not support in-progress jobs, the audit records True
                    // whatever RunInProgressWithBackupFlag holds.
                    bool runInProgressSupported = ServerDAL.Instance.SupportInProgressJobs(server.Server.ProductId);
                    changes.Add(new AuditLogChange("dbo.servers.run_in_progress_with_backup", "Run In Progress Jobs", runInProgressSupported ? server.RunInProgressWithBackupFlag.ToString() : true.ToString()));
                    changes.Add(new AuditLogChange("dbo.servers.disable_all_collections", "Disable All Collections", server.DisableAllCollectionsFlag.ToString()));
                    changes.Add(new AuditLogChange("dbo.servers.debuglevel", "Debug Level", server.DebugLevel.ToString()));
                    changes.Add(new AuditLogChange("dbo.servers.servernotes", "Server Notes", server.ServerNotes));
                    changes.Add(new AuditLogChange("dbo.servers.enable_inventory_mapping", "Enable Inventory Mapping", server.EnableInventoryMapping.ToString()));
                    changes.Add(new AuditLogChange("dbo.servers.remediateurltemplate", "Remediate URL Template", server.RemediateUrlTemplate));
                    changes.Add(new AuditLogChange("dbo.servertoservergroup.server_id", "Server ID", server.Server.Id.ToString()));
                    changes.Add(new AuditLogChange("dbo.servertoservergroup.servergroup_id", "Server Group ID", server.ServerGroupId.ToString()));
                    // Each schedule adds five changes, and each repeats the server id, so a server
                    // with two schedules logs ten schedule rows.
                    foreach (ServerSchedule schedule in server.ServerSchedules)
                    {
                        changes.Add(new AuditLogChange("dbo.zschedulecommand.server_id", "Server ID", server.Server.Id.ToString()));
                        changes.Add(new AuditLogChange("dbo.zschedulecommand.schedule_id", "Server Schedule ID", schedule.ScheduleGroupId.ToString()));
                        changes.Add(new AuditLogChange("dbo.zschedulecommand.scheduledyesno", "Is Schedule Enabled", schedule.IsScheduleEnabled.ToString()));
                        changes.Add(new AuditLogChange("dbo.zschedulecommand.priority", "Priority", schedule.SchedulePriority.ToString()));
                        changes.Add(new AuditLogChange("dbo.zschedulecommand.commandtype", "Command Type", schedule.CommandType.ToString()));
                    }
                    AuditLogBLL.AddAuditLogEntry(user_sid, EAuditLogActionType.Insert, EAuditLogEntityType.Server, server.Server.Id, changes);
                }
            }

            return servers;
        }
        
        /// <summary>
        /// Returns null for no names. Otherwise it first reports names repeated within the request
        /// itself and skips the database. For example, ["a","b","a"] returns ["a"] without calling
        /// the DAL. Only when the request has no repeats does the DAL check the names against
        /// stored servers for productId.
        /// </summary>
        public static List<string> GetDuplicateServerNamesFromDB(int productId, params string[] serverNames)
        {
            if(serverNames == null || serverNames.Length == 0)
            {
                return null;
            }

            List<string> duplicateServerNames = new List<string>();
            IEnumerable<string> distinctServerNames = serverNames.Distinct();

            for (int i = 0;i < distinctServerNames.Count();i++)
            {
                // The comparison uses string ==, which is ordinal and case-sensitive, so "Web1"
                // and "web1" are not counted as repeats at this step.
                if(serverNames.Count(elem => elem == distinctServerNames.ElementAt(i)) > 1 && !duplicateServerNames.Contains(distinctServerNames.ElementAt(i)))
                {
                    duplicateServerNames.Add(distinctServerNames.ElementAt(i));
                }
            }

            if(duplicateServerNames.Count > 0)
            {
                return duplicateServerNames;
            }

            return ServerDAL.Instance.GetDuplicateServerNamesFromDB(productId, serverNames);
        }

        public static List<Server> GetServersByIds(params int[] serverIds)
        {
            return ServerDAL.Instance.GetServersByIds(serverIds);
        }

        public static Dictionary<int, KeyValuePair<string,string>> CheckServerConnectionStatus(params int[] requestIds)
        {
            return ServerDAL.Instance.CheckServerConnectionStatus(requestIds);
        }

        public static void DecommissionServers(params int[] serverIds)
        {
            ServerDAL.Instance.DecommissionServers(serverIds);
        }

        public static List<Server> GetServersByProductId(int productId)
        {
            return ServerDAL.Instance.GetServersByProductId(productId);
        }

        public static List<ServerWithScheduleGroupProperties> GetServerWithScheduleGroupPropertiesList()
        {
            return ServerWithScheduleGroupPropertiesDAL.Instance.GetServerWithScheduleGroupPropertiesList();
        }

        /// <summary>
        /// Returns null when the server has no capability XML. It returns an empty set when XML
        /// exists but no capability is enabled.
        /// </summary>
        public static HashSet<string> GetUpdateTypesSupportedByServer(int serverId)
        {
            string xml = ServerDAL.Instance.GetXMLUpdateTypesByServerId(serverId);
            if (string.IsNullOrEmpty(xml))
                return null;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            XmlNodeList capabilities = doc.SelectNodes("*/Capability");

            HashSet<string> capabilityNames = new HashSet<string>();
            for (int i = 0; i < capabilities.Count; i++)
            {
                // Only the exact, case-sensitive value "yes" enables a capability. A Capability
                // element with no value or name attribute throws NullReferenceException.
                if (capabilities[i].Attributes["value"].Value == "yes")
                {
                    // The HashSet drops a name listed twice, so each capability appears once.
                    capabilityNames.Add(capabilities[i].Attributes["name"].Value);
                }
            }

            return capabilityNames;
        }

        public static List<Server> GetServerList()
        {
            return ServerDAL.Instance.GetServerList();
        }

        public static EDBResult SetEffectiveDDDate(List<serverPolicyPair> serverPolicyPairs, DateTime date)
        {
            return ServerDAL.Instance.SetEffectiveDDDate(serverPolicyPairs, date);
        }

        public static string GetMasterApplicationServerHostName()
        {
            return ServerDAL.Instance.GetMasterApplicationServerHostName();
        }
    }
}
