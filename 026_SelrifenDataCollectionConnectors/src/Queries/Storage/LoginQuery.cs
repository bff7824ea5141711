using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;
using InfiniGuard.Dto;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage
{
    /// <summary>
    /// Defines query for storage connector InfiniGuard login
    /// </summary>
    public sealed class LoginQuery : GetQueryBase<LoginResponse>;
}
