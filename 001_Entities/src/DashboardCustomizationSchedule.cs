/*
 * Ties a schedule to a dashboard setting by dashboardsettings_id. It holds optional creator and
 * changer user ids and an optional command object id, the last marked as runtime schedule info.
 */
using Common;

namespace Entities
{
    public class DashboardCustomizationSchedule
    {
        //Saving runtime
        [FieldName("dashboardschedule_id")]
        public int dashboardschedule_id { get; set; }         

        [FieldName("dashboardsettings_id")]
        public int dashboardsettings_id { get; set; }         

        [FieldName("user_id_creator")]
        public int? user_id_creator { get; set; }         

        [FieldName("user_id_changer")]
        public int? user_id_changer { get; set; }         

        // Runtime Schedule info
        [FieldName("commandobject_id")]
        public int? commandobject_id { get; set; }         

    }
}
