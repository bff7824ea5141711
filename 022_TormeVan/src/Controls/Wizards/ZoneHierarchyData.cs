/*
 * Wraps one zone or zone type as a tree node, delegating child and parent lookups to the shared
 * ZoneDataSource.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using AppServer.DataContracts;
using System.Web;

namespace TormeVan.Controls.Wizards
{
	public class ZoneHierarchyData : IHierarchyData
	{
		#region protecetd members
		protected ZoneDataContractBase _zoneObj;
		protected ZoneDataSource _dataSource;
		#endregion

		#region contructors
		public ZoneHierarchyData(ZoneDataContractBase obj, ZoneDataSource dataSource)
		{
			_zoneObj = obj;
			_dataSource = dataSource;
		}
		#endregion

		#region Overrides
		public override string ToString()
		{
			return _zoneObj.Name;
		}
		#endregion public properties

		public int ID
		{
			get { return _zoneObj.ID; }
		}

		/// <summary>
		/// The name is HTML-encoded, then wrapped in a span with the grayed CSS class when the zone
		/// is in DisabledZones.
		/// </summary>
		public string Name
		{
			get
			{
				var name = HttpUtility.HtmlEncode(_zoneObj.Name);

				if (_dataSource.DisabledZones.ContainsKey(_zoneObj.ID))
				{
					name = string.Format("<span class='{1}'>{0}</span>", name, ZoneDataSource.GrayedCheckBoxCssClass);
				}

				return name;
			}
		}

		public bool HasChildren
		{
			get { return _zoneObj.HasChildren; }
		}

		public string Path
		{
			get { return _zoneObj.FqName; }
		}

		public object Item
		{
			get { return _zoneObj; }
		}

		public string Type
		{
			get { return _zoneObj.GetType().Name; }
		}

		#region  IHierarchyData Members

		/// <summary>
		/// Wraps each child in a new node that shares the same data source; a leaf gives an empty
		/// collection.
		/// </summary>
		public IHierarchicalEnumerable GetChildren()
		{
			var zones = new ZoneHierarchicalEnumerable();
			List<ZoneDataContractBase> children = _dataSource.GetChildren(_zoneObj);
			if ((children != null) && (children.Count > 0))
			{
				foreach (var child in children)
					zones.Add(new ZoneHierarchyData(child, _dataSource));
			}
			return zones;
		}

		/// <summary>
		/// Returns null for zone types, which are the roots.
		/// </summary>
		public IHierarchyData GetParent()
		{
			var parent = _dataSource.GetParent(_zoneObj);
			if (parent != null)
				return new ZoneHierarchyData(parent, _dataSource);
			return null;
		}

		#endregion
	}
}
