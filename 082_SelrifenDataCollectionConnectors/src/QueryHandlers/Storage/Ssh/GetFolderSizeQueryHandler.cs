/*
 * Gets the size of one folder over SSH by running du on the request's FolderPath and parsing the
 * single number it prints.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.SshClients;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.Common;
using Microsoft.Extensions.Logging;
using System;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage.Ssh;
public class GetFolderSizeQueryHandler : GetQuerySshHandlerBase<GetFolderSizeQuery, FolderSize>
{
    public GetFolderSizeQueryHandler(ILogger<GetFolderSizeQueryHandler> logger, IClientFactory sshClientFactory)
        : base(logger, sshClientFactory) { }

    //example: "du -ks '/ifs/data/test1' | awk '{print $1 * 1024}'"
    public override string GetCommand()
    {
        // du -k reports kilobytes and awk multiplies by 1024, so the printed number is already in
        // bytes. The path is shell-quoted before it replaces the placeholder.
        return "du -ks {folderPath} | awk '{print $1 * 1024}'".Replace("{folderPath}", QuoteForShell(Request.FolderPath));
    }

    public override FolderSize MapResponse(SshNetResponse command)
    {
        var response = new FolderSize();
        // Output that is empty or is not a whole number after trimming leaves Size at its default.
        if (!string.IsNullOrEmpty(command?.Result) && long.TryParse(command.Result.Trim(), out var sizeBytes))
        {
            response.Size = sizeBytes;
        }
        return response;
    }

    /// <summary>
    /// Wraps the value in single quotes and turns each embedded quote into '\''. For example, a'b
    /// becomes 'a'\''b', and null becomes ''.
    /// </summary>
    private static string QuoteForShell(string value)
    {
        return "'" + (value ?? string.Empty).Replace("'", "'\\''") + "'";
    }
}
