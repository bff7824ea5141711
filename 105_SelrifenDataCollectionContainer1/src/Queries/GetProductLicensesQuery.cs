/*
 * Query with no inputs, answered with a sequence of ProductLicense values.
 */
using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Container1.Domain.Queries
{
    public class GetProductLicensesQuery : IQuery<IEnumerable<ProductLicense>>
    {
    }
}
