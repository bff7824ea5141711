/*
 * A list of ZoneHierarchyData nodes for tree controls. Each item is already its own hierarchy
 * data, so GetHierarchyData just casts it.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

namespace TormeVan.Controls.Wizards.Obladex 
{
    public class ZoneHierarchicalEnumerable : List<ZoneHierarchyData>, IHierarchicalEnumerable
    {
        public IHierarchyData GetHierarchyData(object enumeratedItem)
        {
            return enumeratedItem as IHierarchyData;
        }
    }
}
