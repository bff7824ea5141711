/*
 * Creates REST, SSH and generic clients, choosing for each among a plain, a capturing and a
 * playback variant according to configuration. Each Create method reads the "Capture" and
 * "Playback" keys afresh on every call. Capture is tested first, so when both are on, the capture
 * variant is returned. Capture and playback variants receive the shared IMediator while plain ones
 * do not, and every REST variant wraps the same lazily created IRestClient.
 */
using System;
using Selrifen.DataCollection.Connectors.Abstractions.GenericClients;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.Connectors.Abstractions.SshClients;
using Selrifen.DataCollection.Connectors.GenericClients;
using Selrifen.DataCollection.Connectors.HttpClients;
using Selrifen.DataCollection.Connectors.SshClients;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Microsoft.Extensions.Logging;
using Renci.SshNet;
using Selrifen.DataCollection.Connectors.Abstractions;
using Microsoft.Extensions.Configuration;
using RestSharp;
using System.Text.Json;
using MediatR;

namespace Selrifen.DataCollection.Connectors.Factories
{
    public class ClientFactory : IClientFactory
    {
        /// <summary>
        /// Takes one typed logger per concrete client class, so each created client logs under its
        /// own category. It also takes the configuration that selects the variant on each call.
        /// </summary>
        public ClientFactory(
            IConfiguration configuration,
            ILogger<ClientFactory> logger,
            ILogger<RestSharpHttpClient> clientLogger,
            ILogger<RestSharpHttpClientWithCapture> clientWithCaptureLogger,
            ILogger<RestSharpHttpClientWithPlayback> clientWithPlaybackLogger,
            Lazy<RestSharp.IRestClient> client,
            ILogger<SshNetClient> sshLogger,
            ILogger<SshNetClientWithCapture> sshWithCaptureLogger,
            ILogger<SshNetClientWithPlayback> sshWithPlaybackLogger,
            ILogger<GenericClient> genericLogger,
            ILogger<GenericClientWithCapture> genericWithCaptureLogger,
            ILogger<GenericClientWithPlayback> genericWithPlaybackLogger,
            IMediator mediator)
        {
            _sshLogger = sshLogger;
            _sshWithCaptureLogger = sshWithCaptureLogger;
            _sshWithPlaybackLogger = sshWithPlaybackLogger;
            _genericLogger = genericLogger;
            _genericWithCaptureLogger = genericWithCaptureLogger;
            _genericWithPlaybackLogger = genericWithPlaybackLogger;
            _configuration = configuration;
            _logger = logger;
            _clientLogger = clientLogger;
            _clientWithCaptureLogger = clientWithCaptureLogger;
            _clientWithPlaybackLogger = clientWithPlaybackLogger;
            _client = client;
            _mediator = mediator;
        }

        private readonly ILogger<SshNetClient> _sshLogger;
        private readonly ILogger<SshNetClientWithCapture> _sshWithCaptureLogger;
        private readonly ILogger<SshNetClientWithPlayback> _sshWithPlaybackLogger;
        private readonly ILogger<GenericClient> _genericLogger;
        private readonly ILogger<GenericClientWithCapture> _genericWithCaptureLogger;
        private readonly ILogger<GenericClientWithPlayback> _genericWithPlaybackLogger;

        private readonly IConfiguration _configuration;
        private readonly ILogger<ClientFactory> _logger;
        private readonly ILogger<RestSharpHttpClient> _clientLogger;
        private readonly ILogger<RestSharpHttpClientWithCapture> _clientWithCaptureLogger;
        private readonly ILogger<RestSharpHttpClientWithPlayback> _clientWithPlaybackLogger;
        /// <summary>
        /// The underlying IRestClient is not created until the first REST client is built. After
        /// that, every REST client from this factory uses that same instance.
        /// </summary>
        private readonly Lazy<IRestClient> _client;
        private readonly IMediator _mediator;

        public IRestSharpHttpClient CreateRestSharpClient()
        {
            // The comparison is ordinal and case-sensitive against bool.TrueString, so only
            // exactly "True" turns a mode on. "true", "1" or a missing key leave it off.
            bool captureEnabled = string.Equals(_configuration["Capture"], bool.TrueString);
            bool playbackEnabled = string.Equals(_configuration["Playback"], bool.TrueString);

            if (captureEnabled)
            {
                _logger.LogTrace("Creating {instance}", nameof(RestSharpHttpClientWithCapture));
                return new RestSharpHttpClientWithCapture(_clientWithCaptureLogger, _client.Value, _mediator);
            }

            // Playback is reached only when capture is off.
            if (playbackEnabled)
            {
                _logger.LogTrace("Creating {instance}", nameof(RestSharpHttpClientWithPlayback));
                return new RestSharpHttpClientWithPlayback(_clientWithPlaybackLogger, _client.Value, _mediator);
            }

            _logger.LogTrace("Creating {instance}", nameof(RestSharpHttpClient));
            return new RestSharpHttpClient(_clientLogger, _client.Value);
        }

        /// <summary>
        /// Uses the same selection as the REST method, but the plain SSH client is built with its
        /// logger alone.
        /// </summary>
        public ISshNetClient CreateSshNetClient()
        {
            bool captureEnabled = string.Equals(_configuration["Capture"], bool.TrueString);
            bool playbackEnabled = string.Equals(_configuration["Playback"], bool.TrueString);

            if (captureEnabled)
            {
                _logger.LogTrace("Creating {instance}", nameof(SshNetClientWithCapture));
                return new SshNetClientWithCapture(_sshWithCaptureLogger, _mediator);
            }

            if (playbackEnabled)
            {
                _logger.LogTrace("Creating {instance}", nameof(SshNetClientWithPlayback));
                return new SshNetClientWithPlayback(_sshWithPlaybackLogger, _mediator);
            }

            _logger.LogTrace("Creating SSH {instance}", nameof(SshNetClient));
            return new SshNetClient(_sshLogger);
        }

        /// <summary>
        /// useSequence is forwarded only to the capture and playback variants; the plain client
        /// ignores it.
        /// </summary>
        public IGenericClient CreateGenericClient(bool useSequence = false)
        {
            bool captureEnabled = string.Equals(_configuration["Capture"], bool.TrueString);
            bool playbackEnabled = string.Equals(_configuration["Playback"], bool.TrueString);

            // The plain client is built before the mode checks. The capture variant wraps it, the
            // plain branch returns it, and the playback branch leaves it unused.
            var genericClient = new GenericClient(_genericLogger);

            if (captureEnabled)
            {
                _logger.LogTrace("Creating {instance}", nameof(GenericClientWithCapture));
                return new GenericClientWithCapture(genericClient, _mediator, _genericWithCaptureLogger, useSequence);
            }

            if (playbackEnabled)
            {
                _logger.LogTrace("Creating {instance}", nameof(GenericClientWithPlayback));
                // The playback variant is constructed without an inner client, taking only the
                // mediator, its logger and the sequence flag.
                return new GenericClientWithPlayback(_mediator, _genericWithPlaybackLogger, useSequence);
            }

            _logger.LogTrace("Creating {instance}", nameof(GenericClient));
            return genericClient;
        }
    }
}
