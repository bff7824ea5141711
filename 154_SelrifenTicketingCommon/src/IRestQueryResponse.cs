/*
 * Response that carries a collection of results of type T.
 */
using System.Collections.Generic;

namespace Selrifen.Ticketing.Common
{
    public interface IRestQueryResponse<T> : IRestResponse
    {
        ICollection<T> Result { get; set; }
    }
}
