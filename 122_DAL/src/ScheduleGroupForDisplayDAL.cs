/*
 * Lists schedule groups for display through a singleton created on first use. It calls
 * UmpSelectScheduleGroupListByType through the inherited Execute_GetList, and each row is mapped
 * by ScheduleGroupForDisplayMaterializator.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Entities;
using Common.Enums;

namespace DAL
{
    public class ScheduleGroupForDisplayDAL : ItemDAO<ScheduleGroupForDisplay, ScheduleGroupForDisplayMaterializator>
    {
        /// <summary>
        /// Protected, so the object is obtained through Instance.
        /// </summary>
        protected ScheduleGroupForDisplayDAL() : base() { }

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static ScheduleGroupForDisplayDAL Instance
        {
            get
            {
                // Created on first access and kept in the inherited _instance field.
                if (_instance == null) { _instance = new ScheduleGroupForDisplayDAL(); }

                return (ScheduleGroupForDisplayDAL)_instance;
            }
        }

        /// <summary>
        /// Executes the stored procedure to retrieve a list of schedulegroups.
        /// </summary>
        /// <returns>List of ScheduleGroupForDisplays</returns>
        public List<ScheduleGroupForDisplay> GetScheduleGroupList(EScheduleGroupType type, bool showUnscheduled)
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            // @get_short_schedule_groups is always sent as false; only @show_unscheduled changes
            // with the caller's argument.
            sqlParams.AddInputParameter("@get_short_schedule_groups", SqlDbType.Bit, false);
            sqlParams.AddInputParameter("@show_unscheduled", SqlDbType.Bit, showUnscheduled);            
            // Returns every row the procedure yields, materialized as ScheduleGroupForDisplay
            // objects.
            return Execute_GetList("UmpSelectScheduleGroupListByType", sqlParams);
        }
    }
}
