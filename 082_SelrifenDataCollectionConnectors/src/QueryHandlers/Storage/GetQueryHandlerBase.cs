/*
 * Holds the shared request pipeline for the REST storage queries. A subclass supplies an endpoint
 * template and, optionally, query parameters. Handle stores the request first, then asks for the
 * endpoint, builds the URL, adds the parameters and runs the call through HttpHelper. The reply is
 * deserialised into TResponse.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.Common;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage;

public abstract class GetQueryHandlerBase<TRequest, TResponse> : IRequestHandler<TRequest, TResponse>
    where TRequest : GetQueryBase<TResponse>, IRequest<TResponse>
    where TResponse : class, new()
{
    #region Constructors

    protected readonly ILogger _logger;
    protected readonly IClientFactory _clientFactory;

    protected GetQueryHandlerBase(
        ILogger logger,
        IClientFactory httpClientFactory)
    {
        _logger = logger;
        _clientFactory = httpClientFactory;
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Set on every Handle call so that overrides can read request fields while building their
    /// endpoint or parameters.
    /// </summary>
    internal TRequest Request { get; set; }

    #endregion Properties

    #region Methods

    public async Task<TResponse> Handle(TRequest request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // This must happen before GetEndpoint, because overrides such as the quotas handler read
        // Request to build the path.
        Request = request;

        var endpoint = GetEndpoint();
        var httpClient = _clientFactory.CreateRestSharpClient();

        // ApiVersion fills {0}. For example, platform/{0}/snapshot/snapshots with version 12
        // becomes ApiUrl followed by platform/12/snapshot/snapshots. Templates without {0} stay as
        // they are.
        var restRequest = HttpHelper.CreateRequest(string.Format(request.ApiUrl + endpoint, request.ApiVersion), request, _logger);
        var queryStrings = GetQueryStrings();
        // Null from an override is tolerated and means no parameters. The default returns an empty
        // dictionary, which adds nothing.
        if (queryStrings != null)
        {
            foreach (var item in queryStrings)
            {
                restRequest.AddQueryParameter(item.Key, item.Value, encode: true);
            }
        }

        // The client options are chosen by the unformatted endpoint template, not by the final
        // URL.
        var result = await HttpHelper.ExecuteRequestAsync<TResponse>(httpClient, restRequest, _logger, cancellationToken, HttpHelper.GetClientOptions(endpoint));
        return result;
    }

    public abstract string GetEndpoint();

    public virtual Dictionary<string, string> GetQueryStrings()
        => new Dictionary<string, string>();

    #endregion Methods
}
