/*
 * Serves client queries to the service layer. Each query asks the ClientDAL singleton for
 * ClientEntity records and converts each one through MapEntityToDataContract, keeping the DAL's
 * order. GetClientsByFqZone also wraps its list in a ClientList and returns it as an XML string
 * inside ClientListSerialized. GetItemsAssignedToClients collects, for each EAssignItemType value,
 * what AssignedItemBLL reports for a set of clients. SaveItemsAssignedToClients calls it first to
 * capture the state before saving, so that afterwards it can write audit entries for zone
 * assignments. Every member is static and nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Xml.Serialization;
using AppServer.DataContracts;
using Entities;
using Entities.Zone;
using Common;
using Common.Enums;

namespace BLL
{
    public class ClientBLL
    {
        public static AppServer.DataContracts.Client GetClientById(int id)
        {
            ClientEntity entity = DAL.ClientDAL.Instance.GetClientById(id);
            return MapEntityToDataContract(entity);
        }

        /// <summary>
        /// The names go to the DAL unchanged. The returned list is always a new one, and it is
        /// empty when the DAL finds no matches.
        /// </summary>
        public static List<AppServer.DataContracts.Client> GetClientsByClientNames(string[] clientNames)
        {
            List<AppServer.DataContracts.Client> clientList = new List<AppServer.DataContracts.Client>();
            List<ClientEntity> clients = DAL.ClientDAL.Instance.GetClientsByClientNames(clientNames);

            foreach (ClientEntity entity in clients)
            {
                clientList.Add(MapEntityToDataContract(entity));
            }

            return clientList;
        }

        /// <summary>
        /// The ids arrive as strings and are handed to the DAL as they are, with no parsing in this
        /// layer.
        /// </summary>
        public static List<AppServer.DataContracts.Client> GetClientsByClientIds(string[] clientIds)
        {
            List<AppServer.DataContracts.Client> clientList = new List<AppServer.DataContracts.Client>();
            List<ClientEntity> clients = DAL.ClientDAL.Instance.GetClientsByClientIds(clientIds);

            foreach (ClientEntity entity in clients)
            {
                clientList.Add(MapEntityToDataContract(entity));
            }

            return clientList;

        }


        public static List<AppServer.DataContracts.Client> GetClientsByZoneType(string zoneTypeName)
        {
            List<AppServer.DataContracts.Client> clientList = new List<AppServer.DataContracts.Client>();
            List<ClientEntity> clients = DAL.ClientDAL.Instance.GetClientsByZoneType(zoneTypeName);

            foreach (ClientEntity entity in clients)
            {
                clientList.Add(MapEntityToDataContract(entity));
            }

            return clientList;
        }

        /// <summary>
        /// Unlike the other queries, the result is not a list of contracts but one XML document
        /// held in a string.
        /// </summary>
        public static ClientListSerialized GetClientsByFqZone(string fqZoneName)
        {
            List<AppServer.DataContracts.Client> clientList = new List<AppServer.DataContracts.Client>();
            List<ClientEntity> clients = DAL.ClientDAL.Instance.GetClientsByFqZone(fqZoneName);

            foreach (ClientEntity entity in clients)
            {
                clientList.Add(MapEntityToDataContract(entity));
            }

            ClientList cl = new ClientList();
            cl.Clients = clientList;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ClientList));
            // XmlSerializer takes the encoding for its XML declaration from the writer, and a
            // StringWriter reports UTF-16, so the declaration names utf-16 even though the result
            // is a .NET string.
            StringWriter stringWriter = new StringWriter();
            xmlSerializer.Serialize(stringWriter, cl);

            ClientListSerialized cls = new ClientListSerialized();
            cls.Clients = stringWriter.ToString();

            return cls;
        }

        public static List<AppServer.DataContracts.Client> GetClientsByNamePatternAndZone(string namePattern, int zoneID, int zoneTypeID)
        {
            List<AppServer.DataContracts.Client> clientList = new List<AppServer.DataContracts.Client>();
            List<ClientEntity> clients = DAL.ClientDAL.Instance.GetClientsByNamePatternAndZone(namePattern, zoneID, zoneTypeID);

            foreach (ClientEntity entity in clients)
            {
                clientList.Add(MapEntityToDataContract(entity));
            }

            return clientList;
        }
        public static List<AppServer.DataContracts.Client> GetClientsByPriceListId(int priceListId)
        {
            List<AppServer.DataContracts.Client> clientList = new List<AppServer.DataContracts.Client>();
            List<ClientEntity> clients = DAL.ClientDAL.Instance.GetClientsByPriceListId(priceListId);

            foreach (ClientEntity entity in clients)
            {
                clientList.Add(MapEntityToDataContract(entity));
            }

            return clientList;
        }
        public static List<AppServer.DataContracts.Client> GetClientsNotAssignedToPriceLists(string clientNamePattern)
        {
            List<AppServer.DataContracts.Client> clientList = new List<AppServer.DataContracts.Client>();
            List<ClientEntity> clients = DAL.ClientDAL.Instance.GetClientsNotAssignedToPriceLists(clientNamePattern);

            foreach (ClientEntity entity in clients)
            {
                clientList.Add(MapEntityToDataContract(entity));
            }

            return clientList;
        }
        public static List<AppServer.DataContracts.Client> GetAssignedClientsBySLAProfile(int nSLAProfileId)
        {
            List<AppServer.DataContracts.Client> clientList = new List<AppServer.DataContracts.Client>();
            List<ClientEntity> clients = DAL.ClientDAL.Instance.GetAssignedClientsBySLAProfile(nSLAProfileId);

            foreach (ClientEntity entity in clients)
            {
                clientList.Add(MapEntityToDataContract(entity));
            }

            return clientList;
        }
        public static List<AppServer.DataContracts.Client> GetClientsNotAssignedToSLA(string clientNamePattern)
        {
            List<AppServer.DataContracts.Client> clientList = new List<AppServer.DataContracts.Client>();
            List<ClientEntity> clients = DAL.ClientDAL.Instance.GetClientsNotAssignedToSLA(clientNamePattern);

            foreach (ClientEntity entity in clients)
            {
                clientList.Add(MapEntityToDataContract(entity));
            }

            return clientList;
        }
        /// <summary>
        /// The dictionary has one key per EAssignItemType value, and the key is the enum name,
        /// which is what SaveItemsAssignedToClients looks up by. The visibility flag and the
        /// security context are passed through to AssignedItemBLL unchanged for every item type.
        /// </summary>
        public static Dictionary<string, List<AssignedItem>> GetItemsAssignedToClients(int[] clientIds, bool unzonedClientsVisible, WindowsIdentity securityContext)
        {
            Dictionary<string, List<AssignedItem>> itemsAssignedToClients = new Dictionary<string, List<AssignedItem>>();

            foreach (EAssignItemType type in Enum.GetValues(typeof(EAssignItemType)))
            {
                itemsAssignedToClients.Add(type.ToString(), AssignedItemBLL.GetItemsAssignedToClients(type, clientIds, unzonedClientsVisible, securityContext));
            }

            return itemsAssignedToClients;
        }

        /// <summary>
        /// assignedItems and unassignedItems must contain the key "Zones", because the audit loop
        /// indexes them by that name. Only the Zones item type produces audit entries; the other
        /// types are saved without any.
        /// </summary>
        public static void SaveItemsAssignedToClients(int[] clientIds, Dictionary<string, List<AssignedItem>> assignedItems, Dictionary<string, List<AssignedItem>> unassignedItems, string userSid)
        {
            // Get the items currently assigned to the clients
            var oldItemsAssignedToClient = GetItemsAssignedToClients(clientIds, true, null);

            // The snapshot above must be taken before this save, because afterwards it would
            // already contain the newly assigned items and no additions would be detected.
            AssignedItemBLL.SaveItemsAssignedToClients(clientIds, assignedItems, unassignedItems);

            // Audit entries are written on pool threads, but the method blocks until every task
            // finishes, so callers see the audit done on return. GetResult rethrows the first task
            // exception unwrapped.
            var auditLogTasks = new List<Task>();
            foreach (int clientId in clientIds)
            {
                foreach (var itemType in Enum.GetNames(typeof(EAssignItemType)))
                {
                    switch (itemType)
                    {
                        case nameof(EAssignItemType.Zones):
                            var changesAdd = new List<AuditLogChange>();
                            // The snapshot covers all the given clients together. A zone counts as
                            // newly added only if none of the clients had it before. Example:
                            // clients 5 and 7, old zones {2}, assigned zones {2, 3}: each client
                            // gets one Add entry listing client id and zone 3.
                            var oldItemIds = oldItemsAssignedToClient[itemType].Select(it => it.Id).ToList();
                            foreach (var item in assignedItems[itemType])
                            {
                                if (!oldItemIds.Contains(item.Id))
                                {
                                    // Each new zone adds a pair of changes: the client id and the
                                    // zone id. The fourth argument is null for additions.
                                    changesAdd.Add(new AuditLogChange("dbo.backupclientzone.client_id", "Client ID", clientId.ToString(), null));
                                    changesAdd.Add(new AuditLogChange("dbo.backupclientzone.zone_id", "Zone ID", item.Id.ToString(), null));
                                }
                            }
                            if (changesAdd.Any())
                            {
                                // changesAdd and changesDelete are declared inside the loop, so
                                // each task captures its own lists and its own client id.
                                auditLogTasks.Add(System.Threading.Tasks.Task.Run(() => AuditLogBLL.AddAuditLogEntry(userSid: userSid, actionType: EAuditLogActionType.Add, entityType: EAuditLogEntityType.Client, entityId: clientId, auditLogChanges: changesAdd)));
                            }

                            var changesDelete = new List<AuditLogChange>();
                            // Deletions are not checked against the snapshot: every item in the
                            // unassigned list is logged for every client. The fourth argument
                            // repeats the third value.
                            foreach (var item in unassignedItems[itemType])
                            {
                                changesDelete.Add(new AuditLogChange("dbo.backupclientzone.client_id", "Client ID", clientId.ToString(), clientId.ToString()));
                                changesDelete.Add(new AuditLogChange("dbo.backupclientzone.zone_id", "Zone ID", item.Id.ToString(), item.Id.ToString()));
                            }
                            if (changesDelete.Any())
                            {
                                auditLogTasks.Add(System.Threading.Tasks.Task.Run(() => AuditLogBLL.AddAuditLogEntry(userSid: userSid, actionType: EAuditLogActionType.Delete, entityType: EAuditLogEntityType.Client, entityId: clientId, auditLogChanges: changesDelete)));
                            }
                            break;
                    }
                }
            }
            // wait for audit log tasks to complete
            System.Threading.Tasks.Task.WhenAll(auditLogTasks).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Name comes from ClientFqName. A null FqZoneName becomes an empty string; every other
        /// field is copied as is.
        /// </summary>
        private static AppServer.DataContracts.Client MapEntityToDataContract(ClientEntity entity)
        {
            Client theclient = new Client();
            theclient.ID = entity.ID;
            theclient.Name = entity.ClientFqName;
            theclient.FqZoneName = entity.FqZoneName == null ? string.Empty : entity.FqZoneName;
            theclient.Server = entity.FqServerName;
            theclient.ServerId = entity.ServerId;
            theclient.LastJobDatetime = entity.LastJobDatetime;
            theclient.PriceListId = entity.PriceListId;
            theclient.PriceListName = entity.PriceListName;
            theclient.SlaProfileId = entity.SlaProfileId;
            theclient.SlaProfileName = entity.SlaProfileName;
            return theclient;
        }
    }
}
