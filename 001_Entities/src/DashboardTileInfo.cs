/*
 * Describes one tile: a title, the Guid of its derived report type and the query criteria it uses.
 */
using System;
using System.Dynamic;
using Entities.QueryTypes;

namespace Entities
{
    public class DashboardTileInfo
    {
        public string Title { get; set; }
        public Guid DerivedReportTypeGuid { get; set; }
        public QueryCriteria Сriteria { get; set; }

        /// <summary>
        /// Gives each tile its own empty QueryCriteria, so the Cyrillic-initial Сriteria is
        /// non-null until set otherwise.
        /// </summary>
        public DashboardTileInfo()
        {
            Сriteria = new QueryCriteria();
        }
    }
}
