/*
 * Base for MediatR handlers that answer a query by running one shell command over SSH. Handle
 * stores the query in Request and asks the subclass for the command text. It then opens a client
 * from the factory using the query's credentials, host and capture settings, runs the command, and
 * disposes the client. Finally it hands the raw output to MapResponse, which by default
 * deserializes JSON into TResponse and which subclasses override to parse other formats. Request
 * keeps only the latest query on the instance.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.SshClients;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;
using MediatR;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage.Ssh
{
    public abstract class GetQuerySshHandlerBase<TRequest, TResponse> : IRequestHandler<TRequest, TResponse>
    where TRequest : GetQuerySshBase<TResponse>
    where TResponse : class, new()
    {
        protected readonly ILogger _logger;
        protected readonly IClientFactory _clientFactory;

        /// <summary>
        /// Called after Request is set, so implementations may read query fields from it.
        /// </summary>
        public abstract string GetCommand();

        protected GetQuerySshHandlerBase(ILogger logger, IClientFactory sshClientFactory)
        {
            _logger = logger;
            _clientFactory = sshClientFactory;
        }

        /// <summary>
        /// Returns an empty dictionary; Handle never calls it.
        /// </summary>
        public virtual Dictionary<string, string> GetQueryStrings()
        {
            return new Dictionary<string, string>();
        }

        internal TRequest Request { get; set; }

        public async Task<TResponse> Handle(TRequest request, CancellationToken cancellationToken)
        {
            // Cancellation is checked before any connection is opened.
            cancellationToken.ThrowIfCancellationRequested();

            Request = request;

            var command = GetCommand();
            var client = _clientFactory.CreateSshNetClient();
            var req = new SshNetClientRequest()
            {
                username = Request.user,
                password = Request.password,
                host = Request.HostUrl,
                attempt = Request.Attempt,
                playback = Request.playback,
                capture = Request.capture,
                CommandTimeoutSeconds = Request.CommandTimeoutSeconds
            };
            SshNetResponse response;
            try
            {
                // Connect sits inside the try block, so a failed connect still reaches Dispose.
                client.Connect(req);

                // Dispose below runs in the finally block, whether this call returns or throws.
                response = await client.ExecuteCommandAsync(command, cancellationToken);
            }
            finally
            {
                client.Dispose();
            }

            // Mapping runs after the client is disposed and works only on the captured response.
            return MapResponse(response);
        }

        public virtual TResponse MapResponse(SshNetResponse command)
        {
            try
            {
                return JsonConvert.DeserializeObject<TResponse>(command.Result);
            }
            catch
            {
                // Any deserialization failure, such as non-JSON text, is rethrown with the raw
                // output in the message.
                throw new InvalidOperationException($"Failed to map SSH response to {typeof(TResponse).Name}. Raw: {command.Result}");
            }
        }        

    }
}
