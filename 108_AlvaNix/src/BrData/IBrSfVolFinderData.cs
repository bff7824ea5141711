/*
 * Declares an indexed list of volume finder items and a clipboard string.
 */
namespace AlvaNix.BrData
{
public interface IBrSfVolFinderData : IBrWritableData
{
int CountItems();
string GetClipBoardString();
IBrSfVolFinderItem GetVolFinderItem(int nItemIndex);
}
}
