/*
 * Readable data that always reports dirty; ClearDirty is an empty virtual hook.
 */
namespace AlvaNix.BrData
{
public class TBrWritableData : TBrReadableData, IBrWritableData
{
public virtual void ClearDirty() { }
public virtual bool IsDirty() {  return true; }
}
}
