// On .NET Core CookieCollection is an IEnumerable<Cookie> (so LINQ's ToList applies); on .NET Framework 4.8 it is
// only a non-generic ICollection. This gives the connectors' response.Cookies.ToList() the same result.
using System.Net;

namespace Selrifen.DataCollection;

public static class CookieCollectionApis
{
    public static List<Cookie> ToList(this CookieCollection cookies) => cookies.Cast<Cookie>().ToList();
}
