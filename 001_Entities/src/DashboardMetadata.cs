/*
 * Describes one tile of a named dashboard: the saved report and derived type GUIDs it shows, its
 * tile number, the control name and an optional preferred size.
 */
using Common;
using System;

namespace Entities
{
    public class DashboardMetadata
    {
        [Common.FieldName("dashboardname")]
        public string DashboardName { get; set; }
        [Common.FieldName("savedreport_guid")]
        public Guid SavedReportGuid { get; set; }
        [Common.FieldName("reportderivedtype_guid")]
        public Guid DerivedTypeGuid { get; set; }
        /// <summary>
        /// TileNumber is a byte, so tile numbers range from 0 to 255.
        /// </summary>
        [Common.FieldName("tile_num")]
        public byte TileNumber { get; set; }
        [Common.FieldName("tile_control")]
        public string TileControlName { get; set; }
        /// <summary>
        /// Both preferred sizes are nullable, so a tile may carry neither, one or both.
        /// </summary>
        [Common.FieldName("preferred_height")]
        public int? PreferredHeight { get; set; }
        [Common.FieldName("preferred_width")]
        public int? PreferredWidth { get; set; }
    }
}
