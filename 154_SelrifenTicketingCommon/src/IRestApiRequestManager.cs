/*
 * Contract for a REST client with a settable base address that runs POST, GET and PUT calls and
 * returns a T, which must be a class with a parameterless constructor. Each verb comes in a
 * blocking form and a Task-returning form with the same parameters. GET takes its parameters as a
 * string dictionary, while POST and PUT take any object. Each call can skip authentication or add
 * headers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Selrifen.Ticketing.Common
{
    public interface IRestApiRequestManager
    {
        Uri BaseAddress { get; set; }

        T ExecutePostRequest<T>(string methodUrl, object requestParams, bool isAuthRequired = true,
            Dictionary<string, string> defaultHeaders = null) where T : class, new();

        Task<T> ExecutePostRequestAsync<T>(string methodUrl, object requestParams, bool isAuthRequired = true,
            Dictionary<string, string> defaultHeaders = null) where T : class, new();

        T ExecuteGetRequest<T>(string methodUrl, Dictionary<string, string> requestParams, bool isAuthRequired = true,
            Dictionary<string, string> defaultHeaders = null) where T : class, new();

        Task<T> ExecuteGetRequestAsync<T>(string methodUrl, Dictionary<string, string> requestParams,
            bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null) where T : class, new();

        T ExecutePutRequest<T>(string methodUrl, object requestParams, bool isAuthRequired = true,
            Dictionary<string, string> defaultHeaders = null) where T : class, new();

        Task<T> ExecutePutRequestAsync<T>(string methodUrl, object requestParams, bool isAuthRequired = true,
            Dictionary<string, string> defaultHeaders = null) where T : class, new();
    }
}
