/*
 * Storage tier numbers, each constant equal to its tier index from 1 to 5.
 */
namespace Selrifen.DataCollection.Common;

public class StorageCollectionConstants
{
    public const int TIER1 = 1;
    public const int TIER2 = 2;
    public const int TIER3 = 3;
    public const int TIER4 = 4;
    public const int TIER5 = 5;
}
