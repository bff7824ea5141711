/*
 * Reads quota usage for one path by running the quota list command, filtered to that path, in CSV
 * form. The path is single-quoted for the shell before it is substituted in. MapResponse skips the
 * header row and builds a FolderSize from each later row, so the last row wins. It returns null
 * when the output is empty or has no data rows.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.SshClients;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;
using Microsoft.Extensions.Logging;
using Microsoft.VisualBasic.FileIO;
using System.IO;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage.Ssh
{
    public class GetQuotaSizeQueryHandler : GetQuerySshHandlerBase<GetQuotaSizeQuery, FolderSize>
    {
        public GetQuotaSizeQueryHandler(ILogger<GetQuotaSizeQueryHandler> logger, IClientFactory sshClientFactory) : base(logger, sshClientFactory)
        {
        }

        public override string GetCommand()
        {
            return "isi quota list --path={folderPath} --format=csv".Replace("{folderPath}", QuoteShellArgument(Request.FolderPath));
        }

        /// <summary>
        /// Wraps the value in single quotes and turns each inner quote into '\'', so a'b becomes
        /// 'a'\''b' and null becomes ''.
        /// </summary>
        private static string QuoteShellArgument(string value)
        {
            return "'" + (value ?? string.Empty).Replace("'", "'\\''") + "'";
        }

        public override FolderSize MapResponse(SshNetResponse command)
        {
            FolderSize folderSize = null;
            if (!string.IsNullOrEmpty(command?.Result))
            {
                using var sr = new StringReader(command?.Result);
                using var parser = new TextFieldParser(sr);

                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(",");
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

                    
                     if (fields.Length >= 2)
                     {
                        folderSize = new FolderSize();
                        var logicalUsage = (long)0;
                        // Column index 7 becomes Size and index 4 becomes Capacity. long.TryParse
                        // accepts integer text only, so decimal text or a failed parse leaves 0.
                        long.TryParse(fields[7], out logicalUsage);

                        var totalDecimal = (long)0;
                        long.TryParse(fields[4], out totalDecimal);
                        folderSize.Size = logicalUsage;
                        folderSize.Capacity = totalDecimal;
                     }
                }
            }
            return folderSize;
        }
    }
}
