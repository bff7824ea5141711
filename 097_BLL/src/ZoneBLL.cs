/*
 * Converts zones between the Zone data contract and ZoneEntity, and forwards create, update,
 * delete and query calls to the ZoneDAL singleton, mapping the results back to contracts. Both
 * single-item mappers turn null into null. The list mappers map element by element, so a null
 * element stays null, but the list itself must not be null. The file also limits the zone
 * enforcement level read from configuration to a fixed set of values, and picks the deepest
 * primary zones of a given type for a client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppServer.DataContracts;
using DAL;
using Entities;
using Entities.Zone;
using Common;
using Common.Enums;

namespace BLL
{
    public class ZoneBLL
    {
        /// <summary>
        /// Children information is not part of the contract-to-entity copy, so ChildrenCount is
        /// left unset here.
        /// </summary>
        public static ZoneEntity MapDataContractToEntity(AppServer.DataContracts.Zone zone)
        {
            if (zone != null)
            {
                ZoneEntity entity = new ZoneEntity();
                entity.ID = zone.ID;
                entity.Name = zone.Name;
                entity.FqName = zone.FqName;
                entity.Desc = zone.Description;
                entity.TypeID = zone.TypeId;
                entity.ParentID = zone.ParentId;
                entity.SuccessThreshold = zone.SuccessThreshold;
                return entity;
            }
            else
            {
                return null;
            }
        }

        public static AppServer.DataContracts.Zone MapEntitytoDataContract(ZoneEntity entity)
        {
            if (entity != null)
            {
                // hasChildren comes only from the count: 0 gives false, and 3 gives true.
                var hasChildren = entity.ChildrenCount > 0;
                return new AppServer.DataContracts.Zone(entity.ID, entity.Name, entity.Desc, entity.FqName, entity.ParentID, entity.TypeID, hasChildren, entity.UserZoneAssignmentType, entity.SuccessThreshold);
            }
            else
            {
                return null;
            }
        }

        public static List<ZoneEntity> MapDataContractsToEntities(List<AppServer.DataContracts.Zone> list)
        {
            List<ZoneEntity> nList = new List<ZoneEntity>();

            foreach (AppServer.DataContracts.Zone zone in list)
            {
                nList.Add(MapDataContractToEntity(zone));
            }

            return nList;
        }

        public static List<AppServer.DataContracts.Zone> MapEntitiesToDataContracts(List<ZoneEntity> list)
        {
            List<AppServer.DataContracts.Zone> nList = new List<AppServer.DataContracts.Zone>();

            foreach (ZoneEntity entity in list)
            {
                nList.Add(MapEntitytoDataContract(entity));
            }

            return nList;
        }

        /// <summary>
        /// zone must not be null, because the ID the DAL assigns to the entity is written back into
        /// the caller's contract through ref. The DAL's result code is returned unchanged.
        /// </summary>
        public static EDBResult Add(ref AppServer.DataContracts.Zone zone, string userSid)
        {
            ZoneEntity entity = MapDataContractToEntity(zone);
            var result = ZoneDAL.Instance.Add(ref entity, userSid);
            zone.ID = entity.ID;

            return result;
        }
        
        public static void AddZonesRules(int productId, string serverName, string[] tenants)
        {
            ZoneDAL.Instance.AddZonesRules(productId, serverName, tenants);
        }

        public static Dictionary<string, int> AddZones(int serverId, string[] tenants, string userSid)
        {
            return ZoneDAL.Instance.AddZones(serverId, tenants, userSid);
        }

        public static string[] GetTenants(int serverId)
        {
            return ZoneDAL.Instance.GetTenants(serverId);
        }

        public static void Update(AppServer.DataContracts.Zone zone, string userSid)
        {
            ZoneDAL.Instance.Update(MapDataContractToEntity(zone), userSid);
        }

        public static void Delete(int id, string userSid)
        {
            ZoneDAL.Instance.Delete(id, userSid);

        }

        public static List<AppServer.DataContracts.Zone> GetZonesByParent(int parentId)
        {
            List<ZoneEntity> zoneList = ZoneDAL.Instance.GetZonesByParent(parentId);
            return MapEntitiesToDataContracts(zoneList);
        }

        public static List<AppServer.DataContracts.Zone> GetZonesByZoneType(int typeId, bool immediateChildrenOnly)
        {
            List<ZoneEntity> zoneList = ZoneDAL.Instance.GetZonesByZoneType(typeId , immediateChildrenOnly);
            return MapEntitiesToDataContracts(zoneList);

        }
        public static Dictionary<string, int> GetClientCountZonesByZoneType(int typeId)
        {
            return ZoneDAL.Instance.GetClientCountZonesByZoneType(typeId);
        }

        public static AppServer.DataContracts.Zone GetZoneById(int id)
        {
            ZoneEntity entity = ZoneDAL.Instance.GetZoneById(id);
            return MapEntitytoDataContract(entity);
        }

        public static AppServer.DataContracts.Zone GetZoneByName(string fqName)
        {
            ZoneEntity entity = ZoneDAL.Instance.GetZoneByName(fqName);
            return MapEntitytoDataContract(entity);
        }

        public static List<AppServer.DataContracts.Zone> GetZonesByRuleId(int id)
        {
            List<ZoneEntity> zoneList = ZoneDAL.Instance.GetZonesByRuleId(id);
            return MapEntitiesToDataContracts(zoneList);
        }

        public static List<AppServer.DataContracts.Zone> SearchZones(string filter, int zoneTypeID)
        {
            // The DAL receives the value produced by Utils.FormatForSqlLike, not the caller's raw
            // filter.
            filter = Utils.FormatForSqlLike(filter);
            List<ZoneEntity> zoneList = ZoneDAL.Instance.SearchZones(filter, zoneTypeID);
            return MapEntitiesToDataContracts(zoneList);
        }

        public static void SetZoneEnforcementLevel(string level)
        {
           ZoneDAL.Instance.SetZoneEnforcementLevel(level);
        }

        public static string GetZoneEnforcementLevel()
        {
            // Only the four levels listed below pass through. Any other value, including null,
            // which a string switch sends to default, is returned as an empty string.
            string zonelevel = ConfigParamBLL.GetConfigParam("ZoneEnforcement", false);

            switch (zonelevel)
            {
                case "Operators and Standard Users":
                case "No Users":
                case "Standard Users Only":
                case "Restricted Users Only":
                    break;
                default:
                    zonelevel = "";
                    break;
            }

            return zonelevel;
        }

        /// <summary>
        /// Depth is the number of backslash-separated segments of FqName: "Europe" is 1 and
        /// "Europe\UK" is 2. For zones "Europe", "Europe\UK" and "Europe\FR", the method returns UK
        /// and FR, and ties at the deepest level are all kept.
        /// </summary>
        public static List<ZoneEntity> GetChildZonesByZoneTypeAndClient(int zonetypeId, int clientId)
        {
            // Find the primary Zones that match the zone type and are assigned to the client
            // In the case of multiple we return the lowest in the hierarchy.
            int maxDepth = 0;
            // Split always yields at least one segment, so with maxDepth starting at 0 the first
            // zone is always taken. If there are no primary zones, the result is an empty list.
            List<ZoneEntity> candidateZones = new List<ZoneEntity>();
            List <ZoneEntity> primaryZones = ZoneDAL.Instance.GetPrimaryZonesByZoneTypeAndClient(zonetypeId, clientId);
            foreach (ZoneEntity zone in primaryZones)
            {
                int thisDepth = zone.FqName.Split('\\').Count();
                if (thisDepth > maxDepth)
                {
                    // A deeper zone replaces the whole candidate list; a zone at the same depth is
                    // appended to it.
                    candidateZones = new List<ZoneEntity> { zone };
                    maxDepth = thisDepth;
                }else if(thisDepth == maxDepth)
                {
                    candidateZones.Add(zone);
                }
            }
            return candidateZones;
        }

        public static List<int> GetZonesBySid(string sid)
        {
            return ZoneDAL.Instance.GetZonesBySid(sid);
        }
    }
}
