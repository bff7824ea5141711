/*
 * Adds a dirty flag and its reset to readable data.
 */
namespace AlvaNix.BrData
{
public interface IBrWritableData : IBrReadableData
{
 void ClearDirty();

 bool IsDirty();
}
}
