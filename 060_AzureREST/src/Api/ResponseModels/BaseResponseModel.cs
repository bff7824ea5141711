/*
 * Generic page of results: the value items plus the link to the next page.
 */
using System.Collections.Generic;

namespace AzureREST.Api.ResponseModels
{
    public class BaseResponseModel<T> where T : class
    {
        public List<T> value { get; set; } = new List<T>();
        public string nextLink { get; set; }
    }
}
