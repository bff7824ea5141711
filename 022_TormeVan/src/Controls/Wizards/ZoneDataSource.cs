/*
 * Holds zone types and zones in memory and serves them as a tree to hierarchical data-bound
 * controls. Zone types are the roots, zones with no parent hang under their type, and other zones
 * hang under their parent zone. SetZones fills a child index whose keys are a type name plus an
 * id, and GetChildren rebuilds the same key from the node passed in. The view and hierarchy-data
 * classes call back into GetChildren and GetParent to walk the tree.
 */
using System.Collections.Generic;
using System.Web.UI;
using AppServer.DataContracts;
using System.Web;

namespace TormeVan.Controls.Wizards
{
	public class ZoneDataSource : HierarchicalDataSourceControl
	{
		#region Public static members
		public const string GrayedCheckBoxCssClass = "GrayCheckbox";
		#endregion

		#region protected fields
		/// <summary>
		/// Maps "ZoneType"+typeId or "Zone"+parentId to the ids of the child zones.
		/// </summary>
		protected Dictionary<string, List<int>> _childRefs = new Dictionary<string, List<int>>();
		protected Dictionary<int, ZoneType> _zoneTypes = new Dictionary<int, ZoneType>();
		protected Dictionary<int, Zone> _zones = new Dictionary<int, Zone>();
		#endregion

		#region public properties
		public Dictionary<string, List<int>> ChildRefs
		{
			get { return _childRefs; }
		}
		public Dictionary<int, ZoneType> ZoneTypes
		{
			get { return _zoneTypes; }
		}
		public Dictionary<int, Zone> Zones
		{
			get { return _zones; }
		}
		#endregion

		/// <summary>
		/// Zones listed here are shown grayed by ZoneHierarchyData.Name.
		/// </summary>
		public Dictionary<int, Zone> DisabledZones { get; set; }

		#region inherited methods

		protected override HierarchicalDataSourceView GetHierarchicalView(string viewPath)
		{
			return new ZoneDataSourceView(viewPath, this);
		}

		protected override ControlCollection CreateControlCollection()
		{
			return new ControlCollection(this);
		}
		#endregion

		#region custom methods
		/// <summary>
		/// Replaces all zone types; a duplicate ID throws.
		/// </summary>
		public void SetZoneTypes(List<ZoneType> zoneTypes)
		{
			_zoneTypes.Clear();
			if (zoneTypes != null)
				zoneTypes.ForEach(zoneType => _zoneTypes.Add(zoneType.ID, zoneType));
		}
		/// <summary>
		/// Rebuilds zones and the child index together. E.g. a root zone of type 2 is filed under
		/// "ZoneType2", and a zone with parent 7 under "Zone7".
		/// </summary>
		public void SetZones(List<Zone> zones)
		{
			_zones.Clear();
			_childRefs.Clear();
			if (zones != null)
			{
				foreach (var zone in zones)
				{
					_zones.Add(zone.ID, zone);
					string key = ((zone.ParentId == null) || !zone.ParentId.HasValue) ? typeof(ZoneType).Name + zone.TypeId.ToString() : typeof(Zone).Name + zone.ParentId.ToString();
					if (!_childRefs.ContainsKey(key))
						_childRefs.Add(key, new List<int>());
					_childRefs[key].Add(zone.ID);
				}
			}
		}
		/// <summary>
		/// The key uses the runtime type name, so it matches only instances whose type is exactly
		/// Zone or ZoneType. Null or unknown nodes give an empty list.
		/// </summary>
		public List<ZoneDataContractBase> GetChildren(ZoneDataContractBase zone)
		{
			List<ZoneDataContractBase> children = new List<ZoneDataContractBase>();
			if (zone != null)
			{
				var key = zone.GetType().Name + zone.ID.ToString();
				if (_childRefs.ContainsKey(key))
				{
					_childRefs[key].ForEach(item => children.Add(_zones[item]));
				}
			}
			return children;
		}
		/// <summary>
		/// A zone's parent is its parent zone or, at root level, its zone type. Zone types and
		/// other types have no parent.
		/// </summary>
		public ZoneDataContractBase GetParent(ZoneDataContractBase zone)
		{
			var item = zone as Zone;
			if (item != null)
			{
				return item.ParentId != null && item.ParentId.HasValue ? (ZoneDataContractBase)_zones[item.ParentId.Value] : _zoneTypes[item.TypeId];
			}
			return null;
		}


		#endregion
	}
}
