/*
 * Keeps the zone types, the zone list and the set of assigned zones behind a zone-assignment
 * wizard, and feeds type and zone lists to a ZoneDataSource. The constructor loads types first,
 * because the first usable type ID picks which zones the server search returns. FilterZone changes
 * the filter and type, then reloads zones. Selection goes through SelectZones, AssignZone and
 * RemoveZonesById, which all edit _assignedZones. A subclass must create that list, and it decides
 * whether a zone under an assigned parent is marked Intermediate. The two tree walks read the data
 * source, not the filtered dictionaries.
 */
namespace TormeVan.Controls.Wizards
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Web.UI.WebControls;

   using global::Common;

   using AppServer.DataContracts;

   using TormeVan.CommonUI;
   using TormeVan.PelroRix;

   public abstract class ZonesAssignmentToDataContainerBase : IZonesAssignmentDataContainer
   {
      #region Members

      protected int _selectedZoneTypeID;
      protected string _filterString;
      protected string _objectId;
      /// <summary>
      /// When true, a zone whose parent is already assigned is stored as Intermediate instead of
      /// Checked.
      /// </summary>
      protected bool _parentIncludesChildren;

      protected Dictionary<int, ZoneType> _zoneTypes;
      protected Dictionary<int, Zone> _zones;

      /// <summary>
      /// Not created here; a subclass must set it before any select or remove call.
      /// </summary>
      protected List<AssignedItem> _assignedZones;
      protected List<AssignedItem> _assignedOriginalZones;

      protected ZoneDataSource _zoneDataSource;

      #endregion

      #region Abstract

      /// <summary>
      /// Read during base construction, before the subclass constructor body runs, so an override
      /// must not depend on subclass fields.
      /// </summary>
      protected abstract bool ExcludeAssetZones { get; }
      public abstract bool TreeNodeCheckChanged(TreeNodeEventArgs e);

      #endregion

      #region Virtuals

      public virtual string AssignedTo
      {
         get { return _objectId; }
      }

      public virtual string Description
      {
         get { return string.Empty; }
      }

      public virtual string AssignedZonesHeader
      {
         get { return string.Empty; }
      }

      public virtual bool EnableAllSelected
      {
         get { return true; }
      }

      #endregion

      #region Properties

      public Dictionary<int, ZoneType> ZoneTypes
      {
         get { return _zoneTypes; }
      }

      public Dictionary<int, Zone> Zones
      {
         get { return _zones; }
      }

      public List<AssignedItem> AssignedZones
      {
         get { return _assignedZones; }
      }

      public Dictionary<string, AssignedItem[]> AssignedItems { get; set; }

      public ZoneDataSource ZoneDataSource
      {
         get { return _zoneDataSource; }
      }

      #endregion

      #region Constructors

      public ZonesAssignmentToDataContainerBase(string objectId)
      {
         _selectedZoneTypeID = 0;
         _filterString = string.Empty;
         _objectId = objectId;
         _zoneDataSource = new ZoneDataSource();

         LoadZoneTypes();
         LoadZones();
      }

      #endregion

      #region Methods

      /// <summary>
      /// An empty server array leaves the selected type at 0. ToDictionary throws if two types
      /// share an ID.
      /// </summary>
      protected void LoadZoneTypes()
      {
         ZoneType[] allZonesTypesArray = ClientExecutorHolder.Holder.Client.GetZoneTypes();
         List<ZoneType> zoneTypesList;

         if(allZonesTypesArray.Length != 0)
         {
            // The initial type is the first server type that is not excluded below, so it is
            // present in _zoneTypes; if every type is excluded it stays 0.
            _selectedZoneTypeID = allZonesTypesArray
               .Where(z => z.Name != "VMware" && (!ExcludeAssetZones || z.Name != "Asset"))
               .Select(z => z.ID)
               .FirstOrDefault();
         }

         if(ExcludeAssetZones)
         {
            zoneTypesList = allZonesTypesArray.Where(z => z.Name != "Asset").ToList();
         }
         else
         {
            zoneTypesList = allZonesTypesArray.ToList();
         }

         zoneTypesList = zoneTypesList.Where(z => z.Name != "VMware").ToList();
         // Sorting by name sets the order the data source shows; the dictionary key stays the ID.
         zoneTypesList = zoneTypesList.OrderBy(x=>x.Name).ToList();

         _zoneTypes = zoneTypesList.ToDictionary(item => item.ID);
         _zoneDataSource.SetZoneTypes(zoneTypesList);
      }

      protected void LoadZones()
      {
         // Zone ID 0 stands for every type; FilterZone treats it the same way.
         var zonesArray = ClientExecutorHolder.Holder.Client.SearchZones(_filterString, _selectedZoneTypeID);
         List<Zone> zonesList;

         if (ExcludeAssetZones)
         {
            // FqName seems to start with the type name, so this drops zones under the Asset root.
            zonesList = zonesArray.Where(z => !z.FqName.StartsWith("Asset\\")).ToList();
         }
         else
         {
            zonesList = zonesArray.ToList();
         }

         zonesList = zonesList.OrderBy(x=>x.Name).ToList();

         // Replaces the previous dictionary, so SelectZone and ClearChildZones only see zones that
         // match the current filter.
         _zones = zonesList.ToDictionary(item => item.ID);
         _zoneDataSource.SetZones(zonesList);
      }

      /// <summary>
      /// Examples: "web" becomes "*web*", and "web*" becomes "*\web*". A string that starts with
      /// "*" but does not end with it is kept as is.
      /// </summary>
      public virtual void FilterZone(string filterString, int selectedZoneTypeId)
      {
         filterString = filterString.Trim();
         if (!filterString.StartsWith("*") && !filterString.EndsWith("*"))
         {
            filterString = "*" + filterString + "*";
         }
         else if (!filterString.StartsWith("\\") && filterString.EndsWith("*"))
         {
            filterString = "*\\" + filterString;
         }

         _filterString = filterString;
         _selectedZoneTypeID = selectedZoneTypeId;

         List<ZoneType> selectedZoneTypes;
         if (_selectedZoneTypeID == 0)
         {
            selectedZoneTypes = _zoneTypes.Values.ToList();
         }
         else
         {
            selectedZoneTypes = new List<ZoneType>();
            // Throws KeyNotFoundException for an ID that LoadZoneTypes filtered out or never
            // received.
            selectedZoneTypes.Add(_zoneTypes[_selectedZoneTypeID]);
         }

         _zoneDataSource.SetZoneTypes(selectedZoneTypes);

         LoadZones();
      }

      /// <summary>
      /// A zone hidden by the current filter is skipped without error.
      /// </summary>
      protected virtual void SelectZone(int zoneId)
      {
         if(Zones.ContainsKey(zoneId))
         {
            AssignZone(zoneId);
         }
      }

      public void SelectZones(List<int> zoneIds, bool isSelected)
      {
         if (isSelected)
         {
            foreach (var zid in zoneIds)
            {
               SelectZone(zid);
            }
         }
         else
         {
            RemoveZonesById(zoneIds);
         }
      }

      /// <summary>
      /// A zone that is already assigned is not added again; only its state can move to
      /// Intermediate. When SelectZones receives the breadth-first list from
      /// GetAllChildZonesFromZoneID, each parent is added before its children, so every descendant
      /// finds its parent and becomes Intermediate.
      /// </summary>
      protected void AssignZone(int zoneId)
      {
         AssignedItem assignedZone = _assignedZones.Find(z => z.Id == zoneId);
         if (assignedZone == null)
         {
            // Cannot fail here, because SelectZone has already checked the key.
            var z = Zones.Single(i => i.Key == zoneId).Value;
            ECheckedState AssignState = ECheckedState.Checked;
            if (_parentIncludesChildren)
            {
               if (z.ParentId != null && _assignedZones.Any(zz => zz.Id == z.ParentId.Value))
               {
                  AssignState = ECheckedState.Intermediate;
               }
            }
            _assignedZones.Add(new AssignedItem { Id = zoneId, ParentId = z.ParentId, Name = z.FqName, checkedState = AssignState });
         }
         else if (_parentIncludesChildren)
         {
            if (assignedZone.ParentId != null && _assignedZones.Any(zz => zz.Id == assignedZone.ParentId.Value))
            {
               assignedZone.checkedState = ECheckedState.Intermediate;
            }
         }
      }

      /// <summary>
      /// Removes the assigned zones of this type that are in the currently loaded Zones; assigned
      /// zones outside the filter stay.
      /// </summary>
      protected void ClearChildZones(int zoneTypeId)
      {
         var allZoneIdsOfType = Zones
            .Where(z => z.Value.TypeId == zoneTypeId)
            .Select(zone => zone.Key)
            .ToList();

         RemoveZonesById(allZoneIdsOfType);
      }

      /// <summary>
      /// A null sequence does nothing, and IDs that are not assigned are ignored.
      /// </summary>
      private void RemoveZonesById(IEnumerable<int> ids)
      {
         if (ids == null)
            return;
         foreach (var zoneId in ids)
         {
            if(_assignedZones.Any(z => z.Id == zoneId))
            {
               _assignedZones.Remove(_assignedZones.Single(z => z.Id == zoneId));
            }
         }
      }

      /// <summary>
      /// Both hooks do nothing by default; subclasses override them to write assignments back.
      /// </summary>
      public virtual void SaveChanges(PropertiesSelectedList container)
      {
      }

      public virtual void OnRunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
      {
      }

      /// <summary>
      /// Starts with the zone itself and walks up ParentId. Example: 7 with parent 3, where 3 has
      /// no parent, gives [7, 3]. It stops early at a zone missing from the data source, and throws
      /// after 100 steps.
      /// </summary>
      protected List<int> GetAllParentZonesFromZoneID(int zoneID)
      {
         List<int> allParentZoneIds = new List<int>();
         allParentZoneIds.Add(zoneID);

         const int max_level = 100;
         int nodeID = zoneID;
         for (int i = 0; i < max_level; ++i)
         {
            if (!ZoneDataSource.Zones.ContainsKey(nodeID))
            {
               return allParentZoneIds;
            }
            Zone node = ZoneDataSource.Zones[nodeID];
            if (!node.ParentId.HasValue)
            {
               return allParentZoneIds;
            }
            allParentZoneIds.Add(node.ParentId.Value);
            nodeID = node.ParentId.Value;
         }

         string msg = string.Format("Failed to assign zone. Exceeded max tree depth for zone {0}", zoneID.ToString());
         global::Common.Log.Error(msg);
         throw new ApplicationException(msg);
      }

      /// <summary>
      /// Breadth-first from the zone, with the zone listed first. Example: if "Zone5" refers to 8
      /// and 9, the result starts [5, 8, 9], then their children. It throws when a node reaches
      /// depth 100.
      /// </summary>
      protected List<int> GetAllChildZonesFromZoneID(int zoneID)
      {
         List<int> allChildZoneIds = new List<int>();

         const int max_level = 100;
         Queue<ZoneNode> zoneQueue = new Queue<ZoneNode>(10);

         ZoneNode root = new ZoneNode(zoneID, 0);

         zoneQueue.Enqueue(root);

         while (zoneQueue.Count > 0)
         {
            var node = zoneQueue.Dequeue();
            if (node.zoneLevel >= max_level)
            {
               string msg = string.Format("Failed to unassign zone. Exceeded max tree depth for zone {0}", zoneID.ToString());
               global::Common.Log.Error(msg);
               throw new ApplicationException(msg);
            }

            allChildZoneIds.Add(node.zoneID);
            string zoneKey = "Zone" + node.zoneID.ToString();
            if (ZoneDataSource.ChildRefs.ContainsKey(zoneKey))
            {
               foreach (int zid in ZoneDataSource.ChildRefs[zoneKey])
               {
                  zoneQueue.Enqueue(new ZoneNode(zid, node.zoneLevel + 1));
               }
            }
         }

         return allChildZoneIds;
      }

      #endregion

      /// <summary>
      /// Pairs a zone ID with its depth from the starting zone, for the depth limit.
      /// </summary>
      private struct ZoneNode
      {
         public int zoneID;
         public int zoneLevel;

         public ZoneNode(int id, int level)
         {
            zoneID = id;
            zoneLevel = level;
         }
      }
   }
}
