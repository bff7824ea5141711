namespace AlvaNix.BrData
{
/// <summary>
/// The zones of one zone type.
/// </summary>
public interface IBrZoneData : IBrTreeMgmtData
{
int GetNameMaxLength();
}
}
