/*
 * Runs one command through the given SSH client and turns its text output into TResponse. Blank
 * output logs a warning and returns default. Output starting with "{" is deserialized with
 * Newtonsoft, and anything else throws.
 */
using Selrifen.DataCollection.Connectors.Abstractions.SshClients;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.Common
{
    public static class SshHelper
    {
        public static async Task<TResponse> ExecuteCommandAsync<TResponse>(ISshNetClient client, SshNetClientRequest request, ILogger logger, CancellationToken cancellationToken)
        {
            var result = await client.ExecuteCommandAsync(request.command, cancellationToken);

            if (string.IsNullOrWhiteSpace(result.Result))
            {
                logger.LogWarning("SSH command returned an empty response.");
                return default;
            }

            // Requesting string always throws, as does non-blank output that is not a JSON object,
            // such as an array starting with "[".
            if (typeof(TResponse) != typeof(string) && result.Result.TrimStart().StartsWith("{"))
            {
                logger.LogTrace("Parsing SSH JSON response into {TResponse}", typeof(TResponse).Name);
                return JsonConvert.DeserializeObject<TResponse>(result.Result);
            }

            throw new NotSupportedException($"Custom parsing for {typeof(TResponse).Name} is not implemented.");
        }
    }
}
