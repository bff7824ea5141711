/*
 * Requests a file system listing as FileSystemResponse, adding no fields to GetQueryBase.
 */
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;

public class GetFileSystemQuery : GetQueryBase<FileSystemResponse>
{
}
