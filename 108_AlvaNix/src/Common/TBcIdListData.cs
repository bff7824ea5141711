using System.Collections.Generic;
using System.Linq;

namespace AlvaNix.Common
{
	/// <summary>
	/// List of integer ids, kept in the order added, read and written as comma-separated text.
	/// </summary>
	public class TBcIdListData : TInterfacedObject, IBcIdListData
	{
		protected List<int> mv_ids = new List<int>();

		public string CommaText
		{
			get { return GetCommaText(); }
			set { SetCommaText(value); }
		}

		public void AddId(int nId)
		{
			if (!mv_ids.Contains(nId))
				mv_ids.Add(nId);
		}

		public void AddIds(IBcIdListData otherIdData)
		{
			for (int i = 0; i < otherIdData.Count(); i++)
				AddId(otherIdData.GetId(i));
		}

		public void Clear() { mv_ids.Clear(); }

		public bool ContainsId(int nId) { return mv_ids.Contains(nId); }

		public IBcIdListData Copy()
		{
			var copy = new TBcIdListData();
			copy.AddIds(this);
			return copy;
		}

		public int Count() { return mv_ids.Count; }

		public void DeleteId(int nId) { mv_ids.Remove(nId); }

		public void DeleteIds(IBcIdListData otherIdData)
		{
			for (int i = 0; i < otherIdData.Count(); i++)
				DeleteId(otherIdData.GetId(i));
		}

		public void Each(TIdHandler idHanlder)
		{
			foreach (int nId in mv_ids.ToList())
				idHanlder(nId);
		}

		/// <summary>
		/// True when nId is among the first nIdx ids.
		/// </summary>
		public bool FindId(int nId, int nIdx = int.MaxValue)
		{
			int found = mv_ids.IndexOf(nId);
			return found >= 0 && found < nIdx;
		}

		public int GetId(int nIdx) { return mv_ids[nIdx]; }

		public string GetCommaText() { return string.Join(",", mv_ids); }

		public bool IntersectsWith(IBcIdListData otherIdData)
		{
			return mv_ids.Any(otherIdData.ContainsId);
		}

		/// <summary>
		/// Also collects the common ids into outIdData.
		/// </summary>
		public bool IntersectsWith(IBcIdListData otherIdData, IBcIdListData outIdData)
		{
			bool bIntersects = false;
			foreach (int nId in mv_ids.Where(otherIdData.ContainsId))
			{
				outIdData.AddId(nId);
				bIntersects = true;
			}
			return bIntersects;
		}

		public void SetCommaText(string strValue)
		{
			mv_ids.Clear();
			foreach (string part in (strValue ?? "").Split(','))
			{
				int nId;
				if (int.TryParse(part.Trim(), out nId))
					AddId(nId);
			}
		}
	}
}
