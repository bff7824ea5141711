/*
 * Declares one int query; TBrZoneData answers it with 255 minus its parent name length.
 */
namespace AlvaNix.BrData
{
public interface IBeZoneNameValidator
{
int GetNameMaxLength();
}
}
