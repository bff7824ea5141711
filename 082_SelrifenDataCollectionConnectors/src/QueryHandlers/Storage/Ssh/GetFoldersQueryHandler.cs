/*
 * Lists the subfolders of a parent path over SSH with find. Each printed path is mapped to a
 * Folder that holds the full path and its last segment as the name.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.SshClients;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage.Ssh;
public class GetFoldersQueryHandler : GetQuerySshHandlerBase<GetFoldersQuery, FoldersResponse>
{
    public GetFoldersQueryHandler(ILogger<GetFoldersQueryHandler> logger, IClientFactory sshClientFactory)
        : base(logger, sshClientFactory) { }

    //example: find '/ifs/data/test' -type d -mindepth 1 -maxdepth '1'
    public override string GetCommand()
    {
        // -mindepth 1 leaves out the parent itself. Both ParentPath and DepthLevel are
        // shell-quoted, so the depth reaches find as a quoted argument.
        return "find {basePath} -type d -mindepth 1 -maxdepth {maxDepth}".Replace("{basePath}", QuoteForShell(Request.ParentPath)).Replace("{maxDepth}", QuoteForShell(Request.DepthLevel));
    }

    public override FoldersResponse MapResponse(SshNetResponse command)
    {
        var response = new FoldersResponse();
        if (!string.IsNullOrEmpty(command?.Result))
        {
            // Splitting on the newline character alone leaves a trailing carriage return on CRLF
            // output, and Trim removes it before the path and name are taken.
            response.Folders = command.Result.Split('\n', StringSplitOptions.RemoveEmptyEntries).
                                Select(line => new Folder() { Path = line.Trim(), Name = getFolderName(line.Trim()) }).ToList();
        }
        return response;
    }

    private string getFolderName(string path)
    {
        if (string.IsNullOrWhiteSpace(path))
            return string.Empty;

        path = path.TrimEnd('/');
        // For /ifs/data/test/ the trailing slash is dropped and test is returned. A path without
        // any slash comes back whole, because LastIndexOf gives -1 and the substring starts at 0.
        return path.Substring(path.LastIndexOf('/') + 1);
    }

    private static string QuoteForShell(string value)
    {
        // Uses the same single-quote wrapping as the folder-size handler.
        return "'" + (value ?? string.Empty).Replace("'", "'\\''") + "'";
    }
}
