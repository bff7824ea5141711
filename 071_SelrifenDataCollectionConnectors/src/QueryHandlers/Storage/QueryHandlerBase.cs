/*
 * Base handler that turns a MediatR query into an HTTP request against the InfiniGuard REST API.
 * Subclasses supply the endpoint path and optional fixed query strings and choose whether paging
 * is on. Handle then sends either one request or a loop of page requests, merging each page into
 * one accumulated response. Merging relies on the response type exposing its item list and its
 * metadata through IHasListResult and IHasMetadata. Each Handle call overwrites the Request
 * property, which overrides such as the login handler also set.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Common;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;
using global::InfiniGuard.Dto;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.QueryHandlers.Storage;

/// <summary>
/// TResponse needs a parameterless constructor because paging starts from an empty new TResponse()
/// and appends into it.
/// </summary>
public abstract class QueryHandlerBase<TRequest,TResponse> 
    : IRequestHandler<TRequest, TResponse>
    where TRequest : GetQueryBase<TResponse>, IRequest<TResponse>
    where TResponse : class, new()
{
    protected readonly ILogger _logger;
    protected readonly IClientFactory _clientFactory;

    /// <summary>
    /// Holds the most recent request passed to Handle. It is null until the first call and is
    /// replaced on every call.
    /// </summary>
    internal TRequest Request { get; set; } = null!;

    /// <summary>
    /// Default is empty; a null return is tolerated because CreateRequest skips null.
    /// </summary>
    public virtual Dictionary<string,string> GetQueryStrings() => new();

    /// <summary>
    /// Paging is off unless a subclass overrides this to return true.
    /// </summary>
    public virtual bool AllowPaging() => false;
    
    public abstract string GetEndpoint();

    /// <summary>
    /// The logger and client factory are kept for request building and for subclasses that override
    /// Handle.
    /// </summary>
    protected QueryHandlerBase(ILogger logger,IClientFactory httpClientFactory)
    {
        _logger = logger;
        _clientFactory = httpClientFactory;
    }

    
    /// <summary>
    /// Cancellation is checked once at the start; after that the token is passed to each HTTP call.
    /// </summary>
    public virtual async Task<TResponse> Handle(
        TRequest request, 
        CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        Request = request;
        
        var endpoint = GetEndpoint();
        var queryStrings = GetQueryStrings();

        // With paging on, the subclass's fixed query strings are repeated on every page request.
        if (AllowPaging())
        {
            return await HandlePagingAsync(request, endpoint, queryStrings, cancellationToken);
        }
        
        // CreateRequest creates a new client for every request rather than reusing one.
        CreateRequest(request, endpoint, queryStrings, out var client, out var req);
        var clientOptions = HttpHelper.GetClientOptions(endpoint);
        return await HttpHelper.ExecuteRequestAsync<TResponse>(client, req, _logger, cancellationToken, clientOptions);

    }

    /// <summary>
    /// Builds the full URL by joining ApiUrl and the endpoint path as plain strings, then adds each
    /// fixed query string pair as a query parameter.
    /// </summary>
    protected void CreateRequest(TRequest request, string endpoint, Dictionary<string, string> queryStrings, out IRestSharpHttpClient client, out RestRequest req)
    {
        client = _clientFactory.CreateRestSharpClient();
        var fullUrl = request.ApiUrl + endpoint;
        req = HttpHelper.CreateRequest(fullUrl, request, _logger);
        
        if (queryStrings != null)
        {
            foreach (var kvp in queryStrings)
            {
                req.AddQueryParameter(kvp.Key, kvp.Value);
            }
        }
    }
    
    /// <summary>
    /// Requests page 1, 2, 3 and so on until a stop condition is met, appending each page's items
    /// into one response. The last non-null metadata seen is kept on the result.
    /// </summary>
    private async Task<TResponse> HandlePagingAsync(
            TRequest request, 
            string endpoint, 
            Dictionary<string, string> queryStrings,
            CancellationToken cancellationToken)
        {
            var accumulated = new TResponse();
            int page = 1;
            // A missing or non-positive ApiPageSize falls back to 10, e.g. 0 becomes 10.
            var pageSize = request.ApiPageSize > 0 ? request.ApiPageSize : 10;
            // Both totals stay null until some page reports them, and once set they persist across
            // later pages that lack metadata.
            int? totalObjects = null;
            int? pagesTotal = null;

            while (true)
            {
                // A fresh client and request are built for each page.
                CreateRequest(request, endpoint, queryStrings, out var client, out var req);
                req.AddOrUpdateParameter("page_size", pageSize);
                req.AddOrUpdateParameter("page", page);

                var pageResponse = await HttpHelper.ExecuteRequestAsync<TResponse>(client, req, _logger, cancellationToken, HttpHelper.GetClientOptions(endpoint));
                // Counted before merging, so this is the size of this page alone. For a response
                // type without IHasListResult it is always 0, which ends paging after the first
                // page.
                var pageCount = TryCountItems(pageResponse);
                
                accumulated = CombinePagingResponses(accumulated, pageResponse);
                
                var md = TryGetMetadata(pageResponse);
                if (md != null)
                {
                    // NumberOfObjects wins over Total when both are present.
                    if (md.NumberOfObjects.HasValue)
                    {
                        totalObjects = md.NumberOfObjects.Value;
                    }
                    else if (md.Total.HasValue)
                    {
                        totalObjects = md.Total.Value;
                    }
                    if (md.PagesTotal.HasValue)
                    {
                        pagesTotal = md.PagesTotal.Value;
                    }
                }
                
                // Stops when the accumulated item count reaches the reported total, e.g. 25
                // objects at size 10 ends after page 3, or when the last reported page is reached.
                // An empty page, or a short page when no counts are reported, also ends paging.
                if ((totalObjects.HasValue && TryCountItems(accumulated) >= totalObjects.Value) ||
                    (pagesTotal.HasValue && page >= pagesTotal.Value) ||
                    pageCount == 0 ||
                    (!totalObjects.HasValue && !pagesTotal.HasValue && pageCount < pageSize))
                {
                    break;
                }

                page++;
            }

            return accumulated;
        }
        
        /// <summary>
        /// Mutates and returns the accumulated response: list items are appended, and metadata is
        /// replaced only when the new page carries some. If either side lacks an interface, that
        /// part is left unchanged.
        /// </summary>
        public virtual TResponse CombinePagingResponses(TResponse accumulatedResponse, TResponse newResponse)
        {
            if (accumulatedResponse is IHasListResult accList && newResponse is IHasListResult newList)
            {
                accList.AppendFrom(newList);
            }
            if (accumulatedResponse is IHasMetadata accMeta && newResponse is IHasMetadata newMeta)
            {
                if (newMeta.Metadata != null)
                {
                    accMeta.Metadata = newMeta.Metadata;
                }
            }
            return accumulatedResponse;
        }

        /// <summary>
        /// Returns null when the response type has no metadata, which leaves the stop decision to
        /// page counts alone.
        /// </summary>
        private static ApiMetadata? TryGetMetadata(TResponse resp)
            => resp is IHasMetadata meta ? meta.Metadata : null;

        private static int TryCountItems(TResponse resp)
            => resp is IHasListResult list ? list.GetItemCount() : 0;
    }
