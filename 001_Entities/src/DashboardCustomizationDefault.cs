/*
 * Links a default entry to a dashboard setting by dashboardsettings_id, optionally for one user
 * when user_id is set.
 */
using Common;

namespace Entities
{
    public class DashboardCustomizationDefault
    {
        [FieldName("dashboarddefault_id")]
        public int dashboarddefault_id { get; set; }         

        [FieldName("dashboardsettings_id")]
        public int dashboardsettings_id { get; set; }         

        [FieldName("user_id")]
        public int? user_id { get; set; }
    }
}
