/*
 * Base for API clients that share one HttpClient built from optional settings: a custom handler, a
 * base address, default headers sent with every request, and a timeout.
 */
using System.Collections.Generic;
using System.Net.Http;

namespace Selrifen.ManagedAPI;

public abstract class CommonHttpClient 
{
    public readonly HttpClient _httpClient;
    protected CommonHttpClient(
       System.Uri baseAddress = null, HttpClientHandler handler = null,
       Dictionary<string, string> defaultHeaders = null, System.TimeSpan? timeSpan = null)
    {
        // With no handler, HttpClient creates its own default handler.
        _httpClient = handler == null ? new HttpClient() : new HttpClient(handler);
        if (baseAddress != null)
        {
            _httpClient.BaseAddress = baseAddress;
        }
        if (defaultHeaders != null)
        {
            foreach (var header in defaultHeaders)
            {
                // DefaultRequestHeaders.Add validates each header, so a malformed name or value
                // throws from the constructor.
                _httpClient.DefaultRequestHeaders.Add(header.Key, header.Value);
            }
        }
        // When null, HttpClient's default timeout of 100 seconds stays in effect.
        if (timeSpan != null)
            _httpClient.Timeout = timeSpan.Value;
    }
}
