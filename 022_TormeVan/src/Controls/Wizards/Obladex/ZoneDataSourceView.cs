/*
 * Answers a data-bound control's request for one level of the zone tree. An empty view path
 * returns every zone type as a root. Any other path is split on backslashes: the first segment
 * names a zone type, each later segment names a child zone of the previous match, and the children
 * of the last match are returned wrapped in ZoneHierarchyData nodes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using AppServer.DataContracts;

namespace TormeVan.Controls.Wizards.Obladex 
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
        
        public override IHierarchicalEnumerable Select()
        {
            ZoneHierarchicalEnumerable zoneList = new ZoneHierarchicalEnumerable();
            if (_dataSource != null)
            {
                if (string.IsNullOrEmpty(_viewPath))
                {
                    _dataSource.ZoneTypes.Values.ToList().ForEach(zoneType => 
                    {
                        zoneList.Add(new ZoneHierarchyData(zoneType, _dataSource));
                    });
                }
                else
                {
                    ZoneDataContractBase actualParent = null;
                    List<ZoneDataContractBase> zones = null;
                    
                    // For example, "Site\A\B" resolves the type "Site", then its child "A", then
                    // A's child "B", and the result is B's children.
                    var pathArray = _viewPath.Split('\\');
                    for (int i = 0; i < pathArray.Length ; i++)
                    {
                        var pathElement = pathArray[i];
                        if (i == 0)
                        {
                            // Enumerable.First throws when no zone type has this name, so the
                            // first segment must match a loaded type.
                            actualParent = _dataSource.ZoneTypes.Values.First( item => item.Name == pathElement);
                        }
                        else
                        {
                            zones = _dataSource.GetChildren(actualParent);
                            // Find gives null when no child has this name. The loop then stops,
                            // and the view returns an empty list.
                            actualParent = zones.Find(item => item.Name == pathElement);
                        }

                        if (actualParent == null)
                        {
                            break;
                        }
                    }

                    if (actualParent != null)
                    {
                        zones = _dataSource.GetChildren(actualParent);
                        if (zones != null)
                        {
                            zones.ForEach(zone =>
                            {
                                zoneList.Add(new ZoneHierarchyData(zone, _dataSource));
                            });
                        }
                    }
                }
            }
            return zoneList;
        }
    }
}
