/*
 * Base for the MediatR handlers that each fetch one REST endpoint. Handle stores the request, asks
 * the subclass for its endpoint and query strings, and always appends return_timeout. It then
 * either sends one request through HttpHelper or, when AllowPaging is true, loops over offset
 * pages and merges them with CombinePagingResponses. Subclasses override GetEndpoint, and
 * optionally GetQueryStrings, AllowPaging and CombinePagingResponses.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.NetApp.Infra.Common;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.NetApp.Infra.QueryHandlers.Storage
{
    /// <summary>
    /// TResponse needs a parameterless constructor because paging starts from an empty new
    /// TResponse().
    /// </summary>
    public abstract class QueryHandlerBase<TRequest, TResponse>(ILogger logger, IClientFactory httpClientFactory) : IRequestHandler<TRequest, TResponse>
        where TRequest : GetQueryBase<TResponse>, IRequest<TResponse>
        where TResponse : class, new()
    {
        protected readonly ILogger _logger = logger;
        protected readonly IClientFactory _clientFactory = httpClientFactory;

        /// <summary>
        /// Relative path, without a leading slash, appended directly to request.ApiUrl.
        /// </summary>
        public abstract string GetEndpoint();

        /// <summary>
        /// Set at the start of each Handle call, so GetEndpoint and GetQueryStrings overrides can
        /// read the current query. A second concurrent Handle on the same instance would replace
        /// it.
        /// </summary>
        internal TRequest Request { get; set; }

        /// <summary>
        /// Returns a new dictionary on each call, because AddTimeoutQueryString adds to whatever is
        /// returned.
        /// </summary>
        public virtual Dictionary<string, string> GetQueryStrings()
        {
            return [];
        }

        public virtual bool AllowPaging()
        {
            return false;
        }

        public async Task<TResponse> Handle(TRequest request, CancellationToken cancellationToken)
        {
            // Cancellation is checked once up front and then handed to the HTTP calls.
            cancellationToken.ThrowIfCancellationRequested();

            Request = request;

            var endpoint = GetEndpoint();
            var queryStrings = GetQueryStrings();

            // Dictionary.Add throws if a subclass already supplied return_timeout.
            AddTimeoutQueryString(queryStrings);

            if (AllowPaging())
            {
                // Paged handlers never reach the single-request path below.
                return await HandlePagingAsync(request, endpoint, queryStrings, cancellationToken);
            }

            CreateRequest(request, endpoint, queryStrings, out var client, out var req);

            return await HttpHelper.ExecuteRequestAsync<TResponse>(client, req, _logger, cancellationToken, HttpHelper.GetClientOptions(endpoint));
        }

        /// <summary>
        /// Adds return_timeout=120 to the dictionary it is given.
        /// </summary>
        public void AddTimeoutQueryString(Dictionary<string, string> queryStrings)
        {
            if (queryStrings == null)
            {
                queryStrings = [];
            }

            queryStrings.Add(ApiConstants.QS_ReturnTimeOut, ApiConstants.QS_ReturnTimeOut_Default.ToString());
        }

        private void CreateRequest(TRequest request, string endpoint, Dictionary<string, string> queryStrings, out IRestSharpHttpClient client, out RestSharp.RestRequest req)
        {
            // A new client is created for every request, including each page.
            client = _clientFactory.CreateRestSharpClient();

            var methodUrl = $"{request.ApiUrl}{endpoint}";

            req = HttpHelper.CreateRequest(methodUrl, request, _logger);

            if (queryStrings != null)
            {
                foreach (var (key, value) in queryStrings)
                {
                    // The true argument asks RestSharp to URL-encode the value, which matters for
                    // values such as "!null" and comma-separated field lists.
                    req.AddQueryParameter(key, value, true);
                }
            }
        }

        /// <summary>
        /// Example with page size 100 and 250 records: offsets 0, 100 and 200 return 100, 100 and
        /// 50 records. The third page is under 100, so the loop ends after three calls. With
        /// exactly 200 records, the third call returns 0 and the break fires.
        /// </summary>
        private async Task<TResponse> HandlePagingAsync(TRequest request, string endpoint, Dictionary<string, string> queryStrings, CancellationToken cancellationToken)
        {
            var accumulatedResponse = new TResponse();

            int offset = 0;
            IRestSharpHttpClient client;
            RestSharp.RestRequest req;
            IPagingProvider currentPagingResponse;

            do
            {
                CreateRequest(request, endpoint, queryStrings, out client, out req);

                req.AddOrUpdateParameter(ApiConstants.QS_Paging_TurnedOn, ApiConstants.QS_Paging_TurnedOn_Value, true);
                req.AddOrUpdateParameter(ApiConstants.QS_Paging_MaxRecords, request.ApiPageSize, true);
                req.AddOrUpdateParameter(ApiConstants.QS_Paging_Offset, offset, true);

                var currentResponse = await HttpHelper.ExecuteRequestAsync<TResponse>(client, req, _logger, cancellationToken, HttpHelper.GetClientOptions(GetEndpoint()));

                // The merge runs before the stop checks, so the last page is always included.
                accumulatedResponse = CombinePagingResponses(accumulatedResponse, currentResponse);

                // Responses not implementing IPagingProvider, including null from a 404, 401 or
                // 403, end the loop after one merge.
                currentPagingResponse = currentResponse as IPagingProvider;

                offset += request.ApiPageSize;

                if (currentPagingResponse == null || currentPagingResponse.NumRecords <= 0)
                {
                    break;
                }
            }
            while (currentPagingResponse?.NumRecords >= request.ApiPageSize);

            return accumulatedResponse;
        }

        /// <summary>
        /// Any handler that turns AllowPaging on must override this, or the first page throws.
        /// </summary>
        public virtual TResponse CombinePagingResponses(TResponse accumulatedResponse, TResponse newResponse)
        {
            throw new NotImplementedException("Please provide a specific implementation when paging is needed.");
        }
    }
}
