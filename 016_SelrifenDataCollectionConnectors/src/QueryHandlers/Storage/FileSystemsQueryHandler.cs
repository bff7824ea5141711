/*
 * Fetches the file system list with a single unpaged GET; request building, auth and parsing all
 * come from QueryHandlerBase.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;
using MediatR;

namespace Selrifen.DataCollection.Connectors.DataDomain.Infra.QueryHandlers.Storage
{
    public class FileSystemsQueryHandler : QueryHandlerBase<FileSystemsQuery, FileSystemsResponse>
    {
        public FileSystemsQueryHandler(ILogger<FileSystemsQueryHandler> logger, IClientFactory httpClientFactory) : base(logger, httpClientFactory)
        {
        }

        /// <summary>
        /// Relative path appended to the query's ApiUrl by the base class.
        /// </summary>
        public override string GetEndpoint() => "api/v1.0/dd-systems/0/file-systems";
    }
}
