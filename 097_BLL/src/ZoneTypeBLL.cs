/*
 * Maps ZoneType contracts to ZoneTypeEntity and passes create, update and delete calls to the
 * ZoneTypeDAL singleton. Reads come back as contracts, with the has-children flag computed from
 * ChildrenCount greater than zero. AddorUpdateAll sends the type together with zones to insert,
 * zones to edit and zone ids to delete in a single DAL call, with the zone lists converted by
 * ZoneBLL.
 */
using System.Collections.Generic;
using AppServer.DataContracts;
using DAL;
using Entities;
using Entities.Zone;

namespace BLL
{
    public class ZoneTypeBLL
    {
        /// <summary>
        /// The contract is read without a null check, and ChildrenCount is not set on the entity.
        /// </summary>
        static ZoneTypeEntity MapDataContractToEntity(AppServer.DataContracts.ZoneType type)
        {
            ZoneTypeEntity entity = new ZoneTypeEntity();
            entity.ID = type.ID;
            entity.Name = type.Name;
            entity.Description = type.Description;
            entity.MaxDepth = type.MaxDepth;
            entity.Cardinality = type.Cardinality;
            return entity;
        }

        static AppServer.DataContracts.ZoneType MapEntityToDataContract(ZoneTypeEntity entity)
        {
            return new AppServer.DataContracts.ZoneType(entity.ID, entity.MaxDepth, entity.Cardinality, entity.Name, entity.Description, entity.ChildrenCount>0?true:false);
        }

        public static void Add(AppServer.DataContracts.ZoneType type, string userSid)
        {
            ZoneTypeDAL.Instance.Add(MapDataContractToEntity(type), userSid);
        }

        public static void AddorUpdateAll(AppServer.DataContracts.ZoneType type, List<AppServer.DataContracts.Zone> zonesToInsert, List<AppServer.DataContracts.Zone> zonesToEdit, List<int> zonesToDelete, string userSid)
        {
            // All three lists must be non-null: the two zone lists are enumerated by ZoneBLL, and
            // zonesToDelete is passed on as plain ids.
            ZoneTypeDAL.Instance.AddorUpdateAll(MapDataContractToEntity(type), ZoneBLL.MapDataContractsToEntities(zonesToInsert), ZoneBLL.MapDataContractsToEntities(zonesToEdit), zonesToDelete, userSid);
        }

        public static void Update(AppServer.DataContracts.ZoneType type, string userName)
        {
            ZoneTypeDAL.Instance.Update(MapDataContractToEntity(type), userName);
        }

        public static void Delete(int id, string userSid)
        {
            ZoneTypeDAL.Instance.Delete(id, userSid);
        }

        public static List<AppServer.DataContracts.ZoneType> GetZoneTypes()
        {
            List<AppServer.DataContracts.ZoneType> typeList = new List<AppServer.DataContracts.ZoneType>();

            List<ZoneTypeEntity> types = ZoneTypeDAL.Instance.GetZoneTypes();

            foreach (ZoneTypeEntity entity in types)
            {
                // This builds each contract the same way MapEntityToDataContract does, including
                // the ChildrenCount greater-than-zero test.
                typeList.Add(new AppServer.DataContracts.ZoneType(entity.ID, entity.MaxDepth, entity.Cardinality, entity.Name, entity.Description, entity.ChildrenCount > 0 ? true : false));
            }

            return typeList;
        }

        public static AppServer.DataContracts.ZoneType GetZoneTypeById(int id)
        {
            ZoneTypeEntity entity = ZoneTypeDAL.Instance.GetZoneTypeById(id);
            return MapEntityToDataContract(entity);

        }

        public static AppServer.DataContracts.ZoneType GetZoneTypeByName(string name)
        {
            ZoneTypeEntity entity = ZoneTypeDAL.Instance.GetZoneTypeByName(name);
            return MapEntityToDataContract(entity);

        }
    }
}
