/*
 * REST response whose Result holds a collection of T.
 */
using System.Collections.Generic;

namespace Cmdb.RestClient.Models
{
    public interface IRestQueryResponse<T> : IRestResponse
    {
        ICollection<T> Result { get; set; }
    }
}
