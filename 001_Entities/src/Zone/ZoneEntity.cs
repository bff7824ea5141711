/*
 * Maps a zone row, including its parent link, child count, optional success threshold and user
 * assignment type, and turns a list of zones into a DataTable. GetZoneDT builds seven typed
 * columns and adds one row per zone in list order.
 */
using System.Collections.Generic;
using System.Data;
using Common;
using Common.Enums;

namespace Entities.Zone
{
    public class ZoneEntity
    {
        [FieldName("zone_id")]
        public int ID { get; set; }

        [FieldName("zonename")]
        public string Name { get; set; }
        
        [FieldName("zonedesc")]
        public string Desc { get; set; }

        [FieldName("fqzonename")]
        public string FqName { get; set; }

        [FieldName("zonetype_id")]
        public int TypeID { get; set; }

        [FieldName("zoneparent_id")]
        public int? ParentID { get; set; }

        [FieldName("childnodecount")]
        public int ChildrenCount { get; set; }

        [FieldName("success_threshold")]
        public int? SuccessThreshold { get; set; }

        [FieldName("UserZoneAssignmentType")]
        public EUserZoneAssignmentType UserZoneAssignmentType { get; set; }

        /// <summary>
        /// The column order must match the order of the Rows.Add values, or data shifts into the
        /// wrong columns. ChildrenCount and UserZoneAssignmentType are not included. A null list
        /// throws, and an empty list gives a table with columns but no rows.
        /// </summary>
        public static DataTable GetZoneDT(List<ZoneEntity> zones)
        {
            var dt = new DataTable();
            dt.Columns.Add("ID", typeof(int));
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Description", typeof(string));
            dt.Columns.Add("FqName", typeof(string));
            dt.Columns.Add("ParentId", typeof(int));
            dt.Columns.Add("SuccessThreshold", typeof(int));
            dt.Columns.Add("TypeId", typeof(int));

            foreach(var zone in zones)
            {
                // A null ParentID or SuccessThreshold is stored in the row as DBNull.
                dt.Rows.Add(zone.ID, zone.Name, zone.Desc, zone.FqName, zone.ParentID, zone.SuccessThreshold, zone.TypeID);
            }
            return dt;
        }

    }
}
