/*
 * Shared MediatR handler for GET queries against the array's REST API. Subclasses supply the
 * relative endpoint, and may also supply query strings, turn on paging and set a merge rule.
 * Handle joins the request's ApiUrl with the endpoint, adds each query string as a parameter and
 * executes the request through HttpHelper. With paging on, it asks for pages 0, 1, 2 and so on,
 * folding each page into one accumulated response until a page comes back empty.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;
using Selrifen.DataCollection.Connectors.EMCUnity.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.EMCUnity.Infra.Common;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Infra.QueryHandlers.Storage
{
    public abstract class QueryHandlerBase<TRequest, TResponse>
        : IRequestHandler<TRequest, TResponse>
        where TRequest : GetQueryBase<TResponse>
        where TResponse : class, new()
    {
        protected readonly ILogger _logger;
        protected readonly IClientFactory _clientFactory;

        public abstract string GetEndpoint();

        protected QueryHandlerBase(ILogger logger, IClientFactory httpClientFactory)
        {
            _logger = logger;
            _clientFactory = httpClientFactory;
        }

        public virtual Dictionary<string, string> GetQueryStrings() => [];
        public virtual bool AllowPaging() => false;

        public async Task<TResponse> Handle(TRequest request, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var endpoint = GetEndpoint();
            var queryStrings = GetQueryStrings();

            // Paging is opt-in. By default one request is sent and its parsed body is returned.
            if (AllowPaging())
            {
                return await HandlePagingAsync(request, endpoint, queryStrings, cancellationToken);
            }

            CreateRequest(request, endpoint, queryStrings, out var client, out var req);
            return await HttpHelper.ExecuteRequestAsync<TResponse>(client, req, _logger, cancellationToken, options: HttpHelper.GetClientOptions(endpoint));
        }

        /// <summary>
        /// Builds a new client and a new request on each call, so paged requests share no request
        /// object.
        /// </summary>
        private void CreateRequest(TRequest request, string endpoint, Dictionary<string, string> queryStrings, out Abstractions.HttpClients.IRestSharpHttpClient client, out RestRequest req)
        {
            client = _clientFactory.CreateRestSharpClient();
            var url = $"{request.ApiUrl}{endpoint}";
            req = HttpHelper.CreateRequest(url, request, _logger);
            if (queryStrings != null)
            {
                foreach (var param in queryStrings)
                {
                    req.AddQueryParameter(param.Key, param.Value);
                }
            }
        }

        private async Task<TResponse> HandlePagingAsync(TRequest request, string endpoint, Dictionary<string, string> queryStrings, CancellationToken cancellationToken)
        {
            // Starts from an empty TResponse, which the new() constraint allows, so the first
            // merge gets a non-null accumulator.
            TResponse accumulatedResponse = new();
            int pageNumber = 0;

            do
            {
                CreateRequest(request, endpoint, queryStrings, out var client, out var req);
                // Page numbers start at 0. With an ApiPageSize of 100, the third pass sends page=2
                // and per_page=100.
                req.AddOrUpdateParameter("page", pageNumber);
                req.AddOrUpdateParameter("per_page", request.ApiPageSize);

                var newResponse = await HttpHelper.ExecuteRequestAsync<TResponse>(client, req, _logger, cancellationToken, options: HttpHelper.GetClientOptions(GetEndpoint()));

                // The merge runs before the stop check, so every page, the empty one included, is
                // passed to CombinePagingResponses.
                accumulatedResponse = CombinePagingResponses(accumulatedResponse, newResponse);

                // Stops after the first page if the response is not an IPagingProvider. Otherwise
                // it stops at the first empty page: for example, 250 items at 100 per page take
                // four requests, with 100, 100, 50 and 0 entries.
                if (newResponse is not IPagingProvider pagingResponse || pagingResponse.Entries.Count <= 0)
                {
                    break;
                }

                pageNumber++;

            } while (true);

            return accumulatedResponse;
        }

        /// <summary>
        /// The default merge appends only when both responses are themselves IList&lt;object&gt;.
        /// Otherwise the accumulated response is returned unchanged and the new page is dropped, so
        /// response types with any other shape need an override to keep their later pages.
        /// </summary>
        public virtual TResponse CombinePagingResponses(TResponse accumulatedResponse, TResponse newResponse)
        {
            var accumulatedList = accumulatedResponse as IList<object>;
            var newResponseList = newResponse as IList<object>;

            if (accumulatedList != null && newResponseList != null)
            {
                foreach (var item in newResponseList)
                {
                    accumulatedList.Add(item);
                }
            }

            return accumulatedResponse;
        }
    }
}
