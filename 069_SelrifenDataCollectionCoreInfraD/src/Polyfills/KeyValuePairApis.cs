// .NET Core's KeyValuePair<TKey, TValue>.Deconstruct (foreach (var (key, value) in dictionary)), which .NET
// Framework 4.8 lacks. In namespace Selrifen.DataCollection so that every Selrifen.DataCollection.* file sees it.
namespace Selrifen.DataCollection;

public static class KeyValuePairApis
{
    public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
    {
        key = pair.Key;
        value = pair.Value;
    }
}
