/*
 * Declares a GET query that yields a SoftwareVersionResponse and adds no members.
 */
using Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Queries.Storage;

public class SoftwareVersionQuery : GetQueryBase<SoftwareVersionResponse>
{
}
