/*
 * Wraps any reference-type payload together with an optional correlation id for the caller.
 */
using System;

namespace Selrifen.WebApi.Dto
{
    public class BaseApiResponse<T> where T : class
    {
        public T? Values { get; set; }
        public Guid? CorrelationId { get; set; }
    }
}
