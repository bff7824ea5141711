/*
 * Base read contract: an emptiness check and equality against other readable data.
 */
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public interface IBrReadableData : IUnknown
{
  bool IsEmpty();
  bool IsEqual(IBrReadableData brData);
}
}
