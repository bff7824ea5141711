/*
 * Carries two integer bias values, each tagged with its FieldName column name.
 */
using Common;

namespace Entities
{
    public class MaxTimezoneBias
    {
        [FieldName("max_bias")]
        public int MaxBias { get; set; }

        [FieldName("min_bias")]
        public int MinBias { get; set; }
    }
}
