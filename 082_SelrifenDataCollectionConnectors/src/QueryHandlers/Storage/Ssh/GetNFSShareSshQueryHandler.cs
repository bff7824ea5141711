/*
 * Lists NFS exports over SSH in CSV form. Each data row becomes a ShareSsh whose path and name
 * both come from the third column.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.SshClients;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;
using Microsoft.Extensions.Logging;
using System.Buffers;
using System.IO;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage.Ssh;
public class GetNFSShareSshQueryHandler : GetQuerySshHandlerBase<GetNFSShareSshQuery, NFSShareSshConfigResponse>
{
    public GetNFSShareSshQueryHandler(ILogger<GetNFSShareSshQueryHandler> logger, IClientFactory sshClientFactory)
        : base(logger, sshClientFactory) { }

    public override string GetCommand()
    {
        return $"isi nfs exports list --format=csv";
    }

    public override NFSShareSshConfigResponse MapResponse(SshNetResponse command)
    {
        var response = new NFSShareSshConfigResponse();
        if (!string.IsNullOrEmpty(command?.Result))
        {
            using var sr = new StringReader(command?.Result);
            using var parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(sr);
            parser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
            parser.SetDelimiters(",");
            // Quoted fields are honoured, so a path containing a comma stays one field instead of
            // shifting the later columns.
            parser.HasFieldsEnclosedInQuotes = true;

            bool isFirst = true;
            while (!parser.EndOfData)
            {
                var rec = parser.ReadFields();
                // The first record is treated as the header and dropped, even when it is the only
                // record.
                if (isFirst)
                {
                    isFirst = false; // skip header
                    continue;
                }
                // Rows with fewer than four fields are skipped without adding a share.
                if (rec.Length >= 4)
                {
                    // Index 2 is the third column. The same value is used for both Path and Name.
                    response.Shares.Add(new ShareSsh() { Path = rec[2], Name = rec[2] }); //  column 2 is "Paths"
                }
            }
        }
        return response;
    }
}
