// .NET Core string and HttpStatusCode members that the connectors use and .NET Framework 4.8 lacks, each giving what
// the .NET member gives. In namespace Selrifen.DataCollection so that every Selrifen.DataCollection.* file sees them.
using System.Net;

namespace Selrifen.DataCollection;

public static class NetCoreStringApis
{
    public static bool Contains(this string value, char c, StringComparison comparisonType) =>
        value.IndexOf(c.ToString(), comparisonType) >= 0;

    public static bool StartsWith(this string value, char c) => value.Length != 0 && value[0] == c;

    extension(HttpStatusCode)
    {
        public static HttpStatusCode TooManyRequests => (HttpStatusCode)429;
    }
}
