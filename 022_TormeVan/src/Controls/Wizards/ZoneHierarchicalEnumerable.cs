/*
 * List of tree nodes that bound controls can enumerate.
 */
using System.Collections.Generic;
using System.Web.UI;

namespace TormeVan.Controls.Wizards
{
	public class ZoneHierarchicalEnumerable : List<ZoneHierarchyData>, IHierarchicalEnumerable
	{
		#region IHierarchicalEnumerable Members
		/// <summary>
		/// Returns the item as hierarchy data, or null if it is not hierarchy data.
		/// </summary>
		public IHierarchyData GetHierarchyData(object enumeratedItem)
		{
			return enumeratedItem as IHierarchyData;
		}

		#endregion
	}
}
