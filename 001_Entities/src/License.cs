/*
 * Holds one product license key string, tagged productlicense.
 */
using Common;

namespace Entities
{
    public class License
    {
        [Common.FieldName("productlicense")]
        public string ProductKey { get; set; }

    }
}
