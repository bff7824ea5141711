/*
 * Runs isi status -q over SSH and reads four values from its text output: the cluster name, the
 * VHS size, the total size and the used capacity. GetCommand supplies the command and MapResponse
 * turns the output into the response. Each size comes from the text after its label and is
 * converted to bytes by ConvertToBytes.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.SshClients;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.Common;
using Microsoft.Extensions.Logging;
using System;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage.Ssh;
public class GetClusterSshQueryHandler : GetQuerySshHandlerBase<GetClusterSshQuery, ClusterSshConfigResponse>
{
    public GetClusterSshQueryHandler(ILogger<GetClusterSshQueryHandler> logger, IClientFactory sshClientFactory)
        : base(logger, sshClientFactory) { }

    public override string GetCommand()
    {
        return $"isi status -q";
    }

    public override ClusterSshConfigResponse MapResponse(SshNetResponse command)
    {
        var response = new ClusterSshConfigResponse();
        // Empty or missing output yields a response with every field at its default.
        if (!string.IsNullOrEmpty(command?.Result))
        {
            var lines = command.Result.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string line in lines)
            {
                // Labels are matched at the start of the trimmed line, ignoring case. If a label
                // appears more than once, the last matching line wins because each match
                // overwrites the field.
                var trimmedLine = line.TrimStart();

                if (trimmedLine.StartsWith("cluster name:", StringComparison.OrdinalIgnoreCase))
                {
                    var parts = line.Split(':');
                    response.Name = parts[1].Trim();
                }
                if (trimmedLine.StartsWith("vhs size:", StringComparison.OrdinalIgnoreCase))
                    response.UsedVHS = ParseFirstSizeToken(line);

                // Only lines that begin with Size: match here, so the VHS Size line is kept for
                // UsedVHS and never sets Total.
                if (trimmedLine.StartsWith("Size:", StringComparison.OrdinalIgnoreCase) &&
                    !trimmedLine.StartsWith("VHS Size:", StringComparison.OrdinalIgnoreCase))
                    response.Total = ParseFirstSizeToken(line);

                if (trimmedLine.StartsWith("Used:", StringComparison.OrdinalIgnoreCase))
                    response.Used = ParseFirstSizeToken(line);

            }
        }
        return response;
    }
    /// <summary>
    /// Turns the first value after a label into bytes, or returns 0 when the line has no usable
    /// value.
    /// </summary>
    private static long ParseFirstSizeToken(string line)
    {
        // "X: 2.2TB (80.23%) ..." -> take right side after ':' then take first token "2.2TB"
        var parts = line.Split(new[] { ':' }, 2);
        // The split is limited to two parts, so any colons after the label stay in the value. A
        // line without a colon gives 0.
        if (parts.Length < 2) return 0;

        var tokens = parts[1].Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        // Nothing but whitespace after the colon also gives 0.
        if (tokens.Length == 0) return 0;

        var firstToken = tokens[0];
        return Common.Extensions.ConvertToBytes(firstToken);
    }
}
