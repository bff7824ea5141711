/*
 * Builds a RestSharp client whose redirect following and server-certificate checking are read from
 * the RestClient section of configuration.
 */
using Microsoft.Extensions.Configuration;
using RestSharp;
using System;
using System.Net.Security;

namespace Selrifen.DataCollection.Connectors.HttpClients;

public class CustomRestClient : RestClient
{
    public CustomRestClient(IConfiguration configuration)
        : base(options: CreateRestClientOptions(configuration), configureDefaultHeaders: null, configureSerialization: null, useClientFactory: false)
    {
    }

    private static RestClientOptions CreateRestClientOptions(IConfiguration configuration)
    {
        // Each switch is on only when its setting is the text "true", in any case. A missing key,
        // any other text or a null configuration leaves it off.
        var followRedirects = configuration?["RestClient:FollowRedirects"]?.Equals("true", StringComparison.InvariantCultureIgnoreCase) ?? false;
        var bypassCertificateValidation = configuration?["RestClient:BypassCertificateValidation"]?.Equals("true", StringComparison.InvariantCultureIgnoreCase) ?? false;

        return new RestClientOptions
        {
            RemoteCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) =>
            {
                // A server certificate is accepted whenever the bypass setting is on. Otherwise it
                // is accepted only when the TLS handshake reported no policy errors.
                return bypassCertificateValidation || sslPolicyErrors == SslPolicyErrors.None;
            },
            FollowRedirects = followRedirects
        };
    }
}
