/*
 * Keeps the zone types and zones for the assignment tree in dictionaries keyed by ID and serves
 * them to ASP.NET hierarchical data-bound controls. SetZoneTypes and SetZones replace the
 * contents. SetZones also builds a child index whose keys join the parent's class name and ID:
 * zones without a parent sit under their zone type ("ZoneType" + TypeId), and the others sit under
 * their parent zone ("Zone" + ParentId). GetChildren and GetParent answer tree questions from
 * these maps. Views from GetHierarchicalView hold this object and call back into it.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using AppServer.DataContracts;

namespace TormeVan.Controls.Wizards.Obladex
{
    public class ZoneDataSource : HierarchicalDataSourceControl
    {
        public const string GrayedCheckBoxCssClass = "GrayCheckbox";
        /// <summary>
        /// Keys are the parent's class name followed by its ID. Values are the IDs of child zones
        /// in the order SetZones met them.
        /// </summary>
        protected Dictionary<string, List<int>> _childRefs = new Dictionary<string, List<int>>();
        public Dictionary<string, List<int>> ChildRefs
        {
            get
            {
                return _childRefs;
            }
        }
        
        protected Dictionary<int, ZoneType> _zoneTypes = new Dictionary<int, ZoneType>();
        public Dictionary<int, ZoneType> ZoneTypes
        {
            get
            {
                return _zoneTypes;
            }
        }
        
        protected Dictionary<int, Zone> _zones = new Dictionary<int, Zone>();
        public Dictionary<int, Zone> Zones
        {
            get
            {
                return _zones;
            }
        }

        /// <summary>
        /// Not set here. ZoneHierarchyData.Name looks up each node's ID in it to decide whether to
        /// grey the label.
        /// </summary>
        public Dictionary<int, Zone> DisabledZones { get; set; }

        protected override HierarchicalDataSourceView GetHierarchicalView(string viewPath)
        {
            return new ZoneDataSourceView(viewPath, this);
        }

        protected override ControlCollection CreateControlCollection()
        {
            return new ControlCollection(this);
        }
        
        public void SetZoneTypes(List<ZoneType> zoneTypes)
        {
            // Replaces the previous types. A null list leaves the map empty, and a repeated ID
            // makes Dictionary.Add throw.
            _zoneTypes.Clear();
            if (zoneTypes != null)
            {
                zoneTypes.ForEach(zoneType => 
                {
                    _zoneTypes.Add(zoneType.ID, zoneType);
                });
            }
        }
        
        public void SetZones(List<Zone> zones)
        {
            _zones.Clear();
            // Cleared together with the zones so the child index never points at zones from an
            // earlier load.
            _childRefs.Clear();

            if (zones != null)
            {
                foreach (var zone in zones)
                {
                    _zones.Add(zone.ID, zone);

                    // For example, zone 7 with no parent and TypeId 3 is filed under "ZoneType3",
                    // while zone 7 with ParentId 5 is filed under "Zone5".
                    string parentRef = (zone.ParentId == null || !zone.ParentId.HasValue) ?
                        typeof(ZoneType).Name + zone.TypeId.ToString() : typeof(Zone).Name + zone.ParentId.ToString();
                    if (!_childRefs.ContainsKey(parentRef))
                    {
                        _childRefs.Add(parentRef, new List<int>());
                    }
                    
                    _childRefs[parentRef].Add(zone.ID);
                }
            }
        }
        
        public List<ZoneDataContractBase> GetChildren(ZoneDataContractBase zone)
        {
            var children = new List<ZoneDataContractBase>();
            if (zone != null)
            {
                // Uses the runtime class name, so a ZoneType object matches the "ZoneType…" keys
                // and a Zone object matches the "Zone…" keys.
                string parentRef = zone.GetType().Name + zone.ID.ToString();
                if (_childRefs.ContainsKey(parentRef))
                {
                    _childRefs[parentRef].ForEach(item =>
                    {
                        // Every ID in the index was added by SetZones together with its zone, so
                        // the lookup finds it.
                        children.Add(_zones[item]);
                    });
                }
            }
            return children;
        }

        /// <summary>
        /// A zone with a parent returns that parent, which must be present in the zones map. A
        /// top-level zone returns its zone type. Anything that is not a Zone returns null, so zone
        /// types are the roots.
        /// </summary>
        public ZoneDataContractBase GetParent(ZoneDataContractBase zone)
        {
            if (zone is Zone)
            {
                var z = zone as Zone;
                if (z.ParentId.HasValue)
                {
                    return z.ParentId.HasValue ? _zones[z.ParentId.Value] : (ZoneDataContractBase)null;
                }
                return _zoneTypes[z.TypeId];
            }
            return null;
        }
    }
}
