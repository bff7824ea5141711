/*
 * Lists SMB shares by running the share list command in CSV form and mapping each data row's first
 * two columns to a share name and path. The first row is treated as a header and dropped. Blank
 * output yields a response with no rows added, never null.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.SshClients;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;
using Microsoft.Extensions.Logging;
using Microsoft.VisualBasic.FileIO;
using System.IO;
using ShareSsh = Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh.ShareSsh;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage.Ssh
{
    public class GetSMBShareSshQueryHandler : GetQuerySshHandlerBase<GetSMBShareSshQuery, SMBShareSshConfigResponse>
    {
        public GetSMBShareSshQueryHandler(ILogger<GetSMBShareSshQueryHandler> logger, IClientFactory sshClientFactory) : base(logger, sshClientFactory)
        {
        }

        public override string GetCommand()
        {
            return "isi smb shares list --format=csv";
        }

        public override SMBShareSshConfigResponse MapResponse(SshNetResponse command)
        {
            // Created up front so callers always get a non-null object.
            var response = new SMBShareSshConfigResponse();
            if (!string.IsNullOrEmpty(command?.Result))
            {
                using var sr = new StringReader(command?.Result);
                using var parser = new TextFieldParser(sr);

                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(",");
                // Quoted fields let names or paths that contain commas parse as a single field.
                parser.HasFieldsEnclosedInQuotes = true;

                // Skip header
                bool header = true;
                while (!parser.EndOfData)
                {
                    string[] fields = parser.ReadFields();
                    if (header)
                    {
                        header = false;
                        continue;
                    }


                    // Rows with fewer than two fields are skipped, and any extra columns are
                    // ignored.
                    if (fields.Length >= 2)
                    {
                        response.Shares.Add(new ShareSsh()
                        {
                            Name = fields[0],
                            Path = fields[1]
                        });
                    }
                }
            }
            return response;
        }
    }
}
