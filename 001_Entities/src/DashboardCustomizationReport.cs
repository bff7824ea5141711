/*
 * Places one saved report on a dashboard setting. It holds the report and its derived type, the
 * tile it fills, the tile control's name, and an optional preferred height and width.
 */
using Common;

namespace Entities
{
    public class DashboardCustomizationReport
    {
        //Saving runtime
        [FieldName("dashboardsettings_id")]
        public int DashboardsettingsId { get; set; }         

        [FieldName("savedreport_id")]
        public int SavedReportId { get; set; }         

        [FieldName("reportderivedtype_id")]
        public int ReportDerivedTypeId  { get; set; }         

        /// <summary>
        /// TileNumber is a byte, so tile numbers range from 0 to 255.
        /// </summary>
        [FieldName("tile_num")]
        public byte TileNumber { get; set; }         

        [FieldName("tile_control")]
        public string TileControlName { get; set; }         

        [FieldName("preferred_height")]
        public int? PreferredHeight { get; set; }         

        [FieldName("preferred_width")]
        public int? PreferredWidth { get; set; }         
    }
}
