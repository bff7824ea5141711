/*
 * Bundles the tag key list and the tag value grid list for one report.
 */
using Common;
using System.Collections.Generic;

namespace Entities.Tag
{
    public class AdminTagReportEntity
    {
        public List<AdminTagKeyEntity> tagKeys { get; set; }
        public List<AdminTagValueGridEntity> tagValues { get; set; }
    }
}
