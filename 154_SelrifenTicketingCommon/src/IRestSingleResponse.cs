/*
 * Response that carries a single result of type T.
 */
namespace Selrifen.Ticketing.Common
{
    public interface IRestSingleResponse<T> : IRestResponse
    {
        T Result { get; set; }
    }
}
