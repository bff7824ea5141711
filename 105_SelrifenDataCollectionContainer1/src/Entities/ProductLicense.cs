/*
 * License text is fixed at creation; InsertedDate stays settable afterwards.
 */
namespace Selrifen.DataCollection.Container1.Domain.Entities
{
    public class ProductLicense
    {
        public required string License { get; init; }
        public DateTime InsertedDate { get; set; }
    }
}
