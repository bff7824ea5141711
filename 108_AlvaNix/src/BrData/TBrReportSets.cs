/*
 * An id list that adds a manual dirty flag, changed only through SetDirty.
 */
using AlvaNix.Common;

namespace AlvaNix.BrData
{
	public class TBrReportSets : TBcIdListData, IBrReportSets
    {
		private bool mv_bDirty;

		public bool IsDirty() { return mv_bDirty; }

		public void SetDirty(bool isDirty) { mv_bDirty = isDirty; }
	}
}
