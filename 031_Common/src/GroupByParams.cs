using System.Collections.Generic;

namespace Common
{
    /// <summary>
    ///   <para>A container for group by params, it used for geting report grid data.</para>
    /// </summary>
    public class GroupByParams
    {
        public string groupCol { get; set; }
        public string groupBy { get; set; }
        public Dictionary<string, ColumnProperties> groupOps { get; set; }
    }
}
