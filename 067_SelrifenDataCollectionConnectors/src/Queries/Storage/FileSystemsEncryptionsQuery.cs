using Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.DataDomain.Domain.Queries.Storage;

/// <summary>
/// Represents an API query to get file systems encryptions
/// </summary>
public class FileSystemsEncryptionsQuery : GetQueryBase<FileSystemsEncryptionsResponse>;
