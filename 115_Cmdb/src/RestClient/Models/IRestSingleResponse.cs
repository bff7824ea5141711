/*
 * REST response whose Result holds a single T.
 */
namespace Cmdb.RestClient.Models
{
    public interface IRestSingleResponse<T> : IRestResponse
    {
        T Result { get; set; }
    }
}
