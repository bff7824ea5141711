using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Common
{
    public static class QueryExtensions
    {
        /// <summary>
        /// A re-login made for a query succeeded when it brought back a session cookie, the same test
        /// the first login of a collection makes.
        /// </summary>
        public static bool IsSuccess(this IGetQueryBase query, global::InfiniGuard.Dto.LoginResponse login)
        {
            return login?.Result?.SessionCookie != null;
        }
    }
}
