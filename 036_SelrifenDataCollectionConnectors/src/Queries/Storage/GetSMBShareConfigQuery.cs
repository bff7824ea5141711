/*
 * Requests SMB share configuration, adding no fields to GetQueryBase.
 */
using PowerScaleOneFS.Dto;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;

public class GetSMBShareConfigQuery : GetQueryBase<SMBShareConfigResponse>
{
}
