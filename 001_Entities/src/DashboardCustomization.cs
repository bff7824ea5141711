/*
 * Stores one saved dashboard setting: its id and name, an optional user, a role name, an optional
 * owner user, a dashboard type text and an optional zone type id.
 */
using Common;

namespace Entities
{
    public class DashboardCustomization
    {
        //Saving runtime
        [FieldName("dashboardsettings_id")]
        public int DashboardSettingsId { get; set; }         

        [FieldName("dashboardname")]
        public string DashboardName { get; set; }         

        /// <summary>
        /// user_id, user_id_owner and zonetype_id are nullable, so a setting can exist without a
        /// user, owner or zone type.
        /// </summary>
        [FieldName("user_id")]
        public int? user_id { get; set; }         

        [FieldName("rolename")]
        public string rolename { get; set; }         

        [FieldName("user_id_owner")]
        public int? user_id_owner{ get; set; }         

        [FieldName("type_dashboard")]
        public string type_dashboard { get; set; }         

        [FieldName("zonetype_id")]
        public int? zonetype_id { get; set; }         

    }
}
