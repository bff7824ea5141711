/*
 * Reads the software version by running the version command and taking the first four-part dotted
 * number that follows the fixed product prefix in the output. Matching ignores case and allows any
 * whitespace between the words. When the output is blank or nothing matches, Version keeps
 * whatever value the new object gave it.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.SshClients;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;
using Microsoft.Extensions.Logging;
using System.Text.RegularExpressions;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage.Ssh
{
    public class GetVersionSshQueryHandler : GetQuerySshHandlerBase<GetVersionSshQuery, VersionResponse>
    {
        public GetVersionSshQueryHandler(ILogger<GetVersionSshQueryHandler> logger, IClientFactory sshClientFactory) : base(logger, sshClientFactory)
        {
        }

        public override string GetCommand()
        {
            return "isi version";
        }

        public override VersionResponse MapResponse(SshNetResponse command)
        {
            var response = new VersionResponse();
            if (!string.IsNullOrEmpty(command?.Result))
            {
                var assemblyVersionRegex = new Regex(@"Isilon\s+OneFS\s+(\d+\.\d+\.\d+\.\d+)", RegexOptions.IgnoreCase);
                var match = assemblyVersionRegex.Match(command.Result);
                if (match.Success)
                {
                    // Group 1 holds only the digits and dots, without the prefix.
                    response.Version = match.Groups[1].Value;
                }
            }
            return response;
        }
    }
}
