/*
 * Lists schedule groups for display through a single, lazily created instance;
 * ScheduleGroupForDisplayMaterializator turns each row of UmpSelectScheduleGroupListByType into an
 * object.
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
        protected ScheduleGroupForDisplayDAL() : base() { }

        /// <summary>
        /// Created on first access and cast back from the inherited _instance.
        /// </summary>
        public static new ScheduleGroupForDisplayDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ScheduleGroupForDisplayDAL();

                return (ScheduleGroupForDisplayDAL)_instance;
            }

        }

        public List<ScheduleGroupForDisplay> GetScheduleGroupList(EScheduleGroupType type, bool showUnscheduled)
        {
            List<SqlParameter> _parameters = new List<SqlParameter>();
            // Always sent as false; only showUnscheduled changes with the caller's arguments.
            _parameters.AddInputParameter("@get_short_schedule_groups", SqlDbType.Bit, false);
            _parameters.AddInputParameter("@show_unscheduled", SqlDbType.Bit, showUnscheduled);
            return Execute_GetList("UmpSelectScheduleGroupListByType", _parameters);
        }

    }
}
