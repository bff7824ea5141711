/*
 * Settable description of one activity series task: type and status lists, an optional log depth
 * and a name.
 */
using System.Collections.Generic;

namespace RubrikSecurityCloud.Bll.Models
{
    public sealed class ActivitySeriesTaskDefinition
    {
        public List<string> Types { get; set; }
        public List<string> Statuses { get; set; }
        public int? LogDepth { get; set; }
        public string Name { get; set; }
    }
}
