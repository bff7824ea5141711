/*
 * Holds a named price list with three decimal charges: per backup job, per backup megabyte and per
 * occupancy megabyte.
 */
using Common;

namespace Entities
{
    public class PriceList
    {

        /// <summary>
        /// Id is nullable, allowing a price list that has no id.
        /// </summary>
        [FieldName("pricelist_id")]
        public int? Id { get; set; }

        [FieldName("pricelistname")]
        public string Name { get; set; }

        [FieldName("pricelistdesc")]
        public string Description { get; set; }

        [FieldName("chargeperbackupjob")]
        public decimal PricePerBackupJob { get; set; }

        [FieldName("chargeperbackupjobmegabyte")]
        public decimal PricePerBackupMegabyte { get; set; }

        [FieldName("chargeperocupmegabyte")]
        public decimal PricePerOcupancyMegabyte { get; set; }

    }
}
