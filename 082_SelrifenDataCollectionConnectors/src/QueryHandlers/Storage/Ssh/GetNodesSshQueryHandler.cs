/*
 * Runs isi status -q over SSH and builds one node entry for each line that has at least seven
 * non-empty pipe-separated columns and a slash in the seventh. All other lines of the output fail
 * these checks and add nothing.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.SshClients;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.Common;
using Microsoft.Extensions.Logging;
using System;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage.Ssh;
public class GetNodesSshQueryHandler : GetQuerySshHandlerBase<GetNodesSshQuery, NodesSshResponse>
{
    public GetNodesSshQueryHandler(ILogger<GetNodesSshQueryHandler> logger, IClientFactory sshClientFactory)
        : base(logger, sshClientFactory) { }

    public override string GetCommand()
    {
        return $"isi status -q";
    }

    public override NodesSshResponse MapResponse(SshNetResponse command)
    {
        var response = new NodesSshResponse();

        // Based on example:
        // 1| EXAMPLE-NODE-1        |RDONLY  | L2  | 100% | 1.1% | 97.8TB/93.9TB(96%*)| STABLE
        // 14| EXAMPLE-NODE-14      |RDONLY  | L2  | 100% | 1.1% | 97.0TB/93.9TB(96%*)| WARN
        if (!string.IsNullOrEmpty(command?.Result))
        {
            // Both Windows and Unix line endings are accepted, and blank lines are dropped.
            var lines = command?.Result.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string line in lines)
            {
                var cols = line.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                // The split removes empty cells, so column positions count only non-empty ones.
                // Lines with fewer than seven columns are ignored.
                if (cols.Length >= 7)
                {
                    string name = cols[0].Trim();

                    // Size Used/Avail(Pct)
                    var sizeUsedAvail = cols[6].Trim();
                    // In the sample row the seventh column is 97.8TB/93.9TB(96%*).
                    if (sizeUsedAvail.Contains("/"))
                    {
                        var parts = sizeUsedAvail.Split(new[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                        var used = parts[0].Trim();
                        // The text after the slash is cut at the first parenthesis, so
                        // 93.9TB(96%*) gives 93.9TB, while the part before the slash gives 97.8TB.
                        var size = parts[1].Split(new[] { "(" }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();

                        var usedBytes = used.ConvertToBytes();
                        var sizeBytes = size.ConvertToBytes();                       

                        // The value before the slash goes to Size and the value after it to
                        // Capacity, both as bytes from ConvertToBytes.
                        response.Nodes.Add(new ShareSsh { Name = name, Size = usedBytes, Capacity = sizeBytes });
                    }
                }    
                
            }
        }
        return response;
    }
}
