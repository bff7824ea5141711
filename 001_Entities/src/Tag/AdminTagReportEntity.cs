/*
 * Groups the tag key list and the tag value grid rows into one result.
 */
using System.Collections.Generic;

namespace Entities.Tag
{
    public class AdminTagReportEntity
    {
        public List<AdminTagKeyEntity> tagKeys { get; set; }

        public List<AdminTagValueGridEntity> tagValues { get; set; }
    }
}
