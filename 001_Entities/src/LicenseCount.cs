/*
 * Wraps a single integer Count, tagged with the FieldName Count.
 */
using Common;

namespace Entities
{
    public class LicenseCount
    {
        [Common.FieldName("Count")]
        public int Count { get; set; }
    }
}
