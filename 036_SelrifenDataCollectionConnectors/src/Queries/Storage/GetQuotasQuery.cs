/*
 * Requests quotas as QuotasResponse; FolderPath is optional and stays null unless set.
 */
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;

public class GetQuotasQuery : GetQueryBase<QuotasResponse>
{
    public string? FolderPath { get; set; }
}
