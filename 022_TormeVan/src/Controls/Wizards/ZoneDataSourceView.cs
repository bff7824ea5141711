/*
 * Answers a tree control's request for one level of the zone tree.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Web.UI;
using AppServer.DataContracts;

namespace TormeVan.Controls.Wizards
{
	public class ZoneDataSourceView : HierarchicalDataSourceView
	{
		protected string _viewPath;
		protected ZoneDataSource _dataSource;

		public ZoneDataSourceView(string viewPath, ZoneDataSource dataSource)
		{
			_viewPath = viewPath;
			_dataSource = dataSource;
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public override IHierarchicalEnumerable Select()
		{
			var zoneList = new ZoneHierarchicalEnumerable();

			if (_dataSource != null)
			{
				if (string.IsNullOrEmpty(_viewPath))
					_dataSource.ZoneTypes.Values.ToList().ForEach(zoneType => zoneList.Add(new ZoneHierarchyData(zoneType, _dataSource)));
				else
				{
					ZoneDataContractBase zone = null;
					List<ZoneDataContractBase> zones = null;

					string[] viewPathArray = _viewPath.Split(new char[] { '\\' });
					for (int i = 0; i < viewPathArray.Length; i++)
					{
						string pathElement = viewPathArray[i];
						if (i == 0)
							zone = _dataSource.ZoneTypes.Values.First(item => item.Name == pathElement);
						else
						{
							zones = _dataSource.GetChildren(zone);
							zone = zones.Find(item => item.Name == pathElement);
						}
						if (zone == null)
							break;
					}

					if (zone != null)
					{
						zones = _dataSource.GetChildren(zone);
						if (zones != null)
							zones.ForEach(zone2 => zoneList.Add(new ZoneHierarchyData(zone2, _dataSource)));
					}
				}
			}
			return zoneList;
		}
	}
}
