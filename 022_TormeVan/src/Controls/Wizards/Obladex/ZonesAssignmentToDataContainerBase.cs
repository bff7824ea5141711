/*
 * Holds the shared state and logic for a wizard step that assigns zones to an object named by a
 * string ID. The constructor creates a ZoneDataSource, then loads zone types and zones from the
 * server client. It drops the "VMware" type, and when ExcludeAssetZones is true it also drops the
 * "Asset" type and zones whose full name starts with "Asset\". Both lists are sorted by name and
 * pushed into the data source. FilterZone reloads the zones with a wildcard pattern and a type ID.
 * Derived classes create the assigned-zone list. The selection methods add to or remove from it,
 * and two tree-walk helpers collect ancestor or descendant IDs from the data source maps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.Web.UI.WebControls;

using AppServer.DataContracts;

using TormeVan.PelroRix;
using TormeVan.CommonUI;
using Resources;

namespace TormeVan.Controls.Wizards.Obladex
{
    public abstract class ZonesAssignmentToDataContainerBase : IZonesAssignmentDataContainer 
    {
        /// <summary>
        /// Passed to SearchZones. In FilterZone, 0 stands for every loaded zone type.
        /// </summary>
        protected int _selectedZoneTypeID;
        protected string _filterString;
        protected string _objectId;
        /// <summary>
        /// When true, a zone whose parent is already assigned is recorded as Intermediate rather
        /// than Checked.
        /// </summary>
        protected bool _parentIncludesChildren;
        protected Dictionary<int, ZoneType> _zoneTypes;
        protected Dictionary<int, Zone> _zones;
        protected List<AssignedItem> _assignedZones;
        protected List<AssignedItem> _assignedOriginalZones;
        protected ZoneDataSource _zoneDataSource;

        /// <summary>
        /// Read by LoadZoneTypes and LoadZones during the base constructor, before any derived
        /// constructor body runs. Overrides must therefore not depend on fields that the derived
        /// constructor sets.
        /// </summary>
        protected abstract bool ExcludeAssetZones
        {
            get;
        }

        public abstract bool TreeNodeCheckChanged(TreeNodeEventArgs e);

        public virtual string AssignedTo
        {
            get
            {
                return _objectId;
            }
        }

        public virtual string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public virtual string AssignedZonesHeader
        {
            get
            {
                return string.Empty;
            }
        }

        public Dictionary<int, ZoneType> ZoneTypes
        {
            get
            {
                return _zoneTypes;
            }
        }
        
        public Dictionary<int, Zone> Zones
        {
            get
            {
                return _zones;
            }
        }
        
        public List<AssignedItem> AssignedZones
        {
            get
            {
                return _assignedZones;
            }
        }

        public virtual bool EnableAllSelected
        {
            get
            {
                return true;
            }
        }
        
        public Dictionary<string, AssignedItem[]> AssignedItems { get; set; }

        public ZoneDataSource ZoneDataSource
        {
            get
            {
                return _zoneDataSource;
            }
        }

        /// <summary>
        /// The data source must exist before the loads push data into it. LoadZoneTypes must run
        /// before LoadZones because it chooses the _selectedZoneTypeID that the zone search uses.
        /// _assignedZones stays null until the derived class sets it.
        /// </summary>
        public ZonesAssignmentToDataContainerBase(string objectId)
        {
            _selectedZoneTypeID = 0;
            _filterString = string.Empty;
            _objectId = objectId;
            _zoneDataSource = new ZoneDataSource();
            LoadZoneTypes();
            LoadZones();
        }

        protected void LoadZoneTypes()
        {
            var zoneTypes = ClientExecutorHolder.Holder.Client.GetZoneTypes();

            // The first zone type returned by the server that this page shows becomes the initial
            // search type.
            if (zoneTypes.Length > 0)
            {
                // Uses the server's order, not the name order applied below. For example, types
                // VMware(1), Asset(2), Site(3) with ExcludeAssetZones true give 3. If every type
                // is excluded, FirstOrDefault gives 0.
                _selectedZoneTypeID = zoneTypes
                    .Where(z => z.Name != "VMware" && !(ExcludeAssetZones && z.Name == "Asset"))
                    .Select(z => z.ID)
                    .FirstOrDefault();
            }

            List<ZoneType> exclAssetAndVMwareZoneTypes;
            if (ExcludeAssetZones)
            {
                exclAssetAndVMwareZoneTypes = zoneTypes.Where(z => z.Name != "Asset").ToList();
            }
            else
            {
                exclAssetAndVMwareZoneTypes = zoneTypes.ToList();
            }

            exclAssetAndVMwareZoneTypes = exclAssetAndVMwareZoneTypes.Where(z => z.Name != "VMware").ToList(); // !Remove VMware from New or Edit page zone type filter.

            // Sorted so the list given to the data source is alphabetical. ToDictionary throws if
            // two types share an ID.
            exclAssetAndVMwareZoneTypes = exclAssetAndVMwareZoneTypes.OrderBy(x => x.Name).ToList();

            _zoneTypes = exclAssetAndVMwareZoneTypes.ToDictionary(item => item.ID);

            _zoneDataSource.SetZoneTypes(exclAssetAndVMwareZoneTypes);
        }

        protected void LoadZones()
        {
            // The first load uses the empty filter from the constructor and the type chosen in
            // LoadZoneTypes.
            var zones = ClientExecutorHolder.Holder.Client.SearchZones(_filterString, _selectedZoneTypeID);

            List<Zone> exclAssetZones;
            if (ExcludeAssetZones)
            {
                // The trailing backslash means only zones inside the Asset tree are dropped, not
                // names that merely begin with "Asset".
                exclAssetZones = zones.Where(z => !z.FqName.StartsWith(@"Asset\")).ToList(); //System and VMware zones should be okay to assign
            }
            else
            {
                exclAssetZones = zones.ToList();
            }

            exclAssetZones = exclAssetZones.OrderBy(x => x.Name).ToList();

            // The base keeps its own map for Zones, and SetZones fills the data source's separate
            // map and child index from the same filtered list.
            _zones = exclAssetZones.ToDictionary(item => item.ID);

            _zoneDataSource.SetZones(exclAssetZones);
        }

        /// <summary>
        /// filterString must not be null, because Trim is called on it. A plain term is wrapped in
        /// wildcards: "abc" becomes "*abc*". A term ending in "*" without a leading backslash gets
        /// "*\" in front: "abc*" becomes "*\abc*". A term like "*abc" passes unchanged.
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

            // Only the data source's types change, and _zoneTypes keeps them all, so a later call
            // with 0 restores the full list. A nonzero ID must be a loaded type, or the indexer
            // throws.
            var zoneTypes = _selectedZoneTypeID == 0 ?
                _zoneTypes.Values.ToList() : new List<ZoneType> { _zoneTypes[_selectedZoneTypeID] };

            _zoneDataSource.SetZoneTypes(zoneTypes);

            // Runs after SetZoneTypes so the child index is rebuilt from the new search results.
            LoadZones();
        }

        protected virtual void SelectZone(int zoneId)
        {
            // Skips IDs that are not among the currently loaded zones, for example ones hidden by
            // the filter.
            if (Zones.ContainsKey(zoneId))
            {
                AssignZone(zoneId);
            }
        }

        public void SelectZones(List<int> zoneIds, bool isSelected)
        {
            if (isSelected)
            {
                foreach (var item in zoneIds)
                {
                    SelectZone(item);
                }
            }
            else
            {
                RemoveZonesById(zoneIds);
            }
        }

        /// <summary>
        /// A new ID is added as Checked, or as Intermediate when parents include children and the
        /// parent is already assigned. An ID that is already assigned can only be raised to
        /// Intermediate; it is never lowered back to Checked. When SelectZones gets a parent before
        /// its children, as GetAllChildZonesFromZoneID returns them, selecting zone 5 with child 8
        /// adds 5 as Checked and then 8 as Intermediate.
        /// </summary>
        protected void AssignZone(int zoneId)
        {
            var item = AssignedZones.Find(z => z.Id == zoneId);
            if (item == null)
            {
                // Single needs the ID in Zones, which SelectZone checks before calling.
                var assignedZone = Zones.Single(i => i.Key == zoneId).Value;

                ECheckedState checkState = ECheckedState.Checked;

                if (_parentIncludesChildren)
                {
                    if (assignedZone.ParentId != null && AssignedZones.Any(z => z.Id == assignedZone.ParentId.Value))
                    {
                        checkState = ECheckedState.Intermediate;
                    }
                }

                AssignedZones.Add(new AssignedItem
                {
                    Id = zoneId,
                    ParentId = assignedZone.ParentId,
                    Name = assignedZone.FqName,
                    checkedState = checkState
                });
                return;
            }

            if (_parentIncludesChildren)
            {
                if (item.ParentId != null && AssignedZones.Any(z => z.Id == item.ParentId.Value))
                {
                    item.checkedState = ECheckedState.Intermediate;
                }
            }
        }

        /// <summary>
        /// Only zones in the current search results are considered, so assignments of filtered-out
        /// zones of this type stay.
        /// </summary>
        protected void ClearChildZones(int zoneTypeId)
        {
            var idsToRemove = Zones.Where(z => z.Value.TypeId == zoneTypeId).Select(zone => zone.Key).ToList();
            RemoveZonesById(idsToRemove);
        }

        /// <summary>
        /// A null sequence does nothing, and unassigned IDs are skipped. Single relies on
        /// AssignZone never adding an ID twice.
        /// </summary>
        private void RemoveZonesById(IEnumerable<int> ids)
        {
            if (ids == null)
            {
                return;
            }
            
            foreach (var id in ids)
            {
                var zoneId = id;
                if (AssignedZones.Any(z => z.Id == zoneId))
                {
                    AssignedZones.Remove(AssignedZones.Single(z => z.Id == zoneId));
                }
            }
        }

        /// <summary>
        /// Empty hook for derived classes.
        /// </summary>
        public virtual void SaveChanges(PropertiesSelectedList container)
        {
            
        }
                
        public virtual void OnRunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
        }

        /// <summary>
        /// Returns the starting ID followed by its ancestors, nearest first. For example, 9 with
        /// parent 4, whose parent 1 has no parent, gives [9, 4, 1]. If an ID is missing from the
        /// loaded zones, the walk stops and that ID stays in the list. A chain longer than 100
        /// steps, such as a parent loop, is logged and throws.
        /// </summary>
        protected List<int> GetAllParentZonesFromZoneID(int zoneID)
        {
            const string badZoneMessageText = "Failed to assign zone. ";

            List<int> allParents = new List<int>();
            allParents.Add(zoneID);
            int currentZoneID = zoneID;

            int maxDepth = 100;
            for (int i = 0; i < maxDepth; i++)
            {
                if (!(this.ZoneDataSource.Zones.ContainsKey(currentZoneID)))
                { //this zone is no longer valid, but we still need to assign the valid zones found so far
                    return allParents;
                }

                Zone currentZone = this.ZoneDataSource.Zones[currentZoneID];

                if (currentZone.ParentId == null)
                { //no more parent zones above this zone, we are finished
                    return allParents;
                }

                allParents.Add(currentZone.ParentId.Value);
                currentZoneID = currentZone.ParentId.Value;
            }

            String failureMessage = string.Format("{0}Exceeded max tree depth for zone {1}", badZoneMessageText, zoneID.ToString());
            global::Common.Log.Error(failureMessage);
            throw new ApplicationException(failureMessage);
        }

        private struct ZoneNode //stores a zone ID and the zone level of that zone
        {
            public int zoneID;
            public int zoneLevel;

            public ZoneNode(int id, int level)
            {
                zoneID = id;
                zoneLevel = level;
            }
        };

        /// <summary>
        /// Walks breadth-first through the data source's child index and returns the starting ID
        /// plus all its descendants in level order. For example, 5 with children 8 and 9, where 8
        /// has child 12, gives [5, 8, 9, 12]. Only zones from the current search are found.
        /// Dequeuing a node 100 levels down logs and throws.
        /// </summary>
        protected List<int> GetAllChildZonesFromZoneID(int zoneID)
        {
            const string badZoneMessageText = "Failed to unassign zone. ";
            const int MAX_DEPTH = 100;

            List<int> allChildren = new List<int>();

            Queue<ZoneNode> queue = new Queue<ZoneNode>(10);
            ZoneNode startNode = new ZoneNode(zoneID, 0);
            queue.Enqueue(startNode);

            while (queue.Count > 0)
            {
                ZoneNode currentZone = queue.Dequeue();
                if (currentZone.zoneLevel >= MAX_DEPTH)
                {
                    string failureMessage = string.Format("{0}Exceeded max tree depth for zone {1}", badZoneMessageText, zoneID.ToString());
                    global::Common.Log.Error(failureMessage);
                    throw new ApplicationException(failureMessage);
                }

                allChildren.Add(currentZone.zoneID); //Breadth-first search
                // Must match the "Zone" + ID keys that ZoneDataSource.SetZones builds from the
                // Zone class name.
                String currentZoneChildKey = "Zone" + currentZone.zoneID.ToString();
                if (this.ZoneDataSource.ChildRefs.ContainsKey(currentZoneChildKey))
                {
                    foreach (int childZoneID in this.ZoneDataSource.ChildRefs[currentZoneChildKey])
                    {
                        queue.Enqueue(new ZoneNode(childZoneID, (currentZone.zoneLevel + 1))); //all child zones are one level below parent zone
                    }
                }
            }

            return allChildren;
        }

    }
}
