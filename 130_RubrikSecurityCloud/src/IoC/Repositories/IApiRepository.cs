/*
 * Declares a disposable contract for testing connectivity to an API and running queries against
 * it.
 */
using RubrikSecurityCloud.Dto;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RubrikSecurityCloud.IoC.Repositories
{
    public interface IApiRepository : IDisposable
    {
        Task<bool> TestConnectionAsync(CancellationToken cancellationToken);
        /// <summary>
        /// The caller chooses T, the type the wrapped response data is typed as.
        /// </summary>
        Task<GraphQlResponse<T>> ExecuteAsync<T>(string query, object variables, CancellationToken cancellationToken);
    }
}
