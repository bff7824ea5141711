using System.Collections.Generic;
using System.Linq;

namespace AlvaNix.Common
{
	/// <summary>
	/// List of items, found by key (IBcKeyedItem) or ordinal code (IBcOrdinalItem).
	/// </summary>
	public class TBcArrayData : TInterfacedObject, IBcArrayData
	{
		protected List<IUnknown> mv_items = new List<IUnknown>();

		public virtual bool AddItem(IUnknown item, bool bOnlyIfUnique = false)
		{
			if (bOnlyIfUnique && mv_items.Contains(item))
				return false;
			mv_items.Add(item);
			return true;
		}

		public virtual int CountItems() { return mv_items.Count; }

		public virtual void DeleteItem(IUnknown item) { mv_items.Remove(item); }

		public virtual void DeleteItems() { mv_items.Clear(); }

		public virtual void DeleteItems(string strKey)
		{
			mv_items.RemoveAll(item => item is IBcKeyedItem keyed && keyed.GetKey() == strKey);
		}

		public virtual IBcKeyedItem FindItem(string strKey)
		{
			return mv_items.OfType<IBcKeyedItem>().FirstOrDefault(item => item.GetKey() == strKey);
		}

		public virtual IBcOrdinalItem FindItem(int nOrdinalCode)
		{
			return mv_items.OfType<IBcOrdinalItem>().FirstOrDefault(item => item.GetOrdinalCode() == nOrdinalCode);
		}

		public virtual IReadOnlyList<IUnknown> GetItems() { return mv_items; }

		/// <summary>
		/// Keyed items are ordered by key; others keep their place after them.
		/// </summary>
		public virtual void ReSort()
		{
			mv_items = mv_items.OrderBy(item => item is IBcKeyedItem keyed ? 0 : 1)
				.ThenBy(item => (item as IBcKeyedItem)?.GetKey(), System.StringComparer.Ordinal).ToList();
		}
	}
}
