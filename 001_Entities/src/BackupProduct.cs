/*
 * Holds one backup product row: its id, several name variants, the vendor, two schema strings and
 * a mapping flag. Each property carries a FieldName string that can differ from its own name.
 */
using Common;

namespace Entities
{
    public class BackupProduct
    {
        [FieldName("product_id")]
        public int ProductId { get; set; }

        [FieldName("productname")]
        public string ProductName { get; set; }

        [FieldName("displayname")]
        public string DisplayName { get; set; }

        [FieldName("reportdisplayname")]
        public string ReportDisplayName { get; set; }

        [FieldName("vendorname")]
        public string VendorName { get; set; }

        [FieldName("properties_definition")]
        public string PropertiesSchema { get; set; }

        /// <summary>
        /// The FieldName here, plugin_descriptor, does not echo the property name, so search for
        /// both when tracing this value.
        /// </summary>
        [FieldName("plugin_descriptor")]
        public string ProductDescriptionSchema { get; set; }

        [FieldName("inventory_mapping_available")]
        public bool InventoryMappingAvailable { get; set; }
    }
}
