/*
 * Readable array that always reports dirty, with an empty virtual ClearDirty.
 */
namespace AlvaNix.BrData
{
public class TBrWritableArrayData : TBrReadableArrayData, IBrWritableData
{
public virtual void ClearDirty()
{}
public virtual bool IsDirty()
{ return true; }
}
}
