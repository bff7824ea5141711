/*
 * Holds the request settings, as plain mutable properties, that each storage query inherits, and
 * ties the query to its response type through IQuery<T>. InfiniGuardAuth bundles the user name and
 * password passed in Auth.
 */
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage
{
    /// <summary>
    /// Get request base for querying storage connector objects
    /// </summary>
    /// <typeparam name="T">returned type</typeparam>
    public class GetQueryBase<T> : IGetQueryBase, IQuery<T>
    {
        /// <inheritdoc/>
        public int Attempt { get; set; }

        public string ApiUrl { get; set; }

        public InfiniGuardAuth Auth { get; set; }

        public int ApiPageSize { get; set; }

        public int ApiTimeOut { get; set; }

        public string SessionCookie { get; set; }
    }

    public class InfiniGuardAuth
    {
        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// The constructor stores both values as given, with no null or empty check.
        /// </summary>
        public InfiniGuardAuth(string username, string password)
        {
            Username = username;
            Password = password;
        }
    }
}
