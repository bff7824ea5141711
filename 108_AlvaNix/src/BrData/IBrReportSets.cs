/*
 * Declares an id list that also carries an explicitly settable dirty flag.
 */
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public interface IBrReportSets : IBcIdListData, IUnknown
{
  bool IsDirty();
  void SetDirty(bool isDirty);
}
}
