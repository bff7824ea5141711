/*
 * A dashboard's title and its list of tile descriptions.
 */
using System.Collections.Generic;
using System.Dynamic;

namespace Entities
{
    public class DashboardInfo
    {
        public string Title { get; set; }
        public List<DashboardTileInfo> Tiles { get; set; }

        /// <summary>
        /// Starts Tiles empty so tiles can be added without a null check.
        /// </summary>
        public DashboardInfo()
        {
            Tiles = new List<DashboardTileInfo>();
        }
    }
}
