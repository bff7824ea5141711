/*
 * Shared MediatR handler for the storage API GET queries, where a subclass supplies the relative
 * endpoint and may add query strings, paging and a merge rule. Handle stores the query in Request,
 * builds the URL and authenticated request through HttpHelper, and either sends one request or
 * loops over pages, merging each parsed page into an accumulator.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.DataDomain.Infra.Common;
using MediatR;
using Microsoft.Extensions.Logging;
using System.Net.Http;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.DataDomain.Infra.QueryHandlers.Storage
{
    public abstract class QueryHandlerBase<TRequest, TResponse> : IRequestHandler<TRequest, TResponse>
        where TRequest : GetQueryBase<TResponse>, IRequest<TResponse>
        where TResponse : class
    {
        protected readonly ILogger _logger;
        protected readonly IClientFactory _clientFactory;
        public abstract string GetEndpoint();

        protected QueryHandlerBase(ILogger logger, IClientFactory httpClientFactory)
        {
            _logger = logger;
            _clientFactory = httpClientFactory;
        }

        public virtual Dictionary<string, string> GetQueryStrings() => new Dictionary<string, string>();

        public virtual bool AllowPaging() => false;

        /// <summary>
        /// Assigned at the start of each Handle call so that GetEndpoint and GetQueryStrings
        /// overrides can read query fields such as an MTree name.
        /// </summary>
        internal TRequest Request { get; set; }

        public async Task<TResponse> Handle(TRequest request, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            Request = request;
            // The endpoint and query strings are fetched after Request is set, because overrides
            // may build them from it.
            string methodUrl = GetEndpoint();
            Dictionary<string, string> queryStrings = GetQueryStrings();

            if (AllowPaging())
            {
                return await HandlePagingAsync(request, methodUrl, queryStrings, cancellationToken);
            }

            CreateRequest(request, methodUrl, queryStrings, out IRestSharpHttpClient client, out RestRequest req);
            // The options get the relative endpoint, not the full URL.
            return await HttpHelper.ExecuteRequestAsync<TResponse>(client, req, _logger, cancellationToken
                , HttpHelper.GetClientOptions(methodUrl));
        }

        private void CreateRequest(TRequest request, string endpoint, Dictionary<string, string> queryStrings
            , out IRestSharpHttpClient client, out RestRequest req)
        {
            // Create a new HTTP client for each request
            client = _clientFactory.CreateRestSharpClient();
            string methodUrl = $"{request.ApiUrl}{endpoint}";
            req = HttpHelper.CreateRequest(methodUrl, request, _logger);

            // A null dictionary from a GetQueryStrings override just means no query parameters.
            if (queryStrings != null)
            {
                foreach (var queryString in queryStrings)
                {
                    req.AddQueryParameter(queryString.Key, queryString.Value);
                }
            }
        }

        private async Task<TResponse> HandlePagingAsync(TRequest request, string endpoint, Dictionary<string, string> queryStrings
            , CancellationToken cancellationToken)
        {
            // TResponse needs a public parameterless constructor; without one, Activator throws
            // MissingMethodException at runtime.
            TResponse accumulatedResponse = Activator.CreateInstance<TResponse>();
            int page = 0;
            do
            {
                // Each page gets a fresh client and request, so page and size are set anew rather
                // than carried over.
                CreateRequest(request, endpoint, queryStrings, out IRestSharpHttpClient client, out RestRequest req);
                req.AddOrUpdateParameter("page", page);
                req.AddOrUpdateParameter("size", request.ApiPageSize);
                TResponse response = await HttpHelper.ExecuteRequestAsync<TResponse>(client, req, _logger, cancellationToken
                    , HttpHelper.GetClientOptions(GetEndpoint()));
                
                accumulatedResponse = CombinePagingResponses(accumulatedResponse, response);
                IPagingProvider pagingProvider = response as IPagingProvider;
                // A response that is not an IPagingProvider, has no PagingInfo or is null, as a
                // 404 gives, ends the loop after its data has been merged.
                if (pagingProvider?.PagingInfo == null)
                {
                    break;
                }

                // The next page follows the page the server reports, or the page just requested if
                // it reports none.
                page = (pagingProvider.PagingInfo?.CurrentPage ?? page) + 1;
                // With ApiPageSize 100, if pages 0 and 1 report 100 entries and page 2 reports 37,
                // three requests are made; when the last page is exactly full, one more request
                // runs and the loop stops once its count differs from PageSize.
                if (pagingProvider.PagingInfo?.PageEntries != pagingProvider.PagingInfo?.PageSize)
                {
                    // We got less entries than the page size, so we're done
                    break;
                }
            } while (true);

            return accumulatedResponse;
        }

        /// <summary>
        /// Merges only when both responses are IList&lt;object&gt;. IList&lt;T&gt; is invariant, so
        /// a list of a specific element type does not match, and any other type returns the
        /// accumulator unchanged; the paging handlers override this method.
        /// </summary>
        public virtual TResponse CombinePagingResponses(TResponse accumulatedResponse, TResponse newResponse)
        {
            if (accumulatedResponse is IList<object> accumulatedList && newResponse is IList<object> newList)
            {
                foreach (var item in newList)
                {
                    accumulatedList.Add(item);
                }
            }
            
            return accumulatedResponse;
        }
    }
}
