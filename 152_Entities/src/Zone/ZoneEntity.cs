/*
 * Zone record with hierarchy fields, plus a static helper that turns a list of zones into a
 * seven-column DataTable.
 */
using Common;
using Common.Enums;
using System;
using System.Collections.Generic;
using System.Data;

namespace Entities.Zone
{
    public class ZoneEntity
    {
        [FieldName("zone_id")]
        public int ID {get;set;}

        [FieldName("zonename")]
        public string Name {get;set;}

        [FieldName("zonedesc")]
        public string Desc { get; set; }

        [FieldName("fqzonename")]
        public string FqName {get;set;}

        [FieldName("zonetype_id")]
        public int TypeID {get;set;}

        /// <summary>
        /// ParentID and SuccessThreshold are nullable, while TypeID and ChildrenCount are plain
        /// ints.
        /// </summary>
        [FieldName("zoneparent_id")]
        public Nullable<int> ParentID { get;set; }

        [FieldName("childnodecount")]
        public int ChildrenCount { get; set; }

        [FieldName("success_threshold")]
        public Nullable<int> SuccessThreshold { get; set; }

        [FieldName("UserZoneAssignmentType")]
        public EUserZoneAssignmentType UserZoneAssignmentType { get; set; }

        /// <summary>
        /// Adds the columns first, then one row per zone. An empty list yields a table with columns
        /// and no rows, and a null list throws at the foreach. ChildrenCount and
        /// UserZoneAssignmentType are not copied.
        /// </summary>
        public static DataTable GetZoneDT(List<ZoneEntity> zones)
        {
            DataTable dt = new DataTable();
            
            dt.Columns.Add("ID", typeof(Int32));
            dt.Columns.Add("Name", typeof(String));
            dt.Columns.Add("Description", typeof(String));
            dt.Columns.Add("FqName", typeof(String));
            dt.Columns.Add("ParentId", typeof(Int32));
            dt.Columns.Add("SuccessThreshold", typeof(Int32));
            dt.Columns.Add("TypeId", typeof(Int32));

            foreach (ZoneEntity zone in zones)
            {
                // Values must follow the column order above: ID, Name, Desc under Description,
                // FqName, ParentID, SuccessThreshold and TypeID. Reordering either side would put
                // values in the wrong columns or fail type conversion.
                dt.Rows.Add(zone.ID, zone.Name, zone.Desc, zone.FqName, zone.ParentID, zone.SuccessThreshold, zone.TypeID);
            }
            return dt;
        }
    }
}
