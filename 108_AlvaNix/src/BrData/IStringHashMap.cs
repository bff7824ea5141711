/*
 * String-to-string hash map with get, put and a CSV rendering.
 */
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public interface IStringHashMap : IBcHashMap<string, string>
{
string GetString(string strKey);
void PutString(string strKey, string value);
string ToCSVString();
}
}
